namespace bs365.Installer
{
    partial class frmWelcome
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.picWelcome = new System.Windows.Forms.PictureBox();
            this.lblWelcome = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWelcome)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Welcome to the Folder HelpDesk Setup";
            // 
            // picWelcome
            // 
            this.picWelcome.Location = new System.Drawing.Point(176, 88);
            this.picWelcome.Name = "picWelcome";
            this.picWelcome.Size = new System.Drawing.Size(312, 80);
            this.picWelcome.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWelcome.TabIndex = 4;
            this.picWelcome.TabStop = false;
            // 
            // lblWelcome
            // 
            this.lblWelcome.Location = new System.Drawing.Point(176, 176);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(312, 128);
            this.lblWelcome.TabIndex = 5;
            this.lblWelcome.Text = "This wizard installs Folder HelpDesk: it copies the program files to a folder that " +
    "all help desk users can reach, and prepares the Outlook folder that holds the tickets." +
    "\r\n\r\nClick Next to continue, or Cancel to leave the setup.";
            // 
            // frmWelcome
            // 
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.picWelcome);
            this.Name = "frmWelcome";
            ((System.ComponentModel.ISupportInitialize)(this.picWelcome)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picWelcome;
        private System.Windows.Forms.Label lblWelcome;
    }
}
