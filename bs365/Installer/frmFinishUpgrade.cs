/*
 * Turns the shared installer page into the closing page of an upgrade: the constructor leaves only
 * the Next button, renamed Finish, usable, and NextPage closes the page with the Exit action
 * instead of Next.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>The last page of an upgrade: Finish leaves it with Exit.</summary>
    public partial class frmFinishUpgrade : frmInstallerPage
    {
        #region Constructor

        public frmFinishUpgrade(Image imgSetup, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            // When this check returns false the constructor stops here, so the page keeps the base
            // page's Back, Cancel and Next buttons unchanged.
            if (!cCommonFunctions.LogAndCheck("frmFinishUpgrade", "bs365.Installer.frmFinishUpgrade", "", "")) return;

            try
            {
                btnBack.Enabled = false;
                btnCancel.Visible = false;
                btnNext.Text = "Finish";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmFinishUpgrade", "", "")) return;

            // Finish ends the wizard.
            ClosePage(cManageInstallation.FormAction.Exit);
        }

        #endregion
    }
}
