namespace ObraNia
{
    partial class frmSearchClosed
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSearchClosed));
            this.btnAdvancedSearch = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnReOpen = new System.Windows.Forms.Button();
            this.cmbProblemType = new System.Windows.Forms.ComboBox();
            this.txtSearchString = new System.Windows.Forms.TextBox();
            this.cmbResponsible = new System.Windows.Forms.ComboBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.lblFreeText = new System.Windows.Forms.Label();
            this.lblProblemType = new System.Windows.Forms.Label();
            this.txtClosedTicket = new System.Windows.Forms.TextBox();
            this.lblTICKETID = new System.Windows.Forms.Label();
            this.txtTicketId = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.bgSearch = new System.ComponentModel.BackgroundWorker();
            this.CBIncludeBody = new System.Windows.Forms.CheckBox();
            this.btnPre = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.txtPageSize = new System.Windows.Forms.TextBox();
            this.PagingPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.PagingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdvancedSearch
            // 
            this.btnAdvancedSearch.Location = new System.Drawing.Point(718, 20);
            this.btnAdvancedSearch.Name = "btnAdvancedSearch";
            this.btnAdvancedSearch.Size = new System.Drawing.Size(110, 25);
            this.btnAdvancedSearch.TabIndex = 7;
            this.btnAdvancedSearch.Text = "LNGADVANCED ";
            this.btnAdvancedSearch.UseVisualStyleBackColor = true;
            this.btnAdvancedSearch.Click += new System.EventHandler(this.btnAdvancedSearch_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.AutoSize = true;
            this.btnSearch.Location = new System.Drawing.Point(602, 20);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(110, 25);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "LNGSEARCH";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnReOpen
            // 
            this.btnReOpen.Location = new System.Drawing.Point(718, 527);
            this.btnReOpen.Name = "btnReOpen";
            this.btnReOpen.Size = new System.Drawing.Size(110, 25);
            this.btnReOpen.TabIndex = 10;
            this.btnReOpen.Text = "LNGREOPEN";
            this.btnReOpen.UseVisualStyleBackColor = true;
            this.btnReOpen.Click += new System.EventHandler(this.btnReOpen_Click);
            // 
            // cmbProblemType
            // 
            this.cmbProblemType.FormattingEnabled = true;
            this.cmbProblemType.Location = new System.Drawing.Point(12, 25);
            this.cmbProblemType.Name = "cmbProblemType";
            this.cmbProblemType.Size = new System.Drawing.Size(129, 21);
            this.cmbProblemType.TabIndex = 1;
            // 
            // txtSearchString
            // 
            this.txtSearchString.Location = new System.Drawing.Point(298, 25);
            this.txtSearchString.Name = "txtSearchString";
            this.txtSearchString.Size = new System.Drawing.Size(130, 20);
            this.txtSearchString.TabIndex = 3;
            // 
            // cmbResponsible
            // 
            this.cmbResponsible.FormattingEnabled = true;
            this.cmbResponsible.Location = new System.Drawing.Point(155, 25);
            this.cmbResponsible.Name = "cmbResponsible";
            this.cmbResponsible.Size = new System.Drawing.Size(129, 21);
            this.cmbResponsible.TabIndex = 2;
            // 
            // lblResponsible
            // 
            this.lblResponsible.AutoSize = true;
            this.lblResponsible.BackColor = System.Drawing.Color.Transparent;
            this.lblResponsible.Location = new System.Drawing.Point(152, 10);
            this.lblResponsible.Name = "lblResponsible";
            this.lblResponsible.Size = new System.Drawing.Size(84, 13);
            this.lblResponsible.TabIndex = 7;
            this.lblResponsible.Text = "LNGASSIGNTO";
            // 
            // lblFreeText
            // 
            this.lblFreeText.AutoSize = true;
            this.lblFreeText.BackColor = System.Drawing.Color.Transparent;
            this.lblFreeText.Location = new System.Drawing.Point(295, 10);
            this.lblFreeText.Name = "lblFreeText";
            this.lblFreeText.Size = new System.Drawing.Size(85, 13);
            this.lblFreeText.TabIndex = 8;
            this.lblFreeText.Text = "LNGFREETEXT";
            // 
            // lblProblemType
            // 
            this.lblProblemType.AutoSize = true;
            this.lblProblemType.BackColor = System.Drawing.Color.Transparent;
            this.lblProblemType.Location = new System.Drawing.Point(10, 10);
            this.lblProblemType.Name = "lblProblemType";
            this.lblProblemType.Size = new System.Drawing.Size(109, 13);
            this.lblProblemType.TabIndex = 9;
            this.lblProblemType.Text = "LNGPROBLEMTYPE";
            // 
            // txtClosedTicket
            // 
            this.txtClosedTicket.BackColor = System.Drawing.Color.White;
            this.txtClosedTicket.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtClosedTicket.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtClosedTicket.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtClosedTicket.Location = new System.Drawing.Point(0, 0);
            this.txtClosedTicket.Multiline = true;
            this.txtClosedTicket.Name = "txtClosedTicket";
            this.txtClosedTicket.ReadOnly = true;
            this.txtClosedTicket.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtClosedTicket.Size = new System.Drawing.Size(816, 234);
            this.txtClosedTicket.TabIndex = 8;
            this.txtClosedTicket.WordWrap = false;
            // 
            // lblTICKETID
            // 
            this.lblTICKETID.AutoSize = true;
            this.lblTICKETID.BackColor = System.Drawing.Color.Transparent;
            this.lblTICKETID.Location = new System.Drawing.Point(437, 10);
            this.lblTICKETID.Name = "lblTICKETID";
            this.lblTICKETID.Size = new System.Drawing.Size(78, 13);
            this.lblTICKETID.TabIndex = 13;
            this.lblTICKETID.Text = "LNGTICKETID";
            // 
            // txtTicketId
            // 
            this.txtTicketId.Location = new System.Drawing.Point(440, 25);
            this.txtTicketId.Name = "txtTicketId";
            this.txtTicketId.Size = new System.Drawing.Size(98, 20);
            this.txtTicketId.TabIndex = 4;
            this.txtTicketId.TextChanged += new System.EventHandler(this.txtTicketId_TextChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(12, 94);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtClosedTicket);
            this.splitContainer1.Size = new System.Drawing.Size(816, 403);
            this.splitContainer1.SplitterDistance = 165;
            this.splitContainer1.TabIndex = 14;
            // 
            // CBIncludeBody
            // 
            this.CBIncludeBody.AutoSize = true;
            this.CBIncludeBody.BackColor = System.Drawing.Color.Transparent;
            this.CBIncludeBody.Location = new System.Drawing.Point(544, 24);
            this.CBIncludeBody.Name = "CBIncludeBody";
            this.CBIncludeBody.Size = new System.Drawing.Size(125, 17);
            this.CBIncludeBody.TabIndex = 5;
            this.CBIncludeBody.Text = "LNGINCLUDEBODY";
            this.CBIncludeBody.UseVisualStyleBackColor = false;
            // 
            // btnPre
            // 
            this.btnPre.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPre.Location= new System.Drawing.Point(3, 7);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(30, 24);
            this.btnPre.TabIndex = 16;
            this.btnPre.UseVisualStyleBackColor = true;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNext.Location= new System.Drawing.Point(71, 7);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(30, 24);
            this.btnNext.TabIndex = 17;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // txtPageSize
            // 
            this.txtPageSize.Location = new System.Drawing.Point(38, 9);
            this.txtPageSize.MaxLength = 3;
            this.txtPageSize.Name = "txtPageSize";
            this.txtPageSize.Size = new System.Drawing.Size(28, 20);
            this.txtPageSize.TabIndex = 18;
            this.txtPageSize.Text = "50";
            this.txtPageSize.TextChanged += new System.EventHandler(this.txtPageSize_TextChanged);
            this.txtPageSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPageSize_KeyPress);
            this.txtPageSize.Leave += new System.EventHandler(this.txtPageSize_Leave);
            // 
            // PagingPanel
            // 
            this.PagingPanel.BackColor = System.Drawing.Color.Transparent;
            this.PagingPanel.Controls.Add(this.btnNext);
            this.PagingPanel.Controls.Add(this.txtPageSize);
            this.PagingPanel.Controls.Add(this.btnPre);
            this.PagingPanel.Location = new System.Drawing.Point(10, 53);
            this.PagingPanel.Name = "PagingPanel";
            this.PagingPanel.Size = new System.Drawing.Size(109, 34);
            this.PagingPanel.TabIndex = 19;
            this.PagingPanel.Visible = false;
            // 
            // frmSearchClosed
            // 
            this.AcceptButton = this.btnSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraNia.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(840, 561);
            this.Controls.Add(this.PagingPanel);
            this.Controls.Add(this.CBIncludeBody);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.lblTICKETID);
            this.Controls.Add(this.txtTicketId);
            this.Controls.Add(this.lblProblemType);
            this.Controls.Add(this.lblFreeText);
            this.Controls.Add(this.lblResponsible);
            this.Controls.Add(this.cmbResponsible);
            this.Controls.Add(this.txtSearchString);
            this.Controls.Add(this.cmbProblemType);
            this.Controls.Add(this.btnReOpen);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnAdvancedSearch);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmSearchClosed";
            this.Text = "LNGSEARCHCLOSEDTICKETS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearchClosed_FormClosing);
            this.Load += new System.EventHandler(this.frmSearchClosed_Load);
            this.Resize += new System.EventHandler(this.frmSearchClosed_Resize);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.PagingPanel.ResumeLayout(false);
            this.PagingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion




        private System.Windows.Forms.Button btnAdvancedSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnReOpen;
        private System.Windows.Forms.ComboBox cmbProblemType;
        private System.Windows.Forms.TextBox txtSearchString;
        private System.Windows.Forms.ComboBox cmbResponsible;
        private System.Windows.Forms.Label lblResponsible;
        private System.Windows.Forms.Label lblFreeText;
        private System.Windows.Forms.Label lblProblemType;
        private System.Windows.Forms.TextBox txtClosedTicket;
        private System.Windows.Forms.Label lblTICKETID;
        private System.Windows.Forms.TextBox txtTicketId;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.ComponentModel.BackgroundWorker bgSearch;
        private System.Windows.Forms.CheckBox CBIncludeBody;
        private System.Windows.Forms.Button btnPre;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TextBox txtPageSize;
        private System.Windows.Forms.Panel PagingPanel;
    }
}
