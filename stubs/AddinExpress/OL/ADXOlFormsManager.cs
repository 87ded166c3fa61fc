// Stand-in for Add-in Express (AddinExpress.OL), not the real thing:
// the forms manager and its items. Connected by the module to the Outlook stand-in, the manager
// creates an item's form for each item window (inspector) of the item types it names, asks the
// add-in first (ADXBeforeFormInstanceCreate), shows the form in the window's region when the
// window comes up, and drops it when the window closes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddinExpress.OL
{
    public class BeforeFormInstanceCreateEventArgs : EventArgs
    {
        public BeforeFormInstanceCreateEventArgs(ADXOlFormsCollectionItem Item, object ExplorerObj, object InspectorObj)
        {
            this.Item = Item;
            this.ExplorerObj = ExplorerObj;
            this.InspectorObj = InspectorObj;
        }

        public ADXOlFormsCollectionItem Item { get; private set; }
        public object ExplorerObj { get; private set; }
        public object InspectorObj { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ADXOlFormsManager : Component
    {
        #region Fields
        private readonly ADXOlFormsCollection colItems;
        private Outlook.Application objApplication;
        #endregion

        public delegate void BeforeFormInstanceCreate_EventHandler(object sender, BeforeFormInstanceCreateEventArgs args);

        public ADXOlFormsManager()
        {
            colItems = new ADXOlFormsCollection(this);
        }

        public ADXOlFormsManager(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public ADXOlFormsCollection Items { get { return colItems; } }

        /// <summary>Raised before a form is created for a window; Cancel leaves the window without it.</summary>
        public event BeforeFormInstanceCreate_EventHandler ADXBeforeFormInstanceCreate;

        internal ADXAddinModule Owner { get; private set; }

        public void SetOwner(ADXAddinModule Owner)
        {
            this.Owner = Owner;
        }

        #region Connection to the Outlook stand-in
        internal void Connect(Outlook.Application objApp)
        {
            if (objApplication != null) return;
            objApplication = objApp;
            objApp.Inspectors.NewInspector += Inspectors_NewInspector;
        }

        internal void Disconnect()
        {
            if (objApplication == null) return;
            objApplication.Inspectors.NewInspector -= Inspectors_NewInspector;
            objApplication = null;
            foreach (ADXOlFormsCollectionItem objItem in colItems) objItem.DropAll();
        }

        internal Outlook.Application Application { get { return objApplication; } }

        private void Inspectors_NewInspector(Outlook.Inspector Inspector)
        {
            foreach (ADXOlFormsCollectionItem objItem in colItems.ToList())
            {
                if (!objItem.Enabled || !objItem.ShowsFor(Inspector)) continue;
                BeforeFormInstanceCreateEventArgs args = new BeforeFormInstanceCreateEventArgs(objItem, null, Inspector);
                BeforeFormInstanceCreate_EventHandler h = ADXBeforeFormInstanceCreate;
                if (h != null) ADXAddinModule.Guard(delegate { h(this, args); });
                if (args.Cancel) continue;
                ADXAddinModule.Guard(delegate { objItem.CreateForm(Inspector); });
            }
        }
        #endregion
    }

    public class ADXOlFormsCollection : Collection<ADXOlFormsCollectionItem>
    {
        private readonly ADXOlFormsManager objManager;

        internal ADXOlFormsCollection(ADXOlFormsManager objManager) { this.objManager = objManager; }

        protected override void InsertItem(int index, ADXOlFormsCollectionItem item)
        {
            item.FormsManager = objManager;
            base.InsertItem(index, item);
        }
    }

    /// <summary>One form class of the manager and where its instances go.</summary>
    public class ADXOlFormsCollectionItem : Component
    {
        private readonly Dictionary<object, ADXOlForm> dicForms = new Dictionary<object, ADXOlForm>();

        public ADXOlFormsCollectionItem()
        {
            Enabled = true;
        }

        public ADXOlFormsCollectionItem(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        #region Properties
        /// <summary>Full name of the form class (an ADXOlForm).</summary>
        public string FormClassName { get; set; }
        public ADXOlInspectorItemTypes InspectorItemTypes { get; set; }
        public ADXOlInspectorLayout InspectorLayout { get; set; }
        public bool RestoreFromMinimizedState { get; set; }

        /// <summary>False: no more forms are created for new windows.</summary>
        public bool Enabled { get; set; }

        internal ADXOlFormsManager FormsManager { get; set; }
        #endregion

        #region Forms
        /// <summary>The form shown in the window (an Outlook Inspector or Explorer); null when it has none.</summary>
        public ADXOlForm GetForm(object window)
        {
            ADXOlForm frm;
            if (window == null || !dicForms.TryGetValue(window, out frm)) return null;
            return frm.IsDisposed ? null : frm;
        }

        /// <summary>The form of the active window (the active item window, else the main window).</summary>
        public ADXOlForm GetCurrentForm()
        {
            Outlook.Application objApp = FormsManager == null ? null : FormsManager.Application;
            if (objApp == null) return null;
            return GetForm(objApp.ActiveInspector()) ?? GetForm(objApp.ActiveExplorer());
        }

        internal bool ShowsFor(Outlook.Inspector objInspector)
        {
            object objItem = objInspector.CurrentItem;
            return (InspectorItemTypes & ADXOlInspectorItemTypes.olPost) != 0 && objItem is Outlook.PostItem;
        }

        /// <summary>Creates the form for an item window; it is placed when the window shows and dropped when it closes.</summary>
        internal void CreateForm(Outlook.Inspector objInspector)
        {
            Type t = FindFormType();
            if (t == null) throw new TypeLoadException("Form class not found: " + FormClassName);
            ADXOlForm frm = (ADXOlForm)Activator.CreateInstance(t);
            frm.AddinModule = FormsManager.Owner;
            frm.InspectorObj = objInspector;
            dicForms[objInspector] = frm;

            Outlook.InspectorEvents_10_Event objEvents = objInspector;
            Outlook.InspectorEvents_10_ActivateEventHandler hActivate = null;
            Outlook.InspectorEvents_10_CloseEventHandler hClose = null;
            hActivate = delegate
            {
                if (Place(objInspector, frm)) objEvents.Activate -= hActivate;
            };
            hClose = delegate
            {
                objEvents.Activate -= hActivate;
                objEvents.Close -= hClose;
                Drop(objInspector);
            };
            objEvents.Activate += hActivate;
            objEvents.Close += hClose;
        }

        private Type FindFormType()
        {
            if (string.IsNullOrEmpty(FormClassName)) return null;
            Type t = FormsManager.Owner == null ? null : FormsManager.Owner.GetType().Assembly.GetType(FormClassName);
            if (t != null) return t;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(FormClassName)).FirstOrDefault(x => x != null);
        }

        /// <summary>Shows the form in the inspector's region (below the item's body); false while the window is not up yet.</summary>
        private bool Place(Outlook.Inspector objInspector, ADXOlForm frm)
        {
            Form frmWindow = objInspector.frmWindow;
            if (frmWindow == null || frmWindow.IsDisposed) return false;
            if (frm.IsDisposed) return true;
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Bottom;
            Rectangle rcScreen = Screen.FromControl(frmWindow).WorkingArea;
            int intWidth = Math.Min(Math.Max(frmWindow.Width, frm.Width + 16), rcScreen.Width);
            int intHeight = Math.Min(frmWindow.Height + frm.Height, rcScreen.Height);
            frmWindow.Controls.Add(frm);
            frmWindow.Size = new Size(intWidth, intHeight);
            if (frmWindow.Bottom > rcScreen.Bottom) frmWindow.Top = Math.Max(rcScreen.Top, rcScreen.Bottom - frmWindow.Height);
            frm.Show();
            return true;
        }

        private void Drop(object objWindow)
        {
            ADXOlForm frm;
            if (!dicForms.TryGetValue(objWindow, out frm)) return;
            dicForms.Remove(objWindow);
            if (!frm.IsDisposed) frm.Dispose();
        }

        internal void DropAll()
        {
            foreach (object objWindow in dicForms.Keys.ToList()) Drop(objWindow);
        }
        #endregion
    }
}
