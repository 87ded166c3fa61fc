// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// user properties, property accessor, attachments and recipients of an item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Outlook
{
    #region User properties
    /// <summary>
    /// Stands in for the item's user properties, property accessor, attachments and recipients as
    /// plain managed objects. Each one keeps its state in lists and dictionaries on the owning item
    /// rather than in a MAPI store, and each change clears the item's saved flag.
    /// </summary>
    public class UserProperty
    {
        internal OlItemBase objItem;
        internal string strName;
        internal OlUserPropertyType enmType;
        internal object objValue;

        internal UserProperty(OlItemBase objItem, string strName, OlUserPropertyType enmType)
        {
            this.objItem = objItem;
            this.strName = strName;
            this.enmType = enmType;
            objValue = StoreFs.TypedValue("", enmType);
        }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olUserProperty; } }
        public dynamic Parent { get { return objItem; } }
        public string Name { get { return strName; } }
        public OlUserPropertyType Type { get { return enmType; } }

        public dynamic Value
        {
            get { return objValue; }
            set
            {
                object obj = value;
                if (obj == null || obj is DBNull || obj is Missing) objValue = StoreFs.TypedValue("", enmType);
                else if (enmType == OlUserPropertyType.olText || enmType == OlUserPropertyType.olKeywords) objValue = Convert.ToString(obj, System.Globalization.CultureInfo.CurrentCulture);
                else if (obj is string) objValue = StoreFs.TypedValue((string)obj, enmType);
                else if (enmType == OlUserPropertyType.olDateTime) objValue = Convert.ToDateTime(obj);
                else if (enmType == OlUserPropertyType.olYesNo) objValue = Convert.ToBoolean(obj);
                else if (enmType == OlUserPropertyType.olInteger || enmType == OlUserPropertyType.olPercent) objValue = Convert.ToInt32(obj);
                else if (enmType == OlUserPropertyType.olNumber || enmType == OlUserPropertyType.olCurrency || enmType == OlUserPropertyType.olDuration) objValue = Convert.ToDouble(obj);
                else objValue = obj;
                objItem.RaiseCustomPropertyChange(strName);
            }
        }

        public void Delete()
        {
            objItem.lstUserProps.Remove(this);
            objItem.blnSaved = false;
        }
    }

    public class UserProperties : IEnumerable
    {
        private readonly OlItemBase objItem;
        internal UserProperties(OlItemBase objItem) { this.objItem = objItem; }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olUserProperties; } }
        public dynamic Parent { get { return objItem; } }
        public int Count { get { return objItem.lstUserProps.Count; } }

        /// <summary>By 1-based index or by name.</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public UserProperty this[object Index]
        {
            get
            {
                if (Index is string) return Find((string)Index);
                int i = Convert.ToInt32(Index);
                // Outlook raises a COMException for a bad index. This stub throws
                // IndexOutOfRangeException instead.
                if (i < 1 || i > objItem.lstUserProps.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return objItem.lstUserProps[i - 1];
            }
        }

        public UserProperty Item(object Index) { return this[Index]; }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            UserProperty up = Find(Name);
            if (up != null && up.enmType == Type) return up;
            if (up != null) objItem.lstUserProps.Remove(up);
            up = new UserProperty(objItem, Name, Type);
            objItem.lstUserProps.Add(up);
            objItem.blnSaved = false;
            if (AddToFolderFields is bool && (bool)AddToFolderFields)
            {
                string strDir = objItem.CurrentDir();
                if (strDir != null)
                {
                    MAPIFolder objFolder = MAPIFolder.FromDir(strDir);
                    if (objFolder.UserDefinedProperties.Find(Name) == null) objFolder.UserDefinedProperties.Add(Name, Type);
                }
            }
            return up;
        }

        public UserProperty Find(string Name, object Custom = null)
        {
            return objItem.lstUserProps.FirstOrDefault(p => string.Equals(p.strName, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int Index)
        {
            objItem.lstUserProps.RemoveAt(Index - 1);
            objItem.blnSaved = false;
        }

        public IEnumerator GetEnumerator() { return objItem.lstUserProps.ToList().GetEnumerator(); }
    }
    #endregion

    #region Property accessor
    /// <summary>MAPI properties by schema name, kept with the item.</summary>
    public class PropertyAccessor
    {
        private readonly OlItemBase objItem;
        internal PropertyAccessor(OlItemBase objItem) { this.objItem = objItem; }

        public dynamic Parent { get { return objItem; } }

        public dynamic GetProperty(string SchemaName)
        {
            string str;
            // A value set through SetProperty comes back as its stored text. Of the names never
            // set, only subject, body and sender address resolve. Outlook returns each property in
            // its own type and reads any property the item has.
            if (objItem.dicMapiProps.TryGetValue(SchemaName, out str)) return str;
            if (SchemaName.EndsWith("0x0037001E", StringComparison.OrdinalIgnoreCase) || SchemaName.EndsWith("0x0037001F", StringComparison.OrdinalIgnoreCase)) return objItem.Subject;
            if (SchemaName.EndsWith("0x1000001E", StringComparison.OrdinalIgnoreCase) || SchemaName.EndsWith("0x1000001F", StringComparison.OrdinalIgnoreCase)) return objItem.Body;
            if (SchemaName.EndsWith("0x0C1F001E", StringComparison.OrdinalIgnoreCase) || SchemaName.EndsWith("0x0C1F001F", StringComparison.OrdinalIgnoreCase)) return objItem.SenderEmailAddress;
            throw new System.Runtime.InteropServices.COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
        }

        public void SetProperty(string SchemaName, object Value)
        {
            objItem.dicMapiProps[SchemaName] = StoreFs.FormatValue(Value);
            objItem.blnSaved = false;
        }
    }
    #endregion

    #region Attachments
    public class Attachment
    {
        internal OlItemBase objItem;
        internal string strFileName;
        internal string strDisplayName;
        internal OlAttachmentType enmType = OlAttachmentType.olByValue;
        internal byte[] arrData;

        internal Attachment(OlItemBase objItem) { this.objItem = objItem; }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olAttachment; } }
        public dynamic Parent { get { return objItem; } }
        public string FileName { get { return strFileName; } }
        public string DisplayName { get { return strDisplayName; } set { strDisplayName = value; objItem.blnSaved = false; } }
        public OlAttachmentType Type { get { return enmType; } }
        public int Size { get { return arrData == null ? 0 : arrData.Length; } }
        public int Index { get { return objItem.lstAttachments.IndexOf(this) + 1; } }
        /// <summary>
        /// Position always reads 0 and the setter drops its value in this stub, unlike Outlook,
        /// where the position is read/write and kept.
        /// </summary>
        public int Position { get { return 0; } set { } }

        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, arrData ?? new byte[0]);
        }

        public void Delete()
        {
            objItem.lstAttachments.Remove(this);
            objItem.blnSaved = false;
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly OlItemBase objItem;
        internal Attachments(OlItemBase objItem) { this.objItem = objItem; }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olAttachments; } }
        public dynamic Parent { get { return objItem; } }
        public int Count { get { return objItem.lstAttachments.Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Attachment this[object Index]
        {
            get
            {
                if (Index is string) return objItem.lstAttachments.FirstOrDefault(a => string.Equals(a.strFileName, (string)Index, StringComparison.OrdinalIgnoreCase));
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > objItem.lstAttachments.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return objItem.lstAttachments[i - 1];
            }
        }

        public Attachment Item(object Index) { return this[Index]; }

        /// <summary>Adds a file (path) or an Outlook item as an attachment.</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            Attachment at = new Attachment(objItem);
            OlItemBase objSource = Source as OlItemBase;
            if (objSource != null)
            {
                at.enmType = OlAttachmentType.olEmbeddeditem;
                at.strFileName = MakeFileName(objSource.Subject) + ".msg";
                at.arrData = System.Text.Encoding.UTF8.GetBytes(objSource.ToXml().ToString());
            }
            else
            {
                string strPath = Convert.ToString(Source);
                at.strFileName = System.IO.Path.GetFileName(strPath);
                at.arrData = File.ReadAllBytes(strPath);
                if (Type is OlAttachmentType) at.enmType = (OlAttachmentType)Type;
                else if (Type is int) at.enmType = (OlAttachmentType)(int)Type;
                if (at.enmType == OlAttachmentType.olByReference) at.enmType = OlAttachmentType.olByValue;
            }
            at.strDisplayName = DisplayName is string ? (string)DisplayName : at.strFileName;
            objItem.lstAttachments.Add(at);
            objItem.blnSaved = false;
            if (objItem.evtAttachmentAdd != null) objItem.evtAttachmentAdd(at);
            return at;
        }

        private static string MakeFileName(string str)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) str = (str ?? "").Replace(c, '_');
            return string.IsNullOrEmpty(str) ? "Untitled" : str;
        }

        public void Remove(int Index)
        {
            objItem.lstAttachments.RemoveAt(Index - 1);
            objItem.blnSaved = false;
        }

        public IEnumerator GetEnumerator() { return objItem.lstAttachments.ToList().GetEnumerator(); }
    }
    #endregion

    #region Recipients
    public class Recipient
    {
        internal OlItemBase objItem;
        internal string strName;
        internal string strAddress;
        internal int intType = 1;

        internal Recipient(OlItemBase objItem, string strName, string strAddress)
        {
            this.objItem = objItem;
            this.strName = strName;
            this.strAddress = strAddress;
        }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olRecipient; } }
        public dynamic Parent { get { return objItem; } }
        public string Name { get { return strName; } }
        public string Address { get { return strAddress; } }
        /// <summary>
        /// EntryID gives the address text here, not an address-book entry ID as in Outlook.
        /// </summary>
        public string EntryID { get { return strAddress; } }
        public int Type { get { return intType; } set { intType = value; if (objItem != null) { objItem.SyncRecipientLines(); objItem.blnSaved = false; } } }
        /// <summary>
        /// A recipient counts as resolved as soon as it has an address, with no resolve step. In
        /// Outlook, a newly added recipient stays unresolved until it is resolved.
        /// </summary>
        public bool Resolved { get { return !string.IsNullOrEmpty(strAddress); } }
        public int Index { get { return objItem == null ? 0 : objItem.RecipientList().IndexOf(this) + 1; } }

        public void Delete()
        {
            if (objItem == null) return;
            objItem.RecipientList().Remove(this);
            objItem.SyncRecipientLines();
            objItem.blnSaved = false;
        }
    }

    public class Recipients : IEnumerable
    {
        private readonly OlItemBase objItem;
        internal Recipients(OlItemBase objItem) { this.objItem = objItem; }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olRecipients; } }
        public dynamic Parent { get { return objItem; } }
        public int Count { get { return objItem.RecipientList().Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Recipient this[object Index]
        {
            get
            {
                List<Recipient> lst = objItem.RecipientList();
                if (Index is string) return lst.FirstOrDefault(r => string.Equals(r.strName, (string)Index, StringComparison.OrdinalIgnoreCase));
                // A bad index throws ArgumentOutOfRangeException from the list here, not the
                // COMException Outlook raises.
                return lst[Convert.ToInt32(Index) - 1];
            }
        }

        public Recipient Item(object Index) { return this[Index]; }

        /// <summary>Adds a recipient by name or address ("Name &lt;address&gt;" also works).</summary>
        public Recipient Add(string Name)
        {
            string strName = (Name ?? "").Trim();
            string strAddress = strName;
            int i = strName.IndexOf('<');
            if (i >= 0 && strName.EndsWith(">")) { strAddress = strName.Substring(i + 1, strName.Length - i - 2); strName = strName.Substring(0, i).Trim().Trim('"'); if (strName.Length == 0) strName = strAddress; }
            Recipient r = new Recipient(objItem, strName, strAddress);
            objItem.RecipientList().Add(r);
            objItem.SyncRecipientLines();
            objItem.blnSaved = false;
            return r;
        }

        public void Remove(int Index)
        {
            objItem.RecipientList().RemoveAt(Index - 1);
            objItem.SyncRecipientLines();
            objItem.blnSaved = false;
        }

        public IEnumerator GetEnumerator() { return objItem.RecipientList().ToList().GetEnumerator(); }
    }
    #endregion
}
