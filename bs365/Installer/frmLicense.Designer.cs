namespace bs365.Installer
{
    partial class frmLicense
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLicense = new System.Windows.Forms.TextBox();
            this.rdoAccept = new System.Windows.Forms.RadioButton();
            this.rdoDecline = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Licence agreement";
            // 
            // txtLicense
            // 
            this.txtLicense.BackColor = System.Drawing.SystemColors.Window;
            this.txtLicense.Location = new System.Drawing.Point(176, 88);
            this.txtLicense.Multiline = true;
            this.txtLicense.Name = "txtLicense";
            this.txtLicense.ReadOnly = true;
            this.txtLicense.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLicense.Size = new System.Drawing.Size(312, 160);
            this.txtLicense.TabIndex = 4;
            this.txtLicense.TabStop = false;
            this.txtLicense.Text = "Please read the following licence agreement.\r\n\r\n" +
    "Folder HelpDesk is licensed, not sold. You may use it free of charge during the trial " +
    "period; after it, a licence key is needed for each help desk user.\r\n\r\n" +
    "The software is provided \"as is\", without warranty of any kind. The maker is not " +
    "liable for any damage or loss of data arising from its use.\r\n\r\n" +
    "You may not sell, rent or pass on the software, nor change or take apart its files.";
            // 
            // rdoAccept
            // 
            this.rdoAccept.AutoSize = true;
            this.rdoAccept.Location = new System.Drawing.Point(176, 258);
            this.rdoAccept.Name = "rdoAccept";
            this.rdoAccept.Size = new System.Drawing.Size(160, 17);
            this.rdoAccept.TabIndex = 5;
            this.rdoAccept.Text = "I accept the agreement";
            this.rdoAccept.UseVisualStyleBackColor = true;
            this.rdoAccept.CheckedChanged += new System.EventHandler(this.rdoAccept_CheckedChanged);
            // 
            // rdoDecline
            // 
            this.rdoDecline.AutoSize = true;
            this.rdoDecline.Checked = true;
            this.rdoDecline.Location = new System.Drawing.Point(176, 281);
            this.rdoDecline.Name = "rdoDecline";
            this.rdoDecline.Size = new System.Drawing.Size(180, 17);
            this.rdoDecline.TabIndex = 6;
            this.rdoDecline.TabStop = true;
            this.rdoDecline.Text = "I do not accept the agreement";
            this.rdoDecline.UseVisualStyleBackColor = true;
            // 
            // frmLicense
            // 
            this.Controls.Add(this.rdoDecline);
            this.Controls.Add(this.rdoAccept);
            this.Controls.Add(this.txtLicense);
            this.Name = "frmLicense";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtLicense;
        private System.Windows.Forms.RadioButton rdoAccept;
        private System.Windows.Forms.RadioButton rdoDecline;
    }
}
