using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// The licence agreement page: Next is open only while "I accept the agreement" is chosen.
    /// (Not the licence key form bs365.frmLicense.)
    /// </summary>
    public partial class frmLicense : frmInstallerPage
    {
        #region Constructor

        public frmLicense(Image imgSetup, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmLicense", "bs365.Installer.frmLicense", "", "")) return;

            try
            {
                btnNext.Enabled = rdoAccept.Checked;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Events

        private void rdoAccept_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rdoAccept_CheckedChanged", "bs365.Installer.frmLicense", "", "")) return;

            btnNext.Enabled = rdoAccept.Checked;
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmLicense", "", "")) return;

            // The agreement must be accepted before the setup goes on.
            if (rdoAccept.Checked)
            {
                ClosePage(cManageInstallation.FormAction.Next);
            }
        }

        #endregion
    }
}
