namespace bs365.Installer
{
    partial class frmSettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription1 = new System.Windows.Forms.Label();
            this.lblDescription2 = new System.Windows.Forms.Label();
            this.lblPickFolder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "The Outlook folder";
            // 
            // lblDescription1
            // 
            this.lblDescription1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDescription1.Location = new System.Drawing.Point(176, 88);
            this.lblDescription1.Name = "lblDescription1";
            this.lblDescription1.Size = new System.Drawing.Size(312, 20);
            this.lblDescription1.TabIndex = 4;
            // 
            // lblDescription2
            // 
            this.lblDescription2.Location = new System.Drawing.Point(176, 112);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(312, 56);
            this.lblDescription2.TabIndex = 5;
            // 
            // lblPickFolder
            // 
            this.lblPickFolder.Location = new System.Drawing.Point(176, 180);
            this.lblPickFolder.Name = "lblPickFolder";
            this.lblPickFolder.Size = new System.Drawing.Size(312, 90);
            this.lblPickFolder.TabIndex = 6;
            this.lblPickFolder.Text = "Click Next and choose the Outlook folder that will hold the tickets. It must be a " +
    "folder of mail and post items, not the Inbox and not the top of a mailbox.";
            // 
            // frmSettings
            // 
            this.Controls.Add(this.lblPickFolder);
            this.Controls.Add(this.lblDescription2);
            this.Controls.Add(this.lblDescription1);
            this.Name = "frmSettings";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription1;
        private System.Windows.Forms.Label lblDescription2;
        private System.Windows.Forms.Label lblPickFolder;
    }
}
