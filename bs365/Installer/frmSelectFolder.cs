/*
 * Lets the user pick the folder the program files go to. The box starts with the offered path,
 * Browse fills it from a folder browser, and Next stores the box's text in strSelectedPath and
 * closes the page with the Next action. The path is not checked here; the wizard reads
 * strSelectedPath after the page closes, and if the page is shown again the base class clears its
 * action.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// Chooses the folder the program files are copied to. The wizard checks the path it is left
    /// with (strSelectedPath).
    /// </summary>
    public partial class frmSelectFolder : frmInstallerPage
    {
        #region Declarations

        /// <summary>The folder path in the box when the page was left with Next.</summary>
        public string strSelectedPath = "";

        #endregion

        #region Constructor

        /// <summary>strFolderPath: the folder offered first.</summary>
        public frmSelectFolder(Image imgSetup, string strFolderPath, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmSelectFolder", "bs365.Installer.frmSelectFolder", "", strFolderPath)) return;

            try
            {
                // A null path leaves the box empty.
                txtFolderPath.Text = strFolderPath ?? "";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Events

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnBrowse_Click", "bs365.Installer.frmSelectFolder", "", "")) return;

            try
            {
                using (FolderBrowserDialog objFolderBrowser = new FolderBrowserDialog())
                {
                    objFolderBrowser.Description = "Choose the folder for the Folder HelpDesk program files";
                    objFolderBrowser.ShowNewFolderButton = true;

                    // The browser opens at the folder in the box, or at the nearest folder above it that exists.
                    string strStartFolder = txtFolderPath.Text.Trim();
                    // Walks up until a folder exists: for C:\Apps\New\Sub where only C:\Apps
                    // exists, it tries C:\Apps\New and then stops at C:\Apps. A missing root gives
                    // null and ends the walk, and an empty box leaves the browser at its default
                    // folder.
                    while (!string.IsNullOrEmpty(strStartFolder) && !Directory.Exists(strStartFolder))
                    {
                        strStartFolder = Path.GetDirectoryName(strStartFolder);
                    }
                    if (!string.IsNullOrEmpty(strStartFolder))
                    {
                        objFolderBrowser.SelectedPath = strStartFolder;
                    }

                    // Cancelling the browser leaves the box as it was.
                    if (objFolderBrowser.ShowDialog(this) == DialogResult.OK)
                    {
                        txtFolderPath.Text = objFolderBrowser.SelectedPath;
                    }
                }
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
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmSelectFolder", "", "")) return;

            try
            {
                // Taken as it stands in the box, without trimming, and read by the wizard only
                // after ClosePage.
                strSelectedPath = txtFolderPath.Text;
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
