// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// the RDO session over the Outlook stand-in's on-disk store, its current user and address book.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    /// <summary>An RDO session: logged on to the stand-in's store (every process sees the same store).</summary>
    public class RDOSession
    {
        private object objMAPIOBJECT;

        internal static Outlook.NameSpace NS { get { return Outlook.Application.Current.Session; } }

        #region Logon
        public bool LoggedOn { get; private set; }

        public void Logon(object ProfileName = null, object Password = null, object ShowDialog = null, object NewSession = null, object ParentWindowHandle = null, object NoMailbox = null)
        {
            NS.Logon();
            LoggedOn = true;
        }

        /// <summary>
        /// Only clears LoggedOn and leaves the store open, unlike Redemption, which ends the MAPI
        /// session.
        /// </summary>
        public void Logoff() { LoggedOn = false; }

        /// <summary>Setting it to Outlook's session (or its MAPIOBJECT) shares Outlook's logon.</summary>
        public object MAPIOBJECT
        {
            get { return objMAPIOBJECT ?? NS; }
            set { objMAPIOBJECT = value; LoggedOn = true; }
        }
        #endregion

        #region Objects by id
        public RDOFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null, object Flags = null)
        {
            return RDOFolder.Wrap(NS.GetFolderFromID(EntryIDFolder, EntryIDStore));
        }

        public RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore = null, object Flags = null)
        {
            return RDOMail.Wrap((Outlook.OlItemBase)NS.GetItemFromID(EntryIDMessage, EntryIDStore));
        }

        /// <summary>The RDO object of an Outlook folder or item.</summary>
        public object GetRDOObjectFromOutlookObject(object OutlookObject)
        {
            if (OutlookObject is Outlook.MAPIFolder) return RDOFolder.Wrap((Outlook.MAPIFolder)OutlookObject);
            if (OutlookObject is Outlook.OlItemBase) return RDOMail.Wrap((Outlook.OlItemBase)OutlookObject);
            throw new System.Runtime.InteropServices.COMException("The object is not an Outlook folder or item.");
        }

        public RDOFolder GetDefaultFolder(Outlook.OlDefaultFolders FolderType)
        {
            return RDOFolder.Wrap(NS.GetDefaultFolder(FolderType));
        }
        #endregion

        #region User and address book
        /// <summary>The logged-on user.</summary>
        public RDOAddressEntry CurrentUser
        {
            get
            {
                Outlook.Recipient r = NS.CurrentUser;
                return new RDOAddressEntry(r.Name, r.Address);
            }
        }

        public RDOAddressBook AddressBook { get { return new RDOAddressBook(); } }
        #endregion
    }

    /// <summary>An address book entry (a mail user).</summary>
    public class RDOAddressEntry
    {
        internal RDOAddressEntry(string strName, string strAddress)
        {
            Name = strName ?? "";
            Address = strAddress ?? "";
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
        public string SMTPAddress { get { return Address; } }
        /// <summary>
        /// Always "SMTP" here, and SMTPAddress is the stored address as it is; Redemption gives the
        /// entry's own address type, such as "EX".
        /// </summary>
        public string Type { get { return "SMTP"; } }

        /// <summary>The business phone of the contact with this address in the default Contacts folder ("" when none).</summary>
        public string BusinessTelephoneNumber
        {
            get
            {
                Outlook.ContactItem c = RDOAddressBook.FindContact(Address);
                return c == null ? "" : c.BusinessTelephoneNumber;
            }
        }
    }

    public class RDORecipient
    {
        internal RDORecipient(RDOAddressEntry objEntry) { AddressEntry = objEntry; }
        public RDOAddressEntry AddressEntry { get; private set; }
        public string Name { get { return AddressEntry.Name; } }
        public string Address { get { return AddressEntry.Address; } }
        /// <summary>
        /// Always 1 (a To recipient) here; Redemption gives each recipient's own type.
        /// </summary>
        public int Type { get { return 1; } }
    }

    public class RDORecipients : IEnumerable
    {
        internal readonly List<RDORecipient> lst = new List<RDORecipient>();
        public int Count { get { return lst.Count; } }
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public RDORecipient this[int Index] { get { return lst[Index - 1]; } }
        public RDORecipient Item(int Index) { return this[Index]; }
        public IEnumerator GetEnumerator() { return lst.GetEnumerator(); }
    }

    /// <summary>The address book: the contacts of the default store's Contacts folder.</summary>
    public class RDOAddressBook
    {
        internal static List<Outlook.ContactItem> Contacts()
        {
            List<Outlook.ContactItem> lst = new List<Outlook.ContactItem>();
            foreach (object obj in RDOSession.NS.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts).Items)
                if (obj is Outlook.ContactItem) lst.Add((Outlook.ContactItem)obj);
            return lst;
        }

        internal static Outlook.ContactItem FindContact(string strAddress)
        {
            if (string.IsNullOrEmpty(strAddress)) return null;
            return Contacts().FirstOrDefault(c => string.Equals(c.Email1Address, strAddress, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Shows a plain list of the contacts; the chosen ones, or null when cancelled.</summary>
        public RDORecipients ShowAddressBook(object Recipients = null, object Title = null, object OneAddress = null, object ForceResolution = null, object RecipLabels = null, object ParentWindow = null)
        {
            // A plain WinForms list replaces Redemption's MAPI address book dialog, and
            // Recipients, ForceResolution, RecipLabels and ParentWindow are ignored; several
            // contacts can be picked only when OneAddress is passed as false.
            List<Outlook.ContactItem> lst = Contacts().OrderBy(c => c.FullName, StringComparer.CurrentCultureIgnoreCase).ToList();
            using (Form frm = new Form())
            using (ListBox lb = new ListBox())
            using (Button btnOK = new Button())
            using (Button btnCancel = new Button())
            {
                frm.Text = Title as string ?? "Address Book";
                frm.Width = 420; frm.Height = 400;
                frm.StartPosition = FormStartPosition.CenterScreen;
                lb.Dock = DockStyle.Top; lb.Height = 300;
                lb.SelectionMode = (OneAddress is bool && !(bool)OneAddress) ? SelectionMode.MultiExtended : SelectionMode.One;
                foreach (Outlook.ContactItem c in lst) lb.Items.Add(c.FullName + " <" + c.Email1Address + ">");
                btnOK.Text = "OK"; btnOK.DialogResult = DialogResult.OK; btnOK.Left = 220; btnOK.Top = 315;
                btnCancel.Text = "Cancel"; btnCancel.DialogResult = DialogResult.Cancel; btnCancel.Left = 310; btnCancel.Top = 315;
                frm.Controls.Add(lb); frm.Controls.Add(btnOK); frm.Controls.Add(btnCancel);
                frm.AcceptButton = btnOK; frm.CancelButton = btnCancel;
                lb.DoubleClick += delegate { if (lb.SelectedIndex >= 0) frm.DialogResult = DialogResult.OK; };
                if (frm.ShowDialog() != DialogResult.OK || lb.SelectedIndices.Count == 0) return null;
                RDORecipients objResult = new RDORecipients();
                foreach (int i in lb.SelectedIndices)
                    objResult.lst.Add(new RDORecipient(new RDOAddressEntry(lst[i].FullName, lst[i].Email1Address)));
                return objResult;
            }
        }
    }
}
