using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WYSIWYGEditor
{
    /// <summary>
    /// HTML editor control: edits the HTML of a template, FAQ or signature as text. The words of its
    /// menu come through the translator the host hands over (SetLanguageTranslator), so the control
    /// needs no language pack of its own.
    /// </summary>
    public partial class WYSIWYGEditor : UserControl
    {
        #region Delegates and Events

        /// <summary>Gives the phrase of a language key (e.g. "LNGCOPY").</summary>
        public delegate string LandIDTranslator(string strKey);

        public delegate void ContentChangedEventHandler(object sender, EventArgs e);

        /// <summary>Raised whenever the HTML text changes, by typing, pasting or by setting HTML.</summary>
        public event ContentChangedEventHandler ContentChanged;

        #endregion

        #region Members

        private LandIDTranslator objTranslator = null;

        #endregion

        #region Constructor

        public WYSIWYGEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>The editing surface.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEEditor IEEditor
        {
            get { return txtHTML; }
        }

        /// <summary>The whole HTML text of the document being edited.</summary>
        [DefaultValue("")]
        public string HTML
        {
            get { return txtHTML.Text; }
            set { txtHTML.Text = value ?? ""; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Keeps the translator and sets the menu's words through it. A translator that fails
        /// leaves the words as they were.
        /// </summary>
        public void SetLanguageTranslator(LandIDTranslator objLanguageTranslator)
        {
            objTranslator = objLanguageTranslator;
            SetCaptions();
        }

        #endregion

        #region Private Methods

        private void SetCaptions()
        {
            if (objTranslator == null) return;
            try
            {
                mnuUndo.Text = objTranslator("LNGUNDO");
                mnuCut.Text = objTranslator("LNGCUT");
                mnuCopy.Text = objTranslator("LNGCOPY");
                mnuPaste.Text = objTranslator("LNGPASTE");
                mnuDelete.Text = objTranslator("LNGDELETE");
                mnuSelectAll.Text = objTranslator("LNGSELECTALL");
            }
            catch
            {
            }
        }

        private void txtHTML_TextChanged(object sender, EventArgs e)
        {
            ContentChangedEventHandler objHandler = ContentChanged;
            if (objHandler != null)
            {
                objHandler(this, EventArgs.Empty);
            }
        }

        private void mnuEdit_Opening(object sender, CancelEventArgs e)
        {
            bool blnSelected = txtHTML.SelectionLength > 0;
            mnuUndo.Enabled = txtHTML.CanUndo && !txtHTML.ReadOnly;
            mnuCut.Enabled = blnSelected && !txtHTML.ReadOnly;
            mnuCopy.Enabled = blnSelected;
            mnuDelete.Enabled = blnSelected && !txtHTML.ReadOnly;
            mnuPaste.Enabled = !txtHTML.ReadOnly && Clipboard.ContainsText();
            mnuSelectAll.Enabled = txtHTML.TextLength > 0;
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            txtHTML.Undo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            txtHTML.Cut();
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            txtHTML.Copy();
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            txtHTML.Paste();
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            txtHTML.SelectedText = "";
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            txtHTML.SelectAll();
        }

        #endregion
    }
}
