using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>
    /// Copies the program files: Next runs the wizard's copy job, which tells on lblCopying what
    /// it is doing, and the page is left with Next once the job is done.
    /// </summary>
    public partial class frmStartCopy : frmInstallerPage
    {
        #region Declarations

        /// <summary>Passed to the copy job as its comment.</summary>
        private string strComment;

        /// <summary>The copy job.</summary>
        private cManageInstallation.CopyFilesCallBack objCopyFiles;

        #endregion

        #region Constructor

        /// <summary>strCopyComment: handed to the copy job; objCopyFilesCallBack: the copy job.</summary>
        public frmStartCopy(Image imgSetup, string strCopyComment, cManageInstallation.CopyFilesCallBack objCopyFilesCallBack, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmStartCopy", "bs365.Installer.frmStartCopy", "", "")) return;

            strComment = strCopyComment;
            objCopyFiles = objCopyFilesCallBack;
        }

        #endregion

        #region Events

        private void lblCopying_TextChanged(object sender, EventArgs e)
        {
            // The copy job runs on this page's thread: what it writes here is painted at once.
            lblCopying.Refresh();
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmStartCopy", "", "")) return;

            try
            {
                btnBack.Enabled = false;
                btnNext.Enabled = false;
                btnCancel.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                lblCopying.Text = "Please wait. Copying the Folder HelpDesk files...";
                lblCopying.Visible = true;
                this.Refresh();
                Application.DoEvents();

                if (objCopyFiles != null)
                {
                    objCopyFiles(strComment, this);
                }

                lblCopying.Text = "The files are copied.";
                this.Cursor = Cursors.Default;
                ClosePage(cManageInstallation.FormAction.Next);
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
