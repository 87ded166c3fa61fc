// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the add-in module. The add-in derives from it; the host example (stubs/AddinHost) creates it,
// connects it to the Outlook stand-in and raises its start-up and shut-down events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("OutlookHost")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LORDEVO.Tests")]

namespace AddinExpress.MSO
{
    public class ADXAddinModule : Component
    {
        #region Fields
        private static ADXAddinModule objCurrentInstance;
        private bool blnConnected;
        private const string OUTLOOKADDINSKEY = @"Software\Microsoft\Office\Outlook\Addins\";
        #endregion

        public ADXAddinModule()
        {
            objCurrentInstance = this;
        }

        #region Properties and events of the module
        /// <summary>The module of this process.</summary>
        public static ADXAddinModule CurrentInstance { get { return objCurrentInstance; } }

        /// <summary>The host's application object (Outlook's Application) once the host has loaded the add-in.</summary>
        public object HostApplication { get; private set; }

        public string AddinName { get; set; }
        public bool HandleShortcuts { get; set; }
        public bool RegisterForAllUsers { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;

        /// <summary>An exception left one of the add-in's event handlers; unless handled, it is shown.</summary>
        public event ADXError_EventHandler OnError;

        /// <summary>The container of the module's designer components (ribbons, command bars, event components, forms managers).</summary>
        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>Removes the add-in's command bar controls from the host: the Outlook stand-in shows none, so there is nothing to remove.</summary>
        public virtual void UninstallControls()
        {
        }
        #endregion

        #region Registration
        /// <summary>Registers the add-in with Outlook: its key under Outlook's add-ins, loaded at start-up.</summary>
        public static void ADXRegister(Type t)
        {
            string strProgId = AddinProgId(t);
            using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(OUTLOOKADDINSKEY + strProgId))
            {
                objKey.SetValue("FriendlyName", strProgId);
                objKey.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(OUTLOOKADDINSKEY + AddinProgId(t), false);
        }

        private static string AddinProgId(Type t)
        {
            ProgIdAttribute objProgId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            return objProgId != null ? objProgId.Value : t.FullName;
        }
        #endregion

        #region Host side (called by the host example)
        /// <summary>The module's designer components of type T.</summary>
        internal List<T> Components<T>() where T : class
        {
            IContainer objContainer = GetContainer();
            if (objContainer == null) return new List<T>();
            return objContainer.Components.OfType<T>().ToList();
        }

        /// <summary>Loads the add-in into the host: the application object is set and the event components connect to it.</summary>
        internal void Connect(Outlook.Application objApplication)
        {
            if (blnConnected) return;
            blnConnected = true;
            HostApplication = objApplication;
            // The forms managers first: an item window has its form before the add-in hears of the window.
            foreach (AddinExpress.OL.ADXOlFormsManager objManager in Components<AddinExpress.OL.ADXOlFormsManager>())
            {
                if (objManager.Owner == null) objManager.SetOwner(this);
                objManager.Connect(objApplication);
            }
            foreach (ADXOutlookAppEvents objEvents in Components<ADXOutlookAppEvents>()) objEvents.Connect(objApplication);
        }

        /// <summary>The host has started (its main window is up): Outlook's Startup, then AddinStartupComplete.</summary>
        internal void StartupComplete()
        {
            Outlook.Application objApplication = HostApplication as Outlook.Application;
            if (objApplication != null) objApplication.RaiseStartup();
            ADXEvents_EventHandler h = AddinStartupComplete;
            if (h != null) Guard(delegate { h(this, EventArgs.Empty); });
        }

        /// <summary>The host closes: AddinBeginShutdown, then the module lets go of the host.</summary>
        internal void BeginShutdown()
        {
            if (!blnConnected) return;
            ADXEvents_EventHandler h = AddinBeginShutdown;
            if (h != null) Guard(delegate { h(this, EventArgs.Empty); });
            foreach (ADXOutlookAppEvents objEvents in Components<ADXOutlookAppEvents>()) objEvents.Disconnect();
            foreach (AddinExpress.OL.ADXOlFormsManager objManager in Components<AddinExpress.OL.ADXOlFormsManager>()) objManager.Disconnect();
            blnConnected = false;
        }

        /// <summary>The window of an item window (Outlook stand-in Inspector), once it is shown; the host puts the inspector's ribbon into it.</summary>
        internal static Form InspectorWindow(Outlook.Inspector objInspector)
        {
            Form frm = objInspector == null ? null : objInspector.frmWindow;
            return frm == null || frm.IsDisposed ? null : frm;
        }

        /// <summary>Runs one of the add-in's handlers; an exception goes to OnError, and is shown unless the add-in handles it.</summary>
        internal static void Guard(Action objHandler)
        {
            try
            {
                objHandler();
            }
            catch (Exception ex)
            {
                ADXAddinModule objModule = objCurrentInstance;
                ADXErrorEventArgs e = new ADXErrorEventArgs(ex);
                ADXError_EventHandler h = objModule == null ? null : objModule.OnError;
                if (h != null)
                {
                    try { h(e); }
                    catch (Exception exInner) { ex = exInner; }
                }
                if (!e.Handled) MessageBox.Show(ex.ToString(), objModule == null ? "Add-in" : objModule.AddinName ?? "Add-in", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
