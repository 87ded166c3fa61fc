using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// Asks for one line of text. ReturnValue holds the text after OK and "" after Cancel.
    /// </summary>
    public partial class frmInput : Form
    {
        #region Declarations

        /// <summary>The text entered; "" when the form was cancelled.</summary>
        public string ReturnValue = "";

        #endregion

        #region Constructor

        public frmInput()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>The question shown above the text box, also the caption of the form.</summary>
        public string Title
        {
            get { return lblTitle.Text; }
            set
            {
                lblTitle.Text = value ?? "";
                this.Text = value ?? "";
            }
        }

        #endregion

        #region Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "bs365.frmInput", "", "")) return;

            try
            {
                ReturnValue = txtInput.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.frmInput", "", "")) return;

            try
            {
                ReturnValue = "";
                this.DialogResult = DialogResult.Cancel;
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
