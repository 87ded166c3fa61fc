namespace LORDEVOSettings
{
    public partial class frmSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblWebLink = new System.Windows.Forms.LinkLabel();
            this.tbsSettings = new System.Windows.Forms.TabControl();
            this.tabIncident = new System.Windows.Forms.TabPage();
            this.pnlProblem = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.tabResponsibles = new System.Windows.Forms.TabPage();
            this.pnAssignTo = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.tabCallerCategory = new System.Windows.Forms.TabPage();
            this.pnlCallerCategory = new System.Windows.Forms.Panel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tabCaller = new System.Windows.Forms.TabPage();
            this.pnlCaller = new System.Windows.Forms.Panel();
            this.tabEmailFolder = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lstMailFolders = new System.Windows.Forms.ListBox();
            this.chkNoLive = new System.Windows.Forms.CheckBox();
            this.btnRemoveEmail = new System.Windows.Forms.Button();
            this.btnAddEmail = new System.Windows.Forms.Button();
            this.tabTemplates = new System.Windows.Forms.TabPage();
            this.HTMLTamplateEditor = new WYSIWYGEditor.WYSIWYGEditor();
            this.lstTamplate = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblSubject = new System.Windows.Forms.Label();
            this.txtSubjectAndID = new System.Windows.Forms.TextBox();
            this.txtFileds = new System.Windows.Forms.RichTextBox();
            this.tabFAQ = new System.Windows.Forms.TabPage();
            this.lstFAQ = new System.Windows.Forms.ListView();
            this.HTMLFaqEditor = new WYSIWYGEditor.WYSIWYGEditor();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnNewFAQ = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.txtFAQSubject = new System.Windows.Forms.TextBox();
            this.txtFAQTitle = new System.Windows.Forms.TextBox();
            this.lblFAQSubject = new System.Windows.Forms.Label();
            this.lblFAQBody = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblFAQ = new System.Windows.Forms.Label();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.tabTicketFromSettings = new System.Windows.Forms.TabPage();
            this.gbnonexistentValues = new System.Windows.Forms.GroupBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.rbOpenTicketAsk = new System.Windows.Forms.RadioButton();
            this.rbOpenTicketYes = new System.Windows.Forms.RadioButton();
            this.rbOpenTicketNo = new System.Windows.Forms.RadioButton();
            this.lblOpenTicket = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbCallerCategoryAsk = new System.Windows.Forms.RadioButton();
            this.rbCallerCategoryYes = new System.Windows.Forms.RadioButton();
            this.rbCallerCategoryNo = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbStatusAsk = new System.Windows.Forms.RadioButton();
            this.rbStatusYes = new System.Windows.Forms.RadioButton();
            this.rbStatusNo = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbResponsibleAsk = new System.Windows.Forms.RadioButton();
            this.rbResponsibleYes = new System.Windows.Forms.RadioButton();
            this.rbResponsibleNo = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbIncdentTypeNo = new System.Windows.Forms.RadioButton();
            this.rbIncdentTypeYes = new System.Windows.Forms.RadioButton();
            this.rbIncdentTypeAsk = new System.Windows.Forms.RadioButton();
            this.lblAutoSavenonExistentValues = new System.Windows.Forms.Label();
            this.lblCallerCategory = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblResponsible = new System.Windows.Forms.Label();
            this.lblIncdentType = new System.Windows.Forms.Label();
            this.gbOtherOptions = new System.Windows.Forms.GroupBox();
            this.chkEmailReceivedTimeinTicket = new System.Windows.Forms.CheckBox();
            this.chkSaveAttachmentsInDB = new System.Windows.Forms.CheckBox();
            this.chkManualAttachment = new System.Windows.Forms.CheckBox();
            this.chknotAttachmentinMailtoCallers = new System.Windows.Forms.CheckBox();
            this.chkAutoAddNewCaller = new System.Windows.Forms.CheckBox();
            this.gbDefaultValue = new System.Windows.Forms.GroupBox();
            this.chkDefaultMinutes = new System.Windows.Forms.CheckBox();
            this.txtValueMinutes = new System.Windows.Forms.TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.gbCustomFields = new System.Windows.Forms.GroupBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.listcustomfileldsList = new System.Windows.Forms.ListView();
            this.lblCustomfieldsList = new System.Windows.Forms.Label();
            this.lblSavecheckedCustomfields = new System.Windows.Forms.Label();
            this.tabSignature = new System.Windows.Forms.TabPage();
            this.HTMLSignatureEditor = new WYSIWYGEditor.WYSIWYGEditor();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.lblSignatureEmail = new System.Windows.Forms.Label();
            this.tabOtherSettings = new System.Windows.Forms.TabPage();
            this.gbLORDEVOOnlineForm = new System.Windows.Forms.GroupBox();
            this.txtLORDEVOOnlineform = new System.Windows.Forms.TextBox();
            this.ddrTracking = new System.Windows.Forms.ComboBox();
            this.chkAutoTracking = new System.Windows.Forms.CheckBox();
            this.lblEX = new System.Windows.Forms.Label();
            this.gbKBasefoOL = new System.Windows.Forms.GroupBox();
            this.chbKBase3 = new System.Windows.Forms.CheckBox();
            this.btnbrowse = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.txtKbaseforOl = new System.Windows.Forms.TextBox();
            this.lblLink = new System.Windows.Forms.LinkLabel();
            this.gbAutonotification = new System.Windows.Forms.GroupBox();
            this.txtToBeNotifiedAddress = new System.Windows.Forms.RichTextBox();
            this.btnPickfromAddressBook = new System.Windows.Forms.Button();
            this.chksendmailDistributionList = new System.Windows.Forms.CheckBox();
            this.chkAutoEmailResponsibleReply = new System.Windows.Forms.CheckBox();
            this.chkCreatedTicketCaller = new System.Windows.Forms.CheckBox();
            this.chkClosenTicketCaller = new System.Windows.Forms.CheckBox();
            this.gbEmailhistory = new System.Windows.Forms.GroupBox();
            this.chkDeleteSubFolderTicketClosed = new System.Windows.Forms.CheckBox();
            this.chkSaveMailinSubfolder = new System.Windows.Forms.CheckBox();
            this.chkSavemailinTicketBody = new System.Windows.Forms.CheckBox();
            this.gbServicehours = new System.Windows.Forms.GroupBox();
            this.lblLunchBreak = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.dtLunchHoresEnd = new System.Windows.Forms.DateTimePicker();
            this.dtLunchHoresStart = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.dtServiceHouresEnd = new System.Windows.Forms.DateTimePicker();
            this.dtServiceHouresStart = new System.Windows.Forms.DateTimePicker();
            this.chkLunchBreak = new System.Windows.Forms.CheckBox();
            this.chkServicehours = new System.Windows.Forms.CheckBox();
            this.lblServiceHours = new System.Windows.Forms.Label();
            this.lblForm = new System.Windows.Forms.Label();
            this.cmbToday = new System.Windows.Forms.ComboBox();
            this.cmbFormday = new System.Windows.Forms.ComboBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.txtsendEmailform = new System.Windows.Forms.TextBox();
            this.lblSendemailform = new System.Windows.Forms.Label();
            this.tabKanban = new System.Windows.Forms.TabPage();
            this.cmdLaneCustomFields = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbRENTERAColorResponsible = new System.Windows.Forms.RadioButton();
            this.rbRENTERAColorProject = new System.Windows.Forms.RadioButton();
            this.chkRENTERALane = new System.Windows.Forms.CheckBox();
            this.btnLicense = new System.Windows.Forms.Button();
            this.chkAdvanced = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.imgLogo = new System.Windows.Forms.PictureBox();
            this.tbsSettings.SuspendLayout();
            this.tabIncident.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabResponsibles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabCallerCategory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabCaller.SuspendLayout();
            this.tabEmailFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabTemplates.SuspendLayout();
            this.tabFAQ.SuspendLayout();
            this.tabStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.tabTicketFromSettings.SuspendLayout();
            this.gbnonexistentValues.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbOtherOptions.SuspendLayout();
            this.gbDefaultValue.SuspendLayout();
            this.gbCustomFields.SuspendLayout();
            this.tabSignature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.tabOtherSettings.SuspendLayout();
            this.gbLORDEVOOnlineForm.SuspendLayout();
            this.gbKBasefoOL.SuspendLayout();
            this.gbAutonotification.SuspendLayout();
            this.gbEmailhistory.SuspendLayout();
            this.gbServicehours.SuspendLayout();
            this.tabKanban.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AutoSize = true;
            this.btnOk.Location = new System.Drawing.Point(530, 28);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(118, 27);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "LNGOK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(653, 28);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(118, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblWebLink
            // 
            this.lblWebLink.AutoSize = true;
            this.lblWebLink.BackColor = System.Drawing.Color.Transparent;
            this.lblWebLink.Location = new System.Drawing.Point(642, 7);
            this.lblWebLink.Name = "lblWebLink";
            this.lblWebLink.Size = new System.Drawing.Size(129, 13);
            this.lblWebLink.TabIndex = 2;
            this.lblWebLink.TabStop = true;
            this.lblWebLink.Text = "www.vendor.example";
            this.lblWebLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWebLink_LinkClicked);
            // 
            // tbsSettings
            // 
            this.tbsSettings.Controls.Add(this.tabIncident);
            this.tbsSettings.Controls.Add(this.tabResponsibles);
            this.tbsSettings.Controls.Add(this.tabCallerCategory);
            this.tbsSettings.Controls.Add(this.tabCaller);
            this.tbsSettings.Controls.Add(this.tabEmailFolder);
            this.tbsSettings.Controls.Add(this.tabTemplates);
            this.tbsSettings.Controls.Add(this.tabFAQ);
            this.tbsSettings.Controls.Add(this.tabStatus);
            this.tbsSettings.Controls.Add(this.tabTicketFromSettings);
            this.tbsSettings.Controls.Add(this.tabSignature);
            this.tbsSettings.Controls.Add(this.tabOtherSettings);
            this.tbsSettings.Controls.Add(this.tabKanban);
            this.tbsSettings.Location = new System.Drawing.Point(12, 12);
            this.tbsSettings.Name = "tbsSettings";
            this.tbsSettings.SelectedIndex = 0;
            this.tbsSettings.Size = new System.Drawing.Size(760, 426);
            this.tbsSettings.TabIndex = 1;
            this.tbsSettings.SelectedIndexChanged += new System.EventHandler(this.tbsSettings_SelectedIndexChanged);
            // 
            // tabIncident
            // 
            this.tabIncident.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabIncident.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabIncident.Controls.Add(this.pnlProblem);
            this.tabIncident.Controls.Add(this.pictureBox3);
            this.tabIncident.Location = new System.Drawing.Point(4, 22);
            this.tabIncident.Name = "tabIncident";
            this.tabIncident.Padding = new System.Windows.Forms.Padding(3);
            this.tabIncident.Size = new System.Drawing.Size(752, 400);
            this.tabIncident.TabIndex = 0;
            this.tabIncident.Text = "LNGINCIDENTS";
            this.tabIncident.UseVisualStyleBackColor = true;
            // 
            // pnlProblem
            // 
            this.pnlProblem.AutoSize = true;
            this.pnlProblem.Location = new System.Drawing.Point(0, 0);
            this.pnlProblem.Name = "pnlProblem";
            this.pnlProblem.Size = new System.Drawing.Size(580, 404);
            this.pnlProblem.TabIndex = 1;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox3.Location = new System.Drawing.Point(599, 255);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(130, 122);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // tabResponsibles
            // 
            this.tabResponsibles.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabResponsibles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabResponsibles.Controls.Add(this.pnAssignTo);
            this.tabResponsibles.Controls.Add(this.pictureBox4);
            this.tabResponsibles.Location = new System.Drawing.Point(4, 22);
            this.tabResponsibles.Name = "tabResponsibles";
            this.tabResponsibles.Padding = new System.Windows.Forms.Padding(3);
            this.tabResponsibles.Size = new System.Drawing.Size(752, 400);
            this.tabResponsibles.TabIndex = 1;
            this.tabResponsibles.Text = "LNGRESPONSIBLES";
            this.tabResponsibles.UseVisualStyleBackColor = true;
            // 
            // pnAssignTo
            // 
            this.pnAssignTo.AutoSize = true;
            this.pnAssignTo.Location = new System.Drawing.Point(0, 0);
            this.pnAssignTo.Name = "pnAssignTo";
            this.pnAssignTo.Size = new System.Drawing.Size(580, 404);
            this.pnAssignTo.TabIndex = 1;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox4.Location = new System.Drawing.Point(599, 255);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(130, 122);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // tabCallerCategory
            // 
            this.tabCallerCategory.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabCallerCategory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabCallerCategory.Controls.Add(this.pnlCallerCategory);
            this.tabCallerCategory.Controls.Add(this.pictureBox5);
            this.tabCallerCategory.Location = new System.Drawing.Point(4, 22);
            this.tabCallerCategory.Name = "tabCallerCategory";
            this.tabCallerCategory.Size = new System.Drawing.Size(752, 400);
            this.tabCallerCategory.TabIndex = 6;
            this.tabCallerCategory.Text = "LNGCALLERCATEGORIES";
            this.tabCallerCategory.UseVisualStyleBackColor = true;
            // 
            // pnlCallerCategory
            // 
            this.pnlCallerCategory.AutoSize = true;
            this.pnlCallerCategory.Location = new System.Drawing.Point(0, 0);
            this.pnlCallerCategory.Name = "pnlCallerCategory";
            this.pnlCallerCategory.Size = new System.Drawing.Size(548, 420);
            this.pnlCallerCategory.TabIndex = 1;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox5.Location = new System.Drawing.Point(599, 255);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(130, 122);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 0;
            this.pictureBox5.TabStop = false;
            // 
            // tabCaller
            // 
            this.tabCaller.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabCaller.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabCaller.Controls.Add(this.pnlCaller);
            this.tabCaller.Location = new System.Drawing.Point(4, 22);
            this.tabCaller.Name = "tabCaller";
            this.tabCaller.Size = new System.Drawing.Size(752, 400);
            this.tabCaller.TabIndex = 2;
            this.tabCaller.Text = "LNGCALLERS";
            this.tabCaller.UseVisualStyleBackColor = true;
            // 
            // pnlCaller
            // 
            this.pnlCaller.AutoSize = true;
            this.pnlCaller.BackColor = System.Drawing.Color.Transparent;
            this.pnlCaller.Location = new System.Drawing.Point(0, 0);
            this.pnlCaller.Name = "pnlCaller";
            this.pnlCaller.Size = new System.Drawing.Size(746, 394);
            this.pnlCaller.TabIndex = 2;
            // 
            // tabEmailFolder
            // 
            this.tabEmailFolder.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabEmailFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabEmailFolder.Controls.Add(this.pictureBox2);
            this.tabEmailFolder.Controls.Add(this.lstMailFolders);
            this.tabEmailFolder.Controls.Add(this.chkNoLive);
            this.tabEmailFolder.Controls.Add(this.btnRemoveEmail);
            this.tabEmailFolder.Controls.Add(this.btnAddEmail);
            this.tabEmailFolder.Location = new System.Drawing.Point(4, 22);
            this.tabEmailFolder.Name = "tabEmailFolder";
            this.tabEmailFolder.Size = new System.Drawing.Size(752, 400);
            this.tabEmailFolder.TabIndex = 3;
            this.tabEmailFolder.Text = "LNGMAILFOLDERS";
            this.tabEmailFolder.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox2.Location = new System.Drawing.Point(599, 255);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(130, 122);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            // 
            // lstMailFolders
            // 
            this.lstMailFolders.FormattingEnabled = true;
            this.lstMailFolders.Location = new System.Drawing.Point(15, 15);
            this.lstMailFolders.Name = "lstMailFolders";
            this.lstMailFolders.Size = new System.Drawing.Size(677, 199);
            this.lstMailFolders.TabIndex = 3;
            // 
            // chkNoLive
            // 
            this.chkNoLive.AutoSize = true;
            this.chkNoLive.Location = new System.Drawing.Point(15, 220);
            this.chkNoLive.Name = "chkNoLive";
            this.chkNoLive.Size = new System.Drawing.Size(161, 17);
            this.chkNoLive.TabIndex = 4;
            this.chkNoLive.Text = "LNGDONOTLIVEMONITOR";
            this.chkNoLive.UseVisualStyleBackColor = true;
            this.chkNoLive.CheckedChanged += new System.EventHandler(this.chkNoLive_CheckedChanged);
            // 
            // btnRemoveEmail
            // 
            this.btnRemoveEmail.AutoSize = true;
            this.btnRemoveEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveEmail.Location = new System.Drawing.Point(699, 186);
            this.btnRemoveEmail.Name = "btnRemoveEmail";
            this.btnRemoveEmail.Size = new System.Drawing.Size(33, 28);
            this.btnRemoveEmail.TabIndex = 2;
            this.btnRemoveEmail.Text = "-";
            this.btnRemoveEmail.UseVisualStyleBackColor = true;
            this.btnRemoveEmail.Click += new System.EventHandler(this.btnRemoveEmail_Click);
            // 
            // btnAddEmail
            // 
            this.btnAddEmail.AutoSize = true;
            this.btnAddEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddEmail.Location = new System.Drawing.Point(698, 152);
            this.btnAddEmail.Name = "btnAddEmail";
            this.btnAddEmail.Size = new System.Drawing.Size(34, 28);
            this.btnAddEmail.TabIndex = 1;
            this.btnAddEmail.Text = "+";
            this.btnAddEmail.UseVisualStyleBackColor = true;
            this.btnAddEmail.Click += new System.EventHandler(this.btnAddEmail_Click);
            // 
            // tabTemplates
            // 
            this.tabTemplates.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabTemplates.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabTemplates.Controls.Add(this.HTMLTamplateEditor);
            this.tabTemplates.Controls.Add(this.lstTamplate);
            this.tabTemplates.Controls.Add(this.lblSubject);
            this.tabTemplates.Controls.Add(this.txtSubjectAndID);
            this.tabTemplates.Controls.Add(this.txtFileds);
            this.tabTemplates.Location = new System.Drawing.Point(4, 22);
            this.tabTemplates.Name = "tabTemplates";
            this.tabTemplates.Size = new System.Drawing.Size(752, 400);
            this.tabTemplates.TabIndex = 4;
            this.tabTemplates.Text = "LNGTEMPLATES";
            this.tabTemplates.UseVisualStyleBackColor = true;
            // 
            // HTMLTamplateEditor
            // 
            this.HTMLTamplateEditor.AutoScroll = true;
            this.HTMLTamplateEditor.AutoSize = true;
            this.HTMLTamplateEditor.HTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD></HE" +
    "AD>\r\n<BODY></BODY></HTML>\r\n";
            this.HTMLTamplateEditor.Location = new System.Drawing.Point(330, 54);
            this.HTMLTamplateEditor.Margin = new System.Windows.Forms.Padding(4);
            this.HTMLTamplateEditor.Name = "HTMLTamplateEditor";
            this.HTMLTamplateEditor.Size = new System.Drawing.Size(417, 340);
            this.HTMLTamplateEditor.TabIndex = 13;
            // 
            // lstTamplate
            // 
            this.lstTamplate.FullRowSelect = true;
            this.lstTamplate.Location = new System.Drawing.Point(4, 9);
            this.lstTamplate.MultiSelect = false;
            this.lstTamplate.Name = "lstTamplate";
            this.lstTamplate.Size = new System.Drawing.Size(320, 172);
            this.lstTamplate.SmallImageList = this.imageList1;
            this.lstTamplate.StateImageList = this.imageList1;
            this.lstTamplate.TabIndex = 1;
            this.lstTamplate.UseCompatibleStateImageBehavior = false;
            this.lstTamplate.View = System.Windows.Forms.View.Details;
            this.lstTamplate.SelectedIndexChanged += new System.EventHandler(this.lstTamplate_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "template.bmp");
            this.imageList1.Images.SetKeyName(1, "template16.bmp");
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(327, 9);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(77, 13);
            this.lblSubject.TabIndex = 5;
            this.lblSubject.Text = "LNGSUBJECT";
            // 
            // txtSubjectAndID
            // 
            this.txtSubjectAndID.Location = new System.Drawing.Point(330, 28);
            this.txtSubjectAndID.Name = "txtSubjectAndID";
            this.txtSubjectAndID.Size = new System.Drawing.Size(419, 20);
            this.txtSubjectAndID.TabIndex = 2;
            this.txtSubjectAndID.Text = "Ticket: [SUBJECT] [TICKETID]";
            // 
            // txtFileds
            // 
            this.txtFileds.BackColor = System.Drawing.Color.White;
            this.txtFileds.Location = new System.Drawing.Point(3, 187);
            this.txtFileds.Name = "txtFileds";
            this.txtFileds.ReadOnly = true;
            this.txtFileds.Size = new System.Drawing.Size(321, 207);
            this.txtFileds.TabIndex = 3;
            this.txtFileds.Text = "[TICKETID]\n[SUBJECT]\n[RESPONSIBLE]\n[SIGNATURE]\n\n[INCIDENTTYPE]\n[DESCRIPTION]\n\n[" +
    "CALLERNAME]\n[CALLEREMAIL]\n[CALLERPHONE]\n\n[CALLERCATEGORY]\n[BODY]\n[STATUS]\n[PRIORI" +
    "TY]";
            // 
            // tabFAQ
            // 
            this.tabFAQ.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabFAQ.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabFAQ.Controls.Add(this.lstFAQ);
            this.tabFAQ.Controls.Add(this.HTMLFaqEditor);
            this.tabFAQ.Controls.Add(this.btnUpdate);
            this.tabFAQ.Controls.Add(this.btnNewFAQ);
            this.tabFAQ.Controls.Add(this.btnRemove);
            this.tabFAQ.Controls.Add(this.txtFAQSubject);
            this.tabFAQ.Controls.Add(this.txtFAQTitle);
            this.tabFAQ.Controls.Add(this.lblFAQSubject);
            this.tabFAQ.Controls.Add(this.lblFAQBody);
            this.tabFAQ.Controls.Add(this.lblTitle);
            this.tabFAQ.Controls.Add(this.lblFAQ);
            this.tabFAQ.Location = new System.Drawing.Point(4, 22);
            this.tabFAQ.Name = "tabFAQ";
            this.tabFAQ.Size = new System.Drawing.Size(752, 400);
            this.tabFAQ.TabIndex = 5;
            this.tabFAQ.Text = "LNGFAQ";
            this.tabFAQ.UseVisualStyleBackColor = true;
            // 
            // lstFAQ
            // 
            this.lstFAQ.Location = new System.Drawing.Point(3, 25);
            this.lstFAQ.MultiSelect = false;
            this.lstFAQ.Name = "lstFAQ";
            this.lstFAQ.Size = new System.Drawing.Size(258, 343);
            this.lstFAQ.TabIndex = 1;
            this.lstFAQ.UseCompatibleStateImageBehavior = false;
            this.lstFAQ.SelectedIndexChanged += new System.EventHandler(this.lstFAQ_SelectedIndexChanged);
            // 
            // HTMLFaqEditor
            // 
            this.HTMLFaqEditor.AutoScroll = true;
            this.HTMLFaqEditor.AutoSize = true;
            this.HTMLFaqEditor.HTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD></HE" +
    "AD>\r\n<BODY></BODY></HTML>\r\n";
            this.HTMLFaqEditor.Location = new System.Drawing.Point(271, 103);
            this.HTMLFaqEditor.Margin = new System.Windows.Forms.Padding(2);
            this.HTMLFaqEditor.Name = "HTMLFaqEditor";
            this.HTMLFaqEditor.Size = new System.Drawing.Size(477, 265);
            this.HTMLFaqEditor.TabIndex = 12;
            this.HTMLFaqEditor.ContentChanged += new WYSIWYGEditor.WYSIWYGEditor.ContentChangedEventHandler(this.HTMLFaqEditor_ContentChanged);
            // 
            // btnUpdate
            // 
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.Location = new System.Drawing.Point(267, 372);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(103, 27);
            this.btnUpdate.TabIndex = 6;
            this.btnUpdate.Text = "LNGUPDATE";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnNewFAQ
            // 
            this.btnNewFAQ.AutoSize = true;
            this.btnNewFAQ.Location = new System.Drawing.Point(154, 372);
            this.btnNewFAQ.Name = "btnNewFAQ";
            this.btnNewFAQ.Size = new System.Drawing.Size(107, 27);
            this.btnNewFAQ.TabIndex = 5;
            this.btnNewFAQ.Text = "LNGNEWFAQ";
            this.btnNewFAQ.UseVisualStyleBackColor = true;
            this.btnNewFAQ.Click += new System.EventHandler(this.btnNewFAQ_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.AutoSize = true;
            this.btnRemove.Location = new System.Drawing.Point(42, 372);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(106, 27);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "LNGREMOVE";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // txtFAQSubject
            // 
            this.txtFAQSubject.Location = new System.Drawing.Point(267, 65);
            this.txtFAQSubject.Name = "txtFAQSubject";
            this.txtFAQSubject.Size = new System.Drawing.Size(481, 20);
            this.txtFAQSubject.TabIndex = 3;
            this.txtFAQSubject.TextChanged += new System.EventHandler(this.txtFAQSubject_TextChanged);
            // 
            // txtFAQTitle
            // 
            this.txtFAQTitle.Location = new System.Drawing.Point(267, 26);
            this.txtFAQTitle.Name = "txtFAQTitle";
            this.txtFAQTitle.Size = new System.Drawing.Size(481, 20);
            this.txtFAQTitle.TabIndex = 2;
            this.txtFAQTitle.TextChanged += new System.EventHandler(this.txtFAQTitle_TextChanged);
            // 
            // lblFAQSubject
            // 
            this.lblFAQSubject.AutoSize = true;
            this.lblFAQSubject.Location = new System.Drawing.Point(264, 49);
            this.lblFAQSubject.Name = "lblFAQSubject";
            this.lblFAQSubject.Size = new System.Drawing.Size(77, 13);
            this.lblFAQSubject.TabIndex = 5;
            this.lblFAQSubject.Text = "LNGSUBJECT";
            // 
            // lblFAQBody
            // 
            this.lblFAQBody.AutoSize = true;
            this.lblFAQBody.Location = new System.Drawing.Point(267, 88);
            this.lblFAQBody.Name = "lblFAQBody";
            this.lblFAQBody.Size = new System.Drawing.Size(80, 13);
            this.lblFAQBody.TabIndex = 4;
            this.lblFAQBody.Text = "LNGFAQBODY";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(264, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(59, 13);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "LNGTITLE";
            // 
            // lblFAQ
            // 
            this.lblFAQ.AutoSize = true;
            this.lblFAQ.Location = new System.Drawing.Point(3, 9);
            this.lblFAQ.Name = "lblFAQ";
            this.lblFAQ.Size = new System.Drawing.Size(50, 13);
            this.lblFAQ.TabIndex = 0;
            this.lblFAQ.Text = "LNGFAQ";
            // 
            // tabStatus
            // 
            this.tabStatus.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabStatus.Controls.Add(this.pnlStatus);
            this.tabStatus.Controls.Add(this.pictureBox6);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(752, 400);
            this.tabStatus.TabIndex = 7;
            this.tabStatus.Text = "LNGSTATUS";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // pnlStatus
            // 
            this.pnlStatus.AutoSize = true;
            this.pnlStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(548, 420);
            this.pnlStatus.TabIndex = 2;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox6.Location = new System.Drawing.Point(599, 255);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(130, 122);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox6.TabIndex = 0;
            this.pictureBox6.TabStop = false;
            // 
            // tabTicketFromSettings
            // 
            this.tabTicketFromSettings.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabTicketFromSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabTicketFromSettings.Controls.Add(this.gbnonexistentValues);
            this.tabTicketFromSettings.Controls.Add(this.gbOtherOptions);
            this.tabTicketFromSettings.Controls.Add(this.gbDefaultValue);
            this.tabTicketFromSettings.Controls.Add(this.gbCustomFields);
            this.tabTicketFromSettings.Location = new System.Drawing.Point(4, 22);
            this.tabTicketFromSettings.Name = "tabTicketFromSettings";
            this.tabTicketFromSettings.Size = new System.Drawing.Size(752, 400);
            this.tabTicketFromSettings.TabIndex = 8;
            this.tabTicketFromSettings.Text = "LNGTICKETFORMSETTINGS";
            this.tabTicketFromSettings.UseVisualStyleBackColor = true;
            // 
            // gbnonexistentValues
            // 
            this.gbnonexistentValues.AutoSize = true;
            this.gbnonexistentValues.Controls.Add(this.panel6);
            this.gbnonexistentValues.Controls.Add(this.lblOpenTicket);
            this.gbnonexistentValues.Controls.Add(this.panel5);
            this.gbnonexistentValues.Controls.Add(this.panel4);
            this.gbnonexistentValues.Controls.Add(this.panel3);
            this.gbnonexistentValues.Controls.Add(this.panel2);
            this.gbnonexistentValues.Controls.Add(this.lblAutoSavenonExistentValues);
            this.gbnonexistentValues.Controls.Add(this.lblCallerCategory);
            this.gbnonexistentValues.Controls.Add(this.lblStatus);
            this.gbnonexistentValues.Controls.Add(this.lblResponsible);
            this.gbnonexistentValues.Controls.Add(this.lblIncdentType);
            this.gbnonexistentValues.Location = new System.Drawing.Point(278, 3);
            this.gbnonexistentValues.Name = "gbnonexistentValues";
            this.gbnonexistentValues.Size = new System.Drawing.Size(470, 184);
            this.gbnonexistentValues.TabIndex = 1;
            this.gbnonexistentValues.TabStop = false;
            this.gbnonexistentValues.Text = "LNGNONEXISTENTVALUES";
            // 
            // panel6
            // 
            this.panel6.AutoSize = true;
            this.panel6.Controls.Add(this.rbOpenTicketAsk);
            this.panel6.Controls.Add(this.rbOpenTicketYes);
            this.panel6.Controls.Add(this.rbOpenTicketNo);
            this.panel6.Location = new System.Drawing.Point(195, 138);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(268, 27);
            this.panel6.TabIndex = 15;
            // 
            // rbOpenTicketAsk
            // 
            this.rbOpenTicketAsk.AutoSize = true;
            this.rbOpenTicketAsk.Checked = true;
            this.rbOpenTicketAsk.Location = new System.Drawing.Point(1, 3);
            this.rbOpenTicketAsk.Name = "rbOpenTicketAsk";
            this.rbOpenTicketAsk.Size = new System.Drawing.Size(68, 17);
            this.rbOpenTicketAsk.TabIndex = 15;
            this.rbOpenTicketAsk.TabStop = true;
            this.rbOpenTicketAsk.Text = "LNGASK";
            this.rbOpenTicketAsk.UseVisualStyleBackColor = true;
            // 
            // rbOpenTicketYes
            // 
            this.rbOpenTicketYes.AutoSize = true;
            this.rbOpenTicketYes.Location = new System.Drawing.Point(90, 3);
            this.rbOpenTicketYes.Name = "rbOpenTicketYes";
            this.rbOpenTicketYes.Size = new System.Drawing.Size(68, 17);
            this.rbOpenTicketYes.TabIndex = 16;
            this.rbOpenTicketYes.Text = "LNGYES";
            this.rbOpenTicketYes.UseVisualStyleBackColor = true;
            // 
            // rbOpenTicketNo
            // 
            this.rbOpenTicketNo.AutoSize = true;
            this.rbOpenTicketNo.Location = new System.Drawing.Point(183, 3);
            this.rbOpenTicketNo.Name = "rbOpenTicketNo";
            this.rbOpenTicketNo.Size = new System.Drawing.Size(63, 17);
            this.rbOpenTicketNo.TabIndex = 17;
            this.rbOpenTicketNo.Text = "LNGNO";
            this.rbOpenTicketNo.UseVisualStyleBackColor = true;
            // 
            // lblOpenTicket
            // 
            this.lblOpenTicket.AutoSize = true;
            this.lblOpenTicket.Location = new System.Drawing.Point(14, 143);
            this.lblOpenTicket.Name = "lblOpenTicket";
            this.lblOpenTicket.Size = new System.Drawing.Size(97, 13);
            this.lblOpenTicket.TabIndex = 17;
            this.lblOpenTicket.Text = "LNGOPENTICKET";
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.rbCallerCategoryAsk);
            this.panel5.Controls.Add(this.rbCallerCategoryYes);
            this.panel5.Controls.Add(this.rbCallerCategoryNo);
            this.panel5.Location = new System.Drawing.Point(195, 114);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(268, 27);
            this.panel5.TabIndex = 12;
            // 
            // rbCallerCategoryAsk
            // 
            this.rbCallerCategoryAsk.AutoSize = true;
            this.rbCallerCategoryAsk.Checked = true;
            this.rbCallerCategoryAsk.Location = new System.Drawing.Point(1, 3);
            this.rbCallerCategoryAsk.Name = "rbCallerCategoryAsk";
            this.rbCallerCategoryAsk.Size = new System.Drawing.Size(68, 17);
            this.rbCallerCategoryAsk.TabIndex = 12;
            this.rbCallerCategoryAsk.TabStop = true;
            this.rbCallerCategoryAsk.Text = "LNGASK";
            this.rbCallerCategoryAsk.UseVisualStyleBackColor = true;
            // 
            // rbCallerCategoryYes
            // 
            this.rbCallerCategoryYes.AutoSize = true;
            this.rbCallerCategoryYes.Location = new System.Drawing.Point(90, 3);
            this.rbCallerCategoryYes.Name = "rbCallerCategoryYes";
            this.rbCallerCategoryYes.Size = new System.Drawing.Size(68, 17);
            this.rbCallerCategoryYes.TabIndex = 13;
            this.rbCallerCategoryYes.Text = "LNGYES";
            this.rbCallerCategoryYes.UseVisualStyleBackColor = true;
            // 
            // rbCallerCategoryNo
            // 
            this.rbCallerCategoryNo.AutoSize = true;
            this.rbCallerCategoryNo.Location = new System.Drawing.Point(183, 3);
            this.rbCallerCategoryNo.Name = "rbCallerCategoryNo";
            this.rbCallerCategoryNo.Size = new System.Drawing.Size(63, 17);
            this.rbCallerCategoryNo.TabIndex = 14;
            this.rbCallerCategoryNo.Text = "LNGNO";
            this.rbCallerCategoryNo.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.rbStatusAsk);
            this.panel4.Controls.Add(this.rbStatusYes);
            this.panel4.Controls.Add(this.rbStatusNo);
            this.panel4.Location = new System.Drawing.Point(195, 90);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(268, 27);
            this.panel4.TabIndex = 9;
            // 
            // rbStatusAsk
            // 
            this.rbStatusAsk.AutoSize = true;
            this.rbStatusAsk.Checked = true;
            this.rbStatusAsk.Location = new System.Drawing.Point(1, 3);
            this.rbStatusAsk.Name = "rbStatusAsk";
            this.rbStatusAsk.Size = new System.Drawing.Size(68, 17);
            this.rbStatusAsk.TabIndex = 9;
            this.rbStatusAsk.TabStop = true;
            this.rbStatusAsk.Text = "LNGASK";
            this.rbStatusAsk.UseVisualStyleBackColor = true;
            // 
            // rbStatusYes
            // 
            this.rbStatusYes.AutoSize = true;
            this.rbStatusYes.Location = new System.Drawing.Point(90, 3);
            this.rbStatusYes.Name = "rbStatusYes";
            this.rbStatusYes.Size = new System.Drawing.Size(68, 17);
            this.rbStatusYes.TabIndex = 10;
            this.rbStatusYes.Text = "LNGYES";
            this.rbStatusYes.UseVisualStyleBackColor = true;
            // 
            // rbStatusNo
            // 
            this.rbStatusNo.AutoSize = true;
            this.rbStatusNo.Location = new System.Drawing.Point(183, 3);
            this.rbStatusNo.Name = "rbStatusNo";
            this.rbStatusNo.Size = new System.Drawing.Size(63, 17);
            this.rbStatusNo.TabIndex = 11;
            this.rbStatusNo.Text = "LNGNO";
            this.rbStatusNo.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.AutoSize = true;
            this.panel3.Controls.Add(this.rbResponsibleAsk);
            this.panel3.Controls.Add(this.rbResponsibleYes);
            this.panel3.Controls.Add(this.rbResponsibleNo);
            this.panel3.Location = new System.Drawing.Point(195, 66);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(268, 27);
            this.panel3.TabIndex = 6;
            // 
            // rbResponsibleAsk
            // 
            this.rbResponsibleAsk.AutoSize = true;
            this.rbResponsibleAsk.Checked = true;
            this.rbResponsibleAsk.Location = new System.Drawing.Point(1, 3);
            this.rbResponsibleAsk.Name = "rbResponsibleAsk";
            this.rbResponsibleAsk.Size = new System.Drawing.Size(68, 17);
            this.rbResponsibleAsk.TabIndex = 6;
            this.rbResponsibleAsk.TabStop = true;
            this.rbResponsibleAsk.Text = "LNGASK";
            this.rbResponsibleAsk.UseVisualStyleBackColor = true;
            // 
            // rbResponsibleYes
            // 
            this.rbResponsibleYes.AutoSize = true;
            this.rbResponsibleYes.Location = new System.Drawing.Point(90, 3);
            this.rbResponsibleYes.Name = "rbResponsibleYes";
            this.rbResponsibleYes.Size = new System.Drawing.Size(68, 17);
            this.rbResponsibleYes.TabIndex = 7;
            this.rbResponsibleYes.Text = "LNGYES";
            this.rbResponsibleYes.UseVisualStyleBackColor = true;
            // 
            // rbResponsibleNo
            // 
            this.rbResponsibleNo.AutoSize = true;
            this.rbResponsibleNo.Location = new System.Drawing.Point(183, 3);
            this.rbResponsibleNo.Name = "rbResponsibleNo";
            this.rbResponsibleNo.Size = new System.Drawing.Size(63, 17);
            this.rbResponsibleNo.TabIndex = 8;
            this.rbResponsibleNo.Text = "LNGNO";
            this.rbResponsibleNo.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.rbIncdentTypeNo);
            this.panel2.Controls.Add(this.rbIncdentTypeYes);
            this.panel2.Controls.Add(this.rbIncdentTypeAsk);
            this.panel2.Location = new System.Drawing.Point(195, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(269, 27);
            this.panel2.TabIndex = 2;
            // 
            // rbIncdentTypeNo
            // 
            this.rbIncdentTypeNo.AutoSize = true;
            this.rbIncdentTypeNo.Location = new System.Drawing.Point(184, 3);
            this.rbIncdentTypeNo.Name = "rbIncdentTypeNo";
            this.rbIncdentTypeNo.Size = new System.Drawing.Size(63, 17);
            this.rbIncdentTypeNo.TabIndex = 5;
            this.rbIncdentTypeNo.Text = "LNGNO";
            this.rbIncdentTypeNo.UseVisualStyleBackColor = true;
            // 
            // rbIncdentTypeYes
            // 
            this.rbIncdentTypeYes.AutoSize = true;
            this.rbIncdentTypeYes.Location = new System.Drawing.Point(90, 3);
            this.rbIncdentTypeYes.Name = "rbIncdentTypeYes";
            this.rbIncdentTypeYes.Size = new System.Drawing.Size(68, 17);
            this.rbIncdentTypeYes.TabIndex = 4;
            this.rbIncdentTypeYes.Text = "LNGYES";
            this.rbIncdentTypeYes.UseVisualStyleBackColor = true;
            // 
            // rbIncdentTypeAsk
            // 
            this.rbIncdentTypeAsk.AutoSize = true;
            this.rbIncdentTypeAsk.Checked = true;
            this.rbIncdentTypeAsk.Location = new System.Drawing.Point(1, 3);
            this.rbIncdentTypeAsk.Name = "rbIncdentTypeAsk";
            this.rbIncdentTypeAsk.Size = new System.Drawing.Size(68, 17);
            this.rbIncdentTypeAsk.TabIndex = 3;
            this.rbIncdentTypeAsk.TabStop = true;
            this.rbIncdentTypeAsk.Text = "LNGASK";
            this.rbIncdentTypeAsk.UseVisualStyleBackColor = true;
            // 
            // lblAutoSavenonExistentValues
            // 
            this.lblAutoSavenonExistentValues.Location = new System.Drawing.Point(6, 20);
            this.lblAutoSavenonExistentValues.Name = "lblAutoSavenonExistentValues";
            this.lblAutoSavenonExistentValues.Size = new System.Drawing.Size(407, 28);
            this.lblAutoSavenonExistentValues.TabIndex = 16;
            this.lblAutoSavenonExistentValues.Text = "LNGNONEXISTENTVALUESDESCRIPTION";
            // 
            // lblCallerCategory
            // 
            this.lblCallerCategory.AutoSize = true;
            this.lblCallerCategory.Location = new System.Drawing.Point(14, 122);
            this.lblCallerCategory.Name = "lblCallerCategory";
            this.lblCallerCategory.Size = new System.Drawing.Size(129, 13);
            this.lblCallerCategory.TabIndex = 15;
            this.lblCallerCategory.Text = "LNGCALLERCATEGORY";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(14, 99);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(72, 13);
            this.lblStatus.TabIndex = 14;
            this.lblStatus.Text = "LNGSTATUS";
            // 
            // lblResponsible
            // 
            this.lblResponsible.AutoSize = true;
            this.lblResponsible.Location = new System.Drawing.Point(14, 74);
            this.lblResponsible.Name = "lblResponsible";
            this.lblResponsible.Size = new System.Drawing.Size(84, 13);
            this.lblResponsible.TabIndex = 13;
            this.lblResponsible.Text = "LNGASSIGNTO";
            // 
            // lblIncdentType
            // 
            this.lblIncdentType.AutoSize = true;
            this.lblIncdentType.Location = new System.Drawing.Point(14, 51);
            this.lblIncdentType.Name = "lblIncdentType";
            this.lblIncdentType.Size = new System.Drawing.Size(109, 13);
            this.lblIncdentType.TabIndex = 12;
            this.lblIncdentType.Text = "LNGPROBLEMTYPE";
            // 
            // gbOtherOptions
            // 
            this.gbOtherOptions.AutoSize = true;
            this.gbOtherOptions.Controls.Add(this.chkEmailReceivedTimeinTicket);
            this.gbOtherOptions.Controls.Add(this.chkSaveAttachmentsInDB);
            this.gbOtherOptions.Controls.Add(this.chkManualAttachment);
            this.gbOtherOptions.Controls.Add(this.chknotAttachmentinMailtoCallers);
            this.gbOtherOptions.Controls.Add(this.chkAutoAddNewCaller);
            this.gbOtherOptions.Location = new System.Drawing.Point(278, 273);
            this.gbOtherOptions.Name = "gbOtherOptions";
            this.gbOtherOptions.Size = new System.Drawing.Size(470, 143);
            this.gbOtherOptions.TabIndex = 20;
            this.gbOtherOptions.TabStop = false;
            this.gbOtherOptions.Text = "LNGOTHEROPTIONS";
            // 
            // chkEmailReceivedTimeinTicket
            // 
            this.chkEmailReceivedTimeinTicket.AutoSize = true;
            this.chkEmailReceivedTimeinTicket.Location = new System.Drawing.Point(16, 108);
            this.chkEmailReceivedTimeinTicket.Margin = new System.Windows.Forms.Padding(2);
            this.chkEmailReceivedTimeinTicket.Name = "chkEmailReceivedTimeinTicket";
            this.chkEmailReceivedTimeinTicket.Size = new System.Drawing.Size(243, 17);
            this.chkEmailReceivedTimeinTicket.TabIndex = 24;
            this.chkEmailReceivedTimeinTicket.Text = "LNGSHOWEMAILRECEIVEDTIMEINTICKET";
            this.chkEmailReceivedTimeinTicket.UseVisualStyleBackColor = true;
            this.chkEmailReceivedTimeinTicket.Visible = false;
            // 
            // chkSaveAttachmentsInDB
            // 
            this.chkSaveAttachmentsInDB.AutoSize = true;
            this.chkSaveAttachmentsInDB.Location = new System.Drawing.Point(17, 88);
            this.chkSaveAttachmentsInDB.Margin = new System.Windows.Forms.Padding(2);
            this.chkSaveAttachmentsInDB.Name = "chkSaveAttachmentsInDB";
            this.chkSaveAttachmentsInDB.Size = new System.Drawing.Size(207, 17);
            this.chkSaveAttachmentsInDB.TabIndex = 23;
            this.chkSaveAttachmentsInDB.Text = "LNGATTACHMENTINDBONCLOSED";
            this.chkSaveAttachmentsInDB.UseVisualStyleBackColor = true;
            // 
            // chkManualAttachment
            // 
            this.chkManualAttachment.AutoSize = true;
            this.chkManualAttachment.Location = new System.Drawing.Point(17, 66);
            this.chkManualAttachment.Name = "chkManualAttachment";
            this.chkManualAttachment.Size = new System.Drawing.Size(199, 17);
            this.chkManualAttachment.TabIndex = 22;
            this.chkManualAttachment.Text = "LNGMANUALATTACHMENTEMAIL";
            this.chkManualAttachment.UseVisualStyleBackColor = true;
            // 
            // chknotAttachmentinMailtoCallers
            // 
            this.chknotAttachmentinMailtoCallers.AutoSize = true;
            this.chknotAttachmentinMailtoCallers.Location = new System.Drawing.Point(17, 43);
            this.chknotAttachmentinMailtoCallers.Name = "chknotAttachmentinMailtoCallers";
            this.chknotAttachmentinMailtoCallers.Size = new System.Drawing.Size(211, 17);
            this.chknotAttachmentinMailtoCallers.TabIndex = 21;
            this.chknotAttachmentinMailtoCallers.Text = "LNGNOATTACHMENTCALLEREMAIL";
            this.chknotAttachmentinMailtoCallers.UseVisualStyleBackColor = true;
            // 
            // chkAutoAddNewCaller
            // 
            this.chkAutoAddNewCaller.AutoSize = true;
            this.chkAutoAddNewCaller.Location = new System.Drawing.Point(17, 20);
            this.chkAutoAddNewCaller.Name = "chkAutoAddNewCaller";
            this.chkAutoAddNewCaller.Size = new System.Drawing.Size(171, 17);
            this.chkAutoAddNewCaller.TabIndex = 20;
            this.chkAutoAddNewCaller.Text = "LNGALLOWAUTOOFCALLER";
            this.chkAutoAddNewCaller.UseVisualStyleBackColor = true;
            // 
            // gbDefaultValue
            // 
            this.gbDefaultValue.AutoSize = true;
            this.gbDefaultValue.Controls.Add(this.chkDefaultMinutes);
            this.gbDefaultValue.Controls.Add(this.txtValueMinutes);
            this.gbDefaultValue.Controls.Add(this.lblValue);
            this.gbDefaultValue.Location = new System.Drawing.Point(277, 194);
            this.gbDefaultValue.Margin = new System.Windows.Forms.Padding(0);
            this.gbDefaultValue.Name = "gbDefaultValue";
            this.gbDefaultValue.Padding = new System.Windows.Forms.Padding(0);
            this.gbDefaultValue.Size = new System.Drawing.Size(471, 73);
            this.gbDefaultValue.TabIndex = 18;
            this.gbDefaultValue.TabStop = false;
            this.gbDefaultValue.Text = "LNGDEFAULTVALUE";
            // 
            // chkDefaultMinutes
            // 
            this.chkDefaultMinutes.Location = new System.Drawing.Point(17, 17);
            this.chkDefaultMinutes.Name = "chkDefaultMinutes";
            this.chkDefaultMinutes.Size = new System.Drawing.Size(326, 35);
            this.chkDefaultMinutes.TabIndex = 18;
            this.chkDefaultMinutes.Text = "LNGASSIGNDEFAULTMINUTESTOTICKET";
            this.chkDefaultMinutes.UseVisualStyleBackColor = true;
            this.chkDefaultMinutes.CheckedChanged += new System.EventHandler(this.chkDefaultMinutes_CheckedChanged);
            // 
            // txtValueMinutes
            // 
            this.txtValueMinutes.BackColor = System.Drawing.Color.White;
            this.txtValueMinutes.Location = new System.Drawing.Point(381, 37);
            this.txtValueMinutes.Name = "txtValueMinutes";
            this.txtValueMinutes.Size = new System.Drawing.Size(58, 20);
            this.txtValueMinutes.TabIndex = 19;
            this.txtValueMinutes.Text = "0";
            this.txtValueMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtValueMinutes.TextChanged += new System.EventHandler(this.txtValueMinutes_TextChanged);
            this.txtValueMinutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValueMinutes_KeyPress);
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(375, 18);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(64, 13);
            this.lblValue.TabIndex = 0;
            this.lblValue.Text = "LNGVALUE";
            // 
            // gbCustomFields
            // 
            this.gbCustomFields.AutoSize = true;
            this.gbCustomFields.Controls.Add(this.btnApply);
            this.gbCustomFields.Controls.Add(this.listcustomfileldsList);
            this.gbCustomFields.Controls.Add(this.lblCustomfieldsList);
            this.gbCustomFields.Controls.Add(this.lblSavecheckedCustomfields);
            this.gbCustomFields.Location = new System.Drawing.Point(3, 3);
            this.gbCustomFields.Name = "gbCustomFields";
            this.gbCustomFields.Size = new System.Drawing.Size(269, 386);
            this.gbCustomFields.TabIndex = 0;
            this.gbCustomFields.TabStop = false;
            this.gbCustomFields.Text = "LNGCUSTOMFIELDS";
            // 
            // btnApply
            // 
            this.btnApply.AutoSize = true;
            this.btnApply.Location = new System.Drawing.Point(172, 338);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(91, 27);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "LNGAPPLY";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // listcustomfileldsList
            // 
            this.listcustomfileldsList.CheckBoxes = true;
            this.listcustomfileldsList.Location = new System.Drawing.Point(10, 81);
            this.listcustomfileldsList.Name = "listcustomfileldsList";
            this.listcustomfileldsList.Size = new System.Drawing.Size(253, 251);
            this.listcustomfileldsList.TabIndex = 1;
            this.listcustomfileldsList.UseCompatibleStateImageBehavior = false;
            this.listcustomfileldsList.View = System.Windows.Forms.View.List;
            this.listcustomfileldsList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listcustomfileldsList_ItemChecked);
            // 
            // lblCustomfieldsList
            // 
            this.lblCustomfieldsList.AutoSize = true;
            this.lblCustomfieldsList.Location = new System.Drawing.Point(7, 65);
            this.lblCustomfieldsList.Name = "lblCustomfieldsList";
            this.lblCustomfieldsList.Size = new System.Drawing.Size(135, 13);
            this.lblCustomfieldsList.TabIndex = 1;
            this.lblCustomfieldsList.Text = "LNGCUSTOMFIELDSLIST";
            // 
            // lblSavecheckedCustomfields
            // 
            this.lblSavecheckedCustomfields.Location = new System.Drawing.Point(7, 20);
            this.lblSavecheckedCustomfields.Name = "lblSavecheckedCustomfields";
            this.lblSavecheckedCustomfields.Size = new System.Drawing.Size(256, 45);
            this.lblSavecheckedCustomfields.TabIndex = 0;
            this.lblSavecheckedCustomfields.Text = "LNGSAVECUSTOMFIELDSDESCRIPTION";
            // 
            // tabSignature
            // 
            this.tabSignature.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabSignature.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabSignature.Controls.Add(this.HTMLSignatureEditor);
            this.tabSignature.Controls.Add(this.pictureBox7);
            this.tabSignature.Controls.Add(this.lblSignatureEmail);
            this.tabSignature.Location = new System.Drawing.Point(4, 22);
            this.tabSignature.Name = "tabSignature";
            this.tabSignature.Size = new System.Drawing.Size(752, 400);
            this.tabSignature.TabIndex = 9;
            this.tabSignature.Text = "LNGSIGNATURE";
            this.tabSignature.UseVisualStyleBackColor = true;
            // 
            // HTMLSignatureEditor
            // 
            this.HTMLSignatureEditor.AutoScroll = true;
            this.HTMLSignatureEditor.AutoSize = true;
            this.HTMLSignatureEditor.HTML = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD></HE" +
    "AD>\r\n<BODY></BODY></HTML>\r\n";
            this.HTMLSignatureEditor.Location = new System.Drawing.Point(16, 37);
            this.HTMLSignatureEditor.Margin = new System.Windows.Forms.Padding(2);
            this.HTMLSignatureEditor.Name = "HTMLSignatureEditor";
            this.HTMLSignatureEditor.Size = new System.Drawing.Size(492, 281);
            this.HTMLSignatureEditor.TabIndex = 4;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_image;
            this.pictureBox7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox7.Location = new System.Drawing.Point(599, 255);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(130, 122);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox7.TabIndex = 1;
            this.pictureBox7.TabStop = false;
            // 
            // lblSignatureEmail
            // 
            this.lblSignatureEmail.Location = new System.Drawing.Point(13, 12);
            this.lblSignatureEmail.Name = "lblSignatureEmail";
            this.lblSignatureEmail.Size = new System.Drawing.Size(546, 23);
            this.lblSignatureEmail.TabIndex = 0;
            this.lblSignatureEmail.Text = "LNGCOMPOSESIGNATURE";
            // 
            // tabOtherSettings
            // 
            this.tabOtherSettings.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabOtherSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabOtherSettings.Controls.Add(this.gbLORDEVOOnlineForm);
            this.tabOtherSettings.Controls.Add(this.gbKBasefoOL);
            this.tabOtherSettings.Controls.Add(this.gbAutonotification);
            this.tabOtherSettings.Controls.Add(this.gbEmailhistory);
            this.tabOtherSettings.Controls.Add(this.gbServicehours);
            this.tabOtherSettings.Controls.Add(this.txtsendEmailform);
            this.tabOtherSettings.Controls.Add(this.lblSendemailform);
            this.tabOtherSettings.Location = new System.Drawing.Point(4, 22);
            this.tabOtherSettings.Name = "tabOtherSettings";
            this.tabOtherSettings.Size = new System.Drawing.Size(752, 400);
            this.tabOtherSettings.TabIndex = 10;
            this.tabOtherSettings.Text = "LNGOTHERSETTINGS";
            this.tabOtherSettings.UseVisualStyleBackColor = true;
            // 
            // gbLORDEVOOnlineForm
            // 
            this.gbLORDEVOOnlineForm.AutoSize = true;
            this.gbLORDEVOOnlineForm.Controls.Add(this.txtLORDEVOOnlineform);
            this.gbLORDEVOOnlineForm.Controls.Add(this.ddrTracking);
            this.gbLORDEVOOnlineForm.Controls.Add(this.chkAutoTracking);
            this.gbLORDEVOOnlineForm.Controls.Add(this.lblEX);
            this.gbLORDEVOOnlineForm.Location = new System.Drawing.Point(11, 321);
            this.gbLORDEVOOnlineForm.Name = "gbLORDEVOOnlineForm";
            this.gbLORDEVOOnlineForm.Size = new System.Drawing.Size(733, 75);
            this.gbLORDEVOOnlineForm.TabIndex = 22;
            this.gbLORDEVOOnlineForm.TabStop = false;
            this.gbLORDEVOOnlineForm.Text = "LNGPATHTOONLINEFORM";
            // 
            // txtLORDEVOOnlineform
            // 
            this.txtLORDEVOOnlineform.Location = new System.Drawing.Point(9, 35);
            this.txtLORDEVOOnlineform.Name = "txtLORDEVOOnlineform";
            this.txtLORDEVOOnlineform.Size = new System.Drawing.Size(476, 20);
            this.txtLORDEVOOnlineform.TabIndex = 22;
            // 
            // ddrTracking
            // 
            this.ddrTracking.BackColor = System.Drawing.Color.White;
            this.ddrTracking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddrTracking.FormattingEnabled = true;
            this.ddrTracking.Location = new System.Drawing.Point(490, 35);
            this.ddrTracking.Name = "ddrTracking";
            this.ddrTracking.Size = new System.Drawing.Size(214, 21);
            this.ddrTracking.TabIndex = 24;
            // 
            // chkAutoTracking
            // 
            this.chkAutoTracking.AutoSize = true;
            this.chkAutoTracking.Location = new System.Drawing.Point(490, 14);
            this.chkAutoTracking.Name = "chkAutoTracking";
            this.chkAutoTracking.Size = new System.Drawing.Size(185, 17);
            this.chkAutoTracking.TabIndex = 23;
            this.chkAutoTracking.Text = "LNGENABLEONLINETRACKING";
            this.chkAutoTracking.UseVisualStyleBackColor = true;
            this.chkAutoTracking.CheckedChanged += new System.EventHandler(this.chkAutoTracking_CheckedChanged);
            // 
            // lblEX
            // 
            this.lblEX.AutoSize = true;
            this.lblEX.Location = new System.Drawing.Point(270, 14);
            this.lblEX.Name = "lblEX";
            this.lblEX.Size = new System.Drawing.Size(216, 13);
            this.lblEX.TabIndex = 0;
            this.lblEX.Text = "(e.g. http://www.mtDoumain.com/helpdesk)";
            // 
            // gbKBasefoOL
            // 
            this.gbKBasefoOL.AutoSize = true;
            this.gbKBasefoOL.Controls.Add(this.chbKBase3);
            this.gbKBasefoOL.Controls.Add(this.btnbrowse);
            this.gbKBasefoOL.Controls.Add(this.btnReset);
            this.gbKBasefoOL.Controls.Add(this.txtKbaseforOl);
            this.gbKBasefoOL.Controls.Add(this.lblLink);
            this.gbKBasefoOL.Location = new System.Drawing.Point(11, 242);
            this.gbKBasefoOL.Name = "gbKBasefoOL";
            this.gbKBasefoOL.Size = new System.Drawing.Size(288, 55);
            this.gbKBasefoOL.TabIndex = 19;
            this.gbKBasefoOL.TabStop = false;
            this.gbKBasefoOL.Text = "KBase for Outlook";
            // 
            // chbKBase3
            // 
            this.chbKBase3.AutoSize = true;
            this.chbKBase3.Location = new System.Drawing.Point(19, 19);
            this.chbKBase3.Name = "chbKBase3";
            this.chbKBase3.Size = new System.Drawing.Size(208, 17);
            this.chbKBase3.TabIndex = 22;
            this.chbKBase3.Text = "LNGUSEKBASEFORCLOSEDTICKET";
            this.chbKBase3.UseVisualStyleBackColor = true;
            // 
            // btnbrowse
            // 
            this.btnbrowse.AutoSize = true;
            this.btnbrowse.Location = new System.Drawing.Point(190, 11);
            this.btnbrowse.Name = "btnbrowse";
            this.btnbrowse.Size = new System.Drawing.Size(29, 23);
            this.btnbrowse.TabIndex = 20;
            this.btnbrowse.Text = "....";
            this.btnbrowse.UseVisualStyleBackColor = true;
            this.btnbrowse.Visible = false;
            this.btnbrowse.Click += new System.EventHandler(this.btnbrowse_Click);
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.Location = new System.Drawing.Point(190, 11);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 21;
            this.btnReset.Text = "LNGRESET";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Visible = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // txtKbaseforOl
            // 
            this.txtKbaseforOl.BackColor = System.Drawing.Color.White;
            this.txtKbaseforOl.Enabled = false;
            this.txtKbaseforOl.Location = new System.Drawing.Point(225, 14);
            this.txtKbaseforOl.Name = "txtKbaseforOl";
            this.txtKbaseforOl.Size = new System.Drawing.Size(12, 20);
            this.txtKbaseforOl.TabIndex = 19;
            this.txtKbaseforOl.Visible = false;
            // 
            // lblLink
            // 
            this.lblLink.Location = new System.Drawing.Point(172, 16);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(12, 13);
            this.lblLink.TabIndex = 0;
            this.lblLink.TabStop = true;
            this.lblLink.Text = "www.vendor.example/products/Outlook/KBase/";
            this.lblLink.Visible = false;
            this.lblLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLink_LinkClicked);
            // 
            // gbAutonotification
            // 
            this.gbAutonotification.AutoSize = true;
            this.gbAutonotification.Controls.Add(this.txtToBeNotifiedAddress);
            this.gbAutonotification.Controls.Add(this.btnPickfromAddressBook);
            this.gbAutonotification.Controls.Add(this.chksendmailDistributionList);
            this.gbAutonotification.Controls.Add(this.chkAutoEmailResponsibleReply);
            this.gbAutonotification.Controls.Add(this.chkCreatedTicketCaller);
            this.gbAutonotification.Controls.Add(this.chkClosenTicketCaller);
            this.gbAutonotification.Location = new System.Drawing.Point(304, 110);
            this.gbAutonotification.Margin = new System.Windows.Forms.Padding(0);
            this.gbAutonotification.Name = "gbAutonotification";
            this.gbAutonotification.Padding = new System.Windows.Forms.Padding(0);
            this.gbAutonotification.Size = new System.Drawing.Size(440, 250);
            this.gbAutonotification.TabIndex = 12;
            this.gbAutonotification.TabStop = false;
            this.gbAutonotification.Text = "LNGAUTOMATICNOTIFICATIONSETTINGS";
            // 
            // txtToBeNotifiedAddress
            // 
            this.txtToBeNotifiedAddress.BackColor = System.Drawing.Color.White;
            this.txtToBeNotifiedAddress.Location = new System.Drawing.Point(11, 121);
            this.txtToBeNotifiedAddress.Margin = new System.Windows.Forms.Padding(2);
            this.txtToBeNotifiedAddress.Name = "txtToBeNotifiedAddress";
            this.txtToBeNotifiedAddress.Size = new System.Drawing.Size(274, 77);
            this.txtToBeNotifiedAddress.TabIndex = 17;
            this.txtToBeNotifiedAddress.Text = "";
            // 
            // btnPickfromAddressBook
            // 
            this.btnPickfromAddressBook.Location = new System.Drawing.Point(289, 133);
            this.btnPickfromAddressBook.Margin = new System.Windows.Forms.Padding(2);
            this.btnPickfromAddressBook.Name = "btnPickfromAddressBook";
            this.btnPickfromAddressBook.Size = new System.Drawing.Size(141, 54);
            this.btnPickfromAddressBook.TabIndex = 18;
            this.btnPickfromAddressBook.Text = "LNGPICKFROMADDRESSBOOK";
            this.btnPickfromAddressBook.UseVisualStyleBackColor = true;
            this.btnPickfromAddressBook.Click += new System.EventHandler(this.btnPickfromAddressBook_Click);
            // 
            // chksendmailDistributionList
            // 
            this.chksendmailDistributionList.Location = new System.Drawing.Point(11, 91);
            this.chksendmailDistributionList.Margin = new System.Windows.Forms.Padding(2);
            this.chksendmailDistributionList.Name = "chksendmailDistributionList";
            this.chksendmailDistributionList.Size = new System.Drawing.Size(416, 22);
            this.chksendmailDistributionList.TabIndex = 15;
            this.chksendmailDistributionList.Text = "LNGENABLENOTIFICATIONEMAILTOUSER";
            this.chksendmailDistributionList.UseVisualStyleBackColor = true;
            this.chksendmailDistributionList.CheckedChanged += new System.EventHandler(this.chksendmailDistributionList_CheckedChanged);
            // 
            // chkAutoEmailResponsibleReply
            // 
            this.chkAutoEmailResponsibleReply.AutoSize = true;
            this.chkAutoEmailResponsibleReply.Location = new System.Drawing.Point(11, 70);
            this.chkAutoEmailResponsibleReply.Margin = new System.Windows.Forms.Padding(2);
            this.chkAutoEmailResponsibleReply.Name = "chkAutoEmailResponsibleReply";
            this.chkAutoEmailResponsibleReply.Size = new System.Drawing.Size(158, 17);
            this.chkAutoEmailResponsibleReply.TabIndex = 14;
            this.chkAutoEmailResponsibleReply.Text = "LNGREPLYNOTIFICATION";
            this.chkAutoEmailResponsibleReply.UseVisualStyleBackColor = true;
            // 
            // chkCreatedTicketCaller
            // 
            this.chkCreatedTicketCaller.AutoSize = true;
            this.chkCreatedTicketCaller.Location = new System.Drawing.Point(11, 49);
            this.chkCreatedTicketCaller.Margin = new System.Windows.Forms.Padding(2);
            this.chkCreatedTicketCaller.Name = "chkCreatedTicketCaller";
            this.chkCreatedTicketCaller.Size = new System.Drawing.Size(270, 17);
            this.chkCreatedTicketCaller.TabIndex = 13;
            this.chkCreatedTicketCaller.Text = "LNGENABLENEWTICKETNOTIFICATIONCALLER\r\n";
            this.chkCreatedTicketCaller.UseVisualStyleBackColor = true;
            // 
            // chkClosenTicketCaller
            // 
            this.chkClosenTicketCaller.AutoSize = true;
            this.chkClosenTicketCaller.Location = new System.Drawing.Point(11, 28);
            this.chkClosenTicketCaller.Margin = new System.Windows.Forms.Padding(2);
            this.chkClosenTicketCaller.Name = "chkClosenTicketCaller";
            this.chkClosenTicketCaller.Size = new System.Drawing.Size(238, 17);
            this.chkClosenTicketCaller.TabIndex = 12;
            this.chkClosenTicketCaller.Text = "LNGENABLECLOSETICKETNOTIFICATION";
            this.chkClosenTicketCaller.UseVisualStyleBackColor = true;
            // 
            // gbEmailhistory
            // 
            this.gbEmailhistory.AutoSize = true;
            this.gbEmailhistory.Controls.Add(this.chkDeleteSubFolderTicketClosed);
            this.gbEmailhistory.Controls.Add(this.chkSaveMailinSubfolder);
            this.gbEmailhistory.Controls.Add(this.chkSavemailinTicketBody);
            this.gbEmailhistory.Location = new System.Drawing.Point(304, 5);
            this.gbEmailhistory.Margin = new System.Windows.Forms.Padding(0);
            this.gbEmailhistory.Name = "gbEmailhistory";
            this.gbEmailhistory.Padding = new System.Windows.Forms.Padding(0);
            this.gbEmailhistory.Size = new System.Drawing.Size(565, 99);
            this.gbEmailhistory.TabIndex = 10;
            this.gbEmailhistory.TabStop = false;
            this.gbEmailhistory.Text = "LNGEMAILHISTORY";
            // 
            // chkDeleteSubFolderTicketClosed
            // 
            this.chkDeleteSubFolderTicketClosed.AutoSize = true;
            this.chkDeleteSubFolderTicketClosed.Location = new System.Drawing.Point(34, 67);
            this.chkDeleteSubFolderTicketClosed.Margin = new System.Windows.Forms.Padding(2);
            this.chkDeleteSubFolderTicketClosed.Name = "chkDeleteSubFolderTicketClosed";
            this.chkDeleteSubFolderTicketClosed.Size = new System.Drawing.Size(270, 17);
            this.chkDeleteSubFolderTicketClosed.TabIndex = 12;
            this.chkDeleteSubFolderTicketClosed.Text = "LNGDELETESUBFOLDERWHENTICKETCLOSED";
            this.chkDeleteSubFolderTicketClosed.UseVisualStyleBackColor = true;
            // 
            // chkSaveMailinSubfolder
            // 
            this.chkSaveMailinSubfolder.AutoSize = true;
            this.chkSaveMailinSubfolder.Location = new System.Drawing.Point(11, 46);
            this.chkSaveMailinSubfolder.Margin = new System.Windows.Forms.Padding(2);
            this.chkSaveMailinSubfolder.Name = "chkSaveMailinSubfolder";
            this.chkSaveMailinSubfolder.Size = new System.Drawing.Size(191, 17);
            this.chkSaveMailinSubfolder.TabIndex = 11;
            this.chkSaveMailinSubfolder.Text = "LNGSAVEEMAILINSUBFOLDERS";
            this.chkSaveMailinSubfolder.UseVisualStyleBackColor = true;
            this.chkSaveMailinSubfolder.CheckedChanged += new System.EventHandler(this.chkSaveMailinSubfolder_CheckedChanged);
            // 
            // chkSavemailinTicketBody
            // 
            this.chkSavemailinTicketBody.AutoSize = true;
            this.chkSavemailinTicketBody.Location = new System.Drawing.Point(11, 19);
            this.chkSavemailinTicketBody.Margin = new System.Windows.Forms.Padding(2);
            this.chkSavemailinTicketBody.Name = "chkSavemailinTicketBody";
            this.chkSavemailinTicketBody.Size = new System.Drawing.Size(228, 17);
            this.chkSavemailinTicketBody.TabIndex = 10;
            this.chkSavemailinTicketBody.Text = "LNGSAVEMAILHISTORYINTICKETBODY";
            this.chkSavemailinTicketBody.UseVisualStyleBackColor = true;
            // 
            // gbServicehours
            // 
            this.gbServicehours.AutoSize = true;
            this.gbServicehours.Controls.Add(this.lblLunchBreak);
            this.gbServicehours.Controls.Add(this.label20);
            this.gbServicehours.Controls.Add(this.dtLunchHoresEnd);
            this.gbServicehours.Controls.Add(this.dtLunchHoresStart);
            this.gbServicehours.Controls.Add(this.label19);
            this.gbServicehours.Controls.Add(this.dtServiceHouresEnd);
            this.gbServicehours.Controls.Add(this.dtServiceHouresStart);
            this.gbServicehours.Controls.Add(this.chkLunchBreak);
            this.gbServicehours.Controls.Add(this.chkServicehours);
            this.gbServicehours.Controls.Add(this.lblServiceHours);
            this.gbServicehours.Controls.Add(this.lblForm);
            this.gbServicehours.Controls.Add(this.cmbToday);
            this.gbServicehours.Controls.Add(this.cmbFormday);
            this.gbServicehours.Controls.Add(this.lblTo);
            this.gbServicehours.Controls.Add(this.label15);
            this.gbServicehours.Location = new System.Drawing.Point(11, 48);
            this.gbServicehours.Name = "gbServicehours";
            this.gbServicehours.Padding = new System.Windows.Forms.Padding(2);
            this.gbServicehours.Size = new System.Drawing.Size(288, 187);
            this.gbServicehours.TabIndex = 2;
            this.gbServicehours.TabStop = false;
            this.gbServicehours.Text = "LNGSERVICEHOURS";
            // 
            // lblLunchBreak
            // 
            this.lblLunchBreak.AutoSize = true;
            this.lblLunchBreak.Location = new System.Drawing.Point(9, 133);
            this.lblLunchBreak.Name = "lblLunchBreak";
            this.lblLunchBreak.Size = new System.Drawing.Size(102, 13);
            this.lblLunchBreak.TabIndex = 14;
            this.lblLunchBreak.Text = "LNGLUNCHBREAK";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(150, 151);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(10, 13);
            this.label20.TabIndex = 13;
            this.label20.Text = "-";
            // 
            // dtLunchHoresEnd
            // 
            this.dtLunchHoresEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtLunchHoresEnd.Location = new System.Drawing.Point(176, 149);
            this.dtLunchHoresEnd.Name = "dtLunchHoresEnd";
            this.dtLunchHoresEnd.ShowUpDown = true;
            this.dtLunchHoresEnd.Size = new System.Drawing.Size(88, 20);
            this.dtLunchHoresEnd.TabIndex = 9;
            // 
            // dtLunchHoresStart
            // 
            this.dtLunchHoresStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtLunchHoresStart.Location = new System.Drawing.Point(50, 149);
            this.dtLunchHoresStart.Name = "dtLunchHoresStart";
            this.dtLunchHoresStart.ShowUpDown = true;
            this.dtLunchHoresStart.Size = new System.Drawing.Size(88, 20);
            this.dtLunchHoresStart.TabIndex = 8;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(150, 113);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(10, 13);
            this.label19.TabIndex = 10;
            this.label19.Text = "-";
            // 
            // dtServiceHouresEnd
            // 
            this.dtServiceHouresEnd.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtServiceHouresEnd.Location = new System.Drawing.Point(176, 110);
            this.dtServiceHouresEnd.Name = "dtServiceHouresEnd";
            this.dtServiceHouresEnd.ShowUpDown = true;
            this.dtServiceHouresEnd.Size = new System.Drawing.Size(88, 20);
            this.dtServiceHouresEnd.TabIndex = 6;
            // 
            // dtServiceHouresStart
            // 
            this.dtServiceHouresStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtServiceHouresStart.Location = new System.Drawing.Point(50, 110);
            this.dtServiceHouresStart.Name = "dtServiceHouresStart";
            this.dtServiceHouresStart.ShowUpDown = true;
            this.dtServiceHouresStart.Size = new System.Drawing.Size(88, 20);
            this.dtServiceHouresStart.TabIndex = 5;
            // 
            // chkLunchBreak
            // 
            this.chkLunchBreak.AutoSize = true;
            this.chkLunchBreak.Location = new System.Drawing.Point(19, 152);
            this.chkLunchBreak.Name = "chkLunchBreak";
            this.chkLunchBreak.Size = new System.Drawing.Size(15, 14);
            this.chkLunchBreak.TabIndex = 7;
            this.chkLunchBreak.UseVisualStyleBackColor = true;
            this.chkLunchBreak.CheckedChanged += new System.EventHandler(this.chkLunchBreak_CheckedChanged);
            // 
            // chkServicehours
            // 
            this.chkServicehours.AutoSize = true;
            this.chkServicehours.Location = new System.Drawing.Point(18, 112);
            this.chkServicehours.Name = "chkServicehours";
            this.chkServicehours.Size = new System.Drawing.Size(15, 14);
            this.chkServicehours.TabIndex = 4;
            this.chkServicehours.UseVisualStyleBackColor = true;
            this.chkServicehours.CheckedChanged += new System.EventHandler(this.chkServicehours_CheckedChanged);
            // 
            // lblServiceHours
            // 
            this.lblServiceHours.AutoSize = true;
            this.lblServiceHours.Location = new System.Drawing.Point(6, 94);
            this.lblServiceHours.Name = "lblServiceHours";
            this.lblServiceHours.Size = new System.Drawing.Size(114, 13);
            this.lblServiceHours.TabIndex = 5;
            this.lblServiceHours.Text = "LNGSERVICEHOURS";
            // 
            // lblForm
            // 
            this.lblForm.AutoSize = true;
            this.lblForm.Location = new System.Drawing.Point(6, 15);
            this.lblForm.Name = "lblForm";
            this.lblForm.Size = new System.Drawing.Size(60, 13);
            this.lblForm.TabIndex = 4;
            this.lblForm.Text = "LNGFROM";
            // 
            // cmbToday
            // 
            this.cmbToday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbToday.FormattingEnabled = true;
            this.cmbToday.Location = new System.Drawing.Point(9, 70);
            this.cmbToday.Name = "cmbToday";
            this.cmbToday.Size = new System.Drawing.Size(182, 21);
            this.cmbToday.TabIndex = 3;
            // 
            // cmbFormday
            // 
            this.cmbFormday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormday.FormattingEnabled = true;
            this.cmbFormday.Location = new System.Drawing.Point(9, 31);
            this.cmbFormday.Name = "cmbFormday";
            this.cmbFormday.Size = new System.Drawing.Size(182, 21);
            this.cmbFormday.TabIndex = 2;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(6, 55);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(44, 13);
            this.lblTo.TabIndex = 1;
            this.lblTo.Text = "LNGTO";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 16);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(0, 13);
            this.label15.TabIndex = 0;
            // 
            // txtsendEmailform
            // 
            this.txtsendEmailform.Location = new System.Drawing.Point(11, 24);
            this.txtsendEmailform.Name = "txtsendEmailform";
            this.txtsendEmailform.Size = new System.Drawing.Size(288, 20);
            this.txtsendEmailform.TabIndex = 1;
            // 
            // lblSendemailform
            // 
            this.lblSendemailform.AutoSize = true;
            this.lblSendemailform.Location = new System.Drawing.Point(8, 5);
            this.lblSendemailform.Name = "lblSendemailform";
            this.lblSendemailform.Size = new System.Drawing.Size(122, 13);
            this.lblSendemailform.TabIndex = 0;
            this.lblSendemailform.Text = "LNGSENDEMAILFROM";
            // 
            // tabKanban
            // 
            this.tabKanban.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.tabKanban.Controls.Add(this.cmdLaneCustomFields);
            this.tabKanban.Controls.Add(this.groupBox1);
            this.tabKanban.Controls.Add(this.chkRENTERALane);
            this.tabKanban.Location = new System.Drawing.Point(4, 22);
            this.tabKanban.Name = "tabKanban";
            this.tabKanban.Padding = new System.Windows.Forms.Padding(3);
            this.tabKanban.Size = new System.Drawing.Size(752, 400);
            this.tabKanban.TabIndex = 11;
            this.tabKanban.Text = "LNGKANBANVIEW";
            this.tabKanban.UseVisualStyleBackColor = true;
            // 
            // cmdLaneCustomFields
            // 
            this.cmdLaneCustomFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdLaneCustomFields.FormattingEnabled = true;
            this.cmdLaneCustomFields.Location = new System.Drawing.Point(35, 39);
            this.cmdLaneCustomFields.Name = "cmdLaneCustomFields";
            this.cmdLaneCustomFields.Size = new System.Drawing.Size(121, 21);
            this.cmdLaneCustomFields.TabIndex = 15;
            this.cmdLaneCustomFields.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.rbRENTERAColorResponsible);
            this.groupBox1.Controls.Add(this.rbRENTERAColorProject);
            this.groupBox1.Location = new System.Drawing.Point(16, 67);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(565, 93);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "LNGCOLORASSOCIATION";
            // 
            // rbRENTERAColorResponsible
            // 
            this.rbRENTERAColorResponsible.AutoSize = true;
            this.rbRENTERAColorResponsible.Location = new System.Drawing.Point(24, 39);
            this.rbRENTERAColorResponsible.Name = "rbRENTERAColorResponsible";
            this.rbRENTERAColorResponsible.Size = new System.Drawing.Size(209, 17);
            this.rbRENTERAColorResponsible.TabIndex = 1;
            this.rbRENTERAColorResponsible.TabStop = true;
            this.rbRENTERAColorResponsible.Text = "LNGRESPONSIBLEFORTASKCOLOR";
            this.rbRENTERAColorResponsible.UseVisualStyleBackColor = true;
            // 
            // rbRENTERAColorProject
            // 
            this.rbRENTERAColorProject.AutoSize = true;
            this.rbRENTERAColorProject.Checked = true;
            this.rbRENTERAColorProject.Location = new System.Drawing.Point(24, 16);
            this.rbRENTERAColorProject.Name = "rbRENTERAColorProject";
            this.rbRENTERAColorProject.Size = new System.Drawing.Size(185, 17);
            this.rbRENTERAColorProject.TabIndex = 0;
            this.rbRENTERAColorProject.TabStop = true;
            this.rbRENTERAColorProject.Text = "LNGINCIDENTFORTASKCOLOR";
            this.rbRENTERAColorProject.UseVisualStyleBackColor = true;
            this.rbRENTERAColorProject.CheckedChanged += new System.EventHandler(this.rbRENTERAColorProject_CheckedChanged);
            // 
            // chkRENTERALane
            // 
            this.chkRENTERALane.AutoSize = true;
            this.chkRENTERALane.Enabled = false;
            this.chkRENTERALane.Location = new System.Drawing.Point(16, 22);
            this.chkRENTERALane.Margin = new System.Windows.Forms.Padding(2);
            this.chkRENTERALane.Name = "chkRENTERALane";
            this.chkRENTERALane.Size = new System.Drawing.Size(188, 17);
            this.chkRENTERALane.TabIndex = 12;
            this.chkRENTERALane.Text = "LNGUSECUSTOMFIELDASLANE";
            this.chkRENTERALane.UseVisualStyleBackColor = true;
            this.chkRENTERALane.CheckedChanged += new System.EventHandler(this.chkRENTERALane_CheckedChanged);
            // 
            // btnLicense
            // 
            this.btnLicense.AutoSize = true;
            this.btnLicense.Location = new System.Drawing.Point(406, 28);
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.Size = new System.Drawing.Size(118, 27);
            this.btnLicense.TabIndex = 4;
            this.btnLicense.Text = "LNGlICENSE";
            this.btnLicense.UseVisualStyleBackColor = true;
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // chkAdvanced
            // 
            this.chkAdvanced.AutoSize = true;
            this.chkAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.chkAdvanced.Location = new System.Drawing.Point(12, 444);
            this.chkAdvanced.Name = "chkAdvanced";
            this.chkAdvanced.Size = new System.Drawing.Size(107, 17);
            this.chkAdvanced.TabIndex = 3;
            this.chkAdvanced.Text = "LNGADVANCED";
            this.chkAdvanced.UseVisualStyleBackColor = false;
            this.chkAdvanced.CheckedChanged += new System.EventHandler(this.chkAdvanced_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::LORDEVOSettings.Properties.Resources._600x3902;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.imgLogo);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.lblWebLink);
            this.panel1.Controls.Add(this.btnLicense);
            this.panel1.Location = new System.Drawing.Point(0, 463);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(785, 68);
            this.panel1.TabIndex = 7;
            // 
            // imgLogo
            // 
            this.imgLogo.BackColor = System.Drawing.Color.Transparent;
            this.imgLogo.BackgroundImage = global::LORDEVOSettings.Properties.Resources.LORDEVO_logo;
            this.imgLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.imgLogo.Location = new System.Drawing.Point(12, 7);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.Size = new System.Drawing.Size(201, 52);
            this.imgLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgLogo.TabIndex = 5;
            this.imgLogo.TabStop = false;
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = global::LORDEVOSettings.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(784, 531);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chkAdvanced);
            this.Controls.Add(this.tbsSettings);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Folder HelpDesk LNGSETTINGS";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSettings_FormClosed);
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.tbsSettings.ResumeLayout(false);
            this.tabIncident.ResumeLayout(false);
            this.tabIncident.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabResponsibles.ResumeLayout(false);
            this.tabResponsibles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabCallerCategory.ResumeLayout(false);
            this.tabCallerCategory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabCaller.ResumeLayout(false);
            this.tabCaller.PerformLayout();
            this.tabEmailFolder.ResumeLayout(false);
            this.tabEmailFolder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabTemplates.ResumeLayout(false);
            this.tabTemplates.PerformLayout();
            this.tabFAQ.ResumeLayout(false);
            this.tabFAQ.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.tabTicketFromSettings.ResumeLayout(false);
            this.tabTicketFromSettings.PerformLayout();
            this.gbnonexistentValues.ResumeLayout(false);
            this.gbnonexistentValues.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.gbOtherOptions.ResumeLayout(false);
            this.gbOtherOptions.PerformLayout();
            this.gbDefaultValue.ResumeLayout(false);
            this.gbDefaultValue.PerformLayout();
            this.gbCustomFields.ResumeLayout(false);
            this.gbCustomFields.PerformLayout();
            this.tabSignature.ResumeLayout(false);
            this.tabSignature.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.tabOtherSettings.ResumeLayout(false);
            this.tabOtherSettings.PerformLayout();
            this.gbLORDEVOOnlineForm.ResumeLayout(false);
            this.gbLORDEVOOnlineForm.PerformLayout();
            this.gbKBasefoOL.ResumeLayout(false);
            this.gbKBasefoOL.PerformLayout();
            this.gbAutonotification.ResumeLayout(false);
            this.gbAutonotification.PerformLayout();
            this.gbEmailhistory.ResumeLayout(false);
            this.gbEmailhistory.PerformLayout();
            this.gbServicehours.ResumeLayout(false);
            this.gbServicehours.PerformLayout();
            this.tabKanban.ResumeLayout(false);
            this.tabKanban.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
