// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// the "safe" items, which wrap an Outlook item (Item) and read its body, sender, attachments and
// fields, send it, and write or read it as a file, without Outlook's security prompts.
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    /// <summary>An address entry of a safe item (its sender).</summary>
    public class AddressEntry
    {
        internal AddressEntry(string strName, string strAddress)
        {
            Name = strName ?? "";
            Address = strAddress ?? "";
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
        public string SMTPAddress { get { return Address; } }
        public string Type { get { return "SMTP"; } }
    }

    /// <summary>What every safe item has.</summary>
    public abstract class SafeItem
    {
        private Outlook.OlItemBase objItem;

        /// <summary>The wrapped Outlook item (an RDO message is taken as its item).</summary>
        public object Item
        {
            get { return objItem; }
            set
            {
                if (value is RDOMail) objItem = ((RDOMail)value).objItem;
                else if (value == null || value is Outlook.OlItemBase) objItem = (Outlook.OlItemBase)value;
                else throw new System.Runtime.InteropServices.COMException("The object is not an Outlook item.");
            }
        }

        internal Outlook.OlItemBase OlItem
        {
            get
            {
                if (objItem == null) throw new System.Runtime.InteropServices.COMException("Item property of the safe item is not set.");
                return objItem;
            }
        }

        public string Body { get { return OlItem.Body; } set { OlItem.Body = value; } }
        public string HTMLBody { get { return OlItem.HTMLBody; } set { OlItem.HTMLBody = value; } }
        public string EntryID { get { return OlItem.EntryID; } }

        public string SenderName { get { AddressEntry a = Sender; return a == null ? "" : a.Name; } }
        public string SenderEmailAddress { get { AddressEntry a = Sender; return a == null ? "" : a.Address; } }

        /// <summary>The sender: the one stored with the item; for items the user made (post, appointment,
        /// task, meeting) without one, the organizer or owner, else the current user. Null for a mail without sender.</summary>
        public AddressEntry Sender
        {
            get
            {
                Outlook.OlItemBase obj = OlItem;
                string strName = obj.SenderName;
                string strAddress = obj.SenderEmailAddress;
                if (string.IsNullOrEmpty(strName) && string.IsNullOrEmpty(strAddress))
                {
                    if (obj is Outlook._MailItem) return null;
                    string strOwner = obj is Outlook._AppointmentItem ? ((Outlook._AppointmentItem)obj).Organizer : obj is Outlook._TaskItem ? ((Outlook._TaskItem)obj).Owner : "";
                    Outlook.Recipient objUser = RDOSession.NS.CurrentUser;
                    if (string.IsNullOrEmpty(strOwner) || string.Equals(strOwner, objUser.Name, StringComparison.OrdinalIgnoreCase))
                        return new AddressEntry(objUser.Name, objUser.Address);
                    return new AddressEntry(strOwner, "");
                }
                return new AddressEntry(string.IsNullOrEmpty(strName) ? strAddress : strName, strAddress);
            }
        }

        public RDOAttachments Attachments { get { return new RDOAttachments(OlItem); } }
        public RDOFields Fields { get { return new RDOFields(() => OlItem); } }

        public void Save() { OlItem.Save(); }

        public void SaveAs(string Path, object Type = null) { OlItem.SaveAs(Path, RDOMail.SaveType(Type)); }

        /// <summary>Reads a message file written by SaveAs into the wrapped item (its properties, body and attachments).</summary>
        public void Import(string Path, object Type = null)
        {
            System.Xml.Linq.XElement x = Outlook.StoreFs.ReadXml(Path);
            if (x == null) throw new System.Runtime.InteropServices.COMException("Cannot import the file: " + Path);
            Outlook.OlItemBase obj = OlItem;
            string strClass = obj.MessageClass;
            obj.FromXml(x);
            obj.dicProps["MessageClass"] = strClass;
            obj.blnSaved = false;
        }
    }

    public class SafeMailItem : SafeItem
    {
        public string To { get { return OlItem.GetS("To"); } }

        /// <summary>Sends the mail through Outlook (it goes to Sent Items).</summary>
        public void Send()
        {
            Outlook._MailItem objMail = OlItem as Outlook._MailItem;
            if (objMail == null) throw new System.Runtime.InteropServices.COMException("Only a mail can be sent.");
            objMail.Send();
        }

        public RDORecipients Recipients
        {
            get
            {
                RDORecipients objResult = new RDORecipients();
                Outlook._MailItem objMail = OlItem as Outlook._MailItem;
                if (objMail != null)
                    foreach (Outlook.Recipient r in objMail.Recipients) objResult.lst.Add(new RDORecipient(new RDOAddressEntry(r.Name, r.Address)));
                return objResult;
            }
        }
    }

    public class SafePostItem : SafeItem
    {
    }

    public class SafeAppointmentItem : SafeItem
    {
    }

    public class SafeTaskItem : SafeItem
    {
    }

    public class SafeMeetingItem : SafeItem
    {
    }
}
