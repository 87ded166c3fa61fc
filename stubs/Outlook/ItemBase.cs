// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the part every Outlook item shares (properties, user properties, attachments, recipients, save,
// move, copy, delete, display), kept in one XML file per item in the on-disk store. Through `dynamic`
// an item answers as over IDispatch: an enum-typed property reads as its number and takes a number.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    #region Item events
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_ReplyEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ReplyAllEventHandler(object Response, ref bool Cancel);
    public delegate void ItemEvents_10_ForwardEventHandler(object Forward, ref bool Cancel);
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_CustomPropertyChangeEventHandler(string Name);
    public delegate void ItemEvents_10_ReadEventHandler();
    public delegate void ItemEvents_10_UnloadEventHandler();
    public delegate void ItemEvents_10_AfterWriteEventHandler();
    public delegate void ItemEvents_10_BeforeDeleteEventHandler(object Item, ref bool Cancel);
    public delegate void ItemEvents_10_AttachmentAddEventHandler(Attachment Attachment);

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
        event ItemEvents_10_CloseEventHandler Close;
        event ItemEvents_10_WriteEventHandler Write;
        event ItemEvents_10_SendEventHandler Send;
        event ItemEvents_10_ReplyEventHandler Reply;
        event ItemEvents_10_ReplyAllEventHandler ReplyAll;
        event ItemEvents_10_ForwardEventHandler Forward;
        event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
        event ItemEvents_10_CustomPropertyChangeEventHandler CustomPropertyChange;
        event ItemEvents_10_ReadEventHandler Read;
        event ItemEvents_10_UnloadEventHandler Unload;
        event ItemEvents_10_AfterWriteEventHandler AfterWrite;
        event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;
    }
    #endregion

    /// <summary>Base of every item of the stand-in (not a type of the real object model).</summary>
    public abstract class OlItemBase : ItemEvents_10_Event, IDynamicMetaObjectProvider
    {
        #region Fields
        internal Dictionary<string, string> dicProps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal List<UserProperty> lstUserProps = new List<UserProperty>();
        internal List<Attachment> lstAttachments = new List<Attachment>();
        internal List<Recipient> lstRecipients;
        internal Dictionary<string, string> dicMapiProps = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal string strFile;
        internal string strFolderDir;
        internal bool blnSaved = true;
        internal Inspector objInspector;
        private static readonly HashSet<string> hsSections = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "UserProperties", "Attachments", "Recipients", "MapiProperties", "EntryID" };
        #endregion

        #region Creation and loading
        internal static OlItemBase CreateForClass(string strMessageClass)
        {
            string str = (strMessageClass ?? "").ToUpperInvariant();
            if (str.StartsWith("IPM.POST")) return new PostItem();
            if (str.StartsWith("IPM.TASK")) return new TaskItem();
            if (str.StartsWith("IPM.APPOINTMENT")) return new AppointmentItem();
            if (str.StartsWith("IPM.SCHEDULE.MEETING")) return new MeetingItem();
            if (str.StartsWith("REPORT.")) return new ReportItem();
            if (str.StartsWith("IPM.CONTACT")) return new ContactItem();
            return new MailItem();
        }

        internal static OlItemBase CreateForType(OlItemType enmType)
        {
            switch (enmType)
            {
                case OlItemType.olPostItem: return New(new PostItem(), "IPM.Post");
                case OlItemType.olTaskItem: return New(new TaskItem(), "IPM.Task");
                case OlItemType.olAppointmentItem: return New(new AppointmentItem(), "IPM.Appointment");
                case OlItemType.olContactItem: return New(new ContactItem(), "IPM.Contact");
                case OlItemType.olNoteItem: return New(new MailItem(), "IPM.StickyNote");
                default: return New(new MailItem(), "IPM.Note");
            }
        }

        internal static OlItemBase New(OlItemBase obj, string strMessageClass)
        {
            obj.dicProps["MessageClass"] = strMessageClass;
            obj.lstRecipients = new List<Recipient>();
            obj.blnSaved = false;
            obj.InitNew();
            return obj;
        }

        internal virtual void InitNew() { }

        /// <summary>Loads an item from its file; null when the file is not an item.</summary>
        internal static OlItemBase Load(string strPath)
        {
            XElement x = StoreFs.ReadXml(strPath, true);
            if (x == null) return null;
            OlItemBase obj = CreateForClass((string)x.Element("MessageClass") ?? "IPM.Note");
            obj.strFile = strPath;
            obj.strFolderDir = Path.GetDirectoryName(strPath);
            obj.FromXml(x);
            return obj;
        }

        internal void FromXml(XElement x)
        {
            dicProps.Clear(); lstUserProps.Clear(); lstAttachments.Clear(); dicMapiProps.Clear(); lstRecipients = null;
            foreach (XElement e in x.Elements())
            {
                if (!hsSections.Contains(e.Name.LocalName)) dicProps[e.Name.LocalName] = e.Value;
            }
            if (!dicProps.ContainsKey("MessageClass")) dicProps["MessageClass"] = "IPM.Note";
            XElement xUP = x.Element("UserProperties");
            if (xUP != null)
                foreach (XElement e in xUP.Elements("UserProperty"))
                {
                    OlUserPropertyType enmType = StoreFs.ParseEnum((string)e.Attribute("Type"), OlUserPropertyType.olText);
                    UserProperty up = new UserProperty(this, (string)e.Attribute("Name") ?? "", enmType);
                    up.objValue = StoreFs.TypedValue(e.Value, enmType);
                    lstUserProps.Add(up);
                }
            XElement xAt = x.Element("Attachments");
            if (xAt != null)
                foreach (XElement e in xAt.Elements("Attachment"))
                {
                    Attachment at = new Attachment(this);
                    at.strFileName = (string)e.Attribute("FileName") ?? "";
                    at.strDisplayName = (string)e.Attribute("DisplayName") ?? at.strFileName;
                    at.enmType = StoreFs.ParseEnum((string)e.Attribute("Type"), OlAttachmentType.olByValue);
                    try { at.arrData = Convert.FromBase64String(e.Value.Trim()); } catch { at.arrData = System.Text.Encoding.UTF8.GetBytes(e.Value); }
                    lstAttachments.Add(at);
                }
            XElement xRe = x.Element("Recipients");
            if (xRe != null)
            {
                lstRecipients = new List<Recipient>();
                foreach (XElement e in xRe.Elements("Recipient"))
                {
                    Recipient r = new Recipient(this, e.Value, (string)e.Attribute("Address") ?? e.Value);
                    int intType;
                    r.intType = int.TryParse((string)e.Attribute("Type"), out intType) ? intType : 1;
                    lstRecipients.Add(r);
                }
            }
            XElement xMp = x.Element("MapiProperties");
            if (xMp != null)
                foreach (XElement e in xMp.Elements("Property")) dicMapiProps[(string)e.Attribute("Name") ?? ""] = e.Value;
            blnSaved = true;
        }

        internal XElement ToXml()
        {
            XElement x = new XElement("Item");
            if (lstRecipients != null) SyncRecipientLines();
            foreach (KeyValuePair<string, string> kv in dicProps)
            {
                bool blnMarkup = (kv.Key == "HTMLBody" || kv.Key == "Body") && kv.Value.IndexOf('<') >= 0 && kv.Value.IndexOf("]]>") < 0;
                x.Add(blnMarkup ? new XElement(kv.Key, new XCData(kv.Value)) : new XElement(kv.Key, kv.Value));
            }
            if (lstUserProps.Count > 0)
                x.Add(new XElement("UserProperties", lstUserProps.Select(up => new XElement("UserProperty",
                    new XAttribute("Name", up.strName), new XAttribute("Type", up.enmType.ToString()), StoreFs.FormatValue(up.objValue)))));
            if (lstRecipients != null && lstRecipients.Count > 0)
                x.Add(new XElement("Recipients", lstRecipients.Select(r => new XElement("Recipient",
                    new XAttribute("Type", r.intType), new XAttribute("Address", r.strAddress ?? ""), r.strName ?? ""))));
            if (lstAttachments.Count > 0)
                x.Add(new XElement("Attachments", lstAttachments.Select(a => new XElement("Attachment",
                    new XAttribute("FileName", a.strFileName ?? ""), new XAttribute("DisplayName", a.strDisplayName ?? ""),
                    new XAttribute("Type", a.enmType.ToString()), Convert.ToBase64String(a.arrData ?? new byte[0])))));
            if (dicMapiProps.Count > 0)
                x.Add(new XElement("MapiProperties", dicMapiProps.Select(kv => new XElement("Property", new XAttribute("Name", kv.Key), kv.Value))));
            return x;
        }
        #endregion

        #region Property bag
        internal string GetS(string strName)
        {
            string str;
            return dicProps.TryGetValue(strName, out str) ? str : "";
        }

        internal void SetS(string strName, string strValue)
        {
            dicProps[strName] = strValue ?? "";
            blnSaved = false;
            RaisePropertyChange(strName);
        }

        internal DateTime GetD(string strName) { return StoreFs.ParseDate(GetS(strName)); }
        internal void SetD(string strName, DateTime dt) { SetS(strName, StoreFs.FormatValue(dt)); }
        internal bool GetB(string strName) { return StoreFs.ParseBool(GetS(strName)); }
        internal void SetB(string strName, bool bln) { SetS(strName, bln ? "true" : "false"); }
        internal int GetI(string strName) { return (int)StoreFs.ParseDouble(GetS(strName)); }
        internal void SetI(string strName, int int1) { SetS(strName, int1.ToString()); }
        internal T GetE<T>(string strName, T tDefault) where T : struct
        {
            string str = GetS(strName);
            int intValue;
            if (int.TryParse(str, out intValue)) return (T)Enum.ToObject(typeof(T), intValue);
            return StoreFs.ParseEnum(str, tDefault);
        }
        internal void SetE(string strName, Enum enm) { SetS(strName, enm.ToString()); }

        internal void RaisePropertyChange(string strName)
        {
            ItemEvents_10_PropertyChangeEventHandler h = evtPropertyChange;
            if (h != null) h(strName);
        }

        internal void RaiseCustomPropertyChange(string strName)
        {
            blnSaved = false;
            ItemEvents_10_CustomPropertyChangeEventHandler h = evtCustomPropertyChange;
            if (h != null) h(strName);
        }
        #endregion

        #region Common properties
        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public abstract OlObjectClass Class { get; }

        /// <summary>The folder holding the item (for a new item, the folder it will be saved in).</summary>
        public dynamic Parent
        {
            get
            {
                return MAPIFolder.FromDir(CurrentDir() ?? DefaultDirForNew());
            }
        }

        public string EntryID { get { return strFile == null ? "" : Path.GetFileNameWithoutExtension(strFile); } }
        public string MessageClass { get { return GetS("MessageClass"); } set { SetS("MessageClass", value); } }
        public string Subject { get { return GetS("Subject"); } set { SetS("Subject", value); } }

        public virtual string Body
        {
            get
            {
                if (dicProps.ContainsKey("Body")) return GetS("Body");
                return StoreFs.HtmlToText(GetS("HTMLBody"));
            }
            set
            {
                SetS("Body", value);
                if (dicProps.ContainsKey("HTMLBody")) dicProps["HTMLBody"] = StoreFs.TextToHtml(value);
            }
        }

        public string HTMLBody
        {
            get
            {
                if (dicProps.ContainsKey("HTMLBody")) return GetS("HTMLBody");
                return StoreFs.TextToHtml(GetS("Body"));
            }
            set
            {
                SetS("HTMLBody", value);
                dicProps["Body"] = StoreFs.HtmlToText(value);
                dicProps["BodyFormat"] = OlBodyFormat.olFormatHTML.ToString();
            }
        }

        public OlBodyFormat BodyFormat
        {
            get { return GetE("BodyFormat", dicProps.ContainsKey("HTMLBody") ? OlBodyFormat.olFormatHTML : OlBodyFormat.olFormatPlain); }
            set
            {
                if (value == OlBodyFormat.olFormatHTML && !dicProps.ContainsKey("HTMLBody")) dicProps["HTMLBody"] = StoreFs.TextToHtml(GetS("Body"));
                if (value == OlBodyFormat.olFormatPlain) dicProps.Remove("HTMLBody");
                SetE("BodyFormat", value);
            }
        }

        public DateTime CreationTime { get { return dicProps.ContainsKey("CreationTime") ? GetD("CreationTime") : FileTime(true); } }
        public DateTime LastModificationTime { get { return dicProps.ContainsKey("LastModificationTime") ? GetD("LastModificationTime") : FileTime(false); } }
        public OlImportance Importance { get { return GetE("Importance", OlImportance.olImportanceNormal); } set { SetE("Importance", value); } }
        public OlSensitivity Sensitivity { get { return GetE("Sensitivity", OlSensitivity.olNormal); } set { SetE("Sensitivity", value); } }
        public string Categories { get { return GetS("Categories"); } set { SetS("Categories", value); } }
        public bool UnRead { get { return GetB("UnRead"); } set { SetB("UnRead", value); } }
        public bool Saved { get { return blnSaved && strFile != null; } }
        /// <summary>
        /// Size here is the length of the item's XML file on disk, and 0 before the first save or
        /// when the file cannot be read, unlike Outlook, which reports the item's size in its
        /// message store.
        /// </summary>
        public int Size { get { try { return strFile != null && File.Exists(strFile) ? (int)new FileInfo(strFile).Length : 0; } catch { return 0; } } }
        public string BillingInformation { get { return GetS("BillingInformation"); } set { SetS("BillingInformation", value); } }
        public OlFlagStatus FlagStatus { get { return GetE("FlagStatus", OlFlagStatus.olNoFlag); } set { SetE("FlagStatus", value); } }
        public string FlagRequest { get { return GetS("FlagRequest"); } set { SetS("FlagRequest", value); } }
        public string SenderName { get { return dicProps.ContainsKey("SenderName") ? GetS("SenderName") : GetS("From"); } set { SetS("SenderName", value); } }
        public string SenderEmailAddress { get { return GetS("SenderEmailAddress"); } set { SetS("SenderEmailAddress", value); } }
        public string SenderEmailType { get { return dicProps.ContainsKey("SenderEmailType") ? GetS("SenderEmailType") : "SMTP"; } }
        public DateTime ReceivedTime { get { return dicProps.ContainsKey("ReceivedTime") ? GetD("ReceivedTime") : CreationTime; } set { SetD("ReceivedTime", value); } }
        public DateTime SentOn { get { return dicProps.ContainsKey("SentOn") ? GetD("SentOn") : StoreFs.NoDate; } set { SetD("SentOn", value); } }
        /// <summary>
        /// Always returns the fixed string "16.0", whatever created or last saved the item, unlike
        /// Outlook, which reports the version number of the Outlook application for the item.
        /// </summary>
        public string OutlookVersion { get { return "16.0"; } }

        public DateTime TaskStartDate { get { return GetD("TaskStartDate"); } set { SetD("TaskStartDate", value); } }

        /// <summary>The body as RTF (bytes); setting it also sets the plain text body.</summary>
        public dynamic RTFBody
        {
            get
            {
                if (dicProps.ContainsKey("RTFBody")) { try { return Convert.FromBase64String(GetS("RTFBody")); } catch { } }
                return System.Text.Encoding.ASCII.GetBytes(@"{\rtf1\ansi " + (Body ?? "").Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\n", "\\par ") + "}");
            }
            set
            {
                object obj = value;
                byte[] arr = obj as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(obj) ?? "");
                SetS("RTFBody", Convert.ToBase64String(arr));
                dicProps["Body"] = StoreFs.RtfToText(System.Text.Encoding.UTF8.GetString(arr));
                dicProps.Remove("HTMLBody");
                dicProps["BodyFormat"] = OlBodyFormat.olFormatRichText.ToString();
            }
        }

        public UserProperties UserProperties { get { return new UserProperties(this); } }
        public Attachments Attachments { get { return new Attachments(this); } }
        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(this); } }

        private DateTime FileTime(bool blnCreation)
        {
            try
            {
                if (strFile != null && File.Exists(strFile)) return blnCreation ? File.GetCreationTime(strFile) : File.GetLastWriteTime(strFile);
            }
            catch { }
            return DateTime.Now;
        }
        #endregion

        #region Recipients
        internal List<Recipient> RecipientList()
        {
            if (lstRecipients == null)
            {
                lstRecipients = new List<Recipient>();
                AddRecipientLine(GetS("To"), 1);
                AddRecipientLine(GetS("CC"), 2);
                AddRecipientLine(GetS("BCC"), 3);
            }
            return lstRecipients;
        }

        private void AddRecipientLine(string strLine, int intType)
        {
            foreach (string strPart in (strLine ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string str = strPart.Trim();
                if (str.Length == 0) continue;
                string strAddress = str;
                int i = str.IndexOf('<');
                if (i >= 0 && str.EndsWith(">")) { strAddress = str.Substring(i + 1, str.Length - i - 2); str = str.Substring(0, i).Trim().Trim('"'); if (str.Length == 0) str = strAddress; }
                Recipient r = new Recipient(this, str, strAddress);
                r.intType = intType;
                lstRecipients.Add(r);
            }
        }

        internal void SetRecipientLine(string strProp, int intType, string strValue)
        {
            RecipientList().RemoveAll(r => r.intType == intType);
            AddRecipientLine(strValue, intType);
            SetS(strProp, strValue);
        }

        internal void SyncRecipientLines()
        {
            RecipientList();
            dicProps["To"] = string.Join("; ", lstRecipients.Where(r => r.intType == 1).Select(r => r.strName));
            if (lstRecipients.Any(r => r.intType == 2) || dicProps.ContainsKey("CC")) dicProps["CC"] = string.Join("; ", lstRecipients.Where(r => r.intType == 2).Select(r => r.strName));
            if (lstRecipients.Any(r => r.intType == 3) || dicProps.ContainsKey("BCC")) dicProps["BCC"] = string.Join("; ", lstRecipients.Where(r => r.intType == 3).Select(r => r.strName));
            if (dicProps["To"] == "" && !lstRecipients.Any()) dicProps.Remove("To");
        }
        #endregion

        #region Methods
        internal string CurrentDir()
        {
            if (strFile != null)
            {
                if (!File.Exists(strFile))
                {
                    string strFound = StoreFs.ItemFileFromId(EntryID, StoreFs.StoreDirOf(strFile)) ?? StoreFs.ItemFileFromId(EntryID, null);
                    if (strFound != null) { strFile = strFound; strFolderDir = Path.GetDirectoryName(strFound); }
                }
                return Path.GetDirectoryName(strFile);
            }
            return strFolderDir;
        }

        /// <summary>Writes the item into its folder (a new item gets its EntryID here).</summary>
        public void Save()
        {
            bool blnCancel = false;
            ItemEvents_10_WriteEventHandler h = evtWrite;
            if (h != null) h(ref blnCancel);
            if (blnCancel) return;
            string strDir = CurrentDir();
            if (strDir == null)
            {
                strDir = DefaultDirForNew();
                strFolderDir = strDir;
            }
            if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);
            if (strFile == null)
            {
                strFile = Path.Combine(strDir, StoreFs.NewId() + ".xml");
                if (!dicProps.ContainsKey("CreationTime")) dicProps["CreationTime"] = StoreFs.FormatValue(DateTime.Now);
            }
            dicProps["LastModificationTime"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["LastModifierName"] = NameSpace.Instance.CurrentUser.Name;
            StoreFs.WriteXml(strFile, ToXml());
            blnSaved = true;
            ItemEvents_10_AfterWriteEventHandler hAfter = evtAfterWrite;
            if (hAfter != null) hAfter();
        }

        internal virtual string DefaultDirForNew()
        {
            return StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderDrafts, true);
        }

        /// <summary>Moves the item into a folder and returns it (the same object, now in the folder).</summary>
        public dynamic Move(MAPIFolder DestFldr)
        {
            if (DestFldr == null) throw new ArgumentNullException("DestFldr");
            string strDest = DestFldr.Dir;
            if (strFile == null || !blnSaved || !File.Exists(strFile))
            {
                if (strFile == null) strFolderDir = strDest;
                Save();
            }
            if (string.Equals(Path.GetDirectoryName(strFile), strDest, StringComparison.Ordinal)) return this;
            string strTarget = Path.Combine(strDest, Path.GetFileName(strFile));
            if (File.Exists(strTarget)) strTarget = Path.Combine(strDest, StoreFs.NewId() + ".xml");
            File.Move(strFile, strTarget);
            strFile = strTarget;
            strFolderDir = strDest;
            return this;
        }

        /// <summary>Makes a copy of the item in the same folder and returns it.</summary>
        public dynamic Copy()
        {
            OlItemBase objCopy = CreateForClass(MessageClass);
            objCopy.FromXml(ToXml());
            objCopy.strFolderDir = CurrentDir() ?? strFolderDir;
            objCopy.dicProps.Remove("CreationTime");
            if (strFile != null) objCopy.Save();
            else objCopy.blnSaved = false;
            return objCopy;
        }

        /// <summary>Deletes the item: into Deleted Items of its store, or for good when it is there already.</summary>
        public void Delete()
        {
            bool blnCancel = false;
            ItemEvents_10_BeforeDeleteEventHandler h = evtBeforeDelete;
            if (h != null) h(this, ref blnCancel);
            if (blnCancel) return;
            string strDir = CurrentDir();
            if (strFile == null || !File.Exists(strFile)) return;
            string strStore = StoreFs.StoreDirOf(strFile);
            string strDeleted = strStore == null ? null : StoreFs.FindDefaultFolder(strStore, OlDefaultFolders.olFolderDeletedItems, false);
            if (strDeleted == null || IsUnder(strDir, strDeleted))
            {
                File.Delete(strFile);
            }
            else
            {
                string strTarget = Path.Combine(strDeleted, Path.GetFileName(strFile));
                if (File.Exists(strTarget)) strTarget = Path.Combine(strDeleted, StoreFs.NewId() + ".xml");
                File.Move(strFile, strTarget);
                strFile = strTarget;
                strFolderDir = strDeleted;
            }
        }

        internal static bool IsUnder(string strDir, string strParent)
        {
            string a = Path.GetFullPath(strDir).TrimEnd(Path.DirectorySeparatorChar);
            string b = Path.GetFullPath(strParent).TrimEnd(Path.DirectorySeparatorChar);
            return a == b || a.StartsWith(b + Path.DirectorySeparatorChar);
        }

        /// <summary>Shows the item in a plain window.</summary>
        public void Display(object Modal = null)
        {
            GetInspector.Display(Modal);
        }

        public void Close(OlInspectorClose SaveMode)
        {
            bool blnCancel = false;
            ItemEvents_10_CloseEventHandler h = evtClose;
            if (h != null) h(ref blnCancel);
            if (blnCancel) return;
            if (SaveMode == OlInspectorClose.olSave) Save();
            else if (SaveMode == OlInspectorClose.olDiscard && strFile != null && File.Exists(strFile))
            {
                OlItemBase objFresh = Load(strFile);
                if (objFresh != null) FromXml(objFresh.ToXml());
            }
            if (objInspector != null) objInspector.CloseWindow();
        }

        public Inspector GetInspector
        {
            get
            {
                if (objInspector == null) objInspector = new Inspector(this);
                return objInspector;
            }
        }

        /// <summary>Prints the item: no printer here, so the printed page (header lines and body text)
        /// is written to a text file in the store's "Printed" folder (&lt;root&gt;/.printed).</summary>
        public void PrintOut()
        {
            // Nothing reaches a printer in this stub. The header lines and body go to a new text
            // file under the store root, named from the current time to the millisecond. Outlook
            // instead prints the item on the default printer.
            string strDir = System.IO.Path.Combine(StoreFs.RootPath, ".printed");
            Directory.CreateDirectory(strDir);
            string strText = "Subject: " + Subject + Environment.NewLine + "From: " + SenderName + Environment.NewLine +
                (dicProps.ContainsKey("To") ? "To: " + GetS("To") + Environment.NewLine : "") + Environment.NewLine + Body;
            File.WriteAllText(System.IO.Path.Combine(strDir, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt"), strText);
        }

        public void SaveAs(string Path, object Type = null)
        {
            // Only olTXT (subject, a blank line, then the body) and olHTML or olMHTML (the HTML
            // body) get their own format here. Any other type, including olMSG or an omitted Type,
            // writes this stub's XML form of the item. Outlook instead writes the named format, a
            // .msg file by default for mail items.
            if (Type is OlSaveAsType && (OlSaveAsType)Type == OlSaveAsType.olTXT)
                File.WriteAllText(Path, Subject + Environment.NewLine + Environment.NewLine + Body);
            else if (Type is OlSaveAsType && ((OlSaveAsType)Type == OlSaveAsType.olHTML || (OlSaveAsType)Type == OlSaveAsType.olMHTML))
                File.WriteAllText(Path, HTMLBody);
            else
                File.WriteAllText(Path, ToXml().ToString());
        }

        public void MarkAsTask(OlMarkInterval MarkInterval)
        {
            // MarkInterval only chooses between olFlagComplete and olFlagMarked here. No task
            // start or due date is set, unlike Outlook, which sets those dates from the chosen
            // interval.
            SetB("IsMarkedAsTask", true);
            FlagStatus = MarkInterval == OlMarkInterval.olMarkComplete ? OlFlagStatus.olFlagComplete : OlFlagStatus.olFlagMarked;
        }

        #endregion

        #region Dynamic access
        DynamicMetaObject IDynamicMetaObjectProvider.GetMetaObject(Expression parameter) { return new DispatchMeta(parameter, this); }

        /// <summary>Binds an enum-typed property as IDispatch does (its number, set from a number); all else binds as usual.</summary>
        private class DispatchMeta : DynamicMetaObject
        {
            internal DispatchMeta(Expression objExpression, OlItemBase objItem) : base(objExpression, BindingRestrictions.Empty, objItem) { }

            private PropertyInfo EnumProperty(string strName)
            {
                PropertyInfo pi = LimitType.GetProperty(strName, BindingFlags.Public | BindingFlags.Instance);
                return pi != null && pi.PropertyType.IsEnum ? pi : null;
            }

            private Expression Property(PropertyInfo pi) { return Expression.Property(Expression.Convert(Expression, LimitType), pi); }

            public override DynamicMetaObject BindGetMember(GetMemberBinder binder)
            {
                PropertyInfo pi = EnumProperty(binder.Name);
                if (pi == null) return base.BindGetMember(binder);
                return new DynamicMetaObject(Expression.Convert(Expression.Convert(Property(pi), typeof(int)), binder.ReturnType),
                    BindingRestrictions.GetTypeRestriction(Expression, LimitType));
            }

            public override DynamicMetaObject BindSetMember(SetMemberBinder binder, DynamicMetaObject value)
            {
                PropertyInfo pi = EnumProperty(binder.Name);
                if (pi == null || !(value.Value is int)) return base.BindSetMember(binder, value);
                return new DynamicMetaObject(Expression.Block(Expression.Assign(Property(pi), Expression.Convert(Expression.Convert(value.Expression, typeof(int)), pi.PropertyType)), Expression.Convert(value.Expression, binder.ReturnType)),
                    BindingRestrictions.GetTypeRestriction(Expression, LimitType).Merge(BindingRestrictions.GetTypeRestriction(value.Expression, typeof(int))));
            }
        }
        #endregion

        #region Events
        private ItemEvents_10_OpenEventHandler evtOpen;
        private ItemEvents_10_CloseEventHandler evtClose;
        private ItemEvents_10_WriteEventHandler evtWrite;
        internal ItemEvents_10_SendEventHandler evtSend;
        internal ItemEvents_10_ReplyEventHandler evtReply;
        internal ItemEvents_10_ReplyAllEventHandler evtReplyAll;
        internal ItemEvents_10_ForwardEventHandler evtForward;
        private ItemEvents_10_PropertyChangeEventHandler evtPropertyChange;
        private ItemEvents_10_CustomPropertyChangeEventHandler evtCustomPropertyChange;
        private ItemEvents_10_ReadEventHandler evtRead;
        private ItemEvents_10_UnloadEventHandler evtUnload;
        private ItemEvents_10_AfterWriteEventHandler evtAfterWrite;
        private ItemEvents_10_BeforeDeleteEventHandler evtBeforeDelete;
        internal ItemEvents_10_AttachmentAddEventHandler evtAttachmentAdd;

        internal bool RaiseOpen()
        {
            bool blnCancel = false;
            ItemEvents_10_OpenEventHandler h = evtOpen;
            if (h != null) h(ref blnCancel);
            ItemEvents_10_ReadEventHandler hRead = evtRead;
            if (!blnCancel && hRead != null) hRead();
            return !blnCancel;
        }

        internal void RaiseUnload()
        {
            ItemEvents_10_UnloadEventHandler h = evtUnload;
            if (h != null) h();
        }

        internal bool RaiseClose()
        {
            bool blnCancel = false;
            ItemEvents_10_CloseEventHandler h = evtClose;
            if (h != null) h(ref blnCancel);
            return !blnCancel;
        }

        event ItemEvents_10_OpenEventHandler ItemEvents_10_Event.Open { add { evtOpen += value; } remove { evtOpen -= value; } }
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add { evtClose += value; } remove { evtClose -= value; } }
        event ItemEvents_10_WriteEventHandler ItemEvents_10_Event.Write { add { evtWrite += value; } remove { evtWrite -= value; } }
        event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add { evtSend += value; } remove { evtSend -= value; } }
        event ItemEvents_10_ReplyEventHandler ItemEvents_10_Event.Reply { add { evtReply += value; } remove { evtReply -= value; } }
        event ItemEvents_10_ReplyAllEventHandler ItemEvents_10_Event.ReplyAll { add { evtReplyAll += value; } remove { evtReplyAll -= value; } }
        event ItemEvents_10_ForwardEventHandler ItemEvents_10_Event.Forward { add { evtForward += value; } remove { evtForward -= value; } }
        event ItemEvents_10_PropertyChangeEventHandler ItemEvents_10_Event.PropertyChange { add { evtPropertyChange += value; } remove { evtPropertyChange -= value; } }
        event ItemEvents_10_CustomPropertyChangeEventHandler ItemEvents_10_Event.CustomPropertyChange { add { evtCustomPropertyChange += value; } remove { evtCustomPropertyChange -= value; } }
        event ItemEvents_10_ReadEventHandler ItemEvents_10_Event.Read { add { evtRead += value; } remove { evtRead -= value; } }
        event ItemEvents_10_UnloadEventHandler ItemEvents_10_Event.Unload { add { evtUnload += value; } remove { evtUnload -= value; } }
        event ItemEvents_10_AfterWriteEventHandler ItemEvents_10_Event.AfterWrite { add { evtAfterWrite += value; } remove { evtAfterWrite -= value; } }
        event ItemEvents_10_BeforeDeleteEventHandler ItemEvents_10_Event.BeforeDelete { add { evtBeforeDelete += value; } remove { evtBeforeDelete -= value; } }
        event ItemEvents_10_AttachmentAddEventHandler ItemEvents_10_Event.AttachmentAdd { add { evtAttachmentAdd += value; } remove { evtAttachmentAdd -= value; } }
        #endregion
    }
}
