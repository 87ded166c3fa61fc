/*
 * Keeps the template editor and the "other settings" controls of frmSettings in step with the
 * OtherSettings store. When the user picks another entry in the template list, the body and
 * subject being edited are checked and written back before the chosen template is loaded. The
 * static cSettingConstants.strCurrentTemplateId names the key the editor content belongs to:
 * SaveCurrentTemplate writes under it and then clears it, and "--" marks a refused save.
 * AddOtherSettings fills the remaining controls through the Set* helpers, and the tracking
 * dropdown is built from a fixed list of intervals in minutes. Each entry point runs LogAndCheck
 * first and passes exceptions to cErrorHandling.
 */
using System;
using System.Windows.Forms;

using System.Resources;
using LORDEVOCommonCodes;

using System.Collections.Generic;


using bs365;



namespace LORDEVOSettings
{
    public partial class frmSettings : System.Windows.Forms.Form
    {
        #region - other events -

        /// <summary>
        /// Saves the template being edited before switching, so edits are not lost; the newly
        /// selected template is loaded only when that save succeeds.
        /// </summary>
        private void lstTamplate_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("lstTamplate_SelectedIndexChanged", "LORDEVOSettings.frmSettings"))
                return;
         
            
            #region - code -
            try
            {
                // "--" is left behind by a save that SaveCurrentTemplate refused. It is turned
                // back into "ConvertedEmailMessage" so the next save writes under a real template
                // key again.
                if (cSettingConstants.strCurrentTemplateId == "--")
                {
                    cSettingConstants.strCurrentTemplateId = "ConvertedEmailMessage";
                }

                if (lstTamplate.SelectedItems.Count > 0)
                {
                    // If the save is refused (missing [TICKETID] or a bad subject), LoadTemplate
                    // is not called, and the editor keeps the content the user must correct. The
                    // item's Tag holds the id of the template to load.
                    if (SaveCurrentTemplate() == true)
                        LoadTemplate(lstTamplate.SelectedItems[0].Tag.ToString());

                }

            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }

