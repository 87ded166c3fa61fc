using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Microsoft.Win32;
using ObraNia;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Sync
{
    /// <summary>
    /// S6 (copy a ticket, asked for by the add-in's Copy button through the call-back file) and S10
    /// (ticket sub folders converted into stored mails by frmSubFolderConvertor / cSubFolderConv, as
    /// frmMain runs it after its question). Message boxes are answered Yes by a timer.
    /// </summary>
    [Collection("Outlook")]
    public class CopyAndSubfolderTests : IDisposable
    {
        readonly string strProduct = "LORDEVOTest" + Guid.NewGuid().ToString("N");
        readonly string strAppFolder = cCommonFunctions.getAppFolderPath("LORDEVO");
        readonly Outlook.MAPIFolder oufRoot;
        readonly cSettings objSettings;
        readonly MessageBoxes objMessageBoxes = new MessageBoxes(true);

        /// <summary>A new help desk, started behind the licence check as a new installation's trial.</summary>
        public CopyAndSubfolderTests()
        {
            cCommonFunctions.strProductRegistryName = strProduct;
            HelpDeskPlace.NewHelpDesk();
            oufRoot = HelpDeskPlace.NewOutlookFolder();
            objSettings = cCommonVariables.objCommonSettings;
            objSettings.SetupRegistration(false);
            Assert.Equal(cCommonFunctions.RegStatus.Trial, objSettings.RegistgrationStatus);
            CloseItemWindows();
        }

        public void Dispose()
        {
            objMessageBoxes.Dispose();
            CloseItemWindows();
            File.Delete(Path.Combine(strAppFolder, "LORDEVOSyncCallBack.txt"));
            cCommonFunctions.strProductRegistryName = "";
            Registry.CurrentUser.DeleteSubKeyTree(cCommonFunctions.strMakerRegistryPath + "\\" + strProduct, false);
        }

        static void CloseItemWindows()
        {
            foreach (Outlook._Inspector objInspector in cCommonFunctions.OutlookApp.Inspectors.Cast<Outlook._Inspector>().ToList())
            {
                objInspector.Close(Outlook.OlInspectorClose.olDiscard);
            }
        }

        static object Run(object objTarget, string strMethod, params object[] arrArgs)
        {
            return objTarget.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objTarget, arrArgs);
        }

        static IEnumerable<T> Items<T>(Outlook.MAPIFolder oufFolder)
        {
            return oufFolder.Items.Cast<object>().OfType<T>();
        }

        static string Rows(string strSql)
        {
            DataTable dtRows = cCommonVariables.objDataLayer.GetLORDEVODataTable(strSql);
            return string.Join("\n", dtRows.Rows.Cast<DataRow>().Select(objRow => string.Join("|", objRow.ItemArray)));
        }

        static cTicket OpenTicket(string strSubject)
        {
            cTicket objTicket = new cTicket { Subject = strSubject, Description = strSubject + " since Monday", Caller = new cCaller { FullName = "Anna Berg", Email = "anna@example.com", Category = "Staff" }, TicketStatus = "Open", DateCreated = DateTime.Now, DueDate = DateTime.Today.AddDays(2) };
            objTicket.SaveToDB(false);
            objTicket.SaveToOutlook(false, false, null, "test");
            return objTicket;
        }

        /// <summary>S6: the add-in's Copy button asks for a copy of the selected ticket; the sync program makes it.</summary>
        [Fact]
        public void CopyMakesANewTicketRowAndPostFromTheSelectedTicket()
        {
            cTicket objTicket = OpenTicket("Printer on floor 2 is offline");
            Outlook._Explorer objExplorer = cCommonFunctions.OutlookApp.ActiveExplorer();
            objExplorer.CurrentFolder = oufRoot;
            objExplorer.ClearSelection();
            objExplorer.AddToSelection(objTicket.GetPostItem());
            frmMain frmForm = new frmMain("");
            typeof(frmMain).GetField("appFolder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frmForm, strAppFolder);

            new cSendMessagetoLORDEVOSynch().SendMessagetoLORDEVOSynch(cCommonVariables.LORDEVOSynchSendMessage.CopyTicket);
            Run(frmForm, "timCallBack_Tick", frmForm, EventArgs.Empty);

            // Two posts now, the copy with a new number, its row with the same subject and caller.
            Outlook._PostItem[] arrPosts = Items<Outlook._PostItem>(oufRoot).ToArray();
            Assert.Equal(2, arrPosts.Length);
            Outlook._PostItem ouiCopy = arrPosts.Single(ouiPost => ouiPost.EntryID != objTicket.EntryID);
            string strCopyID = Convert.ToString(ouiCopy.UserProperties.Find("Ticket ID").Value);
            Assert.NotEqual(objTicket.TicketID, strCopyID);
            Assert.True(Convert.ToInt32(strCopyID) > 0);
            Assert.Equal("Printer on floor 2 is offline", ouiCopy.Subject);
            cTicket objCopy = new cTicket();
            Assert.True(objCopy.LoadByID(strCopyID));
            Assert.Equal("Printer on floor 2 is offline", objCopy.Subject);
            Assert.Equal("anna@example.com", objCopy.Caller.Email);
            Assert.False(objCopy.Closed);
            // The person was asked whether to open it, answered Yes, and the copy is shown.
            Assert.Equal(new[] { cCommonVariables.objLang.LNGTICKETCREATEDOPENNOW.Replace("<BR>", Environment.NewLine) }, objMessageBoxes.lstTexts);
            Assert.Equal(ouiCopy.EntryID, ((Outlook._PostItem)cCommonFunctions.OutlookApp.ActiveInspector().CurrentItem).EntryID);
            Assert.False(File.Exists(Path.Combine(strAppFolder, "LORDEVOSyncCallBack.txt")));
        }

        /// <summary>S10: a ticket's Received and Sent sub folders become its stored mails; asked, the folders go.</summary>
        [Fact]
        public void SubFolderMailsBecomeStoredMailsAndTheFoldersAreDeleted()
        {
            objSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody", "1");
            cTicket objTicket = OpenTicket("Scanner jams");
            Outlook.MAPIFolder oufTicket = oufRoot.Folders.Add(objTicket.TicketID);
            Outlook.MAPIFolder oufInbox = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            foreach (string strBox in new[] { "Received", "Sent" })
            {
                Outlook._MailItem ouiMail = (Outlook._MailItem)cCommonFunctions.OutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
                ouiMail.Subject = strBox + " mail " + Guid.NewGuid().ToString("N");
                ouiMail.SenderName = "Anna Berg";
                ouiMail.SenderEmailAddress = "anna@example.com";
                ouiMail.To = strBox + "@example.com";
                ouiMail.HTMLBody = "<html><body><p>" + strBox + " body: <b>error 41</b></p></body></html>";
                ouiMail.Save();
                ((Outlook._MailItem)ouiMail.Move(oufInbox)).Move(oufTicket.Folders.Add(strBox));
            }
            string strSubjects = string.Join(",", new[] { "Received", "Sent" }.Select(strBox => ((Outlook._MailItem)oufTicket.Folders[strBox].Items[1]).Subject));

            // As frmMain runs it once the person said Yes to saving the mail history.
            frmSubFolderConvertor frmConvertor = new frmSubFolderConvertor();
            frmConvertor.Show();
            Assert.True(frmConvertor.ConvertEmail());
            Assert.True(frmConvertor.MailsWasDeleted);
            frmConvertor.Close();

            string strStored = Rows("select strTo, strSubject, strHTMLBody from tblTicketMsgs where intTicketID = " + objTicket.TicketID);
            foreach (string strSubject in strSubjects.Split(',')) Assert.Contains(strSubject, strStored);
            // Each is stored as it came: its To kept, its HTML still HTML.
            foreach (string strBox in new[] { "Received", "Sent" }) Assert.Matches(strBox + "@example.com\\|" + strBox + " mail .*<b>error 41</b>", strStored);
            Assert.Equal(new[] { cCommonVariables.objLang.LNGDELETESUBFOLDERSQUESTION }, objMessageBoxes.lstTexts);
            Assert.Equal(0, oufRoot.Folders.Count);
            // The ticket's post stays.
            Assert.Single(Items<Outlook._PostItem>(oufRoot));
        }

        /// <summary>S10 deletes only the ticket folders it converted: the help desk's own sent folder stays.</summary>
        [Fact]
        public void TheHelpDesksSentFolderStaysWhenTicketFoldersAreConverted()
        {
            objSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody", "1");
            cTicket objTicket = OpenTicket("Scanner jams");
            oufRoot.Folders.Add(objTicket.TicketID).Folders.Add("Received");
            oufRoot.Folders.Add(cCommonVariables.LORDEVO_SENT_FOLDER_NAME);

            frmSubFolderConvertor frmConvertor = new frmSubFolderConvertor();
            frmConvertor.Show();
            Assert.True(frmConvertor.ConvertEmail());
            frmConvertor.Close();

            Assert.Equal(new[] { cCommonVariables.LORDEVO_SENT_FOLDER_NAME }, oufRoot.Folders.Cast<Outlook.MAPIFolder>().Select(oufFolder => oufFolder.Name));
        }
    }
}
