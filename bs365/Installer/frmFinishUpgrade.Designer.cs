namespace bs365.Installer
{
    partial class frmFinishUpgrade
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFinish = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Folder HelpDesk is upgraded";
            // 
            // lblFinish
            // 
            this.lblFinish.Location = new System.Drawing.Point(176, 88);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new System.Drawing.Size(312, 120);
            this.lblFinish.TabIndex = 4;
            this.lblFinish.Text = "Setup has finished the upgrade.\r\n\r\nClick Finish to close the setup. " +
    "Start Outlook again to use the new version of Folder HelpDesk.";
            // 
            // frmFinishUpgrade
            // 
            this.Controls.Add(this.lblFinish);
            this.Name = "frmFinishUpgrade";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblFinish;
    }
}
