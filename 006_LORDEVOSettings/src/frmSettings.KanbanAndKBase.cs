using System;
using System.Diagnostics;
using System.Windows.Forms;

using LORDEVOCommonCodes;
using bs365;

namespace LORDEVOSettings
{
    public partial class frmSettings : Form
    {
        #region Kanban View Settings

        /// <summary>
        /// Fills the Kanban tab from OtherSettings: the colour association ("Responsible", else
        /// the problem type), the lane switch ("RENTERA View Lane") and the lane field ("Kanban
        /// Lane Field Name"), chosen from the custom fields set on the ticket form tab. Without a
        /// custom field the lane switch is off and disabled, as btnApply_Click leaves it.
        /// </summary>
        private void LoadKanbanViewSettings()
        {
            if (!cCommonFunctions.LogAndCheck("LoadKanbanViewSettings", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                string strColorAssociation = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Color Association", cCommonVariables.PropertyDataType.String);
                if (strColorAssociation == "Responsible")
                {
                    rbRENTERAColorResponsible.Checked = true;
                }
                else
                {
                    rbRENTERAColorProject.Checked = true;
                }

                // The tab is loaded again each time it is opened, so a lane field picked in this
                // visit is kept while it is still one of the custom fields.
                string strLaneField = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Kanban Lane Field Name", cCommonVariables.PropertyDataType.String);
                if (cmdLaneCustomFields.SelectedIndex >= 0)
                {
                    strLaneField = cmdLaneCustomFields.Text;
                }

                string strCustomFieldsStringSet = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.String);
                cStringSet stsListCustomFields = new cStringSet();
                stsListCustomFields.FromString(strCustomFieldsStringSet);

                cMain objhelper = new cMain();
                string[] arrCustomFields = stsListCustomFields.Values();
                objhelper.FillValuesInComboBox(cmdLaneCustomFields, arrCustomFields, arrCustomFields.Length > 0 ? Math.Max(0, Array.IndexOf(arrCustomFields, strLaneField)) : -1);

                chkRENTERALane.Enabled = arrCustomFields.Length > 0;
                chkRENTERALane.Checked = arrCustomFields.Length > 0 && Convert.ToBoolean(cCommonVariables.objCommonSettings.OtherSettings.GetValue("RENTERA View Lane", cCommonVariables.PropertyDataType.Boolean));
                cmdLaneCustomFields.Visible = chkRENTERALane.Checked;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Writes the Kanban tab into OtherSettings; btnOk_Click stores them with ToDatabase right
        /// after.
        /// </summary>
        private void SaveKanbanViewSettings()
        {
            if (!cCommonFunctions.LogAndCheck("SaveKanbanViewSettings", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("Color Association", rbRENTERAColorResponsible.Checked ? "Responsible" : "Project");
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("RENTERA View Lane", chkRENTERALane.CheckState);
                if (cmdLaneCustomFields.SelectedIndex >= 0)
                {
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("Kanban Lane Field Name", cmdLaneCustomFields.Text);
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Shows the colour column in the grid the colour follows: the problem types' grid for
        /// rbRENTERAColorProject, the responsibles' grid for rbRENTERAColorResponsible (the same
        /// rule AddIncidentColumns and AddResponsibleColumns apply when the grids are built).
        /// </summary>
        private void ColorOptionChanged()
        {
            if (!cCommonFunctions.LogAndCheck("ColorOptionChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                if (objIncidentGridClass != null && objIncidentGridClass.objGrid.Columns.Contains("ColorCode"))
                {
                    objIncidentGridClass.objGrid.Columns["ColorCode"].Visible = rbRENTERAColorProject.Checked;
                }
                if (objResponsibleGridClass != null && objResponsibleGridClass.objGrid.Columns.Contains("ColorCode"))
                {
                    objResponsibleGridClass.objGrid.Columns["ColorCode"].Visible = rbRENTERAColorResponsible.Checked;
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// The two colour options are one pair, so this handler serves both. The choice is kept in
        /// OtherSettings at once, so reopening the tab (LoadKanbanViewSettings) shows it.
        /// </summary>
        private void rbRENTERAColorProject_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rbRENTERAColorProject_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                if (cCommonVariables.objCommonSettings != null && cCommonVariables.objCommonSettings.OtherSettings != null)
                {
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("Color Association", rbRENTERAColorProject.Checked ? "Project" : "Responsible");
                }
                ColorOptionChanged();
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// The lane field list is shown only while lanes are on; the switch is kept in
        /// OtherSettings at once, like the colour option.
        /// </summary>
        private void chkRENTERALane_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("chkRENTERALane_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                cmdLaneCustomFields.Visible = chkRENTERALane.Checked;
                if (cCommonVariables.objCommonSettings != null && cCommonVariables.objCommonSettings.OtherSettings != null)
                {
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("RENTERA View Lane", chkRENTERALane.CheckState);
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        #endregion

        #region Other handlers

        /// <summary>
        /// The update button is enabled when the FAQ body differs from the one loaded
        /// (strHTMLBodyText) and a title is given, the rule of the title and subject boxes.
        /// </summary>
        private void HTMLFaqEditor_ContentChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("HTMLFaqEditor_ContentChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                btnUpdate.Enabled = txtFAQTitle.Text != "" && HTMLFaqEditor.HTML != strHTMLBodyText;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Apply is enabled while the ticked custom fields differ from the stored set
        /// ("CustomFieldsStringSet"), compared as btnApply_Click compares them; so ticking the
        /// stored choices while the list is filled is no pending change.
        /// </summary>
        private void listcustomfileldsList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("listcustomfileldsList_ItemChecked", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                cStringSet stsListInit = new cStringSet();
                string strCustomFieldsStringSet = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.pdtString);
                if (!String.IsNullOrEmpty(strCustomFieldsStringSet))
                {
                    stsListInit.FromString(strCustomFieldsStringSet.ToLower());
                }

                bool blnChanged = false;
                foreach (ListViewItem objItem in listcustomfileldsList.Items)
                {
                    string strCustomFieldName = cCommonFunctions.ReplaceSpecialCharacter(objItem.Text);
                    if (strCustomFieldName != "" && objItem.Checked != stsListInit.Exist(strCustomFieldName.ToLower()))
                    {
                        blnChanged = true;
                        break;
                    }
                }
                btnApply.Enabled = blnChanged;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Deleting sub folders after a ticket is closed is offered only while mails are saved in
        /// sub folders (as SetEmailHistory shows it at load).
        /// </summary>
        private void chkSaveMailinSubfolder_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("chkSaveMailinSubfolder_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                chkDeleteSubFolderTicketClosed.Visible = chkSaveMailinSubfolder.Checked;
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        #endregion

        #region KBase for Outlook folder

        /// <summary>
        /// Asks the sync program to pick the KBase for Outlook folder (it checks the folder and
        /// answers with three lines: folder path, EntryID, StoreID). The path is shown, the IDs
        /// go to "KBaseEntryID" and "KBaseStoreID".
        /// </summary>
        private void PickKBaseFolder()
        {
            if (!cCommonFunctions.LogAndCheck("PickKBaseFolder", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                string strKBaseFolder = callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.GetKbaseFolder);
                if (!string.IsNullOrEmpty(strKBaseFolder))
                {
                    string[] arrLines = strKBaseFolder.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                    if (arrLines.Length >= 3)
                    {
                        txtKbaseforOl.Text = arrLines[0];
                        cCommonVariables.objCommonSettings.OtherSettings.SetValue("KBaseEntryID", arrLines[1]);
                        cCommonVariables.objCommonSettings.OtherSettings.SetValue("KBaseStoreID", arrLines[2]);
                    }
                }
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// Forgets the KBase for Outlook folder: the shown path and its stored IDs are emptied.
        /// </summary>
        private void ResetKBaseFolder()
        {
            if (!cCommonFunctions.LogAndCheck("ResetKBaseFolder", "LORDEVOSettings.frmSettings", "", "")) return;
            try
            {
                txtKbaseforOl.Text = "";
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("KBaseEntryID", "");
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("KBaseStoreID", "");
            }
            catch (Exception exc)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        #endregion
    }
}
