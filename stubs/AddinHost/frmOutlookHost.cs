// Stand-in for Outlook hosting an add-in through Add-in Express, not the real thing:
// the main window (explorer) of the host example. It opens the Outlook stand-in, loads the add-in
// and raises its start-up events, shows the add-in's ribbon, the store's folders and the current
// folder's items. A person switches folders and selects items here, and opens an item with a
// double click; the Outlook stand-in raises the window events, which the add-in gets through
// its event components (folder switch, selection change, new item window and its activation).
// Closing the window shuts the add-in down.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal partial class frmOutlookHost : Form
    {
        #region Fields
        private readonly Outlook.Application objApplication;
        private readonly Outlook.Explorer objExplorer;
        private ADXAddinModule objModule;
        private RibbonStrip objRibbon;
        private Outlook.Items objItems;
        private bool blnStarted;
        private bool blnSyncing;
        private bool blnListPending;
        private bool blnSelectionPending;
        #endregion

        internal frmOutlookHost()
        {
            InitializeComponent();
            objApplication = new Outlook.Application();
            objExplorer = objApplication.ActiveExplorer();
        }

        #region Start-up and shut-down
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadAddin();
            objRibbon = new RibbonStrip(objModule, ADXRibbons.msrOutlookExplorer, objExplorer);
            objRibbon.fnBuiltInTabs = ExplorerTabs;
            pnlRibbon.Controls.Add(objRibbon);
            objExplorer.FolderSwitch += Explorer_FolderSwitch;
            objExplorer.SelectionChange += Explorer_SelectionChange;
            objApplication.Inspectors.NewInspector += Inspectors_NewInspector;
            LoadFolders();
            ShowFolder();
        }

        /// <summary>Creates the add-in's module and connects it to the Outlook stand-in; the host runs on without the add-in when that fails.</summary>
        private void LoadAddin()
        {
            try
            {
                objModule = new SelteRex.AddinModule();
                objModule.Connect(objApplication);
            }
            catch (Exception ex)
            {
                objModule = null;
                MessageBox.Show("The add-in could not be loaded:" + Environment.NewLine + ex, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>The window is up: Outlook has started (AddinStartupComplete), then its main window is activated.</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (objModule != null) objModule.StartupComplete();
            blnStarted = true;
            objExplorer.Activate();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (blnStarted) objExplorer.Activate();
        }

        /// <summary>Outlook closes: its main window, then the item windows and the application (Quit), then the add-in (AddinBeginShutdown).</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel) return;
            blnStarted = false;
            objExplorer.FolderSwitch -= Explorer_FolderSwitch;
            objExplorer.SelectionChange -= Explorer_SelectionChange;
            objApplication.Inspectors.NewInspector -= Inspectors_NewInspector;
            WatchItems(null);
            objExplorer.Close();
            objApplication.Quit();
            if (objModule != null) objModule.BeginShutdown();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.F5) return;
            LoadFolders();
            ShowFolder();
        }
        #endregion

        #region Folders
        /// <summary>The store's folders as a tree (F5 reads it again).</summary>
        private void LoadFolders()
        {
            blnSyncing = true;
            try
            {
                tvFolders.BeginUpdate();
                tvFolders.Nodes.Clear();
                foreach (Outlook.MAPIFolder objRoot in objApplication.Session.Folders)
                {
                    TreeNode nodRoot = AddFolder(tvFolders.Nodes, objRoot);
                    nodRoot.Expand();
                }
            }
            finally
            {
                tvFolders.EndUpdate();
                blnSyncing = false;
            }
        }

        private TreeNode AddFolder(TreeNodeCollection colNodes, Outlook.MAPIFolder objFolder)
        {
            TreeNode nod = colNodes.Add(objFolder.EntryID, objFolder.Name);
            nod.Tag = objFolder;
            foreach (Outlook.MAPIFolder objSub in objFolder.Folders) AddFolder(nod.Nodes, objSub);
            return nod;
        }

        /// <summary>A person picks a folder: the explorer switches to it (the add-in may cancel the switch).</summary>
        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (blnSyncing || e.Node == null) return;
            Outlook.MAPIFolder objFolder = e.Node.Tag as Outlook.MAPIFolder;
            if (objFolder == null) return;
            objExplorer.CurrentFolder = objFolder;
            if (objExplorer.CurrentFolder.EntryID != objFolder.EntryID) ShowFolder();
        }

        /// <summary>The explorer switched folders (a person here, the add-in, or another process).</summary>
        private void Explorer_FolderSwitch()
        {
            ShowFolder();
        }

        /// <summary>Shows the explorer's current folder: tree selection, items, the ribbon of its kind.</summary>
        private void ShowFolder()
        {
            Outlook.MAPIFolder objFolder = objExplorer.CurrentFolder;
            TreeNode nod = tvFolders.Nodes.Find(objFolder.EntryID, true).FirstOrDefault();
            if (nod == null)
            {
                LoadFolders();
                nod = tvFolders.Nodes.Find(objFolder.EntryID, true).FirstOrDefault();
            }
            blnSyncing = true;
            try { tvFolders.SelectedNode = nod; }
            finally { blnSyncing = false; }
            Text = objExplorer.Caption;
            WatchItems(objFolder.Items);
            LoadItems();
            objRibbon.Rebuild();
        }

        /// <summary>The built-in ribbon tab of the current folder's kind (the add-in's groups in other built-in tabs are hidden).</summary>
        private ICollection<string> ExplorerTabs()
        {
            switch (objExplorer.CurrentFolder.DefaultItemType)
            {
                case Outlook.OlItemType.olAppointmentItem: return new[] { "TabCalendar" };
                case Outlook.OlItemType.olTaskItem: return new[] { "TabTasks" };
                case Outlook.OlItemType.olContactItem: return new[] { "TabContacts" };
                case Outlook.OlItemType.olMailItem:
                case Outlook.OlItemType.olPostItem: return new[] { "TabMail" };
                default: return new string[0];
            }
        }
        #endregion

        #region Items
        /// <summary>Follows the current folder's item changes (by any process).</summary>
        private void WatchItems(Outlook.Items objNew)
        {
            if (objItems != null)
            {
                objItems.ItemAdd -= Items_ItemAddOrChange;
                objItems.ItemChange -= Items_ItemAddOrChange;
                objItems.ItemRemove -= Items_ItemRemove;
            }
            objItems = objNew;
            if (objItems != null)
            {
                objItems.ItemAdd += Items_ItemAddOrChange;
                objItems.ItemChange += Items_ItemAddOrChange;
                objItems.ItemRemove += Items_ItemRemove;
            }
        }

        private void Items_ItemAddOrChange(object Item) { ReloadItemsSoon(); }

        private void Items_ItemRemove() { ReloadItemsSoon(); }

        private void ReloadItemsSoon()
        {
            if (blnListPending || !IsHandleCreated) return;
            blnListPending = true;
            BeginInvoke((MethodInvoker)delegate { blnListPending = false; LoadItems(); });
        }

        /// <summary>The current folder's items, newest first, with the explorer's selection.</summary>
        private void LoadItems()
        {
            List<Outlook.OlItemBase> lstItems = new List<Outlook.OlItemBase>();
            foreach (object obj in objExplorer.CurrentFolder.Items)
            {
                Outlook.OlItemBase objItem = obj as Outlook.OlItemBase;
                if (objItem != null) lstItems.Add(objItem);
            }
            blnSyncing = true;
            try
            {
                lvItems.BeginUpdate();
                lvItems.Items.Clear();
                foreach (Outlook.OlItemBase objItem in lstItems.OrderByDescending(i => i.ReceivedTime))
                {
                    ListViewItem lvi = new ListViewItem(new[] { objItem.Subject, objItem.SenderName, objItem.ReceivedTime.ToString("g") });
                    lvi.Name = objItem.EntryID;
                    lvItems.Items.Add(lvi);
                }
                SelectFromExplorer();
            }
            finally
            {
                lvItems.EndUpdate();
                blnSyncing = false;
            }
            lblStatus.Text = objExplorer.CurrentFolder.FolderPath + "   " + lstItems.Count + " item(s)";
        }

        /// <summary>The list shows the explorer's selection.</summary>
        private void SelectFromExplorer()
        {
            HashSet<string> hsSelected = SelectedIds(objExplorer.Selection);
            foreach (ListViewItem lvi in lvItems.Items) lvi.Selected = hsSelected.Contains(lvi.Name);
        }

        private static HashSet<string> SelectedIds(Outlook.Selection objSelection)
        {
            HashSet<string> hs = new HashSet<string>();
            foreach (object obj in objSelection)
            {
                Outlook.OlItemBase objItem = obj as Outlook.OlItemBase;
                if (objItem != null) hs.Add(objItem.EntryID);
            }
            return hs;
        }

        /// <summary>A person selects items: the explorer's selection follows, once the list has settled.</summary>
        private void lvItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blnSyncing || blnSelectionPending) return;
            blnSelectionPending = true;
            BeginInvoke((MethodInvoker)SelectInExplorer);
        }

        private void SelectInExplorer()
        {
            blnSelectionPending = false;
            HashSet<string> hsNew = new HashSet<string>(lvItems.SelectedItems.Cast<ListViewItem>().Select(lvi => lvi.Name));
            if (hsNew.SetEquals(SelectedIds(objExplorer.Selection))) return;
            blnSyncing = true;
            try
            {
                objExplorer.ClearSelection();
                foreach (string strId in hsNew) objExplorer.AddToSelection(objApplication.Session.GetItemFromID(strId));
            }
            finally
            {
                blnSyncing = false;
            }
        }

        /// <summary>The selection changed by code (the add-in or another process): the list follows.</summary>
        private void Explorer_SelectionChange()
        {
            if (blnSyncing) return;
            blnSyncing = true;
            try { SelectFromExplorer(); }
            finally { blnSyncing = false; }
        }

        /// <summary>A double click opens the item in its window (or activates the window it is open in).</summary>
        private void lvItems_DoubleClick(object sender, EventArgs e)
        {
            if (lvItems.FocusedItem == null) return;
            string strId = lvItems.FocusedItem.Name;
            foreach (Outlook.Inspector objOpen in objApplication.Inspectors)
            {
                Outlook.OlItemBase objOpenItem = objOpen.CurrentItem as Outlook.OlItemBase;
                if (objOpenItem != null && objOpenItem.EntryID == strId) { objOpen.Activate(); return; }
            }
            Outlook.OlItemBase objItem = objApplication.Session.GetItemFromID(strId) as Outlook.OlItemBase;
            if (objItem != null) objItem.Display();
        }
        #endregion

        #region Item windows
        /// <summary>A new item window: once it is up, it gets the ribbon of its item kind.</summary>
        private void Inspectors_NewInspector(Outlook.Inspector Inspector)
        {
            ADXRibbons enmRibbon = InspectorRibbon(Inspector.CurrentItem);
            if (enmRibbon == 0 || objModule == null) return;
            Outlook.InspectorEvents_10_Event objEvents = Inspector;
            Outlook.InspectorEvents_10_ActivateEventHandler hActivate = null;
            hActivate = delegate
            {
                Form frmWindow = ADXAddinModule.InspectorWindow(Inspector);
                if (frmWindow == null) return;
                objEvents.Activate -= hActivate;
                RibbonStrip objStrip = new RibbonStrip(objModule, enmRibbon, Inspector);
                frmWindow.Controls.Add(objStrip);
                objStrip.Rebuild();
            };
            objEvents.Activate += hActivate;
        }

        /// <summary>The ribbon of an item window: a received mail, an appointment or a task (others have none of the add-in's).</summary>
        private static ADXRibbons InspectorRibbon(object objItem)
        {
            if (objItem is Outlook.AppointmentItem) return ADXRibbons.msrOutlookAppointment;
            if (objItem is Outlook.TaskItem) return ADXRibbons.msrOutlookTask;
            Outlook.MailItem objMail = objItem as Outlook.MailItem;
            if (objMail != null && (objMail.Sent || !string.IsNullOrEmpty(objMail.EntryID))) return ADXRibbons.msrOutlookMailRead;
            return 0;
        }
        #endregion
    }
}
