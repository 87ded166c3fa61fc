/*
 * Collects how tickets and settings are shared, as either an Access file path or a SQL Server
 * connection, and returns it in objCInfo. The caller fills the public string and path fields
 * before showing the form, because frmDbOptions_Load copies them into the controls only once. That
 * load also reads cSharingOptionsParameters.SharingOptionVisibility to decide which options
 * appear. Option changes go through SetControlsState. OK validates the SQL Server entries with
 * HasValue, builds a cConnectionInfo with GetSQLConnectionString, then sets objCInfo and
 * IsblnLoadExampleData before closing. Cancel resets both.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace bs365.SharingOptions
{
    /// <summary>
    /// Asks how tickets and settings are shared: in an Access database in the network folder, or
    /// in a SQL Server database (new or existing). After OK objCInfo describes the choice; it
    /// stays null when the form is closed without one.
    /// </summary>
    public partial class frmDbOptions : Form
    {
        #region Declarations

        /// <summary>The connection chosen; null when none was.</summary>
        public cConnectionInfo objCInfo = null;

        /// <summary>
        /// Label and paragraph texts shown on the form; frmDbOptions_Load reads them once, so
        /// changing them after the form has loaded has no effect.
        /// </summary>
        public string strLable1 = "";
        public string strLable2 = "";
        public string strSQLTextPara1 = "";
        public string strAccessTextPara1 = "";

        /// <summary>File name of the Access database.</summary>
        public string strAccessName = "";

        /// <summary>Folder the Access database goes in.</summary>
        public string strDefaultAccessDBPath = "";

        /// <summary>True when the person may choose another folder for the Access database.</summary>
        public bool IsblnAllowBrowsing = false;

        /// <summary>True when the person asked, with OK, for example data to be loaded into the new database.</summary>
        public bool IsblnLoadExampleData = false;

        #endregion

        #region Constructor

        /// <summary>
        /// The logo is assigned even when null, but the icon is replaced only when one is given.
        /// When LogAndCheck returns false, only InitializeComponent has run, so the form keeps its
        /// designer texts and images.
        /// </summary>
        public frmDbOptions(Image objLogo, Icon objIcon)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmDbOptions", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                picLogo.Image = objLogo;
                if (objIcon != null) this.Icon = objIcon;
                this.Text = cCommonFunctions.ProductName;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Enables only the panel of the checked option. User name and password are disabled under
        /// integrated security, because GetSQLConnectionString and btnOK_Click ignore them in that
        /// case.
        /// </summary>
        private void SetControlsState()
        {
            if (!cCommonFunctions.LogAndCheck("SetControlsState", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                pnlAccess.Enabled = rbAccess.Checked;
                pnlSQL.Enabled = rbSQLServer.Checked;
                txtUserName.Enabled = !chkIntegratedSecurity.Checked;
                txtPassword.Enabled = !chkIntegratedSecurity.Checked;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>True when the entry has text; otherwise shows the message and goes to the entry.</summary>
        private bool HasValue(TextBox txtEntry, string strMessage)
        {
            // The text is trimmed first, so an entry of only spaces counts as empty and fails.
            if (txtEntry.Text.Trim().Length > 0) return true;
            MessageBox.Show(this, strMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            txtEntry.Focus();
            return false;
        }

        /// <summary>OleDb connection text for the SQL Server entries; a new database is reached through master.</summary>
        private string GetSQLConnectionString(bool blnNewDatabase)
        {
            // Example: server "SRV", database "Tickets", new database, integrated security gives
            // "Provider=SQLOLEDB;Data Source=SRV;Initial Catalog=master;Integrated
            // Security=SSPI;". With an existing database the catalog is "Tickets".
            string strConnection = "Provider=SQLOLEDB;Data Source=" + txtServer.Text.Trim() + ";Initial Catalog=" + (blnNewDatabase ? "master" : txtDatabase.Text.Trim()) + ";";
            if (chkIntegratedSecurity.Checked)
            {
                strConnection += "Integrated Security=SSPI;";
            }
            else
            {
                // The password is not trimmed, so leading or trailing spaces are kept in the
                // connection text.
                strConnection += "User ID=" + txtUserName.Text.Trim() + ";Password=" + txtPassword.Text + ";";
            }
            return strConnection;
        }

        #endregion

        #region Events

        private void frmDbOptions_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmDbOptions_Load", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                lblLable1.Text = strLable1;
                lblLable2.Text = strLable2;
                lblAccessText.Text = strAccessTextPara1;
                lblSQLText.Text = strSQLTextPara1;
                // Example: folder "C:\Share" and name "Tickets.mdb" show "C:\Share\Tickets.mdb";
                // with no name only the folder is shown. The ?? "" keeps Path.Combine from
                // receiving a null folder.
                txtAccessPath.Text = string.IsNullOrEmpty(strAccessName) ? strDefaultAccessDBPath : Path.Combine(strDefaultAccessDBPath ?? "", strAccessName);
                txtAccessPath.ReadOnly = !IsblnAllowBrowsing;
                btnBrowse.Visible = IsblnAllowBrowsing;
                txtDatabase.Text = cSharingOptionsParameters.strSQLDBName;

                // A visibility of SQLServer hides the Access option, a visibility of Access hides
                // the SQL Server option, and any other value shows both.
                rbAccess.Visible = cSharingOptionsParameters.SharingOptionVisibility != cSharingOptionsParameters.enSharingOption.SQLServer;
                pnlAccess.Visible = rbAccess.Visible;
                rbSQLServer.Visible = cSharingOptionsParameters.SharingOptionVisibility != cSharingOptionsParameters.enSharingOption.Access;
                pnlSQL.Visible = rbSQLServer.Visible;
                // Access is preselected whenever it is visible, otherwise SQL Server is.
                // SetControlsState then enables the matching panel.
                rbAccess.Checked = rbAccess.Visible;
                rbSQLServer.Checked = !rbAccess.Visible;
                SetControlsState();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void rbOption_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rbOption_CheckedChanged", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                SetControlsState();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnBrowse_Click", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                using (FolderBrowserDialog objDialog = new FolderBrowserDialog())
                {
                    // The dialog opens at the current folder. On OK the chosen folder replaces
                    // strDefaultAccessDBPath, so the next browse starts there.
                    objDialog.SelectedPath = strDefaultAccessDBPath;
                    if (objDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        strDefaultAccessDBPath = objDialog.SelectedPath;
                        txtAccessPath.Text = string.IsNullOrEmpty(strAccessName) ? strDefaultAccessDBPath : Path.Combine(strDefaultAccessDBPath, strAccessName);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                cConnectionInfo objInfo = new cConnectionInfo();
                // The Access branch does no validation. It always marks the database as new, and
                // StrConnectionDBPath holds the file path rather than connection text.
                if (rbAccess.Checked)
                {
                    objInfo.ConnectionType = cConnectionInfo.DBConnectionType.Access;
                    objInfo.StrConnectionDBPath = txtAccessPath.Text.Trim();
                    objInfo.DatabaseName = strAccessName;
                    objInfo.IsNewDataBase = true;
                }
                else
                {
                    // The checks run in order: server, database, then user and password. The first
                    // failure shows its message, focuses that entry and returns, so the form stays
                    // open and objCInfo is unchanged.
                    if (!HasValue(txtServer, cSharingOptionsParameters.strMessagetoEnterSQLServerName)) return;
                    if (!HasValue(txtDatabase, cSharingOptionsParameters.strMessagetoEnterDatabaseName)) return;
                    if (!chkIntegratedSecurity.Checked)
                    {
                        if (!HasValue(txtUserName, cSharingOptionsParameters.strMessageToEnterUserName)) return;
                        // The password is checked by length without trimming, so a password made
                        // only of spaces is accepted.
                        if (txtPassword.Text.Length == 0)
                        {
                            MessageBox.Show(this, cSharingOptionsParameters.strMessageTOEnteryPassword, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            txtPassword.Focus();
                            return;
                        }
                        // Under integrated security the user name and password are left unset in
                        // objInfo.
                        objInfo.DBUserName = txtUserName.Text.Trim();
                        objInfo.DBPassword = txtPassword.Text;
                    }
                    objInfo.ConnectionType = cConnectionInfo.DBConnectionType.SQLServer;
                    // For a new database the connection text points at master, while DatabaseName
                    // still carries the typed name.
                    objInfo.IsNewDataBase = rbNewDatabase.Checked;
                    objInfo.DatabaseName = txtDatabase.Text.Trim();
                    objInfo.StrConnectionDBPath = GetSQLConnectionString(objInfo.IsNewDataBase);
                }
                // objCInfo is assigned only after every check has passed, so the caller sees
                // either null or a complete choice. An exception before this point leaves the form
                // open.
                objCInfo = objInfo;
                IsblnLoadExampleData = chkLoadExampleData.Checked;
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
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.SharingOptions.frmDbOptions", "", "")) return;

            try
            {
                // Clearing both fields makes a cancel look the same as closing the form without a
                // choice.
                objCInfo = null;
                IsblnLoadExampleData = false;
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
