using System;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// Ends the program when Outlook quits (when ExitOnOutlookClose is set), so the help desk's
    /// programs do not keep running without Outlook.
    /// </summary>
    public class cOutlookCloseEventHandler
    {
        #region Members

        private Outlook.ApplicationEvents_11_Event objApplicationEvents;

        /// <summary>When true the program ends as soon as Outlook quits.</summary>
        public bool ExitOnOutlookClose { get; set; }

        #endregion

        #region Constructor

        /// <summary>Connects to Outlook's Quit event (Outlook's application object is shared by the process).</summary>
        public cOutlookCloseEventHandler()
        {
            if (!cCommonFunctions.LogAndCheck("cOutlookCloseEventHandler", "bs365.cOutlookCloseEventHandler", "", "")) return;
            try
            {
                ExitOnOutlookClose = false;
                objApplicationEvents = (cCommonFunctions.OutlookApp as Outlook.ApplicationEvents_11_Event) ?? new Outlook.Application();
                objApplicationEvents.Quit += new Outlook.ApplicationEvents_11_QuitEventHandler(OutlookApplication_Quit);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Events

        private void OutlookApplication_Quit()
        {
            if (!cCommonFunctions.LogAndCheck("OutlookApplication_Quit", "bs365.cOutlookCloseEventHandler", "", "")) return;
            try
            {
                if (objApplicationEvents != null)
                {
                    objApplicationEvents.Quit -= new Outlook.ApplicationEvents_11_QuitEventHandler(OutlookApplication_Quit);
                }
                if (ExitOnOutlookClose)
                {
                    cCommonFunctions.OutlookApp = null;
                    System.Windows.Forms.Application.Exit();
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
