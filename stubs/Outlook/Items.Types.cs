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
        public string SentOnBehalfOfName { get { return GetS("SentOnBehalfOfName"); } set { SetS("SentOnBehalfOfName", value); } }
        public bool ReadReceiptRequested { get { return GetB("ReadReceiptRequested"); } set { SetB("ReadReceiptRequested", value); } }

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
            // Nothing is delivered. The mail is only flagged sent, stamped with the current time
            // and moved to the sent folder, while Outlook hands it to the mail transport for its
            // recipients.
            dicProps["Sent"] = "true";
            dicProps["SentOn"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["ReceivedTime"] = StoreFs.FormatValue(DateTime.Now);
            dicProps["UnRead"] = "false";
            MAPIFolder objSent = SaveSentMessageFolder;
            if (strFile == null) strFolderDir = objSent.Dir;
            Save();
            Move(objSent);
        }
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
        public int TotalWork { get { return GetI("TotalWork"); } set { SetI("TotalWork", value); } }
        public int ActualWork { get { return GetI("ActualWork"); } set { SetI("ActualWork", value); } }
        public Recipients Recipients { get { return new Recipients(this); } }

        /// <summary>Sends the task to its recipients: saved, and a copy put into Sent Items.</summary>
        public void Send()
        {
            bool blnCancel = false;
            // No task request reaches anyone: the task is saved, and a copy is moved to Sent
            // Items.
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
        public string Location { get { return GetS("Location"); } set { SetS("Location", value); } }
        public string Organizer { get { return GetS("Organizer"); } }
        public Recipients Recipients { get { return new Recipients(this); } }

        public void Send()
        {
            bool blnCancel = false;
            // This only saves the item, and no meeting request goes to the recipients as it does
            // in Outlook.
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
        public string Email1Address { get { return GetS("Email1Address"); } set { SetS("Email1Address", value); } }
        public string BusinessTelephoneNumber { get { return GetS("BusinessTelephoneNumber"); } set { SetS("BusinessTelephoneNumber", value); } }
    }

    public class ContactItem : _ContactItem
    {
    }
    #endregion
}
