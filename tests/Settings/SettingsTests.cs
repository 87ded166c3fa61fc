/*
 * Drives frmSettings without showing it: private methods, fields and event handlers are reached by
 * reflection through Run, Get and Click, and LoadForm replays the form's load steps. NextStart
 * replaces the shared cSettings with one read from the database, so each test checks what a later
 * start would see rather than what the form still holds. A typical test loads the form, opens a
 * tab, changes controls or grid rows, calls btnOk_Click or btnApply_Click, then compares the
 * reloaded settings, database columns or the changed-settings file. The last two tests start built
 * programs as separate processes and judge them by exit code, windows and files. The "Outlook"
 * collection keeps these tests from running in parallel with others in that collection that share
 * cCommonVariables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using LORDEVOSettings;
using Xunit;

namespace LORDEVO.Tests.Settings
{
    /// <summary>
    /// T1 to T8: frmSettings as its load leaves it, past the licence check, changed the
    /// way a person does and saved through the handlers its buttons call.
    /// </summary>
    [Collection("Outlook")]
    public class SettingsTests
    {
        #region Form access

        static object Run(frmSettings frmForm, string strMethod, params object[] arrArgs)
        {
            // NonPublic | Instance finds only non-public instance methods; a public name yields
            // null and Invoke then throws NullReferenceException, an overloaded name throws
            // AmbiguousMatchException, and an exception inside the method arrives wrapped in
            // TargetInvocationException.
            return typeof(frmSettings).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmForm, arrArgs);
        }

        static T Get<T>(frmSettings frmForm, string strField)
        {
            // A wrong field name gives a null FieldInfo and a NullReferenceException; a T that
            // doesn't match the field's value throws InvalidCastException.
            return (T)typeof(frmSettings).GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frmForm);
        }

        static void Click(frmSettings frmForm, string strHandler)
        {
            // Passes null as sender with EventArgs.Empty, the argument pair of a designer-wired
            // handler; a handler that reads sender would see null.
            Run(frmForm, strHandler, null, EventArgs.Empty);
        }

        /// <summary>A click on a tab; the form is never shown, so the tab control raises no event itself.</summary>
        static void OpenTab(frmSettings frmForm, string strTab)
        {
            // The tab is selected on the control first, so the handler sees the chosen page when
            // it reads the selection.
            Get<TabControl>(frmForm, "tbsSettings").SelectedTab = Get<TabPage>(frmForm, strTab);
            Click(frmForm, "tbsSettings_SelectedIndexChanged");
        }

        /// <summary>The steps of frmSettings_Load after LoadSettings (whose settings HelpDeskPlace loaded).</summary>
        static frmSettings LoadForm()
        {
            frmSettings frmForm = new frmSettings("");
            Run(frmForm, "SetupForm");
            Run(frmForm, "SetTabsControlsBySetting");
            // ShowHideAdvanceTabs gets false as its one argument; T6 ticks chkAdvanced itself
            // after loading.
            Run(frmForm, "ShowHideAdvanceTabs", false);
            Run(frmForm, "AddIncident");
            return frmForm;
        }

        /// <summary>The settings as the next start reads them from the database.</summary>
        static cSettings NextStart(string strPath)
        {
            // A new cSettings replaces the shared one so nothing cached by the form's save
            // survives; only NetworkPath is set before SetupConnection and GetSettings read the
            // database.
            cCommonVariables.objCommonSettings = new cSettings();
            cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
            cCommonVariables.objCommonSettings.SetupConnection(false);
            cCommonVariables.objCommonSettings.GetSettings(false, false, true);
            return cCommonVariables.objCommonSettings;
        }

        static DataGridViewRow Row(DataGridView objGrid, string strColumn, string strValue)
        {
            // The placeholder new row is skipped; the cell value is cast to string, so a
            // non-string value throws InvalidCastException, and First throws
            // InvalidOperationException when nothing matches, failing the test either way.
            return objGrid.Rows.Cast<DataGridViewRow>().First(objRow => !objRow.IsNewRow && (string)objRow.Cells[strColumn].Value == strValue);
        }

        static DataGridViewRow NewRow(DataGridView objGrid)
        {
            // Rows.Add() returns the new row's index, used to fetch that row so the caller can
            // fill its cells.
            return objGrid.Rows[objGrid.Rows.Add()];
        }

        #endregion

        [Fact]
        public void T1_StatusRowsAddedChangedAndDeletedAreSaved()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            // Two statuses are stored directly, then NextStart makes the form load them from the
            // database.
            cCommonVariables.objDataLayer.AddEditStatus(new cStatus { Status = "Open", Sequence = 1, KanbanColumnCount = 1 });
            cCommonVariables.objDataLayer.AddEditStatus(new cStatus { Status = "Closed", Sequence = 2, KanbanColumnCount = 1 });
            NextStart(strPath);

            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabStatus");
            DataGridView objGrid = Get<clsAddGridToForm>(frmForm, "objStatusGridClass").objGrid;
            // The sequence is entered as the text "5", as typed; the reload below expects the
            // integer 5.
            Row(objGrid, "Status", "Closed").Cells["Sequence"].Value = "5";
            // Selection is cleared first so only the Open row is selected when the context menu
            // item at index 3 runs, which the result shows deletes that row.
            objGrid.ClearSelection();
            Row(objGrid, "Status", "Open").Selected = true;
            objGrid.ContextMenuStrip.Items[3].PerformClick();
            DataGridViewRow objNew = NewRow(objGrid);
            objNew.Cells["Status"].Value = "Waiting";
            objNew.Cells["KanbanColumnCount"].Value = "3";
            Click(frmForm, "btnOk_Click");

            Dictionary<string, cStatus> objRead = NextStart(strPath).objStatuses.DicList;
            // Keys are sorted so the comparison doesn't depend on dictionary order: Open deleted,
            // Closed kept, Waiting added.
            Assert.Equal(new[] { "Closed", "Waiting" }, objRead.Keys.OrderBy(strKey => strKey));
            Assert.Equal(5, objRead["Closed"].Sequence);
            Assert.Equal(3, objRead["Waiting"].KanbanColumnCount);
        }

        [Fact]
        public void AResponsibleRowWithoutANameIsRefused()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabResponsibles");
            DataGridView objGrid = Get<clsAddGridToForm>(frmForm, "objResponsibleGridClass").objGrid;
            NewRow(objGrid).Cells["FullName"].Value = "Bob Tech";
            // This second new row has an email but no FullName; only the named row may be saved.
            NewRow(objGrid).Cells["Email"].Value = "nobody@example.org";
            Click(frmForm, "btnOk_Click");

            Assert.Equal(new[] { "Bob Tech" }, NextStart(strPath).Responsibles.DicList.Keys);
        }

        [Fact]
        public void T2_RemovedMonitoredFolderAndNoLiveFlagAreSaved()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            // The NoLiveMonitoring registry value lives outside the help-desk folder, so it is
            // read first and written back in finally whatever the test's outcome.
            string strKeptFlag = cCommonVariables.GetValuesFromReg("NoLiveMonitoring");
            try
            {
                // Folders as loaded; the Add button gets its folder from the sync program's picker, a dialog.
                cCommonVariables.objCommonSettings.EmailFolders.DicList["inbox"] = "Inbox";
                cCommonVariables.objCommonSettings.EmailFolders.DicList["support"] = "Support";
                frmSettings frmForm = LoadForm();
                // SelectedItem matches the shown text "Inbox", so the remove handler drops that
                // entry and leaves the one keyed "support".
                Get<ListBox>(frmForm, "lstMailFolders").SelectedItem = "Inbox";
                Click(frmForm, "btnRemoveEmail_Click");
                Get<CheckBox>(frmForm, "chkNoLive").Checked = true;
                Click(frmForm, "btnOk_Click");

                cSettings objRead = NextStart(strPath);
                Assert.Equal(new[] { "Support" }, objRead.EmailFolders.DicList.Values);
                // The ticked checkbox reads back as 1.
                Assert.Equal(1, objRead.noLiveMonitoring);
            }
            finally
            {
                cCommonVariables.SetValuesToReg("NoLiveMonitoring", strKeptFlag);
            }
        }

        [Fact]
        public void T3_AChangedTemplateAndItsSubjectAreSaved()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabTemplates");
            Get<WYSIWYGEditor.WYSIWYGEditor>(frmForm, "HTMLTamplateEditor").HTML = "<p>Dear [CALLERNAME], about [SUBJECT]</p>";
            Get<TextBox>(frmForm, "txtSubjectAndID").Text = "Answer [TICKETID]";
            Click(frmForm, "btnOk_Click");

            cOtherSettings objRead = NextStart(strPath).OtherSettings;
            // EndsWith allows for any text the saved template carries before the edited body.
            Assert.EndsWith("<p>Dear [CALLERNAME], about [SUBJECT]</p>", (string)objRead.GetValue("EmailToCaller", cCommonVariables.PropertyDataType.dtString));
            // The typed subject "Answer [TICKETID]" comes back as "Answer {[TICKETID]}", so the
            // save wraps the placeholder in braces.
            Assert.Equal("Answer {[TICKETID]}", (string)objRead.GetValue("EmailToCallerSubject", cCommonVariables.PropertyDataType.dtString));
        }

        /// <summary>T3: a caller template refused for its subject is saved under its own name once the subject is mended.</summary>
        [Fact]
        public void T3_ARefusedCallerTemplateIsSavedUnderItsOwnName()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabTemplates");
            Get<WYSIWYGEditor.WYSIWYGEditor>(frmForm, "HTMLTamplateEditor").HTML = "<p>Dear [CALLERNAME]</p>";
            Get<TextBox>(frmForm, "txtSubjectAndID").Text = "Answer";
            using (MessageBoxes objBoxes = new MessageBoxes(false))
            {
                // The first save is refused for the subject "Answer", which has no [TICKETID];
                // only after the subject gains it does OK save the template.
                Assert.False((bool)Run(frmForm, "SaveCurrentTemplate"));
            }
            Get<TextBox>(frmForm, "txtSubjectAndID").Text = "Answer [TICKETID]";
            Click(frmForm, "btnOk_Click");

            Assert.Equal("Answer {[TICKETID]}", (string)NextStart(strPath).OtherSettings.GetValue("EmailToCallerSubject", cCommonVariables.PropertyDataType.dtString));
        }

        [Fact]
        public void T4_ANewFaqIsAddedToTheDatabase()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabFAQ");
            // The new entry is prepared before the title and body are filled, and btnUpdate_Click
            // then stores it.
            Click(frmForm, "btnNewFAQ_Click");
            Get<TextBox>(frmForm, "txtFAQTitle").Text = "Printer offline";
            Get<WYSIWYGEditor.WYSIWYGEditor>(frmForm, "HTMLFaqEditor").HTML = "<p>Switch it off and on.</p>";
            Click(frmForm, "btnUpdate_Click");

            // The list shows the FAQ with a bracketed number before its title; Single also proves
            // no second entry was created.
            Assert.Equal("[1] Printer offline", Get<ListView>(frmForm, "lstFAQ").Items.Cast<ListViewItem>().Single().Text);
            // The stored FAQ is keyed by its title.
            Assert.Contains("<p>Switch it off and on.</p>", NextStart(strPath).objFAQs.DicList["Printer offline"].TemplateBody);
        }

        [Fact]
        public void T5_ATickedCustomFieldAddsItsColumnAndUntickingDropsIt()
        {
            HelpDeskPlace.NewHelpDesk();
            // The ticket form's controls, parsed as the tab does with LORDEVOTicketForm.htm.
            mshtml.IHTMLDocument2 objDoc = new mshtml.HTMLDocument() as mshtml.IHTMLDocument2;
            objDoc.write("<input type=\"text\" id=\"Subject\"><input type=\"text\" id=\"Room\">");
            // GetControlsfromHTMLDoc reads the inputs' ids; Single below requires that Room
            // becomes the only custom field listed and Subject does not appear.
            cCommonVariables.GetControlsfromHTMLDoc(objDoc as mshtml.HTMLDocument);
            frmSettings frmForm = LoadForm();
            ListViewItem objRoom = Get<ListView>(frmForm, "listcustomfileldsList").Items.Cast<ListViewItem>().Single();
            // A delegate, so the column names are read again from the database after each Apply.
            Func<IEnumerable<string>> fnColumns = () => cCommonVariables.objDataLayer.GetLORDEVODataTable("SELECT * FROM tblTickets").Columns.Cast<DataColumn>().Select(objColumn => objColumn.ColumnName);

            objRoom.Checked = true;
            Click(frmForm, "btnApply_Click");
            // Applying with Room ticked adds a column named CustomRoom, the field name with a
            // Custom prefix.
            Assert.Contains("CustomRoom", fnColumns());

            objRoom.Checked = false;
            Click(frmForm, "btnApply_Click");
            // Unticking and applying again removes the same column.
            Assert.DoesNotContain("CustomRoom", fnColumns());
        }

        [Fact]
        public void T6_OtherSettingsAreShownAgainAtTheNextStart()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            frmSettings frmForm = LoadForm();
            Get<CheckBox>(frmForm, "chkAdvanced").Checked = true;
            OpenTab(frmForm, "tabSignature");
            Get<WYSIWYGEditor.WYSIWYGEditor>(frmForm, "HTMLSignatureEditor").HTML = "<p>Help desk team</p>";
            Get<TextBox>(frmForm, "txtsendEmailform").Text = "helpdesk@example.org";
            Get<CheckBox>(frmForm, "chksendmailDistributionList").Checked = true;
            Get<RichTextBox>(frmForm, "txtToBeNotifiedAddress").Text = "team@example.org";
            Get<CheckBox>(frmForm, "chkSaveMailinSubfolder").Checked = true;
            Get<CheckBox>(frmForm, "chkServicehours").Checked = true;
            Get<ComboBox>(frmForm, "cmbFormday").SelectedIndex = 1;
            // AddHours(8.5) on today gives 08:30, which reads back below as TimeSpan 8:30; only
            // TimeOfDay is compared, so the date part doesn't matter.
            Get<DateTimePicker>(frmForm, "dtServiceHouresStart").Value = DateTime.Today.AddHours(8.5);
            Get<CheckBox>(frmForm, "chbKBase3").Checked = true;
            Get<RadioButton>(frmForm, "rbRENTERAColorResponsible").Checked = true;
            Click(frmForm, "btnOk_Click");

            // The form is loaded a second time from freshly read settings, so every check shows a
            // value that went through the database and not the first form's controls.
            NextStart(strPath);
            frmForm = LoadForm();
            Assert.EndsWith("<p>Help desk team</p>", Get<WYSIWYGEditor.WYSIWYGEditor>(frmForm, "HTMLSignatureEditor").HTML);
            Assert.Equal("helpdesk@example.org", Get<TextBox>(frmForm, "txtsendEmailform").Text);
            Assert.True(Get<CheckBox>(frmForm, "chksendmailDistributionList").Checked);
            Assert.Equal("team@example.org", Get<RichTextBox>(frmForm, "txtToBeNotifiedAddress").Text);
            Assert.True(Get<CheckBox>(frmForm, "chkSaveMailinSubfolder").Checked);
            Assert.True(Get<CheckBox>(frmForm, "chkServicehours").Checked);
            Assert.Equal(1, Get<ComboBox>(frmForm, "cmbFormday").SelectedIndex);
            Assert.Equal(new TimeSpan(8, 30, 0), Get<DateTimePicker>(frmForm, "dtServiceHouresStart").Value.TimeOfDay);
            Assert.True(Get<CheckBox>(frmForm, "chbKBase3").Checked);
            Assert.True(Get<RadioButton>(frmForm, "rbRENTERAColorResponsible").Checked);
        }

        [Fact]
        public void T7_OkPassesARenamedCallerToTicketsTheChangedFileAndTheSharedSettings()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            cDataLayer objData = cCommonVariables.objDataLayer;
            cCaller objCaller = objData.AddEditCaller(new cCaller { FullName = "Ann Caller", Email = "ann@example.org" });
            Assert.True(objData.AddEditTicket(new cTicket { Subject = "Printer broken", Description = "It does not print", Caller = objCaller, TicketStatus = "Open", DateCreated = DateTime.Now, DueDate = DateTime.Now.AddDays(2) }));
            NextStart(strPath);
            string strChangedFile = Path.Combine(cCommonFunctions.getAppFolderPath("LORDEVO"), "FolderHelpDeskChangedSettings.txt");
            // Deleted first so the file read after OK can only be the one this save wrote.
            File.Delete(strChangedFile);

            frmSettings frmForm = LoadForm();
            OpenTab(frmForm, "tabCaller");
            // The tab opens with the first caller's name in edit; the person types over it.
            Get<clsAddGridToForm>(frmForm, "objCallerGridClass").objGrid.EditingControl.Text = "Ann Smith";
            Click(frmForm, "btnOk_Click");

            // The sync program's reading of the changed-settings file, then the tickets and the shared settings file.
            cChangedSettingDictionaries objChanged = new JavaScriptSerializer().Deserialize<cChangedSettingDictionaries>(File.ReadAllText(strChangedFile));
            File.Delete(strChangedFile);
            Assert.Equal("Ann Smith", objChanged.objDicChangedCallers["Ann Caller"].FullName);
            // The stored caller name on the existing ticket changes as well.
            Assert.Equal("Ann Smith", objData.GetLORDEVODataTable("SELECT strCustomerName FROM tblTickets").Rows[0][0]);
            // A fresh cSettings read from the shared file shows the rename reached that file, with
            // only the new name left as a key.
            cCommonVariables.objCommonSettings = new cSettings();
            cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
            bool blnAskToRefresh = false;
            Assert.True(cCommonVariables.objCommonSettings.GetJSonSettings(ref blnAskToRefresh));
            Assert.Equal(new[] { "Ann Smith" }, cCommonVariables.objCommonSettings.Callers.DicList.Keys);
        }

        [Fact]
        public void T8_CheckClienttoolVersionEndsWithoutShowingTheForm()
        {
            // cClientTool starts the program with this word and waits for it to end.
            ProcessStartInfo objStart = new ProcessStartInfo(typeof(frmSettings).Assembly.Location, cCommonVariables.CheckClienttoolVersion);
            objStart.UseShellExecute = false;
            using (Process objProcess = Process.Start(objStart))
            {
                // WaitForExit returns false after 60 seconds; the process is killed so it doesn't
                // outlive the test, and the assertion below then fails.
                bool blnEnded = objProcess.WaitForExit(60000);
                if (!blnEnded)
                {
                    objProcess.Kill();
                }
                Assert.True(blnEnded);
                // An exit code of 0 is required as well as ending in time.
                Assert.Equal(0, objProcess.ExitCode);
            }
        }

        /// <summary>
        /// The settings program's start on a new help desk: an SQL Server database that can't be
        /// created is not written to DBConnection.txt, and the program ends.
        /// </summary>
        [Fact]
        public void AnSqlDatabaseThatCannotBeCreatedIsNotRecorded()
        {
            string strBin = AppDomain.CurrentDomain.BaseDirectory;
            string strNetworkPath = TestPlace.NewFolder();
            // The sync program is copied into the new network folder before the settings program
            // is started.
            File.Copy(Path.Combine(strBin, "LORDEVOSynch.exe"), Path.Combine(strNetworkPath, "LORDEVOSynch.exe"));
            // A store of its own whose help-desk folder names the new network folder.
            string strStore = TestPlace.NewFolder();
            string strHidden = Path.Combine(strStore, "Outlook", "Inbox", "HelpDesk", ".hidden");
            Directory.CreateDirectory(strHidden);
            // The file name is 39 zeros followed by 1; the item's PFHDNWPATH property carries the
            // network folder path.
            File.WriteAllText(Path.Combine(strHidden, new string('0', 39) + "1.xml"), "<Item><MessageClass>IPM.Note.CB.Config</MessageClass><Subject>PFHelpDesk Settings object</Subject><UserProperties><UserProperty Name=\"PFHDNWPATH\" Type=\"olText\">" + strNetworkPath + "</UserProperty></UserProperties></Item>");
            // OUTLOOK_STUB_STORE and HOME are set for the child process only, HOME to a fresh
            // empty folder.
            using (ProgramRun objRun = new ProgramRun(Path.Combine(strBin, "LORDEVOSettings.exe"), "", "OUTLOOK_STUB_STORE=" + strStore, "HOME=" + TestPlace.NewFolder()))
            {
                ProgramRun.Window objForm = objRun.WaitForWindow("Folder HelpDesk", "SQL Server");
                ProgramRun.Click(objForm, "SQL Server");
                // The server's box comes after the choice of a new or an existing database.
                Process.Start(new ProcessStartInfo("xdotool", "key Tab Tab type sqlhost.invalid") { UseShellExecute = false }).WaitForExit();
                ProgramRun.Click(objForm, "LNGSQLISECURITY");
                ProgramRun.Click(objForm, "LNGOK");
                // ClickUntilGone clicks OK on the error box until it closes and reports whether it
                // did.
                Assert.True(ProgramRun.ClickUntilGone(objRun.WaitForWindow("Folder HelpDesk", "OK"), "OK"));
                Assert.True(objRun.objProcess.WaitForExit(60000));
            }
            // After the program ends, the network folder must hold no DBConnection.txt.
            Assert.False(File.Exists(Path.Combine(strNetworkPath, "DBConnection.txt")));
        }
    }
}
