// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// folders (a directory each, data in .folder.xml), their sub folders, folder fields and views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>A folder of the store: a directory.</summary>
    public class MAPIFolder
    {
        internal string strDir;
        internal string strEntryID;

        internal MAPIFolder(string strDir)
        {
            this.strDir = Path.GetFullPath(strDir).TrimEnd(Path.DirectorySeparatorChar);
            strEntryID = (string)StoreFs.EnsureFolderMeta(this.strDir, null, null).Element("EntryID");
        }

        internal static MAPIFolder FromDir(string strDir)
        {
            return strDir == null ? null : new Folder(strDir);
        }

        /// <summary>The folder's directory; found again by EntryID when another process moved or renamed it.</summary>
        internal string Dir
        {
            get
            {
                if (!Directory.Exists(strDir))
                {
                    string strFound = StoreFs.FolderDirFromId(strEntryID);
                    if (strFound == null) throw new System.Runtime.InteropServices.COMException("The operation failed. An object could not be found.");
                    strDir = strFound;
                }
                return strDir;
            }
        }

        internal XElement Meta() { return StoreFs.EnsureFolderMeta(Dir, null, null); }

        internal void SaveMeta(XElement x) { StoreFs.WriteXml(Path.Combine(Dir, StoreFs.FolderMeta), x); }

        internal string MetaValue(string strName) { return (string)Meta().Element(strName); }

        internal void SetMetaValue(string strName, object objValue)
        {
            XElement x = Meta();
            x.SetElementValue(strName, StoreFs.FormatValue(objValue));
            SaveMeta(x);
        }

        internal bool IsStoreRoot { get { return string.Equals(Path.GetDirectoryName(Dir), StoreFs.RootPath.TrimEnd(Path.DirectorySeparatorChar), StringComparison.Ordinal); } }

        #region Properties
        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olFolder; } }

        /// <summary>The parent folder; the NameSpace for a store's root folder.</summary>
        public dynamic Parent
        {
            get
            {
                if (IsStoreRoot) return Application.Current.Session;
                return FromDir(Path.GetDirectoryName(Dir));
            }
        }

        public string EntryID { get { return strEntryID; } }
        public string StoreID { get { return StoreFs.StoreIdOf(StoreFs.StoreDirOf(Dir)); } }
        public Store Store { get { return new Store(StoreFs.StoreDirOf(Dir)); } }

        public string Name
        {
            get { return MetaValue("Name") ?? StoreFs.UnescapeName(Path.GetFileName(Dir)); }
            set
            {
                if (value == Name) return;
                if (IsStoreRoot) { SetMetaValue("Name", value); return; }
                string strParent = Path.GetDirectoryName(Dir);
                string strNew = Path.Combine(strParent, StoreFs.EscapeName(value));
                if (Directory.Exists(strNew)) throw new System.Runtime.InteropServices.COMException("Cannot rename the folder: a folder with this name already exists.");
                Directory.Move(Dir, strNew);
                strDir = strNew;
                SetMetaValue("Name", value);
            }
        }

        public string Description { get { return MetaValue("Description") ?? ""; } set { SetMetaValue("Description", value); } }

        public OlItemType DefaultItemType { get { return StoreFs.ParseEnum(MetaValue("DefaultItemType"), OlItemType.olMailItem); } }

        public string DefaultMessageClass
        {
            // A journal folder falls to the default branch and gives IPM.Note here. In Outlook a
            // journal folder's default message class is IPM.Activity.
            get
            {
                switch (DefaultItemType)
                {
                    case OlItemType.olPostItem: return "IPM.Post";
                    case OlItemType.olTaskItem: return "IPM.Task";
                    case OlItemType.olAppointmentItem: return "IPM.Appointment";
                    case OlItemType.olContactItem: return "IPM.Contact";
                    case OlItemType.olNoteItem: return "IPM.StickyNote";
                    default: return "IPM.Note";
                }
            }
        }

        /// <summary>\\Store\Folder\Sub folder</summary>
        public string FolderPath
        {
            get
            {
                List<string> lst = new List<string>();
                MAPIFolder obj = this;
                while (true)
                {
                    lst.Insert(0, obj.Name);
                    if (obj.IsStoreRoot) break;
                    obj = FromDir(Path.GetDirectoryName(obj.Dir));
                }
                return "\\\\" + string.Join("\\", lst);
            }
        }

        public Folders Folders { get { return new Folders(this); } }
        public Items Items { get { return new Items(this); } }
        public Views Views { get { return new Views(this); } }
        public View CurrentView { get { return Views.Current(); } }
        public UserDefinedProperties UserDefinedProperties { get { return new UserDefinedProperties(this); } }
        public bool WebViewOn { get { return StoreFs.ParseBool(MetaValue("WebViewOn")); } set { SetMetaValue("WebViewOn", value); } }
        public string WebViewURL { get { return MetaValue("WebViewURL") ?? ""; } set { SetMetaValue("WebViewURL", value); } }
        public string WebViewUrl { get { return WebViewURL; } set { WebViewURL = value; } }
        #endregion

        #region Methods
        /// <summary>Copies the folder (items and sub folders, with new EntryIDs) into another folder.</summary>
        public MAPIFolder CopyTo(MAPIFolder DestinationFolder)
        {
            string strTarget = StoreFs.UniqueDir(DestinationFolder.Dir, Name);
            StoreFs.CopyDirectory(Dir, strTarget, true);
            XElement x = StoreFs.EnsureFolderMeta(strTarget, null, null);
            if ((string)x.Element("Name") != Name) { x.SetElementValue("Name", Name); StoreFs.WriteXml(Path.Combine(strTarget, StoreFs.FolderMeta), x); }
            return FromDir(strTarget);
        }

        public void MoveTo(MAPIFolder DestinationFolder)
        {
            if (IsStoreRoot) throw new System.Runtime.InteropServices.COMException("Cannot move the folder.");
            string strTarget = StoreFs.UniqueDir(DestinationFolder.Dir, Name);
            Directory.Move(Dir, strTarget);
            strDir = strTarget;
        }

        /// <summary>Deletes the folder: into Deleted Items of its store, or for good when it is there already.</summary>
        public void Delete()
        {
            if (IsStoreRoot) throw new System.Runtime.InteropServices.COMException("Cannot delete this folder.");
            if (MetaValue("DefaultFolder") != null && StoreFs.StoreDirOf(Dir) == StoreFs.DefaultStoreDir()) throw new System.Runtime.InteropServices.COMException("Cannot delete this folder. Default folders cannot be deleted.");
            string strStore = StoreFs.StoreDirOf(Dir);
            string strDeleted = StoreFs.FindDefaultFolder(strStore, OlDefaultFolders.olFolderDeletedItems, false);
            if (strDeleted == null || OlItemBase.IsUnder(Dir, strDeleted))
                Directory.Delete(Dir, true);
            else
            {
                string strTarget = StoreFs.UniqueDir(strDeleted, Name);
                Directory.Move(Dir, strTarget);
                strDir = strTarget;
            }
        }

        public void Display()
        {
            // This stub switches the active explorer to this folder. Outlook's Display opens a new
            // explorer window for the folder instead.
            Application.Current.ActiveExplorer().SelectFolder(this);
        }

        #endregion
    }

    public class Folder : MAPIFolder
    {
        internal Folder(string strDir) : base(strDir) { }
    }

    /// <summary>The sub folders of a folder (or the root folders of the stores).</summary>
    public class Folders : IEnumerable
    {
        private readonly MAPIFolder objParent;
        private int intCursor;

        /// <summary>objParent null: the root folders of all stores.</summary>
        internal Folders(MAPIFolder objParent) { this.objParent = objParent; }

        private List<MAPIFolder> List()
        {
            if (objParent == null) return StoreFs.StoreDirs().Select(d => { StoreFs.EnsureStore(d, null, false); return MAPIFolder.FromDir(d); }).ToList();
            return StoreFs.SubFolderDirs(objParent.Dir).Select(MAPIFolder.FromDir).ToList();
        }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olFolders; } }
        public dynamic Parent { get { return (object)objParent ?? Application.Current.Session; } }
        public int Count { get { return List().Count; } }

        /// <summary>By 1-based index or by name; a name not there throws as Outlook does.</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public MAPIFolder this[object Index]
        {
            get
            {
                List<MAPIFolder> lst = List();
                if (Index is string)
                {
                    MAPIFolder obj = lst.FirstOrDefault(f => string.Equals(f.Name, (string)Index, StringComparison.OrdinalIgnoreCase));
                    if (obj == null) throw new System.Runtime.InteropServices.COMException("The attempted operation failed.  An object could not be found.");
                    return obj;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > lst.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return lst[i - 1];
            }
        }

        public MAPIFolder Item(object Index) { return this[Index]; }

        /// <summary>Creates a sub folder; Type is an OlDefaultFolders value (the kind of items it holds).</summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            if (objParent == null) throw new System.Runtime.InteropServices.COMException("Cannot create the folder.");
            if (List().Any(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new System.Runtime.InteropServices.COMException("Cannot create the folder.");
            OlItemType enmType = objParent.DefaultItemType;
            if (Type is OlDefaultFolders) enmType = StoreFs.DefaultItemTypeOf((OlDefaultFolders)Type);
            else if (Type is int) enmType = StoreFs.DefaultItemTypeOf((OlDefaultFolders)(int)Type);
            string strDir = Path.Combine(objParent.Dir, StoreFs.EscapeName(Name));
            Directory.CreateDirectory(strDir);
            StoreFs.EnsureFolderMeta(strDir, Name, enmType);
            return MAPIFolder.FromDir(strDir);
        }

        public void Remove(int Index) { this[Index].Delete(); }

        private MAPIFolder At(int i)
        {
            List<MAPIFolder> lst = List();
            return i >= 1 && i <= lst.Count ? lst[i - 1] : null;
        }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }

    #region Folder fields
    public class UserDefinedProperty
    {
        private readonly MAPIFolder objFolder;
        internal UserDefinedProperty(MAPIFolder objFolder, string strName, OlUserPropertyType enmType, string strFormula)
        {
            this.objFolder = objFolder; Name = strName; Type = enmType; Formula = strFormula;
        }

        public string Name { get; private set; }
        public OlUserPropertyType Type { get; private set; }
        public string Formula { get; private set; }
        public dynamic Parent { get { return objFolder; } }

        public void Delete()
        {
            XElement x = objFolder.Meta();
            XElement xProps = x.Element("UserDefinedProperties");
            if (xProps == null) return;
            xProps.Elements("Property").Where(e => string.Equals((string)e.Attribute("Name"), Name, StringComparison.OrdinalIgnoreCase)).Remove();
            objFolder.SaveMeta(x);
        }
    }

    public class UserDefinedProperties : IEnumerable
    {
        private readonly MAPIFolder objFolder;
        internal UserDefinedProperties(MAPIFolder objFolder) { this.objFolder = objFolder; }

        private List<UserDefinedProperty> List()
        {
            XElement xProps = objFolder.Meta().Element("UserDefinedProperties");
            if (xProps == null) return new List<UserDefinedProperty>();
            return xProps.Elements("Property").Select(e => new UserDefinedProperty(objFolder, (string)e.Attribute("Name"),
                StoreFs.ParseEnum((string)e.Attribute("Type"), OlUserPropertyType.olText), (string)e.Attribute("Formula"))).ToList();
        }

        public dynamic Parent { get { return objFolder; } }
        public int Count { get { return List().Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public UserDefinedProperty this[object Index]
        {
            get
            {
                if (Index is string) return Find((string)Index);
                return List()[Convert.ToInt32(Index) - 1];
            }
        }

        public UserDefinedProperty Item(object Index) { return this[Index]; }

        /// <summary>
        /// DisplayFormat is ignored here, and Formula is kept only when it is a string. In Outlook
        /// DisplayFormat sets how the field's values are shown.
        /// </summary>
        public UserDefinedProperty Add(string Name, OlUserPropertyType Type, object DisplayFormat = null, object Formula = null)
        {
            UserDefinedProperty objFound = Find(Name);
            if (objFound != null) return objFound;
            XElement x = objFolder.Meta();
            XElement xProps = x.Element("UserDefinedProperties");
            if (xProps == null) { xProps = new XElement("UserDefinedProperties"); x.Add(xProps); }
            XElement e = new XElement("Property", new XAttribute("Name", Name), new XAttribute("Type", Type.ToString()));
            if (Formula is string) e.Add(new XAttribute("Formula", Formula));
            xProps.Add(e);
            objFolder.SaveMeta(x);
            return new UserDefinedProperty(objFolder, Name, Type, Formula as string);
        }

        public UserDefinedProperty Find(string Name)
        {
            return List().FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int Index) { this[Index].Delete(); }

        /// <summary>
        /// This is empty in this stub, where every member above rereads the folder data on each
        /// call. In Outlook Refresh reloads the fields from the folder.
        /// </summary>
        public void Refresh() { }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }
    #endregion

    #region Views
    public class View
    {
        private readonly MAPIFolder objFolder;
        internal string strName;
        internal View(MAPIFolder objFolder, string strName) { this.objFolder = objFolder; this.strName = strName; }

        private XElement Element(XElement xMeta)
        {
            XElement xViews = xMeta.Element("Views");
            return xViews == null ? null : xViews.Elements("View").FirstOrDefault(e => string.Equals((string)e.Attribute("Name"), strName, StringComparison.OrdinalIgnoreCase));
        }

        private string Get(string strAttr)
        {
            XElement e = Element(objFolder.Meta());
            if (e == null) return null;
            return strAttr == "XML" ? (string)e.Element("XML") : (string)e.Attribute(strAttr);
        }

        private void Set(string strAttr, string strValue)
        {
            XElement x = objFolder.Meta();
            XElement e = Element(x);
            if (e == null) return;
            if (strAttr == "XML") e.SetElementValue("XML", strValue);
            else e.SetAttributeValue(strAttr, strValue);
            objFolder.SaveMeta(x);
        }

        public Application Application { get { return Application.Current; } }
        public dynamic Parent { get { return objFolder; } }
        public string Name { get { return strName; } set { Set("Name", value); strName = value; } }
        public OlViewType ViewType { get { return StoreFs.ParseEnum(Get("ViewType"), OlViewType.olTableView); } }
        public bool Standard { get { return StoreFs.ParseBool(Get("Standard")); } }
        public string XML { get { return Get("XML") ?? ""; } set { Set("XML", value); } }
        public string Filter { get { return Get("Filter") ?? ""; } set { Set("Filter", value); } }
        public string Language { get { return Get("Language") ?? ""; } set { Set("Language", value); } }

        /// <summary>Makes this the folder's current view.</summary>
        public void Apply() { objFolder.SetMetaValue("CurrentView", strName); }

        /// <summary>
        /// This is empty here because each setter above writes to the folder data at once. In
        /// Outlook changes to a view take effect only once Save is called.
        /// </summary>
        public void Save() { }

        /// <summary>
        /// This does nothing in this stub, so a standard view keeps any XML, Filter or Language set
        /// on it. In Outlook Reset restores a built-in view to its original settings.
        /// </summary>
        public void Reset() { }

        public View Copy(string Name, OlViewSaveOption SaveOption)
        {
            View objNew = objFolder.Views.Add(Name, ViewType, SaveOption);
            objNew.XML = XML;
            return objNew;
        }

        public void Delete()
        {
            XElement x = objFolder.Meta();
            XElement e = Element(x);
            if (e == null) return;
            if (StoreFs.ParseBool((string)e.Attribute("Standard"))) throw new System.Runtime.InteropServices.COMException("A standard view cannot be deleted.");
            e.Remove();
            if (string.Equals((string)x.Element("CurrentView"), strName, StringComparison.OrdinalIgnoreCase)) x.Element("CurrentView").Remove();
            objFolder.SaveMeta(x);
        }
    }

    public class Views : IEnumerable
    {
        private readonly MAPIFolder objFolder;
        internal Views(MAPIFolder objFolder) { this.objFolder = objFolder; }

        /// <summary>The folder's views; a folder always has its standard view ("Messages" or by item kind).</summary>
        private List<View> List()
        {
            XElement x = objFolder.Meta();
            XElement xViews = x.Element("Views");
            if (xViews == null)
            {
                string strStandard;
                switch (objFolder.DefaultItemType)
                {
                    case OlItemType.olTaskItem: strStandard = "Simple List"; break;
                    case OlItemType.olAppointmentItem: strStandard = "Calendar"; break;
                    case OlItemType.olContactItem: strStandard = "Business Card"; break;
                    default: strStandard = "Messages"; break;
                }
                xViews = new XElement("Views", new XElement("View", new XAttribute("Name", strStandard),
                    new XAttribute("ViewType", (objFolder.DefaultItemType == OlItemType.olAppointmentItem ? OlViewType.olCalendarView : OlViewType.olTableView).ToString()),
                    new XAttribute("Standard", "true"), new XElement("XML", "")));
                x.Add(xViews);
                objFolder.SaveMeta(x);
            }
            return xViews.Elements("View").Select(e => new View(objFolder, (string)e.Attribute("Name"))).ToList();
        }

        internal View Current()
        {
            List<View> lst = List();
            string strCurrent = objFolder.MetaValue("CurrentView");
            return lst.FirstOrDefault(v => string.Equals(v.strName, strCurrent, StringComparison.OrdinalIgnoreCase)) ?? lst.FirstOrDefault();
        }

        public Application Application { get { return Application.Current; } }
        public dynamic Parent { get { return objFolder; } }
        public int Count { get { return List().Count; } }

        /// <summary>By 1-based index or by name (null when no view has the name).</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public View this[object Index]
        {
            get
            {
                List<View> lst = List();
                if (Index is string) return lst.FirstOrDefault(v => string.Equals(v.strName, (string)Index, StringComparison.OrdinalIgnoreCase));
                return lst[Convert.ToInt32(Index) - 1];
            }
        }

        public View Item(object Index) { return this[Index]; }

        /// <summary>
        /// SaveOption is only written as an attribute here. The view is added to this folder's data
        /// alone, so olViewSaveOptionAllFoldersOfType does not list it in other folders of the same
        /// type, as it would in Outlook.
        /// </summary>
        public View Add(string Name, OlViewType ViewType, OlViewSaveOption SaveOption = OlViewSaveOption.olViewSaveOptionThisFolderEveryone)
        {
            if (this[Name] != null) throw new System.Runtime.InteropServices.COMException("A view with this name already exists.");
            List();
            XElement x = objFolder.Meta();
            x.Element("Views").Add(new XElement("View", new XAttribute("Name", Name), new XAttribute("ViewType", ViewType.ToString()),
                new XAttribute("SaveOption", SaveOption.ToString()), new XAttribute("Standard", "false"), new XElement("XML", "")));
            objFolder.SaveMeta(x);
            return new View(objFolder, Name);
        }

        public void Remove(object Index) { View v = this[Index]; if (v != null) v.Delete(); }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }
    #endregion
}
