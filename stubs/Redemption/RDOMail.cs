// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// RDO messages over the Outlook stand-in's items (their raw properties, named properties,
// attachments, copy/move, import and export), and the property names Redemption accepts
// (Outlook property names, user property names and DASL schema names).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    /// <summary>Reads and writes an item's property by any of the names Redemption accepts.</summary>
    internal static class RdoProps
    {
        internal const string PSPublicStrings = "http://schemas.microsoft.com/mapi/string/";
        internal const string PSIdPrefix = "http://schemas.microsoft.com/mapi/id/";

        /// <summary>Named properties by id that the code reads, with the item property behind each and a scale.</summary>
        private static readonly Dictionary<string, KeyValuePair<string, double>> dicNamedIds = new Dictionary<string, KeyValuePair<string, double>>(StringComparer.OrdinalIgnoreCase)
        {
            // PidLidPercentComplete (task property set, id 0x8102, PT_DOUBLE): 0.0 to 1.0.
            { "{00062003-0000-0000-C000-000000000046}/81020005", new KeyValuePair<string, double>("PercentComplete", 0.01) },
        };

        /// <summary>The MAPI property tags the code reads by number, with the item property behind each.</summary>
        private static readonly Dictionary<int, string> dicTags = new Dictionary<int, string>
        {
            { (int)MAPITags.PR_CREATION_TIME, "CreationTime" },
        };

        internal static string CleanName(string strName)
        {
            string str = (strName ?? "").Trim();
            if (str.Length >= 2 && ((str[0] == '"' && str[str.Length - 1] == '"') || (str[0] == '[' && str[str.Length - 1] == ']')))
                str = str.Substring(1, str.Length - 2);
            return str;
        }

        /// <summary>The value (null when the item does not have the property).</summary>
        internal static object Get(Outlook.OlItemBase objItem, string strName)
        {
            string str = CleanName(strName);
            string strRaw;
            int intTag;
            if (int.TryParse(str, out intTag) && dicTags.ContainsKey(intTag)) str = dicTags[intTag];
            if (str.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && objItem.dicMapiProps.TryGetValue(str, out strRaw)) return strRaw;
            if (str.StartsWith(PSPublicStrings, StringComparison.OrdinalIgnoreCase))
            {
                Outlook.UserProperty up = FindUserProperty(objItem, str.Substring(str.LastIndexOf('/') + 1));
                return up == null ? null : up.objValue;
            }
            if (str.StartsWith(PSIdPrefix, StringComparison.OrdinalIgnoreCase))
            {
                KeyValuePair<string, double> kv;
                if (!dicNamedIds.TryGetValue(str.Substring(PSIdPrefix.Length), out kv)) return null;
                PropertyInfo pi = objItem.GetType().GetProperty(kv.Key);
                if (pi == null || !objItem.dicProps.ContainsKey(kv.Key)) return null;
                return Convert.ToDouble(pi.GetValue(objItem, null)) * kv.Value;
            }
            return Outlook.ItemFilter.ValueOf(objItem, str);
        }

        /// <summary>Writes a value: a DASL string name or an unknown name as a user property, an Outlook property by name.</summary>
        internal static void Set(Outlook.OlItemBase objItem, string strName, object objValue)
        {
            string str = CleanName(strName);
            if (str.StartsWith(PSPublicStrings, StringComparison.OrdinalIgnoreCase)) str = str.Substring(str.LastIndexOf('/') + 1);
            else if (str.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || str.StartsWith("urn:", StringComparison.OrdinalIgnoreCase))
            {
                objItem.PropertyAccessor.SetProperty(str, objValue);
                return;
            }
            else
            {
                PropertyInfo pi = objItem.GetType().GetProperty(str, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi != null && pi.CanWrite && pi.GetIndexParameters().Length == 0)
                {
                    Type t = pi.PropertyType;
                    pi.SetValue(objItem, t.IsEnum ? Enum.ToObject(t, Convert.ToInt32(objValue)) : (t == typeof(object) ? objValue : Convert.ChangeType(objValue, t)), null);
                    return;
                }
            }
            Outlook.UserProperty up = FindUserProperty(objItem, str);
            if (up == null) up = objItem.UserProperties.Add(str, TypeOf(objValue));
            up.Value = objValue;
        }

        internal static Outlook.UserProperty FindUserProperty(Outlook.OlItemBase objItem, string strName)
        {
            return objItem.lstUserProps.FirstOrDefault(p => string.Equals(p.strName, strName, StringComparison.OrdinalIgnoreCase));
        }

        private static Outlook.OlUserPropertyType TypeOf(object obj)
        {
            if (obj is DateTime) return Outlook.OlUserPropertyType.olDateTime;
            if (obj is bool) return Outlook.OlUserPropertyType.olYesNo;
            if (obj is int || obj is short || obj is long) return Outlook.OlUserPropertyType.olInteger;
            if (obj is double || obj is float || obj is decimal) return Outlook.OlUserPropertyType.olNumber;
            return Outlook.OlUserPropertyType.olText;
        }

        /// <summary>A value as a table column gives it: DBNull when missing, enums as numbers, "no date" as DBNull.</summary>
        internal static object ColumnValue(object obj)
        {
            if (obj == null) return DBNull.Value;
            if (obj is Enum) return Convert.ToInt32(obj);
            if (obj is DateTime && ((DateTime)obj).Year >= 4501) return DBNull.Value;
            return obj;
        }
    }

    /// <summary>MAPI property tags (Fields[tag]).</summary>
    public enum MAPITags
    {
        PR_CREATION_TIME = 0x30070040
    }

    /// <summary>The named fields of a message or a safe item (Fields[name]); null when the item does not have it.</summary>
    public class RDOFields
    {
        private readonly Func<Outlook.OlItemBase> fnItem;
        internal RDOFields(Func<Outlook.OlItemBase> fnItem) { this.fnItem = fnItem; }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public object this[object Name]
        {
            get { return RdoProps.Get(fnItem(), Convert.ToString(Name)); }
            set { RdoProps.Set(fnItem(), Convert.ToString(Name), value); }
        }

        public object Item(object Name) { return this[Name]; }
    }

    /// <summary>A message (any item kind; tasks are RDOTaskItem).</summary>
    public class RDOMail
    {
        internal Outlook.OlItemBase objItem;

        internal RDOMail(Outlook.OlItemBase objItem) { this.objItem = objItem; }

        internal static RDOMail Wrap(Outlook.OlItemBase objItem)
        {
            if (objItem == null) return null;
            if (objItem is Outlook._TaskItem) return new RDOTaskItem(objItem);
            return new RDOMail(objItem);
        }

        internal bool IsHidden
        {
            get
            {
                string strDir = objItem.CurrentDir();
                return strDir != null && string.Equals(Path.GetFileName(strDir), RDOFolder.HiddenDirName, StringComparison.Ordinal);
            }
        }

        #region Properties
        public object MAPIOBJECT { get { return objItem; } }
        public string EntryID { get { return objItem.EntryID; } }
        public string MessageClass { get { return objItem.MessageClass; } set { objItem.MessageClass = value; } }
        public string Subject { get { return objItem.Subject; } set { objItem.Subject = value; } }
        public string Body { get { return objItem.Body; } set { objItem.Body = value; } }
        public string HTMLBody { get { return objItem.HTMLBody; } set { objItem.HTMLBody = value; } }
        public Outlook.OlImportance Importance { get { return objItem.Importance; } set { objItem.Importance = value; } }
        public bool UnRead { get { return objItem.UnRead; } set { objItem.UnRead = value; } }
        public DateTime CreationTime { get { return objItem.CreationTime; } }
        public DateTime LastModificationTime { get { return objItem.LastModificationTime; } }
        public DateTime ReceivedTime { get { return objItem.ReceivedTime; } }
        public DateTime SentOn { get { return objItem.SentOn; } }
        public string SenderName { get { return objItem.SenderName; } }
        public string SenderEmailAddress { get { return objItem.SenderEmailAddress; } }
        public string SenderEmailType { get { return objItem.SenderEmailType; } }
        public bool Saved { get { return objItem.Saved; } }

        /// <summary>Who saved the item last (PR_LAST_MODIFIER_NAME); "" when the store did not record it.</summary>
        public string LastModifierName
        {
            get
            {
                string str;
                return objItem.dicProps.TryGetValue("LastModifierName", out str) ? str : "";
            }
        }

        /// <summary>The sender as an address entry (null when the item has none).</summary>
        public RDOAddressEntry Sender
        {
            get
            {
                if (string.IsNullOrEmpty(objItem.SenderName) && string.IsNullOrEmpty(objItem.SenderEmailAddress)) return null;
                return new RDOAddressEntry(string.IsNullOrEmpty(objItem.SenderName) ? objItem.SenderEmailAddress : objItem.SenderName, objItem.SenderEmailAddress);
            }
        }

        public RDOFields Fields { get { return new RDOFields(() => objItem); } }
        public RDOAttachments Attachments { get { return new RDOAttachments(objItem); } }

        /// <summary>The folder of the item (null for a hidden item or an item not yet in a folder).</summary>
        public RDOFolder Parent
        {
            get
            {
                if (IsHidden) return null;
                object obj = objItem.Parent;
                return obj is Outlook.MAPIFolder ? RDOFolder.Wrap((Outlook.MAPIFolder)obj) : null;
            }
        }
        #endregion

        #region Methods
        public void Save() { objItem.Save(); }

        /// <summary>Deletes the item (a hidden item for good, others as Outlook does).</summary>
        public void Delete(object DeleteFlags = null)
        {
            if (IsHidden)
            {
                if (objItem.strFile != null && File.Exists(objItem.strFile)) File.Delete(objItem.strFile);
                return;
            }
            objItem.Delete();
        }

        public RDOMail Move(object DestFolder)
        {
            objItem.Move(RDOFolder.FolderOf(DestFolder));
            return this;
        }

        /// <summary>Copies the message straight into a folder (the source folder never holds the copy) and returns the copy.</summary>
        public RDOMail CopyTo(object DestFolder)
        {
            Outlook.MAPIFolder objDest = RDOFolder.FolderOf(DestFolder);
            Outlook.OlItemBase objCopy = Outlook.OlItemBase.CreateForClass(objItem.MessageClass);
            objCopy.FromXml(objItem.ToXml());
            objCopy.dicProps.Remove("CreationTime");
            objCopy.strFile = null;
            objCopy.strFolderDir = objDest.Dir;
            objCopy.Save();
            return Wrap(objCopy);
        }

        /// <summary>Writes the message to a file (olMSG and other kinds: the item's data; olTXT, olHTML: its text).</summary>
        public void SaveAs(string Path, object Type = null)
        {
            objItem.SaveAs(Path, SaveType(Type));
        }

        /// <summary>Reads a message file written by SaveAs into this (new) message.</summary>
        public void Import(string Path, object Type = null)
        {
            XElement x = Outlook.StoreFs.ReadXml(Path);
            if (x == null) throw new System.Runtime.InteropServices.COMException("Cannot import the file: " + Path);
            string strDir = objItem.strFolderDir ?? objItem.CurrentDir();
            Outlook.OlItemBase objNew = Outlook.OlItemBase.CreateForClass((string)x.Element("MessageClass") ?? "IPM.Note");
            objNew.FromXml(x);
            objNew.strFile = objItem.strFile;
            objNew.strFolderDir = strDir;
            objNew.blnSaved = false;
            objItem = objNew;
        }

        internal static object SaveType(object Type)
        {
            if (Type is int) return (Outlook.OlSaveAsType)(int)Type;
            return Type ?? Outlook.OlSaveAsType.olMSG;
        }
        #endregion
    }

    /// <summary>A task.</summary>
    public class RDOTaskItem : RDOMail
    {
        internal RDOTaskItem(Outlook.OlItemBase objItem) : base(objItem) { }

        private Outlook._TaskItem Task { get { return (Outlook._TaskItem)objItem; } }

        public Outlook.OlTaskStatus Status { get { return Task.Status; } set { Task.Status = value; } }
        public double PercentComplete { get { return Task.PercentComplete / 100.0; } set { Task.PercentComplete = (int)Math.Round(value * 100); } }
        public bool Complete { get { return Task.Complete; } set { Task.Complete = value; } }
        public DateTime DueDate { get { return Task.DueDate; } set { Task.DueDate = value; } }
        public DateTime StartDate { get { return Task.StartDate; } set { Task.StartDate = value; } }
        public string Owner { get { return Task.Owner; } set { Task.Owner = value; } }
    }

    /// <summary>An attachment of an RDO message or a safe item.</summary>
    public class RDOAttachment
    {
        internal readonly Outlook.Attachment objAttachment;
        internal RDOAttachment(Outlook.Attachment objAttachment) { this.objAttachment = objAttachment; }

        public string FileName { get { return objAttachment.FileName; } }
        public string DisplayName { get { return objAttachment.DisplayName; } set { objAttachment.DisplayName = value; } }
        public int Size { get { return objAttachment.Size; } }
        public Outlook.OlAttachmentType Type { get { return objAttachment.Type; } }
        public int Index { get { return objAttachment.Index; } }

        /// <summary>The content id an HTML body refers to ("cid:..."): the attachment's file name.</summary>
        public string ContentID { get { return objAttachment.FileName; } }

        public void SaveAsFile(string Path) { objAttachment.SaveAsFile(Path); }
        public void Delete() { objAttachment.Delete(); }
    }

    /// <summary>The attachments of an RDO message or a safe item.</summary>
    public class RDOAttachments : IEnumerable
    {
        private readonly Outlook.OlItemBase objItem;
        internal RDOAttachments(Outlook.OlItemBase objItem) { this.objItem = objItem; }

        public int Count { get { return objItem.Attachments.Count; } }
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public RDOAttachment this[object Index] { get { Outlook.Attachment a = objItem.Attachments[Index]; return a == null ? null : new RDOAttachment(a); } }
        public RDOAttachment Item(object Index) { return this[Index]; }

        /// <summary>Adds a file (path), an Outlook item or an RDO message.</summary>
        public RDOAttachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            object obj = Source is RDOMail ? ((RDOMail)Source).objItem : Source;
            return new RDOAttachment(objItem.Attachments.Add(obj, Type, Position, DisplayName));
        }

        public void Remove(int Index) { objItem.Attachments.Remove(Index); }

        public IEnumerator GetEnumerator()
        {
            List<RDOAttachment> lst = new List<RDOAttachment>();
            foreach (Outlook.Attachment a in objItem.Attachments) lst.Add(new RDOAttachment(a));
            return lst.GetEnumerator();
        }
    }
}
