namespace bs365.SharingOptions
{
    partial class frmDbOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblLable1 = new System.Windows.Forms.Label();
            this.lblLable2 = new System.Windows.Forms.Label();
            this.rbAccess = new System.Windows.Forms.RadioButton();
            this.pnlAccess = new System.Windows.Forms.Panel();
            this.lblAccessText = new System.Windows.Forms.Label();
            this.txtAccessPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.rbSQLServer = new System.Windows.Forms.RadioButton();
            this.pnlSQL = new System.Windows.Forms.Panel();
            this.lblSQLText = new System.Windows.Forms.Label();
            this.rbNewDatabase = new System.Windows.Forms.RadioButton();
            this.rbExistingDatabase = new System.Windows.Forms.RadioButton();
            this.lblServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.txtDatabase = new System.Windows.Forms.TextBox();
            this.chkIntegratedSecurity = new System.Windows.Forms.CheckBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkLoadExampleData = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnlAccess.SuspendLayout();
            this.pnlSQL.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabStop = false;
            this.picLogo.Location = new System.Drawing.Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(200, 50);
            this.picLogo.TabIndex = 0;
            // 
            // lblLable1
            // 
            this.lblLable1.Location = new System.Drawing.Point(12, 70);
            this.lblLable1.Name = "lblLable1";
            this.lblLable1.Size = new System.Drawing.Size(530, 45);
            this.lblLable1.TabIndex = 1;
            // 
            // lblLable2
            // 
            this.lblLable2.Location = new System.Drawing.Point(12, 118);
            this.lblLable2.Name = "lblLable2";
            this.lblLable2.Size = new System.Drawing.Size(530, 70);
            this.lblLable2.TabIndex = 2;
            // 
            // rbAccess
            // 
            this.rbAccess.Checked = true;
            this.rbAccess.TabStop = true;
            this.rbAccess.UseVisualStyleBackColor = true;
            this.rbAccess.Location = new System.Drawing.Point(12, 192);
            this.rbAccess.Name = "rbAccess";
            this.rbAccess.Size = new System.Drawing.Size(530, 22);
            this.rbAccess.TabIndex = 3;
            this.rbAccess.Text = "Access";
            this.rbAccess.CheckedChanged += new System.EventHandler(this.rbOption_CheckedChanged);
            // 
            // pnlAccess
            // 
            this.pnlAccess.Controls.Add(this.lblAccessText);
            this.pnlAccess.Controls.Add(this.txtAccessPath);
            this.pnlAccess.Controls.Add(this.btnBrowse);
            this.pnlAccess.Location = new System.Drawing.Point(30, 216);
            this.pnlAccess.Name = "pnlAccess";
            this.pnlAccess.Size = new System.Drawing.Size(512, 66);
            this.pnlAccess.TabIndex = 4;
            // 
            // lblAccessText
            // 
            this.lblAccessText.Location = new System.Drawing.Point(0, 0);
            this.lblAccessText.Name = "lblAccessText";
            this.lblAccessText.Size = new System.Drawing.Size(512, 32);
            this.lblAccessText.TabIndex = 5;
            // 
            // txtAccessPath
            // 
            this.txtAccessPath.Location = new System.Drawing.Point(0, 36);
            this.txtAccessPath.Name = "txtAccessPath";
            this.txtAccessPath.Size = new System.Drawing.Size(470, 20);
            this.txtAccessPath.TabIndex = 6;
            // 
            // btnBrowse
            // 
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Location = new System.Drawing.Point(476, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(36, 24);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // rbSQLServer
            // 
            this.rbSQLServer.UseVisualStyleBackColor = true;
            this.rbSQLServer.Location = new System.Drawing.Point(12, 288);
            this.rbSQLServer.Name = "rbSQLServer";
            this.rbSQLServer.Size = new System.Drawing.Size(530, 22);
            this.rbSQLServer.TabIndex = 8;
            this.rbSQLServer.Text = "SQL Server";
            this.rbSQLServer.CheckedChanged += new System.EventHandler(this.rbOption_CheckedChanged);
            // 
            // pnlSQL
            // 
            this.pnlSQL.Controls.Add(this.lblSQLText);
            this.pnlSQL.Controls.Add(this.rbNewDatabase);
            this.pnlSQL.Controls.Add(this.rbExistingDatabase);
            this.pnlSQL.Controls.Add(this.lblServer);
            this.pnlSQL.Controls.Add(this.txtServer);
            this.pnlSQL.Controls.Add(this.lblDatabase);
            this.pnlSQL.Controls.Add(this.txtDatabase);
            this.pnlSQL.Controls.Add(this.chkIntegratedSecurity);
            this.pnlSQL.Controls.Add(this.lblUserName);
            this.pnlSQL.Controls.Add(this.txtUserName);
            this.pnlSQL.Controls.Add(this.lblPassword);
            this.pnlSQL.Controls.Add(this.txtPassword);
            this.pnlSQL.Location = new System.Drawing.Point(30, 312);
            this.pnlSQL.Name = "pnlSQL";
            this.pnlSQL.Size = new System.Drawing.Size(512, 190);
            this.pnlSQL.TabIndex = 9;
            // 
            // lblSQLText
            // 
            this.lblSQLText.Location = new System.Drawing.Point(0, 0);
            this.lblSQLText.Name = "lblSQLText";
            this.lblSQLText.Size = new System.Drawing.Size(512, 32);
            this.lblSQLText.TabIndex = 10;
            // 
            // rbNewDatabase
            // 
            this.rbNewDatabase.Checked = true;
            this.rbNewDatabase.TabStop = true;
            this.rbNewDatabase.UseVisualStyleBackColor = true;
            this.rbNewDatabase.Location = new System.Drawing.Point(0, 34);
            this.rbNewDatabase.Name = "rbNewDatabase";
            this.rbNewDatabase.Size = new System.Drawing.Size(250, 22);
            this.rbNewDatabase.TabIndex = 11;
            this.rbNewDatabase.Text = "LNGCREATESQLDATABASE";
            // 
            // rbExistingDatabase
            // 
            this.rbExistingDatabase.UseVisualStyleBackColor = true;
            this.rbExistingDatabase.Location = new System.Drawing.Point(256, 34);
            this.rbExistingDatabase.Name = "rbExistingDatabase";
            this.rbExistingDatabase.Size = new System.Drawing.Size(256, 22);
            this.rbExistingDatabase.TabIndex = 12;
            this.rbExistingDatabase.Text = "LNGSELECTEXISTINGSQLDB";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(0, 64);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(120, 18);
            this.lblServer.TabIndex = 13;
            this.lblServer.Text = "LNGSERVER";
            // 
            // txtServer
            // 
            this.txtServer.Location = new System.Drawing.Point(126, 61);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(386, 20);
            this.txtServer.TabIndex = 14;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Location = new System.Drawing.Point(0, 90);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(120, 18);
            this.lblDatabase.TabIndex = 15;
            this.lblDatabase.Text = "LNGDATABASE";
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(126, 87);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.Size = new System.Drawing.Size(386, 20);
            this.txtDatabase.TabIndex = 16;
            // 
            // chkIntegratedSecurity
            // 
            this.chkIntegratedSecurity.UseVisualStyleBackColor = true;
            this.chkIntegratedSecurity.Location = new System.Drawing.Point(126, 112);
            this.chkIntegratedSecurity.Name = "chkIntegratedSecurity";
            this.chkIntegratedSecurity.Size = new System.Drawing.Size(386, 22);
            this.chkIntegratedSecurity.TabIndex = 17;
            this.chkIntegratedSecurity.Text = "LNGSQLISECURITY";
            this.chkIntegratedSecurity.CheckedChanged += new System.EventHandler(this.rbOption_CheckedChanged);
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(0, 141);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(120, 18);
            this.lblUserName.TabIndex = 18;
            this.lblUserName.Text = "LNGUSERNAME";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(126, 138);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(386, 20);
            this.txtUserName.TabIndex = 19;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(0, 167);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(120, 18);
            this.lblPassword.TabIndex = 20;
            this.lblPassword.Text = "LNGPASSWORD";
            // 
            // txtPassword
            // 
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Location = new System.Drawing.Point(126, 164);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(386, 20);
            this.txtPassword.TabIndex = 21;
            // 
            // chkLoadExampleData
            // 
            this.chkLoadExampleData.Location = new System.Drawing.Point(12, 513);
            this.chkLoadExampleData.Name = "chkLoadExampleData";
            this.chkLoadExampleData.Size = new System.Drawing.Size(360, 22);
            this.chkLoadExampleData.TabIndex = 22;
            this.chkLoadExampleData.Text = "LNGLOADEXAMPLEDATA";
            this.chkLoadExampleData.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Location = new System.Drawing.Point(386, 512);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "LNGOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point(467, 512);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDbOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(554, 549);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkLoadExampleData);
            this.Controls.Add(this.pnlSQL);
            this.Controls.Add(this.rbSQLServer);
            this.Controls.Add(this.pnlAccess);
            this.Controls.Add(this.rbAccess);
            this.Controls.Add(this.lblLable2);
            this.Controls.Add(this.lblLable1);
            this.Controls.Add(this.picLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDbOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmDbOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnlAccess.ResumeLayout(false);
            this.pnlAccess.PerformLayout();
            this.pnlSQL.ResumeLayout(false);
            this.pnlSQL.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblLable1;
        private System.Windows.Forms.Label lblLable2;
        private System.Windows.Forms.RadioButton rbAccess;
        private System.Windows.Forms.Panel pnlAccess;
        private System.Windows.Forms.Label lblAccessText;
        private System.Windows.Forms.TextBox txtAccessPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.RadioButton rbSQLServer;
        private System.Windows.Forms.Panel pnlSQL;
        private System.Windows.Forms.Label lblSQLText;
        private System.Windows.Forms.RadioButton rbNewDatabase;
        private System.Windows.Forms.RadioButton rbExistingDatabase;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.TextBox txtDatabase;
        private System.Windows.Forms.CheckBox chkIntegratedSecurity;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkLoadExampleData;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
