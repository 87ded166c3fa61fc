using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// A small splash window with the product name and a message, shown (not modal) while a
    /// long job runs; the message can be changed as the job goes on.
    /// </summary>
    public partial class frmCommonSplash : Form
    {
        #region Constructor

        public frmCommonSplash(string strProductName, string strMessage)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmCommonSplash", "bs365.frmCommonSplash", "", "")) return;

            try
            {
                this.Text = strProductName;
                lblProductName.Text = strProductName;
                lblMessage.Text = strMessage;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Public

        /// <summary>Shows a new message and paints it at once, as the job runs on this thread.</summary>
        public void NewMessage(string strMessage)
        {
            if (!cCommonFunctions.LogAndCheck("NewMessage", "bs365.frmCommonSplash", "", "")) return;

            try
            {
                lblMessage.Text = strMessage;
                if (this.Visible)
                {
                    this.Refresh();
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Events

        private void frmCommonSplash_Shown(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmCommonSplash_Shown", "bs365.frmCommonSplash", "", "")) return;

            try
            {
                // The job that follows Show() runs on this thread: paint the splash now.
                this.Refresh();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
