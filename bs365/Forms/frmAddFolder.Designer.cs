namespace bs365.Forms
{
    partial class frmAddFolder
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
            this.lblDescription = new System.Windows.Forms.Label();
            this.rbMailbox = new System.Windows.Forms.RadioButton();
            this.rbPublicFolder = new System.Windows.Forms.RadioButton();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(400, 32);
            this.lblDescription.TabIndex = 0;
            // 
            // rbMailbox
            // 
            this.rbMailbox.Checked = true;
            this.rbMailbox.Location = new System.Drawing.Point(12, 44);
            this.rbMailbox.Name = "rbMailbox";
            this.rbMailbox.Size = new System.Drawing.Size(190, 22);
            this.rbMailbox.TabIndex = 1;
            this.rbMailbox.TabStop = true;
            this.rbMailbox.Text = "LNGMAILBOX";
            this.rbMailbox.UseVisualStyleBackColor = true;
            this.rbMailbox.CheckedChanged += new System.EventHandler(this.rbFolderKind_CheckedChanged);
            // 
            // rbPublicFolder
            // 
            this.rbPublicFolder.Location = new System.Drawing.Point(210, 44);
            this.rbPublicFolder.Name = "rbPublicFolder";
            this.rbPublicFolder.Size = new System.Drawing.Size(200, 22);
            this.rbPublicFolder.TabIndex = 2;
            this.rbPublicFolder.Text = "LNGPUBLICFOLDER";
            this.rbPublicFolder.UseVisualStyleBackColor = true;
            this.rbPublicFolder.CheckedChanged += new System.EventHandler(this.rbFolderKind_CheckedChanged);
            // 
            // tvFolders
            // 
            this.tvFolders.HideSelection = false;
            this.tvFolders.Location = new System.Drawing.Point(12, 72);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.Size = new System.Drawing.Size(400, 250);
            this.tvFolders.TabIndex = 3;
            this.tvFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFolders_BeforeExpand);
            this.tvFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterSelect);
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 333);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(80, 18);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "LNGNAME";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(95, 330);
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(317, 20);
            this.txtName.TabIndex = 5;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 362);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "LNGOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(337, 362);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmAddFolder
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 399);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tvFolders);
            this.Controls.Add(this.rbPublicFolder);
            this.Controls.Add(this.rbMailbox);
            this.Controls.Add(this.lblDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddFolder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmAddFolder_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.RadioButton rbMailbox;
        private System.Windows.Forms.RadioButton rbPublicFolder;
        private System.Windows.Forms.TreeView tvFolders;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
