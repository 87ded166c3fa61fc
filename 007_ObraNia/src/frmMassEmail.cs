/*
 * Fills a category drop-down from the shared settings when the form loads. Picking a category
 * fills two list views in step: one with caller names, each preselected, and one with the matching
 * emails at the same index. The populate button walks the name list and takes the email at each
 * selected index. The first selected email becomes the To address, and the others are joined with
 * semicolons as BCC before an Outlook mail item is shown. The button relies on both lists having
 * been filled together by the category handler.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using bs365;
using System.Runtime.CompilerServices;
using Microsoft.CSharp;
using System.Web.Script.Serialization;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace ObraNia
{
    public partial class frmMassEmail : Form
    {
        public frmMassEmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the form topmost and applies captions, then serializes the category values to JSON
        /// and hands them to AddToComboBoxOrList under the field name "CallerCategory". If the
        /// settings are null or hold no categories, the combo stays empty.
        /// </summary>
        private void frmMassEmail_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmMassEmail_Load", "LORDEVOSyncLoader.frmMassEmail", "", "")) return;

            try
            {
                TopMost = true;
                SetCaptions();
                if (cCommonVariables.objCommonSettings != null)
                {
                    if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.Count > 0)
                    {
                        cFieldNameProperties CallerCategoryFieldName = new cFieldNameProperties();
                        CallerCategoryFieldName.Name = "CallerCategory";
                        JavaScriptSerializer oSerializer = new JavaScriptSerializer();
                        // JavaScriptSerializer throws when its output exceeds MaxJsonLength, so
                        // the limit is raised to the largest int for long category lists.
                        oSerializer.MaxJsonLength = Int32.MaxValue;
                        String CallerCategoryData =
                            oSerializer.Serialize(cCommonVariables.objCommonSettings.objCallerCategory.DicList.Values);
                        cCommonFunctions.AddToComboBoxOrList(cmbCategory, CallerCategoryData, "", CallerCategoryFieldName,
                            false);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetCaptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetCaptions", "LORDEVOSyncLoader.frmMassEmail", "", "")) return;
            try
            {
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch on each change. Category names are matched without
        /// regard to case through ToLower. An empty combo text leaves both lists empty.
        /// </summary>
        private void cmbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("cmbCategory_SelectedIndexChanged", "LORDEVOSyncLoader.frmMassEmail", "", ""))
                return;

            try
            {
                lvCallers.Clear();
                lvCallers1.Clear();
                if (cmbCategory.Text != "")
                {
                    foreach (var oCallerPair in cCommonVariables.objCommonSettings.Callers.DicList)
                    {
                        if (oCallerPair.Value.Category.ToLower() == cmbCategory.Text.ToLower())
                        {
                            // The name and the email are added in the same iteration, so item i in
                            // lvCallers and item i in lvCallers1 describe the same caller.
                            // btnPopulate_Click depends on that pairing.
                            lvCallers.Items.Add(oCallerPair.Value.FullName.ToString().Trim());
                            lvCallers1.Items.Add(oCallerPair.Value.Email.ToString().Trim());
                            // Each added caller starts selected, so populating without changes
                            // addresses everyone in the category.
                            lvCallers.Items[lvCallers.Items.Count - 1].Selected = true;
                        }
                    }
                }
                lvCallers.Focus();
            }
            catch (System.Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Example: if callers with emails a, b and c are selected in that order, To is "a" and BCC
        /// is "a" skipped, giving "b;c". With one selected caller, BCC stays empty and is not set.
        /// </summary>
        private void btnPopulate_Click(object sender, EventArgs e)
        {
            string strAddCallersBCC = "";
            string sendTo = "";
            int iCountCallerChecked = 0;
            if (!cCommonFunctions.LogAndCheck("btnPopulate_Click", "LORDEVOSyncLoader.frmMassEmail", "", "")) return;
            try
            {
                if (lvCallers.Items.Count > 0)
                {
                    for (int i = 0; i < lvCallers.Items.Count; i++)
                    {
                        if (lvCallers.Items[i].Selected)
                        {
                            if (iCountCallerChecked == 0)
                            {
                                sendTo = lvCallers1.Items[i].Text;
                            }
                            else
                            {
                                if (strAddCallersBCC == "")
                                {
                                    strAddCallersBCC = lvCallers1.Items[i].Text;
                                }
                                else
                                {
                                    strAddCallersBCC += ";" + lvCallers1.Items[i].Text.Trim();
                                }
                            }
                            iCountCallerChecked++;
                        }
                    }

                    // When nothing is selected, or the first selected email is empty, no mail is
                    // created and the form stays open.
                    if (!string.IsNullOrEmpty(sendTo))
                    {
                        Close();
                        _MailItem mail = null;
                        mail = cCommonFunctions.OutlookApp.CreateItem(OlItemType.olMailItem);
                        mail.To = sendTo;
                        if (!string.IsNullOrEmpty(strAddCallersBCC))
                        {
                            mail.BCC = strAddCallersBCC;
                        }

                        mail.Display();
                        // Releases this method's COM reference to the mail item after Display has
                        // been called.
                        if (mail != null) Marshal.ReleaseComObject(mail);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void lvCallers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes the form without creating any mail.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
