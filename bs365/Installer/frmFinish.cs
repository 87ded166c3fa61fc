using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>The last page of a new installation: Finish leaves it with Exit.</summary>
    public partial class frmFinish : frmInstallerPage
    {
        #region Constructor

        /// <summary>blnIsUpgrade: the page tells of an upgrade instead of a new installation.</summary>
        public frmFinish(Image imgSetup, bool blnIsUpgrade, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmFinish", "bs365.Installer.frmFinish", "", blnIsUpgrade.ToString())) return;

            try
            {
                if (blnIsUpgrade)
                {
                    lblTitle.Text = "Folder HelpDesk is upgraded";
                }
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
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmFinish", "", "")) return;

            // Finish ends the wizard.
            ClosePage(cManageInstallation.FormAction.Exit);
        }

        #endregion
    }
}
