// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// RDO folders over the Outlook stand-in's folders, with their sub folders, items and hidden
// (associated) items. Hidden items are item files in a ".hidden" directory of the folder's
// directory, which Outlook's item and folder lists do not show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    /// <summary>A folder of the store.</summary>
    public class RDOFolder
    {
        internal const string HiddenDirName = ".hidden";
        internal readonly Outlook.MAPIFolder objFolder;

        internal RDOFolder(Outlook.MAPIFolder objFolder) { this.objFolder = objFolder; }

        internal static RDOFolder Wrap(Outlook.MAPIFolder objFolder)
        {
            return objFolder == null ? null : new RDOFolder2(objFolder);
        }

        /// <summary>The Outlook folder a folder argument stands for (an Outlook or an RDO folder).</summary>
        internal static Outlook.MAPIFolder FolderOf(object objFolder)
        {
            if (objFolder is RDOFolder) return ((RDOFolder)objFolder).objFolder;
            if (objFolder is Outlook.MAPIFolder) return (Outlook.MAPIFolder)objFolder;
            throw new System.Runtime.InteropServices.COMException("The argument is not a folder.");
        }

        #region Properties
        public string EntryID { get { return objFolder.EntryID; } }
        public string StoreID { get { return objFolder.StoreID; } }
        public string Name { get { return objFolder.Name; } set { objFolder.Name = value; } }
        public string Description { get { return objFolder.Description; } set { objFolder.Description = value; } }
        public string FolderPath { get { return objFolder.FolderPath; } }
        public Outlook.OlItemType DefaultItemType { get { return objFolder.DefaultItemType; } }
        public string DefaultMessageClass { get { return objFolder.DefaultMessageClass; } }
        public object MAPIOBJECT { get { return objFolder; } }

        /// <summary>The parent folder (null for a store's root folder).</summary>
        public RDOFolder Parent
        {
            get
            {
                object obj = objFolder.Parent;
                return obj is Outlook.MAPIFolder ? Wrap((Outlook.MAPIFolder)obj) : null;
            }
        }

        /// <summary>When the folder was created (kept in the folder's data; else its directory's time).</summary>
        public DateTime CreationTime
        {
            get
            {
                string str = objFolder.MetaValue("CreationTime");
                if (!string.IsNullOrEmpty(str)) return Outlook.StoreFs.ParseDate(str);
                DateTime dtDir = Directory.GetCreationTime(objFolder.Dir);
                DateTime dtMeta = File.GetLastWriteTime(Path.Combine(objFolder.Dir, Outlook.StoreFs.FolderMeta));
                return dtMeta < dtDir && dtMeta.Year > 1601 ? dtMeta : dtDir;
            }
        }

        public DateTime LastModificationTime { get { return Directory.GetLastWriteTime(objFolder.Dir); } }

        public RDOFolders Folders { get { return new RDOFolders(this); } }
        public RDOItems Items { get { return new RDOItems(this, false); } }

        /// <summary>The folder's hidden (associated) items.</summary>
        public RDOItems HiddenItems { get { return new RDOItems(this, true); } }

        internal string HiddenDir { get { return Path.Combine(objFolder.Dir, HiddenDirName); } }
        #endregion

        #region Methods
        public void Delete() { objFolder.Delete(); }

        public RDOFolder CopyTo(object DestinationFolder) { return Wrap(objFolder.CopyTo(FolderOf(DestinationFolder))); }

        public void MoveTo(object DestinationFolder) { objFolder.MoveTo(FolderOf(DestinationFolder)); }
        #endregion
    }

    /// <summary>The folder's second interface (the real library adds members in RDOFolder2); every folder is one.</summary>
    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(Outlook.MAPIFolder objFolder) : base(objFolder) { }
    }

    /// <summary>The sub folders of a folder.</summary>
    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder objParent;
        internal RDOFolders(RDOFolder objParent) { this.objParent = objParent; }

        public int Count { get { return objParent.objFolder.Folders.Count; } }

        /// <summary>By 1-based index or by name; null when no sub folder has the name.</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public RDOFolder this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    foreach (Outlook.MAPIFolder f in objParent.objFolder.Folders)
                        if (string.Equals(f.Name, (string)Index, StringComparison.OrdinalIgnoreCase)) return RDOFolder.Wrap(f);
                    return null;
                }
                return RDOFolder.Wrap(objParent.objFolder.Folders[Index]);
            }
        }

        public RDOFolder Item(object Index) { return this[Index]; }

        public RDOFolder Add(string Name, object Type = null) { return RDOFolder.Wrap(objParent.objFolder.Folders.Add(Name, Type)); }

        public IEnumerator GetEnumerator()
        {
            List<RDOFolder> lst = new List<RDOFolder>();
            foreach (Outlook.MAPIFolder f in objParent.objFolder.Folders) lst.Add(RDOFolder.Wrap(f));
            return lst.GetEnumerator();
        }
    }

    /// <summary>The items (or the hidden items) of a folder.</summary>
    public class RDOItems : IEnumerable
    {
        private readonly RDOFolder objFolder;
        private readonly bool blnHidden;
        private string strFindFilter;
        private int intFindPosition;

        internal RDOItems(RDOFolder objFolder, bool blnHidden)
        {
            this.objFolder = objFolder;
            this.blnHidden = blnHidden;
        }

        /// <summary>The item files, oldest first.</summary>
        private List<string> Files()
        {
            if (!blnHidden) return Outlook.StoreFs.ItemFiles(objFolder.objFolder.Dir);
            string strDir = objFolder.HiddenDir;
            if (!Directory.Exists(strDir)) return new List<string>();
            return Directory.GetFiles(strDir, "*.xml").Where(f => Outlook.StoreFs.IsItemId(Path.GetFileNameWithoutExtension(f)))
                .OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToList();
        }

        internal List<Outlook.OlItemBase> List()
        {
            return Files().Select(Outlook.OlItemBase.Load).Where(i => i != null).ToList();
        }

        public int Count { get { return Files().Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public RDOMail this[object Index]
        {
            get
            {
                List<Outlook.OlItemBase> lst = List();
                if (Index is string) return RDOMail.Wrap(lst.FirstOrDefault(i => string.Equals(i.Subject, (string)Index, StringComparison.OrdinalIgnoreCase)));
                int i1 = Convert.ToInt32(Index);
                if (i1 < 1 || i1 > lst.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return RDOMail.Wrap(lst[i1 - 1]);
            }
        }

        public RDOMail Item(object Index) { return this[Index]; }

        /// <summary>A new unsaved item of the folder (a message class or an OlItemType; default: the folder's kind).</summary>
        public RDOMail Add(object Type = null)
        {
            string strClass;
            if (Type is string) strClass = (string)Type;
            else if (Type is Outlook.OlItemType || Type is int)
            {
                Outlook.OlItemBase objNew = Outlook.OlItemBase.CreateForType((Outlook.OlItemType)Convert.ToInt32(Type));
                strClass = objNew.MessageClass;
            }
            else strClass = blnHidden ? "IPM.Note" : objFolder.DefaultMessageClass;
            Outlook.OlItemBase obj = Outlook.OlItemBase.New(Outlook.OlItemBase.CreateForClass(strClass), strClass);
            obj.strFolderDir = blnHidden ? objFolder.HiddenDir : objFolder.objFolder.Dir;
            return RDOMail.Wrap(obj);
        }

        /// <summary>The first item matching an Outlook filter ("[Name] = 'value'"), or null.</summary>
        public RDOMail Find(string Filter)
        {
            strFindFilter = Filter;
            intFindPosition = 0;
            return FindNext();
        }

        public RDOMail FindNext()
        {
            if (strFindFilter == null) return null;
            Outlook.ItemFilter objFilter = Outlook.ItemFilter.Parse(strFindFilter);
            List<string> lst = Files();
            for (int i = intFindPosition; i < lst.Count; i++)
            {
                Outlook.OlItemBase obj = Outlook.OlItemBase.Load(lst[i]);
                if (obj != null && objFilter.Matches(obj))
                {
                    intFindPosition = i + 1;
                    return RDOMail.Wrap(obj);
                }
            }
            intFindPosition = lst.Count;
            return null;
        }

        public void Remove(int Index)
        {
            RDOMail obj = this[Index];
            if (obj != null) obj.Delete();
        }

        public IEnumerator GetEnumerator() { return List().Select(RDOMail.Wrap).ToList().GetEnumerator(); }
    }
}
