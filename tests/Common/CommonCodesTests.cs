/*
 * Exercises the shared help-desk code through the static cCommonVariables state: each test calls
 * HelpDeskPlace.NewHelpDesk first, then works on cCommonVariables.objDataLayer and
 * cCommonVariables.objCommonSettings. The "Outlook" collection keeps xUnit from running these
 * tests in parallel with others in that collection, which matters because they all share those
 * statics. NewTicket builds one sample ticket, and each test checks its fields after a round trip
 * through the database, the JSON settings file, an Outlook post item or the HTML output. Where a
 * later start is simulated, a fresh cSettings replaces the shared one before reading back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using bs365;
using LORDEVOCommonCodes;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Common
{
    /// <summary>L1 and the shared steps of the jobs in 003: database, settings, tickets.</summary>
    [Collection("Outlook")]
    public class CommonCodesTests
    {
        /// <summary>
        /// Fixed timestamps let the due date be compared exactly after a round trip; tests
        /// overwrite fields such as DateCreated or TicketID where they need other values.
        /// </summary>
        static cTicket NewTicket(cCaller objCaller)
        {
            cTicket objTicket = new cTicket();
            objTicket.Subject = "Printer broken";
            objTicket.Description = "It does not print";
            objTicket.HTMLDescription = "<p>It does <b>not</b> print</p>";
            objTicket.Caller = objCaller;
            objTicket.TicketStatus = "Open";
            objTicket.DateCreated = new DateTime(2026, 3, 2, 9, 30, 0);
            objTicket.DueDate = new DateTime(2026, 3, 4, 17, 0, 0);
            return objTicket;
        }

        [Fact]
        public void TheDatabaseIsCreatedVerifiedFilledAndUpgraded()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            // The database file existing in the returned folder shows it was created before
            // VerifyDataBase is asked about it.
            Assert.True(File.Exists(Path.Combine(strPath, "FolderHelpDesk.mdb")));
            cDataLayer objData = cCommonVariables.objDataLayer;
            Assert.True(objData.VerifyDataBase());

            cCaller objCaller = objData.AddEditCaller(new cCaller { FullName = "Ann Caller", Email = "ann@example.org", Telephone = "123", Category = "Staff" });
            // AddEditCaller hands back the stored caller, and a positive ID shows the database
            // assigned one.
            Assert.True(objCaller.ID > 0);
            cCallersList objCallers = new cCallersList();
            // GetCallers fills DicList keyed by the caller's FullName, which the two lookups below
            // rely on.
            objData.GetCallers(objCallers);
            Assert.Equal(objCaller.ID, objCallers.DicList["Ann Caller"].ID);
            Assert.Equal("ann@example.org", objCallers.DicList["Ann Caller"].Email);

            cTicket objTicket = NewTicket(objCaller);
            // The TicketID read back below is used only after this save, so the save is expected
            // to set it.
            Assert.True(objData.AddEditTicket(objTicket));
            cTicket objRead = new cTicket();
            // A separate cTicket loads by ID, so the values checked come from the database and not
            // from objTicket in memory.
            Assert.True(objRead.LoadByID(objTicket.TicketID));
            Assert.Equal("Printer broken", objRead.Subject);
            Assert.Equal("Ann Caller", objRead.Caller.FullName);
            Assert.Equal(objTicket.DueDate, objRead.DueDate);

            // The first start records the version it upgraded to; the next start runs nothing.
            bool blnUpgraded = false;
            string strVersion = "";
            // CheckUpgrade reports through its two ref parameters whether it upgraded and to which
            // version.
            new cUpgrade().CheckUpgrade(ref blnUpgraded, ref strVersion);
            Assert.True(blnUpgraded);
            Assert.Equal(strVersion, cCommonVariables.objCommonSettings.OtherSettings.GetValue("LastUpdatedVersion", cCommonVariables.PropertyDataType.dtString));
            // The same variables are reused, so this call must set blnUpgraded back to false
            // itself; it still holds true from the first call.
            new cUpgrade().CheckUpgrade(ref blnUpgraded, ref strVersion);
            Assert.False(blnUpgraded);
            Assert.True(objData.VerifyDataBase());

            // Saved with every caller, responsible, status and problem type removed, none stays stored.
            objData.AddEditResponsible(new cResponsible { FullName = "Bob Tech" });
            objData.AddEditStatus(new cStatus { Status = "Open", Sequence = 1 });
            objData.AddEditProblemType(new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" });
            cSettings objSettings = cCommonVariables.objCommonSettings;
            // GetSettings reads the lists from the database into the shared cSettings;
            // Assert.Single holds because only the one caller above was added.
            objSettings.GetSettings(false, false, true);
            Assert.Single(objSettings.Callers.DicList);
            objSettings.Callers.DicList.Clear();
            objSettings.Responsibles.DicList.Clear();
            objSettings.objStatuses.DicList.Clear();
            objSettings.objProblemTypes.DicList.Clear();
            // SaveSettings must treat the cleared dictionaries as deletions; the second
            // GetSettings shows the rows are gone from the database, not just from memory.
            objSettings.SaveSettings(false);
            objSettings.GetSettings(false, false, true);
            Assert.Empty(objSettings.Callers.DicList);
            Assert.Empty(objSettings.Responsibles.DicList);
            Assert.Empty(objSettings.objStatuses.DicList);
            Assert.Empty(objSettings.objProblemTypes.DicList);
        }

        /// <summary>A closed ticket's open minutes count only the service days, here Wednesday to Friday.</summary>
        [Fact]
        public void OpenMinutesCountOnlyTheServiceDays()
        {
            HelpDeskPlace.NewHelpDesk();
            // Set before the save, because the stored intMinutesOpen is computed when
            // AddEditTicket writes the closed ticket.
            cCommonVariables.objCommonSettings.OtherSettings.SetValue("DayServiceStart", 2);
            cTicket objTicket = NewTicket(new cCaller { FullName = "Ann Caller", Email = "ann@example.org" });
            // Opened on Monday, so it counts from Wednesday 08:00 until it is closed at 10:00.
            objTicket.DateCreated = new DateTime(2026, 3, 2, 10, 0, 0);
            objTicket.DateClosed = new DateTime(2026, 3, 4, 10, 0, 0);
            objTicket.Closed = true;
            Assert.True(cCommonVariables.objDataLayer.AddEditTicket(objTicket));

            // The column is read straight from tblTickets; 120 is the two hours from 08:00 to
            // 10:00 on the one counted day, times 60.
            Assert.Equal("120", cCommonVariables.objDataLayer.GetLORDEVODataTable("select intMinutesOpen from tblTickets where strTicketID = '" + objTicket.TicketID + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void SettingsAreSavedToTheSharedFileAndLoadedBack()
        {
            string strPath = HelpDeskPlace.NewHelpDesk();
            cSettings objSaved = cCommonVariables.objCommonSettings;
            objSaved.Callers.DicList["Ann Caller"] = new cCaller { ID = 4, FullName = "Ann Caller", Email = "ann@example.org" };
            objSaved.Callers.DicList["Bob Caller"] = new cCaller { ID = 5, FullName = "Bob Caller", Category = "Staff" };
            // The help-desk folder itself is stored under PathToOnlineHelpDesk so the loaded value
            // can be compared with strPath.
            objSaved.OtherSettings.SetValue("PathToOnlineHelpDesk", strPath);
            objSaved.RegistgrationStatus = cCommonFunctions.RegStatus.Trial;
            objSaved.SaveJsonSetting();

            // A client starts with only the network folder known and reads the rest from the file.
            cCommonVariables.objCommonSettings = new cSettings();
            cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
            bool blnAskToRefresh = false;
            // GetJSonSettings returns true when the file was found and read; the NetworkPath set
            // just before is the only location the new object has.
            Assert.True(cCommonVariables.objCommonSettings.GetJSonSettings(ref blnAskToRefresh));
            cSettings objLoaded = cCommonVariables.objCommonSettings;
            Assert.Equal(2, objLoaded.Callers.DicList.Count);
            Assert.Equal("ann@example.org", objLoaded.Callers.DicList["Ann Caller"].Email);
            Assert.Equal("Staff", objLoaded.Callers.DicList["Bob Caller"].Category);
            Assert.Equal(strPath, objLoaded.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.dtString));
            Assert.Equal(strPath, objLoaded.objLORDEVOOutlookFolder.NetworkPath);
            Assert.Equal(cCommonFunctions.RegStatus.Trial, objLoaded.RegistgrationStatus);
            // ConnectionType is never set in this test, yet the loaded settings report Access.
            Assert.Equal(cConnectionInfo.DBConnectionType.Access, objLoaded.objConInfo.ConnectionType);

            // No file yet but a database in the folder: the client is told to offer a refresh.
            File.Delete(Path.Combine(strPath, "FolderHelpDeskSettings.txt"));
            // The return value and the ref flag are separate signals: false for the failed read,
            // true in blnAskToRefresh for the prompt.
            Assert.False(objLoaded.GetJSonSettings(ref blnAskToRefresh));
            Assert.True(blnAskToRefresh);
        }

        [Fact]
        public void ATicketIsWrittenToAPostItemAndReadBack()
        {
            HelpDeskPlace.NewHelpDesk();
            // The root folder is kept so the final count can show the save produced exactly one
            // item.
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();
            cSettings objSettings = cCommonVariables.objCommonSettings;
            objSettings.Responsibles.DicList["Bob Tech"] = new cResponsible { ID = 3, FullName = "Bob Tech", Rate = 40 };
            // Room is named as a custom field here, ahead of the CustomProperties entry that must
            // survive the round trip.
            objSettings.OtherSettings.SetValue("CustomFieldsStringSet", "Room");

            cTicket objTicket = NewTicket(new cCaller { FullName = "Ann Caller", Email = "ann@example.org", Telephone = "123" });
            objTicket.TicketID = "17";
            objTicket.Responsible = objSettings.Responsibles.DicList["Bob Tech"];
            objTicket.TicketPriority = Outlook.OlImportance.olImportanceHigh;
            objTicket.WorkDescs.dicWorkDesc["1"] = new cWorkDescription { WorkDate = DateTime.Today, User = "Bob Tech", Minutes = 90, Description = "Cleaned rollers" };
            objTicket.CustomProperties["Room"] = "B12";
            objTicket.SaveToOutlook(false, false, null, "test");
            // A filled EntryID shows the post item was created by SaveToOutlook.
            Assert.False(string.IsNullOrEmpty(objTicket.EntryID));

            Outlook._PostItem ouiPost = objTicket.GetPostItem();
            Assert.NotNull(ouiPost);
            cTicket objRead = new cTicket();
            Assert.True(objRead.ReadFromOutlook(ouiPost, false, "test"));
            Assert.Equal("17", objRead.TicketID);
            Assert.Equal("Printer broken", objRead.Subject);
            Assert.Contains("<b>not</b>", objRead.HTMLDescription);
            Assert.Equal("ann@example.org", objRead.Caller.Email);
            Assert.Equal(Outlook.OlImportance.olImportanceHigh, objRead.TicketPriority);
            Assert.Equal(objTicket.DueDate, objRead.DueDate);
            // One work entry of 90 minutes gives a total of 90.
            Assert.Equal(90, objRead.WorkDescs.MinutesTotal());
            // 60 matches the responsible's rate of 40 applied to 90 minutes (40 × 1.5).
            Assert.Equal(60m, objRead.Rate);
            Assert.Equal("B12", objRead.CustomProperties["Room"]);
            Assert.Equal(1, oufRoot.Items.Count);
        }

        [Fact]
        public void TheTicketHtmlFillsTheTemplateOrTheDefault()
        {
            HelpDeskPlace.NewHelpDesk();
            cSettings objSettings = cCommonVariables.objCommonSettings;
            cTicket objTicket = NewTicket(new cCaller { FullName = "Ann Caller", Email = "ann@example.org" });
            objTicket.TicketID = "17";
            objTicket.Responsible = new cResponsible { FullName = "Bob Tech" };

            // Each bracketed placeholder is replaced by a ticket field, and [SIGNATURE] by the
            // EmailSignature setting set next.
            objSettings.OtherSettings.SetValue("EmailToCaller", "<p>[TICKETID] [SUBJECT] for [CALLERNAME] by [RESPONSIBLE]</p>[DESCRIPTION][SIGNATURE]");
            objSettings.OtherSettings.SetValue("EmailSignature", "<i>Help desk</i>");
            // The second ToHTML argument, "Answer", is placed before the description with <BR>
            // after it; EndsWith allows any text the output puts before the filled template.
            Assert.EndsWith("<p>17 Printer broken for Ann Caller by Bob Tech</p>Answer<BR><p>It does <b>not</b> print</p><i>Help desk</i>",
                objTicket.ToHTML(cCommonVariables.enOutput.EmailToCaller, "Answer"));

            // No print template set: the default print page, every field filled in.
            string strPrint = objTicket.ToHTML(cCommonVariables.enOutput.PrintOut);
            Assert.Contains("Ticket 17", strPrint);
            Assert.Contains("mailto:ann@example.org", strPrint);
            Assert.Contains("<b>not</b>", strPrint);
            // No "[" left anywhere shows every placeholder in the default print page was replaced.
            Assert.DoesNotContain("[", strPrint);
        }
    }
}
