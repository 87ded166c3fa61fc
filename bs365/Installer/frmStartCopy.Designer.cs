namespace bs365.Installer
{
    partial class frmStartCopy
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblCopying = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Text = "Ready to copy the files";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(176, 88);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(312, 70);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Setup has what it needs to copy the program files to the folder you chose.\r\n\r\n" +
    "Click Next to start copying, or Back to change a choice.";
            // 
            // lblCopying
            // 
            this.lblCopying.Location = new System.Drawing.Point(176, 176);
            this.lblCopying.Name = "lblCopying";
            this.lblCopying.Size = new System.Drawing.Size(312, 56);
            this.lblCopying.TabIndex = 5;
            this.lblCopying.Visible = false;
            this.lblCopying.TextChanged += new System.EventHandler(this.lblCopying_TextChanged);
            // 
            // frmStartCopy
            // 
            this.Controls.Add(this.lblCopying);
            this.Controls.Add(this.lblDescription);
            this.Name = "frmStartCopy";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        public System.Windows.Forms.Label lblCopying;
    }
}
