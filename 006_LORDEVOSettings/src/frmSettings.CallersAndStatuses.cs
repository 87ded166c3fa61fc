/*
 * Shows the callers, caller categories and statuses held in cCommonVariables.objCommonSettings in
 * editable grids, and writes the changed rows back through cCommonVariables.objDataLayer. Each
 * Add* method builds a new grid and fills the shared objDicGridColumn through its Add*Columns
 * method, then serializes the current dictionary values to JSON for CreateGrid. Each Save* method
 * reads the grid's changed rows as JSON and turns each row into an incoming object plus a change
 * type. It then calls the add/edit or delete method, which updates the in-memory dictionary keyed
 * by name only after the data layer succeeds, and it records renames in objChangedDic. A name
 * clash during a rename keeps both entries by moving the existing one under a "@--@" prefixed key.
 * Every method first asks cCommonFunctions.LogAndCheck whether to run, and hands any exception to
 * cErrorHandling without rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using LORDEVOCommonCodes;
using bs365;
using System.Diagnostics;

namespace LORDEVOSettings {
    public partial class frmSettings : Form {
        #region "Callers"

        /// <summary>
        /// Saves a responsible through the data layer, then mirrors the result in
        /// Responsibles.DicList, which is keyed by FullName. strOldFullName is the key the entry
        /// had before the edit. The object returned by the data layer is stored, not the incoming
        /// one, so any values the data layer sets on it reach the dictionary.
        /// </summary>
        private void AddEditResponsible(cResponsible _objIncomingResponsible, string strOldFullName) {
            // When LogAndCheck returns false the method returns at once, with nothing saved and
            // the dictionary unchanged.
            if (!cCommonFunctions.LogAndCheck("AddEditResponsible", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                if (cCommonVariables.objDataLayer != null) {
                    // The result goes into the form field objResponsible; when it is null, the
                    // dictionary is left untouched.
                    objResponsible = cCommonVariables.objDataLayer.AddEditResponsible(_objIncomingResponsible);
                    if (objResponsible != null) {
                        // The old key exists, so this is a rename or an edit in place: the old key
                        // is removed first and the entry is re-added under the possibly new
                        // FullName.
                        if (cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey(strOldFullName)) {
                            cCommonVariables.objCommonSettings.Responsibles.DicList.Remove(strOldFullName);
                            if (!cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey(objResponsible.FullName)) {
                                cCommonVariables.objCommonSettings.Responsibles.DicList.Add(objResponsible.FullName, objResponsible);
                            } else {
                                // Another entry already uses the new name, and Dictionary.Add
                                // would throw on the duplicate key. So that entry is moved under
                                // "@--@" plus the name, and the saved one takes the plain key.
                                // Example: renaming "Ann" to "Bob" while "Bob" exists removes
                                // "Ann", moves the old "Bob" to "@--@Bob" and stores the edited
                                // entry as "Bob".
                                cResponsible objResponsibleTemp = new cResponsible();
                                objResponsibleTemp = cCommonVariables.objCommonSettings.Responsibles.DicList[objResponsible.FullName];
                                cCommonVariables.objCommonSettings.Responsibles.DicList.Remove(objResponsible.FullName);
                                cCommonVariables.objCommonSettings.Responsibles.DicList.Add("@--@" + objResponsible.FullName, objResponsibleTemp);
                                cCommonVariables.objCommonSettings.Responsibles.DicList.Add(objResponsible.FullName, objResponsible);
                            }
                        } else {
                            // The old name is not a plain key, but it may have been moved under
                            // the "@--@" prefix by an earlier clash. In that case the prefixed key
                            // is cleared and the entry is re-added with the same clash handling as
                            // above.
                            if (cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey("@--@" + strOldFullName)) {
                                cCommonVariables.objCommonSettings.Responsibles.DicList.Remove("@--@" + strOldFullName);
                                if (!cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey(objResponsible.FullName)) {
                                    cCommonVariables.objCommonSettings.Responsibles.DicList.Add(objResponsible.FullName, objResponsible);
                                } else {
                                    cResponsible objResponsibleTemp = new cResponsible();
                                    objResponsibleTemp = cCommonVariables.objCommonSettings.Responsibles.DicList[objResponsible.FullName];
                                    cCommonVariables.objCommonSettings.Responsibles.DicList.Remove(objResponsible.FullName);
                                    cCommonVariables.objCommonSettings.Responsibles.DicList.Add("@--@" + objResponsible.FullName, objResponsibleTemp);
                                    cCommonVariables.objCommonSettings.Responsibles.DicList.Add(objResponsible.FullName, objResponsible);
                                }
                            } else {
                                // Neither the old key nor its prefixed form exists, which covers
                                // new entries. The indexer assignment adds the key or overwrites
                                // it without throwing.
                                cCommonVariables.objCommonSettings.Responsibles.DicList[objResponsible.FullName] = objResponsible;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // StackTrace(1, true) skips this method's own frame and includes file and line
                // information. The exception is not rethrown, so the caller carries on with the
                // next row.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Deletes a responsible by ID through the data layer and removes its dictionary entry.
        /// First the stored object with the same ID is looked up, because the dictionary key is
        /// that object's FullName and the incoming name may differ. When no ID matches, the
        /// incoming object's own FullName is used as the key.
        /// </summary>
        private void DeleteResponsible(cResponsible _objIncomingResponsible) {
            if (!cCommonFunctions.LogAndCheck("DeleteResponsible", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                foreach (cResponsible objResponsible in cCommonVariables.objCommonSettings.Responsibles.DicList.Values) {
                    if (objResponsible.ID == _objIncomingResponsible.ID) {
                        _objIncomingResponsible = objResponsible;
                        break;
                    }
                }
                if (cCommonVariables.objDataLayer != null) {
                    // The dictionary entry is removed only when the data layer reports success, so
                    // a failed delete leaves the in-memory list as it was.
                    if (cCommonVariables.objDataLayer.DeleteResponsible(_objIncomingResponsible.ID)) {
                        cCommonVariables.objCommonSettings.Responsibles.DicList.Remove(_objIncomingResponsible.FullName);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Builds a fresh caller grid and fills it from Callers.DicList. AddCallerColumns must run
        /// before CreateGrid, because CreateGrid is passed objDicGridColumn, and every Add*Columns
        /// method replaces that shared field.
        /// </summary>
        private void AddCallers() {
            if (!cCommonFunctions.LogAndCheck("AddCallers", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objCallersGrid = new DataGridView();
                objCallerGridClass = new clsAddGridToForm(this, objCallersGrid, cCommonVariables.objLang.LNGCOPY, cCommonVariables.objLang.LNGCUT, cCommonVariables.objLang.LNGPASTE, cCommonVariables.objLang.LNGDELETE);
                AddCallerColumns();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Raises the serializer's length limit above its default so a long caller list can
                // be serialized without an exception.
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = "";
                // When the settings or the caller dictionary is null, no grid is placed in
                // pnlCaller, although objCallerGridClass is still set for a later SaveCaller.
                if (cCommonVariables.objCommonSettings != null) {
                    if (cCommonVariables.objCommonSettings.Callers.DicList != null) {
                        // Only the dictionary values are serialized, so each grid row carries the
                        // caller's properties by name. The "@--@" keys are not part of the JSON.
                        JSON = serializer.Serialize(cCommonVariables.objCommonSettings.Callers.DicList.Values);
                        objCallerGridClass.CreateGrid(pnlCaller, 710, 398, 20, 40, objDicGridColumn, JSON, true, true);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Replaces objDicGridColumn with the caller column set. The data property names given here
        /// (ID, FullName, Email, Telephone, Category, Responsible, Comment, AutoEmail) are the same
        /// keys GetChangedCallerData reads back from each changed row.
        /// </summary>
        private void AddCallerColumns() {
            if (!cCommonFunctions.LogAndCheck("AddCallerColumns", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                // The ID column has width 0 and carries the key that DeleteCaller uses to find the
                // stored caller.
                AddGridColumnProperties("ID", false, true, "ID", 0, false, cGridColumnsProperties.ColumnType.StringColumn, false, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGCALLER, true, false, "FullName", 100, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGEMAIL, false, true, "Email", 100, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGPHONE, false, true, "Telephone", 100, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
                // The Category and Responsible columns are combo boxes whose item lists are loaded
                // once, when the columns are built.
                AddGridColumnProperties(cCommonVariables.objLang.LNGCATEGORY, false, true, "Category", 100, false, cGridColumnsProperties.ColumnType.ComboboxColumn, true, false, false, false, 0, false, LoadCallerCategoriesComboBox());
                AddGridColumnProperties(cCommonVariables.objLang.LNGASSIGNTO, false, true, "Responsible", 100, false, cGridColumnsProperties.ColumnType.ComboboxColumn, true, false, false, false, 0, false, LoadResponsiblesComboBox());
                AddGridColumnProperties(cCommonVariables.objLang.LNGCOMMENT, false, true, "Comment", 100, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGSENDAUTOMAIL, false, true, "AutoEmail", 100, false, cGridColumnsProperties.ColumnType.BooleanColumn, true, false, false, false, 0, false, null);
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Applies the caller grid's changes. objDicChangedCallers is reset at the start, so it
        /// only holds the edits from this save. Each changed row is parsed, then dispatched by
        /// change type to AddEditCaller or DeleteCaller.
        /// </summary>
        private void SaveCaller() {
            if (!cCommonFunctions.LogAndCheck("SaveCaller", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objChangedDic.objDicChangedCallers = new Dictionary<string, cCaller>();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = objCallerGridClass.GetChangedDataJSON();
                // JavaScriptSerializer turns each JSON object into a Dictionary<string, object>.
                // The foreach casts every element to that type, so an element that is not an
                // object throws and ends the whole loop in the catch below.
                object[] DataRecords = serializer.Deserialize<object[]>(JSON);
                foreach (Dictionary<string, object> Row in DataRecords) {
                    string strOldCallerFullName;
                    // GetChangedCallerData replaces the objIncomingCaller field and returns "" on
                    // failure. A failed row therefore matches none of the branches below and is
                    // skipped.
                    string ChangeType = GetChangedCallerData(Row, out strOldCallerFullName);
                    // Pumps the window message queue between rows so the form keeps responding
                    // during a long save.
                    Application.DoEvents();
                    // A new or edited row whose name is blank is not saved at all.
                    if ((ChangeType == "Edit" || ChangeType == "New") && !string.IsNullOrEmpty(objIncomingCaller.FullName.Trim())) {
                        AddEditCaller(objIncomingCaller, strOldCallerFullName);
                    } else if (ChangeType == "Delete") {
                        // For a delete, the name is set from the row's original value, so
                        // DeleteCaller removes the right key even when the row was edited before
                        // being deleted and no stored caller matches its ID.
                        objIncomingCaller.FullName = strOldCallerFullName;
                        DeleteCaller(objIncomingCaller);
                    }
                    // Every edit with a non-blank name is recorded under its old name, even when
                    // the name itself did not change. This differs from categories and statuses,
                    // which only record a real rename.
                    if (ChangeType == "Edit" && !string.IsNullOrEmpty(objIncomingCaller.FullName.Trim())) {
                        objChangedDic.objDicChangedCallers[strOldCallerFullName] = objIncomingCaller;
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Copies one changed grid row into a new objIncomingCaller, returns the row's ChangeType
        /// and passes OriginalValue out as the old name. The out value is set to "" first so it is
        /// assigned on every return path. A missing key or a null value in Row throws, and the
        /// method then returns "" after logging.
        /// </summary>
        private string GetChangedCallerData(Dictionary<string, object> Row, out string strOldCallerFullName) {
            strOldCallerFullName = "";
            if (!cCommonFunctions.LogAndCheck("GetChangedCallerData", "LORDEVOSettings.frmSettings", "", ""))
                return "";
            try {
                string strChangeType = "";
                // A new object is created for each row, so values from the previous row never
                // carry over into this one.
                objIncomingCaller = new cCaller();
                if (!string.IsNullOrEmpty(Row["ID"].ToString())) {
                    try {
                        // A non-numeric ID falls back to 0. An empty ID is not converted and keeps
                        // whatever value a new cCaller starts with.
                        objIncomingCaller.ID = Convert.ToInt32(Row["ID"]);
                    } catch {
                        objIncomingCaller.ID = 0;
                    }
                }
                // Text fields are trimmed, so a name of only spaces becomes "" and SaveCaller's
                // blank-name check rejects it.
                objIncomingCaller.FullName = Row["FullName"].ToString().Trim();
                objIncomingCaller.Telephone = Row["Telephone"].ToString().Trim();
                objIncomingCaller.Email = Row["Email"].ToString().Trim();
                objIncomingCaller.Comment = Row["Comment"].ToString().Trim();
                objIncomingCaller.Category = Row["Category"].ToString().Trim();
                objIncomingCaller.Responsible = Row["Responsible"].ToString().Trim();
                // An empty AutoEmail cell counts as false. Convert.ToBoolean accepts "true" or
                // "false" in any case, and any other text throws, so the row returns "".
                if (!string.IsNullOrEmpty(Row["AutoEmail"].ToString())) {
                    bool b = Convert.ToBoolean(Row["AutoEmail"]);
                    objIncomingCaller.AutoEmail = b;
                } else {
                    objIncomingCaller.AutoEmail = false;
                }
                strChangeType = Row["ChangeType"].ToString();
                // OriginalValue is used by the callers as the dictionary key before the change,
                // i.e. the old FullName.
                strOldCallerFullName = Row["OriginalValue"].ToString();
                return strChangeType;
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Same flow as AddEditResponsible, applied to Callers.DicList with the caller returned by
        /// the data layer: the old key is moved to the new FullName, a clash is resolved by moving
        /// the existing entry under "@--@", and a name found in neither form is added or
        /// overwritten.
        /// </summary>
        private void AddEditCaller(cCaller _objIncomingCaller, string strOldFullName) {
            if (!cCommonFunctions.LogAndCheck("AddEditCaller", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                if (cCommonVariables.objDataLayer != null) {
                    objCaller = cCommonVariables.objDataLayer.AddEditCaller(_objIncomingCaller);
                    if (objCaller != null) {
                        if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(strOldFullName)) {
                            cCommonVariables.objCommonSettings.Callers.DicList.Remove(strOldFullName);
                            if (!cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(objCaller.FullName)) {
                                cCommonVariables.objCommonSettings.Callers.DicList.Add(objCaller.FullName, objCaller);
                            } else {
                                cCaller objCallerTemp = new cCaller();
                                objCallerTemp = cCommonVariables.objCommonSettings.Callers.DicList[objCaller.FullName];
                                cCommonVariables.objCommonSettings.Callers.DicList.Remove(objCaller.FullName);
                                cCommonVariables.objCommonSettings.Callers.DicList.Add("@--@" + objCaller.FullName, objCallerTemp);
                                cCommonVariables.objCommonSettings.Callers.DicList.Add(objCaller.FullName, objCaller);
                            }
                        } else {
                            // Covers a caller whose old name was moved under the "@--@" prefix by
                            // an earlier clash.
                            if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey("@--@" + strOldFullName)) {
                                cCommonVariables.objCommonSettings.Callers.DicList.Remove("@--@" + strOldFullName);
                                if (!cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(objCaller.FullName)) {
                                    cCommonVariables.objCommonSettings.Callers.DicList.Add(objCaller.FullName, objCaller);
                                } else {
                                    cCaller objCallerTemp = new cCaller();
                                    objCallerTemp = cCommonVariables.objCommonSettings.Callers.DicList[objCaller.FullName];
                                    cCommonVariables.objCommonSettings.Callers.DicList.Remove(objCaller.FullName);
                                    cCommonVariables.objCommonSettings.Callers.DicList.Add("@--@" + objCaller.FullName, objCallerTemp);
                                    cCommonVariables.objCommonSettings.Callers.DicList.Add(objCaller.FullName, objCaller);
                                }
                            } else {
                                // New callers land here. The indexer adds the key, or replaces an
                                // entry that already has that name.
                                cCommonVariables.objCommonSettings.Callers.DicList[objCaller.FullName] = objCaller;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Looks up the stored caller by ID so the dictionary key is the stored FullName, not the
        /// edited one. It falls back to the name that SaveCaller set from OriginalValue when no ID
        /// matches, and removes the entry only after the data layer confirms the delete.
        /// </summary>
        private void DeleteCaller(cCaller _objIncomingCaller) {
            if (!cCommonFunctions.LogAndCheck("DeleteCaller", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                foreach (cCaller objCaller in cCommonVariables.objCommonSettings.Callers.DicList.Values) {
                    if (objCaller.ID == _objIncomingCaller.ID) {
                        _objIncomingCaller = objCaller;
                        break;
                    }
                }
                if (cCommonVariables.objDataLayer != null) {
                    if (cCommonVariables.objDataLayer.DeleteCaller(_objIncomingCaller.ID)) {
                        cCommonVariables.objCommonSettings.Callers.DicList.Remove(_objIncomingCaller.FullName);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion "Callers"

        #region "CallerCategory"

        /// <summary>
        /// Builds the caller category grid in pnlCallerCategory the same way AddCallers does, from
        /// objCallerCategory.DicList. AddCallerCategoryColumns has to run right before CreateGrid
        /// because it replaces the shared objDicGridColumn.
        /// </summary>
        private void AddCallerCategory() {
            if (!cCommonFunctions.LogAndCheck("AddCallerCategory", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objCallerCategoryGrid = new DataGridView();
                objCallerCategoryGridClass = new clsAddGridToForm(this, objCallerCategoryGrid, cCommonVariables.objLang.LNGCOPY, cCommonVariables.objLang.LNGCUT, cCommonVariables.objLang.LNGPASTE, cCommonVariables.objLang.LNGDELETE);
                AddCallerCategoryColumns();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = "";
                if (cCommonVariables.objCommonSettings != null) {
                    // When the settings or the category dictionary is null, no grid is created in
                    // pnlCallerCategory.
                    if (cCommonVariables.objCommonSettings.objCallerCategory.DicList != null) {
                        JSON = serializer.Serialize(cCommonVariables.objCommonSettings.objCallerCategory.DicList.Values);
                        objCallerCategoryGridClass.CreateGrid(pnlCallerCategory, 710, 398, 20, 40, objDicGridColumn, JSON, true, true);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Caller categories have only a hidden ID and the CallerCategory text. These two keys are
        /// what GetChangedCallerCategoryData reads back.
        /// </summary>
        private void AddCallerCategoryColumns() {
            if (!cCommonFunctions.LogAndCheck("AddCallerCategoryColumns", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                AddGridColumnProperties("ID", false, true, "ID", 0, false, cGridColumnsProperties.ColumnType.StringColumn, false, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGCALLERCATEGORY, true, false, "CallerCategory", 400, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Applies the caller category grid's changes just as SaveCaller does, with one difference:
        /// a rename is recorded only when the text really changes.
        /// </summary>
        private void SaveCallerCategory() {
            if (!cCommonFunctions.LogAndCheck("SaveCallerCategory", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objChangedDic.objDicCallerCategories = new Dictionary<string, cCallerCategory>();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = objCallerCategoryGridClass.GetChangedDataJSON();
                object[] DataRecords = serializer.Deserialize<object[]>(JSON);
                foreach (Dictionary<string, object> Row in DataRecords) {
                    string strOldCallerCategory;
                    string ChangeType = GetChangedCallerCategoryData(Row, out strOldCallerCategory);
                    // Keeps the form responsive while rows are processed one by one.
                    Application.DoEvents();
                    // Blank category names are never saved. Delete rows are handled whatever the
                    // current text is.
                    if ((ChangeType == "Edit" || ChangeType == "New") && !string.IsNullOrEmpty(objIncomingCallerCategory.CallerCategory.Trim())) {
                        AddEditCallerCategory(objIncomingCallerCategory, strOldCallerCategory);
                    } else if (ChangeType == "Delete") {
                        // The deleted row's text is replaced with its original value so the right
                        // dictionary key can be removed.
                        objIncomingCallerCategory.CallerCategory = strOldCallerCategory;
                        DeleteCallerCategory(objIncomingCallerCategory);
                    }
                    // Renames are recorded only when the old and new names differ after trimming
                    // and ignoring case. Example: "vip" to "VIP " is not recorded, while "VIP" to
                    // "Gold" is stored under the key "VIP".
                    if (ChangeType == "Edit" && !string.IsNullOrEmpty(objIncomingCallerCategory.CallerCategory.Trim())
                        && strOldCallerCategory.Trim().ToLower() != objIncomingCallerCategory.CallerCategory.Trim().ToLower()) {
                        objChangedDic.objDicCallerCategories[strOldCallerCategory] = objIncomingCallerCategory;
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Fills a new objIncomingCallerCategory from one changed row, returns its ChangeType and
        /// passes OriginalValue out as the old category name. Any missing key or conversion error
        /// inside the try returns "", so SaveCallerCategory skips the row.
        /// </summary>
        private string GetChangedCallerCategoryData(Dictionary<string, object> Row, out string strOldCallerCategory) {
            strOldCallerCategory = "";
            if (!cCommonFunctions.LogAndCheck("GetChangedCallerCategoryData", "LORDEVOSettings.frmSettings", "", ""))
                return "";
            try {
                string strChangeType = "";
                objIncomingCallerCategory = new cCallerCategory();
                if (!string.IsNullOrEmpty(Row["ID"].ToString())) {
                    try {
                        // A non-numeric ID becomes 0. An empty ID keeps the default of a new
                        // cCallerCategory.
                        objIncomingCallerCategory.ID = Convert.ToInt32(Row["ID"]);
                    } catch {
                        objIncomingCallerCategory.ID = 0;
                    }
                }
                objIncomingCallerCategory.CallerCategory = Row["CallerCategory"].ToString().Trim();
                strChangeType = Row["ChangeType"].ToString();
                strOldCallerCategory = Row["OriginalValue"].ToString();
                return strChangeType;
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Mirrors the saved category in objCallerCategory.DicList, keyed by the CallerCategory
        /// text. strOldFullName is the category's previous text, and clashes are moved under the
        /// "@--@" prefix as in AddEditCaller.
        /// </summary>
        private void AddEditCallerCategory(cCallerCategory _objIncomingCallerCategory, string strOldFullName) {
            if (!cCommonFunctions.LogAndCheck("AddEditCallerCategory", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                if (cCommonVariables.objDataLayer != null) {
                    objCallerCategory = cCommonVariables.objDataLayer.AddEditCallerCategory(_objIncomingCallerCategory);
                    if (objCallerCategory != null) {
                        // The old text is a plain key, so it is removed and the saved category is
                        // added under its current text.
                        if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.ContainsKey(strOldFullName)) {
                            cCommonVariables.objCommonSettings.objCallerCategory.DicList.Remove(strOldFullName);
                            if (!cCommonVariables.objCommonSettings.objCallerCategory.DicList.ContainsKey(objCallerCategory.CallerCategory)) {
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(objCallerCategory.CallerCategory, objCallerCategory);
                            } else {
                                cCallerCategory objCallerCategoryTemp = new cCallerCategory();
                                objCallerCategoryTemp = cCommonVariables.objCommonSettings.objCallerCategory.DicList[objCallerCategory.CallerCategory];
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList.Remove(objCallerCategory.CallerCategory);
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add("@--@" + objCallerCategory.CallerCategory, objCallerCategoryTemp);
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(objCallerCategory.CallerCategory, objCallerCategory);
                            }
                        } else {
                            // The old text may have been moved under the "@--@" prefix by an
                            // earlier clash, so that key is cleared instead.
                            if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.ContainsKey("@--@" + strOldFullName)) {
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList.Remove("@--@" + strOldFullName);
                                if (!cCommonVariables.objCommonSettings.objCallerCategory.DicList.ContainsKey(objCallerCategory.CallerCategory)) {
                                    cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(objCallerCategory.CallerCategory, objCallerCategory);
                                } else {
                                    cCallerCategory objCallerCategoryTemp = new cCallerCategory();
                                    objCallerCategoryTemp = cCommonVariables.objCommonSettings.objCallerCategory.DicList[objCallerCategory.CallerCategory];
                                    cCommonVariables.objCommonSettings.objCallerCategory.DicList.Remove(objCallerCategory.CallerCategory);
                                    cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add("@--@" + objCallerCategory.CallerCategory, objCallerCategoryTemp);
                                    cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(objCallerCategory.CallerCategory, objCallerCategory);
                                }
                            } else {
                                // A category with no existing key in either form is added here, or
                                // overwrites an entry of the same text.
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList[objCallerCategory.CallerCategory] = objCallerCategory;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Finds the stored category with the same ID so its current text is the key removed. When
        /// no ID matches, it falls back to the original text set by SaveCallerCategory. The
        /// dictionary is changed only when the data layer reports success.
        /// </summary>
        private void DeleteCallerCategory(cCallerCategory _objIncomingCallerCategory) {
            if (!cCommonFunctions.LogAndCheck("DeleteCallerCategory", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                foreach (cCallerCategory objCallerCategory1 in cCommonVariables.objCommonSettings.objCallerCategory.DicList.Values) {
                    if (objCallerCategory1.ID == _objIncomingCallerCategory.ID) {
                        _objIncomingCallerCategory = objCallerCategory1;
                        break;
                    }
                }
                if (cCommonVariables.objDataLayer != null) {
                    if (cCommonVariables.objDataLayer.DeleteCallerCategory(_objIncomingCallerCategory.ID)) {
                        cCommonVariables.objCommonSettings.objCallerCategory.DicList.Remove(_objIncomingCallerCategory.CallerCategory);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion "CallerCategory"

        #region "Status"

        /// <summary>
        /// Builds the status grid in pnlStatus from objStatuses.DicList. As with the other grids,
        /// AddStatusColumns must fill objDicGridColumn right before CreateGrid reads it.
        /// </summary>
        private void AddStatus() {
            if (!cCommonFunctions.LogAndCheck("AddStatus", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objStatusGrid = new DataGridView();
                objStatusGridClass = new clsAddGridToForm(this, objStatusGrid, cCommonVariables.objLang.LNGCOPY, cCommonVariables.objLang.LNGCUT, cCommonVariables.objLang.LNGPASTE, cCommonVariables.objLang.LNGDELETE);
                AddStatusColumns();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = "";
                if (cCommonVariables.objCommonSettings != null) {
                    // When the settings or the status dictionary is null, no grid is shown in
                    // pnlStatus.
                    if (cCommonVariables.objCommonSettings.objStatuses.DicList != null) {
                        JSON = serializer.Serialize(cCommonVariables.objCommonSettings.objStatuses.DicList.Values);
                        objStatusGridClass.CreateGrid(pnlStatus, 710, 398, 20, 40, objDicGridColumn, JSON, true, true);
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Status rows carry a hidden ID, the Status text, a Sequence and a KanbanColumnCount. The
        /// column set passes different flag values for the last two than for the text column.
        /// </summary>
        private void AddStatusColumns() {
            if (!cCommonFunctions.LogAndCheck("AddStatusColumns", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                AddGridColumnProperties("ID", false, true, "ID", 0, false, cGridColumnsProperties.ColumnType.StringColumn, false, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGSTATUS, true, false, "Status", 330, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGSEQUENCE, false, true, "Sequence", 100, false, cGridColumnsProperties.ColumnType.StringColumn, true, true, false, false, 0, false, null);
                AddGridColumnProperties(cCommonVariables.objLang.LNGCOLUMNSPERSTATUS, false, true, "KanbanColumnCount", 115, false, cGridColumnsProperties.ColumnType.StringColumn, true, false, false, false, 0, true, null);
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Applies status grid changes row by row like SaveCallerCategory. GetChangedStatusData
        /// returns the change type and passes the old status out. Edits and new rows with a
        /// non-blank status go to AddEditStatus, and deletes go to DeleteStatus with the old status
        /// text.
        /// </summary>
        private void SaveStatus() {
            if (!cCommonFunctions.LogAndCheck("SaveStatus", "LORDEVOSettings.frmSettings", "", ""))
                return;
            try {
                // Reset on each save so only this save's renames are recorded.
                objChangedDic.objDicChangedStatus = new Dictionary<string, cStatus>();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                string JSON = objStatusGridClass.GetChangedDataJSON();
                object[] DataRecords = serializer.Deserialize<object[]>(JSON);
                foreach (Dictionary<string, object> Row in DataRecords) {
                    string strOldStatus;
                    string ChangeType = GetChangedStatusData(Row, out strOldStatus);
                    // Lets the form process pending messages between rows.
                    Application.DoEvents();
                    if ((ChangeType == "Edit" || ChangeType == "New") && !string.IsNullOrEmpty(objIncomingStatus.Status.Trim())) {
                        AddEditStatus(objIncomingStatus, strOldStatus);
                    } else if (ChangeType == "Delete") {
                        // The old status text is put back on the object so the delete targets the
                        // key the status had before the edit.
                        objIncomingStatus.Status = strOldStatus;
                        DeleteStatus(objIncomingStatus);
                    }
                    // Only a real rename, compared after trimming and ignoring case, is recorded,
                    // keyed by the old status text. Example: "Open" to "open" is skipped, while
                    // "Open" to "Active" is stored under "Open".
                    if (ChangeType == "Edit" && !string.IsNullOrEmpty(objIncomingStatus.Status.Trim()) &&
                        strOldStatus.Trim().ToLower() != objIncomingStatus.Status.Trim().ToLower()) {
                        objChangedDic.objDicChangedStatus[strOldStatus] = objIncomingStatus;
                    }
                }
            } catch (Exception ex) {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion "Status"
    }
}
