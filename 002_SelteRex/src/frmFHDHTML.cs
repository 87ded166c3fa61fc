/*
 * Hosts a ticket form inside an Outlook post item window. A WebBrowser shows an HTML ticket page
 * from the configured network folder, surrounded by a toolbar, a work-description tab and an
 * optional sent/received email tab. Loading only arms a short timer, and its first tick runs
 * StartUp. StartUp reads the active inspector's post item and checks that the shared settings
 * lists exist. It then navigates the page, builds the toolbar, keeps or drops the email tab, reads
 * stored work descriptions and hooks inspector events before releasing the item. Fill_Caller_Info
 * and SetCallerTelephone push the chosen caller's details back into the page's inputs and
 * dropdowns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using bs365;
using mshtml;
using System.Threading;
using LORDEVOCommonCodes;

namespace SelteRex
{
    public partial class frmFHDHTML : AddinExpress.OL.ADXOlForm
    {


        #region "Variables"
        private bool IsSentFocus = true;

        private bool IsChanged = false;

        /// <summary>
        /// Full comment text of the caller handled last. Fill_Caller_Info sets it to the caller's
        /// Comment, or to empty for an unknown name, and passes it to SetCallerComment.
        /// </summary>
        private string strFullCallerCommnet = "";

        public bool IsReadOnly { get; set; }
        private Boolean _IgnoreSavetoDB;
        private Boolean blnNewTicket;

        //variables for getting Element from webbrowser control
        private HTMLSelectElementEvents_Event objDDCallerName;
        private HTMLSelectElementEvents_Event objDDCallerCategory;
        private HTMLSelectElementEvents_Event objDDCustomStatus;
        private HTMLSelectElementEvents_Event objDDProblemType;
        private HTMLSelectElementEvents_Event objDDResponsible;
        private HTMLButtonElementEvents_Event objimgCalender;
        private HTMLButtonElementEvents_Event objImgEmailCaller;
        private HTMLButtonElementEvents_Event objImgEmailResponsible;
        private HTMLButtonElementEvents_Event objCallerPhoneEvent;
        private HTMLButtonElementEvents_Event objCmdPickCaller;

        /// <summary>
        /// Caller email input, looked up by id at the start of each Fill_Caller_Info call and set
        /// back to null at its end, so it holds an element only while that method runs.
        /// </summary>
        private HtmlElement objCallerEmail;
        /// <summary>
        /// Caller phone input, with the same lifetime as objCallerEmail: fetched and cleared within
        /// each Fill_Caller_Info call.
        /// </summary>
        private HtmlElement objCallerPhone;

        /// <summary>
        /// Work descriptions of the open item. GetWorkDescription replaces this with a new empty
        /// collection on every call and fills it only for an item that has already been saved.
        /// </summary>
        private LORDEVOCommonCodes.cWorkDescs objWorkDescs;


        private HtmlElement areaCaller;
        /// <summary>
        /// Anchor with id "atagCallerPhone" that wraps the phone image; SetCallerTelephone fetches
        /// it afresh on every call before rewriting its HTML.
        /// </summary>
        private HtmlElement areaCallerPhone;

        /// <summary>
        /// Helper created in the constructor and used here to read item properties: the "Add to KB"
        /// flag and the "Workdescriptions" long property.
        /// </summary>
        private bs365.cOutlookCode objOL;
        private bs365.cAddLoader objLoader;
        /// <summary>
        /// When true, StartUp first asks the add-in to enable editing in the post item, then clears
        /// this flag and runs again through the normal path.
        /// </summary>
        private bool AppEditMode = false;
        private cInspectorEvents objCurrevent;

        #endregion

        #region "Controls"
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip tbLORDEVOTicket;
        private System.Windows.Forms.ImageList ilToolBar;
        private System.Windows.Forms.ImageList imgEmails;
        private System.Windows.Forms.ContextMenuStrip menuemailview;
        private System.Windows.Forms.ToolStripMenuItem menuemailOpen;
        private System.Windows.Forms.ToolStripMenuItem menuemailCopyemail;
        private System.Windows.Forms.ToolStripMenuItem menuemailDelete;
        private System.Windows.Forms.TabPage tabSendRecieve;
        private System.Windows.Forms.Label lblRecieve;
        private System.Windows.Forms.Label lblSent;
        private System.Windows.Forms.TabPage tabWorkDesc;
        private System.Windows.Forms.TextBox txtWorkAddDesc;
        private System.Windows.Forms.TextBox txtWorkDesc;
        private System.Windows.Forms.Button btnAddWork;
        private System.Windows.Forms.TabPage tabLORDEVOProperties;
        private System.Windows.Forms.WebBrowser webProperties;
        private System.Windows.Forms.TabControl tabInspector;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblMinutesWorked;
        private System.Windows.Forms.DataGridView dgvReceiveEmail;
        private System.Windows.Forms.DataGridView dgvSentEmail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtWorkMins;
        private System.Windows.Forms.Timer timStartUP;
        #endregion

        /// <summary>
        /// objOL is created here, so it exists before the Load handler arms the timer whose tick
        /// leads to the helpers that read item properties.
        /// </summary>
        public frmFHDHTML()
        {
            InitializeComponent();
            objOL = new cOutlookCode();
        }
        private bool SavinginProgress = false;

        /// <summary>
        /// Plain flag backed by _IgnoreSavetoDB; the setter only assigns the value and swallows
        /// anything thrown.
        /// </summary>
        public Boolean IgnoreSavetoDB
        {
            get
            {
                return _IgnoreSavetoDB;
            }
            set
            {
                try
                {
                    _IgnoreSavetoDB = value;
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns the item shown in Outlook's active inspector when that item is a post item.
        /// Returns null when there is no inspector, the inspector has no item, the item is of
        /// another type, LogAndCheck refuses, or a call throws. StartUp releases the returned COM
        /// reference with Marshal.ReleaseComObject after use.
        /// </summary>
        private Outlook._PostItem LoadCurrentItem()
        {
            if (!cCommonFunctions.LogAndCheck("LoadCurrentItem", "FolderHelpDeskClientTool.frmFHDHTML")) return null;

            try
            {
                Outlook._PostItem ObjItem = null;
                // ActiveInspector is queried again at every check instead of being stored, so each
                // test reads the inspector active at that moment.
                if (cCommonFunctions.OutlookApp.ActiveInspector() != null)
                {
                    if (cCommonFunctions.OutlookApp.ActiveInspector().CurrentItem != null)
                    {
                        if (cCommonFunctions.OutlookApp.ActiveInspector().CurrentItem is Outlook._PostItem)
                        {
                            ObjItem = cCommonFunctions.OutlookApp.ActiveInspector().CurrentItem as Outlook._PostItem;
                        }
                    }
                }
                return ObjItem;
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips the current frame and keeps file and line details, so
                // the trace handed to cErrorHandling starts at this method's caller; the same
                // pattern is used in every catch below.
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return null;
            }
        }

        /// <summary>
        /// The Load handler does no Outlook work itself: it applies translated captions, renames
        /// the properties tab and arms timStartUP so StartUp runs after loading finishes.
        /// </summary>
        private void frmLORDEVOProperties_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmLORDEVOProperties_Load", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                LORDEVOCommonCodes.cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                // Every occurrence of the application name in the tab caption is replaced, so a
                // caption "<name> Properties" becomes "Folder HelpDesk Properties".
                this.tabLORDEVOProperties.Text = this.tabLORDEVOProperties.Text.Replace(cCommonFunctions.ApplicationName, "Folder HelpDesk");


                //it waits until the HTML page being load
                this.timStartUP.Interval = 20;
                // With a 20 ms interval, the first tick comes shortly after the Load event has
                // returned, on the UI thread.
                this.timStartUP.Enabled = true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Prepares the whole form for the open post item; does nothing when there is no post item.
        /// In edit mode it first enables editing, then calls itself once more to take the normal
        /// path.
        /// </summary>
        private void StartUp()
        {
            if (!cCommonFunctions.LogAndCheck("StartUp", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                if (!AppEditMode)
                {

                    SetToolStripItemText();
                    Outlook._PostItem ObjPost = LoadCurrentItem();

                    if (ObjPost != null)
                    {

                        // The global product name is set before the settings check, so the message
                        // and any later shared code already see "Folder HelpDesk".
                        cCommonFunctions.ProductName = "Folder HelpDesk";


                        // All five shared lists (callers, caller categories, statuses, problem
                        // types and responsibles) must be loaded. If any one is null, the ticket
                        // is not shown and the item window is closed instead.
                        if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers == null || LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objCallerCategory == null || LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objStatuses == null || LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objProblemTypes == null || LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles == null)
                        {
                            // The translated text carries placeholders: "[PRODUCT]" becomes
                            // "Folder HelpDesk" and each "<BR>" becomes a line break.
                            string Message = LORDEVOCommonCodes.cCommonVariables.objLang.LNGLOADSETTINGSFAILED.Replace("[PRODUCT]", "Folder HelpDesk").Replace("<BR>", Environment.NewLine);
                            cCommonFunctions.ShowMessageBox(Message, MessageBoxButtons.OK);

                            // An empty EntryID means the item was never stored, so its window is
                            // closed with discard; an item that already exists is closed with
                            // save.
                            if (string.IsNullOrEmpty(ObjPost.EntryID))
                            {
                                ObjPost.Close(Outlook.OlInspectorClose.olDiscard);
                            }
                            else
                            {
                                ObjPost.Close(Outlook.OlInspectorClose.olSave);
                            }
                            if (ObjPost != null)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjPost);
                                ObjPost = null;
                            }
                            return;
                        }

                        // Navigate only starts loading, so the page keeps loading while the
                        // toolbar, tabs and work descriptions are prepared below.
                        LoadHTMLPage();
                        AddToolbarButtons(ObjPost);

                        AddTabes();

                        GetWorkDescription(ObjPost);

                        // The item is handed to ConnrettoInspectorEvent as the last step, before
                        // this method's reference is released.
                        ConnrettoInspectorEvent(ObjPost);

                        // The COM reference is released only after every helper that takes the
                        // item has run. GC.Collect follows so other pending wrappers get collected
                        // too.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjPost);
                        ObjPost = null;
                        GC.Collect();
                    }
                }
                else
                {
                    // AddinModule is cast to the add-in's own module to reach objAddinMethods.
                    // Clearing AppEditMode before the recursive call makes that call take the
                    // normal path, so the recursion goes one level deep.
                    AddinModule ThisAddin = (AddinModule)AddinModule;
                    if (ThisAddin != null)
                    {
                        ThisAddin.objAddinMethods.EnableEditinPostItem(ThisAddin, cCommonFunctions.ObjOutlookVersion);
                        AppEditMode = false;
                        StartUp();
                    }
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// The timer is disabled before anything else, so StartUp runs once per arming even if it
        /// throws or takes longer than the 20 ms interval.
        /// </summary>
        private void timStartUP_Tick(object sender, EventArgs e)
        {
            timStartUP.Enabled = false;
            if (!cCommonFunctions.LogAndCheck("timStartUP_Tick", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                StartUp();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        private void LoadHTMLPage()
        {
            if (!cCommonFunctions.LogAndCheck("LoadHTMLPage", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                // Any trailing slash is removed from the configured network path before the page
                // name is appended, so "\\server\share\" and "\\server\share" both give
                // "\\server\share\LORDEVOTicketForm.htm".
                string strNetWorkPath = cCommonFunctions.ClearEndSlash(LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);

                // The page file name is fixed; the elements that Fill_Caller_Info and
                // SetCallerTelephone read exist only after this document has loaded.
                webProperties.Navigate(strNetWorkPath + "\\LORDEVOTicketForm.htm");

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Localizes the three entries of the email context menu, matched by their Name; items with
        /// other names keep their text.
        /// </summary>
        private void SetToolStripItemText()
        {
            if (!cCommonFunctions.LogAndCheck("SetToolStripItemText", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                foreach (ToolStripItem Item in menuemailview.Items)
                {
                    if (Item.Name == "menuemailOpen")
                    {
                        Item.Text = LORDEVOCommonCodes.cCommonVariables.objLang.LNGOPEN;
                    }
                    else if (Item.Name == "menuemailCopyemail")
                    {
                        Item.Text = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCOPY;
                    }
                    else if (Item.Name == "menuemailDelete")
                    {
                        Item.Text = LORDEVOCommonCodes.cCommonVariables.objLang.LNGDELETE;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Reads the item's stored work descriptions into a fresh objWorkDescs. Only items with an
        /// EntryID are read, so a new item or a null argument leaves the collection empty.
        /// </summary>
        private void GetWorkDescription(Outlook._PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("GetWorkDescription", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                objWorkDescs = new LORDEVOCommonCodes.cWorkDescs();

                if (ObjPost != null)
                {
                    if (!string.IsNullOrEmpty(ObjPost.EntryID))
                    {
                        // The descriptions are stored as one long text property;
                        // objWorkDescs.FromString turns that text back into the collection.
                        string strDescription = objOL.GetOLLongProperty(ObjPost, "Workdescriptions");
                        objWorkDescs.FromString(strDescription);
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Lays out the form at a fixed width of 415. It also splits the height left on the
        /// send/receive tab evenly between the sent and received grids.
        /// </summary>
        private void SetHTMLFormAndTabSize()
        {
            if (!cCommonFunctions.LogAndCheck("SetHTMLFormAndTabSize", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            int intTop;
            try
            {
                this.Width = 415;
                tbLORDEVOTicket.Width = this.Width;
                tbLORDEVOTicket.Height = 40;
                tbLORDEVOTicket.AutoSize = false;

                tabInspector.Width = this.Width;
                webProperties.Width = tabInspector.Width;

                // The labels' band is counted twice and 120 more is reserved. Example: Height 600,
                // lblSent.Top 5, lblSent.Height 15 gives 600 - (40 + 120) = 440, so each grid gets
                // 220.
                int totalheight = this.Height - ((2 * (lblSent.Top + lblSent.Height)) + 120);
                int halfheight = totalheight / 2;
                dgvSentEmail.Top = lblSent.Top + lblSent.Height + 5;
                dgvSentEmail.Height = halfheight;
                dgvSentEmail.Width = this.Width - 12;
                dgvSentEmail.Left = 1;
                // Continuing the example: the sent grid starts at 25 and ends at 245, so
                // lblRecieve starts 5 px lower at 250, and the received grid starts directly under
                // it.
                lblRecieve.Top = dgvSentEmail.Top + dgvSentEmail.Height + 5;
                dgvReceiveEmail.Top = lblRecieve.Top + lblRecieve.Height;
                dgvReceiveEmail.Height = halfheight;
                dgvReceiveEmail.Width = this.Width - 12;
                dgvReceiveEmail.Left = 1;
                intTop = tbLORDEVOTicket.Top + tbLORDEVOTicket.Height;
                tabInspector.Top = intTop;
                txtWorkDesc.Height = tabWorkDesc.Height - 68;
                // Stretches the button so its right edge meets the text box's right edge. Example:
                // Left 10, Width 300 and button Left 210 give a width of 100.
                btnAddWork.Width = txtWorkDesc.Left + txtWorkDesc.Width - btnAddWork.Left;

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Rebuilds the toolbar as nine square image buttons separated by separators. The KB
        /// button's checked state mirrors the item's "Add to KB" property.
        /// </summary>
        private void AddToolbarButtons(Outlook._PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("AddToolbarButtons", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            int intWidth;

            try
            {
                tbLORDEVOTicket.Items.Clear();
                // Each button is one twelfth of the toolbar width, and its margin is a twentieth
                // of that. Example: a 415 px toolbar gives 34 px buttons with a margin of 1.
                intWidth = tbLORDEVOTicket.Width / 12;

                // ToolStrip turns the text "-" into a separator and "" into an empty button. So
                // indices 0, 2, 4, 6, 8 and 10 are buttons, and the odd indices are separators.
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");


                bool blnKB = false;
                // "Add to KB" is read as a yes/no user property with false as its default; the
                // result is cast straight to bool.
                if (((bool)(objOL.getOutlookItemUserPropety(ObjPost, "Add to KB", false, Outlook.OlUserPropertyType.olYesNo))) == true)
                {
                    blnKB = true;
                }

                ToolStripButton btnKB = new ToolStripButton();
                btnKB.Name = "addToKabse";
                btnKB.ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGADDTOKB;
                btnKB.Image = ilToolBar.Images[5];
                btnKB.DisplayStyle = ToolStripItemDisplayStyle.Image;
                // CheckOnClick makes the button a toggle; the code below only sets its starting
                // state from the stored flag.
                btnKB.CheckOnClick = true;
                btnKB.AutoSize = false;
                btnKB.Width = intWidth;
                btnKB.Height = intWidth;
                btnKB.Margin = new Padding(intWidth / 20);

                if (blnKB == true)
                {
                    btnKB.Checked = true;
                    btnKB.CheckState = CheckState.Checked;
                }
               
                else
                {
                    btnKB.Checked = false;
                    btnKB.CheckState = CheckState.Unchecked;
                }
                // The KB button lands at index 12, so print and delete fall at 14 and 16. Adding
                // or removing any earlier item shifts every index used below.
                tbLORDEVOTicket.Items.Add(btnKB);
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");
                tbLORDEVOTicket.Items.Add("-");
                tbLORDEVOTicket.Items.Add("");


                // Tooltip order: 0 save and close, 2 save, 4 close, 6 task, 8 FAQ reply, 10
                // forward, 14 print, 16 delete.
                tbLORDEVOTicket.Items[0].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGSAVENCLOSE;
                tbLORDEVOTicket.Items[2].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGSAVE;
                tbLORDEVOTicket.Items[4].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCLOSE;
                tbLORDEVOTicket.Items[6].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGTASK;
                tbLORDEVOTicket.Items[8].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGFAQREPLY;
                tbLORDEVOTicket.Items[10].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGFORWARDTICKET;
                tbLORDEVOTicket.Items[14].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGPRINT;
                tbLORDEVOTicket.Items[16].ToolTipText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGDELETETICKET;

                // Images are taken from ilToolBar by fixed position. Indices 0–4 and 6–8 go to
                // these buttons and 5 to the KB button, so the image list order must match.
                tbLORDEVOTicket.Items[0].Image = ilToolBar.Images[7];
                tbLORDEVOTicket.Items[2].Image = ilToolBar.Images[0];
                tbLORDEVOTicket.Items[4].Image = ilToolBar.Images[1];
                tbLORDEVOTicket.Items[6].Image = ilToolBar.Images[2];
                tbLORDEVOTicket.Items[8].Image = ilToolBar.Images[3];
                tbLORDEVOTicket.Items[10].Image = ilToolBar.Images[4];
                tbLORDEVOTicket.Items[14].Image = ilToolBar.Images[8];
                tbLORDEVOTicket.Items[16].Image = ilToolBar.Images[6];

                tbLORDEVOTicket.Items[0].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[2].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[4].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[6].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[8].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[10].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[14].Margin = new Padding(intWidth / 20);
                tbLORDEVOTicket.Items[16].Margin = new Padding(intWidth / 20);

                // The KB button was sized when it was created; these lines give the other eight
                // buttons the same intWidth square.
                tbLORDEVOTicket.Items[16].AutoSize = false;
                tbLORDEVOTicket.Items[16].Width = intWidth;
                tbLORDEVOTicket.Items[16].Height = intWidth;
                tbLORDEVOTicket.Items[14].AutoSize = false;
                tbLORDEVOTicket.Items[14].Width = intWidth;
                tbLORDEVOTicket.Items[14].Height = intWidth;
                tbLORDEVOTicket.Items[10].AutoSize = false;
                tbLORDEVOTicket.Items[10].Width = intWidth;
                tbLORDEVOTicket.Items[10].Height = intWidth;
                tbLORDEVOTicket.Items[8].AutoSize = false;
                tbLORDEVOTicket.Items[8].Width = intWidth;
                tbLORDEVOTicket.Items[8].Height = intWidth;
                tbLORDEVOTicket.Items[6].AutoSize = false;
                tbLORDEVOTicket.Items[6].Width = intWidth;
                tbLORDEVOTicket.Items[6].Height = intWidth;
                tbLORDEVOTicket.Items[4].AutoSize = false;
                tbLORDEVOTicket.Items[4].Width = intWidth;
                tbLORDEVOTicket.Items[4].Height = intWidth;
                tbLORDEVOTicket.Items[2].AutoSize = false;
                tbLORDEVOTicket.Items[2].Width = intWidth;
                tbLORDEVOTicket.Items[2].Height = intWidth;
                tbLORDEVOTicket.Items[0].AutoSize = false;
                tbLORDEVOTicket.Items[0].Width = intWidth;
                tbLORDEVOTicket.Items[0].Height = intWidth;



            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Decides whether the sent/received tab stays. The tab is kept only when OtherSettings
        /// exists and its "EmailSubFolders" value is 1; in every other case it is removed.
        /// </summary>
        private void AddTabes()
        {
            if (!cCommonFunctions.LogAndCheck("AddTabes", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                bool blnAddEmailFolders = true;

                if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings != null)
                {
                    if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.Integer) == 1)
                    {
                        blnAddEmailFolders = false;
                    }
                }
                if (blnAddEmailFolders == true)
                {
                    tabInspector.TabPages.Remove(tabSendRecieve);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Copies a caller's details into the HTML page: email, phone, phone link, category,
        /// comment and, when empty, responsible. For an unknown name it clears email, phone and
        /// comment and selects the blank category option.
        /// </summary>
        private void Fill_Caller_Info(string strCallerName)
        {

            if (!cCommonFunctions.LogAndCheck("Fill_Caller_Info", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                HtmlElement AddNewOption;
                bool blnFound;
                LORDEVOCommonCodes.cCaller objCaller = null;

                blnFound = false;
                // An empty name returns before the page is touched, so every field keeps its
                // current value.
                if (string.IsNullOrEmpty(strCallerName) == true) return;

                objCallerEmail = webProperties.Document.GetElementById("Caller email");
                objCallerPhone = webProperties.Document.GetElementById("Caller phone");

                // The name must match a Callers key exactly; a name not found falls through to the
                // clearing branch.
                if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(strCallerName) == true)
                {
                    objCaller = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList[strCallerName];
                }



                if (objCaller != null)
                {
                    objCallerEmail.SetAttribute("value", objCaller.Email);
                    objCallerPhone.SetAttribute("value", objCaller.Telephone);
                    SetCallerTelephone(objCaller.Telephone);
                    var HTMLddCategory = webProperties.Document.GetElementById("Caller category");
                    if (HTMLddCategory != null)
                    {
                        foreach (HtmlElement Item in HTMLddCategory.Children)
                        {
                            // Options are matched on their exact, case-sensitive display text, and
                            // the first match is selected.
                            if (Item.InnerText == objCaller.Category)
                            {
                                Item.SetAttribute("Selected", Boolean.TrueString);
                                blnFound = true;
                                break;
                            }
                        }
                        // When no option matches, one is added. Example: for a caller category
                        // "Sales" missing from the list, a new "Sales" option is appended and
                        // selected.
                        if (blnFound == false)
                        {
                            //Add new option
                            AddNewOption = webProperties.Document.CreateElement("OPTION");
                            AddNewOption.InnerText = objCaller.Category;
                            AddNewOption.SetAttribute("Selected", Boolean.TrueString);
                            HTMLddCategory.AppendChild(AddNewOption);
                        }
                    }

                    strFullCallerCommnet = objCaller.Comment;
                    SetCallerComment(strFullCallerCommnet);

                    var ddResponsible = webProperties.Document.GetElementById("Responsible");
                    if (ddResponsible != null)
                    {
                        // The responsible is filled in only when nothing is selected yet, so a
                        // choice already made in the page is kept.
                        string value = GetHTMLDDSelectedValue(ddResponsible);
                        if (string.IsNullOrEmpty(value) == true)
                        {
                            blnFound = false;
                            foreach (HtmlElement Item in ddResponsible.Children)
                            {
                                if (Item.InnerText == objCaller.Responsible)
                                {
                                    Item.SetAttribute("Selected", Boolean.TrueString);
                                    blnFound = true;
                                    break;
                                }
                            }
                            if (blnFound == false)
                            {
                                //Add new option
                                AddNewOption = webProperties.Document.CreateElement("OPTION");
                                AddNewOption.InnerText = objCaller.Responsible;
                                AddNewOption.SetAttribute("Selected", Boolean.TrueString);
                                ddResponsible.AppendChild(AddNewOption);
                            }
                        }
                    }
                }
                else
                {
                    // For an unknown caller, email and phone are emptied and the phone link is
                    // left as it was; the responsible dropdown is not touched.
                    objCallerEmail.SetAttribute("value", "");
                    objCallerPhone.SetAttribute("value", "");
                    var HTMLddCategory = webProperties.Document.GetElementById("Caller category");
                    if (HTMLddCategory != null)
                    {
                        foreach (HtmlElement Item in HTMLddCategory.Children)
                        {
                            // The first option with empty text is selected; if there is none, the
                            // category selection stays unchanged.
                            if (Item.InnerText == "" || Item.InnerText == null)
                            {
                                Item.SetAttribute("Selected", Boolean.TrueString);
                                blnFound = true;
                                break;
                            }
                        }

                    }
                    strFullCallerCommnet = "";
                    SetCallerComment(strFullCallerCommnet);
                }
                // The element references are dropped after use, so the fields hold nothing between
                // calls.
                AddNewOption = null;
                objCallerEmail = null;
                objCallerPhone = null;


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Shows or hides the phone image link. For a non-empty number it makes sure the image
        /// exists and sets its alt text. For an empty number it replaces the anchor with an empty
        /// one. Exceptions are swallowed without being passed to cErrorHandling.
        /// </summary>
        private void SetCallerTelephone(string strTelephoneNo)
        {
            if (!cCommonFunctions.LogAndCheck("SetCallerTelephone", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                areaCallerPhone = null;
                areaCallerPhone = webProperties.Document.GetElementById("atagCallerPhone");

                if (!string.IsNullOrEmpty(strTelephoneNo))
                {
                    HtmlElement Img;
                    // If the lookup throws, the anchor is rebuilt with the image inside and the
                    // lookup is repeated.
                    try
                    {
                        Img = webProperties.Document.GetElementById("imgCallerPhone1");
                    }
                    catch
                    {
                        areaCallerPhone.OuterHtml =
                            "<a href='' target='_blank' id='atagCallerPhone'>" +
                            "<input tabindex='12' id='imgCallerPhone1' style='width: 20px; height: 22px;' type='image' alt='' src='images/Telephone.png'/>" +
                            "</a>";
                        Img = webProperties.Document.GetElementById("imgCallerPhone1");

                    }

                    // When the image is simply missing, for example after an empty number emptied
                    // the anchor, the same markup restores it.
                    if (Img == null)
                    {
                        areaCallerPhone.OuterHtml =
                            "<a href='' target='_blank' id='atagCallerPhone'>" +
                            "<input tabindex='12' id='imgCallerPhone1' style='width: 20px; height: 22px;' type='image' alt='' src='images/Telephone.png'/>" +
                            "</a>";
                        Img = webProperties.Document.GetElementById("imgCallerPhone1");
                    }
                    // Example: for the number "12345", the alt text becomes the LNGCALLTO text
                    // followed by ": 12345".
                    Img.SetAttribute("alt", LORDEVOCommonCodes.cCommonVariables.objLang.LNGCALLTO + ": " + strTelephoneNo);
                }
                else
                {
                    // The empty anchor keeps the id "atagCallerPhone", so a later call with a
                    // number can find it and refill it.
                    areaCallerPhone.OuterHtml = "<a id ='atagCallerPhone' target='_blank' class='PFHDCaptions'></a>";
                }

            }
            catch { }
        }
        /// <summary>
        /// Builds a text column with the given header and width for the email grids. Returns null
        /// when LogAndCheck refuses or creation throws, so callers must handle null.
        /// </summary>
        private DataGridViewColumn GetGridColumn(string strHeaderText, int intWidth)
        {
            if (!cCommonFunctions.LogAndCheck("PupulateFolderMailItem", "FolderHelpDeskClientTool.frmFHDHTML")) return null;
            try
            {
                DataGridViewColumn objDGVCol = new DataGridViewTextBoxColumn();
                objDGVCol.HeaderText = strHeaderText;
                objDGVCol.Width = intWidth;
                return objDGVCol;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return null;
            }
        }
    }

}
