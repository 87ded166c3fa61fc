// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the two plain windows of the stand-in: the folder picker (NameSpace.PickFolder) and the item
// window (Inspector.Display), where a mail shows To, CC, BCC, subject and body, and an unsent
// mail is edited and sent with Send.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    internal class FolderPickerForm : Form
    {
        private readonly ListBox lstFolders = new ListBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();
        private readonly List<MAPIFolder> lstAll = new List<MAPIFolder>();

        private FolderPickerForm()
        {
            Text = "Select Folder";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 380);
            MinimizeBox = false; MaximizeBox = false;
            lstFolders.SetBounds(10, 10, 400, 320);
            lstFolders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstFolders.DoubleClick += delegate { if (lstFolders.SelectedIndex >= 0) { DialogResult = DialogResult.OK; Close(); } };
            btnOK.Text = "OK"; btnOK.SetBounds(250, 340, 75, 28); btnOK.DialogResult = DialogResult.OK;
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "Cancel"; btnCancel.SetBounds(335, 340, 75, 28); btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(lstFolders); Controls.Add(btnOK); Controls.Add(btnCancel);
            AcceptButton = btnOK; CancelButton = btnCancel;
            foreach (MAPIFolder objRoot in new Folders(null)) Add(objRoot, 0);
        }

        private void Add(MAPIFolder objFolder, int intLevel)
        {
            lstAll.Add(objFolder);
            // Folders appear as one flat list of full folder paths, in depth-first order, whereas
            // Outlook's Select Folder dialog shows them as an expandable tree.
            lstFolders.Items.Add(objFolder.FolderPath);
            foreach (MAPIFolder objSub in objFolder.Folders) Add(objSub, intLevel + 1);
        }

        internal static MAPIFolder Pick()
        {
            using (FolderPickerForm frm = new FolderPickerForm())
            {
                if (frm.ShowDialog() != DialogResult.OK || frm.lstFolders.SelectedIndex < 0) return null;
                return frm.lstAll[frm.lstFolders.SelectedIndex];
            }
        }
    }

    internal class ItemWindowForm : Form
    {
        private readonly Inspector objInspector;
        internal bool blnClosingByCode;

        internal ItemWindowForm(Inspector objInspector)
        {
            this.objInspector = objInspector;
            OlItemBase objItem = objInspector.objItem;
            Text = objInspector.Caption;
            ClientSize = new Size(640, 480);
            _MailItem objMail = objItem as _MailItem;
            bool blnCompose = objMail != null && !objMail.Sent;
            Label lblSubject = new Label { Text = objItem.Subject, Font = new Font(Font, FontStyle.Bold), Dock = DockStyle.Top, Height = 28 };
            Label lblFrom = new Label { Text = objItem.SenderName, Dock = DockStyle.Top, Height = 22 };
            // Only the plain Body text is shown here, whereas Outlook's item window renders an
            // HTML or rich-text body with its formatting.
            TextBox txtBody = new TextBox { Multiline = true, ReadOnly = !blnCompose, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = objItem.Body };
            Controls.Add(txtBody);
            if (objMail != null)
            {
                // A mail shows its recipients and subject; an unsent one is edited in place and sent with Send.
                txtBody.TextChanged += delegate { objMail.Body = txtBody.Text; };
                AddField("Subject:", objMail.Subject, blnCompose, strValue => objMail.Subject = strValue);
                AddField("BCC:", objMail.BCC, blnCompose, strValue => objMail.BCC = strValue);
                AddField("CC:", objMail.CC, blnCompose, strValue => objMail.CC = strValue);
                AddField("To:", objMail.To, blnCompose, strValue => objMail.To = strValue);
                Button btnSend = new Button { Text = "Send", Dock = DockStyle.Top, Height = 30, Visible = blnCompose };
                btnSend.Click += delegate { objMail.Send(); if (objMail.Sent) objInspector.CloseWindow(); };
                Controls.Add(btnSend);
            }
            if (!blnCompose) Controls.Add(lblFrom);
            if (objMail == null) Controls.Add(lblSubject);
            Activated += delegate { Inspectors.Instance.objActive = objInspector; objInspector.RaiseActivate(); };
            Deactivate += delegate { objInspector.RaiseDeactivate(); };
        }

        /// <summary>A labelled line under the lines added after it; what is typed goes into the item.</summary>
        private void AddField(string strLabel, string strText, bool blnEditable, Action<string> fncSet)
        {
            Panel pnlField = new Panel { Dock = DockStyle.Top, Height = 26 };
            TextBox txtField = new TextBox { Text = strText, ReadOnly = !blnEditable, Dock = DockStyle.Fill };
            txtField.TextChanged += delegate { fncSet(txtField.Text); };
            pnlField.Controls.Add(txtField);
            pnlField.Controls.Add(new Label { Text = strLabel, Dock = DockStyle.Left, Width = 60 });
            Controls.Add(pnlField);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!blnClosingByCode && !objInspector.objItem.RaiseClose()) { e.Cancel = true; return; }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            objInspector.frmWindow = null;
            objInspector.Gone();
        }
    }
}
