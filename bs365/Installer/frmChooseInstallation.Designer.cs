namespace bs365.Installer
{
    partial class frmChooseInstallation
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.rdoNewInstallation = new System.Windows.Forms.RadioButton();
            this.rdoUpgrade = new System.Windows.Forms.RadioButton();
            this.lblNewInstallation = new System.Windows.Forms.Label();
            this.lblUpgrade = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Choose the installation";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(176, 88);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(312, 30);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Is this a new installation, or do you upgrade an existing Folder HelpDesk?";
            // 
            // rdoNewInstallation
            // 
            this.rdoNewInstallation.AutoSize = true;
            this.rdoNewInstallation.Checked = true;
            this.rdoNewInstallation.Location = new System.Drawing.Point(176, 128);
            this.rdoNewInstallation.Name = "rdoNewInstallation";
            this.rdoNewInstallation.Size = new System.Drawing.Size(110, 17);
            this.rdoNewInstallation.TabIndex = 5;
            this.rdoNewInstallation.TabStop = true;
            this.rdoNewInstallation.Text = "New installation";
            this.rdoNewInstallation.UseVisualStyleBackColor = true;
            // 
            // lblNewInstallation
            // 
            this.lblNewInstallation.Location = new System.Drawing.Point(194, 148);
            this.lblNewInstallation.Name = "lblNewInstallation";
            this.lblNewInstallation.Size = new System.Drawing.Size(294, 42);
            this.lblNewInstallation.TabIndex = 6;
            this.lblNewInstallation.Text = "Copies the program files to a folder you choose and prepares an Outlook folder for the tickets.";
            // 
            // rdoUpgrade
            // 
            this.rdoUpgrade.AutoSize = true;
            this.rdoUpgrade.Location = new System.Drawing.Point(176, 200);
            this.rdoUpgrade.Name = "rdoUpgrade";
            this.rdoUpgrade.Size = new System.Drawing.Size(190, 17);
            this.rdoUpgrade.TabIndex = 7;
            this.rdoUpgrade.Text = "Upgrade an existing installation";
            this.rdoUpgrade.UseVisualStyleBackColor = true;
            // 
            // lblUpgrade
            // 
            this.lblUpgrade.Location = new System.Drawing.Point(194, 220);
            this.lblUpgrade.Name = "lblUpgrade";
            this.lblUpgrade.Size = new System.Drawing.Size(294, 56);
            this.lblUpgrade.TabIndex = 8;
            this.lblUpgrade.Text = "Replaces the program files of the help desk whose Outlook folder you choose, and " +
    "keeps its tickets and settings.";
            // 
            // frmChooseInstallation
            // 
            this.Controls.Add(this.lblUpgrade);
            this.Controls.Add(this.rdoUpgrade);
            this.Controls.Add(this.lblNewInstallation);
            this.Controls.Add(this.rdoNewInstallation);
            this.Controls.Add(this.lblDescription);
            this.Name = "frmChooseInstallation";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.RadioButton rdoNewInstallation;
        private System.Windows.Forms.RadioButton rdoUpgrade;
        private System.Windows.Forms.Label lblNewInstallation;
        private System.Windows.Forms.Label lblUpgrade;
    }
}
