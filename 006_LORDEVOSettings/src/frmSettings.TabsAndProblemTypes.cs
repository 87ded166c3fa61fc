/*
 * Drives the settings form's tab switching and its editable grids for problem types and
 * responsibles, along with a few form-level actions such as closing and the web link. Grids are
 * built on demand. An Add method fills the shared objDicGridColumn through
 * AddGridColumnProperties, serializes the cached settings list to JSON and hands both to
 * clsAddGridToForm.CreateGrid. On save, each grid's changed rows come back as JSON. A Get...Data
 * method turns one row into the shared objIncoming... field and returns its change type, and the
 * Save method routes that row to add/edit or delete against cCommonVariables.objDataLayer and the
 * cached DicList. Renames are collected in objChangedDic, which SaveChangedJsonSetting writes to a
 * text file.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Media;
using LORDEVOCommonCodes;
using bs365;

namespace LORDEVOSettings
{
    public partial class frmSettings : Form
    {
        #region "Link click event"
            
            //Open the web site on the link click.
            private void lblWebLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                // Nearly every method in this form begins with this guard. When LogAndCheck
                // returns false the method does nothing and returns its default: "" or null for
                // the methods that return a value.
                if (!cCommonFunctions.LogAndCheck("lblWebLink_LinkClicked", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    cCommonFunctions.ExecuteURL("www.helpdesk-vendor.example");
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown. cErrorHandling receives a stack trace that
                    // skips this frame (first argument 1) and includes file and line information
                    // (true), so the click simply ends.
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex); 
                }
            }
            /// <summary>
            /// Shows the advanced tabs (ticket from settings, signature, kanban and other settings) when the advanced checkbox is checked and hides them when it is unchecked.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void chkAdvanced_CheckedChanged(object sender, EventArgs e)
            {
                if (!cCommonFunctions.LogAndCheck("chkAdvanced_CheckedChanged", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // The checkbox state alone decides the tab set: checking adds the four
                    // advanced pages and unchecking removes them.
                    ShowHideAdvanceTabs(chkAdvanced.Checked);
                }

                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex); 
                }
            }

            private void ShowHideAdvanceTabs(bool blnShowHide)
            {
                if (!cCommonFunctions.LogAndCheck("ShowHideAdvanceTabs", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    if (blnShowHide)
                    {
                        // Add appends at the end of the tab strip, so the advanced pages appear
                        // after the pages already shown, in this fixed order.
                        tbsSettings.TabPages.Add(this.tabTicketFromSettings);
                        tbsSettings.TabPages.Add(this.tabSignature);
                        tbsSettings.TabPages.Add(this.tabKanban);
                        tbsSettings.TabPages.Add(this.tabOtherSettings);
                    }
                    else
                    {
                        // Removing only takes the pages out of the strip. The TabPage objects stay
                        // as form fields with their controls, so adding them back later shows them
                        // with whatever they held.
                        tbsSettings.TabPages.Remove(this.tabTicketFromSettings);
                        tbsSettings.TabPages.Remove(this.tabSignature);
                        tbsSettings.TabPages.Remove(this.tabKanban);
                        tbsSettings.TabPages.Remove(this.tabOtherSettings);
                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            /// <summary>
            /// Runs each time the selected tab changes. Grid tabs get their grid created if needed
            /// and focus moved into the first row; other tabs set a visited flag or reload their
            /// settings.
            /// </summary>
            private void tbsSettings_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!cCommonFunctions.LogAndCheck("tbsSettings_SelectedIndexChanged", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // The checks are separate ifs, but only one tab can be selected, so at most
                    // one branch does work per change.
                    if (tbsSettings.SelectedTab == tabIncident)
                    {
                        // The incident grid is not created here, so it must already exist from
                        // AddIncident. Cells[1] is used because column 0 is the hidden ID column
                        // added first in AddIncidentColumns. If the grid has no row 0, the indexer
                        // throws and the catch below ends the handler.
                        objIncidentGridClass.objGrid.CurrentCell = objIncidentGridClass.objGrid.Rows[0].Cells[1];
                        objIncidentGridClass.objGrid.BeginEdit(true);
                        // ColorOptionChanged runs only for the problem-type and responsible tabs,
                        // the two grids that carry a color column.
                        ColorOptionChanged();
                    }

                    if (tbsSettings.SelectedTab == tabResponsibles)
                    {
                        // The responsible, caller, caller-category and status grids are built on
                        // the first visit to their tab. Later visits reuse the existing grid class
                        // and only move focus.
                        if (objResponsibleGridClass == null)
                        {
                            AddResponsibles();
                        }
                        // Same focus step as the incident tab: first row, first column after the
                        // hidden ID, then edit mode so the user can type at once.
                        objResponsibleGridClass.objGrid.CurrentCell = objResponsibleGridClass.objGrid.Rows[0].Cells[1];
                        objResponsibleGridClass.objGrid.BeginEdit(true);
                        ColorOptionChanged();
                    }
                    if (tbsSettings.SelectedTab == tabCaller)
                    {
                        if (objCallerGridClass == null)
                        {
                            AddCallers();
                        }
                        // Unlike the problem-type and responsible tabs, this branch and the
                        // caller-category and status branches do not call ColorOptionChanged.
                        objCallerGridClass.objGrid.CurrentCell = objCallerGridClass.objGrid.Rows[0].Cells[1];
                        objCallerGridClass.objGrid.BeginEdit(true);
                    }
                    if (tbsSettings.SelectedTab == tabCallerCategory)
                    {
                        if (objCallerCategoryGridClass == null)
                        {
                            AddCallerCategory();
                        }
                        objCallerCategoryGridClass.objGrid.CurrentCell = objCallerCategoryGridClass.objGrid.Rows[0].Cells[1];
                        objCallerCategoryGridClass.objGrid.BeginEdit(true);
                    }
                    if (tbsSettings.SelectedTab == tabStatus)
                    {
                        if (objStatusGridClass == null)
                        {
                            AddStatus();
                        }
                        objStatusGridClass.objGrid.CurrentCell = objStatusGridClass.objGrid.Rows[0].Cells[1];
                        objStatusGridClass.objGrid.BeginEdit(true);
                    }
                    if (tbsSettings.SelectedTab == tabSignature)
                    {
                        // This handler only ever sets these flags to true, so after a visit they
                        // stay set for as long as nothing else resets them.
                        IsSignatureSelected = true;
                    }
                    if (tbsSettings.SelectedTab == tabTemplates)
                    {
                        IsTemplateSelected = true;
                    }
                    if (tbsSettings.SelectedTab == tabFAQ)
                    {
                        IsFAQSelected = true;
                    }
                    if (tbsSettings.SelectedTab == tabKanban)
                    {
                        // Kanban settings are loaded again on every visit to that tab, unlike the
                        // grids, which are built once.
                        LoadKanbanViewSettings();
                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

        #endregion

        #region "Form Closing Event"

            /// <summary>
            /// Refreshes the Outlook bitness flag and starts the sync process after the settings form is closed.
            /// </summary>
            private void CloseSettings()
            {
                // The guard is keyed with the name of frmSettings_FormClosed, the handler that
                // calls this method.
                if (!cCommonFunctions.LogAndCheck("frmSettings_FormClosed", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // The bitness flag is recomputed first, so any code reading
                    // cCommonFunctions.Is64Bit afterwards, including the sync call below, sees a
                    // fresh value. The sync program is then started through a new cLORDEVO13 with
                    // an empty first argument and false.
                    cCommonFunctions.Is64Bit = cCommonFunctions.Is64BitOutlookInstalled();
                    cLORDEVO13 objLORDEVO = new cLORDEVO13();
                    objLORDEVO.CallLORDEVOSyncexe("",false);
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            /// <summary>
            /// Dark or whiten the screen until settings is not loaded 
            /// </summary>
            /// <param name="IsEnable"></param>
            private void SetControlsEnable(bool IsEnable)
            {
                if (!cCommonFunctions.LogAndCheck("SetControlsEnable", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // Hiding tbsSettings and disabling the buttons together stops the user from
                    // pressing OK, Cancel or License while settings are still loading. Passing
                    // true reverses all five.
                    tbsSettings.Visible = IsEnable;
                    btnOk.Enabled = IsEnable;
                    btnCancel.Enabled = IsEnable;
                    btnLicense.Enabled = IsEnable;
                    tbsSettings.Enabled = IsEnable;
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            /// <summary>
            /// Runs the closing routine unless the application itself is exiting
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void frmSettings_FormClosed(object sender, FormClosedEventArgs e)
            {
                // When the close comes from Application.Exit, CloseReason is ApplicationExitCall
                // and the refresh and sync step is skipped. Any other reason, such as the user
                // closing the form, still runs it.
                if (e.CloseReason != CloseReason.ApplicationExitCall)
                {
                    CloseSettings();
                }
            }

        #endregion


        #region "Add Grid Columns Properties"

            /// <summary>
            /// Builds one column descriptor and stores it in objDicGridColumn under its field name;
            /// that dictionary is later passed to clsAddGridToForm.CreateGrid. CharLimit comes
            /// before IsNumericWithNoneAutomation in the parameter list, so callers pass the
            /// character limit twelfth and the none-automation flag last.
            /// </summary>
            private void AddGridColumnProperties(string strColumnCaption, bool bDeleteCriteria, bool bAllowDuplicate,string strColumnFieldName, int intColumnWidth, bool bAllowedMultiLine, cGridColumnsProperties.ColumnType objColumnType, bool bColumnVisibility, bool IsNumericValidation, bool IsEmailValidation, bool IsDoubleValidation, int CharLimit, bool IsNumericWithNoneAutomation,  string[] arrayComboBoxValues = null)
            {
                if (!cCommonFunctions.LogAndCheck("AddGridColumnProperties", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // objColumnProperties is a form field reused by every call. Each call gives it
                    // a fresh instance, so descriptors already stored in the dictionary are not
                    // altered.
                    objColumnProperties = new cGridColumnsProperties();
                    objColumnProperties.ColumnCaption = strColumnCaption;
                    objColumnProperties.DeleteCriteria = bDeleteCriteria;
                    objColumnProperties.AllowDuplicate = bAllowDuplicate;
                    objColumnProperties.ColumnFieldName = strColumnFieldName;
                    objColumnProperties.ColumnWidth = intColumnWidth;
                    objColumnProperties.AllowMultiline = bAllowedMultiLine;
                    objColumnProperties.GridColumnType = objColumnType;
                    objColumnProperties.ColumnVisibility = bColumnVisibility;                    
                    // At most one validation is set, with precedence integer, then
                    // integer-with-none-automation, then e-mail, then double. The DefaultMinutes
                    // column passes only IsNumericWithNoneAutomation true and gets
                    // IntegerWithNoneAutomation. The Rate column passes only IsDoubleValidation
                    // true and gets Double. With all four false, GridColumnValidation keeps
                    // whatever a new cGridColumnsProperties starts with.
                    if (IsNumericValidation)
                    {
                        objColumnProperties.GridColumnValidation = cGridColumnsProperties.ColumnValidation.Integer;
                    }
                    else if (IsNumericWithNoneAutomation)
                    {
                        objColumnProperties.GridColumnValidation = cGridColumnsProperties.ColumnValidation.IntegerWithNoneAutomation;
                    }
                    else if (IsEmailValidation)
                    {
                        objColumnProperties.GridColumnValidation = cGridColumnsProperties.ColumnValidation.EMail;
                    }
                    else if (IsDoubleValidation)
                    {
                        objColumnProperties.GridColumnValidation = cGridColumnsProperties.ColumnValidation.Double;
                    }
                    // Combo values are attached only to ComboBox columns, so a list passed for any
                    // other type is ignored. A ComboBox column given a null list keeps its default
                    // values.
                    if (objColumnProperties.GridColumnType == cGridColumnsProperties.ColumnType.ComboBox)
                    {
                        if (arrayComboBoxValues != null)
                        {
                            objColumnProperties.ComboBoxValues = arrayComboBoxValues;
                        }
                    }
                    objColumnProperties.CharacterLimit = CharLimit;
                    // Dictionary.Add throws on a field name that is already present; the catch
                    // then logs it and the repeated column is left out. This is why each grid's
                    // column method starts with a new dictionary.
                    objDicGridColumn.Add(objColumnProperties.ColumnFieldName, objColumnProperties);
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

        #endregion


            /// <summary>
            /// Builds the list of responsible names for a combo box column from the cached
            /// Responsibles.DicList.
            /// </summary>
            private string[] LoadResponsiblesComboBox()
            {

                if (!cCommonFunctions.LogAndCheck("LoadComboBox", "LORDEVOSettings.frmSettings"))
                    return null;

                try
                {
                    string[] arrayEnumValue = null;
                    List<String> lstValues = new List<String>();
                    // The empty first entry gives the combo box a blank choice. With two
                    // responsibles, the array is "" followed by their trimmed FullName values in
                    // DicList enumeration order, three items in all. A null DicList yields just
                    // the blank.
                    lstValues.Add("");

                    int intRow = 0;
                    if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles.DicList != null)
                    {
                        foreach (KeyValuePair<string, cResponsible> kvpItem in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles.DicList)
                        {
                            lstValues.Add(kvpItem.Value.FullName.ToString().Trim());
                            intRow++;
                        }
                    }
                    
                    arrayEnumValue = lstValues.ToArray();
                    return arrayEnumValue;
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex); 
                    // Callers get null rather than an empty array when building the list fails.
                    return null;
                }
            }


            private string[] LoadCallerCategoriesComboBox()
            {

                if (!cCommonFunctions.LogAndCheck("LoadComboBox", "LORDEVOSettings.frmSettings"))
                    return null;

                try
                {
                    string[] arrayEnumValue = null;
                    List<String> lstValues = new List<String>();
                    // Same shape as LoadResponsiblesComboBox: a blank first entry followed by each
                    // trimmed CallerCategory value.
                    lstValues.Add("");

                    int intRow = 0;
                    if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objCallerCategory.DicList != null)
                    {
                        foreach (KeyValuePair<string, cCallerCategory> kvpItem in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objCallerCategory.DicList)
                        {
                            lstValues.Add(kvpItem.Value.CallerCategory.ToString().Trim());
                            intRow++;
                        }
                    }

                    arrayEnumValue = lstValues.ToArray();
                    return arrayEnumValue;
                }
                catch (Exception ex)
                {
                    // Returns null on any failure, as LoadResponsiblesComboBox does.
                    return null;
                }
            }

        #region "Incedent Tab"

            /// <summary>
            /// Builds the problem-type grid in three steps: a new DataGridView wrapped by
            /// clsAddGridToForm with localized copy, cut, paste and delete captions, then the
            /// column set, then the cached problem types as JSON.
            /// </summary>
            private void AddIncident()
            {
                if (!cCommonFunctions.LogAndCheck("AddIncident", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    objIncidentGrid = new DataGridView();
                    objIncidentGridClass = new clsAddGridToForm(this, objIncidentGrid, cCommonVariables.objLang.LNGCOPY, cCommonVariables.objLang.LNGCUT, cCommonVariables.objLang.LNGPASTE, cCommonVariables.objLang.LNGDELETE);
                    // Columns must be defined before CreateGrid, because AddIncidentColumns
                    // replaces objDicGridColumn with this grid's set and CreateGrid receives that
                    // field.
                    AddIncidentColumns();
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // MaxJsonLength is raised to Int32.MaxValue so that a large problem-type list
                    // does not exceed the serializer's default length limit.
                    oSerializer.MaxJsonLength = Int32.MaxValue;

                    string strTabIncedent = "";
                    if (cCommonVariables.objCommonSettings != null)
                    {
                        if (cCommonVariables.objCommonSettings.objProblemTypes.DicList != null)
                        {
                            // Only the dictionary values are serialized, giving a JSON array of
                            // problem-type objects. When the settings or DicList are null,
                            // CreateGrid is not called, so the wrapper exists without a built
                            // grid.
                            strTabIncedent = oSerializer.Serialize(cCommonVariables.objCommonSettings.objProblemTypes.DicList.Values);
                            objIncidentGridClass.CreateGrid(pnlProblem, 710, 398, 20, 40, objDicGridColumn, strTabIncedent, true, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }


            private void AddIncidentColumns()
            {
                if (!cCommonFunctions.LogAndCheck("AddIncidentColumns", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                    // The ID column is hidden with width 0 and carries the database ID back on
                    // save, where GetChangedIncedentData reads Row["ID"]. ProblemDescription is
                    // the only column marked as delete criteria and the only one that forbids
                    // duplicates.
                    AddGridColumnProperties("ID", false, true,"ID", 0, false, cGridColumnsProperties.ColumnType.General, false, false, false, false, 0,false);
                    AddGridColumnProperties(cCommonVariables.objLang.LNGPROBLEMTYPE, true, false, "ProblemDescription", 195, false, cGridColumnsProperties.ColumnType.General, true, false, false, false, 0, false);
                    AddGridColumnProperties(cCommonVariables.objLang.LNGPROBLEMCATEGORY, false, true, "ProblemCategory", 195, false, cGridColumnsProperties.ColumnType.General, true, false, false, false, 0, false);
                    // Minutes accept up to 15 characters and use integer-with-none-automation
                    // validation, set by the last argument.
                    AddGridColumnProperties(cCommonVariables.objLang.LNGMINUTES, false, true,"DefaultMinutes", 80, false, cGridColumnsProperties.ColumnType.General, true, false, false, false, 15, true);
                    string strIncidentSettingValue = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Color Association", cCommonVariables.PropertyDataType.String);
                    bool isIncidentSettingValue = false;
                    // The color column is visible unless "Color Association" is "Responsible".
                    // AddResponsibleColumns uses the opposite test, so for any setting value
                    // exactly one of the two grids shows its color column.
                    if (strIncidentSettingValue != "Responsible")
                        isIncidentSettingValue = true;
                    AddGridColumnProperties(cCommonVariables.objLang.LNGTPECOLOR, false, true, "ColorCode", 100, false, cGridColumnsProperties.ColumnType.Colour, isIncidentSettingValue, false, false, false, 15, false);
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            private void SaveIncident()
            {
                if (!cCommonFunctions.LogAndCheck("SaveIncident", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // The rename map for problem types is rebuilt on each save, so objChangedDic
                    // only holds renames from the current save.
                    objChangedDic.objDicChangedProblemTypes = new Dictionary<string, cProblemType>();
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    oSerializer.MaxJsonLength = Int32.MaxValue;


                    // GetChangedDataJSON supplies the changed rows as a JSON array.
                    // JavaScriptSerializer turns each JSON object into a Dictionary<string,
                    // object>, which is what the foreach casts to.
                    string strDataKeySave = objIncidentGridClass.GetChangedDataJSON();
                    objDicEditedProblemType = new Dictionary<string, cProblemType>();
                    object[] arrChangedData = oSerializer.Deserialize<object[]>(strDataKeySave);
                    foreach (Dictionary<string, object> item in arrChangedData)
                    {
                        string strOldProblempDesc = "";
                        // GetChangedIncedentData fills the field objIncomingProblemType and
                        // returns the change type. The checks below read that field, so they must
                        // run after the call for the same row.
                        string strChangeType = GetChangedIncedentData(item, out strOldProblempDesc);
                        // DoEvents lets the form process pending messages between rows, since each
                        // row may make a data-layer call.
                        Application.DoEvents();
                        // New or edited rows whose trimmed description is empty are skipped: they
                        // are neither saved nor recorded as renames.
                        if ((strChangeType == "Edit" || strChangeType == "New") && !string.IsNullOrEmpty(objIncomingProblemType.ProblemDescription.Trim()))
                        {
                            AddEditIncedent(objIncomingProblemType, strOldProblempDesc);
                        }
                        else if (strChangeType == "Delete")
                        {
                            // A deleted row's description cell may no longer hold the stored name,
                            // so the grid's original value is put back before deleting.
                            objIncomingProblemType.ProblemDescription = strOldProblempDesc;
                            DeleteIncident(objIncomingProblemType);
                        }

                        // A rename is recorded under the old description only when the trimmed,
                        // lower-cased names differ. For example, "Printer" to " printer" is not
                        // recorded, while "Printer" to "Printers" is, with key "Printer" and the
                        // new object as value.
                        if (strChangeType == "Edit" && !string.IsNullOrEmpty(objIncomingProblemType.ProblemDescription.Trim()) && strOldProblempDesc.Trim().ToLower() != objIncomingProblemType.ProblemDescription.Trim().ToLower())
                        {
                            objChangedDic.objDicChangedProblemTypes[strOldProblempDesc] = objIncomingProblemType;
                        }

                    }

                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            /// <summary>
            /// Reads one changed-row dictionary into a new cProblemType in objIncomingProblemType,
            /// returns its ChangeType and puts the row's OriginalValue in the out parameter. A
            /// missing key throws, and the catch returns "", which SaveIncident treats as neither
            /// edit nor delete.
            /// </summary>
            private string GetChangedIncedentData(Dictionary<string, object> Row, out string strOldDescription)
            {
                strOldDescription = "";
                if (!cCommonFunctions.LogAndCheck("GetChangedIncedentData", "LORDEVOSettings.frmSettings"))
                    return "";

                try
                {
                    string strChangType = "";
                    objIncomingProblemType = new cProblemType();
                    if (!string.IsNullOrEmpty(Row["ID"].ToString()))
                    {
                        try
                        {
                            // An ID that is present but not convertible becomes 0. An empty ID
                            // leaves the new object's default.
                            objIncomingProblemType.ID = Convert.ToInt32(Row["ID"]);
                        }
                        catch
                        {
                            objIncomingProblemType.ID = 0;
                        }
                    }
                    objIncomingProblemType.ProblemCategory = Row["ProblemCategory"].ToString().Trim();
                    objIncomingProblemType.ProblemDescription = Row["ProblemDescription"].ToString().Trim();
                    // Minutes fall back to 0 both when the cell is empty and when it does not
                    // convert. For example, "30" gives 30, while "" or "abc" gives 0.
                    if (!string.IsNullOrEmpty(Row["DefaultMinutes"].ToString()))
                    {
                        try
                        {
                            objIncomingProblemType.DefaultMinutes = Convert.ToInt32(Row["DefaultMinutes"]);
                        }
                        catch
                        {
                            objIncomingProblemType.DefaultMinutes = 0;
                        }
                    }
                    else
                    {
                        objIncomingProblemType.DefaultMinutes = 0;
                    }
                    // The color is read from the row only when problem-type coloring is selected;
                    // otherwise ColorCode keeps the default of the new cProblemType.
                    if (rbRENTERAColorProject.Checked)
                    {
                        objIncomingProblemType.ColorCode = Row["ColorCode"].ToString().Trim();
                    }

                    strChangType = Row["ChangeType"].ToString();
                    strOldDescription = Row["OriginalValue"].ToString();
                    return strChangType;
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                    return "";
                }
            }

            /// <summary>
            /// Saves one new or edited problem type through objDataLayer and updates the DicList
            /// cache, which is keyed by ProblemDescription. If the new description already belongs
            /// to another cached entry, that entry is moved under the key "@--@" plus its
            /// description so that both stay in the cache.
            /// </summary>
            private void AddEditIncedent(cProblemType _objIncomingProblemType,string OldDescription)
            {
                if (!cCommonFunctions.LogAndCheck("AddEditProject", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    if (cCommonVariables.objDataLayer != null)
                    {
                        cProblemType objNeProblemType = new cProblemType();
                        // The object returned by the data layer, not the incoming one, is what
                        // gets cached. A null return or a null data layer leaves the cache
                        // unchanged.
                        objNeProblemType = cCommonVariables.objDataLayer.AddEditProblemType(_objIncomingProblemType);
                        if (objNeProblemType !=null)
                        {
                            // The old key is removed first, so a rename drops the entry under its
                            // previous description before the new one is added.
                            if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(OldDescription))
                            {
                                cCommonVariables.objCommonSettings.objProblemTypes.DicList.Remove(OldDescription);
                                if (!cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(objNeProblemType.ProblemDescription))
                                {
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(objNeProblemType.ProblemDescription, objNeProblemType);
                                }
                                else
                                {
                                    // Collision case traced: renaming "A" to "B" while "B" is
                                    // cached removes "A", moves the cached "B" to "@--@B", and
                                    // adds the saved item under "B".
                                    cProblemType objProblemType = new cProblemType();
                                    objProblemType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[objNeProblemType.ProblemDescription];
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList.Remove(objNeProblemType.ProblemDescription);
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add("@--@" + objNeProblemType.ProblemDescription, objProblemType);
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(objNeProblemType.ProblemDescription, objNeProblemType);
                                }
                                
                            }
                            else
                            {
                                // The old description may have been parked under the "@--@" prefix
                                // by an earlier collision. In that case the parked key is removed
                                // instead, and the same add-or-park logic follows.
                                if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey("@--@" + OldDescription))
                                {
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList.Remove("@--@" + OldDescription);
                                    if (!cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(objNeProblemType.ProblemDescription))
                                    {
                                        cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(objNeProblemType.ProblemDescription, objNeProblemType);
                                    }
                                    else
                                    {
                                        cProblemType objProblemType = new cProblemType();
                                        objProblemType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[objNeProblemType.ProblemDescription];
                                        cCommonVariables.objCommonSettings.objProblemTypes.DicList.Remove(objNeProblemType.ProblemDescription);
                                        cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add("@--@" + objNeProblemType.ProblemDescription, objProblemType);
                                        cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(objNeProblemType.ProblemDescription, objNeProblemType);
                                    }
                                }
                                else
                                {
                                    // A description found under neither key, such as a new row, is
                                    // set by indexer, which adds the entry or replaces one with
                                    // the same description.
                                    cCommonVariables.objCommonSettings.objProblemTypes.DicList[objNeProblemType.ProblemDescription] = objNeProblemType;
                                }
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            private void DeleteIncident(cProblemType _objIncomingProblemType)
            {
                if (!cCommonFunctions.LogAndCheck("DeleteIncident", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // The row's description was replaced by its original value, so the cached
                    // entry with the same ID is looked up to get the object actually stored. If no
                    // ID matches, the incoming object is used as it is.
                    foreach (cProblemType objItem in cCommonVariables.objCommonSettings.objProblemTypes.DicList.Values)
                    {

                        if (objItem.ID == _objIncomingProblemType.ID)
                        {
                            _objIncomingProblemType = objItem; 
                            break;
                        }
                    }
                    if (cCommonVariables.objDataLayer != null)
                    {
                        // The cache entry is removed only when the data layer reports success, so
                        // a failed delete leaves the cached list unchanged.
                        if (cCommonVariables.objDataLayer.DeleteProblemType(_objIncomingProblemType.ID))
                        {
                            cCommonVariables.objCommonSettings.objProblemTypes.DicList.Remove(_objIncomingProblemType.ProblemDescription);
                        }
                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

        #endregion

        #region "Responsible Tab"

            /// <summary>
            /// Builds the responsible grid the same way AddIncident builds the problem-type grid.
            /// tbsSettings_SelectedIndexChanged calls it on the first visit to the responsibles
            /// tab.
            /// </summary>
            private void AddResponsibles()
            {
                if (!cCommonFunctions.LogAndCheck("AddResponsible", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    objResponsibleGrid = new DataGridView();
                    objResponsibleGridClass = new clsAddGridToForm(this, objResponsibleGrid, cCommonVariables.objLang.LNGCOPY, cCommonVariables.objLang.LNGCUT, cCommonVariables.objLang.LNGPASTE, cCommonVariables.objLang.LNGDELETE);
                    AddResponsibleColumns();
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    oSerializer.MaxJsonLength = Int32.MaxValue;

                    string strTabResponsible = "";
                    if (cCommonVariables.objCommonSettings != null)
                    {
                        if (cCommonVariables.objCommonSettings.Responsibles.DicList != null)
                        {
                            strTabResponsible = oSerializer.Serialize(cCommonVariables.objCommonSettings.Responsibles.DicList.Values);
                            objResponsibleGridClass.CreateGrid(pnAssignTo, 710, 398, 20, 40, objDicGridColumn, strTabResponsible, true, true);
                        }
                    }

                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            private void AddResponsibleColumns()
            {
                if (!cCommonFunctions.LogAndCheck("AddResponsibleColumns", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                    AddGridColumnProperties("ID", false, true, "ID", 0, false, cGridColumnsProperties.ColumnType.General, false, false, false, false, 0,false);
                    // FullName is the delete criteria and the unique column, as ProblemDescription
                    // is in the problem-type grid.
                    AddGridColumnProperties(cCommonVariables.objLang.LNGNAME, true, false, "FullName", 200, false, cGridColumnsProperties.ColumnType.General, true, false, false, false, 0,false);
                    AddGridColumnProperties(cCommonVariables.objLang.LNGEMAIL, false, true, "Email", 200, false, cGridColumnsProperties.ColumnType.General, true, false, false, false, 0,false);
                    // Rate uses double validation with a 15-character limit;
                    // GetChangedResponsibleData later converts it to decimal.
                    AddGridColumnProperties(cCommonVariables.objLang.LNGRATE, false, true, "Rate", 100, false, cGridColumnsProperties.ColumnType.General, true, false, false, true, 15,false);
                    string strIncidentSettingValue = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Color Association", cCommonVariables.PropertyDataType.String);
                    bool isIncidentSettingValue = false;
                    // The color column is visible only when "Color Association" equals
                    // "Responsible", the reverse of the test in AddIncidentColumns.
                    if (strIncidentSettingValue == "Responsible")
                        isIncidentSettingValue = true;
                    AddGridColumnProperties(cCommonVariables.objLang.LNGCOLOR, false, true, "ColorCode", 100, false, cGridColumnsProperties.ColumnType.Colour, isIncidentSettingValue, false, false, false, 15,false);
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            public void SaveChangedJsonSetting()
            {
                // This logs under the class name "LORDEVOCommonCodes.cSettings" rather than this form.
                if (!cCommonFunctions.LogAndCheck("SaveChangedJsonSetting", "LORDEVOCommonCodes.cSettings"))
                    return;

                try
                {
                    // The file lives in the folder returned by getAppFolderPath. It is deleted and
                    // recreated, so it holds only the JSON of the current objChangedDic.
                    string strFilePath = cCommonFunctions.getAppFolderPath("LORDEVO") + @"\FolderHelpDeskChangedSettings.txt";
                    if (System.IO.File.Exists(strFilePath))
                    {
                        System.IO.File.Delete(strFilePath);
                    }
                    StreamWriter objSW = System.IO.File.CreateText(strFilePath);
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    oSerializer.MaxJsonLength = Int32.MaxValue;

                    // objChangedDic holds whatever SaveIncident and SaveResponsible put into it,
                    // so the file reflects only saves run before this call.
                    string objSettings = oSerializer.Serialize(objChangedDic);

                    objSW.Write(objSettings);
                    objSW.Flush();
                    objSW.Close();
                    objSW = null;
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            private void SaveResponsible()
            {
                if (!cCommonFunctions.LogAndCheck("SaveResponsible", "LORDEVOSettings.frmSettings"))
                    return;

                try
                {
                    // As in SaveIncident, the responsible rename map is rebuilt on each save and
                    // keyed by the old full name.
                    objChangedDic.objDicChangedResponsibles = new Dictionary<string, cResponsible>();
                    System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    oSerializer.MaxJsonLength = Int32.MaxValue;

                    string strDataKeySave = objResponsibleGridClass.GetChangedDataJSON();
                    object[] arrChangedData = oSerializer.Deserialize<object[]>(strDataKeySave);
                    foreach (Dictionary<string, object> item in arrChangedData)
                    {
                        string strOldFullName = "";
                        // Same shared-field pattern as the problem types:
                        // GetChangedResponsibleData fills objIncomingResponsible, which the checks
                        // below read.
                        string strChangeType = GetChangedResponsibleData(item, out strOldFullName);
                        Application.DoEvents();
                        if ((strChangeType == "Edit" || strChangeType == "New") && !string.IsNullOrEmpty(objIncomingResponsible.FullName.Trim()))
                        {
                            AddEditResponsible(objIncomingResponsible, strOldFullName);
                        }
                        else if (strChangeType == "Delete")
                        {
                            // For deletes, the original full name is restored before
                            // DeleteResponsible runs.
                            objIncomingResponsible.FullName = strOldFullName;
                            DeleteResponsible(objIncomingResponsible);
                        }

                        // Names are compared trimmed and lower-cased, so "Tech1" to "tech1" is not
                        // recorded as a rename, while "Tech1" to "Tech2" is.
                        if (strChangeType == "Edit" && !string.IsNullOrEmpty(objIncomingResponsible.FullName.Trim()) && strOldFullName.Trim().ToLower() != objIncomingResponsible.FullName.Trim().ToLower())
                        {
                            objChangedDic.objDicChangedResponsibles[strOldFullName] = objIncomingResponsible;
                        }

                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                }
            }

            /// <summary>
            /// Reads one changed responsible row into a new cResponsible in objIncomingResponsible.
            /// It uses the keys ID, FullName, Rate, Email, ChangeType, OriginalValue and, when
            /// coloring by responsible, ColorCode. A missing key makes the catch return "".
            /// </summary>
            private string GetChangedResponsibleData(Dictionary<string, object> Row, out string strOldFullName)
            {
                strOldFullName = "";
                if (!cCommonFunctions.LogAndCheck("GetChangedResponsibleData", "LORDEVOSettings.frmSettings"))
                    return "";

                try
                {
                    string strChangType = "";
                    objIncomingResponsible = new cResponsible();
                    if (!string.IsNullOrEmpty(Row["ID"].ToString()))
                    {
                        try
                        {
                            objIncomingResponsible.ID = Convert.ToInt32(Row["ID"]);
                        }
                        catch
                        {
                            objIncomingResponsible.ID = 0;
                        }
                    }
                    objIncomingResponsible.FullName = Row["FullName"].ToString().Trim();
                    // Rate falls back to 0 when the cell is empty or does not convert. For
                    // example, "12.5" gives 12.5 and "abc" gives 0; string conversion follows the
                    // current culture's number format.
                    if (!string.IsNullOrEmpty(Row["Rate"].ToString()))
                    {
                        try
                        {
                            objIncomingResponsible.Rate = Convert.ToDecimal(Row["Rate"]);
                        }
                        catch
                        {
                            objIncomingResponsible.Rate = Convert.ToDecimal(0);
                        }
                    }
                    else
                    {
                        objIncomingResponsible.Rate = Convert.ToDecimal(0);
                    }
                    objIncomingResponsible.Email = Row["Email"].ToString().Trim();
                    // The color is read only when responsible coloring is selected; otherwise
                    // ColorCode keeps the new object's default.
                    if (rbRENTERAColorResponsible.Checked)
                    {
                        objIncomingResponsible.ColorCode = Row["ColorCode"].ToString().Trim();
                    }

                    strChangType = Row["ChangeType"].ToString();
                    strOldFullName = Row["OriginalValue"].ToString();
                    return strChangType;
                }
                catch (Exception ex)
                {
                    cErrorHandling mHandle = new cErrorHandling(new StackTrace(1, true), ex);
                    return "";
                }
            }

        #endregion

    }
}
