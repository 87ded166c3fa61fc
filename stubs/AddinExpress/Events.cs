// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the delegates, event arguments and the ribbon control context passed to the add-in's handlers.
using System;

namespace AddinExpress.MSO
{
    #region Delegates
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXError_EventHandler(ADXErrorEventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonOnActionSelected_EventHandler(object sender, IRibbonControl Control, string selectedId, int selectedIndex);
    public delegate void ADXOlExplorer_EventHandler(object sender, object explorer);
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);
    public delegate void ADXOlExplorerBeforeFolderSwitch_EventHandler(object sender, ADXOlExplorerBeforeFolderSwitchEventArgs e);
    #endregion

    #region Event arguments
    /// <summary>An exception thrown by one of the add-in's event handlers.</summary>
    public class ADXErrorEventArgs : EventArgs
    {
        public ADXErrorEventArgs(Exception ADXError) { this.ADXError = ADXError; }

        public Exception ADXError { get; private set; }

        /// <summary>True: the module shows no message for the error.</summary>
        public bool Handled { get; set; }
    }

    public class ADXCancelEventArgs : EventArgs
    {
        public ADXCancelEventArgs(bool Cancel) { this.Cancel = Cancel; }

        public bool Cancel { get; set; }
    }

    public class ADXOlExplorerBeforeFolderSwitchEventArgs : EventArgs
    {
        public ADXOlExplorerBeforeFolderSwitchEventArgs(object Explorer, object NewFolder)
        {
            this.Explorer = Explorer;
            this.NewFolder = NewFolder;
        }

        public object Explorer { get; private set; }
        public object NewFolder { get; private set; }
        public bool Cancel { get; set; }
    }
    #endregion

    #region Ribbon control context
    /// <summary>The ribbon control that raised an action, and the window it sits in.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
        object Context { get; }
    }

    internal class ADXRibbonControlContext : IRibbonControl
    {
        internal ADXRibbonControlContext(string strId, string strTag, object objContext)
        {
            Id = strId;
            Tag = strTag;
            Context = objContext;
        }

        public string Id { get; private set; }
        public string Tag { get; private set; }
        public object Context { get; private set; }
    }
    #endregion
}
