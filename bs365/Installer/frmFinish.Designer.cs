namespace bs365.Installer
{
    partial class frmFinish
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
            this.lblTitle.Text = "Folder HelpDesk is installed";
            // 
            // lblFinish
            // 
            this.lblFinish.Location = new System.Drawing.Point(176, 88);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new System.Drawing.Size(312, 120);
            this.lblFinish.TabIndex = 4;
            this.lblFinish.Text = "Setup has finished.\r\n\r\nClick Finish to save the settings and close the setup. " +
    "Start Outlook again to use Folder HelpDesk.";
            // 
            // frmFinish
            // 
            this.Controls.Add(this.lblFinish);
            this.Name = "frmFinish";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblFinish;
    }
}
