// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the application object and the MAPI name space over the on-disk store (see StoreFs.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    #region Application events
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_NewMailEventHandler();
    public delegate void ApplicationEvents_11_NewMailExEventHandler(string EntryIDCollection);
    public delegate void ApplicationEvents_11_StartupEventHandler();
    public delegate void ApplicationEvents_11_QuitEventHandler();
    public delegate void ApplicationEvents_11_MAPILogonCompleteEventHandler();
    public delegate void ApplicationEvents_11_ReminderEventHandler(object Item);

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_NewMailEventHandler NewMail;
        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
        event ApplicationEvents_11_StartupEventHandler Startup;
        event ApplicationEvents_11_QuitEventHandler Quit;
        event ApplicationEvents_11_MAPILogonCompleteEventHandler MAPILogonComplete;
        event ApplicationEvents_11_ReminderEventHandler Reminder;
    }
    #endregion

    /// <summary>The application's members (the real library's _Application).</summary>
    public abstract class _Application
    {
        #region Process-wide state
        private static Application objCurrent;
        private static readonly object objLock = new object();
        internal static ApplicationEvents_11_ItemSendEventHandler evtItemSend;
        internal static ApplicationEvents_11_QuitEventHandler evtQuit;
        internal static ApplicationEvents_11_StartupEventHandler evtStartup;
        internal static ApplicationEvents_11_NewMailEventHandler evtNewMail;
        internal static ApplicationEvents_11_NewMailExEventHandler evtNewMailEx;
        internal static ApplicationEvents_11_MAPILogonCompleteEventHandler evtLogon;
        internal static ApplicationEvents_11_ReminderEventHandler evtReminder;

        /// <summary>The application object of this process (every Application object shares one store and one set of windows).</summary>
        internal static Application Current
        {
            get
            {
                lock (objLock)
                {
                    if (objCurrent == null) objCurrent = new Application();
                    return objCurrent;
                }
            }
        }

        internal _Application()
        {
            lock (objLock) { if (objCurrent == null) objCurrent = (Application)this; }
        }
        #endregion

        public Application Application { get { return (Application)this; } }
        public OlObjectClass Class { get { return OlObjectClass.olApplication; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public dynamic Parent { get { return null; } }
        public string Name { get { return "Outlook"; } }
        /// <summary>
        /// A fixed version string here; the library reports the version of the Outlook that is
        /// installed.
        /// </summary>
        public string Version { get { return "16.0.0.0"; } }
        public Explorers Explorers { get { return Explorers.Instance; } }
        public Inspectors Inspectors { get { return Inspectors.Instance; } }

        /// <summary>
        /// Type is ignored here and the one name space always comes back; the library supports only
        /// "MAPI".
        /// </summary>
        public NameSpace GetNamespace(string Type) { return NameSpace.Instance; }

        /// <summary>The main window; Outlook runs with its window, so there is always one.</summary>
        public Explorer ActiveExplorer() { return Explorers.Instance.Main; }

        public Inspector ActiveInspector() { return Inspectors.Instance.Active; }

        public dynamic ActiveWindow() { return (object)Inspectors.Instance.Active ?? Explorers.Instance.Main; }

        /// <summary>A new unsaved item; it is saved in the default folder of its kind.</summary>
        public dynamic CreateItem(OlItemType ItemType) { return OlItemBase.CreateForType(ItemType); }

        /// <summary>Ends Outlook: open item windows close, Quit fires here and, through the store
        /// (.session/quit.txt), in every other process that handles Quit.</summary>
        public void Quit()
        {
            foreach (Inspector objInspector in Inspectors.Instance.List.ToList()) objInspector.CloseWindow();
            try { File.WriteAllText(QuitFile, DateTime.UtcNow.Ticks.ToString()); } catch (IOException) { }
            RaiseQuit();
        }

        #region Quit seen by other processes
        private static long lngQuitWatchSince;
        private static System.Threading.Timer objQuitTimer;
        private static bool blnQuitRaised;

        private static string QuitFile
        {
            get
            {
                string strDir = Path.Combine(StoreFs.RootPath, ".session");
                if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);
                return Path.Combine(strDir, "quit.txt");
            }
        }

        internal static void RaiseQuit()
        {
            if (blnQuitRaised) return;
            blnQuitRaised = true;
            ApplicationEvents_11_QuitEventHandler h = evtQuit;
            if (h != null) h();
        }

        /// <summary>Starts watching for a Quit made by another process (once a Quit handler is added).</summary>
        internal static void WatchQuit()
        {
            lock (objLock)
            {
                if (objQuitTimer != null) return;
                lngQuitWatchSince = DateTime.UtcNow.Ticks;
                System.Threading.SynchronizationContext objContext = System.Threading.SynchronizationContext.Current;
                objQuitTimer = new System.Threading.Timer(delegate
                {
                    try
                    {
                        long lngQuit;
                        // Unlike Outlook, which raises Quit as it closes, a Quit here is seen
                        // through quit.txt. A stamp older than the moment watching began is
                        // ignored, so a file left by an earlier Quit fires nothing. A missing or
                        // non-numeric file is skipped until the next poll.
                        if (blnQuitRaised || !File.Exists(QuitFile) || !long.TryParse(File.ReadAllText(QuitFile).Trim(), out lngQuit) || lngQuit < lngQuitWatchSince) return;
                        if (objContext != null) objContext.Post(delegate { RaiseQuit(); }, null);
                        else RaiseQuit();
                    }
                    catch (Exception ex) { System.Diagnostics.Trace.WriteLine("Outlook stand-in: quit poll failed: " + ex.Message); }
                }, null, FolderWatcher.PollMilliseconds, FolderWatcher.PollMilliseconds);
            }
        }
        #endregion

        internal bool RaiseItemSend(object objItem)
        {
            bool blnCancel = false;
            ApplicationEvents_11_ItemSendEventHandler h = evtItemSend;
            if (h != null) h(objItem, ref blnCancel);
            return !blnCancel;
        }

        /// <summary>Raises Startup (the host stand-in calls this once its window is up).</summary>
        internal void RaiseStartup()
        {
            ApplicationEvents_11_StartupEventHandler h = evtStartup;
            if (h != null) h();
        }
    }

    /// <summary>Outlook's application object: constructible, as the real co-class is.</summary>
    public class Application : _Application, ApplicationEvents_11_Event
    {
        public Application() { }

        event ApplicationEvents_11_ItemSendEventHandler ApplicationEvents_11_Event.ItemSend { add { evtItemSend += value; } remove { evtItemSend -= value; } }
        event ApplicationEvents_11_NewMailEventHandler ApplicationEvents_11_Event.NewMail { add { evtNewMail += value; } remove { evtNewMail -= value; } }
        event ApplicationEvents_11_NewMailExEventHandler ApplicationEvents_11_Event.NewMailEx { add { evtNewMailEx += value; } remove { evtNewMailEx -= value; } }
        event ApplicationEvents_11_StartupEventHandler ApplicationEvents_11_Event.Startup { add { evtStartup += value; } remove { evtStartup -= value; } }
        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit { add { evtQuit += value; WatchQuit(); } remove { evtQuit -= value; } }
        event ApplicationEvents_11_MAPILogonCompleteEventHandler ApplicationEvents_11_Event.MAPILogonComplete { add { evtLogon += value; } remove { evtLogon -= value; } }
        event ApplicationEvents_11_ReminderEventHandler ApplicationEvents_11_Event.Reminder { add { evtReminder += value; } remove { evtReminder -= value; } }

        public event ApplicationEvents_11_StartupEventHandler Startup { add { evtStartup += value; } remove { evtStartup -= value; } }
    }

    #region Name space
    /// <summary>The MAPI name space's members (the real library's _NameSpace).</summary>
    public abstract class _NameSpace
    {
        public Application Application { get { return Application.Current; } }
        public OlObjectClass Class { get { return OlObjectClass.olNamespace; } }
        public NameSpace Session { get { return (NameSpace)this; } }
        public dynamic Parent { get { return Application.Current; } }
        public string Type { get { return "MAPI"; } }

        /// <summary>The user: name and address from the default store's data file (UserName, UserAddress), else the login name.</summary>
        public Recipient CurrentUser
        {
            get
            {
                XElement x = StoreFs.ReadXml(Path.Combine(StoreFs.DefaultStoreDir(), StoreFs.StoreMeta));
                string strName = x == null ? null : (string)x.Element("UserName");
                string strAddress = x == null ? null : (string)x.Element("UserAddress");
                if (string.IsNullOrEmpty(strName)) strName = Environment.UserName;
                if (string.IsNullOrEmpty(strAddress)) strAddress = Environment.UserName + "@" + Environment.MachineName;
                return new Recipient(null, strName, strAddress);
            }
        }

        /// <summary>The root folders of the stores.</summary>
        public Folders Folders { get { return new Folders(null); } }
        public Stores Stores { get { return new Stores(); } }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return MAPIFolder.FromDir(StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), FolderType, true));
        }

        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null)
        {
            string strDir = StoreFs.FolderDirFromId(EntryIDFolder);
            if (strDir == null) throw new System.Runtime.InteropServices.COMException("The operation failed. An object could not be found.");
            return MAPIFolder.FromDir(strDir);
        }

        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            string strStore = EntryIDStore is string ? StoreFs.StoreDirFromId((string)EntryIDStore) : null;
            string strFile = StoreFs.ItemFileFromId(EntryIDItem, strStore) ?? (strStore != null ? StoreFs.ItemFileFromId(EntryIDItem, null) : null);
            OlItemBase obj = strFile == null ? null : OlItemBase.Load(strFile);
            if (obj == null) throw new System.Runtime.InteropServices.COMException("The operation failed. An object could not be found.");
            return obj;
        }

        /// <summary>Shows the list of the store's folders; null when cancelled.</summary>
        public MAPIFolder PickFolder()
        {
            return FolderPickerForm.Pick();
        }

        /// <summary>
        /// All four arguments are ignored here, unlike the library, which uses the profile and
        /// dialog options. Logging on only calls StoreFs.DefaultStoreDir and then raises
        /// MAPILogonComplete at once, on the caller's thread.
        /// </summary>
        public void Logon(object Profile = null, object Password = null, object ShowDialog = null, object NewSession = null)
        {
            StoreFs.DefaultStoreDir();
            ApplicationEvents_11_MAPILogonCompleteEventHandler h = _Application.evtLogon;
            if (h != null) h();
        }

        /// <summary>
        /// An empty body here, where the library logs off the MAPI session.
        /// </summary>
        public void Logoff() { }
    }

    public class NameSpace : _NameSpace
    {
        internal static readonly NameSpace Instance = new NameSpace();
        internal NameSpace() { }
    }

    public class Store
    {
        private readonly string strDir;
        internal Store(string strDir) { this.strDir = strDir; }

        private XElement Meta() { return StoreFs.ReadXml(Path.Combine(strDir, StoreFs.StoreMeta)) ?? new XElement("Store"); }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public dynamic Parent { get { return NameSpace.Instance; } }
        public string DisplayName { get { return (string)Meta().Element("DisplayName") ?? Path.GetFileName(strDir); } }
        public string StoreID { get { return StoreFs.StoreIdOf(strDir); } }
        public string FilePath { get { return (string)Meta().Element("FilePath") ?? strDir; } }
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) { return MAPIFolder.FromDir(StoreFs.FindDefaultFolder(strDir, FolderType, true)); }
    }

    public class Stores : IEnumerable
    {
        internal Stores() { }
        private List<Store> List() { return StoreFs.StoreDirs().Select(d => new Store(StoreFs.EnsureStore(d, null, false))).ToList(); }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public dynamic Parent { get { return NameSpace.Instance; } }
        public int Count { get { return List().Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Store this[object Index]
        {
            get
            {
                List<Store> lst = List();
                if (Index is string) return lst.FirstOrDefault(s => string.Equals(s.DisplayName, (string)Index, StringComparison.OrdinalIgnoreCase));
                return lst[Convert.ToInt32(Index) - 1];
            }
        }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }
    }
    #endregion
}
