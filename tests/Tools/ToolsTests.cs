/*
 * Drives two tool programs' forms by reflection, calling the private steps their Load and button
 * handlers would run. Every message box text is recorded in objMessageBoxes so it can be checked.
 * For the example-data loader, one test fills a help desk and reads the lists, tickets and posts
 * back through a fresh settings load. A second test launches the loader as its own process against
 * a help desk that already has data, clicks its OK and checks that nothing was added. For the
 * sub-folder cleaner, the tests backdate ticket folders by editing the store's metadata, search
 * with a cut-off date and delete only the ticked results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Tools
{
    /// <summary>
    /// E1 (example data) and C1 (clean sub folders) through their own classes.
    /// The steps behind buttons are called as the buttons call them (OK and the refusal end the
    /// process with Environment.Exit); the refusal, which ends in ApplicationEnd's Environment.Exit,
    /// runs in its own process.
    /// </summary>
    [Collection("Outlook")]
    public class ToolsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own box recorder,
        /// released in Dispose.
        /// </summary>
        readonly MessageBoxes objMessageBoxes = new MessageBoxes(true);

        public void Dispose()
        {
            objMessageBoxes.Dispose();
        }

        /// <summary>
        /// A misspelt or overloaded method name makes GetMethod return null or throw, and the test
        /// fails there.
        /// </summary>
        static object Run(object objTarget, string strMethod, params object[] arrArgs)
        {
            return objTarget.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objTarget, arrArgs);
        }

        /// <summary>
        /// Reads a private field; a wrong name gives null, and a wrong T throws on the cast.
        /// </summary>
        static T Field<T>(object objTarget, string strField)
        {
            return (T)objTarget.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objTarget);
        }

        #region E1

        /// <summary>The help desk's ticket rows, open and closed.</summary>
        static DataTable Tickets()
        {
            return cCommonVariables.objDataLayer.objDatabase.objDatabase.GetDataTable(cCommonVariables.objDataLayer.objDatabase.SelectTicketCommand(false, false));
        }

        [Fact]
        public void E1_ExampleDataFillsListsOutlookAndDatabase()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();
            using (LORDEVOExampleDataLoader.frmExampledata frmForm = new LORDEVOExampleDataLoader.frmExampledata(false))
            {
                // frmExampledata_Load after the bitness step (settings exist: the help desk above).
                Run(frmForm, "SetupCommonSettings", strPath);
                // Its result may set state that LoadExampleData needs, so the steps keep their
                // order.
                Run(frmForm, "CheckExistingExampleData");
                Run(frmForm, "LoadExampleData");
                // btnOK_Click up to its StartLORDEVOSync and Environment.Exit.
                Field<TextBox>(frmForm, "txtOpenOutlookTickets").Text = "3";
                Field<TextBox>(frmForm, "txtClosedDBTickets").Text = "4";
                cCommonVariables.objCommonSettings.SaveSettings(false);
                Run(frmForm, "CreateData");
                cCommonVariables.objCommonSettings.SaveSettings(true);
            }
            // The only box expected is the success text; any other box would appear in this list
            // as well.
            Assert.Equal(new[] { "Examples created without problems!" + Environment.NewLine + "You should restart MS Outlook now." }, objMessageBoxes.lstTexts);

            // What a later start reads from the database.
            HelpDeskPlace.NewHelpDesk();
            cSettings objSettings = cCommonVariables.objCommonSettings;
            objSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
            objSettings.SetupConnection(false);
            objSettings.GetSettings(false, false, true);
            Assert.Contains("Lisa Kern", objSettings.Callers.DicList.Keys);
            Assert.Contains("Suppliers", objSettings.objCallerCategory.DicList.Keys);
            Assert.Contains("Network", objSettings.objProblemTypes.DicList.Keys);
            Assert.Contains("Waiting for caller", objSettings.objStatuses.DicList.Keys);
            Assert.Contains("Jonas Falk", objSettings.Responsibles.DicList.Keys);
            // Exactly three FAQ entries are expected.
            Assert.Equal(3, objSettings.objFAQs.DicList.Count);

            DataTable dtTickets = Tickets();
            Assert.Equal(4, dtTickets.Rows.Cast<DataRow>().Count(drRow => Convert.ToBoolean(drRow["blnClosed"])));
            List<string> lstOpen = dtTickets.Rows.Cast<DataRow>().Where(drRow => !Convert.ToBoolean(drRow["blnClosed"])).Select(drRow => Convert.ToString(drRow["intTicketID"])).ToList();
            Assert.Equal(3, lstOpen.Count);
            List<string> lstPosts = oufRoot.Items.Cast<object>().OfType<Outlook._PostItem>().Select(ouiPost => Convert.ToString((object)ouiPost.UserProperties.Find("Ticket ID").Value)).ToList();
            // Sorting both lists compares them as sets: every open row has a post and every post
            // has an open row.
            Assert.Equal(lstOpen.OrderBy(s => s), lstPosts.OrderBy(s => s));
        }

        [Fact]
        public void E1_SecondRunIsRefusedWhenDataExist()
        {
            // A help desk that has lists already, with its programs in its folder; their libraries come from bin.
            string strPath = HelpDeskPlace.NewHelpDesk();
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();
            // The folder description carries the help desk path as a key=value pair.
            oufRoot.Description = cCommonVariables.LORDEVOFolder + "=" + strPath;
            using (LORDEVOExampleDataLoader.frmExampledata frmForm = new LORDEVOExampleDataLoader.frmExampledata(false))
            {
                // LoadExampleData gives the help desk its lists, so it already holds data when the
                // program starts.
                Run(frmForm, "LoadExampleData");
            }
            cCommonVariables.objCommonSettings.SaveSettings(true);
            string strBin = AppDomain.CurrentDomain.BaseDirectory;
            // The programs run from the help desk folder, and MONO_PATH points the runtime at bin
            // for their libraries.
            foreach (string strExe in new[] { "LORDEVOExampleData.exe", "LORDEVOSynch.exe" }) File.Copy(Path.Combine(strBin, strExe), Path.Combine(strPath, strExe));
            // Outlook shows the help-desk folder.
            cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = oufRoot;
            // The ticket count before the run; the same count afterwards shows the refused run
            // added no tickets.
            int intTickets = Tickets().Rows.Count;

            using (ProgramRun objRun = new ProgramRun(Path.Combine(strPath, "LORDEVOExampleData.exe"), "", "MONO_PATH=" + strBin))
            {
                // Waits for the help desk's message window and its OK button; null means it never
                // appeared.
                ProgramRun.Window objBox = objRun.WaitForWindow("Folder HelpDesk", "OK");
                Assert.NotNull(objBox);
                Assert.True(ProgramRun.ClickUntilGone(objBox, "OK"));
                // WaitForExit returns false if the process is still running after 60 seconds.
                Assert.True(objRun.objProcess.WaitForExit(60000));
            }
            Assert.Equal(intTickets, Tickets().Rows.Count);
            Assert.Empty(oufRoot.Items.Cast<object>().OfType<Outlook._PostItem>());
        }

        #endregion

        #region C1

        /// <summary>A ticket's sub folder with its Received and Sent folders, created on dteCreated.</summary>
        static Outlook.MAPIFolder TicketFolder(Outlook.MAPIFolder oufRoot, string strTicketID, DateTime dteCreated, int intReceived, int intSent, bool blnOpen)
        {
            Outlook.MAPIFolder oufTicket = oufRoot.Folders.Add(strTicketID);
            Outlook.MAPIFolder oufReceived = oufTicket.Folders.Add("Received");
            Outlook.MAPIFolder oufSent = oufTicket.Folders.Add("Sent");
            // Mails are numbered across both boxes. For example, with 2 received and 1 sent, mails
            // 0 and 1 go to Received and mail 2 goes to Sent.
            for (int i = 0; i < intReceived + intSent; i++)
            {
                Outlook._MailItem ouiMail = (Outlook._MailItem)cCommonFunctions.OutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
                ouiMail.Subject = "Mail " + i;
                ouiMail.Save();
                ouiMail.Move(i < intReceived ? oufReceived : oufSent);
            }
            // An open ticket keeps a post with its Ticket ID in the root; this is what the cleaner
            // must skip.
            if (blnOpen)
            {
                Outlook._PostItem ouiPost = (Outlook._PostItem)oufRoot.Items.Add(Outlook.OlItemType.olPostItem);
                ouiPost.Subject = "Ticket " + strTicketID;
                ouiPost.UserProperties.Add("Ticket ID", Outlook.OlUserPropertyType.olText).Value = strTicketID;
                ouiPost.Save();
            }
            // The stub store keeps each folder's metadata in a .folder.xml file. The file whose
            // EntryID matches is rewritten to backdate CreationTime; Single fails on zero or
            // several matches.
            string strMeta = Directory.GetFiles(Environment.GetEnvironmentVariable("OUTLOOK_STUB_STORE"), ".folder.xml", SearchOption.AllDirectories)
                .Single(strFile => (string)XElement.Load(strFile).Element("EntryID") == oufTicket.EntryID);
            XElement xMeta = XElement.Load(strMeta);
            xMeta.SetElementValue("CreationTime", dteCreated.ToString("yyyy-MM-ddTHH:mm:ss"));
            xMeta.Save(strMeta);
            return oufTicket;
        }

        /// <summary>
        /// Builds the cleaner, sets its list view up, picks the cut-off date and searches as the
        /// button would.
        /// </summary>
        static LORDEVOCleanSubFoldersLoader.frmMain NewCleaner(DateTime dteBefore)
        {
            LORDEVOCleanSubFoldersLoader.frmMain frmForm = new LORDEVOCleanSubFoldersLoader.frmMain(false);
            Run(frmForm, "SetupListView");
            Field<DateTimePicker>(frmForm, "dtpStartDate").Value = dteBefore;
            Run(frmForm, "btnSearch_Click", frmForm, EventArgs.Empty);
            return frmForm;
        }

        [Fact]
        public void C1_FindsClosedTicketsSubFoldersByDateAndDeletesTicked()
        {
            HelpDeskPlace.NewHelpDesk();
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();
            DateTime dteOld = DateTime.Today.AddDays(-40);
            // With the cut-off 10 days back, 101 is listed (closed, 40 days old). 102 has a post,
            // so it stays open and is skipped. 103 is only 2 days old and is skipped. 104 is
            // listed (closed, 39 days old).
            TicketFolder(oufRoot, "101", dteOld, 2, 1, false);
            TicketFolder(oufRoot, "102", dteOld, 1, 1, true);
            TicketFolder(oufRoot, "103", DateTime.Today.AddDays(-2), 1, 0, false);
            TicketFolder(oufRoot, "104", dteOld.AddDays(1), 0, 3, false);

            using (LORDEVOCleanSubFoldersLoader.frmMain frmForm = NewCleaner(DateTime.Today.AddDays(-10)))
            {
                ListView lvFolders = Field<ListView>(frmForm, "lvFolders");
                // Columns: ticket, created, sent, received.
                Assert.Equal(new[] { "101|" + dteOld.ToShortDateString() + "|1|2", "104|" + dteOld.AddDays(1).ToShortDateString() + "|3|0" },
                    lvFolders.Items.Cast<ListViewItem>().Select(lvi => string.Join("|", lvi.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(4).Select(s => s.Text))).OrderBy(s => s));
                // Unticking 104 leaves only 101 to delete.
                lvFolders.Items.Cast<ListViewItem>().Single(lvi => lvi.Text == "104").Checked = false;
                Run(frmForm, "btnDelete_Click", frmForm, EventArgs.Empty);
                // A single box, answered Yes, comes before the deletion.
                Assert.Single(objMessageBoxes.lstTexts);
                Assert.Equal(new[] { "102", "103", "104" }, oufRoot.Folders.Cast<Outlook.MAPIFolder>().Select(f => f.Name).OrderBy(s => s));
                // Deleted folders leave the list; the unticked row stays.
                Assert.Equal(new[] { "104" }, lvFolders.Items.Cast<ListViewItem>().Select(lvi => lvi.Text));
            }
        }

        [Fact]
        public void C1_SearchFindsNothingBeforeTheOldestFolder()
        {
            HelpDeskPlace.NewHelpDesk();
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();
            // A folder 5 days old is newer than the 30-day cut-off, so the search finds nothing.
            TicketFolder(oufRoot, "201", DateTime.Today.AddDays(-5), 1, 1, false);
            using (LORDEVOCleanSubFoldersLoader.frmMain frmForm = NewCleaner(DateTime.Today.AddDays(-30)))
            {
                Assert.Empty(Field<ListView>(frmForm, "lvFolders").Items);
                // With no results, the select button stays disabled and the result label starts
                // with the count 0.
                Assert.False(Field<Button>(frmForm, "btnSelect").Enabled);
                Assert.StartsWith("0 ", Field<Label>(frmForm, "lblResult").Text);
            }
            Assert.Empty(objMessageBoxes.lstTexts);
        }

        #endregion
    }
}