        #endregion
        #region - sub procedures -
        /// <summary>
        /// Writes the editor content under strCurrentTemplateId and returns false only when the
        /// subject of a ticket mail template fails validation. It returns false at once if
        /// LogAndCheck fails. Callers must not load another template on false.
        /// </summary>
        private bool SaveCurrentTemplate()
        {
            // Only the two refused-subject paths set this to false. An exception caught below
            // still leaves true, so the caller goes on to load the next template.
            bool checkIFSave = true;
            if (!cCommonFunctions.LogAndCheck("SaveCurrentTemplate", "LORDEVOSettings.frmSettings"))
                return false;
            #region - code -
            try
            {
                // The subject is stored with "{[TICKETID]}" but shown and checked as "[TICKETID]".
                // For example, "Ticket {[TICKETID]} opened" becomes "Ticket [TICKETID] opened" in
                // the textbox, and the braces are added back only when the subject is saved.
                txtSubjectAndID.Text = txtSubjectAndID.Text.Replace("{[TICKETID]}", "[TICKETID]");
                // Only these two templates have a subject that must carry the ticket id. All other
                // ids skip straight to the body save.
                if (cSettingConstants.strCurrentTemplateId == "ConvertedEmailMessage" || cSettingConstants.strCurrentTemplateId == "EmailToCaller")
                {
                    // The subject is checked and saved only when the editor holds more than 3
                    // characters of HTML. For a near-empty body, both subject checks are skipped
                    // and the subject setting is left unchanged.
                    if (HTMLTamplateEditor.HTML.Length > 3)
                    {
 
                        // The placeholder is required in the subject; without it the refused path
                        // below runs and the body goes to the "--" key.
                        if (txtSubjectAndID.Text.IndexOf("[TICKETID]") < 0)
                        {
                            cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGTICKETIDMANDATORY, MessageBoxButtons.OK);
                            checkIFSave = false;

                            // The id is set to "--" before SetValue, so the rejected body is
                            // stored under the key "--"; the id is then put back so the next
                            // save checks the same template again.
                            string strRefusedTemplateId = cSettingConstants.strCurrentTemplateId;
                            cSettingConstants.strCurrentTemplateId = "--";
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue(cSettingConstants.strCurrentTemplateId, HTMLTamplateEditor.HTML);
                            cSettingConstants.strCurrentTemplateId = strRefusedTemplateId;
                            // Returning here skips the clearing of strCurrentTemplateId at the
                            // end, so the refused template's id stays in place for the next call.
                            return checkIFSave;
                        }
                        // Same handling as the missing placeholder case, but for a subject that
                        // cSettingConstants.IsValidSubject rejects.
                        if (!cSettingConstants.IsValidSubject(txtSubjectAndID.Text))
                        {
                            cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGWRONGSUBJECT, MessageBoxButtons.OK);
                            checkIFSave = false;

                            string strRefusedTemplateId = cSettingConstants.strCurrentTemplateId;
                            cSettingConstants.strCurrentTemplateId = "--";
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue(cSettingConstants.strCurrentTemplateId, HTMLTamplateEditor.HTML);
                            cSettingConstants.strCurrentTemplateId = strRefusedTemplateId;
                            return checkIFSave;
                        }
                        // Each template has its own subject key. The braces removed at the start
                        // are restored, so "[TICKETID]" is stored as "{[TICKETID]}".
                        if (cSettingConstants.strCurrentTemplateId == "ConvertedEmailMessage")
                        {
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue("ConvertedEmailSubject", txtSubjectAndID.Text.Replace("[TICKETID]", "{[TICKETID]}"));
                        }
                        if (cSettingConstants.strCurrentTemplateId == "EmailToCaller")
                        {
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailToCallerSubject", txtSubjectAndID.Text.Replace("[TICKETID]", "{[TICKETID]}"));
                        }
                    }

                }
                // An empty id means nothing is bound to the editor, for example right after a
                // previous save cleared it. In that case no body is written.
                if (!String.IsNullOrEmpty(cSettingConstants.strCurrentTemplateId))
                {
                    string strTobeSavedText = "";
                    // IsTemplateSelected chooses the source of the value: the HTML editor for a
                    // template, or the strEmailToFolder field otherwise. Either way the text is
                    // stored trimmed under the same key.
                    if (IsTemplateSelected)
                    {
                        strTobeSavedText = HTMLTamplateEditor.HTML;
                    }
                    else
                    {
                        strTobeSavedText = strEmailToFolder;
                    }
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue(cSettingConstants.strCurrentTemplateId, strTobeSavedText.Trim());
                }
                // Clearing the id unbinds the editor, so a second call saves nothing until
                // strCurrentTemplateId is set again.
                cSettingConstants.strCurrentTemplateId = "";

            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion 
            return checkIFSave;
        }
        /// <summary>
        /// Fills the non-template controls from OtherSettings. The Set* helpers each read their own
        /// keys and catch their own errors, so one failing helper does not stop the ones after it.
        /// </summary>
        private void AddOtherSettings()
        {
            if (!cCommonFunctions.LogAndCheck("AddOtherSettings", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                txtsendEmailform.Text = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailFrom",cCommonVariables.PropertyDataType.Str);

                // SetServiceHours also builds the day combo boxes, through AddStartEndDays, before
                // the hour pickers are set.
                SetServiceHours();
                SetEmailHistory();
                SetAutoNotification();
                SetKBaseForOL();
                SetPathToLORDEVOOnlineForm();
                SetCHKEmailsAndAttachmentsInDB();
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }

     
        /// <summary>
        /// Loads the online help desk path and the auto-tracking settings, then builds the tracking
        /// interval dropdown.
        /// </summary>
        private void SetPathToLORDEVOOnlineForm()
        {
            if (!cCommonFunctions.LogAndCheck("SetPathToLORDEVOOnlineForm", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                txtLORDEVOOnlineform.Text = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.Str);
                // The checkbox is set before the dropdown is built, and its state then decides
                // whether the dropdown can be used.
                chkAutoTracking.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("AutoTrackingTickets", cCommonVariables.PropertyDataType.Boolean);
                AddOtherSettingInTracking();
                ddrTracking.Enabled = chkAutoTracking.Checked;
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }

        /// <summary>
        /// Loads the "KBaseArticles" flag into its checkbox.
        /// </summary>
        private void SetKBaseForOL()
        {
            if (!cCommonFunctions.LogAndCheck("SetKBaseForOL", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                chbKBase3.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("KBaseArticles", cCommonVariables.PropertyDataType.Boolean);
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }
        /// <summary>
        /// Loads the notification flags and the list of addresses to notify.
        /// </summary>
        private void SetAutoNotification()
        {
            if (!cCommonFunctions.LogAndCheck("SetAutoNotification", "LORDEVOSettings.frmSettings"))
                return;

            #region - code -
            try
            {
                chkClosenTicketCaller.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableCloseTicketNotify", cCommonVariables.PropertyDataType.Boolean);

                chkCreatedTicketCaller.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableNewTicketNotifyCaller", cCommonVariables.PropertyDataType.Boolean);

                chkAutoEmailResponsibleReply.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableEmailResponsibleOnReply", cCommonVariables.PropertyDataType.Boolean);

                chksendmailDistributionList.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableNotificationNewTicket", cCommonVariables.PropertyDataType.Boolean);

                txtToBeNotifiedAddress.Text = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ToBeNotifiedUserList", cCommonVariables.PropertyDataType.Str);

                // The address box and the address-book button are enabled only while
                // distribution-list notification is on.
                txtToBeNotifiedAddress.Enabled = chksendmailDistributionList.Checked;
                btnPickfromAddressBook.Enabled = chksendmailDistributionList.Checked;

            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion

        }
        /// <summary>
        /// Loads the mail-history options. Some of the keys contain spaces, and they are read
        /// exactly as stored.
        /// </summary>
        private void SetEmailHistory()
        {
            if (!cCommonFunctions.LogAndCheck("SetEmailHistory", "LORDEVOSettings.frmSettings"))
                return;

            #region - code -
            try
            {
                chkSavemailinTicketBody.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.Boolean);
                chkSaveMailinSubfolder.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.Boolean);
                chkDeleteSubFolderTicketClosed.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Delete sub folders after ticket closed", cCommonVariables.PropertyDataType.Boolean);
                // The option to delete sub folders when a ticket closes is shown only when saving
                // mail in sub folders is on.
                chkDeleteSubFolderTicketClosed.Visible = chkSaveMailinSubfolder.Checked;
                chkEmailReceivedTimeinTicket.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Show email received time in ticket", cCommonVariables.PropertyDataType.Boolean);
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }
        /// <summary>
        /// Unlike the other helpers, this flag comes from
        /// cCommonVariables.IsAllowToSaveEmailsAndAttachmentsInDB and not from an OtherSettings
        /// key.
        /// </summary>
        private void SetCHKEmailsAndAttachmentsInDB()
        {
            if (!cCommonFunctions.LogAndCheck("SetCHKEmailsAndAttachmentsInDB", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                chkSaveAttachmentsInDB.Checked = cCommonVariables.IsAllowToSaveEmailsAndAttachmentsInDB();
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion

        }
        /// <summary>
        /// Loads the service-hour and lunch-break flags and times, then enables each pair of time
        /// pickers according to its flag.
        /// </summary>
        private void SetServiceHours()
        {
            if (!cCommonFunctions.LogAndCheck("SetServiceHours", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                // The day combo boxes are filled first, so they are ready before the hour
                // controls.
                AddStartEndDays();
                chkServicehours.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ServiceHours", cCommonVariables.PropertyDataType.Boolean);
                dtServiceHouresStart.Value = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ServiceStart", cCommonVariables.PropertyDataType.DateTime);
                dtServiceHouresEnd.Value = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ServiceEnd", cCommonVariables.PropertyDataType.DateTime);
                chkLunchBreak.Checked = cCommonVariables.objCommonSettings.OtherSettings.GetValue("LunchHours", cCommonVariables.PropertyDataType.Boolean);
                dtLunchHoresStart.Value = cCommonVariables.objCommonSettings.OtherSettings.GetValue("BreakStart", cCommonVariables.PropertyDataType.DateTime);
                dtLunchHoresEnd.Value = cCommonVariables.objCommonSettings.OtherSettings.GetValue("BreakEnd", cCommonVariables.PropertyDataType.DateTime);

                dtServiceHouresStart.Enabled = chkServicehours.Checked;
                dtServiceHouresEnd.Enabled = chkServicehours.Checked;
                dtLunchHoresStart.Enabled = chkLunchBreak.Checked;
                dtLunchHoresEnd.Enabled = chkLunchBreak.Checked;
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion

        }

        /// <summary>
        /// Reads the stored start and end day numbers and passes each one, with
        /// cSettingConstants.strDays, to cMain.FillValuesInComboBox for its combo box.
        /// </summary>
        private void AddStartEndDays()
        {
            if (!cCommonFunctions.LogAndCheck("AddStartEndDays", "LORDEVOSettings.frmSettings"))
                return;
            #region - code -
            try
            {
                int days = 0;
                int dayend = 0;
                cMain objhelper = new cMain();
                days = cCommonVariables.objCommonSettings.OtherSettings.GetValue("DayServiceStart",cCommonVariables.PropertyDataType.Int);
                dayend = cCommonVariables.objCommonSettings.OtherSettings.GetValue("DayServiceEnd",cCommonVariables.PropertyDataType.Int);
                objhelper.FillValuesInComboBox(cmbFormday, cSettingConstants.strDays, days);
                objhelper.FillValuesInComboBox(cmbToday, cSettingConstants.strDays, dayend);

            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion
        }
        /// <summary>
        /// Adds one interval to the dropdown and to objDicTracking, mapping its text to minutes. It
        /// also counts the position of the entry matching DefaultValue, using the ref parameters
        /// shared across calls.
        /// </summary>
        private void addTrackinItem(string DisplayText, int DisplayVlaue, int DefaultValue, ref bool GotItex, ref int SelectedIndex)
        {
            ddrTracking.Items.Add(DisplayText);
            // The display text is the dictionary key. Dictionary.Add throws if the same text is
            // added twice in one fill.
            objDicTracking.Add(DisplayText, DisplayVlaue);

            // Until a match is found, each non-matching item moves SelectedIndex forward by one.
            // After the match, GotItex stays true and later items leave the index alone. For
            // DefaultValue 15, the items 1, 2, 3, 5 and 10 raise the index to 5, which is "15
            // minutes".
            if (!GotItex)
            {
                if (DefaultValue == DisplayVlaue)
                {
                    GotItex = true;
                }
                else
                {
                    SelectedIndex = SelectedIndex + 1;
                }
            }

        }
        /// <summary>
        /// Rebuilds the tracking dropdown from a fixed, ordered list of intervals and selects the
        /// one equal to DefaultValue minutes. The list position of each call is also the dropdown
        /// index.
        /// </summary>
        private void FillTrackingDD(int DefaultValue)
        {
            // Both the items and the dictionary are replaced, so calling this again does not
            // duplicate entries.
            ddrTracking.Items.Clear();
            objDicTracking = new Dictionary<string, int>();

            // The int values are minutes; the hour entries store 60, 120, 180, 300 and 720.
            string strText = "1 " + cCommonVariables.objLang.LNGMINUTE;
            int intValue = 1;
            int intIndex = 0;
            bool blChecked = false;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "2 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 2;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "3 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 3;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "5 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 5;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "10 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 10;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "15 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 15;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "30 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 30;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "45 " + cCommonVariables.objLang.LNGMINUTES;
            intValue = 45;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "1 " + cCommonVariables.objLang.LNGHOUR;
            intValue = 60;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "2 " + cCommonVariables.objLang.LNGHOURS;
            intValue = 120;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "3 " + cCommonVariables.objLang.LNGHOURS;
            intValue = 180;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "5 " + cCommonVariables.objLang.LNGHOURS;
            intValue = 300;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);
            strText = "12 " + cCommonVariables.objLang.LNGHOURS;
            intValue = 720;
            addTrackinItem(strText, intValue, DefaultValue, ref blChecked, ref intIndex);

           


            // Exceptions here are not caught locally; they reach the catch in
            // AddOtherSettingInTracking.
            if (blChecked)
            {
                ddrTracking.SelectedIndex = intIndex;
            }
            else
            {
                // A stored value that is not in the list, such as 7, leaves blChecked false, and
                // index 1 ("2 minutes") is selected.
                ddrTracking.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// Reads the stored tracking interval in minutes and builds the dropdown with that interval
        /// selected.
        /// </summary>
        private void AddOtherSettingInTracking()
        {
            if (!cCommonFunctions.LogAndCheck("AddOtherSettingInTracking", "LORDEVOSettings.frmSettings"))
                return;

            #region - code -
            try
            {
                cMain objhelper = new cMain();

                int DefaultValue =cCommonVariables.objCommonSettings.OtherSettings.GetValue("OnlineTrackingTimes",cCommonVariables.PropertyDataType.Int);
                
                // A stored 0 is treated as 1, so the "1 minute" entry at index 0 is selected
                // instead of the fallback index 1.
                if (DefaultValue == 0)
                {
                    DefaultValue = 1;
                }

                FillTrackingDD(DefaultValue);
            }
            catch (Exception exp)
            {
                cErrorHandling clsOject = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp, false);
            }
            #endregion


        }

        #endregion
    }
}
