/*
 * Runs the sync program's online-ticket timer handler once against a local web host that serves a
 * folder of ticket XML files. The test then checks three things: the single ticket named in the
 * master list arrives as an Outlook post with its upload attached, it gets a database row whose
 * problem category comes from the settings list, and the host's ticket files are removed. The
 * order matters: help desk and Outlook folder first, then the host, then the settings, then the
 * handler. Message boxes are closed unanswered, so any dialog fails the test rather than blocking
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using ObraNia;
using OnlineHelpDesk;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Sync
{
    /// <summary>S11: the sync program's timer pulls the tickets callers left on the online help desk.</summary>
    [Collection("Outlook")]
    public class OnlineTicketsTests
    {
        /// <summary>
        /// The test builds its own help desk and folder in the method body, so it needs no
        /// constructor or Dispose.
        /// </summary>
        [Fact]
        public void OnlineTicketsArePulledOnTheTimer()
        {
            HelpDeskPlace.NewHelpDesk();
            Outlook.MAPIFolder oufRoot = HelpDeskPlace.NewOutlookFolder();

            // The web host's folder: the master list naming one ticket, the ticket and its upload.
            string strWeb = TestPlace.NewFolder();
            // The master list names ticket 1, so the sync reads the file 1.xml next to it.
            File.WriteAllText(Path.Combine(strWeb, "masterTicket.xml"), "<Tickets><Ticket><ID>1</ID></Ticket></Tickets>");
            // The ProblemType element must match the key added to DicList below, or the category
            // check at the end would fail.
            File.WriteAllText(Path.Combine(strWeb, "1.xml"), "<Tickets><Ticket><CallerName>Anna Berg</CallerName><CallerEmail>anna@example.com</CallerEmail>"
                + "<CallerPhone>555 0101</CallerPhone><Subject>Printer on floor 2 is offline</Subject><Body>It shows error 41.</Body>"
                + "<DATE>2024-05-02T10:00:00</DATE><ProblemType>Printer</ProblemType><Attachment>error41.txt</Attachment></Ticket></Tickets>");
            Directory.CreateDirectory(Path.Combine(strWeb, "uploads"));
            File.WriteAllText(Path.Combine(strWeb, "uploads", "error41.txt"), "error 41");

            // Binding to port 0 lets the system choose a free port; the listener is stopped so the
            // host can bind that same port.
            TcpListener objFree = new TcpListener(IPAddress.Loopback, 0);
            objFree.Start();
            int intPort = ((IPEndPoint)objFree.LocalEndpoint).Port;
            objFree.Stop();
            cOnlineHelpDeskHost objHost = new cOnlineHelpDeskHost();
            objHost.Start(strWeb, intPort);

            // A message box (removal refused) would wait for a person: it is closed and fails the test.
            MessageBoxes objMessageBoxes = new MessageBoxes(false);
            // The finally block stops the host and the box watcher even when the handler throws,
            // so neither outlives the test.
            try
            {
                cOtherSettings objOther = cCommonVariables.objCommonSettings.OtherSettings;
                objOther.SetValue("PathToOnlineHelpDesk", "http://127.0.0.1:" + intPort);
                objOther.SetValue("AutoTrackingTickets", CheckState.Checked);
                objOther.SetValue("OnlineTrackingTimes", 1);
                // Registers the problem type with a category, so the pulled ticket can take its
                // category from this entry.
                cCommonVariables.objCommonSettings.objProblemTypes.DicList["Printer"] = new cProblemType { ProblemDescription = "Printer", ProblemCategory = "Hardware" };

                frmMain frmForm = new frmMain("");
                // The handler is private, so reflection calls it with the sender and EventArgs a
                // timer tick would pass.
                typeof(frmMain).GetMethod("timOnlineTickets_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmForm, new object[] { frmForm, EventArgs.Empty });
            }
            finally
            {
                objMessageBoxes.Dispose();
                objHost.Stop();
            }

            // Single fails if the tick created no post or more than one.
            Outlook._PostItem ouiTicket = oufRoot.Items.Cast<object>().OfType<Outlook._PostItem>().Single();
            Assert.Equal("Printer on floor 2 is offline", ouiTicket.Subject);
            // Outlook attachment collections start at index 1.
            Assert.Equal("error41.txt", ouiTicket.Attachments[1].FileName);
            cTicket objTicket = new cTicket();
            // The Ticket ID user property on the post links it to its database row.
            Assert.True(objTicket.LoadByID(Convert.ToString(ouiTicket.UserProperties.Find("Ticket ID").Value)));
            Assert.Equal("anna@example.com", objTicket.Caller.Email);
            Assert.Equal("Hardware", objTicket.ProblemType.ProblemCategory);
            // The host's ticket files are gone.
            Assert.False(File.Exists(Path.Combine(strWeb, "masterTicket.xml")));
            Assert.False(File.Exists(Path.Combine(strWeb, "1.xml")));
            // An empty list means no message box appeared during the pull.
            Assert.Empty(objMessageBoxes.lstTexts);
        }
    }
}
