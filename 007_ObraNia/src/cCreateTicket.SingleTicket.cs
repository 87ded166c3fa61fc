using bs365;
using LORDEVOCommonCodes;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Windows.Forms;

namespace ObraNia
{
    public partial class cCreateTicket
    {
        /// <summary>
        /// Converts an Outlook item into a ticket and returns its ticket number, or "" when the log
        /// check fails, the item is rejected, reading or saving fails or an exception is caught.
        /// </summary>
        public string CreateSingleTicket(dynamic ouiItem, string strFixedId)
{
    if (!cCommonFunctions.LogAndCheck("CreateSingleTicket", "LORDEVOSyncLoader.cCreateTicket"))
    {
        return "";
    }
    try
    {
        _PostItem objAppointment;
        cTicket objTicket;
        MAPIFolder ooFolder = null;
        string FN;
        string strMessageClass;
        cOutlookCode clsOutlookCode = new cOutlookCode();
        cRedemption clsRedemption = new cRedemption();
        strMessageClass = ouiItem.MessageClass;
        strMessageClass = strMessageClass.ToUpper();
        if (CheckMessage(ouiItem))
        {
            // let's set the reference folder if it is not set
            if (cCommonVariables.oufRoot == null)
            {
                cCommonVariables.oufRoot = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.GetFolder();
            }
            // LORDEVO SUBFOLDER HAS TO EXISTS ALREADY
            if (cCommonVariables.oufRoot == null)
            {
                if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOFINDOHDFOLDER, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    cCommonVariables.oufRoot = clsOutlookCode.PickOutlookFolder((Form)null);
                    if (cCommonVariables.oufRoot == null)
                    {
                        cCommonVariables.ApplicationEnd();
                    }
                }
                else
                {
                    cCommonVariables.ApplicationEnd();
                }
            }
            // END  LORDEVO SUBFOLDER HAS TO EXISTS ALREADY
            // creating new appitem
            objAppointment = cCommonVariables.oufRoot.Items.Add("IPM.Post");
            // adding some extra info supporting extra mapping
            clsOutlookCode.setOutlookItemUserPrperty(objAppointment, "Created by", cCommonVariables.objCommonSettings.CurrentResponsible.FullName, OlUserPropertyType.olText);
            clsOutlookCode.setOutlookItemUserPrperty(objAppointment, "Created at", DateTime.Now, OlUserPropertyType.olDateTime);
            // from email client
            DateTime EmailClientReceivedDate = DateTime.Now;
            try
            {
                // ReceivedTime is read through dynamic, so items without it throw here and keep
                // the current time instead.
                EmailClientReceivedDate = Convert.ToDateTime(ouiItem.ReceivedTime);
            }
            catch (System.Exception)
            {
                // no issue, sometimes we do not have received time
            }
            // this is for ical items
            if (EmailClientReceivedDate.Year < 1900)
            {
                EmailClientReceivedDate = DateTime.Now;
            }
            clsOutlookCode.setOutlookItemUserPrperty(objAppointment, "LORDEVOEmailReceivedDate", EmailClientReceivedDate, OlUserPropertyType.olDateTime);
            // let's copy the original item's attachments
            clsRedemption.CopyAttachments(ouiItem, objAppointment, false);
            AnalyzeEmail(ouiItem, objAppointment, false);
            clsRedemption = null;
            // now reading and saving it in DB
            objTicket = new cTicket();
            // The ticket is built from the new post, so attachments and analysis must be applied
            // to it before this read.
            if (!objTicket.ReadFromOutlook(objAppointment, true, "CreateSingleTicket"))
            {
                return "";
            }
            // importing specifed ticket ID
            if (!string.IsNullOrEmpty(strFixedId))
            {
                // ForceTicketID makes SaveToDB keep the given number instead of generating one.
                objTicket.ForceTicketID = true;
                objTicket.TicketID = strFixedId;
            }
            FN = objTicket.SaveToDB(false, false);
            if (string.IsNullOrEmpty(FN))
            {
                return "";
            }
            // Assigning back to TicketID lets the ticket object normalise the number's format, and
            // FN is then re-read from it so both items carry the formatted value.
            objTicket.TicketID = FN;
            // making sure number format is saved correctly inside the object
            if (!string.IsNullOrEmpty(FN))
            {
                FN = objTicket.TicketID;
            }
            // The number is written to both the post and the original item so each can be traced
            // to the ticket.
            clsOutlookCode.setOutlookItemUserPrperty(objAppointment, "Ticket ID", FN, OlUserPropertyType.olText);
            clsOutlookCode.setOutlookItemUserPrperty(ouiItem, "Ticket ID", FN, OlUserPropertyType.olText);
            objAppointment.Save();

            // adding to the stored mails both incoming and outgoing (reply)
            cStoredMails clsStoredMails = new cStoredMails();
            // The original mail is stored first, because the history built below is read back by
            // ticket number.
            clsStoredMails.AddReplyMail(ouiItem, FN, cCommonVariables.StoredMailType.OriginalEmail, false, false);
            if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.Num) != 0)
            {
                // The body is replaced only when an original message entry exists and the built
                // history is not empty.
                if (clsStoredMails.CreateOriginalMessageIfNeeded(objAppointment, FN))
                {
                    string strNewBody = clsStoredMails.BuildTicketMailHistory(FN);
                    if (!string.IsNullOrEmpty(strNewBody))
                    {
                        // we save the mail history inside the ticket's body too
                        objAppointment.HTMLBody = strNewBody;
                        objAppointment.Save();
                    }
                }
            }
            // END adding to the stored mails  both incoming and outgoing (reply)
            objAppointment.Sensitivity = OlSensitivity.olNormal;
            // The post is closed and saved before notification so the notification sees the final
            // body.
            objAppointment.Close(OlInspectorClose.olSave);
            // notification and auto-reply settings taht could be implemted after ticketed created
            objAppointment.UnRead = true;
            cOutput.NewTicketNotificationEmail(objAppointment, objTicket);
            // making sure that the ticket ID is copied to the original item's billing information
            ouiItem.BillingInformation = FN;
            // FlagStatus and FlagRequest are set only on mail items.
            if (ouiItem is _MailItem)
            {
                // flagging the mail item
                ouiItem.FlagStatus = OlFlagStatus.olFlagMarked;
                ouiItem.FlagRequest = "Ticket # " + FN + " created at " + DateTime.Now;
            }
            try
            {
                // Failure to save the original item is ignored; the ticket is already stored and
                // its number is still returned.
                ouiItem.save();
            }
            catch
            {
            }
            // releasing outlook objects
            if (objAppointment != null)
            {
                // ReleaseComObject is repeated until the count reaches zero so no reference to the
                // post is left held.
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(objAppointment) > 0)
                {
                }
            }
            if (ooFolder != null)
            {
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(ooFolder) > 0)
                {
                }
            }
            return FN;
        }
        // Returned when CheckMessage rejects the item and nothing is created.
        return "";
    }
    catch (System.Exception objError2)
    {
        // Logs with the caller's frame by skipping this method's own frame.
        cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), objError2, false);
        return "";
    }
}


    }
}
