// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the item kinds (mail, post, task, appointment, meeting, report, contact) over the shared item base.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    #region Mail
    public abstract class _MailItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olMail; } }
        public string To { get { return GetS("To"); } set { SetRecipientLine("To", 1, value); } }
        public string CC { get { return GetS("CC"); } set { SetRecipientLine("CC", 2, value); } }
        public string BCC { get { return GetS("BCC"); } set { SetRecipientLine("BCC", 3, value); } }
        public Recipients Recipients { get { return new Recipients(this); } }
        public bool Sent { get { return GetB("Sent"); } }
        public bool Submitted { get { return GetB("Submitted"); } }
        public bool ReadReceiptRequested { get { return GetB("ReadReceiptRequested"); } set { SetB("ReadReceiptRequested", value); } }
        public bool OriginatorDeliveryReportRequested { get { return GetB("OriginatorDeliveryReportRequested"); } set { SetB("OriginatorDeliveryReportRequested", value); } }
        public DateTime DeferredDeliveryTime { get { return GetD("DeferredDeliveryTime"); } set { SetD("DeferredDeliveryTime", value); } }
        public bool DeleteAfterSubmit { get { return GetB("DeleteAfterSubmit"); } set { SetB("DeleteAfterSubmit", value); } }
        public string ReplyRecipientNames { get { return GetS("ReplyRecipientNames"); } }
        public string SentOnBehalfOfName { get { return GetS("SentOnBehalfOfName"); } set { SetS("SentOnBehalfOfName", value); } }
        public string ReceivedByName { get { return GetS("ReceivedByName"); } }
        public bool ReminderSet { get { return GetB("ReminderSet"); } set { SetB("ReminderSet", value); } }
        public DateTime ReminderTime { get { return GetD("ReminderTime"); } set { SetD("ReminderTime", value); } }

        private MAPIFolder objSaveSentMessageFolder;
        public MAPIFolder SaveSentMessageFolder
        {
            get { return objSaveSentMessageFolder ?? MAPIFolder.FromDir(StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderSentMail, true)); }
            set { objSaveSentMessageFolder = value; }
        }

        /// <summary>Sends the mail: it is marked sent and moved into Sent Items (or the folder set in SaveSentMessageFolder).</summary>
        public void Send()
        {
            bool blnCancel = false;
            ItemEvents_10_SendEventHandler h = evtSend;
            if (h != null) h(ref blnCancel);
            if (blnCancel) return;
            if (!Application.Current.RaiseItemSend(this)) return;
            Recipient objUser = Application.Current.Session.CurrentUser;
            if (!dicProps.ContainsKey("SenderName") || GetS("SenderName") == "") dicProps["SenderName"] = objUser.Name;
            if (!dicProps.ContainsKey("SenderEmailAddress") || GetS("SenderEmailAddress") == "") dicProps["SenderEmailAddress"] = objUser.Address;
            dicProps["Sent"] = "true";
            dicProps["Submitted"] = "true";
            dicProps["SentOn"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["ReceivedTime"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["UnRead"] = "false";
            if (DeleteAfterSubmit)
            {
                if (strFile != null && File.Exists(strFile)) File.Delete(strFile);
                return;
            }
            MAPIFolder objSent = SaveSentMessageFolder;
            if (strFile == null) strFolderDir = objSent.Dir;
            Save();
            Move(objSent);
        }

        internal MailItem MakeResponse(string strPrefix, bool blnAll, bool blnForward)
        {
            MailItem objNew = (MailItem)New(new MailItem(), "IPM.Note");
            string strSubject = Subject ?? "";
            objNew.dicProps["Subject"] = strSubject.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) ? strSubject : strPrefix + strSubject;
            string strHeader = "\r\n\r\n-----Original Message-----\r\nFrom: " + SenderName + "\r\nSent: " + SentOn + "\r\nTo: " + GetS("To") + "\r\nSubject: " + strSubject + "\r\n\r\n";
            objNew.dicProps["Body"] = strHeader + Body;
            if (BodyFormat == OlBodyFormat.olFormatHTML) objNew.dicProps["HTMLBody"] = StoreFs.TextToHtml(strHeader) + HTMLBody;
            if (!blnForward)
            {
                string strTo = string.IsNullOrEmpty(SenderEmailAddress) ? SenderName : SenderEmailAddress;
                if (blnAll)
                {
                    string strUser = Application.Current.Session.CurrentUser.Address;
                    foreach (Recipient r in RecipientList().Where(r => r.intType == 1 || r.intType == 2))
                        if (!string.Equals(r.strAddress, strUser, StringComparison.OrdinalIgnoreCase)) strTo += "; " + r.strAddress;
                }
                objNew.To = strTo;
            }
            else
            {
                foreach (Attachment at in lstAttachments) objNew.lstAttachments.Add(at.CloneFor(objNew));
            }
            objNew.dicProps["ConversationTopic"] = ConversationTopic;
            objNew.strFolderDir = null;
            return objNew;
        }

        public MailItem Reply()
        {
            MailItem objNew = MakeResponse("RE: ", false, false);
            bool blnCancel = false;
            if (evtReply != null) evtReply(objNew, ref blnCancel);
            return blnCancel ? null : objNew;
        }

        public MailItem ReplyAll()
        {
            MailItem objNew = MakeResponse("RE: ", true, false);
            bool blnCancel = false;
            if (evtReplyAll != null) evtReplyAll(objNew, ref blnCancel);
            return blnCancel ? null : objNew;
        }

        public MailItem Forward()
        {
            MailItem objNew = MakeResponse("FW: ", false, true);
            bool blnCancel = false;
            if (evtForward != null) evtForward(objNew, ref blnCancel);
            return blnCancel ? null : objNew;
        }

        public void ClearConversationIndex() { dicProps.Remove("ConversationIndex"); }
    }

    public class MailItem : _MailItem
    {
    }
    #endregion

    #region Post
    public abstract class _PostItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olPost; } }

        internal override string DefaultDirForNew()
        {
            return StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderInbox, true);
        }

        /// <summary>Posts the item into its folder.</summary>
        public void Post()
        {
            Recipient objUser = Application.Current.Session.CurrentUser;
            if (GetS("SenderName") == "") dicProps["SenderName"] = objUser.Name;
            if (GetS("SenderEmailAddress") == "") dicProps["SenderEmailAddress"] = objUser.Address;
            dicProps["SentOn"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["ReceivedTime"] = StoreFs.FormatValue(DateTime.Now);
            Save();
        }

        public MailItem Reply()
        {
            MailItem objNew = (MailItem)New(new MailItem(), "IPM.Note");
            objNew.dicProps["Subject"] = "RE: " + Subject;
            objNew.To = string.IsNullOrEmpty(SenderEmailAddress) ? SenderName : SenderEmailAddress;
            objNew.dicProps["Body"] = "\r\n\r\n" + Body;
            return objNew;
        }

        public MailItem Forward()
        {
            MailItem objNew = (MailItem)New(new MailItem(), "IPM.Note");
            objNew.dicProps["Subject"] = "FW: " + Subject;
            objNew.dicProps["Body"] = "\r\n\r\n" + Body;
            if (dicProps.ContainsKey("HTMLBody")) objNew.dicProps["HTMLBody"] = HTMLBody;
            foreach (Attachment at in lstAttachments) objNew.lstAttachments.Add(at.CloneFor(objNew));
            return objNew;
        }

        public void ClearConversationIndex() { dicProps.Remove("ConversationIndex"); }
    }

    public class PostItem : _PostItem
    {
    }
    #endregion

    #region Task
    public abstract class _TaskItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olTask; } }

        internal override string DefaultDirForNew()
        {
            return StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderTasks, true);
        }

        public OlTaskStatus Status { get { return GetE("Status", OlTaskStatus.olTaskNotStarted); } set { SetE("Status", value); } }
        public DateTime DueDate { get { return GetD("DueDate"); } set { SetD("DueDate", value); } }
        public DateTime StartDate { get { return GetD("StartDate"); } set { SetD("StartDate", value); } }
        public DateTime DateCompleted { get { return GetD("DateCompleted"); } set { SetD("DateCompleted", value); } }
        public int PercentComplete { get { return GetI("PercentComplete"); } set { SetI("PercentComplete", value); } }
        public bool Complete
        {
            get { return GetB("Complete") || Status == OlTaskStatus.olTaskComplete; }
            set { SetB("Complete", value); if (value) { Status = OlTaskStatus.olTaskComplete; PercentComplete = 100; } }
        }
        public string Owner { get { return GetS("Owner"); } set { SetS("Owner", value); } }
        public string Delegator { get { return GetS("Delegator"); } }
        public string ContactNames { get { return GetS("ContactNames"); } set { SetS("ContactNames", value); } }
        public string Role { get { return GetS("Role"); } set { SetS("Role", value); } }
        public int TotalWork { get { return GetI("TotalWork"); } set { SetI("TotalWork", value); } }
        public int ActualWork { get { return GetI("ActualWork"); } set { SetI("ActualWork", value); } }
        public bool ReminderSet { get { return GetB("ReminderSet"); } set { SetB("ReminderSet", value); } }
        public DateTime ReminderTime { get { return GetD("ReminderTime"); } set { SetD("ReminderTime", value); } }
        public bool IsRecurring { get { return false; } }
        public bool TeamTask { get { return GetB("TeamTask"); } set { SetB("TeamTask", value); } }
        public Recipients Recipients { get { return new Recipients(this); } }

        public void MarkComplete() { Complete = true; DateCompleted = DateTime.Now; Save(); }

        public TaskItem Assign() { return (TaskItem)this; }

        /// <summary>Sends the task to its recipients: saved, and a copy put into Sent Items.</summary>
        public void Send()
        {
            bool blnCancel = false;
            if (evtSend != null) evtSend(ref blnCancel);
            if (blnCancel) return;
            Save();
            string strSent = StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderSentMail, true);
            OlItemBase objCopy = Copy();
            objCopy.Move(MAPIFolder.FromDir(strSent));
        }
    }

    public class TaskItem : _TaskItem
    {
    }
    #endregion

    #region Appointment and meeting
    public abstract class _AppointmentItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olAppointment; } }

        internal override string DefaultDirForNew()
        {
            return StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderCalendar, true);
        }

        public DateTime Start { get { return GetD("Start"); } set { SetD("Start", value); } }
        public DateTime End
        {
            get { return dicProps.ContainsKey("End") ? GetD("End") : Start.AddMinutes(30); }
            set { SetD("End", value); }
        }
        public int Duration { get { return (int)(End - Start).TotalMinutes; } set { End = Start.AddMinutes(value); } }
        public string Location { get { return GetS("Location"); } set { SetS("Location", value); } }
        public bool AllDayEvent { get { return GetB("AllDayEvent"); } set { SetB("AllDayEvent", value); } }
        public OlBusyStatus BusyStatus { get { return GetE("BusyStatus", OlBusyStatus.olBusy); } set { SetE("BusyStatus", value); } }
        public string Organizer { get { return GetS("Organizer"); } }
        public string RequiredAttendees { get { return GetS("RequiredAttendees"); } set { SetS("RequiredAttendees", value); } }
        public string OptionalAttendees { get { return GetS("OptionalAttendees"); } set { SetS("OptionalAttendees", value); } }
        public bool ReminderSet { get { return GetB("ReminderSet"); } set { SetB("ReminderSet", value); } }
        public int ReminderMinutesBeforeStart { get { return GetI("ReminderMinutesBeforeStart"); } set { SetI("ReminderMinutesBeforeStart", value); } }
        public OlMeetingStatus MeetingStatus { get { return GetE("MeetingStatus", OlMeetingStatus.olNonMeeting); } set { SetE("MeetingStatus", value); } }
        public bool IsRecurring { get { return false; } }
        public Recipients Recipients { get { return new Recipients(this); } }

        public void Send()
        {
            bool blnCancel = false;
            if (evtSend != null) evtSend(ref blnCancel);
            if (blnCancel) return;
            Save();
        }
    }

    public class AppointmentItem : _AppointmentItem
    {
    }

    public abstract class _MeetingItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olMeetingRequest; } }
        public Recipients Recipients { get { return new Recipients(this); } }

        public AppointmentItem GetAssociatedAppointment(bool AddToCalendar)
        {
            AppointmentItem objApp = (AppointmentItem)New(new AppointmentItem(), "IPM.Appointment");
            objApp.dicProps["Subject"] = Subject;
            objApp.dicProps["Body"] = Body;
            if (dicProps.ContainsKey("Start")) objApp.dicProps["Start"] = GetS("Start");
            if (dicProps.ContainsKey("End")) objApp.dicProps["End"] = GetS("End");
            if (AddToCalendar) objApp.Save();
            return objApp;
        }
    }

    public class MeetingItem : _MeetingItem
    {
    }
    #endregion

    #region Report and contact
    public abstract class _ReportItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olReport; } }
    }

    public class ReportItem : _ReportItem
    {
    }

    public abstract class _ContactItem : OlItemBase
    {
        public override OlObjectClass Class { get { return OlObjectClass.olContact; } }

        internal override string DefaultDirForNew()
        {
            return StoreFs.FindDefaultFolder(StoreFs.DefaultStoreDir(), OlDefaultFolders.olFolderContacts, true);
        }

        public string FullName { get { return GetS("FullName"); } set { SetS("FullName", value); } }
        public string FirstName { get { return GetS("FirstName"); } set { SetS("FirstName", value); } }
        public string LastName { get { return GetS("LastName"); } set { SetS("LastName", value); } }
        public string CompanyName { get { return GetS("CompanyName"); } set { SetS("CompanyName", value); } }
        public string Email1Address { get { return GetS("Email1Address"); } set { SetS("Email1Address", value); } }
        public string BusinessTelephoneNumber { get { return GetS("BusinessTelephoneNumber"); } set { SetS("BusinessTelephoneNumber", value); } }
        public string MobileTelephoneNumber { get { return GetS("MobileTelephoneNumber"); } set { SetS("MobileTelephoneNumber", value); } }
    }

    public class ContactItem : _ContactItem
    {
    }
    #endregion
}
