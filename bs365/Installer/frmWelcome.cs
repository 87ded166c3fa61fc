using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>The installer's first page: the welcome picture and what the installer does.</summary>
    public partial class frmWelcome : frmInstallerPage
    {
        #region Constructor

        /// <summary>imgWelcome: the welcome picture; imgSetup: the page's side picture; imgLogo: the product logo.</summary>
        public frmWelcome(Image imgWelcome, Image imgSetup, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmWelcome", "bs365.Installer.frmWelcome", "", "")) return;

            try
            {
                picWelcome.Image = imgWelcome;
                // The first page has no page before it.
                btnBack.Enabled = false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
