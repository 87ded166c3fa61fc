using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// One page of the installer: the setup picture on the left, the product logo, a title, and
    /// the Back, Next and Cancel buttons. A page is left with an action in
    /// cManageInstallation.GetSetFormAction: Back gives Previous, Next gives Next, Cancel and the
    /// window's close box give Exit. The pages add their own controls.
    /// </summary>
    public partial class frmInstallerPage : Form
    {
        #region Declarations

        /// <summary>True once a button has set the page's action (reset each time it is shown).</summary>
        private bool blnActionSet = false;

        #endregion

        #region Constructor

        public frmInstallerPage()
        {
            InitializeComponent();
        }

        public frmInstallerPage(Image imgSetup, Image imgLogo)
            : this()
        {
            if (!cCommonFunctions.LogAndCheck("frmInstallerPage", "bs365.Installer.frmInstallerPage", "", "")) return;

            try
            {
                picSetup.Image = imgSetup;
                picLogo.Image = imgLogo;
                this.Text = cCommonFunctions.ApplicationName;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Page actions

        /// <summary>Closes the page with the action the wizard reads next.</summary>
        protected void ClosePage(cManageInstallation.FormAction enmAction)
        {
            if (!cCommonFunctions.LogAndCheck("ClosePage", "bs365.Installer.frmInstallerPage", "", enmAction.ToString())) return;

            try
            {
                cManageInstallation.GetSetFormAction = enmAction;
                blnActionSet = true;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Next: a page that checks or works before it is left overrides this.</summary>
        protected virtual void NextPage()
        {
            ClosePage(cManageInstallation.FormAction.Next);
        }

        #endregion

        #region Events

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnBack_Click", "bs365.Installer.frmInstallerPage", "", "")) return;

            ClosePage(cManageInstallation.FormAction.Previous);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnNext_Click", "bs365.Installer.frmInstallerPage", "", "")) return;

            try
            {
                NextPage();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.Installer.frmInstallerPage", "", "")) return;

            ClosePage(cManageInstallation.FormAction.Exit);
        }

        private void frmInstallerPage_VisibleChanged(object sender, EventArgs e)
        {
            // A page can be shown again (the folder page after a refused path): it starts without
            // an action each time.
            if (this.Visible)
            {
                blnActionSet = false;
            }
        }

        private void frmInstallerPage_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closed by the window's close box: the same as Cancel.
            if (!blnActionSet)
            {
                cManageInstallation.GetSetFormAction = cManageInstallation.FormAction.Exit;
            }
        }

        #endregion
    }
}
