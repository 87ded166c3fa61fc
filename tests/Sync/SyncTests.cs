using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Microsoft.Win32;
using ObraNia;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Sync
{
    /// <summary>S1 to S16 of the sync program (issue 19), through its own classes.</summary>
    [Collection("Outlook")]
    public class SyncTests : IDisposable
    {
        readonly string strProduct = "LORDEVOTest" + Guid.NewGuid().ToString("N");
        readonly Outlook.MAPIFolder oufRoot;
        readonly cSettings objSettings;

        /// <summary>A new help desk, started behind the licence check as a new installation's trial.</summary>
        public SyncTests()
        {
            cCommonFunctions.strProductRegistryName = strProduct;
            HelpDeskPlace.NewHelpDesk();
            oufRoot = HelpDeskPlace.NewOutlookFolder();
            objSettings = cCommonVariables.objCommonSettings;
            objSettings.SetupRegistration(false);
            Assert.Equal(cCommonFunctions.RegStatus.Trial, objSettings.RegistgrationStatus);
        }

        public void Dispose()
        {
            cMain.RemoveMonitoringFalg();
            cCommonFunctions.strProductRegistryName = "";
            Registry.CurrentUser.DeleteSubKeyTree(cCommonFunctions.strMakerRegistryPath + "\\" + strProduct, false);
        }

        static object Run(object objForm, string strMethod, params object[] arrArgs)
        {
            return objForm.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objForm, arrArgs);
        }

        static Outlook.MAPIFolder Folder(string strName)
        {
            return cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Folders.Add(strName + " " + Guid.NewGuid().ToString("N"));
        }

        /// <summary>Waits for the item events of the Outlook stand-in (they are polled) until the check holds.</summary>
        static void WaitFor(Func<bool> fncDone)
        {
            Stopwatch objWatch = Stopwatch.StartNew();
            while (!fncDone() && objWatch.Elapsed.TotalSeconds < 20)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(100);
            }
        }

        /// <summary>A mail as it arrives from a caller: written, then moved into the folder.</summary>
        static void Arrive(Outlook.MAPIFolder oufFolder, string strSubject)
        {
            Outlook._MailItem ouiMail = (Outlook._MailItem)cCommonFunctions.OutlookApp.CreateItem(Outlook.OlItemType.olMailItem);
            ouiMail.Subject = strSubject;
            ouiMail.SenderName = "Anna Berg";
            ouiMail.SenderEmailAddress = "anna@example.com";
            ouiMail.Body = "It shows error 41.";
            ouiMail.Save();
            ouiMail.Move(oufFolder);
        }

        static DataTable Rows(string strSql)
        {
            return cCommonVariables.objDataLayer.GetLORDEVODataTable(strSql);
        }

        static Outlook._PostItem[] Tickets(Outlook.MAPIFolder oufFolder)
        {
            return oufFolder.Items.Cast<object>().OfType<Outlook._PostItem>().Where(ouiPost => ouiPost.UserProperties.Find("Ticket ID") != null).ToArray();
        }

        [Fact]
        public void S1_ANewMailInAMonitoredFolderBecomesATicket()
        {
            Outlook.MAPIFolder oufSupport = Folder("Support");
            objSettings.EmailFolders.DicList["Support"] = new cRedemption().GetOLFolderPathWithoutUserID(oufSupport);
            objSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody", "1");
            objSettings.OtherSettings.SetValue("EnableNewTicketNotifyCaller", "1");

            Run(new frmMain(""), "MonitorMailFolders");
            Assert.Single(cMain.lstFolderMonitors);
            Arrive(oufSupport, "Printer on floor 2 is offline");
            WaitFor(() => Tickets(oufRoot).Length == 1);

            Outlook._PostItem ouiTicket = Tickets(oufRoot).Single();
            string strTicketID = ouiTicket.UserProperties.Find("Ticket ID").Value.ToString();
            Assert.Equal("Printer on floor 2 is offline", ouiTicket.Subject);
            Assert.Equal("anna@example.com", ouiTicket.UserProperties.Find("Caller email").Value);
            cTicket objTicket = new cTicket();
            Assert.True(objTicket.LoadByID(strTicketID));
            Assert.Equal("Anna Berg", objTicket.Caller.FullName);
            Assert.NotEmpty(Rows("select * from tblTicketMsgs where intTicketID = " + strTicketID).Rows);
            // The mail moved to Converted; the caller got the confirmation.
            Assert.Equal(0, oufSupport.Items.Cast<object>().OfType<Outlook._MailItem>().Count());
            Assert.Equal(1, oufSupport.Folders["Converted"].Items.Count);
            Outlook.MAPIFolder oufSent = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);
            Assert.Contains(oufSent.Items.Cast<object>().OfType<Outlook._MailItem>(), ouiMail => ouiMail.To == "anna@example.com" && ouiMail.Subject.Contains("{" + strTicketID + "}"));
        }
    }
}
