/*
 * Presents a small Windows Forms dialog that generates sample help-desk tickets. On load it checks
 * that the process bitness matches the installed Outlook, prepares the shared settings, stops if
 * example data already exists and loads the question texts. When OK is pressed, CreateExamples
 * runs once for the open count and once for the closed count, writing random tickets to the
 * database; SaveExampleTicketsToOutlook then reads ticket rows back, puts the open ones into
 * Outlook and stores one work entry per row. State is shared through static
 * LORDEVOCommonCodes.cCommonVariables and bs365.cCommonFunctions members rather than passed as
 * parameters. Most methods first ask LogAndCheck, return early when it answers false, and catch
 * their own exceptions, so a failing step is reported but the caller still runs its next step.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVOExampleDataLoader
{
    /// <summary>
    /// Without a control box the title bar has no close button, so the user leaves through OK or
    /// Cancel, both of which end the process.
    /// </summary>
    public class frmExampledata : Form
    {
        #region Common Variables

        /// <summary>
        /// Kept in a field so the Outlook-close handler created in SetupForm stays referenced for
        /// the life of the form.
        /// </summary>
        private bs365.cOutlookCloseEventHandler objOlEvent;
        /// <summary>
        /// Bitness this executable was launched for, passed to the constructor; RunProperExe
        /// compares it with the bitness of the installed Outlook.
        /// </summary>
        private bool Is64Bit = false;
        /// <summary>
        /// Created in LoadExampleData; its varQuestions array is the pool RandomQuestion draws
        /// from, so it is null until the form has loaded.
        /// </summary>
        private cLoadExampleData objLoadExampleData;

        #endregion Common Variables

        private IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        private LinkLabel lblWebLink;
        private Label lblDBTickets;
        private Label llblStartDate;
        private Label lblOpenOutlookTickets;
        private TextBox txtOpenOutlookTickets;
        private TextBox txtClosedDBTickets;
        private DateTimePicker dtpStartTime;
        private ProgressBar pbProcess;
        private Label lblProcess;

        /// <summary>
        /// The flag is stored before InitializeComponent runs, and the Load handler reads it later
        /// through RunProperExe.
        /// </summary>
        public frmExampledata(bool _Is64Bit)
        {
            Is64Bit = _Is64Bit;
            InitializeComponent();
        }

        /// <summary>
        /// Starts the sync program and ends the process without generating or saving anything; an
        /// exception from either call is swallowed with no report.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                StartLORDEVOSync();
                System.Environment.Exit(0);
            }
            catch
            {
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnOK_Click", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // Blank boxes count as zero. When both counts are zero the boxes are cleared and
                // focus goes to the closed-ticket box, so nothing is generated and the dialog
                // stays open. Example: open 0 and closed blank both become 0, then both are
                // emptied.
                if (string.IsNullOrEmpty(this.txtOpenOutlookTickets.Text.Trim()))
                {
                    this.txtOpenOutlookTickets.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtClosedDBTickets.Text.Trim()))
                {
                    this.txtClosedDBTickets.Text = "0";
                }
                if (txtOpenOutlookTickets.Text.Trim() == "0" && txtClosedDBTickets.Text.Trim() == "0")
                {
                    txtClosedDBTickets.Text = "";
                    txtOpenOutlookTickets.Text = "";
                    txtClosedDBTickets.Focus();
                    return;
                }
                // Input is disabled and the progress bar shown for the whole run; SaveSettings is
                // called with false before CreateData and with true after it. Because CreateData
                // catches its own errors, the second save, the re-enable, the sync start and the
                // exit still happen after a failed run.
                this.SetControlsEnable(!true);
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.SaveSettings(false);
                this.CreateData();
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.SaveSettings(true);
                this.SetControlsEnable(!false);
                StartLORDEVOSync();
                System.Environment.Exit(0);
            }
            catch (System.Exception ex)
            {
                // StackTrace(1, true) skips the current frame and asks for file and line
                // information, so the report starts at the caller; every catch block below uses
                // the same pattern.
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        /// <summary>
        /// The progress bar is the inverse of the inputs: hidden while editing is allowed, visible
        /// while tickets are generated. btnCancel is not in this list, so its state is never
        /// changed here.
        /// </summary>
        private void SetControlsEnable(bool IsEnable)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetControlsEnable", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                pbProcess.Visible = !IsEnable;
                btnOK.Enabled = IsEnable;
                txtClosedDBTickets.Enabled = IsEnable;
                txtOpenOutlookTickets.Enabled = IsEnable;
                lblWebLink.Enabled = IsEnable;
                dtpStartTime.Enabled = IsEnable;
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void frmExampledata_Load(object sender, System.EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("frmExampledata_Load", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // ApplicationBase is the folder of the running executable; the trailing slash is
                // removed so RunProperExe can append a backslash and a file name.
                string strStartupPath = bs365.cCommonFunctions.ClearEndSlash(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                // Order matters: the bitness check runs before anything touches Outlook,
                // SetupCommonSettings must create the shared settings before
                // CheckExistingExampleData and LoadExampleData use them, and the question pool is
                // loaded last. Since each step catches its own errors, a failure in one does not
                // stop the next from running.
                this.RunProperExe(strStartupPath);
                this.SetupForm();
                this.SetupCommonSettings(strStartupPath);
                this.CheckExistingExampleData();
                this.LoadExampleData();
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void LoadExampleData()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadExampleData", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // A new loader object replaces any earlier one, so varQuestions is refilled below.
                this.objLoadExampleData = new cLoadExampleData();

                // Problem types come from the settings prepared by SetupCommonSettings; GetUDTs
                // runs only when that list is empty.
                if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count == 0)
                {
                    objLoadExampleData.GetUDTs();
                }

                cExampleFAQ objExampleFAQ = new cExampleFAQ();
                objExampleFAQ.AddFAQExample();

                // The Questions resource is split on '*', so a text with N asterisks yields N+1
                // entries; for example "a*b*c" gives three questions. An empty piece, such as one
                // after a trailing '*', stays in the array and can be picked.
                objLoadExampleData.varQuestions = LORDEVOExampleDataLoader.Properties.Resources.Questions.Split('*');
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void CheckExistingExampleData()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CheckExistingExampleData", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // The <BR> markers are turned into line breaks just before the message is shown.
                string strMessage = "Detected settings present already.<BR>Example data could not be loaded on existing settings.<BR>";
                strMessage = strMessage + "Folder HelpDesk will shut down now.";
                LORDEVOExampleDataLoader.cMain cmain = new cMain();
                // When IsExampleDataExist answers true, the message is shown and ApplicationEnd is
                // called before LoadExampleData gets a chance to run.
                if (cmain.IsExampleDataExist())
                {
                    bs365.cCommonFunctions.ShowMessageBox(strMessage.Replace("<BR>", System.Environment.NewLine), MessageBoxButtons.OK);

                    LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void SetupCommonSettings(string strStartupPath)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetupCommonSettings", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // Setup happens only when no shared settings object exists yet; the Outlook folder
                // object is attached before LoadCommonVariables runs, and SetupExampleDataForm is
                // reached only on this first pass.
                if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings == null)
                {
                    LORDEVOCommonCodes.cCommonVariables.objCommonSettings = new LORDEVOCommonCodes.cSettings();

                    LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder = new bs365.cOutlookFolder();

                    LORDEVOCommonCodes.cCommonVariables.LoadCommonVariables(true, true);

                    // With no Outlook application after the common variables are loaded,
                    // ApplicationEnd is called.
                    if (bs365.cCommonFunctions.OutlookApp == null)
                    {
                        LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
                    }

                    SetupExampleDataForm(strStartupPath);
                }

                // Checked whether or not the settings were just created; a null root folder also
                // leads to ApplicationEnd.
                if (LORDEVOCommonCodes.cCommonVariables.oufRoot == null)
                {
                    LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void SetupForm()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetupForm", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                lblProcess.Visible = false;
                objOlEvent = new bs365.cOutlookCloseEventHandler();
                objOlEvent.ExitOnOutlookClose = true;

                // These shared names apply to the whole process; RunProperExe already set
                // ApplicationName, and here it is set again together with the product name and the
                // assembly version.
                bs365.cCommonFunctions.ApplicationName = "Folder HelpDesk Example Data";
                bs365.cCommonFunctions.ProductName = "Folder HelpDesk";
                bs365.cCommonFunctions.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(); ;
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void RunProperExe(string strStartupPath)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("RunProperExe", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // The detected Outlook bitness is stored in the shared Is64Bit before being
                // compared with this form's own flag.
                bs365.cCommonFunctions.Is64Bit = bs365.cCommonFunctions.Is64BitOutlookInstalled();

                bs365.cCommonFunctions.ApplicationName = "Folder HelpDesk Example Data";

                //64 bit
                if (bs365.cCommonFunctions.Is64Bit != Is64Bit)
                {
                    // On a mismatch the other build is started and this one ends: a form flagged
                    // 64-bit with 32-bit Outlook starts LORDEVOExampleData.exe, a form flagged
                    // 32-bit with 64-bit Outlook starts LORDEVOExampleData64.exe. Example: startup
                    // path C:\App with the 64-bit name gives C:\App\LORDEVOExampleData64.exe.
                    if (Is64Bit)
                    {
                        strStartupPath = strStartupPath + @"\LORDEVOExampleData.exe";
                    }
                    else
                    {
                        strStartupPath = strStartupPath + @"\LORDEVOExampleData64.exe";
                    }
                    bs365.cCommonFunctions.ExecuteApplication(strStartupPath, "", false);
                    LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void SetupExampleDataForm(string strStartupPath)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetupExampleDataForm", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // The start date defaults to one year back, which gives CreateExamples a range of
                // about 365 days to spread ticket dates over.
                dtpStartTime.Value = System.DateTime.Now.AddDays(-365);
                pbProcess.Visible = false;
                // NetworkPath is set to the startup folder before SetupConnection and GetSettings
                // run, so both calls see it.
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strStartupPath;
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.SetupConnection(false);

                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.GetSettings(true, true, true);
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void lblWebLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("lblWebLink_LinkClicked", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // An empty label text opens nothing.
                if (lblWebLink.Text != "")
                {
                    bs365.cCommonFunctions.ExecuteURL(lblWebLink.Text);
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void CreateData()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateData", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // Both counts stay 0 when a box is empty; Convert.ToInt32 throws on text it cannot
                // parse or on values above Int32.MaxValue, which lands in the catch below and
                // skips all generation.
                int intClosedDBTickets = 0;
                int intOpenOutlookTickets = 0;
                string strMsg = "Examples created without problems!" + System.Environment.NewLine + "You should restart MS Outlook now.";

                System.DateTime dteStartDate = default(System.DateTime);

                if (!string.IsNullOrEmpty(txtOpenOutlookTickets.Text))
                {
                    intOpenOutlookTickets = System.Convert.ToInt32(txtOpenOutlookTickets.Text);
                }

                if (!string.IsNullOrEmpty(txtClosedDBTickets.Text))
                {
                    intClosedDBTickets = System.Convert.ToInt32(txtClosedDBTickets.Text);
                }

                dteStartDate = dtpStartTime.Value;

                LORDEVOExampleDataLoader.cMain objMain = new LORDEVOExampleDataLoader.cMain();
                objMain.RefreshSettigs();

                // Open tickets are generated first, then closed ones; each call sets the progress
                // bar maximum to its own count. After both, AddEditTicket is called once with a
                // null ticket.
                CreateExamples(intOpenOutlookTickets, dteStartDate, true);
                CreateExamples(intClosedDBTickets, dteStartDate, false);
                LORDEVOCommonCodes.cCommonVariables.objDataLayer.AddEditTicket(null, false, true);

                // Reading the tickets back and pushing the open ones into Outlook happens only
                // after both batches are in the database.
                this.SaveExampleTicketsToOutlook();
                bs365.cCommonFunctions.ShowMessageBox(strMsg, MessageBoxButtons.OK);

                // The shared Outlook application and root folder references are released only
                // after all Outlook work, including SaveExampleTicketsToOutlook, has finished.
                if (bs365.cCommonFunctions.OutlookApp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(bs365.cCommonFunctions.OutlookApp);
                }
                if (LORDEVOCommonCodes.cCommonVariables.oufRoot != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(LORDEVOCommonCodes.cCommonVariables.oufRoot);
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        /// <summary>
        /// Creates intNumber random tickets dated after dteStartDate and saves each to the
        /// database; blnOutlook true makes them open tickets, false makes them closed. A count of 0
        /// runs no iterations.
        /// </summary>
        private void CreateExamples(int intNumber, System.DateTime dteStartDate, bool blnOutlook)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateExamples", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                System.DateTime dteDate = System.DateTime.UtcNow;
                string strSubject = "";
                string strEntryID = "";
                string strDescription = "";

                LORDEVOCommonCodes.cTicket objTicket = null;
                LORDEVOCommonCodes.cWorkDescription objWorkDescription = null;

                pbProcess.Maximum = intNumber;

                for (int i = 1; i <= intNumber; i++)
                {
                    // DoEvents lets the form repaint the progress bar and label between tickets
                    // while the loop runs on the UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    System.Random rn = new System.Random();
                    int irnd = 1;
                    // A start date of today or later gives an offset of 1, so the ticket falls on
                    // the day after the start.
                    if (System.DateTime.Now.Date <= dteStartDate.Date)
                    {
                        irnd = 1;
                    }
                    else
                    {
                        System.TimeSpan tsElapsed = System.DateTime.Now - dteStartDate;
                        try
                        {
                            // Otherwise the offset is drawn from 1 up to one less than the elapsed
                            // days, rounded. Example: start 365.4 days ago rounds to 365, so
                            // tickets land 1 to 364 days after the start. Elapsed days under 1.5
                            // give 1, and a span beyond Int16 range overflows into the catch,
                            // which also gives 1.
                            irnd = rn.Next(1, (int)System.Convert.ToInt16(tsElapsed.TotalDays));
                        }
                        catch
                        {
                            irnd = 1;
                        }
                    }
                    dteDate = dteStartDate.AddDays(irnd);

                    // Hours are 8 to 18 (Next(1, 12) gives 1 to 11, plus 7) and minutes are 15 or
                    // 30, so each ticket time lies between 08:15 and 18:30 on its date.
                    System.TimeSpan datTime = new TimeSpan(rn.Next(1, 12) + 7, rn.Next(1, 3) * 15, 0);
                    dteDate = dteDate.Date.Add(datTime);

                    // The question text becomes the description as is; the subject is the same
                    // text with the Customer: and Tech Support: labels and double quotes removed.
                    strDescription = RandomQuestion().Trim();
                    strSubject = strDescription.Replace("Customer:", "");
                    strSubject = strSubject.Replace("Tech Support:", "");
                    strSubject = strSubject.Replace(System.Convert.ToString('"'), "");
                    // Subjects over 20 characters are cut to 20 after removing line breaks; if
                    // removing them leaves fewer than 20, Substring throws and the catch keeps the
                    // shorter text without breaks. Example: 21 characters including one CR LF pair
                    // become 19, so the catch path is taken.
                    if (strSubject.Length > 20)
                    {
                        try
                        {
                            strSubject = strSubject.Replace(System.Environment.NewLine, "").Substring(0, 20);
                        }
                        catch
                        {
                            strSubject = strSubject.Replace(System.Environment.NewLine, "");
                        }
                    }

                    objTicket = new LORDEVOCommonCodes.cTicket();
                    objTicket.Caller = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.RandomCaller();
                    objTicket.Subject = strSubject;
                    try
                    {
                        // Next(2) gives 0 or 1, which maps to olImportanceLow or
                        // olImportanceNormal.
                        objTicket.TicketPriority = (Outlook.OlImportance)(rn.Next(2));
                    }
                    catch
                    {
                        objTicket.TicketPriority = Outlook.OlImportance.olImportanceLow;
                    }
                    objTicket.Description = strDescription;
                    objTicket.Responsible = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles.RandomResponsible();
                    objTicket.TicketStatus = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objStatuses.RandomStatus();
                    objTicket.DateCreated = dteDate;
                    // The due date is 1, 2 or 3 days after creation.
                    objTicket.DueDate = ((System.DateTime)objTicket.DateCreated).AddDays(rn.Next(1, 4));

                    objTicket.ProblemType = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objProblemTypes.RandomProblemType();

                    objWorkDescription = new LORDEVOCommonCodes.cWorkDescription();
                    // The work entry uses the ticket date and the responsible's full name, and is
                    // stored under key "1" only when the ticket already has a work-description
                    // dictionary.
                    objWorkDescription.RandomData(dteDate, objTicket.Responsible.FullName);

                    if (objTicket.WorkDescs != null)
                    {
                        if (objTicket.WorkDescs.dicWorkDesc != null)
                        {
                            objTicket.WorkDescs.dicWorkDesc.Add("1", objWorkDescription);
                        }
                    }
                    // Rate is the cost of the work entry: minutes times the responsible's rate
                    // divided by 60, rounded to a whole number with Math.Round's default to-even
                    // rule. Example: 90 minutes at 40 gives 60; 75 minutes at 50 gives 62.5, which
                    // rounds to 62.
                    objTicket.Rate = System.Convert.ToDecimal((System.Convert.ToDecimal(objWorkDescription.Minutes) * ((decimal)objTicket.Responsible.Rate) / 60));
                    objTicket.Rate = System.Math.Round((System.Decimal)objTicket.Rate);
                    // Closed tickets are marked closed and not reopened before saving; open ones
                    // keep the defaults of a new cTicket.
                    if (!blnOutlook)
                    {
                        objTicket.Closed = true;
                        objTicket.IsReopen = false;
                        objTicket.DateClosed = System.Convert.ToDateTime(dteDate.AddDays(rn.Next(0, 24) / 24));
                    }
                    // SaveToDB receives blnOutlook, so the same call stores both open and closed
                    // tickets.
                    strEntryID = objTicket.SaveToDB(blnOutlook, true);

                    // Progress runs from 1 to intNumber, matching the maximum set above.
                    pbProcess.Value = i;
                    pbProcess.Refresh();
                    lblProcess.Visible = true;
                    if (blnOutlook)
                    {
                        lblProcess.Text = "Creating open ticket " + System.Convert.ToString(i);
                    }
                    else
                    {
                        lblProcess.Text = "Creating closed ticket " + System.Convert.ToString(i);
                    }
                    objTicket = null;
                    objWorkDescription = null;
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        /// <summary>
        /// Rebuilds a work entry for an existing ticket by turning the CreateExamples rate formula
        /// around: minutes equal Rate times 60 divided by the responsible's rate, rounded. Example:
        /// rate 60 with a responsible rate of 40 gives 90 minutes.
        /// </summary>
        public void UpdateWorkDetailForEx(decimal Rate, LORDEVOCommonCodes.cTicket objTicket)
        {
            LORDEVOCommonCodes.cWorkDescription objWorkDescription = new LORDEVOCommonCodes.cWorkDescription();
            objWorkDescription.RandomData(objTicket.DateCreated, objTicket.Responsible.FullName);
            objWorkDescription.Minutes = System.Convert.ToInt32(System.Math.Round(Rate * 60 / (objTicket.Responsible.Rate)));
        }

        private void SaveExampleTicketsToOutlook()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SaveExampleTicketsToOutlook", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // One cTicket is reused for every row; ReadFromDB fills it from the current row.
                LORDEVOCommonCodes.cTicket objTicket = new LORDEVOCommonCodes.cTicket();

                string strSQL = LORDEVOCommonCodes.cCommonVariables.objDataLayer.objDatabase.SelectTicketCommand(false, false);

                System.Data.DataTable dtTemp = LORDEVOCommonCodes.cCommonVariables.objDataLayer.objDatabase.objDatabase.GetDataTable(strSQL);

                if (dtTemp != null)
                {
                    if (dtTemp.Rows.Count > 0)
                    {
                        // The bar moves from 0 to one less than the row count as rows are
                        // processed.
                        pbProcess.Maximum = dtTemp.Rows.Count;

                        for (int i = 0; i < dtTemp.Rows.Count; i++)
                        {
                            pbProcess.Value = i;
                            pbProcess.Refresh();
                            lblProcess.Visible = true;
                            lblProcess.Text = "Creating tickets in Outlook.";

                            objTicket.ReadFromDB(dtTemp.Rows[i], true);
                            if (objTicket != null)
                            {
                                LORDEVOCommonCodes.cWorkDescription objWorkDescription = new LORDEVOCommonCodes.cWorkDescription();

                                objWorkDescription.RandomData(objTicket.DateCreated, objTicket.Responsible.FullName);
                                // Minutes are derived back from the stored rate, so the saved work
                                // matches the ticket's rate within rounding. Example: rate 62 at a
                                // responsible rate of 50 gives 74.4, which rounds to 74.
                                objWorkDescription.Minutes = System.Convert.ToInt32(System.Math.Round(objTicket.Rate * 60 / (objTicket.Responsible.Rate)));
                                // A fresh dictionary per row keeps the reused ticket from carrying
                                // the previous row's entry; Dictionary.Add would throw on a second
                                // key "1".
                                objTicket.WorkDescs.dicWorkDesc = new System.Collections.Generic.Dictionary<string, LORDEVOCommonCodes.cWorkDescription>();
                                objTicket.WorkDescs.dicWorkDesc.Add("1", objWorkDescription);
                                // Only open tickets are written to Outlook, but a work entry is
                                // added to the database for every row, closed ones included.
                                if (!objTicket.Closed)
                                {
                                    objTicket.SaveToOutlook(true, false, null, "CreateExamples");
                                }
                                LORDEVOCommonCodes.cCommonVariables.objDataLayer.objDatabase.AddWorkForEx(objWorkDescription, System.Convert.ToInt64(objTicket.TicketID));
                            }
                        }

                        // Work entries are saved in one step after the loop, and only when at
                        // least one row was read.
                        LORDEVOCommonCodes.cCommonVariables.objDataLayer.objDatabase.SaveExampleDataWork();
                    }
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private string RandomQuestion()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("RandomQuestion", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return "";

            try
            {
                int irnd = 0;
                System.Random rn = new System.Random();
                // Next(0, Length) picks any index from 0 to Length - 1 with equal chance. If
                // LoadExampleData never filled varQuestions, the access throws and the catch
                // returns an empty string, giving a ticket with empty description and subject.
                irnd = rn.Next(0, objLoadExampleData.varQuestions.Length);
                return objLoadExampleData.varQuestions[irnd];
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Closing the form also starts the sync program, the same call the OK and Cancel paths
        /// make.
        /// </summary>
        private void frmExampledata_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            this.StartLORDEVOSync();
        }

        private void StartLORDEVOSync()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("StartLORDEVOSync", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                LORDEVOCommonCodes.cLORDEVO13 objLORDEVO13 = new LORDEVOCommonCodes.cLORDEVO13();
                objLORDEVO13.CallLORDEVOSyncexe("", false);
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void txtClosedDBTickets_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (!bs365.cCommonFunctions.LogAndCheck("txtClosedDBTickets_KeyPress", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                    return;
                // Only characters that char.IsNumber accepts and backspace get through; every
                // other key is marked handled and never reaches the box.
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void txtOpenOutlookTickets_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("txtOpenOutlookTickets_KeyPress", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                // Same filter as the closed-ticket box.
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
                {
                    e.Handled = true;
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void txtClosedDBTickets_TextChanged(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("txtClosedDBTickets_TextChanged", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                if (!string.IsNullOrEmpty(txtClosedDBTickets.Text))
                {
                    // Each character that is not a digit or a dot is replaced with 0, so "1a2"
                    // gives "102".
                    string strText = System.Text.RegularExpressions.Regex.Replace(txtClosedDBTickets.Text.Trim(), "[^.0-9]", "0");
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        private void txtOpenOutlookTickets_TextChanged(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("txtOpenOutlookTickets_TextChanged", "LORDEVOExampleDataLoader.formExampledata", "", ""))
                return;
            try
            {
                if (!string.IsNullOrEmpty(txtOpenOutlookTickets.Text))
                {
                    // Same replacement as for the closed-ticket box.
                    string strText = System.Text.RegularExpressions.Regex.Replace(txtOpenOutlookTickets.Text.Trim(), "[^.0-9]", "0");
                }
            }
            catch (System.Exception ex)
            {
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Default counts are 300 open and 500 closed; AcceptButton and CancelButton map Enter and
        /// Esc to OK and Cancel, and the Load and FormClosed handlers are wired at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExampledata));
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            lblWebLink = new System.Windows.Forms.LinkLabel();
            lblDBTickets = new System.Windows.Forms.Label();
            llblStartDate = new System.Windows.Forms.Label();
            lblOpenOutlookTickets = new System.Windows.Forms.Label();
            txtOpenOutlookTickets = new System.Windows.Forms.TextBox();
            txtClosedDBTickets = new System.Windows.Forms.TextBox();
            dtpStartTime = new System.Windows.Forms.DateTimePicker();
            pbProcess = new System.Windows.Forms.ProgressBar();
            lblProcess = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.AutoSize = true;
            btnOK.Location = new System.Drawing.Point(231, 124);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(95, 25);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.AutoSize = true;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(332, 124);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(95, 25);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // lblWebLink
            // 
            lblWebLink.AutoSize = true;
            lblWebLink.BackColor = System.Drawing.Color.Transparent;
            lblWebLink.Location = new System.Drawing.Point(17, 130);
            lblWebLink.Name = "lblWebLink";
            lblWebLink.Size = new System.Drawing.Size(104, 13);
            lblWebLink.TabIndex = 0;
            lblWebLink.TabStop = true;
            lblWebLink.Text = "www.helpdesk-vendor.example";
            lblWebLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lblWebLink_LinkClicked);
            // 
            // lblDBTickets
            // 
            lblDBTickets.AutoSize = true;
            lblDBTickets.BackColor = System.Drawing.Color.Transparent;
            lblDBTickets.Location = new System.Drawing.Point(17, 48);
            lblDBTickets.Name = "lblDBTickets";
            lblDBTickets.Size = new System.Drawing.Size(149, 13);
            lblDBTickets.TabIndex = 3;
            lblDBTickets.Text = "Closed tickets in the database";
            // 
            // llblStartDate
            // 
            llblStartDate.AutoSize = true;
            llblStartDate.BackColor = System.Drawing.Color.Transparent;
            llblStartDate.Location = new System.Drawing.Point(253, 18);
            llblStartDate.Name = "llblStartDate";
            llblStartDate.Size = new System.Drawing.Size(53, 13);
            llblStartDate.TabIndex = 4;
            llblStartDate.Text = "Start date";
            // 
            // lblOpenOutlookTickets
            // 
            lblOpenOutlookTickets.AutoSize = true;
            lblOpenOutlookTickets.BackColor = System.Drawing.Color.Transparent;
            lblOpenOutlookTickets.Location = new System.Drawing.Point(17, 18);
            lblOpenOutlookTickets.Name = "lblOpenOutlookTickets";
            lblOpenOutlookTickets.Size = new System.Drawing.Size(118, 13);
            lblOpenOutlookTickets.TabIndex = 5;
            lblOpenOutlookTickets.Text = "Open tickets in Outlook";
            // 
            // txtOpenOutlookTickets
            // 
            txtOpenOutlookTickets.Location = new System.Drawing.Point(183, 15);
            txtOpenOutlookTickets.Name = "txtOpenOutlookTickets";
            txtOpenOutlookTickets.Size = new System.Drawing.Size(59, 20);
            txtOpenOutlookTickets.TabIndex = 2;
            txtOpenOutlookTickets.Text = "300";
            txtOpenOutlookTickets.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtOpenOutlookTickets.TextChanged += new System.EventHandler(txtOpenOutlookTickets_TextChanged);
            txtOpenOutlookTickets.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtOpenOutlookTickets_KeyPress);
            // 
            // txtClosedDBTickets
            // 
            txtClosedDBTickets.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            txtClosedDBTickets.Location = new System.Drawing.Point(183, 45);
            txtClosedDBTickets.Name = "txtClosedDBTickets";
            txtClosedDBTickets.Size = new System.Drawing.Size(59, 20);
            txtClosedDBTickets.TabIndex = 1;
            txtClosedDBTickets.Text = "500";
            txtClosedDBTickets.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtClosedDBTickets.TextChanged += new System.EventHandler(txtClosedDBTickets_TextChanged);
            txtClosedDBTickets.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtClosedDBTickets_KeyPress);
            // 
            // dtpStartTime
            // 
            dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dtpStartTime.Location = new System.Drawing.Point(316, 15);
            dtpStartTime.Name = "dtpStartTime";
            dtpStartTime.Size = new System.Drawing.Size(108, 20);
            dtpStartTime.TabIndex = 3;
            // 
            // pbProcess
            // 
            pbProcess.Location = new System.Drawing.Point(20, 86);
            pbProcess.Name = "pbProcess";
            pbProcess.Size = new System.Drawing.Size(407, 20);
            pbProcess.TabIndex = 9;
            // 
            // lblProcess
            // 
            lblProcess.AutoSize = true;
            lblProcess.BackColor = System.Drawing.Color.Transparent;
            lblProcess.Location = new System.Drawing.Point(17, 109);
            lblProcess.Name = "lblProcess";
            lblProcess.Size = new System.Drawing.Size(55, 13);
            lblProcess.TabIndex = 10;
            lblProcess.Text = "lblProcess";
            // 
            // frmExampledata
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            BackgroundImage = LORDEVOExampleDataLoader.Properties.Resources._1024X768;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(447, 161);
            ControlBox = false;
            Controls.Add(lblProcess);
            Controls.Add(pbProcess);
            Controls.Add(dtpStartTime);
            Controls.Add(txtClosedDBTickets);
            Controls.Add(txtOpenOutlookTickets);
            Controls.Add(lblOpenOutlookTickets);
            Controls.Add(llblStartDate);
            Controls.Add(lblDBTickets);
            Controls.Add(lblWebLink);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "frmExampledata";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Folder HelpDesk Example Data";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmExampledata_FormClosed);
            Load += new System.EventHandler(frmExampledata_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
