// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the Outlook application events component. Connected by the module to the Outlook stand-in, it
// passes on the events of Outlook's main window (explorer) and item windows (inspectors) as they
// happen, whether a person in the host example or code caused them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddinExpress.MSO
{
    public class ADXOutlookAppEvents : Component
    {
        #region Fields
        private Outlook.Application objApplication;
        private Outlook.Explorer objExplorer;
        private SynchronizationContext objContext;
        private bool blnSelectionPending;
        private readonly Dictionary<Outlook.Inspector, Outlook.InspectorEvents_10_ActivateEventHandler> dicInspectors = new Dictionary<Outlook.Inspector, Outlook.InspectorEvents_10_ActivateEventHandler>();
        #endregion

        public ADXOutlookAppEvents() { }

        public ADXOutlookAppEvents(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        #region Events
        public event ADXOlExplorer_EventHandler ExplorerActivate;
        public event ADXOlExplorer_EventHandler ExplorerFolderSwitch;
        public event ADXOlExplorer_EventHandler ExplorerSelectionChange;
        public event ADXOlExplorerBeforeFolderSwitch_EventHandler ExplorerBeforeFolderSwitch;
        public event ADXOlInspector_EventHandler InspectorActivate;
        #endregion

        #region Connection to the Outlook stand-in
        internal void Connect(Outlook.Application objApp)
        {
            if (objApplication != null) return;
            objApplication = objApp;
            objContext = SynchronizationContext.Current;
            objExplorer = objApp.ActiveExplorer();
            ((Outlook.ExplorerEvents_10_Event)objExplorer).Activate += Explorer_Activate;
            objExplorer.BeforeFolderSwitch += Explorer_BeforeFolderSwitch;
            objExplorer.FolderSwitch += Explorer_FolderSwitch;
            objExplorer.SelectionChange += Explorer_SelectionChange;
            objApp.Inspectors.NewInspector += Inspectors_NewInspector;
        }

        internal void Disconnect()
        {
            if (objApplication == null) return;
            ((Outlook.ExplorerEvents_10_Event)objExplorer).Activate -= Explorer_Activate;
            objExplorer.BeforeFolderSwitch -= Explorer_BeforeFolderSwitch;
            objExplorer.FolderSwitch -= Explorer_FolderSwitch;
            objExplorer.SelectionChange -= Explorer_SelectionChange;
            objApplication.Inspectors.NewInspector -= Inspectors_NewInspector;
            foreach (KeyValuePair<Outlook.Inspector, Outlook.InspectorEvents_10_ActivateEventHandler> kv in dicInspectors)
                ((Outlook.InspectorEvents_10_Event)kv.Key).Activate -= kv.Value;
            dicInspectors.Clear();
            objApplication = null;
            objExplorer = null;
        }
        #endregion

        #region Explorer
        private void Explorer_Activate()
        {
            ADXOlExplorer_EventHandler h = ExplorerActivate;
            if (h != null) ADXAddinModule.Guard(delegate { h(this, objExplorer); });
        }

        private void Explorer_BeforeFolderSwitch(object NewFolder, ref bool Cancel)
        {
            ADXOlExplorerBeforeFolderSwitch_EventHandler h = ExplorerBeforeFolderSwitch;
            if (h == null) return;
            ADXOlExplorerBeforeFolderSwitchEventArgs e = new ADXOlExplorerBeforeFolderSwitchEventArgs(objExplorer, NewFolder);
            e.Cancel = Cancel;
            ADXAddinModule.Guard(delegate { h(this, e); });
            Cancel = e.Cancel;
        }

        private void Explorer_FolderSwitch()
        {
            ADXOlExplorer_EventHandler h = ExplorerFolderSwitch;
            if (h != null) ADXAddinModule.Guard(delegate { h(this, objExplorer); });
        }

        /// <summary>Changes made one after the other (clear, then add) reach the add-in as one selection change, as in Outlook.</summary>
        private void Explorer_SelectionChange()
        {
            if (objContext == null) { RaiseSelectionChange(null); return; }
            if (blnSelectionPending) return;
            blnSelectionPending = true;
            objContext.Post(RaiseSelectionChange, null);
        }

        private void RaiseSelectionChange(object objState)
        {
            blnSelectionPending = false;
            ADXOlExplorer_EventHandler h = ExplorerSelectionChange;
            if (h != null && objExplorer != null) ADXAddinModule.Guard(delegate { h(this, objExplorer); });
        }
        #endregion

        #region Inspectors
        /// <summary>
        /// This stub uses a new inspector only to hook its Activate and Close, and raises no event
        /// for the inspector's arrival. Add-in Express's ADXOutlookAppEvents also offers
        /// NewInspector and InspectorClose events to the add-in.
        /// </summary>
        private void Inspectors_NewInspector(Outlook.Inspector Inspector)
        {
            if (dicInspectors.ContainsKey(Inspector)) return;
            Outlook.InspectorEvents_10_ActivateEventHandler hActivate = delegate { Inspector_Activate(Inspector); };
            Outlook.InspectorEvents_10_CloseEventHandler hClose = null;
            hClose = delegate
            {
                ((Outlook.InspectorEvents_10_Event)Inspector).Activate -= hActivate;
                ((Outlook.InspectorEvents_10_Event)Inspector).Close -= hClose;
                dicInspectors.Remove(Inspector);
            };
            dicInspectors[Inspector] = hActivate;
            ((Outlook.InspectorEvents_10_Event)Inspector).Activate += hActivate;
            ((Outlook.InspectorEvents_10_Event)Inspector).Close += hClose;
        }

        private void Inspector_Activate(Outlook.Inspector objInspector)
        {
            ADXOlInspector_EventHandler h = InspectorActivate;
            if (h == null) return;
            string strFolderName = "";
            try
            {
                Outlook.MAPIFolder objFolder = ((Outlook.OlItemBase)objInspector.CurrentItem).Parent as Outlook.MAPIFolder;
                if (objFolder != null) strFolderName = objFolder.Name;
            }
            catch { }
            ADXAddinModule.Guard(delegate { h(this, objInspector, strFolderName); });
        }
        #endregion
    }
}
