/*
 * Runs the upgrade job passed in by the wizard when Next is clicked. It locks the buttons, shows a
 * wait message, calls the job on the page's own thread with the text "Upgrade", and then closes
 * the page with the Next action.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// Upgrades an existing installation: Next runs the wizard's upgrade job, and the page is
    /// left with Next once the job is done.
    /// </summary>
    public partial class frmUpgrade : frmInstallerPage
    {
        #region Declarations

        /// <summary>The upgrade job.</summary>
        private cManageInstallation.InstallerCallBack objUpgrade;

        #endregion

        #region Constructor

        public frmUpgrade(Image imgSetup, cManageInstallation.InstallerCallBack objInstallerCallBack, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmUpgrade", "bs365.Installer.frmUpgrade", "", "")) return;

            objUpgrade = objInstallerCallBack;
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmUpgrade", "", "")) return;

            try
            {
                btnBack.Enabled = false;
                btnNext.Enabled = false;
                btnCancel.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                lblUpgrading.Text = "Please wait. Upgrading Folder HelpDesk...";
                lblUpgrading.Visible = true;
                // Paints the message before the job starts, since the job blocks this thread and
                // nothing is repainted while it runs.
                this.Refresh();
                Application.DoEvents();

                // Without a job the page is still left with Next.
                if (objUpgrade != null)
                {
                    objUpgrade("Upgrade");
                }

                this.Cursor = Cursors.Default;
                ClosePage(cManageInstallation.FormAction.Next);
            }
            catch (Exception ex)
            {
                // If the job fails, the error is reported and the page is not closed, so no action
                // is set.
                this.Cursor = Cursors.Default;
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
