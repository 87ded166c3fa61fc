/*
 * These xUnit tests drive the add-in inside an Outlook session and check what a person would see:
 * ribbon buttons, the current folder, open items and forms. Each test builds an AddinPlace in a
 * using block, calls Start, then sets the explorer's folder and selection or clicks ribbon
 * controls by name. Results that come late are awaited with AddinPlace.Pump, which returns whether
 * its condition came to hold. Add-in and sync program talk through files in the application folder
 * (AppFile) and through recorded sync-program starts (Starts). The static helpers SelectedMail,
 * Ticket17, OpenItem and ReloadSettings are shared by several tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using SelteRex;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.AddIn
{
    /// <summary>
    /// A1-A10: the add-in (SelteRex.AddinModule) driven as the host example drives it.
    /// A6 is in DeleteTicketTests.
    /// </summary>
    [Collection("Outlook")]
    public class AddinTests
    {
        /// <summary>
        /// Start must load the help desk's settings and root folder, set the ribbon for the
        /// help-desk folder and start the sync program once; a call-back file written afterwards
        /// must change the ribbon.
        /// </summary>
        [Fact]
        public void StartUpLoadsTheFolderSettingsSetsTheRibbonStartsTheSyncProgramAndPollsCallBacks()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                // Starts is expected to hold exactly one entry, an empty string: the start made by
                // Start itself.
                Assert.Equal(new[] { "" }, objPlace.Starts());
                Assert.Equal(objPlace.strNetworkPath, cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);
                Assert.Equal(objPlace.oufHelpDesk.EntryID, cCommonVariables.oufRoot.EntryID);
                Assert.True(objPlace.Control<ADXRibbonButton>("btnPFHD12NewTicket").Visible);
                // With the help-desk folder current, the ticket buttons show and the mail-convert
                // button stays hidden.
                Assert.False(objPlace.Control<ADXRibbonButton>("btnPFHD12MailConvertEmail").Visible);
                Assert.True(objPlace.Control<ADXRibbonButton>("btnPFHD12OnlineTickets").Visible);

                // The sync program's call-back hides the online tickets button again.
                cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.DisableOnlineTicketButton);
                Assert.True(AddinPlace.Pump(() => !objPlace.Control<ADXRibbonButton>("btnPFHD12OnlineTickets").Visible));
                Assert.False(File.Exists(AddinPlace.AppFile(cCommonVariables.LORDEVOClientCallBackFile)));
            }
        }

        /// <summary>
        /// Leaving the help-desk folder and coming back while a sync program is still running must
        /// not launch another one.
        /// </summary>
        [Fact]
        public void ShowingTheHelpDeskFolderAgainStartsNoSecondSyncProgram()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                // The "Stay" run is a second sync program process, killed when ProgramRun is
                // disposed.
                using (new ProgramRun(Path.Combine(objPlace.strNetworkPath, "LORDEVOSynch.exe"), "Stay"))
                {
                    Assert.True(AddinPlace.Pump(() => objPlace.Starts().Contains("Stay")));
                    objPlace.objExplorer.CurrentFolder = objPlace.objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                    objPlace.objExplorer.CurrentFolder = objPlace.oufHelpDesk;
                    // Starts now holds the first start ("") and "Stay", which is 2 entries; a
                    // third would mean the return to the folder launched one. Pump must stay false
                    // for its whole 5000 wait.
                    Assert.False(AddinPlace.Pump(() => objPlace.Starts().Count > 2, 5000));
                }
            }
        }

        /// <summary>A mail in the Inbox, selected there (the explorer has left the help-desk folder).</summary>
        static Outlook.MailItem SelectedMail(AddinPlace objPlace, string strSubject, string strTicketID = "", bool blnFlagOnly = false)
        {
            // The mail is made in the Inbox so the explorer is outside the help-desk folder, where
            // the mail buttons apply.
            Outlook.MAPIFolder oufInbox = objPlace.objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            Outlook.MailItem ouiMail = (Outlook.MailItem)oufInbox.Items.Add(Outlook.OlItemType.olMailItem);
            ouiMail.Subject = strSubject;
            // A converted mail carries its ticket's id, as the sync program marks it: in a user property, or only in its flag.
            if (blnFlagOnly)
            {
                ouiMail.FlagStatus = Outlook.OlFlagStatus.olFlagMarked;
                // The flag text carries the ticket id, e.g. "Ticket # 17 created at ...", for
                // mails that have no "Ticket ID" user property.
                ouiMail.FlagRequest = "Ticket # " + strTicketID + " created at " + DateTime.Now;
            }
            else if (strTicketID != "") new cOutlookCode().setOutlookItemUserPrperty(ouiMail, "Ticket ID", strTicketID);
            // Saved before it is selected, so the add-in reads a stored item with its subject and
            // ticket id.
            ouiMail.Save();
            objPlace.objExplorer.CurrentFolder = oufInbox;
            objPlace.objExplorer.AddToSelection(ouiMail);
            return ouiMail;
        }

        /// <summary>Ticket 17 as the sync program stores it in the help-desk folder.</summary>
        static cTicket Ticket17()
        {
            // The ticket is stored in the help-desk folder (oufRoot) as a post; SaveToOutlook
            // gives it the EntryID that tests compare with the opened item.
            cTicket objTicket = new cTicket { TicketID = "17", Subject = "Printer broken", Description = "It does not print", HTMLDescription = "<p>It does not print</p>", TicketStatus = "Open" };
            objTicket.Caller = new cCaller { FullName = "Ann Caller", Email = "ann@example.org" };
            objTicket.DateCreated = DateTime.Now;
            objTicket.SaveToOutlook(false, false, null, "test");
            return objTicket;
        }

        /// <summary>
        /// Returns the item of the active inspector, or null when no inspector is open.
        /// </summary>
        static Outlook.OlItemBase OpenItem(AddinPlace objPlace)
        {
            Outlook.Inspector objInspector = objPlace.objApp.ActiveInspector();
            return objInspector == null ? null : (Outlook.OlItemBase)objInspector.CurrentItem;
        }

        [Fact]
        public void ConvertAsksTheSyncProgramForATicketAndMovesTheConvertedMail()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                // A new help desk: its database, no settings file yet.
                File.Delete(Path.Combine(objPlace.strNetworkPath, "FolderHelpDeskSettings.txt"));
                // The settings file is deleted first, so Start meets a help desk that has a
                // database but no folder settings file yet.
                objPlace.Start();
                Outlook.MailItem ouiMail = SelectedMail(objPlace, "Printer broken " + Guid.NewGuid().ToString("N"));
                ouiMail.SenderName = "Ann Caller";
                ouiMail.SenderEmailAddress = "ann@example.org";
                ouiMail.Body = "It does not print";
                ouiMail.Save();
                // Convert should not make the ticket itself; it starts the sync program with the
                // argument "Ticket", which the next line waits for.
                objPlace.Click("btnPFHD12MailConvertEmail");
                Assert.True(AddinPlace.Pump(() => objPlace.Starts().Contains("Ticket")));

                // The sync program, started with "Ticket" in a new process, loads its settings as
                // frmMain does, makes the ticket from the selected mail and asks the add-in to
                // move the mail into "Converted" of the mail's folder.
                cCommonVariables.objCommonSettings = new cSettings();
                // From here the test does the sync program's part in this process, with a fresh
                // cSettings on the same network path.
                cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = objPlace.strNetworkPath;
                cCommonVariables.objCommonSettings.SetupConnection(false);
                cCommonVariables.objCommonSettings.GetSettings(true, true, false);
                object objSelected = new cOutlookCode().GetCurrentItem();
                using (Timer timAnswer = new Timer { Interval = 300 })
                {
                    // Asked whether the mail makes a new ticket or joins one, the person takes a new one.
                    timAnswer.Tick += (objSender, objArgs) =>
                    {
                        // The timer's Tick handler runs while the question form is shown modally,
                        // because that form keeps processing messages; every 300 ms each open
                        // frmEmailAttach is answered "new ticket" through its private radio button
                        // and OK handler.
                        foreach (ObraNia.frmEmailAttach frmAsk in Application.OpenForms.OfType<ObraNia.frmEmailAttach>().ToList())
                        {
                            ((RadioButton)typeof(ObraNia.frmEmailAttach).GetField("rbNewTicket", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frmAsk)).Checked = true;
                            typeof(ObraNia.frmEmailAttach).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmAsk, new object[] { null, EventArgs.Empty });
                        }
                    };
                    timAnswer.Start();
                    cTicket objTicket = new cTicket();
                    // ProcessSingleIncomingEmail returns the new ticket's id; LoadByID is expected
                    // to return true when it finds that ticket.
                    Assert.True(objTicket.LoadByID(new ObraNia.cCreateTicket().ProcessSingleIncomingEmail(objSelected, new cRedemption().GetSafeItem(objSelected), true).strTicketID));
                    Assert.Equal(ouiMail.Subject, objTicket.Subject);
                    Assert.Contains("It does not print", objTicket.Description);
                    Assert.Equal(ouiMail.Subject, objTicket.GetPostItem().Subject);
                }
                Outlook.MAPIFolder oufInbox = objPlace.objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                // The lookup runs again on each poll, because the "Converted" subfolder may not
                // exist until the add-in has moved the mail.
                Func<Outlook.MAPIFolder> fnConverted = () => oufInbox.Folders.Cast<Outlook.MAPIFolder>().FirstOrDefault(oufSub => oufSub.Name == "Converted");
                Assert.True(AddinPlace.Pump(() => fnConverted() != null && fnConverted().Items.OfType<Outlook.MailItem>().Any(ouiMoved => ouiMoved.Subject == ouiMail.Subject)));
                // The mail must be gone from the Inbox: it was moved, not copied.
                Assert.DoesNotContain(oufInbox.Items.OfType<Outlook.MailItem>(), ouiLeft => ouiLeft.Subject == ouiMail.Subject);
            }
        }

        [Fact]
        public void OpenTicketShowsTheTicketBehindASelectedTicketMail()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                cTicket objTicket = Ticket17();
                // Both ways a mail carries ticket 17 are tried: first the user property, then the
                // flag text only.
                foreach (bool blnFlagOnly in new[] { false, true })
                {
                    SelectedMail(objPlace, "Printer broken", "17", blnFlagOnly);
                    // The open-ticket button appears only once the add-in has handled the new
                    // selection, so the test polls for it.
                    Assert.True(AddinPlace.Pump(() => objPlace.Control<ADXRibbonButton>("btnPFHD12MailOpenTicket").Visible));

                    objPlace.Click("btnPFHD12MailOpenTicket");
                    // The click switches the explorer to the help-desk folder and opens the
                    // ticket's post in an inspector.
                    Assert.Equal(objPlace.oufHelpDesk.EntryID, objPlace.objExplorer.CurrentFolder.EntryID);
                    Assert.Equal(objTicket.EntryID, OpenItem(objPlace).EntryID);
                    // The inspector is closed without saving, so the next pass finds only its own
                    // item open.
                    OpenItem(objPlace).Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
        }

        [Fact]
        public void TheShortcutGoesBackToTheHelpDeskFolder()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                objPlace.objExplorer.CurrentFolder = objPlace.objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                // Outside the help-desk folder the new-ticket button is hidden.
                Assert.False(objPlace.Control<ADXRibbonButton>("btnPFHD12NewTicket").Visible);

                // The sync program's switch is shown and raised in Outlook, though read before the poll.
                AddinPlace.SwitchFromOtherProcess(objPlace.oufHelpDesk);
                // The folder changes at once, while the ribbon only follows on a later poll, hence
                // Pump on the next line.
                Assert.Equal(objPlace.oufHelpDesk.EntryID, objPlace.objExplorer.CurrentFolder.EntryID);
                Assert.True(AddinPlace.Pump(() => objPlace.Control<ADXRibbonButton>("btnPFHD12NewTicket").Visible));

                objPlace.objExplorer.CurrentFolder = objPlace.objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                // The shortcut button leads back to the help-desk folder from the Inbox, and the
                // ribbon shows the help-desk buttons again.
                objPlace.Click("btnPFHD12MailShortCut");
                Assert.Equal(objPlace.oufHelpDesk.EntryID, objPlace.objExplorer.CurrentFolder.EntryID);
                Assert.True(objPlace.Control<ADXRibbonButton>("btnPFHD12NewTicket").Visible);
            }
        }

        [Fact]
        public void NewTicketIsAPostWithTheNewTicketHtmlInTheHelpDeskFolder()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                objPlace.Click("btnPFHD12NewTicket");
                // New ticket opens a PostItem whose parent is the help-desk folder, with the
                // new-ticket HTML and a "Created by" property set to the current user.
                Outlook.PostItem ouiPost = Assert.IsType<Outlook.PostItem>(OpenItem(objPlace));
                Assert.Equal(objPlace.oufHelpDesk.EntryID, ((Outlook.MAPIFolder)ouiPost.Parent).EntryID);
                Assert.Equal(cCommonVariables.GetNewTicketHTML(), ouiPost.HTMLBody);
                Assert.Equal(cCommonFunctions.CurrentUser, ouiPost.UserProperties["Created by"].Value);
            }
        }

        [Fact]
        public void TheFolderViewsAreListedAndTheChosenOneApplied()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                // The views are added before Start, so the drop-down is filled from them, in the
                // order they were added.
                objPlace.oufHelpDesk.Views.Add("Open tickets", Outlook.OlViewType.olTableView);
                objPlace.oufHelpDesk.Views.Add("By responsible", Outlook.OlViewType.olTableView);
                objPlace.Start();
                ADXRibbonDropDown objViews = objPlace.Control<ADXRibbonDropDown>("cmbPFHD12Views");
                Assert.Equal(new[] { "Open tickets", "By responsible" }, objViews.Items.Select(objItem => objItem.Caption));

                // Index 1 is the second item, "By responsible", which becomes the folder's current
                // view.
                objViews.Select(1, objPlace.objExplorer);
                Assert.Equal("By responsible", objPlace.oufHelpDesk.CurrentView.Name);
            }
        }

        [Fact]
        public void AButtonAsksTheSyncProgramForItsScreen()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                objPlace.Click("btnPFHD12Search");
                // The request file holds the message's number as text; it is deleted so later
                // tests do not find it.
                string strRequest = AddinPlace.AppFile(cCommonVariables.LORDEVOSyncCallBack);
                Assert.Equal(((int)cCommonVariables.LORDEVOSynchSendMessage.ShowSearchTicketForm).ToString(), File.ReadAllText(strRequest));
                File.Delete(strRequest);
            }
        }

        [Fact]
        public void ForwardInTheTicketPaneMakesAMailOfTheTicket()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                // A person opens ticket 17 (a double click in the host); its pane starts.
                Ticket17().GetPostItem().Display();
                // The ticket pane is the form that frmCustomProperties keeps for the active
                // inspector.
                frmFHDHTML frmPane = (frmFHDHTML)objPlace.objModule.frmCustomProperties.GetForm(objPlace.objApp.ActiveInspector());
                ToolStrip tbTicket = (ToolStrip)frmPane.Controls.Find("tbLORDEVOTicket", true).Single();
                Func<ToolStripItem> fnForward = () => tbTicket.Items.Cast<ToolStripItem>().FirstOrDefault(objItem => objItem.ToolTipText == cCommonVariables.objLang.LNGFORWARDTICKET);
                // The forward item is added to the tool strip after the pane opens, so the test
                // polls for it by its tooltip.
                Assert.True(AddinPlace.Pump(() => fnForward() != null));

                // Mono's PerformClick skips the tool strip's ItemClicked, which a mouse click raises.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tbTicket, new object[] { new ToolStripItemClickedEventArgs(fnForward()) });
                // Forwarding opens a mail whose subject has the form "Ticket: <subject> {<id>}",
                // e.g. "Ticket: Printer broken {17}", with no recipient.
                Outlook.MailItem ouiForward = Assert.IsType<Outlook.MailItem>(OpenItem(objPlace));
                Assert.Equal("Ticket: Printer broken {17}", ouiForward.Subject);
                Assert.Equal("", ouiForward.To);
                Assert.Contains("It does not print", ouiForward.HTMLBody);
            }
        }

        /// <summary>The sync program tells the add-in to reload the settings (its call-back file), and the add-in takes it.</summary>
        static void ReloadSettings()
        {
            // The add-in is taken to have read the call-back once the file is gone.
            cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.ReloadLoadSettings);
            Assert.True(AddinPlace.Pump(() => !File.Exists(AddinPlace.AppFile(cCommonVariables.LORDEVOClientCallBackFile))));
        }

        [Fact]
        public void TheKanbanBoardTakesItsTasksFromTheTicketsWhileTheLicenceAllows()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                // The board needs a status, a problem type and a responsible.
                cDataLayer objData = cCommonVariables.objDataLayer;
                // These records and the Trial status are saved before Start, so the add-in loads
                // them.
                objData.AddEditStatus(new cStatus { Status = "Open", Sequence = 1 });
                objData.AddEditProblemType(new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" });
                objData.AddEditResponsible(new cResponsible { FullName = "Bob Tech" });
                cSettings objSettings = cCommonVariables.objCommonSettings;
                objSettings.GetSettings(false, false, true);
                objSettings.RegistgrationStatus = cCommonFunctions.RegStatus.Trial;
                objSettings.SaveJsonSetting();
                objPlace.Start();
                Ticket17();
                // The ribbon button with this generated name opens the Kanban board form.
                objPlace.Click("adxRibbonButton_dae595510c194f119856f38c35859584");
                SelteRex.Forms.frmHTMLViews frmBoard = Application.OpenForms.OfType<SelteRex.Forms.frmHTMLViews>().Single();

                ReloadSettings();
                // A card's text is "<id> : <subject>", so ticket 17 shows as "17 : Printer
                // broken".
                Assert.Contains("17 : Printer broken", frmBoard.GetTaskJsonFromJS());

                // An expired licence, once the settings say so, gives the board no tasks.
                cCommonVariables.objCommonSettings.RegistgrationStatus = cCommonFunctions.RegStatus.Expired;
                // The Expired status counts only once it is saved and the add-in reloads the
                // settings; after that the board's task JSON is the empty array "[]".
                cCommonVariables.objCommonSettings.SaveJsonSetting();
                ReloadSettings();
                Assert.Equal("[]", frmBoard.GetTaskJsonFromJS());
            }
        }

        /// <summary>A10: a new card on the board opens a ticket with the card's title and the ticket pane.</summary>
        [Fact]
        public void ANewCardOnTheKanbanBoardOpensATicketWithItsTitle()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                // The same status, problem type, responsible and Trial licence as the board test,
                // set up before Start.
                cDataLayer objData = cCommonVariables.objDataLayer;
                objData.AddEditStatus(new cStatus { Status = "Open", Sequence = 1 });
                objData.AddEditProblemType(new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" });
                objData.AddEditResponsible(new cResponsible { FullName = "Bob Tech" });
                cSettings objSettings = cCommonVariables.objCommonSettings;
                objSettings.GetSettings(false, false, true);
                objSettings.RegistgrationStatus = cCommonFunctions.RegStatus.Trial;
                objSettings.SaveJsonSetting();
                objPlace.Start();
                objPlace.Click("adxRibbonButton_dae595510c194f119856f38c35859584");
                SelteRex.Forms.frmHTMLViews frmBoard = Application.OpenForms.OfType<SelteRex.Forms.frmHTMLViews>().Single();
                ReloadSettings();

                // The page posts the new card without dates.
                frmBoard.OLPostChanges("{\"ChangeType\":\"New\",\"RENTERATask\":{\"text\":\"Toner empty\",\"_Category1\":\"Printer\",\"LaneID\":0,\"PhaseID\":1,\"_ResponsibleName\":\"Bob Tech\",\"_Sequence\":1,\"_Importance\":1,\"start_date\":null,\"end_date\":null}}");
                Outlook.PostItem ouiPost = Assert.IsType<Outlook.PostItem>(OpenItem(objPlace));
                Assert.Equal("Toner empty", ouiPost.Subject);
                // The new ticket's inspector has the ticket pane (frmFHDHTML) attached.
                Assert.IsType<frmFHDHTML>(objPlace.objModule.frmCustomProperties.GetForm(objPlace.objApp.ActiveInspector()));
            }
        }
    }
}
