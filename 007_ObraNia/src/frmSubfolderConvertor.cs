/*
 * Shows a small progress window while cSubFolderConv moves subfolder emails into a mail store. A
 * caller runs ConvertEmail, which shows the form, subscribes to the converter's progress event and
 * runs the conversion synchronously. Afterwards, MailsWasDeleted reports the converter's deletion
 * result. Every entry point first calls cCommonFunctions.LogAndCheck and returns early when it
 * fails. Exceptions are handed to cErrorHandling rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using bs365;

namespace ObraNia
{
    public class frmSubFolderConvertor : Form
    {
        private cSubFolderConv objConvertor;
        private bool bMailsWasDeleted;
        private ProgressBar pgState;
        private Label lblPleaseWait;
        private Label lblStatus;
        private IContainer components = null;

        /// <summary>
        /// Stays false until ConvertEmail succeeds, and is reset to false when a conversion fails.
        /// </summary>
        public bool MailsWasDeleted
        {
            get
            {
                return bMailsWasDeleted;
            }
        }
        public frmSubFolderConvertor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the status label hidden until the first progress report, then applies localized
        /// captions to the form.
        /// </summary>
        private void frmSubFolderConvertor_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmSubFolderConvertor_Load", "LORDEVOSyncLoader.frmSubfolderconvertor"))
                return;

            try
            {
                lblStatus.Visible = false;
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
              }
            catch (Exception ex)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Returns true only when the converter reports success. It returns false when LogAndCheck
        /// fails, when the conversion fails after showing a message box, or when an exception
        /// occurs.
        /// </summary>
        public bool ConvertEmail()
        {
            if (!cCommonFunctions.LogAndCheck("ConvertEmail", "LORDEVOSyncLoader.frmSubfolderconvertor"))
                return false;

            try
            {
                bool bSuccess = false;
                this.Show();
                objConvertor = new cSubFolderConv();
                objConvertor.OnProgressChange +=
                    new cSubFolderConv.ProgressChange(objConvertor_OnProgressChange);

                if (!objConvertor.ConvertSubFoldersToMailStore(false, true))
                {
                    cCommonFunctions.ShowMessageBox("Error while converting", MessageBoxButtons.OK);
                    bSuccess = false;
                    bMailsWasDeleted = false;
                }
                else
                { bSuccess = true;
                // The deletion flag is copied from the converter only on success.
                bMailsWasDeleted = objConvertor.MailsDeleted;}
                return bSuccess;

            }
            catch (Exception ex)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), ex);
                return false;
            }
        }

        /// <summary>
        /// Resets the bar's range on every report, because the maximum comes with each event. A
        /// value outside 0..lMaxProgress raises an exception, which is caught and passed to
        /// cErrorHandling.
        /// </summary>
        private void objConvertor_OnProgressChange(int lProgress, int lMaxProgress, string strStatus)
        {
            if (!cCommonFunctions.LogAndCheck("objConvertor_OnProgressChange", "LORDEVOSyncLoader.frmSubfolderconvertor"))
                return;
            try
            {
                pgState.Minimum = 0;
                pgState.Maximum = lMaxProgress;
                pgState.Value = lProgress;
                lblStatus.Visible = true;
                // Prefixes the converter's status text with a localized string.
                lblStatus.Text = cCommonVariables.objLang.LNGCONVERTED + strStatus;
                }
            catch (Exception ex)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Releases designer components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pgState = new ProgressBar();
            this.lblPleaseWait = new Label();
            this.lblStatus = new Label();
            this.SuspendLayout();
            // 
            // pgState
            // 
            this.pgState.Location = new Point(12, 46);
            this.pgState.Name = "pgState";
            this.pgState.Size = new Size(334, 23);
            this.pgState.TabIndex = 0;
            // 
            // lblPleaseWait
            // 
            this.lblPleaseWait.AutoSize = true;
            this.lblPleaseWait.Location = new Point(13, 13);
            this.lblPleaseWait.Name = "lblPleaseWait";
            this.lblPleaseWait.Size = new Size(98, 13);
            this.lblPleaseWait.TabIndex = 1;
            this.lblPleaseWait.Text = "LNGPLEASEWAIT";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(13, 30);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(35, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "label1";
            // 
            // frmSubFolderConvertor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(358, 93);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblPleaseWait);
            this.Controls.Add(this.pgState);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmSubFolderConvertor";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SubFolder Emails Convertion";
            this.Load += new EventHandler(this.frmSubFolderConvertor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
