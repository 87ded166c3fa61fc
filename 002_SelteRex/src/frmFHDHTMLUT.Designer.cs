namespace SelteRex
{
    partial class frmFHDHTML
    {

        // NOTE: The following procedure is required by the Window Forms Designer.
        // It can be modified using the Window Forms Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFHDHTML));
            this.tbLORDEVOTicket = new System.Windows.Forms.ToolStrip();
            this.menuemailview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuemailOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuemailCopyemail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuemailDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.imgEmails = new System.Windows.Forms.ImageList(this.components);
            this.ilToolBar = new System.Windows.Forms.ImageList(this.components);
            this.tabSendRecieve = new System.Windows.Forms.TabPage();
            this.dgvReceiveEmail = new System.Windows.Forms.DataGridView();
            this.dgvSentEmail = new System.Windows.Forms.DataGridView();
            this.lblRecieve = new System.Windows.Forms.Label();
            this.lblSent = new System.Windows.Forms.Label();
            this.tabWorkDesc = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblMinutesWorked = new System.Windows.Forms.Label();
            this.txtWorkAddDesc = new System.Windows.Forms.TextBox();
            this.txtWorkMins = new System.Windows.Forms.TextBox();
            this.txtWorkDesc = new System.Windows.Forms.TextBox();
            this.btnAddWork = new System.Windows.Forms.Button();
            this.tabLORDEVOProperties = new System.Windows.Forms.TabPage();
            this.webProperties = new System.Windows.Forms.WebBrowser();
            this.tabInspector = new System.Windows.Forms.TabControl();
            this.timStartUP = new System.Windows.Forms.Timer(this.components);
            this.menuemailview.SuspendLayout();
            this.tabSendRecieve.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiveEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSentEmail)).BeginInit();
            this.tabWorkDesc.SuspendLayout();
            this.tabLORDEVOProperties.SuspendLayout();
            this.tabInspector.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbLORDEVOTicket
            // 
            this.tbLORDEVOTicket.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tbLORDEVOTicket.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tbLORDEVOTicket.Location = new System.Drawing.Point(0, 0);
            this.tbLORDEVOTicket.MaximumSize = new System.Drawing.Size(0, 30);
            this.tbLORDEVOTicket.MinimumSize = new System.Drawing.Size(0, 30);
            this.tbLORDEVOTicket.Name = "tbLORDEVOTicket";
            this.tbLORDEVOTicket.Padding = new System.Windows.Forms.Padding(0);
            this.tbLORDEVOTicket.Size = new System.Drawing.Size(550, 30);
            this.tbLORDEVOTicket.TabIndex = 1;
            this.tbLORDEVOTicket.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tbLORDEVOTicket_ItemClicked);
            this.tbLORDEVOTicket.Resize += new System.EventHandler(this.tbLORDEVOTicket_Resize);
            // 
            // menuemailview
            // 
            this.menuemailview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuemailOpen,
            this.menuemailCopyemail,
            this.menuemailDelete});
            this.menuemailview.Name = "menuemailview";
            this.menuemailview.Size = new System.Drawing.Size(181, 70);
            // 
            // menuemailOpen
            // 
            this.menuemailOpen.Name = "menuemailOpen";
            this.menuemailOpen.Size = new System.Drawing.Size(180, 22);
            this.menuemailOpen.Text = "toolStripMenuItem1";
            this.menuemailOpen.Click += new System.EventHandler(this.menuemailOpen_Click);
            // 
            // menuemailCopyemail
            // 
            this.menuemailCopyemail.Name = "menuemailCopyemail";
            this.menuemailCopyemail.Size = new System.Drawing.Size(180, 22);
            this.menuemailCopyemail.Text = "toolStripMenuItem2";
            this.menuemailCopyemail.Click += new System.EventHandler(this.menuemailCopyemail_Click);
            // 
            // menuemailDelete
            // 
            this.menuemailDelete.Name = "menuemailDelete";
            this.menuemailDelete.Size = new System.Drawing.Size(180, 22);
            this.menuemailDelete.Text = "toolStripMenuItem3";
            this.menuemailDelete.Click += new System.EventHandler(this.menuemailDelete_Click);
            // 
            // imgEmails
            // 
            this.imgEmails.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgEmails.ImageStream")));
            this.imgEmails.TransparentColor = System.Drawing.Color.Transparent;
            this.imgEmails.Images.SetKeyName(0, "attachemt.gif");
            this.imgEmails.Images.SetKeyName(1, "atthead.ico");
            this.imgEmails.Images.SetKeyName(2, "doctype.ico");
            this.imgEmails.Images.SetKeyName(3, "Mail_Read.gif");
            this.imgEmails.Images.SetKeyName(4, "Mail_UnRead.gif");
            this.imgEmails.Images.SetKeyName(5, "blank.png");
            // 
            // ilToolBar
            // 
            this.ilToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilToolBar.ImageStream")));
            this.ilToolBar.TransparentColor = System.Drawing.Color.Transparent;
            this.ilToolBar.Images.SetKeyName(0, "save.ico");
            this.ilToolBar.Images.SetKeyName(1, "close.ico");
            this.ilToolBar.Images.SetKeyName(2, "task.ico");
            this.ilToolBar.Images.SetKeyName(3, "faq.ico");
            this.ilToolBar.Images.SetKeyName(4, "forwordnew.ico");
            this.ilToolBar.Images.SetKeyName(5, "addtokbase.ico");
            this.ilToolBar.Images.SetKeyName(6, "delete.ico");
            this.ilToolBar.Images.SetKeyName(7, "saveandclose.ico");
            this.ilToolBar.Images.SetKeyName(8, "printcopy.ico");
            // 
            // tabSendRecieve
            // 
            this.tabSendRecieve.Controls.Add(this.dgvReceiveEmail);
            this.tabSendRecieve.Controls.Add(this.dgvSentEmail);
            this.tabSendRecieve.Controls.Add(this.lblRecieve);
            this.tabSendRecieve.Controls.Add(this.lblSent);
            this.tabSendRecieve.Location = new System.Drawing.Point(4, 4);
            this.tabSendRecieve.Name = "tabSendRecieve";
            this.tabSendRecieve.Size = new System.Drawing.Size(542, 466);
            this.tabSendRecieve.TabIndex = 4;
            this.tabSendRecieve.Text = "LNGSENDRECEIVE";
            this.tabSendRecieve.UseVisualStyleBackColor = true;
            this.tabSendRecieve.Resize += new System.EventHandler(this.tabSendRecieve_Resize);
            // 
            // dgvReceiveEmail
            // 
            this.dgvReceiveEmail.AllowUserToAddRows = false;
            this.dgvReceiveEmail.AllowUserToDeleteRows = false;
            this.dgvReceiveEmail.AllowUserToResizeColumns = false;
            this.dgvReceiveEmail.AllowUserToResizeRows = false;
            this.dgvReceiveEmail.BackgroundColor = System.Drawing.Color.White;
            this.dgvReceiveEmail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvReceiveEmail.ContextMenuStrip = this.menuemailview;
            this.dgvReceiveEmail.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvReceiveEmail.Location = new System.Drawing.Point(8, 251);
            this.dgvReceiveEmail.MultiSelect = false;
            this.dgvReceiveEmail.Name = "dgvReceiveEmail";
            this.dgvReceiveEmail.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvReceiveEmail.RowHeadersVisible = false;
            this.dgvReceiveEmail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReceiveEmail.Size = new System.Drawing.Size(526, 213);
            this.dgvReceiveEmail.TabIndex = 6;
            this.dgvReceiveEmail.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvReceiveEmail_CellContentClick);
            this.dgvReceiveEmail.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvReceiveEmail_CellDoubleClick);
            this.dgvReceiveEmail.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvReceiveEmail_CellMouseDown);
            this.dgvReceiveEmail.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvReceiveEmail_CellPainting);
            this.dgvReceiveEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvReceiveEmail_MouseDown);
            // 
            // dgvSentEmail
            // 
            this.dgvSentEmail.AllowUserToAddRows = false;
            this.dgvSentEmail.AllowUserToDeleteRows = false;
            this.dgvSentEmail.AllowUserToResizeColumns = false;
            this.dgvSentEmail.AllowUserToResizeRows = false;
            this.dgvSentEmail.BackgroundColor = System.Drawing.Color.White;
            this.dgvSentEmail.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvSentEmail.Location = new System.Drawing.Point(8, 24);
            this.dgvSentEmail.MultiSelect = false;
            this.dgvSentEmail.Name = "dgvSentEmail";
            this.dgvSentEmail.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSentEmail.RowHeadersVisible = false;
            this.dgvSentEmail.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSentEmail.Size = new System.Drawing.Size(526, 208);
            this.dgvSentEmail.TabIndex = 5;
            this.dgvSentEmail.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSentEmail_CellDoubleClick);
            this.dgvSentEmail.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSentEmail_CellMouseDown);
            this.dgvSentEmail.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvSentEmail_CellPainting);
            this.dgvSentEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvSentEmail_MouseDown);
            // 
            // lblRecieve
            // 
            this.lblRecieve.AutoSize = true;
            this.lblRecieve.Location = new System.Drawing.Point(5, 235);
            this.lblRecieve.Name = "lblRecieve";
            this.lblRecieve.Size = new System.Drawing.Size(122, 13);
            this.lblRecieve.TabIndex = 1;
            this.lblRecieve.Text = "LNGRECEIVEDEMAILS";
            // 
            // lblSent
            // 
            this.lblSent.AutoSize = true;
            this.lblSent.Location = new System.Drawing.Point(5, 8);
            this.lblSent.Name = "lblSent";
            this.lblSent.Size = new System.Drawing.Size(97, 13);
            this.lblSent.TabIndex = 0;
            this.lblSent.Text = "LNGSENTEMAILS";
            // 
            // tabWorkDesc
            // 
            this.tabWorkDesc.AutoScroll = true;
            this.tabWorkDesc.Controls.Add(this.label2);
            this.tabWorkDesc.Controls.Add(this.lblDescription);
            this.tabWorkDesc.Controls.Add(this.lblMinutesWorked);
            this.tabWorkDesc.Controls.Add(this.txtWorkAddDesc);
            this.tabWorkDesc.Controls.Add(this.txtWorkMins);
            this.tabWorkDesc.Controls.Add(this.txtWorkDesc);
            this.tabWorkDesc.Controls.Add(this.btnAddWork);
            this.tabWorkDesc.Location = new System.Drawing.Point(4, 4);
            this.tabWorkDesc.Name = "tabWorkDesc";
            this.tabWorkDesc.Padding = new System.Windows.Forms.Padding(3);
            this.tabWorkDesc.Size = new System.Drawing.Size(542, 466);
            this.tabWorkDesc.TabIndex = 1;
            this.tabWorkDesc.Text = "LNGWORKDONE";
            this.tabWorkDesc.UseVisualStyleBackColor = true;
            this.tabWorkDesc.Resize += new System.EventHandler(this.tabWorkDesc_Resize);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(0, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(12, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "*";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(110, 6);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(102, 13);
            this.lblDescription.TabIndex = 5;
            this.lblDescription.Text = "LNGDESCRIPTION";
            // 
            // lblMinutesWorked
            // 
            this.lblMinutesWorked.AutoSize = true;
            this.lblMinutesWorked.Location = new System.Drawing.Point(10, 6);
            this.lblMinutesWorked.Name = "lblMinutesWorked";
            this.lblMinutesWorked.Size = new System.Drawing.Size(78, 13);
            this.lblMinutesWorked.TabIndex = 4;
            this.lblMinutesWorked.Text = "LNGMINUTES";
            // 
            // txtWorkAddDesc
            // 
            this.txtWorkAddDesc.Location = new System.Drawing.Point(113, 25);
            this.txtWorkAddDesc.MaxLength = 250;
            this.txtWorkAddDesc.Name = "txtWorkAddDesc";
            this.txtWorkAddDesc.Size = new System.Drawing.Size(213, 20);
            this.txtWorkAddDesc.TabIndex = 1;
            this.txtWorkAddDesc.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWorkAddDesc_KeyPress);
            // 
            // txtWorkMins
            // 
            this.txtWorkMins.Location = new System.Drawing.Point(13, 25);
            this.txtWorkMins.MaxLength = 5;
            this.txtWorkMins.Name = "txtWorkMins";
            this.txtWorkMins.Size = new System.Drawing.Size(76, 20);
            this.txtWorkMins.TabIndex = 0;
            this.txtWorkMins.TextChanged += new System.EventHandler(this.txtWorkMins_TextChanged);
            this.txtWorkMins.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWorkMins_KeyPress);
            // 
            // txtWorkDesc
            // 
            this.txtWorkDesc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtWorkDesc.Location = new System.Drawing.Point(3, 68);
            this.txtWorkDesc.Multiline = true;
            this.txtWorkDesc.Name = "txtWorkDesc";
            this.txtWorkDesc.ReadOnly = true;
            this.txtWorkDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtWorkDesc.Size = new System.Drawing.Size(536, 395);
            this.txtWorkDesc.TabIndex = 3;
            // 
            // btnAddWork
            // 
            this.btnAddWork.Location = new System.Drawing.Point(333, 22);
            this.btnAddWork.Name = "btnAddWork";
            this.btnAddWork.Size = new System.Drawing.Size(54, 23);
            this.btnAddWork.TabIndex = 2;
            this.btnAddWork.Text = "LNGADD";
            this.btnAddWork.UseVisualStyleBackColor = true;
            this.btnAddWork.Click += new System.EventHandler(this.btnAddWork_Click);
            // 
            // tabLORDEVOProperties
            // 
            this.tabLORDEVOProperties.Controls.Add(this.webProperties);
            this.tabLORDEVOProperties.Location = new System.Drawing.Point(4, 4);
            this.tabLORDEVOProperties.Name = "tabLORDEVOProperties";
            this.tabLORDEVOProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tabLORDEVOProperties.Size = new System.Drawing.Size(542, 466);
            this.tabLORDEVOProperties.TabIndex = 0;
            this.tabLORDEVOProperties.Text = "LNGFHDPROPERTIES";
            this.tabLORDEVOProperties.UseVisualStyleBackColor = true;
            // 
            // webProperties
            // 
            this.webProperties.AllowNavigation = false;
            this.webProperties.AllowWebBrowserDrop = false;
            this.webProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webProperties.IsWebBrowserContextMenuEnabled = false;
            this.webProperties.Location = new System.Drawing.Point(3, 3);
            this.webProperties.MinimumSize = new System.Drawing.Size(20, 20);
            this.webProperties.Name = "webProperties";
            this.webProperties.Size = new System.Drawing.Size(536, 460);
            this.webProperties.TabIndex = 0;
            this.webProperties.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webProperties_DocumentCompleted);
            // 
            // tabInspector
            // 
            this.tabInspector.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabInspector.Controls.Add(this.tabLORDEVOProperties);
            this.tabInspector.Controls.Add(this.tabWorkDesc);
            this.tabInspector.Controls.Add(this.tabSendRecieve);
            this.tabInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabInspector.Location = new System.Drawing.Point(0, 30);
            this.tabInspector.Name = "tabInspector";
            this.tabInspector.SelectedIndex = 0;
            this.tabInspector.Size = new System.Drawing.Size(550, 492);
            this.tabInspector.TabIndex = 2;
            this.tabInspector.SelectedIndexChanged += new System.EventHandler(this.tabInspector_SelectedIndexChanged);
            // 
            // timStartUP
            // 
            this.timStartUP.Interval = 200;
            this.timStartUP.Tick += new System.EventHandler(this.timStartUP_Tick);
            // 
            // frmFHDHTML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(550, 522);
            this.ControlBox = false;
            this.Controls.Add(this.tabInspector);
            this.Controls.Add(this.tbLORDEVOTicket);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFHDHTML";
            this.ShowIcon = false;
            this.Text = "frmLORDEVOProperties";
            this.Load += new System.EventHandler(this.frmLORDEVOProperties_Load);
            this.Resize += new System.EventHandler(this.frmFHDHTML_Resize);
            this.menuemailview.ResumeLayout(false);
            this.tabSendRecieve.ResumeLayout(false);
            this.tabSendRecieve.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiveEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSentEmail)).EndInit();
            this.tabWorkDesc.ResumeLayout(false);
            this.tabWorkDesc.PerformLayout();
            this.tabLORDEVOProperties.ResumeLayout(false);
            this.tabInspector.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
