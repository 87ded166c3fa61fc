using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// Tells what the Outlook folder of the help desk must be before the wizard asks for it.
    /// The files are copied by now, so the page has no way back.
    /// </summary>
    public partial class frmSettings : frmInstallerPage
    {
        #region Constructor

        /// <summary>strDescription1: the heading; strDescription2: the text ("&lt;BR&gt;" breaks a line).</summary>
        public frmSettings(Image imgSetup, string strDescription1, string strDescription2, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmSettings", "bs365.Installer.frmSettings", "", "")) return;

            try
            {
                lblDescription1.Text = strDescription1 ?? "";
                lblDescription2.Text = (strDescription2 ?? "").Replace("<BR>", Environment.NewLine);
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
