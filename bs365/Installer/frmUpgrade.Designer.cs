namespace bs365.Installer
{
    partial class frmUpgrade
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblUpgrading = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Upgrade Folder HelpDesk";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(176, 88);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(312, 84);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Click Next, then choose the Outlook folder of the help desk to upgrade. Setup " +
    "replaces the program files in the folder that help desk uses; its tickets and " +
    "settings are kept.";
            // 
            // lblUpgrading
            // 
            this.lblUpgrading.Location = new System.Drawing.Point(176, 184);
            this.lblUpgrading.Name = "lblUpgrading";
            this.lblUpgrading.Size = new System.Drawing.Size(312, 40);
            this.lblUpgrading.TabIndex = 5;
            this.lblUpgrading.Visible = false;
            // 
            // frmUpgrade
            // 
            this.Controls.Add(this.lblUpgrading);
            this.Controls.Add(this.lblDescription);
            this.Name = "frmUpgrade";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblUpgrading;
    }
}
