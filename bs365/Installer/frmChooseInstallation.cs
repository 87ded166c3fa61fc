using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>Chooses between a new installation and the upgrade of an existing one.</summary>
    public partial class frmChooseInstallation : frmInstallerPage
    {
        #region Declarations

        /// <summary>True for a new installation, false for an upgrade; set when the page is left with Next.</summary>
        public bool IsNewIntallation = true;

        #endregion

        #region Constructor

        public frmChooseInstallation(Image imgSetup, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmChooseInstallation", "", "")) return;

            try
            {
                IsNewIntallation = rdoNewInstallation.Checked;
                ClosePage(cManageInstallation.FormAction.Next);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
