namespace bs365
{
    partial class frmLicense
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
            this.picProductLogo = new System.Windows.Forms.PictureBox();
            this.picLicenceLogo = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.lblKeyFormat = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLicenceLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // picProductLogo
            // 
            this.picProductLogo.BackColor = System.Drawing.Color.Transparent;
            this.picProductLogo.Location = new System.Drawing.Point(12, 12);
            this.picProductLogo.Name = "picProductLogo";
            this.picProductLogo.Size = new System.Drawing.Size(200, 50);
            this.picProductLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picProductLogo.TabIndex = 0;
            this.picProductLogo.TabStop = false;
            // 
            // picLicenceLogo
            // 
            this.picLicenceLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLicenceLogo.Location = new System.Drawing.Point(12, 80);
            this.picLicenceLogo.Name = "picLicenceLogo";
            this.picLicenceLogo.Size = new System.Drawing.Size(110, 110);
            this.picLicenceLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLicenceLogo.TabIndex = 1;
            this.picLicenceLogo.TabStop = false;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(135, 80);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(370, 75);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "LNGENTEREMAILIDOFORGANIZATION";
            // 
            // lblEmail
            // 
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Location = new System.Drawing.Point(135, 165);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(100, 20);
            this.lblEmail.TabIndex = 3;
            this.lblEmail.Text = "LNGEMAIL";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(240, 162);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(265, 20);
            this.txtEmail.TabIndex = 4;
            // 
            // lblKey
            // 
            this.lblKey.BackColor = System.Drawing.Color.Transparent;
            this.lblKey.Location = new System.Drawing.Point(135, 195);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(100, 20);
            this.lblKey.TabIndex = 5;
            this.lblKey.Text = "LNGKEY";
            // 
            // txtKey
            // 
            this.txtKey.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKey.Location = new System.Drawing.Point(240, 192);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(265, 20);
            this.txtKey.TabIndex = 6;
            // 
            // lblKeyFormat
            // 
            this.lblKeyFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblKeyFormat.Location = new System.Drawing.Point(240, 216);
            this.lblKeyFormat.Name = "lblKeyFormat";
            this.lblKeyFormat.Size = new System.Drawing.Size(265, 18);
            this.lblKeyFormat.TabIndex = 7;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.ForeColor = System.Drawing.Color.DarkRed;
            this.lblStatus.Location = new System.Drawing.Point(12, 240);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(493, 36);
            this.lblStatus.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(340, 285);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 26);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "LNGOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(425, 285);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmLicense
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(517, 323);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblKeyFormat);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.picLicenceLogo);
            this.Controls.Add(this.picProductLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGREGISTRATION";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picProductLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLicenceLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picProductLogo;
        private System.Windows.Forms.PictureBox picLicenceLogo;
        public System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.Label lblKeyFormat;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
