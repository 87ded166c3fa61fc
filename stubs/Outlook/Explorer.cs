// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the main window (explorer) and its selection. Outlook runs with one main window shared by every
// process that talks to it, so the main explorer's current folder and selection are kept in the
// store (.session/explorer.xml): a switch made by one process is seen, and raised, in the others.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    #region Explorer events
    public delegate void ExplorerEvents_10_ActivateEventHandler();
    public delegate void ExplorerEvents_10_DeactivateEventHandler();
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler(object NewFolder, ref bool Cancel);
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();

    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_ActivateEventHandler Activate;
        event ExplorerEvents_10_DeactivateEventHandler Deactivate;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    public delegate void ExplorersEvents_NewExplorerEventHandler(Explorer Explorer);

    public interface ExplorersEvents_Event
    {
        event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }
    #endregion

    /// <summary>The explorer's members (the real library's _Explorer).</summary>
    public abstract class _Explorer
    {
        internal readonly bool blnMain;
        private string strFolderID;
        private List<string> lstSelection = new List<string>();
        internal string strStateStamp = "";
        internal bool blnClosed;

        internal _Explorer(bool blnMain, MAPIFolder objFolder)
        {
            this.blnMain = blnMain;
            if (objFolder != null) strFolderID = objFolder.EntryID;
            if (blnMain) strStateStamp = ReadStamp();
        }

        #region Shared state
        private static string StateFile
        {
            get
            {
                string strDir = Path.Combine(StoreFs.RootPath, ".session");
                if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);
                return Path.Combine(strDir, "explorer.xml");
            }
        }

        private static string ReadStamp()
        {
            XElement x = StoreFs.ReadXml(StateFile);
            return x == null ? "" : x.ToString(SaveOptions.DisableFormatting);
        }

        private void Load()
        {
            if (!blnMain) return;
            XElement x = StoreFs.ReadXml(StateFile);
            if (x == null) return;
            strFolderID = (string)x.Element("CurrentFolder");
            lstSelection = x.Elements("Selected").Select(e => e.Value).ToList();
        }

        private void Store()
        {
            if (!blnMain) return;
            XElement x = new XElement("Explorer", new XElement("CurrentFolder", strFolderID ?? ""), lstSelection.Select(s => new XElement("Selected", s)));
            StoreFs.WriteXml(StateFile, x);
            strStateStamp = x.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Polled: raises FolderSwitch/SelectionChange here for a switch another process made,
        /// against the state last raised here (a getter's Load may have taken the new one already).</summary>
        internal void CheckShared()
        {
            // A switch made by another process reaches this one only through this poll. Handlers
            // therefore run up to one poll interval late, and only for the main window once
            // FolderSwitch or SelectionChange has a subscriber. BeforeFolderSwitch is never raised
            // for such a switch, so it cannot be cancelled here. In Outlook every folder switch
            // raises BeforeFolderSwitch first and can be cancelled.
            if (!blnMain) return;
            string strStamp = ReadStamp();
            if (strStamp == strStateStamp) return;
            XElement xOld = strStateStamp == "" ? new XElement("Explorer") : XElement.Parse(strStateStamp);
            string strOldFolder = (string)xOld.Element("CurrentFolder");
            List<string> lstOld = xOld.Elements("Selected").Select(e => e.Value).ToList();
            strStateStamp = strStamp;
            Load();
            if (strOldFolder != strFolderID) ((Explorer)this).RaiseFolderSwitch();
            if (!lstOld.SequenceEqual(lstSelection)) ((Explorer)this).RaiseSelectionChange();
        }
        #endregion

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public OlObjectClass Class { get { return OlObjectClass.olExplorer; } }
        public dynamic Parent { get { return Application.Current; } }
        public string Caption { get { MAPIFolder f = CurrentFolder; return (f == null ? "" : f.Name + " - ") + "Outlook"; } }
        /// <summary>
        /// These are plain stored values in this stub, starting at olMaximized and 0, so setting
        /// them moves or resizes no window. In Outlook they read and change the real window's state
        /// and position.
        /// </summary>
        public OlWindowState WindowState { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>The folder shown (the Inbox when none was chosen yet); setting it switches folder.</summary>
        public MAPIFolder CurrentFolder
        {
            get
            {
                Load();
                if (!string.IsNullOrEmpty(strFolderID))
                {
                    string strDir = StoreFs.FolderDirFromId(strFolderID);
                    if (strDir != null) return MAPIFolder.FromDir(strDir);
                }
                return NameSpace.Instance.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            }
            set
            {
                if (value == null) return;
                Load();
                if (value.EntryID == strFolderID) return;
                if (!((Explorer)this).RaiseBeforeFolderSwitch(value)) return;
                strFolderID = value.EntryID;
                lstSelection = new List<string>();
                Store();
                ((Explorer)this).RaiseFolderSwitch();
                ((Explorer)this).RaiseSelectionChange();
            }
        }

        public dynamic CurrentView
        {
            get { return CurrentFolder.CurrentView; }
            set
            {
                View v = value as View;
                if (v == null && value is string) v = CurrentFolder.Views[(string)value];
                if (v != null) v.Apply();
            }
        }

        public Selection Selection { get { Load(); return new Selection(this, lstSelection.ToList()); } }

        public void SelectFolder(MAPIFolder Folder) { CurrentFolder = Folder; }

        /// <summary>Selects an item of the current folder (raises SelectionChange).</summary>
        public void AddToSelection(object Item)
        {
            OlItemBase obj = Item as OlItemBase;
            if (obj == null || string.IsNullOrEmpty(obj.EntryID)) return;
            Load();
            if (lstSelection.Contains(obj.EntryID)) return;
            lstSelection.Add(obj.EntryID);
            Store();
            ((Explorer)this).RaiseSelectionChange();
        }

        public void RemoveFromSelection(object Item)
        {
            OlItemBase obj = Item as OlItemBase;
            if (obj == null) return;
            Load();
            if (!lstSelection.Remove(obj.EntryID)) return;
            Store();
            ((Explorer)this).RaiseSelectionChange();
        }

        public void ClearSelection()
        {
            Load();
            if (lstSelection.Count == 0) return;
            lstSelection = new List<string>();
            Store();
            ((Explorer)this).RaiseSelectionChange();
        }

        public void SelectAllItems()
        {
            Load();
            lstSelection = StoreFs.ItemFiles(CurrentFolder.Dir).Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
            Store();
            ((Explorer)this).RaiseSelectionChange();
        }

        public void Activate()
        {
            // Only this explorer's Activate fires here, and no Deactivate is raised on the
            // explorer that was active before. In Outlook the window that loses focus raises
            // Deactivate as well.
            Explorers.Instance.objActive = (Explorer)this;
            ((Explorer)this).RaiseActivate();
        }

        public void Display() { Activate(); }

        /// <summary>Closes the window; the main window of a running Outlook stays (only its Close event fires).</summary>
        public void Close()
        {
            ((Explorer)this).RaiseClose();
            if (!blnMain) { blnClosed = true; Explorers.Instance.Remove((Explorer)this); }
        }
    }

    public class Explorer : _Explorer, ExplorerEvents_10_Event
    {
        internal Explorer(bool blnMain, MAPIFolder objFolder) : base(blnMain, objFolder) { }

        #region Events
        private ExplorerEvents_10_ActivateEventHandler evtActivate;
        private ExplorerEvents_10_DeactivateEventHandler evtDeactivate;
        private ExplorerEvents_10_FolderSwitchEventHandler evtFolderSwitch;
        private ExplorerEvents_10_BeforeFolderSwitchEventHandler evtBeforeFolderSwitch;
        private ExplorerEvents_10_SelectionChangeEventHandler evtSelectionChange;
        private ExplorerEvents_10_CloseEventHandler evtClose;
        internal SynchronizationContext objContext;

        private void Subscribed()
        {
            if (objContext == null) objContext = SynchronizationContext.Current;
            if (blnMain) Explorers.Instance.WatchShared();
        }

        event ExplorerEvents_10_ActivateEventHandler ExplorerEvents_10_Event.Activate { add { evtActivate += value; } remove { evtActivate -= value; } }
        event ExplorerEvents_10_DeactivateEventHandler ExplorerEvents_10_Event.Deactivate { add { evtDeactivate += value; } remove { evtDeactivate -= value; } }
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add { evtClose += value; } remove { evtClose -= value; } }
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch { add { evtFolderSwitch += value; Subscribed(); } remove { evtFolderSwitch -= value; } }
        public event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch { add { evtBeforeFolderSwitch += value; } remove { evtBeforeFolderSwitch -= value; } }
        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange { add { evtSelectionChange += value; Subscribed(); } remove { evtSelectionChange -= value; } }

        internal void RaiseActivate() { ExplorerEvents_10_ActivateEventHandler h = evtActivate; if (h != null) h(); }
        internal void RaiseDeactivate() { ExplorerEvents_10_DeactivateEventHandler h = evtDeactivate; if (h != null) h(); }
        internal void RaiseFolderSwitch() { ExplorerEvents_10_FolderSwitchEventHandler h = evtFolderSwitch; if (h != null) h(); }
        internal void RaiseSelectionChange() { ExplorerEvents_10_SelectionChangeEventHandler h = evtSelectionChange; if (h != null) h(); }
        internal void RaiseClose() { ExplorerEvents_10_CloseEventHandler h = evtClose; if (h != null) h(); }

        internal bool RaiseBeforeFolderSwitch(MAPIFolder objNew)
        {
            bool blnCancel = false;
            ExplorerEvents_10_BeforeFolderSwitchEventHandler h = evtBeforeFolderSwitch;
            if (h != null) h(objNew, ref blnCancel);
            return !blnCancel;
        }
        #endregion
    }

    public class Explorers : IEnumerable, ExplorersEvents_Event
    {
        internal static readonly Explorers Instance = new Explorers();
        private readonly List<Explorer> lstExplorers = new List<Explorer>();
        internal Explorer objActive;
        private Timer objTimer;
        private int intBusy;

        private Explorers() { }

        /// <summary>The main window (created on first use).</summary>
        internal Explorer Main
        {
            get
            {
                lock (lstExplorers)
                {
                    if (lstExplorers.Count == 0 || !lstExplorers[0].blnMain) lstExplorers.Insert(0, new Explorer(true, null));
                    return objActive != null && !objActive.blnClosed ? objActive : lstExplorers[0];
                }
            }
        }

        internal void Remove(Explorer objExplorer)
        {
            lock (lstExplorers) lstExplorers.Remove(objExplorer);
            if (objActive == objExplorer) objActive = null;
        }

        internal void WatchShared()
        {
            lock (lstExplorers)
            {
                if (objTimer != null) return;
                objTimer = new Timer(delegate
                {
                    if (Interlocked.Exchange(ref intBusy, 1) == 1) return;
                    try
                    {
                        Explorer objMain;
                        lock (lstExplorers) objMain = lstExplorers.FirstOrDefault(e => e.blnMain);
                        if (objMain == null) return;
                        if (objMain.objContext != null) objMain.objContext.Send(delegate { objMain.CheckShared(); }, null);
                        else objMain.CheckShared();
                    }
                    catch (Exception ex) { System.Diagnostics.Trace.WriteLine("Outlook stand-in: explorer poll failed: " + ex.Message); }
                    finally { Interlocked.Exchange(ref intBusy, 0); }
                }, null, FolderWatcher.PollMilliseconds, FolderWatcher.PollMilliseconds);
            }
        }

        private List<Explorer> List() { Explorer objMain = Main; lock (lstExplorers) return lstExplorers.ToList(); }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public OlObjectClass Class { get { return OlObjectClass.olExplorers; } }
        public dynamic Parent { get { return Application.Current; } }
        public int Count { get { return List().Count; } }
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Explorer this[object Index] { get { return List()[Convert.ToInt32(Index) - 1]; } }
        public Explorer Item(object Index) { return this[Index]; }

        /// <summary>Opens another window on a folder (raises NewExplorer).</summary>
        public Explorer Add(object Folder, object DisplayMode = null)
        {
            // DisplayMode is ignored in this stub. In Outlook it sets which panes the new explorer
            // shows.
            MAPIFolder objFolder = Folder as MAPIFolder;
            Explorer objNew = new Explorer(false, objFolder);
            lock (lstExplorers) lstExplorers.Add(objNew);
            ExplorersEvents_NewExplorerEventHandler h = NewExplorer;
            if (h != null) h(objNew);
            return objNew;
        }

        public IEnumerator GetEnumerator() { return List().GetEnumerator(); }

        public event ExplorersEvents_NewExplorerEventHandler NewExplorer;
    }

    /// <summary>The items selected in an explorer.</summary>
    public class Selection : IEnumerable
    {
        private readonly _Explorer objExplorer;
        private readonly List<OlItemBase> lstItems;

        internal Selection(_Explorer objExplorer, List<string> lstIds)
        {
            this.objExplorer = objExplorer;
            lstItems = new List<OlItemBase>();
            // As in Outlook, only items still in the folder shown are selected: one moved or deleted out of it is not.
            string strDir = objExplorer.CurrentFolder.Dir;
            foreach (string strId in lstIds)
            {
                string strFile = Path.Combine(strDir, strId + ".xml");
                OlItemBase obj = File.Exists(strFile) ? OlItemBase.Load(strFile) : null;
                if (obj != null) lstItems.Add(obj);
            }
        }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public OlObjectClass Class { get { return OlObjectClass.olSelection; } }
        public dynamic Parent { get { return objExplorer; } }
        public int Count { get { return lstItems.Count; } }

        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public dynamic this[object Index]
        {
            get
            {
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > lstItems.Count) throw new IndexOutOfRangeException("Array index out of bounds.");
                return lstItems[i - 1];
            }
        }

        public dynamic Item(object Index) { return this[Index]; }

        public IEnumerator GetEnumerator() { return lstItems.GetEnumerator(); }
    }
}
