/*
 * Runs the sync program's jobs in this process and checks what they leave behind: post items in
 * the help-desk folder, mail in Sent Items, rows in the ticket tables and files in the application
 * folder. The constructor must run first. It sets the registry product name, makes a new help desk
 * and Outlook folder, and takes the shared settings object that every test then changes. Private
 * handlers and fields of frmMain and the dialogs are reached by reflection, so nothing has to be
 * shown or clicked. Item events arrive by polling, so WaitFor pumps the message loop until the
 * expected item exists. Dispose undoes the shared state and fails the test if any message box text
 * was collected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Microsoft.Win32;
using ObraNia;
using Xunit;
using KB = KBaseCommonCodes;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Sync
{
    /// <summary>
    /// The sync program's jobs through its own classes, as frmMain joins them; S3 from the
    /// program's start in its own process (frmMain.StartUP joins a cRootExplorer that ends the
    /// process). S6 and S10 are in
    /// CopyAndSubfolderTests, S11 in OnlineTicketsTests, S13 and S15 in tests/Excel and tests/Licence.
    /// </summary>
    [Collection("Outlook")]
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance gives each test its own registry key under the maker path.
        /// Dispose deletes that key by this same name.
        /// </summary>
        readonly string strProduct = "LORDEVOTest" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Folder where the single-request and callback files are written. NewMain hands it to
        /// frmMain because the form's Load never runs in these tests.
        /// </summary>
        readonly string strAppFolder = cCommonFunctions.getAppFolderPath("LORDEVO");
        /// <summary>
        /// Help-desk folder made in the constructor. Tickets show up here as post items, so an
        /// empty folder means no open ticket.
        /// </summary>
        readonly Outlook.MAPIFolder oufRoot;
        /// <summary>
        /// The same instance as cCommonVariables.objCommonSettings, so values set here are the ones
        /// the code under test reads. The S5 test later swaps the shared object, but this field
        /// keeps pointing at the old one.
        /// </summary>
        readonly cSettings objSettings;
        /// <summary>
        /// Collects message box texts in lstTexts. Dispose asserts that list is empty, so any
        /// message raised during a test fails it.
        /// </summary>
        readonly MessageBoxes objMessageBoxes = new MessageBoxes(false);

        /// <summary>A new help desk, started behind the licence check as a new installation's trial.</summary>
        public SyncTests()
        {
            // Set before the help desk and the registration check, so both work under this test's
            // key, the one Dispose removes.
            cCommonFunctions.strProductRegistryName = strProduct;
            HelpDeskPlace.NewHelpDesk();
            oufRoot = HelpDeskPlace.NewOutlookFolder();
            // Read after the help desk exists; the tests change this one object rather than a
            // copy.
            objSettings = cCommonVariables.objCommonSettings;
            objSettings.SetupRegistration(false);
            // A new installation must be in trial. If it is not, every test stops here before
            // doing anything.
            Assert.Equal(cCommonFunctions.RegStatus.Trial, objSettings.RegistgrationStatus);
            // Closes item windows left open by an earlier test. The mass-mail test relies on
            // finding exactly one open mail inspector.
            CloseItemWindows();
        }

        public void Dispose()
        {
            objMessageBoxes.Dispose();
            // Called even when the test started no monitor, so the next test's monitoring does not
            // see state left over from this one.
            cMain.RemoveMonitoringFalg();
            CloseItemWindows();
            // Removes the single-request answer and the client callback file. File.Delete does not
            // throw when a file does not exist, so tests that wrote neither still clean up.
            foreach (string strFile in new[] { "LORDEVOSingleRequest.txt", cCommonVariables.LORDEVOClientCallBackFile })
            {
                File.Delete(Path.Combine(strAppFolder, strFile));
            }
            // Reset before the key is deleted. With false as the second argument, DeleteSubKeyTree
            // does not throw if the key is already gone.
            cCommonFunctions.strProductRegistryName = "";
            Registry.CurrentUser.DeleteSubKeyTree(cCommonFunctions.strMakerRegistryPath + "\\" + strProduct, false);
            // Kept last, so all the cleanup above has run before this assertion can throw.
            Assert.Empty(objMessageBoxes.lstTexts);
        }

        static void CloseItemWindows()
        {
            // ToList takes a snapshot first, because closing an inspector removes it from the
            // collection being walked. olDiscard drops unsaved changes, so no save prompt can
            // appear.
            foreach (Outlook._Inspector objInspector in cCommonFunctions.OutlookApp.Inspectors.Cast<Outlook._Inspector>().ToList())
            {
                objInspector.Close(Outlook.OlInspectorClose.olDiscard);
            }
        }

        #region Steps

        static object Run(object objTarget, string strMethod, params object[] arrArgs)
        {
            // Invokes a private instance method by name. If no method matches, GetMethod returns
            // null and the call throws a NullReferenceException. Exceptions thrown inside the
            // target arrive wrapped in TargetInvocationException, not as the original type.
            return objTarget.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objTarget, arrArgs);
        }

        static T Field<T>(object objTarget, string strField)
        {
            // Reads a private instance field. A wrong name gives a null FieldInfo; a wrong T gives
            // an InvalidCastException.
            return (T)objTarget.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objTarget);
        }

        static void Click(object objForm, string strHandler)
        {
            // Calls a click handler with the form as sender and EventArgs.Empty, as the control
            // would. It runs synchronously and needs no visible window.
            Run(objForm, strHandler, objForm, EventArgs.Empty);
        }

        /// <summary>The sync program's main form, with the application folder its Load sets.</summary>
        frmMain NewMain(string strCommandLine)
        {
            frmMain frmForm = new frmMain(strCommandLine);
            // Sets the private field that Load would have set. Without it, the form would look for
            // request and callback files somewhere other than where the tests write and read them.
            typeof(frmMain).GetField("appFolder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frmForm, strAppFolder);
            return frmForm;
        }

        static Outlook.MAPIFolder Folder(string strName)
        {
            // The GUID suffix keeps folder names unique under the Inbox. Repeated tests can then
            // add a "Support" folder without clashing with one left by an earlier test.
            return cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Folders.Add(strName + " " + Guid.NewGuid().ToString("N"));
        }

        static IEnumerable<T> Items<T>(Outlook.MAPIFolder oufFolder)
        {
            // OfType keeps only items of type T. For example, asking for mail items in a folder
            // that also holds posts skips the posts.
            return oufFolder.Items.Cast<object>().OfType<T>();
        }

        static Outlook._MailItem[] Sent()
        {
            // Copied into an array, so later sends do not change what a caller already holds.
            return Items<Outlook._MailItem>(cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail)).ToArray();
        }

        /// <summary>The item events of the Outlook stand-in are polled: waits until the check holds.</summary>
        static void WaitFor(Func<bool> fncDone)
        {
            Stopwatch objWatch = Stopwatch.StartNew();
            // Gives up after 20 seconds without failing; the assertions that follow then report
            // the missing item. DoEvents lets the form's timers and folder events run on this
            // thread between checks.
            while (!fncDone() && objWatch.Elapsed.TotalSeconds < 20)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>A caller's mail, written and moved into the folder as it arrives.</summary>
        static Outlook._MailItem Arrive(Outlook.MAPIFolder oufFolder, string strSubject)
        {
            // The mail is created and saved, then moved. Move returns the item in its new folder,
            // and that returned item is what callers get back.
            Outlook._MailItem ouiMail = (Outlook._MailItem)cCommonFunctions.OutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            ouiMail.Subject = strSubject;
            ouiMail.SenderName = "Anna Berg";
            ouiMail.SenderEmailAddress = "anna@example.com";
            ouiMail.To = "helpdesk@example.com";
            // Bold text inside HTML, so the S1 test can check the stored message kept its HTML
            // markup.
            ouiMail.HTMLBody = "<html><body><p>It shows <b>error 41</b>.</p></body></html>";
            ouiMail.Save();
            return (Outlook._MailItem)ouiMail.Move(oufFolder);
        }

        static cCaller Anna()
        {
            // Category "Staff" is the one the mass-mail test selects.
            return new cCaller { FullName = "Anna Berg", Email = "anna@example.com", Category = "Staff" };
        }

        /// <summary>An open ticket as the add-in keeps it: a row and a post item in the help-desk folder.</summary>
        static cTicket OpenTicket(string strSubject)
        {
            // Open and due in two days. The database row is written first, then the post item in
            // the help-desk folder.
            cTicket objTicket = new cTicket { Subject = strSubject, Description = strSubject, Caller = Anna(), TicketStatus = "Open", DateCreated = DateTime.Now, DueDate = DateTime.Today.AddDays(2) };
            objTicket.SaveToDB(false);
            objTicket.SaveToOutlook(false, false, null, "test");
            return objTicket;
        }

        /// <summary>A closed ticket: a row only.</summary>
        static cTicket ClosedTicket(string strSubject, DateTime dteClosed)
        {
            // Created a day before it was closed and due on the closing day. Only the row is saved
            // and no post item exists, so reopening must create one.
            cTicket objTicket = new cTicket { Subject = strSubject, Description = strSubject, Caller = Anna(), TicketStatus = "Closed", DateCreated = dteClosed.AddDays(-1), DueDate = dteClosed, Closed = true, DateClosed = dteClosed };
            Assert.True(cCommonVariables.objDataLayer.AddEditTicket(objTicket));
            return objTicket;
        }

        static DataTable Rows(string strSql)
        {
            // Runs raw SQL against the ticket database; the tests build their queries by string
            // concatenation of ticket IDs.
            return cCommonVariables.objDataLayer.GetLORDEVODataTable(strSql);
        }

        #endregion

        /// <summary>S1: the monitor of a mail folder turns a new mail into a ticket.</summary>
        [Fact]
        public void ANewMailInAMonitoredFolderBecomesATicket()
        {
            Outlook.MAPIFolder oufSupport = Folder("Support");
            // The setting maps the monitor's name to the folder path without the user ID, which is
            // the form MonitorMailFolders reads.
            objSettings.EmailFolders.DicList["Support"] = new cRedemption().GetOLFolderPathWithoutUserID(oufSupport);
            objSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody", "1");
            objSettings.OtherSettings.SetValue("EnableNewTicketNotifyCaller", "1");

            // With one configured folder, exactly one monitor is expected after this call.
            Run(NewMain(""), "MonitorMailFolders");
            Assert.Single(cMain.lstFolderMonitors);
            Arrive(oufSupport, "Printer on floor 2 is offline");
            // Blocks until the polled monitor has turned the mail into a post item in the
            // help-desk folder, or until the 20 seconds run out.
            WaitFor(() => Items<Outlook._PostItem>(oufRoot).Any());

            Outlook._PostItem ouiTicket = Items<Outlook._PostItem>(oufRoot).Single();
            // The ticket number exists only as a user property of the post. It is then used to
            // load the row and to query its stored messages.
            string strTicketID = ouiTicket.UserProperties.Find("Ticket ID").Value.ToString();
            Assert.Equal("Printer on floor 2 is offline", ouiTicket.Subject);
            Assert.Equal("anna@example.com", ouiTicket.UserProperties.Find("Caller email").Value);
            cTicket objTicket = new cTicket();
            Assert.True(objTicket.LoadByID(strTicketID));
            Assert.Equal("Anna Berg", objTicket.Caller.FullName);
            // The mail is stored as it came: its HTML stays HTML, its To is kept.
            DataRow objStored = Rows("select * from tblTicketMsgs where intTicketID = " + strTicketID).Rows.Cast<DataRow>().Single();
            Assert.Contains("<b>error 41</b>", objStored["strHTMLBody"].ToString());
            Assert.Equal("helpdesk@example.com", objStored["strTo"]);
            // The mail went to Converted; the caller got the confirmation.
            Assert.Empty(Items<Outlook._MailItem>(oufSupport));
            Assert.Single(Items<Outlook._MailItem>(oufSupport.Folders["Converted"]));
            // The confirmation subject carries the number in braces; for ticket 7 it contains
            // "{7}".
            Assert.Contains(Sent(), ouiMail => ouiMail.To == "anna@example.com" && ouiMail.Subject.Contains("{" + strTicketID + "}"));
        }

        /// <summary>S1: the caller's confirmation carries the mail's attachments.</summary>
        [Fact]
        public void TheConfirmationCarriesTheMailsAttachment()
        {
            Outlook.MAPIFolder oufSupport = Folder("Support");
            objSettings.EmailFolders.DicList["Support"] = new cRedemption().GetOLFolderPathWithoutUserID(oufSupport);
            objSettings.OtherSettings.SetValue("EnableNewTicketNotifyCaller", "1");
            string strFile = Path.Combine(Path.GetTempPath(), "error41-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(strFile, "error 41");
            // EntryIDs of mail already sent before this test, so the check below finds only the
            // new confirmation.
            HashSet<string> setSentBefore = new HashSet<string>(Sent().Select(ouiSent => ouiSent.EntryID));

            Run(NewMain(""), "MonitorMailFolders");
            Outlook._MailItem ouiMail = (Outlook._MailItem)cCommonFunctions.OutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            ouiMail.Subject = "Scanner log attached";
            ouiMail.SenderName = "Anna Berg";
            ouiMail.SenderEmailAddress = "anna@example.com";
            ouiMail.To = "helpdesk@example.com";
            ouiMail.Body = "The log is attached.";
            // One file is attached before saving, so exactly one attachment is expected on the
            // confirmation.
            ouiMail.Attachments.Add(strFile);
            ouiMail.Save();
            ouiMail.Move(oufSupport);
            WaitFor(() => Items<Outlook._PostItem>(oufRoot).Any());

            // Single fails if no new mail, or more than one, went to the caller.
            Assert.Equal(1, Sent().Single(ouiSent => !setSentBefore.Contains(ouiSent.EntryID) && ouiSent.To == "anna@example.com").Attachments.Count);
        }

        /// <summary>The mails the rules skip: the marker posts of monitoring programs.</summary>
        [Fact]
        public void MarkerPostsAreNoTickets()
        {
            // The folder is monitored by another machine; an old program left its marker too.
            Outlook.MAPIFolder oufSupport = Folder("Support");
            objSettings.EmailFolders.DicList["Support"] = new cRedemption().GetOLFolderPathWithoutUserID(oufSupport);
            foreach (string strSubject in new[] { cCommonVariables.FLAGMESSAGE, cCommonVariables.OLDFLAGMESSAGE })
            {
                // Both marker subjects are posted, the current one and the old program's one, with
                // a body naming another user and machine.
                Outlook._PostItem ouiMarker = (Outlook._PostItem)oufSupport.Items.Add("IPM.Post");
                ouiMarker.Subject = strSubject;
                ouiMarker.Body = "someone - OTHERPC";
                ouiMarker.Post();
            }

            Run(NewMain(""), "MonitorMailFolders");
            // Neither marker becomes a ticket, in Outlook or in the database.
            Assert.Empty(Items<Outlook._PostItem>(oufRoot));
            Assert.Empty(Rows("select * from tblTickets").Rows);
            // Exactly one post is left, carrying the current marker's subject; the old marker is
            // gone.
            Assert.Equal(cCommonVariables.FLAGMESSAGE, Items<Outlook._PostItem>(oufSupport).Single().Subject);
            // The folder is not monitored here, because the marker shows another machine already
            // monitors it.
            Assert.Empty(cMain.lstFolderMonitors);
        }

        /// <summary>S2: the selected mail is added to a ticket of its caller.</summary>
        [Fact]
        public void TheSelectedMailIsAddedToTheCallersTicket()
        {
            // Sets up an open and a closed ticket for this caller, plus a ticket for another
            // caller. The caller's list is expected to hold 2, so only the other caller's ticket
            // is left out.
            cTicket objTicket = OpenTicket("Printer on floor 2 is offline");
            ClosedTicket("Old printer", DateTime.Now.AddDays(-3));
            Assert.True(cCommonVariables.objDataLayer.AddEditTicket(new cTicket { Subject = "Guest wifi", Description = "Guest wifi", Caller = new cCaller { FullName = "Carl Guest", Email = "carl@example.com" }, DateCreated = DateTime.Now, DueDate = DateTime.Today }));
            Outlook.MAPIFolder oufInbox = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            Outlook._MailItem ouiNew = Arrive(oufInbox, "Scanner too");
            // The explorer's selection is what the add-in code treats as the mail being processed.
            Outlook._Explorer objExplorer = cCommonFunctions.OutlookApp.ActiveExplorer();
            objExplorer.CurrentFolder = oufInbox;
            objExplorer.ClearSelection();
            objExplorer.AddToSelection(ouiNew);

            // Without a ticket number the person is asked: the caller's tickets are listed, one is chosen.
            frmEmailAttach frmAttach = new frmEmailAttach();
            frmAttach.CallerEmail = "anna@example.com";
            frmAttach.Show();
            // Fills the list with the tickets of the caller e-mail set above.
            Click(frmAttach, "btnCallerTickets_Click");
            ListView lstTickets = Field<ListView>(frmAttach, "lstTickets");
            Assert.Equal(2, lstTickets.Items.Count);
            // List items carry the ticket ID as their text, so the open ticket is picked by its
            // number.
            lstTickets.Items.Cast<ListViewItem>().Single(objItem => objItem.Text == objTicket.TicketID).Selected = true;
            // The handler copies the selection into the form; without it, TicketID would not be
            // set when OK is pressed.
            Click(frmAttach, "lstTickets_Click");
            Field<RadioButton>(frmAttach, "rbAddToTicket").Checked = true;
            Click(frmAttach, "btnOK_Click");
            Assert.Equal(frmEmailAttach.EmailPFAttachStatus.easAddToTicket, frmAttach.result);
            Assert.Equal(objTicket.TicketID, frmAttach.TicketID);

            // A reply carrying the number is added to that ticket without asking.
            Outlook._MailItem ouiReply = Arrive(oufInbox, "Re: Printer {" + objTicket.TicketID + "}");
            objExplorer.ClearSelection();
            objExplorer.AddToSelection(ouiReply);
            object objSelected = new cOutlookCode().GetCurrentItem();
            // The raw item and its safe wrapper are both passed in. The result names the ticket
            // the mail was attached to and the message to show.
            cCreateTicket.EmailProcessingResult objResult = new cCreateTicket().ProcessSingleIncomingEmail(objSelected, new cRedemption().GetSafeItem(objSelected), true);
            Assert.Equal(objTicket.TicketID, objResult.strTicketID);
            // The expected message is the language string with "<BR>" turned into line breaks.
            Assert.Equal(cCommonVariables.objLang.LNGEMAILMOVEDTORECIEVEDSF.Replace("<BR>", Environment.NewLine), objResult.openMSG);
            Assert.Contains("error 41", objTicket.GetPostItem().HTMLBody);
            // The reply is added to the existing post; no second ticket post is made.
            Assert.Single(Items<Outlook._PostItem>(oufRoot));
        }

        /// <summary>S4: save, close and delete asked for by the add-in through its callback file.</summary>
        [Fact]
        public void TicketsAreSavedClosedAndDeletedForTheAddIn()
        {
            objSettings.OtherSettings.SetValue("EnableCloseTicketNotify", "1");
            frmMain frmForm = NewMain("");
            // Each request is written as a callback file, then one timer tick of the form
            // processes it synchronously, as the running program would on its timer.
            Action<cCommonVariables.LORDEVOSynchSendMessage, Outlook._PostItem, bool> fncAsk = (enmAction, ouiPost, blnNew) =>
            {
                Assert.True(cCommonVariables.CreateTicketSyncSaveCallBack(enmAction, ref ouiPost, blnNew));
                Run(frmForm, "timCallBack_Tick", frmForm, EventArgs.Empty);
            };

            // A new ticket of the add-in: a post without a number, saved.
            cTicket objNew = new cTicket { Subject = "Printer on floor 2 is offline", Description = "Error 41", Caller = Anna(), DateCreated = DateTime.Now, DueDate = DateTime.Today.AddDays(2) };
            // Saved to Outlook only, with no row yet, so the post has no ticket number until the
            // tick below handles the save request.
            objNew.SaveToOutlook(false, false, null, "test");
            Outlook._PostItem ouiPost = Items<Outlook._PostItem>(oufRoot).Single();
            fncAsk(cCommonVariables.LORDEVOSynchSendMessage.SaveTicket, ouiPost, true);
            // After the tick, the post carries the number given to the new row.
            string strTicketID = Convert.ToString(Items<Outlook._PostItem>(oufRoot).Single().UserProperties.Find("Ticket ID").Value);
            cTicket objSaved = new cTicket();
            Assert.True(objSaved.LoadByID(strTicketID));
            Assert.False(objSaved.Closed);

            // Closed: the row is closed, the post goes, the caller is told.
            fncAsk(cCommonVariables.LORDEVOSynchSendMessage.CloseTicket, Items<Outlook._PostItem>(oufRoot).Single(), false);
            Assert.True(objSaved.LoadByID(strTicketID));
            Assert.True(objSaved.Closed);
            Assert.Empty(Items<Outlook._PostItem>(oufRoot));
            // The close notice subject is the language string followed by a space and the number
            // in braces.
            Assert.Contains(Sent(), ouiMail => ouiMail.To == "anna@example.com" && ouiMail.Subject == cCommonVariables.objLang.LNGTICKETCLOSED + " {" + strTicketID + "}");

            // Deleted in Outlook: the row goes too.
            cTicket objDeleted = OpenTicket("Scanner");
            Outlook._PostItem ouiDeleted = objDeleted.GetPostItem();
            // The request is written while the post still exists, then the post is deleted before
            // the tick, the order in which Outlook deletion happens.
            Assert.True(cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.DeleteTicket, ref ouiDeleted));
            ouiDeleted.Delete();
            Run(frmForm, "timCallBack_Tick", frmForm, EventArgs.Empty);
            Assert.False(new cTicket().LoadByID(objDeleted.TicketID));
            // The save callback file is removed once processed, so a later tick does not repeat
            // the request.
            Assert.False(File.Exists(Path.Combine(strAppFolder, cCommonVariables.LORDEVOCallbackSaveTicket)));
        }

        /// <summary>S5: list entries the add-in adds.</summary>
        [Fact]
        public void ListEntriesAddedInTheAddInAreStored()
        {
            JavaScriptSerializer objJson = new JavaScriptSerializer();
            cSendMessagetoLORDEVOSynch objSend = new cSendMessagetoLORDEVOSynch();
            // Callers, problem types and responsibles travel as JSON; category and status names
            // travel as plain strings.
            objSend.CreateLORDEVOSynchCallBack(cCommonVariables.LORDEVOCallbackAddCaller, objJson.Serialize(Anna()));
            objSend.CreateLORDEVOSynchCallBack(cCommonVariables.LORDEVOCallbackAddProblemType, objJson.Serialize(new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" }));
            objSend.CreateLORDEVOSynchCallBack(cCommonVariables.LORDEVOCallbackAddCallerCategory, "Staff");
            objSend.CreateLORDEVOSynchCallBack(cCommonVariables.LORDEVOCallbackAddResponsible, objJson.Serialize(new cResponsible { FullName = "Bob Tech", Email = "bob@example.com" }));
            objSend.CreateLORDEVOSynchCallBack(cCommonVariables.LORDEVOCallbackAddStatus, "Waiting");
            frmMain frmForm = NewMain("");
            // One tick handles all five pending callback files.
            Run(frmForm, "timCallBack_Tick", frmForm, EventArgs.Empty);

            // Stored in the database, and in the settings file the add-in reads.
            objSettings.GetSettings(false, false, true);
            Assert.Equal("anna@example.com", objSettings.Callers.DicList["Anna Berg"].Email);
            Assert.Equal("Hardware", objSettings.objProblemTypes.DicList["Printer"].ProblemCategory);
            Assert.True(objSettings.objCallerCategory.DicList.ContainsKey("Staff"));
            Assert.Equal("bob@example.com", objSettings.Responsibles.DicList["Bob Tech"].Email);
            Assert.True(objSettings.objStatuses.DicList.ContainsKey("Waiting"));
            // A fresh shared settings object that knows only the network path, so the values below
            // can come only from the JSON settings file.
            cCommonVariables.objCommonSettings = new cSettings();
            cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = objSettings.objLORDEVOOutlookFolder.NetworkPath;
            bool blnAskToRefresh = false;
            Assert.True(cCommonVariables.objCommonSettings.GetJSonSettings(ref blnAskToRefresh));
            cSettings objRead = cCommonVariables.objCommonSettings;
            // The caller added through the callback comes back with AutoEmail set.
            Assert.True(objRead.Callers.DicList["Anna Berg"].AutoEmail);
            // Statuses use Last because the list can already hold other entries before "Waiting"
            // is added; the other lists must hold only the added entry.
            Assert.Equal(new[] { "Printer", "Staff", "Bob Tech", "Waiting" }, new[] { objRead.objProblemTypes.DicList.Keys.Single(), objRead.objCallerCategory.DicList.Keys.Single(), objRead.Responsibles.DicList.Keys.Single(), objRead.objStatuses.DicList.Keys.Last() });
        }

        /// <summary>S7: search of open tickets; search of closed ones, paging and reopen.</summary>
        [Fact]
        public void OpenAndClosedTicketsAreFoundPagedAndReopened()
        {
            OpenTicket("Printer on floor 2 is offline");
            OpenTicket("Scanner jams");
            // Closed three, two and one days ago, so newest first is mouse, scanner, printer.
            cTicket objOldest = ClosedTicket("Old printer", DateTime.Now.AddDays(-3));
            ClosedTicket("Old scanner", DateTime.Now.AddDays(-2));
            ClosedTicket("Old mouse", DateTime.Now.AddDays(-1));

            // Open tickets: the search window over the help-desk folder shown in Outlook.
            cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = oufRoot;
            Run(NewMain(""), "SearchOpenTickets");
            // Single fails if a search window from elsewhere is still open; the finally below
            // closes this one for the same reason.
            frmHTMLSearch frmOpen = Application.OpenForms.OfType<frmHTMLSearch>().Single();
            try
            {
                // The lowercase term still finds the open printer ticket. The closed "Old printer"
                // is not found, because this search covers only the help-desk folder's posts.
                Field<TextBox>(frmOpen, "txtSearch").Text = "printer";
                Click(frmOpen, "btnSearch_Click");
                Assert.Equal("Printer on floor 2 is offline", Field<ListView>(frmOpen, "lvResults").Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            }
            finally
            {
                frmOpen.Close();
            }

            // Closed tickets, two a page, newest first; the last one is reopened.
            frmSearchClosed frmClosed = new frmSearchClosed();
            // Load is called directly, because the form is never shown.
            Run(frmClosed, "frmSearchClosed_Load", frmClosed, EventArgs.Empty);
            Field<TextBox>(frmClosed, "txtPageSize").Text = "2";
            Func<string[]> fncShown = () => Field<Dictionary<string, cTicket>>(frmClosed, "objDicTicket").Values.Select(objTicket => objTicket.Subject).ToArray();
            Click(frmClosed, "btnSearch_Click");
            // A page size of 2 gives the two newest closed tickets on page one.
            Assert.Equal(new[] { "Old mouse", "Old scanner" }, fncShown());
            Assert.True(Field<Button>(frmClosed, "btnNext").Enabled);
            Click(frmClosed, "btnNext_Click");
            Assert.Equal(new[] { "Old printer" }, fncShown());
            // The last page holds one ticket, and the next button is disabled there.
            Assert.False(Field<Button>(frmClosed, "btnNext").Enabled);
            // Reopens the ticket shown on this page, which is the oldest; reopening gives it a
            // post item again.
            Click(frmClosed, "btnReOpen_Click");
            cTicket objReopened = new cTicket();
            Assert.True(objReopened.LoadByID(objOldest.TicketID));
            Assert.False(objReopened.Closed);
            Assert.NotNull(objReopened.GetPostItem());
        }

        /// <summary>S8: mass e-mail to a caller category.</summary>
        [Fact]
        public void AMassMailGoesToACallerCategory()
        {
            objSettings.objCallerCategory.DicList["Staff"] = new cCallerCategory { ID = 1, CallerCategory = "Staff" };
            objSettings.objCallerCategory.DicList["Guests"] = new cCallerCategory { ID = 2, CallerCategory = "Guests" };
            objSettings.Callers.DicList["Anna Berg"] = Anna();
            // Lowercase "staff" still matches the selected "Staff", while the "Guests" caller is
            // left out.
            objSettings.Callers.DicList["Bob Tech"] = new cCaller { FullName = "Bob Tech", Email = "bob@example.com", Category = "staff" };
            objSettings.Callers.DicList["Carl Guest"] = new cCaller { FullName = "Carl Guest", Email = "carl@example.com", Category = "Guests" };

            frmMassEmail frmForm = new frmMassEmail();
            Run(frmForm, "frmMassEmail_Load", frmForm, EventArgs.Empty);
            ComboBox cmbCategory = Field<ComboBox>(frmForm, "cmbCategory");
            cmbCategory.SelectedIndex = cmbCategory.FindStringExact("Staff");
            // Populating opens a new mail in an inspector for the person to finish.
            Click(frmForm, "btnPopulate_Click");

            // The mail is shown for the person to finish, who sends it.
            Outlook._MailItem ouiMail = cCommonFunctions.OutlookApp.Inspectors.Cast<Outlook._Inspector>().Select(objInspector => objInspector.CurrentItem).OfType<Outlook._MailItem>().Single();
            Form frmMail = Application.OpenForms.Cast<Form>().Single(frmOpen => frmOpen.Text == "Untitled - Message");
            // Sends through the message window's own Send button, as the person would.
            frmMail.Controls.OfType<Button>().Single(btnSend => btnSend.Text == "Send").PerformClick();
            Outlook._MailItem ouiSent = Sent().Single(ouiOne => ouiOne.EntryID == ouiMail.EntryID);
            Assert.Equal("anna@example.com", ouiSent.To);
            // With two recipients, one is in To and the other in BCC, so callers do not see each
            // other's addresses.
            Assert.Equal("bob@example.com", ouiSent.BCC);
        }

        /// <summary>S9: maintenance.</summary>
        [Fact]
        public void MaintenanceClosesTicketsGoneFromOutlookAndClearsLocks()
        {
            cTicket objKept = OpenTicket("Printer on floor 2 is offline");
            cTicket objGone = OpenTicket("Scanner jams");
            // The post is deleted while the row stays open, which is the state repair looks for.
            objGone.GetPostItem().Delete();
            // A lock file named after the ticket number, holding a person's name, in the shared
            // lock folder.
            string strLock = Path.Combine(cCommonVariables.GetLockFolder(), objKept.TicketID + ".txt");
            File.WriteAllText(strLock, "Bob Tech");

            frmMaintenance frmForm = new frmMaintenance();
            Run(frmForm, "frmMaintenance_Load", frmForm, EventArgs.Empty);
            Click(frmForm, "btnClosedTicketsRepair_Click");
            cTicket objRead = new cTicket();
            Assert.True(objRead.LoadByID(objGone.TicketID));
            Assert.True(objRead.Closed);
            Assert.True(objRead.LoadByID(objKept.TicketID));
            Assert.False(objRead.Closed);
            // The result label starts with the count of repaired tickets: one here, since only the
            // gone ticket is closed.
            Assert.StartsWith("1 ", Field<Label>(frmForm, "lblResult").Text);

            Click(frmForm, "btnFixReadOnly_Click");
            // Fixing read-only clears lock files like the one written above.
            Assert.False(File.Exists(strLock));
        }

        /// <summary>S3: started with "OpenTicket id", the sync program shows the ticket's post.</summary>
        [Fact]
        public void S3_OpenTicketFromTheCommandLineShowsTheTicket()
        {
            // The GUID makes the subject unique, so the window title matched later belongs to this
            // ticket alone.
            cTicket objTicket = OpenTicket("Scanner does not start " + Guid.NewGuid().ToString("N"));
            string strSubject = objTicket.GetPostItem().Subject;
            // The add-in has found the help-desk folder and recorded it; Outlook shows the Inbox.
            string strNetworkPath = objSettings.objLORDEVOOutlookFolder.NetworkPath;
            string strBin = AppDomain.CurrentDomain.BaseDirectory;
            // The program is started from the help-desk network path, as the add-in would start
            // it.
            File.Copy(Path.Combine(strBin, "LORDEVOSynch.exe"), Path.Combine(strNetworkPath, "LORDEVOSynch.exe"));
            // The root folder's description records the network path as "key=path", which is what
            // the folder lookup reads.
            oufRoot.Description = cCommonVariables.LORDEVOFolder + "=" + strNetworkPath;
            cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = oufRoot;
            // Runs with the help-desk folder open, so it is found without asking.
            objSettings.SetLORDEVOOutlookFolder(false);
            cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            // With the Inbox open, the person picks the help-desk folder, and that is recorded too.
            objSettings.objLORDEVOOutlookFolder.EntrryID = "";
            // The timer fires while the folder picker runs modally on this thread. It picks the
            // root folder's path and sets DialogResult to OK, which closes the modal dialog so
            // SetLORDEVOOutlookFolder can return.
            using (System.Windows.Forms.Timer timPick = new System.Windows.Forms.Timer { Interval = 300 })
            {
                timPick.Tick += (objSender, objArgs) =>
                {
                    foreach (Form frmPicker in Application.OpenForms.Cast<Form>().Where(frmOpen => frmOpen.GetType().Name == "FolderPickerForm").ToList())
                    {
                        ((ListBox)frmPicker.GetType().GetField("lstFolders", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frmPicker)).SelectedItem = oufRoot.FolderPath;
                        frmPicker.DialogResult = DialogResult.OK;
                    }
                };
                timPick.Start();
                objSettings.SetLORDEVOOutlookFolder(false);
            }
            Assert.Equal(oufRoot.EntryID, objSettings.objLORDEVOOutlookFolder.EntrryID);

            // MONO_PATH points at the test binaries, so the copied program loads its libraries
            // from there.
            using (ProgramRun objRun = new ProgramRun(Path.Combine(strNetworkPath, "LORDEVOSynch.exe"), "OpenTicket " + objTicket.TicketID, "MONO_PATH=" + strBin))
            {
                // The post window is titled with the subject followed by " - Post".
                Assert.NotNull(objRun.WaitForWindow(strSubject + " - Post", strSubject));
            }
        }

        /// <summary>S12: a single request of the add-in.</summary>
        [Fact]
        public void ASingleRequestIsAnsweredInItsFile()
        {
            // The add-in starts the sync program with "LORDEVOSingleRequest.txt<N>" and reads the answer.
            frmMain frmForm = NewMain(cCommonVariables.LORDEVOSingleRequest + (int)cCommonVariables.LORDEVOSynchSendMessage.Registration);
            Run(frmForm, "ProcessSingleRequest");
            // The answer is written back into the same file named on the command line.
            string strAnswer = File.ReadAllText(Path.Combine(strAppFolder, cCommonVariables.LORDEVOSingleRequest));
            Assert.Equal(cCommonFunctions.RegStatus.Trial, cCommonFunctions.RegStatusStringtoObject(strAnswer));
        }

        /// <summary>S14: print several tickets.</summary>
        [Fact]
        public void TheCheckedTicketsArePrinted()
        {
            OpenTicket("Printer on floor 2 is offline");
            OpenTicket("Scanner jams");
            ClosedTicket("Old mouse", DateTime.Now.AddDays(-1));
            // Printing writes each page as a file in the ".printed" folder under the store path
            // read from the environment.
            string strPrinted = Path.Combine(Environment.GetEnvironmentVariable("OUTLOOK_STUB_STORE"), ".printed");
            // Pages from earlier tests may already be there, so only the increase is counted.
            int intBefore = Directory.Exists(strPrinted) ? Directory.GetFiles(strPrinted).Length : 0;

            frmPrintMultiplieTickets frmForm = new frmPrintMultiplieTickets();
            Run(frmForm, "frmPrintMultiplieTickets_Load", frmForm, EventArgs.Empty);
            ListView lstTickets = Field<ListView>(frmForm, "lstTickets");
            // Only open tickets are listed, the newest first; the closed one is left out.
            Assert.Equal(new[] { "Scanner jams", "Printer on floor 2 is offline" }, lstTickets.Items.Cast<ListViewItem>().Select(objItem => objItem.SubItems[1].Text));
            foreach (ListViewItem objItem in lstTickets.Items)
            {
                objItem.Checked = true;
            }
            Click(frmForm, "btnPrint_Click");

            string[] arrPrinted = Directory.GetFiles(strPrinted).Select(File.ReadAllText).ToArray();
            // One new file for each of the two checked tickets.
            Assert.Equal(intBefore + 2, arrPrinted.Length);
            Assert.Contains(arrPrinted, strPage => strPage.Contains("Scanner jams"));
        }

        /// <summary>S16: a closed ticket flagged for the knowledge base.</summary>
        [Fact]
        public void AClosedTicketFlaggedForTheKBaseBecomesAnArticle()
        {
            // The knowledge base as its own settings leave it: a database, a folder and the settings file.
            string strDb = Path.Combine(TestPlace.NewFolder(), "KBase.mdb");
            // The creation must succeed before the knowledge-base settings can point at this
            // database.
            Assert.True(new KB.cCreateKBaseAccessDatabase().CreateDatabase(strDb));
            Outlook.MAPIFolder oufKBase = Folder("KBase");
            cConnectionInfo objConnection = new cConnectionInfo { ConnectionType = cConnectionInfo.DBConnectionType.Access, StrConnectionDBPath = cCommonFunctions.GetAccessConnectionString(strDb) };
            KB.cCommonVariables.objCommonSettings = new KB.cCommonSettings { objConnectionInfo = objConnection, strfolderEntryId = oufKBase.EntryID, strfolderStoreId = oufKBase.StoreID, objCategories = new KB.cCaterories(), objTypes = new KB.cTypes() };
            // Null here; it must be non-null after the close, so the close path sets it up from
            // these settings.
            KB.cCommonVariables.ObjDataLayer = null;
            string[] arrKBaseFiles = { cCommonFunctions.GetFilePath("KBase", "KBaseSettings.txt"), cCommonFunctions.GetFilePath("KBase", "KBaseSyncCallBack.txt") };
            // Checks the settings file is absent first, so the finally never deletes a file that
            // existed before the test.
            Assert.False(File.Exists(arrKBaseFiles[0]));
            try
            {
                // Writes the knowledge-base settings file that the sync program reads when a
                // ticket is added to the base.
                KB.cCommonVariables.objCommonSettings.SaveJSonSettings(false, false, null);
                objSettings.OtherSettings.SetValue("KBaseArticles", "1");
                objSettings.objProblemTypes.DicList["Printer"] = new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" };
                cTicket objTicket = new cTicket { Subject = "Printer offline", Description = "Switch it off and on.", Caller = Anna(), ProblemType = objSettings.objProblemTypes.DicList["Printer"], DateCreated = DateTime.Now, DueDate = DateTime.Today };
                objTicket.SaveToDB(false);
                objTicket.SaveToOutlook(false, false, null, "test");
                Outlook._PostItem ouiPost = objTicket.GetPostItem();
                // A yes/no user property on the post flags the ticket for the knowledge base when
                // it is closed.
                new cOutlookCode().setOutlookItemUserPrperty(ouiPost, "Add to KB", true, Outlook.OlUserPropertyType.olYesNo);
                ouiPost.Save();

                // The close is asked for as a JSON ticket action holding the post's EntryID.
                Run(NewMain(""), "ProcessTicketAction", new JavaScriptSerializer().Serialize(new cLORDEVOTicketAction { EntryID = ouiPost.EntryID, ActionType = cCommonVariables.LORDEVOSynchSendMessage.CloseTicket }));
                KB.cArticle objArticle = KB.cCommonVariables.ObjDataLayer.GetArticles().Values.Single();
                Assert.Equal("Printer offline", objArticle.Subject);
                // The article's type is named after the ticket's problem type.
                Assert.Equal("Printer", KB.cCommonVariables.ObjDataLayer.GetTypes()[objArticle.TypeID].Type);
                Assert.Equal("Printer offline", Items<Outlook._PostItem>(oufKBase).Single().Subject);
            }
            finally
            {
                // Runs even when an assertion fails, so both files are removed either way.
                Array.ForEach(arrKBaseFiles, File.Delete);
            }
        }
    }
}
