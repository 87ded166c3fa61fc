namespace ObraNia
{
    partial class frmEmailAttach
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEmailAttach));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rbNewTicket = new System.Windows.Forms.RadioButton();
            this.rbAddToTicket = new System.Windows.Forms.RadioButton();
            this.gbFindTicket = new System.Windows.Forms.GroupBox();
            this.btnResetFilter = new System.Windows.Forms.Button();
            this.btnCallerTickets = new System.Windows.Forms.Button();
            this.txtTicketId = new System.Windows.Forms.TextBox();
            this.lblTicketID = new System.Windows.Forms.Label();
            this.btnSetFilter = new System.Windows.Forms.Button();
            this.PnalTickets = new System.Windows.Forms.Panel();
            this.lstTickets = new System.Windows.Forms.ListView();
            this.imgTicket = new System.Windows.Forms.ImageList(this.components);
            this.gbFindTicket.SuspendLayout();
            this.PnalTickets.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(555, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "LNGOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(555, 35);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rbNewTicket
            // 
            this.rbNewTicket.AutoSize = true;
            this.rbNewTicket.BackColor = System.Drawing.Color.Transparent;
            this.rbNewTicket.Checked = true;
            this.rbNewTicket.Location = new System.Drawing.Point(12, 12);
            this.rbNewTicket.Name = "rbNewTicket";
            this.rbNewTicket.Size = new System.Drawing.Size(73, 17);
            this.rbNewTicket.TabIndex = 1;
            this.rbNewTicket.TabStop = true;
            this.rbNewTicket.Text = "LNGNEW";
            this.rbNewTicket.UseVisualStyleBackColor = false;
            this.rbNewTicket.CheckedChanged += new System.EventHandler(this.rbNewTicket_CheckedChanged);
            // 
            // rbAddToTicket
            // 
            this.rbAddToTicket.AutoSize = true;
            this.rbAddToTicket.BackColor = System.Drawing.Color.Transparent;
            this.rbAddToTicket.Location = new System.Drawing.Point(12, 35);
            this.rbAddToTicket.Name = "rbAddToTicket";
            this.rbAddToTicket.Size = new System.Drawing.Size(123, 17);
            this.rbAddToTicket.TabIndex = 2;
            this.rbAddToTicket.Text = "LNGADDTOTICKET";
            this.rbAddToTicket.UseVisualStyleBackColor = false;
            this.rbAddToTicket.CheckedChanged += new System.EventHandler(this.rbAddToTicket_CheckedChanged);
            // 
            // gbFindTicket
            // 
            this.gbFindTicket.AutoSize = true;
            this.gbFindTicket.BackColor = System.Drawing.Color.Transparent;
            this.gbFindTicket.Controls.Add(this.btnResetFilter);
            this.gbFindTicket.Controls.Add(this.btnCallerTickets);
            this.gbFindTicket.Controls.Add(this.txtTicketId);
            this.gbFindTicket.Controls.Add(this.lblTicketID);
            this.gbFindTicket.Controls.Add(this.btnSetFilter);
            this.gbFindTicket.Controls.Add(this.PnalTickets);
            this.gbFindTicket.Location = new System.Drawing.Point(12, 72);
            this.gbFindTicket.Name = "gbFindTicket";
            this.gbFindTicket.Size = new System.Drawing.Size(638, 289);
            this.gbFindTicket.TabIndex = 4;
            this.gbFindTicket.TabStop = false;
            this.gbFindTicket.Text = "LNGFINDTICKET";
            // 
            // btnResetFilter
            // 
            this.btnResetFilter.AutoSize = true;
            this.btnResetFilter.Location = new System.Drawing.Point(124, 17);
            this.btnResetFilter.Name = "btnResetFilter";
            this.btnResetFilter.Size = new System.Drawing.Size(116, 25);
            this.btnResetFilter.TabIndex = 4;
            this.btnResetFilter.Text = "LNGRESETFILTER";
            this.btnResetFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResetFilter.UseVisualStyleBackColor = true;
            this.btnResetFilter.Click += new System.EventHandler(this.btnResetFilter_Click);
            // 
            // btnCallerTickets
            // 
            this.btnCallerTickets.AutoSize = true;
            this.btnCallerTickets.Location = new System.Drawing.Point(242, 17);
            this.btnCallerTickets.Name = "btnCallerTickets";
            this.btnCallerTickets.Size = new System.Drawing.Size(171, 25);
            this.btnCallerTickets.TabIndex = 5;
            this.btnCallerTickets.Text = "LNGONLYCALLERTICKETS";
            this.btnCallerTickets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCallerTickets.UseVisualStyleBackColor = true;
            this.btnCallerTickets.Click += new System.EventHandler(this.btnCallerTickets_Click);
            // 
            // txtTicketId
            // 
            this.txtTicketId.Location = new System.Drawing.Point(552, 20);
            this.txtTicketId.Name = "txtTicketId";
            this.txtTicketId.Size = new System.Drawing.Size(80, 20);
            this.txtTicketId.TabIndex = 6;
            this.txtTicketId.TextChanged += new System.EventHandler(this.txtTicketId_TextChanged);
            // 
            // lblTicketID
            // 
            this.lblTicketID.AutoSize = true;
            this.lblTicketID.Location = new System.Drawing.Point(442, 23);
            this.lblTicketID.Name = "lblTicketID";
            this.lblTicketID.Size = new System.Drawing.Size(78, 13);
            this.lblTicketID.TabIndex = 4;
            this.lblTicketID.Text = "LNGTICKETID";
            this.lblTicketID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnSetFilter
            // 
            this.btnSetFilter.AutoSize = true;
            this.btnSetFilter.Location = new System.Drawing.Point(6, 17);
            this.btnSetFilter.Name = "btnSetFilter";
            this.btnSetFilter.Size = new System.Drawing.Size(116, 25);
            this.btnSetFilter.TabIndex = 3;
            this.btnSetFilter.Text = "LNGSETFILTER";
            this.btnSetFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSetFilter.UseVisualStyleBackColor = true;
            this.btnSetFilter.Click += new System.EventHandler(this.btnSetFilter_Click);
            // 
            // PnalTickets
            // 
            this.PnalTickets.BackColor = System.Drawing.Color.White;
            this.PnalTickets.Controls.Add(this.lstTickets);
            this.PnalTickets.Location = new System.Drawing.Point(6, 46);
            this.PnalTickets.Name = "PnalTickets";
            this.PnalTickets.Size = new System.Drawing.Size(626, 224);
            this.PnalTickets.TabIndex = 0;
            // 
            // lstTickets
            // 
            this.lstTickets.Location = new System.Drawing.Point(0, 0);
            this.lstTickets.MultiSelect = false;
            this.lstTickets.Name = "lstTickets";
            this.lstTickets.Size = new System.Drawing.Size(626, 224);
            this.lstTickets.SmallImageList = this.imgTicket;
            this.lstTickets.TabIndex = 0;
            this.lstTickets.UseCompatibleStateImageBehavior = false;
            this.lstTickets.View = System.Windows.Forms.View.Details;
            this.lstTickets.Click += new System.EventHandler(this.lstTickets_Click);
            // 
            // imgTicket
            // 
            this.imgTicket.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTicket.ImageStream")));
            this.imgTicket.TransparentColor = System.Drawing.Color.Transparent;
            this.imgTicket.Images.SetKeyName(0, "lock.ico");
            this.imgTicket.Images.SetKeyName(1, "PFHD_exe.ico");
            // 
            // frmEmailAttach
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraNia.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(656, 351);
            this.Controls.Add(this.gbFindTicket);
            this.Controls.Add(this.rbAddToTicket);
            this.Controls.Add(this.rbNewTicket);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEmailAttach";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGPROCESSMAILTOTICKET";
            this.Load += new System.EventHandler(this.frmEmailAttach_Load);
            this.gbFindTicket.ResumeLayout(false);
            this.gbFindTicket.PerformLayout();
            this.PnalTickets.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.RadioButton rbNewTicket;
        private System.Windows.Forms.RadioButton rbAddToTicket;
        private System.Windows.Forms.GroupBox gbFindTicket;
        private System.Windows.Forms.Button btnResetFilter;
        private System.Windows.Forms.Button btnCallerTickets;
        private System.Windows.Forms.TextBox txtTicketId;
        private System.Windows.Forms.Label lblTicketID;
        private System.Windows.Forms.Button btnSetFilter;
        private System.Windows.Forms.Panel PnalTickets;
        private System.Windows.Forms.ListView lstTickets;
        private System.Windows.Forms.ImageList imgTicket;
    }
}
