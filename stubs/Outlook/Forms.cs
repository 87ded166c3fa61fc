// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the two plain windows of the stand-in: the folder picker (NameSpace.PickFolder) and the item
// window (Inspector.Display).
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
            Label lblSubject = new Label { Text = objItem.Subject, Font = new Font(Font, FontStyle.Bold), Dock = DockStyle.Top, Height = 28 };
            Label lblFrom = new Label { Text = objItem.SenderName, Dock = DockStyle.Top, Height = 22 };
            TextBox txtBody = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = objItem.Body };
            Controls.Add(txtBody);
            Controls.Add(lblFrom);
            Controls.Add(lblSubject);
            Activated += delegate { Inspectors.Instance.objActive = objInspector; objInspector.RaiseActivate(); };
            Deactivate += delegate { objInspector.RaiseDeactivate(); };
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
