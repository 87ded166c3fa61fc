/*
 * Shows the licence key form and reports what it decided. The constructor stores the caller's
 * messages, status and date, and creates a cRegistration. Load shows the key format and can show
 * the status message reckoned from the given date. OK checks that both fields are filled, then the
 * e-mail form, then the key form, and only then sends the key to the licence server. After the
 * form closes, the caller reads objRegStatus, strClientDateTime and IsOK; only an accepted key
 * changes them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// The licence key form: takes the e-mail address and the key, checks the key's form and
    /// sends both to the licence server. Only a key the server accepts changes the status to
    /// licensed; a refused key shows the invalid-key message.
    /// </summary>
    public partial class frmLicense : Form
    {
        #region Declarations

        /// <summary>Status after the form: the status given, or licensed when a key was accepted.</summary>
        public cCommonFunctions.RegStatus objRegStatus;

        /// <summary>Date of the registration: the date given, or the date a key was accepted.</summary>
        public string strClientDateTime = "";

        /// <summary>Name under which the product is registered.</summary>
        public string strProductForRegistration = "";

        /// <summary>True when a key was accepted and the form closed with it.</summary>
        public bool IsOK = false;

        /// <summary>The registration the form works with.</summary>
        public cRegistration objRegister;

        /// <summary>
        /// Texts from the caller that the message boxes show as they are; strKeyFormat is both the
        /// hint under the key box and the source of the key pattern.
        /// </summary>
        private string strEnterBothFields = "";
        private string strProvideValidEmail = "";
        private string strProduct = "";
        private string strInvalidKey = "";
        private string strNoConnection = "";
        private string strKeyFormat = "";
        private string strThankYou = "";
        private bool blnShowStatus = false;

        #endregion

        #region Constructor

        public frmLicense(Icon objIcon, Image objBackground, Image objLicenceLogo, Image objProductLogo, string strEnterBothFieldsMessage, string strProvideValidEmailMessage, string strProductCode, string strInvalidKeyMessage, string strClientDate, cCommonFunctions.RegStatus objStatus, string strNoConnectionMessage, string strOneYearOld, string strKeyFormatText, string strThankYouMessage, bool blnShowStatusText)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmLicense", "bs365.frmLicense", "", "")) return;

            try
            {
                if (objIcon != null) this.Icon = objIcon;
                if (objBackground != null) this.BackgroundImage = objBackground;
                picLicenceLogo.Image = objLicenceLogo;
                picProductLogo.Image = objProductLogo;

                strEnterBothFields = strEnterBothFieldsMessage;
                strProvideValidEmail = strProvideValidEmailMessage;
                strProduct = strProductCode;
                strInvalidKey = strInvalidKeyMessage;
                // A null date becomes empty, which Load takes as no date and shows no status for.
                strClientDateTime = strClientDate ?? "";
                objRegStatus = objStatus;
                strNoConnection = strNoConnectionMessage;
                strKeyFormat = strKeyFormatText ?? "";
                strThankYou = strThankYouMessage;
                blnShowStatus = blnShowStatusText;

                // cRegistration copies cCommonFunctions.strProductRegistryName when it is built,
                // so that name must be set before this form is created.
                objRegister = new cRegistration(strOneYearOld);
                objRegister.Clientdatetime = strClientDateTime;
                strProductForRegistration = objRegister.strProductForRegistration;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Events

        private void frmLicense_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmLicense_Load", "bs365.frmLicense", "", "")) return;

            try
            {
                lblKeyFormat.Text = strKeyFormat;
                lblStatus.Text = "";
                // The status line is filled only when the caller asked for it and a date was
                // given.
                if (blnShowStatus && !string.IsNullOrEmpty(strClientDateTime))
                {
                    // The status of the recorded date: its message shows when the period has ended.
                    objRegister.strProductForRegistration = strProductForRegistration;
                    // With an empty key and false, no server is called; only the date decides. A
                    // date more than one year old gives the one-year message, and a date still in
                    // the trial gives an empty message, so the label stays blank. This call can
                    // also record the date on this machine when no earlier start is recorded
                    // there.
                    objRegister.GetRegStatus("", "", strClientDateTime, false);
                    lblStatus.Text = objRegister.StatusMessage;
                    // GetRegStatus overwrites Clientdatetime with the date it used, possibly an
                    // earlier recorded one; this puts the given date back.
                    objRegister.Clientdatetime = strClientDateTime;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "bs365.frmLicense", "", "")) return;

            try
            {
                string strEmail = txtEmail.Text.Trim();
                string strKey = txtKey.Text.Trim();
                // The values are trimmed first, so fields holding only spaces count as empty.
                if (string.IsNullOrEmpty(strEmail) || string.IsNullOrEmpty(strKey))
                {
                    MessageBox.Show(this, strEnterBothFields, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                cValidationClient objValidation = new cValidationClient();
                if (!objValidation.IsValidEmail(strEmail))
                {
                    MessageBox.Show(this, strProvideValidEmail, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtEmail.Focus();
                    return;
                }
                // The pattern comes from the format text: "(Format: XXX-XXXX)" gives
                // ^[A-Za-z0-9]{3}-[A-Za-z0-9]{4}$. An empty format text gives no pattern, so every
                // key is refused here without reaching the server.
                if (!objValidation.IsValidKeyFormat(strKey, strKeyFormat))
                {
                    MessageBox.Show(this, strInvalidKey, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtKey.Focus();
                    return;
                }

                // The wait cursor covers the server call; the catch below also resets it, so it
                // does not stay after an exception.
                this.Cursor = Cursors.WaitCursor;
                cValidationClient.KeyCheckResult objResult = objValidation.ValidateKey(strProduct, strKey, strEmail, strProductForRegistration);
                this.Cursor = Cursors.Default;

                if (objResult == cValidationClient.KeyCheckResult.Accepted)
                {
                    // The accepted date is written in UTC in cRegistration's exact format, which
                    // is the first format its date parsing tries.
                    strClientDateTime = DateTime.UtcNow.ToString(cRegistration.strDateFormat, System.Globalization.CultureInfo.InvariantCulture);
                    objRegister.Clientdatetime = strClientDateTime;
                    objRegStatus = cCommonFunctions.RegStatus.licensed;
                    IsOK = true;
                    MessageBox.Show(this, strThankYou, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
                else if (objResult == cValidationClient.KeyCheckResult.NoConnection)
                {
                    // No answer from the server keeps the form open with the status unchanged, so
                    // the user can try again.
                    MessageBox.Show(this, strNoConnection, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // A key the server refused leaves the status unchanged and puts the focus back
                    // on the key box.
                    MessageBox.Show(this, strInvalidKey, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtKey.Focus();
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.frmLicense", "", "")) return;

            try
            {
                // Closing this way leaves objRegStatus and strClientDateTime as the caller gave
                // them.
                IsOK = false;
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
