/*
 * Shows a dialog of the help desk's FAQ titles and previews the chosen entry as plain text. On OK
 * it keeps the body content of the entry's HTML in public fields that are read after the form
 * closes. The constructor builds the controls, sets the language captions and fills the list;
 * selecting the first title raises SelectedIndexChanged, which fills the preview. SelectedFAQ
 * looks up the shown title in the shared FAQ dictionary and serves both the preview and OK.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using bs365;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// FAQ reply for one ticket: the person picks one of the help desk's FAQ entries
    /// (cCommonVariables.objCommonSettings.objFAQs). After OK, IsOKCLicked is true and HTMLBody
    /// holds the entry's HTML, which ShowFAQReplayForm puts into the mail to the caller.
    /// </summary>
    public partial class frmMessageTemplate : Form
    {
        #region Variables

        /// <summary>True only when the form was left with OK and an entry chosen.</summary>
        public bool IsOKCLicked = false;

        /// <summary>HTML of the chosen FAQ entry (the content of its body element).</summary>
        public string HTMLBody = "";

        #endregion

        #region Constructor

        public frmMessageTemplate(Outlook._PostItem ObjPostTicket)
        {
            // Controls are built before the check, so even when the constructor leaves early the
            // form still shows, with an empty list and the designer's LNG keys as its texts.
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmMessageTemplate", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                SetCaptions();
                // Without a post item the subject label stays empty.
                if (ObjPostTicket != null)
                {
                    lblTicketSubject.Text = ObjPostTicket.Subject;
                }
                FillFAQs();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Methods

        private void SetCaptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetCaptions", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                // The language object is created on first use when no other code has set it yet.
                if (cCommonVariables.objLang == null)
                {
                    cCommonVariables.setLangObject();
                }
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Lists the FAQ titles in their loaded order and selects the first.</summary>
        private void FillFAQs()
        {
            if (!cCommonFunctions.LogAndCheck("FillFAQs", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                // Cleared first, so a second fill does not list a title twice.
                cmbFAQ.Items.Clear();
                if (cCommonVariables.objCommonSettings != null && cCommonVariables.objCommonSettings.objFAQs != null)
                {
                    foreach (string strTitle in cCommonVariables.objCommonSettings.objFAQs.DicList.Keys)
                    {
                        cmbFAQ.Items.Add(strTitle);
                    }
                }
                // With no FAQs nothing is selected: the preview stays empty and OK closes without
                // setting IsOKCLicked.
                if (cmbFAQ.Items.Count > 0)
                {
                    cmbFAQ.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The FAQ entry chosen in the list, or null.</summary>
        private cFAQ SelectedFAQ()
        {
            if (!cCommonFunctions.LogAndCheck("SelectedFAQ", "LORDEVOCommonCodes.frmMessageTemplate")) return null;
            try
            {
                // Convert.ToString turns a missing selection (null) into an empty string, so no
                // selection yields null without a lookup.
                string strTitle = Convert.ToString(cmbFAQ.SelectedItem);
                cFAQ objFAQ = null;
                if (!string.IsNullOrEmpty(strTitle))
                {
                    // TryGetValue leaves objFAQ null when the title is not a key.
                    cCommonVariables.objCommonSettings.objFAQs.DicList.TryGetValue(strTitle, out objFAQ);
                }
                return objFAQ;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// An FAQ entry is stored as a whole HTML page; the mail takes the content of its body
        /// element (the whole text when it has none).
        /// </summary>
        private string GetBodyContent(string strHTML)
        {
            if (!cCommonFunctions.LogAndCheck("GetBodyContent", "LORDEVOCommonCodes.frmMessageTemplate")) return "";
            try
            {
                if (string.IsNullOrEmpty(strHTML))
                {
                    return "";
                }
                // Singleline lets .* span line breaks, IgnoreCase accepts <BODY>, and the greedy
                // .* runs to the last </body>. For "<html><body class=x><p>Hi</p></body></html>",
                // group 1 is "<p>Hi</p>".
                Match objMatch = Regex.Match(strHTML, @"<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (objMatch.Success)
                {
                    return objMatch.Groups[1].Value;
                }
                // Text without a body element is used whole, so "<p>Hi</p>" comes back unchanged.
                return strHTML;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion

        #region Events

        private void cmbFAQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("cmbFAQ_SelectedIndexChanged", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                cFAQ objFAQ = SelectedFAQ();
                // The preview is a plain TextBox, so it shows the entry passed through
                // ConvertHTMLToPlainText, while OK hands on the HTML itself.
                txtFAQBody.Text = objFAQ == null ? "" : cCommonFunctions.ConvertHTMLToPlainText(objFAQ.TemplateBody);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                cFAQ objFAQ = SelectedFAQ();
                // OK with nothing chosen closes with IsOKCLicked false and HTMLBody unchanged,
                // which is empty on a new form.
                if (objFAQ != null)
                {
                    HTMLBody = GetBodyContent(objFAQ.TemplateBody);
                    IsOKCLicked = true;
                }
                // btnOK sets no DialogResult, so the outcome is carried by IsOKCLicked.
                Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "LORDEVOCommonCodes.frmMessageTemplate")) return;
            try
            {
                // Escape also reaches this handler, since btnCancel is the form's CancelButton.
                // Resetting the flag makes a form that was left earlier with OK report no choice.
                IsOKCLicked = false;
                Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
