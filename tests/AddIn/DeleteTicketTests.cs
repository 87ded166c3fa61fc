using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;
using LORDEVO.Tests.Common;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.AddIn
{
    /// <summary>
    /// A6: the add-in's Delete Ticket button (AddinModule.DeleteTicketButton) on a selected ticket,
    /// its Yes/No confirmation answered Yes by the message-box timer.
    /// </summary>
    [Collection("Outlook")]
    public class DeleteTicketTests : IDisposable
    {
        readonly MessageBoxes objMessageBoxes = new MessageBoxes(true);

        public void Dispose()
        {
            objMessageBoxes.Dispose();
        }

        [Fact]
        public void DeleteAsksThenRemovesTheTicketPostAndTellsTheSyncProgram()
        {
            using (AddinPlace objPlace = new AddinPlace())
            {
                objPlace.Start();
                string strRequest = AddinPlace.AppFile(cCommonVariables.LORDEVOCallbackSaveTicket);
                File.Delete(strRequest);

                // Ticket 17 as the sync program stores it, selected in the help-desk folder.
                cTicket objTicket = new cTicket { TicketID = "17", Subject = "Printer broken", Description = "It does not print", HTMLDescription = "<p>It does not print</p>", TicketStatus = "Open" };
                objTicket.Caller = new cCaller { FullName = "Ann Caller", Email = "ann@example.org" };
                objTicket.DateCreated = DateTime.Now;
                objTicket.SaveToOutlook(false, false, null, "test");
                string strEntryID = objTicket.EntryID;
                Assert.Single(objPlace.oufHelpDesk.Items.Cast<object>().OfType<Outlook.PostItem>().Where(ouiPost => ouiPost.EntryID == strEntryID));
                objPlace.objExplorer.CurrentFolder = objPlace.oufHelpDesk;
                objPlace.objExplorer.AddToSelection(objTicket.GetPostItem());

                objPlace.Click("btnPFHD12DeleteTicket");

                // One question (the single ticket's own prompt with its subject), answered Yes.
                Assert.Single(objMessageBoxes.lstTexts);
                Assert.Equal(cCommonVariables.objLang.LNGNAGDELETETICKET.Replace("[SUBJECT]", "\"Printer broken\""), objMessageBoxes.lstTexts[0]);
                // The post has left the help-desk folder ...
                Assert.Empty(objPlace.oufHelpDesk.Items.Cast<object>().OfType<Outlook.PostItem>().Where(ouiPost => ouiPost.EntryID == strEntryID));
                // ... and the sync program is asked to delete the ticket behind it (by its number:
                // DeleteLORDEVOTicketOutlookItem is DeleteTicket's other name).
                Assert.True(File.Exists(strRequest));
                cLORDEVOTicketAction objAction = new JavaScriptSerializer().Deserialize<cLORDEVOTicketAction>(File.ReadAllText(strRequest));
                File.Delete(strRequest);
                Assert.Equal(cCommonVariables.LORDEVOSynchSendMessage.DeleteLORDEVOTicketOutlookItem, objAction.ActionType);
                Assert.Equal("17", objAction.EntryID);
            }
        }
    }
}
