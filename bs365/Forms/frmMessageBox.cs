using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Forms
{
    /// <summary>
    /// A yes/no question with a "remember my answer" box. BoxResult is 1 for yes, 0 for no and
    /// -1 when the form is closed without an answer; CheckStatus tells whether the answer is to
    /// be remembered (only with yes or no).
    /// </summary>
    public partial class frmMessageBox : Form
    {
        #region Declarations

        /// <summary>1 = yes, 0 = no, -1 = closed without an answer.</summary>
        public int BoxResult = -1;

        /// <summary>True when the remember box was ticked and yes or no was pressed.</summary>
        public bool CheckStatus = false;

        #endregion

        #region Constructor

        public frmMessageBox(string strRememberText, string strYesText, string strNoText, string strMessage, Icon objIcon)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmMessageBox", "bs365.Forms.frmMessageBox", "", "")) return;

            try
            {
                chkRemember.Text = strRememberText;
                btnYes.Text = strYesText;
                btnNo.Text = strNoText;
                lblMessage.Text = strMessage;
                this.Text = cCommonFunctions.ProductName;
                if (objIcon != null)
                {
                    this.Icon = objIcon;
                    picIcon.Image = objIcon.ToBitmap();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Events

        private void btnYes_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnYes_Click", "bs365.Forms.frmMessageBox", "", "")) return;

            try
            {
                BoxResult = 1;
                CheckStatus = chkRemember.Checked;
                this.DialogResult = DialogResult.Yes;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnNo_Click", "bs365.Forms.frmMessageBox", "", "")) return;

            try
            {
                BoxResult = 0;
                CheckStatus = chkRemember.Checked;
                this.DialogResult = DialogResult.No;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
