/*
 * Loads and saves the help desk's general and ticket-form options on the settings form. Each
 * setting maps one control to one key in cCommonVariables.objCommonSettings.OtherSettings, or to
 * one DisplayMessageType value through ReadRegNoRemainder and WriteRegNoRemainder.
 * AddTicketFormSettings and its four helpers copy stored values into the controls.
 * SaveOtherSettings, SaveTicketFormSettings and btnApply_Click copy control state back, and in
 * this code only btnApply_Click calls SaveSettings. The CheckedChanged handlers enable dependent
 * controls only while their checkbox is checked. Every method first passes the
 * cCommonFunctions.LogAndCheck gate and catches its own exceptions.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using System.IO;
using LORDEVOCommonCodes;
using bs365;
using System.Text.RegularExpressions;

namespace LORDEVOSettings
{
    public partial class frmSettings : Form
    {

        

        #region Set the Other Settings

        /// <summary>
        /// Copies each control's current state into OtherSettings, one key per control. Checkboxes
        /// go in as CheckState, day choices as an index string and times as short time strings. It
        /// only calls SetValue and never SaveSettings, so writing the values out is left to whoever
        /// calls it.
        /// </summary>
        private void SaveOtherSettings()
        {
            // When the gate returns false, nothing is written and every key keeps its old value.
            if (!cCommonFunctions.LogAndCheck("SaveOtherSettings", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                
				// URL:
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("PathToOnlineHelpDesk", 
					txtLORDEVOOnlineform.Text);
			
				// Tracking Options:
				if (objDicTracking!=null && objDicTracking.ContainsKey(ddrTracking.Text))                
				{
					// objDicTracking maps the text shown in ddrTracking to the value that is
					// stored. If the dictionary is null or the shown text is not one of its keys,
					// the else branch stores 1.
					cCommonVariables.objCommonSettings.OtherSettings.SetValue("OnlineTrackingTimes", 
					objDicTracking[ddrTracking.Text]);
				}
				else
				{

					// Fallback value for an empty or unknown tracking choice.
					cCommonVariables.objCommonSettings.OtherSettings.SetValue("OnlineTrackingTimes", 
					1);                    
				}
                
                // track
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("AutoTrackingTickets", 
					chkAutoTracking.CheckState);

				// Email:
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailFrom", 
					txtsendEmailform.Text);
			
				// Because CheckState is stored, an indeterminate box is kept as a third state and
				// not folded into checked or unchecked.
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailSubFolders", 
					chkSaveMailinSubfolder.CheckState);
			
				// Opening Days:
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("DayServiceStart", 
					cmbFormday.SelectedIndex.ToString());
			
				// Both days are stored as the zero-based index written as text. The third entry
				// becomes "2", and an empty selection becomes "-1".
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("DayServiceEnd", 
					cmbToday.SelectedIndex.ToString());
			
				// Service Hours:
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("ServiceHours", 
					chkServicehours.CheckState);
			
				// ToShortTimeString keeps only the time of day and formats it for the current
				// culture, so 14:30 may be stored as "14:30" or as "2:30 PM".
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("ServiceStart", 
					dtServiceHouresStart.Value.ToShortTimeString());

				cCommonVariables.objCommonSettings.OtherSettings.SetValue("ServiceEnd", 
					dtServiceHouresEnd.Value.ToShortTimeString());
			
				// Lunch Break:
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("LunchHours", 
					chkLunchBreak.CheckState);
			
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("BreakStart", 
					dtLunchHoresStart.Value.ToShortTimeString());

				cCommonVariables.objCommonSettings.OtherSettings.SetValue("BreakEnd", 
					dtLunchHoresEnd.Value.ToShortTimeString());

                // send notification email to distribution list
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EnableNotificationNewTicket",
                    chksendmailDistributionList.CheckState);

                // The text is stored exactly as typed. btnPickfromAddressBook_Click builds it as
                // addresses joined by ";".
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("ToBeNotifiedUserList",
                    txtToBeNotifiedAddress.Text);

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EnableCloseTicketNotify",
                    chkClosenTicketCaller.CheckState);

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EnableNewTicketNotifyCaller",
                    chkCreatedTicketCaller.CheckState);

				cCommonVariables.objCommonSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody",
					chkSavemailinTicketBody.CheckState);

				cCommonVariables.objCommonSettings.OtherSettings.SetValue("EnableEmailResponsibleOnReply",
					chkAutoEmailResponsibleReply.CheckState);

				// This key contains spaces, so it must be spelled exactly the same wherever it is
				// read.
				cCommonVariables.objCommonSettings.OtherSettings.SetValue("Delete sub folders after ticket closed",
					chkDeleteSubFolderTicketClosed.CheckState);

				cCommonVariables.objCommonSettings.OtherSettings.SetValue("SaveEMailsAndAttachmentsInDB",
					chkSaveAttachmentsInDB.CheckState);

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("Show email received time in ticket",
                    chkEmailReceivedTimeinTicket.CheckState);

                // The KBaseArticles key takes its value from chbKBase3.
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("KBaseArticles", chbKBase3.CheckState);

            }
			catch (Exception exc)
			{
				// StackTrace(1, true) skips the current frame, so the trace starts at the caller
				// and includes file and line details. The exception is not rethrown, so the caller
				// carries on with whatever keys were already set.
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
		}

		private void chkAutoTracking_CheckedChanged(object sender, EventArgs e)
		{
			if (!cCommonFunctions.LogAndCheck("chkAutoTracking_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
			try
			{
				
				// This only changes whether the dropdown can be used. SaveOtherSettings still
				// stores its value either way.
				ddrTracking.Enabled = chkAutoTracking.Checked;

			}
			catch (Exception exc)
			{
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
		}
		

		private void btnReset_Click(object sender, EventArgs e)
		{
			if (!cCommonFunctions.LogAndCheck("btnReset_Click", "LORDEVOSettings.frmSettings", "", "")) return;
			try
			{
				// Handing the work to ResetKBaseFolder keeps this handler to the gate and the
				// error catch.
				ResetKBaseFolder();
			}
			catch (Exception exc)
			{
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
        }
        #endregion

        #region other

        private void chkServicehours_CheckedChanged(object sender, EventArgs e)
		{
			if (!cCommonFunctions.LogAndCheck("chkServicehours_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
			try
			{
				
				// Both time pickers follow the checkbox together, so start and end can never
				// differ in whether they can be edited.
				dtServiceHouresStart.Enabled = chkServicehours.Checked;
				dtServiceHouresEnd.Enabled = chkServicehours.Checked;
			}
			catch (Exception exc)
			{
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
		}


		private void chkLunchBreak_CheckedChanged(object sender, EventArgs e)
		{
			if (!cCommonFunctions.LogAndCheck("chkLunchBreak_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
			try
			{
				
		
				// Same pairing as for service hours: the lunch start and end pickers are enabled
				// or disabled together.
				dtLunchHoresStart.Enabled = chkLunchBreak.Checked;
				dtLunchHoresEnd.Enabled = chkLunchBreak.Checked;
			}
			catch (Exception exc)
			{
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
		}


		private void btnbrowse_Click(object sender, EventArgs e)
		{
			if (!cCommonFunctions.LogAndCheck("btnbrowse_Click", "LORDEVOSettings.frmSettings", "", "")) return;
			try
			{
				// PickKBaseFolder does the folder selection, and any exception it throws ends up
				// in the catch below.
				PickKBaseFolder();
			
			}
			catch (Exception exc)
			{
				cErrorHandling objError = new cErrorHandling(new StackTrace(1,true), exc, false);
			}
		}

        #endregion

        #region instant service 

     
        private void chksendmailDistributionList_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("chksendmailDistributionList_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                // The address box and the address-book button are enabled together, so addresses
                // can be typed or picked only while notification is switched on.
                txtToBeNotifiedAddress.Enabled = chksendmailDistributionList.Checked;
                btnPickfromAddressBook.Enabled = chksendmailDistributionList.Checked;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Returns the reply of CallLORDEVOSingleRequest for the given message type, or "" when the
        /// gate fails or any exception occurs. Callers cannot tell a failure from an empty reply.
        /// Unlike the other methods, this catch does not call cErrorHandling.
        /// </summary>
        private string callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage MessageType)
        {
            if (!cCommonFunctions.LogAndCheck("callSyncwithSingleRequest", "LORDEVOSettings.frmSettings", "", "")) return "";
            try
            {                
                string strResult = cCommonVariables.CallLORDEVOSingleRequest(MessageType);
                return strResult;

                
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Appends the address returned by the sync request to the notification list. Nothing
        /// changes when the reply is empty.
        /// </summary>
        private void btnPickfromAddressBook_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnPickfromAddressBook_Click", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                string recipient = callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.GetRecipientEmailAddress);
                if (!String.IsNullOrEmpty(recipient))
                {
                    if (txtToBeNotifiedAddress.Text.ToLower().Trim() != recipient.ToLower().Trim())
                    {
                        if (txtToBeNotifiedAddress.Text != "")
                        {
                            // Addresses are joined with ";" and no space, which is the form
                            // SaveOtherSettings stores under ToBeNotifiedUserList.
                            txtToBeNotifiedAddress.Text = txtToBeNotifiedAddress.Text + ";" + recipient;
                        }
                        else
                        {
                            txtToBeNotifiedAddress.Text = recipient;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        #endregion

        private void lblLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("lblLink_LinkClicked", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                // ClearEndSlash is applied to the label text before it is passed to ExecuteURL.
                cCommonFunctions.ExecuteURL(cCommonFunctions.ClearEndSlash(lblLink.Text));
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }
        /// <summary>
        /// Fills the ticket-form part of the page in four steps. Each helper catches its own
        /// exceptions, so a failure in one step does not stop the steps after it.
        /// </summary>
        private void AddTicketFormSettings()
        {
            if (!cCommonFunctions.LogAndCheck("AddTicketFormSettings", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {

                // Fills the custom field list from the controls of the ticket form and ticks the
                // fields already saved under CustomFieldsStringSet.
                SetTicketFormSettingsList();
                SetTicketFormSettingsRadiioButtons();
                SetTicketFormSettingsDefaultMinuts();
                SetTicketFormSettingsOtherOptions();
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Builds the checklist of custom fields. A field is any control name on the ticket form
        /// that is not in PREDEFINEDOPTIONS, and it is ticked when its name is in the saved set.
        /// </summary>
        private void SetTicketFormSettingsList()
        {
            if (!cCommonFunctions.LogAndCheck("SetTicketFormSettingsList", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                string strCutomFieldValues = "";
                // The list is being rebuilt from stored data, so there is nothing to apply yet.
                // btnApply is re-enabled elsewhere.
                btnApply.Enabled = false;
                cStringSet stsListBase = new cStringSet();
                // Both sets are lowercased so the lookups below ignore case.
                string tmplist = cSettingConstants.PREDEFINEDOPTIONS.ToLower();
                stsListBase.FromString(tmplist);
                cStringSet stsListCustomFields = new cStringSet();
                string strCustomFieldsStringSet = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet",
                            cCommonVariables.PropertyDataType.pdtString);
                // A null or empty stored value is left unchanged and passed to FromString as it
                // is.
                if (!String.IsNullOrEmpty(strCustomFieldsStringSet))
                {
                    strCustomFieldsStringSet = strCustomFieldsStringSet.ToLower();
                }
                stsListCustomFields.FromString(strCustomFieldsStringSet);
                // Control names are taken from the ticket form HTML only when objdicControls is
                // null or empty. A dictionary that already has entries is used as it is.
                if (cCommonVariables.objdicControls == null || cCommonVariables.objdicControls.Count == 0)
                {
                    mshtml.IHTMLDocument2 doc = new mshtml.HTMLDocument() as mshtml.IHTMLDocument2;
                    try
                    {
                        // The form file is read from the application's startup folder. If the read
                        // fails, an empty string is written instead, which gives a document with
                        // no controls and so an empty list.
                        strCutomFieldValues = System.IO.File.ReadAllText(Application.StartupPath + "\\" + "LORDEVOTicketForm.htm");

                    }
                    catch
                    {
                        strCutomFieldValues = "";
                    }

                    // write loads the markup into the MSHTML document, and GetControlsfromHTMLDoc
                    // then fills objdicControls from it.
                    doc.write(strCutomFieldValues);
                    mshtml.HTMLDocument hdoc = doc as mshtml.HTMLDocument;
                    cCommonVariables.GetControlsfromHTMLDoc(hdoc);
                    hdoc = null;
                    doc = null;

                }
                // Each control name not found in the predefined set is cleaned with
                // FilterInvalidCharacters and added to the list. The saved set is checked with the
                // cleaned name, so a stored "priority" ticks the item "Priority".
                foreach (string str in cCommonVariables.objdicControls.Keys)
                {
                    if (!stsListBase.Exist(str.ToLower()))
                    {

                        string correctstr = cCommonFunctions.FilterInvalidCharacters(str);
                        listcustomfileldsList.Items.Add(correctstr);
                        if (stsListCustomFields.Exist(correctstr.ToLower()))
                        {
                            // The item just added is always the last one, so Count - 1 points at
                            // it.
                            listcustomfileldsList.Items[listcustomfileldsList.Items.Count - 1].Checked = true;
                        }

                    }
                }

                stsListCustomFields = null;
                stsListBase = null;
                // Clearing objdicControls makes the next call read and parse the form file again.
                cCommonVariables.objdicControls = null;
            }

            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void SetTicketFormSettingsOtherOptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetTicketFormSettingsOtherOptions", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                // AutoAddNewCaller is read as an integer and turned into a bool, so any non-zero
                // value gives true. A saved CheckState of Checked (1) or Indeterminate (2)
                // therefore ticks the box.
                chkAutoAddNewCaller.Checked = Convert.ToBoolean(cCommonVariables.objCommonSettings.OtherSettings.GetValue("AutoAddNewCaller",
                                            cCommonVariables.PropertyDataType.pdtInteger));
                // These two reads share one try. If the first cast throws, the second checkbox is
                // left unchanged.
                chknotAttachmentinMailtoCallers.Checked = (bool)(cCommonVariables.objCommonSettings.OtherSettings.GetValue("NoAttachmentCallerEmail",
        cCommonVariables.PropertyDataType.pdtBoolean));
                chkManualAttachment.Checked = (bool)(cCommonVariables.objCommonSettings.OtherSettings.GetValue("NoAttachmentManualCallerEmail",
        cCommonVariables.PropertyDataType.pdtBoolean));
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Turns each stored answer into one of three radio buttons: "" selects Ask, "0" selects
        /// No, and anything else selects Yes. For example "1" or "7" selects Yes. A null string
        /// matches neither case label, so it also falls to Yes.
        /// </summary>
        private void SetTicketFormSettingsRadiioButtons()
        {
            if (!cCommonFunctions.LogAndCheck("SetTicketFormSettingsRadiioButtons", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                string strRadiioButtonValue = "";

                strRadiioButtonValue = cCommonVariables.ReadRegNoRemainder(cCommonVariables.DisplayMessageType.IncidentType);
                // The same three-way switch is used for each of the five message types below. Only
                // the DisplayMessageType and the radio buttons change.
                switch (strRadiioButtonValue)
                {
                    case "":
                        rbIncdentTypeAsk.Checked = true;
                        break;
                    case "0":
                        rbIncdentTypeNo.Checked = true;
                        break;
                    default:
                        rbIncdentTypeYes.Checked = true;
                        break;
                }
                strRadiioButtonValue = cCommonVariables.ReadRegNoRemainder(cCommonVariables.DisplayMessageType.AssignResponsibility);
                switch (strRadiioButtonValue)
                {
                    case "":
                        rbResponsibleAsk.Checked = true;
                        break;
                    case "0":
                        rbResponsibleNo.Checked = true;
                        break;
                    default:
                        rbResponsibleYes.Checked = true;
                        break;
                }
                strRadiioButtonValue = cCommonVariables.ReadRegNoRemainder(cCommonVariables.DisplayMessageType.TicketCloseConfirmation);
                switch (strRadiioButtonValue)
                {
                    case "":
                        rbStatusAsk.Checked = true;
                        break;
                    case "0":
                        rbStatusNo.Checked = true;
                        break;
                    default:
                        rbStatusYes.Checked = true;
                        break;
                }
                strRadiioButtonValue = cCommonVariables.ReadRegNoRemainder(cCommonVariables.DisplayMessageType.Category);
                switch (strRadiioButtonValue)
                {
                    case "":
                        rbCallerCategoryAsk.Checked = true;
                        break;
                    case "0":
                        rbCallerCategoryNo.Checked = true;
                        break;
                    default:
                        rbCallerCategoryYes.Checked = true;
                        break;
                }
                strRadiioButtonValue = cCommonVariables.ReadRegNoRemainder(cCommonVariables.DisplayMessageType.TicketOpenConfirmation);
                switch (strRadiioButtonValue)
                {
                    case "":
                        rbOpenTicketAsk.Checked = true;
                        break;
                    case "0":
                        rbOpenTicketNo.Checked = true;
                        break;
                    default:
                        rbOpenTicketYes.Checked = true;
                        break;
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Loads the default work minutes option and its value.
        /// </summary>
        private void SetTicketFormSettingsDefaultMinuts()
        {
            if (!cCommonFunctions.LogAndCheck("SetTicketFormSettingsDefaultMinuts", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                chkDefaultMinutes.Checked = (bool)(cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableDefaultWorkMinutes",
          cCommonVariables.PropertyDataType.pdtBoolean));
                string strtest = cCommonVariables.objCommonSettings.OtherSettings.GetValue("DefaultWorkMinutes",
                            cCommonVariables.PropertyDataType.pdtString);
                // A missing or empty stored value shows as "0", so the box never starts out blank.
                if (!string.IsNullOrEmpty(strtest))
                {
                    txtValueMinutes.Text = strtest;
                }
                else
                {
                    txtValueMinutes.Text = "0";
                }
                // Setting Checked to the value it already has does not raise CheckedChanged, so
                // the box's enabled state is set here directly.
                txtValueMinutes.Enabled = chkDefaultMinutes.Checked;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Compares the ticked fields with the saved CustomFieldsStringSet. A field that is ticked
        /// now but was not saved before goes to AddCustomFieldToDB. A field that was saved but is
        /// now unticked goes to DeleteCustomFieldFromDB. The set is then rewritten from the ticked
        /// items.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnApply_Click", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                cStringSet stsListInit = new cStringSet();
                cStringSet stsListCustomFields = new cStringSet();
                string strCustomFieldName = "";
                bool bSaveList = false;
                string strCustomFieldsStringSet = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet",
                            cCommonVariables.PropertyDataType.pdtString);
                if (!String.IsNullOrEmpty(strCustomFieldsStringSet))
                {
                    strCustomFieldsStringSet = strCustomFieldsStringSet.ToLower();
                }
                else
                {
                    strCustomFieldsStringSet = "";
                }
                // stsListInit holds the previously saved names in lowercase. The lookups below
                // lowercase the item name to match.
                stsListInit.FromString(strCustomFieldsStringSet);

                for (int i = 0; i < listcustomfileldsList.Items.Count; i++)
                {
                    // Names are cleaned with ReplaceSpecialCharacter before comparison. Items
                    // whose cleaned name is empty are skipped completely.
                    strCustomFieldName = cCommonFunctions.ReplaceSpecialCharacter(listcustomfileldsList.Items[i].Text);
                    if (strCustomFieldName != "")
                    {
                        cMain cmain = new cMain();
                        if (listcustomfileldsList.Items[i].Checked)
                        {
                            bSaveList = true;
                            // A field that is ticked and already saved is kept in the new set
                            // without being added to the database again.
                            if (!stsListInit.Exist(strCustomFieldName.ToLower()))
                            {
                                cmain.AddCustomFieldToDB(strCustomFieldName);
                            }
                            // Every ticked name goes into the new set as cleaned, not lowercased.
                            // The loaders lowercase it when they read it back.
                            stsListCustomFields.Add(strCustomFieldName);
                        }
                        // Only a field that was saved before and is now unticked is deleted. An
                        // unticked field that was never saved is ignored.
                        if (!listcustomfileldsList.Items[i].Checked && stsListInit.Exist(strCustomFieldName.ToLower()))
                        {
                            bSaveList = true;
                            cmain.DeleteCustomFieldFromDB(strCustomFieldName);
                        }
                    }
                   
                }
                // Nothing is written if no item is ticked and no deletion took place. If the last
                // ticked field is unticked, the delete sets bSaveList, so an empty set is saved.
                if (bSaveList)
                {
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("CustomFieldsStringSet", stsListCustomFields.ToString());
                    // Unlike the other save methods here, this one writes the settings out
                    // straight away.
                    cCommonVariables.objCommonSettings.SaveSettings(false);
                }
                btnApply.Enabled = false;
                // The count comes from this click's ticked items. With none ticked, the lane
                // option is unticked and disabled, and its button is hidden.
                if (stsListCustomFields.Count == 0)
                {
                    chkRENTERALane.Enabled = false;
                    cmdLaneCustomFields.Visible = false;
                    chkRENTERALane.Checked = false;
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Writes the radio choices back as "" for Ask, "1" for Yes and "0" for No, which is the
        /// reverse of the mapping in SetTicketFormSettingsRadiioButtons. The minutes and attachment
        /// options are then stored in OtherSettings.
        /// </summary>
        private void SaveTicketFormSettings()
        {
            if (!cCommonFunctions.LogAndCheck("SaveTicketFormSettings", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {


                // For each message type at most one button is checked, so the chain of if blocks
                // writes one value per type.
                if (rbIncdentTypeAsk.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.IncidentType, "");
                }
                else if (rbIncdentTypeYes.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.IncidentType, "1");
                }
                else if (rbIncdentTypeNo.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.IncidentType, "0");
                }

                if (rbResponsibleAsk.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.AssignResponsibility, "");
                }
                if (rbResponsibleYes.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.AssignResponsibility, "1");
                }
                if (rbResponsibleNo.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.AssignResponsibility, "0");
                }

                if (rbStatusAsk.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketCloseConfirmation, "");
                }
                if (rbStatusYes.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketCloseConfirmation, "1");
                }
                if (rbStatusNo.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketCloseConfirmation, "0");
                }

                if (rbCallerCategoryAsk.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.Category, "");
                }
                if (rbCallerCategoryYes.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.Category, "1");
                }
                if (rbCallerCategoryNo.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.Category, "0");
                }

                if (rbOpenTicketAsk.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketOpenConfirmation, "");
                }
                if (rbOpenTicketYes.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketOpenConfirmation, "1");
                }
                if (rbOpenTicketNo.Checked)
                {
                    cCommonVariables.WriteRegNoRemainder(cCommonVariables.DisplayMessageType.TicketOpenConfirmation, "0");
                }


                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EnableDefaultWorkMinutes", chkDefaultMinutes.CheckState);
                Int32 intminutes = 0;
                try
                {
                    // Text that cannot be converted becomes 0. "90" gives 90, while ""
                    // (FormatException) and "99999999999" (OverflowException) both give 0. Pasted
                    // text passes the KeyPress filter, so this fallback still applies.
                    intminutes = Convert.ToInt32(txtValueMinutes.Text);
                }
                catch
                {
                    intminutes = 0;
                }
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("DefaultWorkMinutes", intminutes);
                // Stored as CheckState and read back in SetTicketFormSettingsOtherOptions through
                // Convert.ToBoolean, so any non-zero state counts as on.
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("AutoAddNewCaller", chkAutoAddNewCaller.CheckState);

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("NoAttachmentCallerEmail", chknotAttachmentinMailtoCallers.CheckState);
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("NoAttachmentManualCallerEmail", chkManualAttachment.CheckState);
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void chkDefaultMinutes_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("chkDefaultMinutes_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                // Keeps the minutes box editable only while the option is on.
                // SaveTicketFormSettings still stores the box value either way.
                txtValueMinutes.Enabled = chkDefaultMinutes.Checked;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void txtValueMinutes_TextChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtValueMinutes_TextChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                if (!string.IsNullOrEmpty(txtValueMinutes.Text))
                {
                    string strvalue = System.Text.RegularExpressions.Regex.Replace(txtValueMinutes.Text.Trim(), "[^.0-9]", "0");
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Filters typed characters in the minutes box. Digits as judged by char.IsNumber and
        /// backspace (char 8) are let through. Every other key is marked handled, so it never
        /// reaches the text.
        /// </summary>
        private void txtValueMinutes_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtValueMinutes_KeyPress", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                // char.IsNumber also accepts numeric characters outside 0-9, and those later make
                // Convert.ToInt32 fail, which stores 0.
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
                {
                    e.Handled = true;
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

       


    }

}
