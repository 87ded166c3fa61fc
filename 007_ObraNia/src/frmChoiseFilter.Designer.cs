namespace ObraNia
{
    partial class frmChoiseFilter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChoiseFilter));
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.lblCallerName = new System.Windows.Forms.Label();
            this.txtCallerName = new System.Windows.Forms.TextBox();
            this.lblCallerEmail = new System.Windows.Forms.Label();
            this.txtCallerEmail = new System.Windows.Forms.TextBox();
            this.lblCallerCategory = new System.Windows.Forms.Label();
            this.cmbCallerCategory = new System.Windows.Forms.ComboBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblSearchEverywhere = new System.Windows.Forms.Label();
            this.txtSearchEverywhere = new System.Windows.Forms.TextBox();
            this.lblProblemType = new System.Windows.Forms.Label();
            this.cmbProblemType = new System.Windows.Forms.ComboBox();
            this.lblProblemCategory = new System.Windows.Forms.Label();
            this.txtProblemCategory = new System.Windows.Forms.TextBox();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.cmbResponsible = new System.Windows.Forms.ComboBox();
            this.lblResponsibleEmail = new System.Windows.Forms.Label();
            this.txtResponsibleEmail = new System.Windows.Forms.TextBox();
            this.chkFindOpened = new System.Windows.Forms.CheckBox();
            this.chkFindClosed = new System.Windows.Forms.CheckBox();
            this.chkCreatedByDate = new System.Windows.Forms.CheckBox();
            this.lblCreatedFrom = new System.Windows.Forms.Label();
            this.lblCreatedTo = new System.Windows.Forms.Label();
            this.dtpCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.chkClosedByDate = new System.Windows.Forms.CheckBox();
            this.lblClosedFrom = new System.Windows.Forms.Label();
            this.lblClosedTo = new System.Windows.Forms.Label();
            this.dtpClosedFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpClosedTo = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSubject
            // 
            this.lblSubject.BackColor = System.Drawing.Color.Transparent;
            this.lblSubject.Location = new System.Drawing.Point(12, 12);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(250, 13);
            this.lblSubject.TabIndex = 0;
            this.lblSubject.Text = "LNGSUBJECT";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(12, 28);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(250, 20);
            this.txtSubject.TabIndex = 1;
            // 
            // lblCallerName
            // 
            this.lblCallerName.BackColor = System.Drawing.Color.Transparent;
            this.lblCallerName.Location = new System.Drawing.Point(12, 54);
            this.lblCallerName.Name = "lblCallerName";
            this.lblCallerName.Size = new System.Drawing.Size(250, 13);
            this.lblCallerName.TabIndex = 2;
            this.lblCallerName.Text = "LNGCALLERNAME";
            // 
            // txtCallerName
            // 
            this.txtCallerName.Location = new System.Drawing.Point(12, 70);
            this.txtCallerName.Name = "txtCallerName";
            this.txtCallerName.Size = new System.Drawing.Size(250, 20);
            this.txtCallerName.TabIndex = 3;
            // 
            // lblCallerEmail
            // 
            this.lblCallerEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblCallerEmail.Location = new System.Drawing.Point(12, 96);
            this.lblCallerEmail.Name = "lblCallerEmail";
            this.lblCallerEmail.Size = new System.Drawing.Size(250, 13);
            this.lblCallerEmail.TabIndex = 4;
            this.lblCallerEmail.Text = "LNGCALLEREMAIL";
            // 
            // txtCallerEmail
            // 
            this.txtCallerEmail.Location = new System.Drawing.Point(12, 112);
            this.txtCallerEmail.Name = "txtCallerEmail";
            this.txtCallerEmail.Size = new System.Drawing.Size(250, 20);
            this.txtCallerEmail.TabIndex = 5;
            // 
            // lblCallerCategory
            // 
            this.lblCallerCategory.BackColor = System.Drawing.Color.Transparent;
            this.lblCallerCategory.Location = new System.Drawing.Point(12, 138);
            this.lblCallerCategory.Name = "lblCallerCategory";
            this.lblCallerCategory.Size = new System.Drawing.Size(250, 13);
            this.lblCallerCategory.TabIndex = 6;
            this.lblCallerCategory.Text = "LNGCALLERCATEGORY";
            // 
            // cmbCallerCategory
            // 
            this.cmbCallerCategory.FormattingEnabled = true;
            this.cmbCallerCategory.Location = new System.Drawing.Point(12, 154);
            this.cmbCallerCategory.Name = "cmbCallerCategory";
            this.cmbCallerCategory.Size = new System.Drawing.Size(250, 21);
            this.cmbCallerCategory.TabIndex = 7;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(12, 180);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(250, 13);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "LNGDESCRIPTION";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(12, 196);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(250, 20);
            this.txtDescription.TabIndex = 9;
            // 
            // lblSearchEverywhere
            // 
            this.lblSearchEverywhere.BackColor = System.Drawing.Color.Transparent;
            this.lblSearchEverywhere.Location = new System.Drawing.Point(12, 222);
            this.lblSearchEverywhere.Name = "lblSearchEverywhere";
            this.lblSearchEverywhere.Size = new System.Drawing.Size(250, 13);
            this.lblSearchEverywhere.TabIndex = 10;
            this.lblSearchEverywhere.Text = "LNGSEARCHEVERYWHERE";
            // 
            // txtSearchEverywhere
            // 
            this.txtSearchEverywhere.Location = new System.Drawing.Point(12, 238);
            this.txtSearchEverywhere.Name = "txtSearchEverywhere";
            this.txtSearchEverywhere.Size = new System.Drawing.Size(250, 20);
            this.txtSearchEverywhere.TabIndex = 11;
            // 
            // lblProblemType
            // 
            this.lblProblemType.BackColor = System.Drawing.Color.Transparent;
            this.lblProblemType.Location = new System.Drawing.Point(280, 12);
            this.lblProblemType.Name = "lblProblemType";
            this.lblProblemType.Size = new System.Drawing.Size(250, 13);
            this.lblProblemType.TabIndex = 12;
            this.lblProblemType.Text = "LNGPROBLEMTYPE";
            // 
            // cmbProblemType
            // 
            this.cmbProblemType.FormattingEnabled = true;
            this.cmbProblemType.Location = new System.Drawing.Point(280, 28);
            this.cmbProblemType.Name = "cmbProblemType";
            this.cmbProblemType.Size = new System.Drawing.Size(250, 21);
            this.cmbProblemType.TabIndex = 13;
            // 
            // lblProblemCategory
            // 
            this.lblProblemCategory.BackColor = System.Drawing.Color.Transparent;
            this.lblProblemCategory.Location = new System.Drawing.Point(280, 54);
            this.lblProblemCategory.Name = "lblProblemCategory";
            this.lblProblemCategory.Size = new System.Drawing.Size(250, 13);
            this.lblProblemCategory.TabIndex = 14;
            this.lblProblemCategory.Text = "LNGPROBLEMCATEGORY";
            // 
            // txtProblemCategory
            // 
            this.txtProblemCategory.Location = new System.Drawing.Point(280, 70);
            this.txtProblemCategory.Name = "txtProblemCategory";
            this.txtProblemCategory.Size = new System.Drawing.Size(250, 20);
            this.txtProblemCategory.TabIndex = 15;
            // 
            // lblResponsible
            // 
            this.lblResponsible.BackColor = System.Drawing.Color.Transparent;
            this.lblResponsible.Location = new System.Drawing.Point(280, 96);
            this.lblResponsible.Name = "lblResponsible";
            this.lblResponsible.Size = new System.Drawing.Size(250, 13);
            this.lblResponsible.TabIndex = 16;
            this.lblResponsible.Text = "LNGRESPONSIBLENAME";
            // 
            // cmbResponsible
            // 
            this.cmbResponsible.FormattingEnabled = true;
            this.cmbResponsible.Location = new System.Drawing.Point(280, 112);
            this.cmbResponsible.Name = "cmbResponsible";
            this.cmbResponsible.Size = new System.Drawing.Size(250, 21);
            this.cmbResponsible.TabIndex = 17;
            // 
            // lblResponsibleEmail
            // 
            this.lblResponsibleEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblResponsibleEmail.Location = new System.Drawing.Point(280, 138);
            this.lblResponsibleEmail.Name = "lblResponsibleEmail";
            this.lblResponsibleEmail.Size = new System.Drawing.Size(250, 13);
            this.lblResponsibleEmail.TabIndex = 18;
            this.lblResponsibleEmail.Text = "LNGRESPONSIBLEEMAIL";
            // 
            // txtResponsibleEmail
            // 
            this.txtResponsibleEmail.Location = new System.Drawing.Point(280, 154);
            this.txtResponsibleEmail.Name = "txtResponsibleEmail";
            this.txtResponsibleEmail.Size = new System.Drawing.Size(250, 20);
            this.txtResponsibleEmail.TabIndex = 19;
            // 
            // chkFindOpened
            // 
            this.chkFindOpened.BackColor = System.Drawing.Color.Transparent;
            this.chkFindOpened.Location = new System.Drawing.Point(280, 184);
            this.chkFindOpened.Name = "chkFindOpened";
            this.chkFindOpened.Size = new System.Drawing.Size(120, 17);
            this.chkFindOpened.TabIndex = 20;
            this.chkFindOpened.Text = "LNGFINDOPENED";
            this.chkFindOpened.Checked = true;
            this.chkFindOpened.CheckState = System.Windows.Forms.CheckState.Checked;
            // 
            // chkFindClosed
            // 
            this.chkFindClosed.BackColor = System.Drawing.Color.Transparent;
            this.chkFindClosed.Location = new System.Drawing.Point(406, 184);
            this.chkFindClosed.Name = "chkFindClosed";
            this.chkFindClosed.Size = new System.Drawing.Size(124, 17);
            this.chkFindClosed.TabIndex = 21;
            this.chkFindClosed.Text = "LNGFINDCLOSED";
            this.chkFindClosed.Checked = true;
            this.chkFindClosed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFindClosed.CheckedChanged += new System.EventHandler(this.chkFindClosed_CheckedChanged);
            // 
            // chkCreatedByDate
            // 
            this.chkCreatedByDate.BackColor = System.Drawing.Color.Transparent;
            this.chkCreatedByDate.Location = new System.Drawing.Point(12, 272);
            this.chkCreatedByDate.Name = "chkCreatedByDate";
            this.chkCreatedByDate.Size = new System.Drawing.Size(250, 17);
            this.chkCreatedByDate.TabIndex = 22;
            this.chkCreatedByDate.Text = "LNGFINDCREATEDBYDATE";
            this.chkCreatedByDate.CheckedChanged += new System.EventHandler(this.chkCreatedByDate_CheckedChanged);
            // 
            // lblCreatedFrom
            // 
            this.lblCreatedFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblCreatedFrom.Location = new System.Drawing.Point(12, 294);
            this.lblCreatedFrom.Name = "lblCreatedFrom";
            this.lblCreatedFrom.Size = new System.Drawing.Size(120, 13);
            this.lblCreatedFrom.TabIndex = 23;
            this.lblCreatedFrom.Text = "LNGDATEFROM";
            // 
            // lblCreatedTo
            // 
            this.lblCreatedTo.BackColor = System.Drawing.Color.Transparent;
            this.lblCreatedTo.Location = new System.Drawing.Point(142, 294);
            this.lblCreatedTo.Name = "lblCreatedTo";
            this.lblCreatedTo.Size = new System.Drawing.Size(120, 13);
            this.lblCreatedTo.TabIndex = 24;
            this.lblCreatedTo.Text = "LNGDATETO";
            // 
            // dtpCreatedFrom
            // 
            this.dtpCreatedFrom.Location = new System.Drawing.Point(12, 310);
            this.dtpCreatedFrom.Name = "dtpCreatedFrom";
            this.dtpCreatedFrom.Size = new System.Drawing.Size(120, 20);
            this.dtpCreatedFrom.TabIndex = 25;
            this.dtpCreatedFrom.Enabled = false;
            this.dtpCreatedFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // dtpCreatedTo
            // 
            this.dtpCreatedTo.Location = new System.Drawing.Point(142, 310);
            this.dtpCreatedTo.Name = "dtpCreatedTo";
            this.dtpCreatedTo.Size = new System.Drawing.Size(120, 20);
            this.dtpCreatedTo.TabIndex = 26;
            this.dtpCreatedTo.Enabled = false;
            this.dtpCreatedTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // chkClosedByDate
            // 
            this.chkClosedByDate.BackColor = System.Drawing.Color.Transparent;
            this.chkClosedByDate.Location = new System.Drawing.Point(280, 272);
            this.chkClosedByDate.Name = "chkClosedByDate";
            this.chkClosedByDate.Size = new System.Drawing.Size(250, 17);
            this.chkClosedByDate.TabIndex = 27;
            this.chkClosedByDate.Text = "LNGFINDCLOSEDBYDATE";
            this.chkClosedByDate.CheckedChanged += new System.EventHandler(this.chkClosedByDate_CheckedChanged);
            // 
            // lblClosedFrom
            // 
            this.lblClosedFrom.BackColor = System.Drawing.Color.Transparent;
            this.lblClosedFrom.Location = new System.Drawing.Point(280, 294);
            this.lblClosedFrom.Name = "lblClosedFrom";
            this.lblClosedFrom.Size = new System.Drawing.Size(120, 13);
            this.lblClosedFrom.TabIndex = 28;
            this.lblClosedFrom.Text = "LNGDATEFROM";
            // 
            // lblClosedTo
            // 
            this.lblClosedTo.BackColor = System.Drawing.Color.Transparent;
            this.lblClosedTo.Location = new System.Drawing.Point(410, 294);
            this.lblClosedTo.Name = "lblClosedTo";
            this.lblClosedTo.Size = new System.Drawing.Size(120, 13);
            this.lblClosedTo.TabIndex = 29;
            this.lblClosedTo.Text = "LNGDATETO";
            // 
            // dtpClosedFrom
            // 
            this.dtpClosedFrom.Location = new System.Drawing.Point(280, 310);
            this.dtpClosedFrom.Name = "dtpClosedFrom";
            this.dtpClosedFrom.Size = new System.Drawing.Size(120, 20);
            this.dtpClosedFrom.TabIndex = 30;
            this.dtpClosedFrom.Enabled = false;
            this.dtpClosedFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // dtpClosedTo
            // 
            this.dtpClosedTo.Location = new System.Drawing.Point(410, 310);
            this.dtpClosedTo.Name = "dtpClosedTo";
            this.dtpClosedTo.Size = new System.Drawing.Size(120, 20);
            this.dtpClosedTo.TabIndex = 31;
            this.dtpClosedTo.Enabled = false;
            this.dtpClosedTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(324, 350);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 32;
            this.btnOK.Text = "LNGOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(430, 350);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 33;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmChoiseFilter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraNia.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(544, 387);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dtpClosedTo);
            this.Controls.Add(this.dtpClosedFrom);
            this.Controls.Add(this.lblClosedTo);
            this.Controls.Add(this.lblClosedFrom);
            this.Controls.Add(this.chkClosedByDate);
            this.Controls.Add(this.dtpCreatedTo);
            this.Controls.Add(this.dtpCreatedFrom);
            this.Controls.Add(this.lblCreatedTo);
            this.Controls.Add(this.lblCreatedFrom);
            this.Controls.Add(this.chkCreatedByDate);
            this.Controls.Add(this.chkFindClosed);
            this.Controls.Add(this.chkFindOpened);
            this.Controls.Add(this.txtResponsibleEmail);
            this.Controls.Add(this.lblResponsibleEmail);
            this.Controls.Add(this.cmbResponsible);
            this.Controls.Add(this.lblResponsible);
            this.Controls.Add(this.txtProblemCategory);
            this.Controls.Add(this.lblProblemCategory);
            this.Controls.Add(this.cmbProblemType);
            this.Controls.Add(this.lblProblemType);
            this.Controls.Add(this.txtSearchEverywhere);
            this.Controls.Add(this.lblSearchEverywhere);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.cmbCallerCategory);
            this.Controls.Add(this.lblCallerCategory);
            this.Controls.Add(this.txtCallerEmail);
            this.Controls.Add(this.lblCallerEmail);
            this.Controls.Add(this.txtCallerName);
            this.Controls.Add(this.lblCallerName);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.lblSubject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChoiseFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGCHOOSEFILTER";
            this.Load += new System.EventHandler(this.frmChoiseFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSubject;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label lblCallerName;
        private System.Windows.Forms.TextBox txtCallerName;
        private System.Windows.Forms.Label lblCallerEmail;
        private System.Windows.Forms.TextBox txtCallerEmail;
        private System.Windows.Forms.Label lblCallerCategory;
        private System.Windows.Forms.ComboBox cmbCallerCategory;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblSearchEverywhere;
        private System.Windows.Forms.TextBox txtSearchEverywhere;
        private System.Windows.Forms.Label lblProblemType;
        private System.Windows.Forms.ComboBox cmbProblemType;
        private System.Windows.Forms.Label lblProblemCategory;
        private System.Windows.Forms.TextBox txtProblemCategory;
        private System.Windows.Forms.Label lblResponsible;
        private System.Windows.Forms.ComboBox cmbResponsible;
        private System.Windows.Forms.Label lblResponsibleEmail;
        private System.Windows.Forms.TextBox txtResponsibleEmail;
        private System.Windows.Forms.CheckBox chkFindOpened;
        private System.Windows.Forms.CheckBox chkFindClosed;
        private System.Windows.Forms.CheckBox chkCreatedByDate;
        private System.Windows.Forms.Label lblCreatedFrom;
        private System.Windows.Forms.Label lblCreatedTo;
        private System.Windows.Forms.DateTimePicker dtpCreatedFrom;
        private System.Windows.Forms.DateTimePicker dtpCreatedTo;
        private System.Windows.Forms.CheckBox chkClosedByDate;
        private System.Windows.Forms.Label lblClosedFrom;
        private System.Windows.Forms.Label lblClosedTo;
        private System.Windows.Forms.DateTimePicker dtpClosedFrom;
        private System.Windows.Forms.DateTimePicker dtpClosedTo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
