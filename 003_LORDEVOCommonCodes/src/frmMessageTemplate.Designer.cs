namespace LORDEVOCommonCodes
{
    partial class frmMessageTemplate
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
            this.lblTicketSubject = new System.Windows.Forms.Label();
            this.lblSelectFAQ = new System.Windows.Forms.Label();
            this.cmbFAQ = new System.Windows.Forms.ComboBox();
            this.lblFAQBody = new System.Windows.Forms.Label();
            this.txtFAQBody = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTicketSubject
            // 
            this.lblTicketSubject.AutoEllipsis = true;
            this.lblTicketSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTicketSubject.Location = new System.Drawing.Point(12, 9);
            this.lblTicketSubject.Name = "lblTicketSubject";
            this.lblTicketSubject.Size = new System.Drawing.Size(460, 18);
            this.lblTicketSubject.TabIndex = 0;
            // 
            // lblSelectFAQ
            // 
            this.lblSelectFAQ.AutoSize = true;
            this.lblSelectFAQ.Location = new System.Drawing.Point(12, 36);
            this.lblSelectFAQ.Name = "lblSelectFAQ";
            this.lblSelectFAQ.Size = new System.Drawing.Size(87, 13);
            this.lblSelectFAQ.TabIndex = 1;
            this.lblSelectFAQ.Text = "LNGSELECTFAQ";
            // 
            // cmbFAQ
            // 
            this.cmbFAQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFAQ.FormattingEnabled = true;
            this.cmbFAQ.Location = new System.Drawing.Point(12, 53);
            this.cmbFAQ.Name = "cmbFAQ";
            this.cmbFAQ.Size = new System.Drawing.Size(460, 21);
            this.cmbFAQ.TabIndex = 2;
            this.cmbFAQ.SelectedIndexChanged += new System.EventHandler(this.cmbFAQ_SelectedIndexChanged);
            // 
            // lblFAQBody
            // 
            this.lblFAQBody.AutoSize = true;
            this.lblFAQBody.Location = new System.Drawing.Point(12, 84);
            this.lblFAQBody.Name = "lblFAQBody";
            this.lblFAQBody.Size = new System.Drawing.Size(74, 13);
            this.lblFAQBody.TabIndex = 3;
            this.lblFAQBody.Text = "LNGFAQBODY";
            // 
            // txtFAQBody
            // 
            this.txtFAQBody.BackColor = System.Drawing.SystemColors.Window;
            this.txtFAQBody.Location = new System.Drawing.Point(12, 101);
            this.txtFAQBody.Multiline = true;
            this.txtFAQBody.Name = "txtFAQBody";
            this.txtFAQBody.ReadOnly = true;
            this.txtFAQBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFAQBody.Size = new System.Drawing.Size(460, 220);
            this.txtFAQBody.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 331);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "LNGOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 331);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmMessageTemplate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 366);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtFAQBody);
            this.Controls.Add(this.lblFAQBody);
            this.Controls.Add(this.cmbFAQ);
            this.Controls.Add(this.lblSelectFAQ);
            this.Controls.Add(this.lblTicketSubject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGFAQREPLY";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTicketSubject;
        private System.Windows.Forms.Label lblSelectFAQ;
        private System.Windows.Forms.ComboBox cmbFAQ;
        private System.Windows.Forms.Label lblFAQBody;
        private System.Windows.Forms.TextBox txtFAQBody;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
