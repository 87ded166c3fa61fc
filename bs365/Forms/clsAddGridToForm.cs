/*
 * Builds a DataGridView from a dictionary of column descriptions and a JSON array of rows, checks
 * the person's edits and serialises only the differences back to JSON. CreateGrid resets the
 * state, takes the first column marked DeleteCriteria as the key field, sets up the grid, and then
 * calls AddColumns, AddRows and AddContextMenu before it hooks the cell events. Each row loaded
 * from JSON carries a cStoredRow in its Tag with the values it was loaded with; a row without one
 * was added by the person. Stored rows that get deleted are snapshotted into lstDeletedRows at the
 * moment of deletion. GetChangedDataJSON lists those snapshots first, then compares every
 * remaining row with its snapshot. Typed edits are checked in CellEndEdit, using values captured
 * in CellBeginEdit and CellValidating, and pasted values go through the same checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// Builds a grid on a form from column descriptions and rows given as JSON, lets the person
    /// edit it (with copy, cut, paste and delete on a context menu) and hands back the rows that
    /// were added, changed or deleted.
    /// </summary>
    public class clsAddGridToForm
    {
        #region Declarations

        /// <summary>Separator of nested field names: "Caller@bz365@FullName".</summary>
        public const string strFieldSeparator = "@bz365@";

        /// <summary>Change types handed back by GetChangedDataJSON.</summary>
        public const string strChangeNew = "New";
        public const string strChangeEdit = "Edit";
        public const string strChangeDelete = "Delete";

        /// <summary>The grid.</summary>
        public DataGridView objGrid;

        private Form objParentForm;
        /// <summary>
        /// Menu captions passed to the constructor; AddContextMenu turns them into the Copy, Cut,
        /// Paste and Delete items, in that order.
        /// </summary>
        private string strCopyText = "";
        private string strCutText = "";
        private string strPasteText = "";
        private string strDeleteText = "";
        /// <summary>
        /// Column descriptions in the order they are added to the grid. CellEndEdit, paste and
        /// IsColourColumn look a description up by the grid column's Name, which is its
        /// ColumnFieldName, so they find it only when the key equals that field name.
        /// </summary>
        private Dictionary<string, cGridColumnsProperties> objDicColumns = new Dictionary<string, cGridColumnsProperties>();
        /// <summary>
        /// Snapshots of deleted stored rows, already in their output form with ChangeType "Delete";
        /// CreateGrid empties the list.
        /// </summary>
        private List<Dictionary<string, object>> lstDeletedRows = new List<Dictionary<string, object>>();
        /// <summary>
        /// Field name of the first DeleteCriteria column. It is "" when no column has the flag, and
        /// then emptying a row never turns it into a deletion.
        /// </summary>
        private string strKeyField = "";
        /// <summary>
        /// Copy of blnAllowEdit; it gates Cut, Paste, Delete, the colour dialog and clearing of
        /// cells.
        /// </summary>
        private bool blnEditable = false;
        /// <summary>
        /// Cell value when editing began; CellEndEdit puts it back when the committed value fails a
        /// check.
        /// </summary>
        private object objValueBeforeEdit = null;

        /// <summary>The value the edit commits, as CellValidating hands it over: under Mono a new row's cell does not hold it yet in CellEndEdit.</summary>
        private object objValueCommitted = null;

        /// <summary>The values a stored row had when the grid was built.</summary>
        private class cStoredRow
        {
            /// <summary>
            /// Values keyed by ColumnFieldName, as ToCellValue converted them: text, bool or
            /// DateTime.
            /// </summary>
            public Dictionary<string, object> OriginalValues = new Dictionary<string, object>();
        }

        #endregion

        #region Constructor

        public clsAddGridToForm(Form objForm, DataGridView objDataGrid, string strCopy, string strCut, string strPaste, string strDelete)
        {
            if (!cCommonFunctions.LogAndCheck("clsAddGridToForm", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                objParentForm = objForm;
                // A null grid is replaced by a new one, which CreateGrid then adds to the
                // container.
                objGrid = objDataGrid ?? new DataGridView();
                strCopyText = strCopy;
                strCutText = strCut;
                strPasteText = strPaste;
                strDeleteText = strDelete;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Builds the grid in objContainer at the place given, with one column per description (in
        /// their order) and one row per element of the JSON array. blnAllowEdit makes the cells
        /// editable; blnAllowAddDelete lets the person add and delete rows.
        /// </summary>
        public void CreateGrid(Control objContainer, int intWidth, int intHeight, int intLeft, int intTop, Dictionary<string, cGridColumnsProperties> objColumns, string strJSONData, bool blnAllowEdit, bool blnAllowAddDelete)
        {
            if (!cCommonFunctions.LogAndCheck("CreateGrid", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // A null description set gives a grid with no columns; AddRows then fills no
                // cells.
                objDicColumns = objColumns ?? new Dictionary<string, cGridColumnsProperties>();
                // A new list drops deletions from an earlier build, so they are not reported
                // again.
                lstDeletedRows = new List<Dictionary<string, object>>();
                blnEditable = blnAllowEdit;
                strKeyField = "";
                // Descriptions are scanned in dictionary order and the first DeleteCriteria column
                // wins; any later flagged column is ignored.
                foreach (cGridColumnsProperties objColumn in objDicColumns.Values)
                {
                    if (objColumn.DeleteCriteria)
                    {
                        strKeyField = objColumn.ColumnFieldName;
                        break;
                    }
                }

                // Layout is suspended while columns and rows are rebuilt, and resumed once the
                // events are hooked.
                objGrid.SuspendLayout();
                objGrid.Columns.Clear();
                objGrid.Location = new Point(intLeft, intTop);
                objGrid.Size = new Size(intWidth, intHeight);
                objGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
                objGrid.BackgroundColor = Color.White;
                objGrid.ReadOnly = !blnAllowEdit;
                // Adding and deleting rows needs both flags; a grid that allows add and delete but
                // not edits gets neither.
                objGrid.AllowUserToAddRows = blnAllowEdit && blnAllowAddDelete;
                objGrid.AllowUserToDeleteRows = blnAllowEdit && blnAllowAddDelete;
                objGrid.AllowUserToResizeRows = false;
                objGrid.RowHeadersVisible = blnAllowEdit;
                // An editable grid selects by row header, so single cells can be selected for cut,
                // paste and clear; a read-only grid always selects whole rows.
                objGrid.SelectionMode = blnAllowEdit ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;
                objGrid.MultiSelect = true;
                objGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                // The columns must exist before AddRows addresses cells by column name, and
                // blnEditable must be set before AddContextMenu enables the items.
                AddColumns();
                AddRows(strJSONData);
                AddContextMenu();

                objGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(objGrid_CellBeginEdit);
                objGrid.CellValidating += new DataGridViewCellValidatingEventHandler(objGrid_CellValidating);
                objGrid.CellEndEdit += new DataGridViewCellEventHandler(objGrid_CellEndEdit);
                objGrid.CellDoubleClick += new DataGridViewCellEventHandler(objGrid_CellDoubleClick);
                objGrid.CurrentCellDirtyStateChanged += new EventHandler(objGrid_CurrentCellDirtyStateChanged);
                objGrid.UserDeletingRow += new DataGridViewRowCancelEventHandler(objGrid_UserDeletingRow);
                objGrid.DataError += new DataGridViewDataErrorEventHandler(objGrid_DataError);

                objGrid.ResumeLayout();
                // The grid is added to the container only once; with a null container, placing it
                // is left to the caller.
                if (objContainer != null && !objContainer.Controls.Contains(objGrid))
                {
                    objContainer.Controls.Add(objGrid);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Hands back, as a JSON array, one object per row that was added, changed or deleted: the
        /// value of every column (by field name), "ChangeType" ("New", "Edit" or "Delete") and
        /// "OriginalValue" (the value the naming column had when the grid was built; "" for a new
        /// row). A stored row whose naming column was emptied counts as deleted; a new row left
        /// empty is not handed back.
        /// </summary>
        public string GetChangedDataJSON()
        {
            // When the check fails, an empty JSON array is returned, the same as when nothing
            // changed.
            if (!cCommonFunctions.LogAndCheck("GetChangedDataJSON", "bs365.clsAddGridToForm", "", "")) return "[]";

            try
            {
                List<Dictionary<string, object>> lstChanged = new List<Dictionary<string, object>>();
                // A cell still in edit mode is committed first, so its value counts and
                // CellEndEdit's check runs on it.
                if (objGrid != null && objGrid.IsCurrentCellInEditMode)
                {
                    objGrid.EndEdit();
                }

                // Deleted rows come first in the output, in the order they were deleted.
                foreach (Dictionary<string, object> objDeleted in lstDeletedRows)
                {
                    lstChanged.Add(objDeleted);
                }

                if (objGrid != null)
                {
                    foreach (DataGridViewRow objRow in objGrid.Rows)
                    {
                        // The blank placeholder row at the bottom of an editable grid is never
                        // reported.
                        if (objRow.IsNewRow) continue;
                        Dictionary<string, object> objValues = GetRowValues(objRow);
                        cStoredRow objStored = objRow.Tag as cStoredRow;
                        // A row without a cStoredRow was added by the person; it is reported as
                        // New unless every visible cell is blank or unticked.
                        if (objStored == null)
                        {
                            if (IsRowEmpty(objValues)) continue;
                            objValues["ChangeType"] = strChangeNew;
                            objValues["OriginalValue"] = "";
                            lstChanged.Add(objValues);
                        }
                        else
                        {
                            string strOriginalKey = GetKeyValue(objStored.OriginalValues);
                            // A stored row whose key was not empty at load time and is now blank
                            // or only spaces counts as a deletion. For example, key "Sales"
                            // changed to "  " gives ChangeType "Delete" and OriginalValue "Sales".
                            if (!string.IsNullOrEmpty(strKeyField) && !string.IsNullOrEmpty(strOriginalKey) && GetKeyValue(objValues).Trim().Length == 0)
                            {
                                objValues["ChangeType"] = strChangeDelete;
                                objValues["OriginalValue"] = strOriginalKey;
                                lstChanged.Add(objValues);
                            }
                            else if (IsRowChanged(objStored.OriginalValues, objValues))
                            {
                                objValues["ChangeType"] = strChangeEdit;
                                objValues["OriginalValue"] = strOriginalKey;
                                lstChanged.Add(objValues);
                            }
                        }
                    }
                }

                JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                // Raising MaxJsonLength lets a large change set serialise without reaching the
                // serializer's default length limit.
                objSerializer.MaxJsonLength = int.MaxValue;
                return objSerializer.Serialize(lstChanged);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
                return "[]";
            }
        }

        #endregion

        #region Building

        private void AddColumns()
        {
            if (!cCommonFunctions.LogAndCheck("AddColumns", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // Set when any column wraps text; it decides whether rows size their height to
                // their content.
                bool blnAnyMultiline = false;
                foreach (cGridColumnsProperties objProps in objDicColumns.Values)
                {
                    DataGridViewColumn objColumn;
                    switch (objProps.GridColumnType)
                    {
                        case cGridColumnsProperties.ColumnType.ComboBox:
                            DataGridViewComboBoxColumn objCombo = new DataGridViewComboBoxColumn();
                            objCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                            objCombo.FlatStyle = FlatStyle.Flat;
                            if (objProps.ComboBoxValues != null)
                            {
                                foreach (string strItem in objProps.ComboBoxValues)
                                {
                                    // Null entries and repeated entries are skipped, so every
                                    // offered value appears once.
                                    if (strItem != null && !objCombo.Items.Contains(strItem)) objCombo.Items.Add(strItem);
                                }
                            }
                            // "" is put first so that an empty cell is a valid choice; without it,
                            // an empty value would raise DataError.
                            if (!objCombo.Items.Contains("")) objCombo.Items.Insert(0, "");
                            objColumn = objCombo;
                            break;
                        case cGridColumnsProperties.ColumnType.BooleanColumn:
                            DataGridViewCheckBoxColumn objCheck = new DataGridViewCheckBoxColumn();
                            objCheck.FalseValue = false;
                            objCheck.TrueValue = true;
                            objColumn = objCheck;
                            break;
                        // The cell is read-only for typing; the colour dialog writes the value in
                        // code, which the ReadOnly setting does not block.
                        case cGridColumnsProperties.ColumnType.Colour:
                            DataGridViewTextBoxColumn objColour = new DataGridViewTextBoxColumn();
                            // The colour is picked in the colour dialog (double click), not typed.
                            objColour.ReadOnly = true;
                            objColumn = objColour;
                            break;
                        case cGridColumnsProperties.ColumnType.GctDateTime:
                            DataGridViewTextBoxColumn objDate = new DataGridViewTextBoxColumn();
                            // "g" shows the general short date and time of the current culture;
                            // the date cannot be typed.
                            objDate.DefaultCellStyle.Format = "g";
                            objDate.ReadOnly = true;
                            objColumn = objDate;
                            break;
                        default:
                            DataGridViewTextBoxColumn objText = new DataGridViewTextBoxColumn();
                            // Limits typed text only; a limit of 0 or less leaves the grid's
                            // default length.
                            if (objProps.CharacterLimit > 0) objText.MaxInputLength = objProps.CharacterLimit;
                            objColumn = objText;
                            break;
                    }
                    objColumn.Name = objProps.ColumnFieldName;
                    objColumn.HeaderText = objProps.ColumnCaption;
                    // A ColumnWidth below the column's MinimumWidth, such as 0, is raised to that
                    // minimum.
                    objColumn.Width = Math.Max(objProps.ColumnWidth, objColumn.MinimumWidth);
                    objColumn.Visible = objProps.ColumnVisibility;
                    if (objProps.AllowMultiline)
                    {
                        objColumn.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                        blnAnyMultiline = true;
                    }
                    objGrid.Columns.Add(objColumn);
                }
                // AllCells makes wrapped rows grow to fit their text; None keeps the default fixed
                // row height.
                objGrid.AutoSizeRowsMode = blnAnyMultiline ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void AddRows(string strJSONData)
        {
            if (!cCommonFunctions.LogAndCheck("AddRows", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // Null or empty JSON leaves the grid without rows.
                if (string.IsNullOrEmpty(strJSONData)) return;
                JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                objSerializer.MaxJsonLength = int.MaxValue;
                // DeserializeObject returns an object[] for a JSON array and a Dictionary for an
                // object, so any JSON that is not an array adds no rows.
                object[] arrRows = objSerializer.DeserializeObject(strJSONData) as object[];
                if (arrRows == null) return;

                foreach (object objRowData in arrRows)
                {
                    Dictionary<string, object> objDicRow = objRowData as Dictionary<string, object>;
                    // Array elements that are not JSON objects, such as numbers or strings, are
                    // skipped.
                    if (objDicRow == null) continue;

                    int intRowIndex = objGrid.Rows.Add();
                    DataGridViewRow objRow = objGrid.Rows[intRowIndex];
                    cStoredRow objStored = new cStoredRow();
                    foreach (cGridColumnsProperties objProps in objDicColumns.Values)
                    {
                        object objValue = ToCellValue(objProps, GetFieldValue(objDicRow, objProps.ColumnFieldName));
                        // A loaded value that a combo column does not offer is added to its items;
                        // otherwise the cell could not show it and would raise DataError.
                        DataGridViewComboBoxColumn objCombo = objGrid.Columns[objProps.ColumnFieldName] as DataGridViewComboBoxColumn;
                        if (objCombo != null && !objCombo.Items.Contains(objValue))
                        {
                            objCombo.Items.Add(objValue);
                        }
                        objRow.Cells[objProps.ColumnFieldName].Value = objValue;
                        if (objProps.GridColumnType == cGridColumnsProperties.ColumnType.Colour)
                        {
                            SetColourCellStyle(objRow.Cells[objProps.ColumnFieldName]);
                        }
                        // The snapshot keeps the converted value, so later comparisons compare it
                        // with cell contents of the same form.
                        objStored.OriginalValues[objProps.ColumnFieldName] = objValue;
                    }
                    // The Tag marks the row as stored; GetChangedDataJSON and RecordDeletedRow
                    // tell loaded rows from added ones by it.
                    objRow.Tag = objStored;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void AddContextMenu()
        {
            if (!cCommonFunctions.LogAndCheck("AddContextMenu", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                ContextMenuStrip objMenu = new ContextMenuStrip();
                ToolStripMenuItem mnuCopy = new ToolStripMenuItem(strCopyText, null, new EventHandler(mnuCopy_Click));
                ToolStripMenuItem mnuCut = new ToolStripMenuItem(strCutText, null, new EventHandler(mnuCut_Click));
                ToolStripMenuItem mnuPaste = new ToolStripMenuItem(strPasteText, null, new EventHandler(mnuPaste_Click));
                ToolStripMenuItem mnuDelete = new ToolStripMenuItem(strDeleteText, null, new EventHandler(mnuDelete_Click));
                // Copy stays enabled in a read-only grid; Cut, Paste and Delete work only when the
                // grid is editable.
                mnuCut.Enabled = blnEditable;
                mnuPaste.Enabled = blnEditable;
                mnuDelete.Enabled = blnEditable;
                objMenu.Items.AddRange(new ToolStripItem[] { mnuCopy, mnuCut, mnuPaste, mnuDelete });
                objGrid.ContextMenuStrip = objMenu;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Values

        /// <summary>Reads a field of a JSON row; nested names are separated by @bz365@.</summary>
        private object GetFieldValue(Dictionary<string, object> objDicRow, string strFieldName)
        {
            object objCurrent = objDicRow;
            // "Caller@bz365@FullName" reads row["Caller"]["FullName"]; a missing part, or a part
            // that is not an object, gives null.
            foreach (string strPart in strFieldName.Split(new string[] { strFieldSeparator }, StringSplitOptions.None))
            {
                Dictionary<string, object> objDic = objCurrent as Dictionary<string, object>;
                if (objDic == null || !objDic.ContainsKey(strPart)) return null;
                objCurrent = objDic[strPart];
            }
            return objCurrent;
        }

        /// <summary>The value a cell holds for a JSON value: bool for check boxes, DateTime for dates, text otherwise.</summary>
        private object ToCellValue(cGridColumnsProperties objProps, object objValue)
        {
            switch (objProps.GridColumnType)
            {
                case cGridColumnsProperties.ColumnType.BooleanColumn:
                    // A JSON bool is kept; any other value is ticked only when its text parses as
                    // true ("true" or "True"), so null or "yes" gives false.
                    if (objValue is bool) return objValue;
                    bool blnValue;
                    return objValue != null && bool.TryParse(Convert.ToString(objValue), out blnValue) && blnValue;
                case cGridColumnsProperties.ColumnType.GctDateTime:
                    // A DateTime is shown in local time; any other value is kept as its text.
                    if (objValue is DateTime) return ((DateTime)objValue).ToLocalTime();
                    return Convert.ToString(objValue) ?? "";
                default:
                    // Numbers and other values become their text; a missing field becomes "".
                    return objValue == null ? "" : Convert.ToString(objValue);
            }
        }

        /// <summary>The values of one grid row by field name, as handed back.</summary>
        private Dictionary<string, object> GetRowValues(DataGridViewRow objRow)
        {
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            foreach (cGridColumnsProperties objProps in objDicColumns.Values)
            {
                object objValue = objRow.Cells[objProps.ColumnFieldName].Value;
                if (objProps.GridColumnType == cGridColumnsProperties.ColumnType.BooleanColumn)
                {
                    // A check-box cell that holds no bool, such as one in a new row, is handed
                    // back as false.
                    objValues[objProps.ColumnFieldName] = objValue is bool && (bool)objValue;
                }
                else
                {
                    // Every other cell is handed back as text, so a date cell returns its
                    // DateTime's text rather than a DateTime.
                    objValues[objProps.ColumnFieldName] = objValue == null ? "" : Convert.ToString(objValue);
                }
            }
            return objValues;
        }

        private string GetKeyValue(Dictionary<string, object> objValues)
        {
            // Gives "" when there is no key column or the key value is missing, and
            // GetChangedDataJSON reads "" as "no key".
            if (string.IsNullOrEmpty(strKeyField) || !objValues.ContainsKey(strKeyField) || objValues[strKeyField] == null) return "";
            return Convert.ToString(objValues[strKeyField]);
        }

        /// <summary>True when no shown text cell of the row holds anything.</summary>
        private bool IsRowEmpty(Dictionary<string, object> objValues)
        {
            foreach (cGridColumnsProperties objProps in objDicColumns.Values)
            {
                // Hidden columns, such as an ID, are ignored, so a row that has only a hidden
                // value still counts as empty.
                if (!objProps.ColumnVisibility) continue;
                if (objProps.GridColumnType == cGridColumnsProperties.ColumnType.BooleanColumn)
                {
                    // The cast relies on GetRowValues always putting a bool in check-box columns.
                    if ((bool)objValues[objProps.ColumnFieldName]) return false;
                }
                else if (Convert.ToString(objValues[objProps.ColumnFieldName]).Trim().Length > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsRowChanged(Dictionary<string, object> objOriginal, Dictionary<string, object> objCurrent)
        {
            foreach (KeyValuePair<string, object> kvpValue in objCurrent)
            {
                object objOld = objOriginal.ContainsKey(kvpValue.Key) ? objOriginal[kvpValue.Key] : null;
                // When either side is a bool, both are compared as bools, and a missing or
                // non-bool value counts as false.
                if (objOld is bool || kvpValue.Value is bool)
                {
                    if ((objOld is bool && (bool)objOld) != (kvpValue.Value is bool && (bool)kvpValue.Value)) return true;
                }
                else if (Convert.ToString(objOld ?? "") != Convert.ToString(kvpValue.Value ?? ""))
                {
                    // Other values are compared as untrimmed text with null treated as "", so "5"
                    // against "5 " counts as a change.
                    return true;
                }
            }
            return false;
        }

        /// <summary>Records a stored row that is being removed, with its values as they were.</summary>
        private void RecordDeletedRow(DataGridViewRow objRow)
        {
            cStoredRow objStored = objRow.Tag as cStoredRow;
            // Rows the person added have no snapshot and are not recorded, so deleting them leaves
            // no trace in the output.
            if (objStored == null) return;
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            foreach (cGridColumnsProperties objProps in objDicColumns.Values)
            {
                // The values the row was loaded with are recorded, not its current edits, so a
                // deleted row is reported as it was loaded.
                object objValue = objStored.OriginalValues.ContainsKey(objProps.ColumnFieldName) ? objStored.OriginalValues[objProps.ColumnFieldName] : null;
                if (objProps.GridColumnType == cGridColumnsProperties.ColumnType.BooleanColumn)
                {
                    objValues[objProps.ColumnFieldName] = objValue is bool && (bool)objValue;
                }
                else
                {
                    objValues[objProps.ColumnFieldName] = objValue == null ? "" : Convert.ToString(objValue);
                }
            }
            objValues["ChangeType"] = strChangeDelete;
            objValues["OriginalValue"] = GetKeyValue(objStored.OriginalValues);
            lstDeletedRows.Add(objValues);
        }

        /// <summary>True when the text is valid for the column; an Integer column's empty cell is filled with 0.</summary>
        private bool IsValidValue(DataGridViewCell objCell, object objValue, cGridColumnsProperties objProps)
        {
            // The value is trimmed before it is checked, so spaces alone count as empty.
            string strValue = Convert.ToString(objValue ?? "").Trim();
            switch (objProps.GridColumnValidation)
            {
                case cGridColumnsProperties.ColumnValidation.Integer:
                    if (strValue.Length == 0)
                    {
                        // An empty Integer cell is set to "0" and passes, so the column never
                        // keeps a blank.
                        objCell.Value = "0";
                        return true;
                    }
                    // Accepts an optional minus sign followed by digits only; "+5", "1.0" and "1
                    // 000" fail.
                    return Regex.IsMatch(strValue, @"^-?\d+$");
                case cGridColumnsProperties.ColumnValidation.IntegerWithNoneAutomation:
                    return strValue.Length == 0 || Regex.IsMatch(strValue, @"^-?\d+$");
                case cGridColumnsProperties.ColumnValidation.EMail:
                    return strValue.Length == 0 || new cValidationClient().IsValidEmail(strValue);
                case cGridColumnsProperties.ColumnValidation.Double:
                    double dblValue;
                    // Parsed in the current culture, so in a culture that uses a decimal comma,
                    // "1,5" passes and may fail elsewhere.
                    return strValue.Length == 0 || double.TryParse(strValue, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue);
            }
            return true;
        }

        /// <summary>True when another row already has the value (ignoring case and spaces).</summary>
        private bool IsDuplicate(DataGridViewCell objCell, object objValue)
        {
            string strValue = Convert.ToString(objValue ?? "").Trim();
            // A blank value is never a duplicate, so any number of rows may leave the column
            // empty.
            if (strValue.Length == 0) return false;
            foreach (DataGridViewRow objRow in objGrid.Rows)
            {
                // The cell's own row and the placeholder row are left out of the comparison.
                if (objRow.IsNewRow || objRow.Index == objCell.RowIndex) continue;
                string strOther = Convert.ToString(objRow.Cells[objCell.ColumnIndex].Value ?? "").Trim();
                // Both sides are trimmed and compared without case, so "abc " matches "ABC".
                if (string.Equals(strOther, strValue, StringComparison.CurrentCultureIgnoreCase)) return true;
            }
            return false;
        }

        #endregion

        #region Colour

        /// <summary>Colour code as the grid writes it, the text of cColorCode: rgb(r, g, b).</summary>
        private string GetColourCode(Color objColor)
        {
            return new cColorCode().GetRGBFromColor(objColor);
        }

        /// <summary>Reads "rgb(r, g, b)", "r,g,b", "#RRGGBB" or a colour name; Color.Empty when none.</summary>
        private Color GetColourFromCode(string strCode)
        {
            try
            {
                if (string.IsNullOrEmpty(strCode) || strCode.Trim().Length == 0) return Color.Empty;
                string strTrimmed = strCode.Trim();
                // Matches "rgb(12, 34, 56)" or "12,34,56"; each component is capped at 255, so
                // "300,0,0" gives (255, 0, 0).
                Match objMatch = Regex.Match(strTrimmed, @"^(rgb\()?\s*(\d{1,3})\s*,\s*(\d{1,3})\s*,\s*(\d{1,3})\s*\)?$", RegexOptions.IgnoreCase);
                if (objMatch.Success)
                {
                    return Color.FromArgb(Math.Min(255, int.Parse(objMatch.Groups[2].Value)), Math.Min(255, int.Parse(objMatch.Groups[3].Value)), Math.Min(255, int.Parse(objMatch.Groups[4].Value)));
                }
                // Anything else goes to ColorTranslator, which reads "#RRGGBB" and colour names.
                return ColorTranslator.FromHtml(strTrimmed);
            }
            catch
            {
                // Text that cannot be read as a colour gives Color.Empty, and the cell then shows
                // the default style.
                return Color.Empty;
            }
        }

        private void SetColourCellStyle(DataGridViewCell objCell)
        {
            Color objColor = GetColourFromCode(Convert.ToString(objCell.Value ?? ""));
            // An empty or unreadable code resets the cell to the grid's default colours.
            if (objColor.IsEmpty)
            {
                objCell.Style.BackColor = Color.Empty;
                objCell.Style.SelectionBackColor = Color.Empty;
            }
            else
            {
                objCell.Style.BackColor = objColor;
                // The selection colour is set too, so the colour stays visible while the cell is
                // selected.
                objCell.Style.SelectionBackColor = objColor;
            }
        }

        private bool IsColourColumn(int intColumnIndex)
        {
            // A negative index, such as the row-header column, is never a colour column.
            if (intColumnIndex < 0) return false;
            string strName = objGrid.Columns[intColumnIndex].Name;
            return objDicColumns.ContainsKey(strName) && objDicColumns[strName].GridColumnType == cGridColumnsProperties.ColumnType.Colour;
        }

        #endregion

        #region Events

        private void objGrid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_CellBeginEdit", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // Kept so that CellEndEdit can restore the old value when the edit fails its
                // check.
                objValueBeforeEdit = objGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // The committed value starts as the old value, so if no CellValidating arrives,
                // the unchanged value is what gets checked.
                objValueCommitted = objValueBeforeEdit;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>Keeps the value the edit commits, for the check in CellEndEdit.</summary>
        private void objGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_CellValidating", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // FormattedValue is the text in the editor at commit time; CellEndEdit checks this
                // rather than the cell's value.
                objValueCommitted = e.FormattedValue;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>A committed value that does not pass its column's check is put back as it was.</summary>
        private void objGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_CellEndEdit", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                string strName = objGrid.Columns[e.ColumnIndex].Name;
                if (!objDicColumns.ContainsKey(strName)) return;
                cGridColumnsProperties objProps = objDicColumns[strName];
                DataGridViewCell objCell = objGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // Check boxes have no validation.
                if (objProps.GridColumnType == cGridColumnsProperties.ColumnType.BooleanColumn) return;

                // A value that fails its column's check, or repeats another row's value when
                // duplicates are not allowed, is rolled back with a beep.
                if (!IsValidValue(objCell, objValueCommitted, objProps) || (!objProps.AllowDuplicate && IsDuplicate(objCell, objValueCommitted)))
                {
                    // A cell that held null before the edit is reset to "".
                    objCell.Value = objValueBeforeEdit ?? "";
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>A double click on a colour cell opens the colour dialog.</summary>
        private void objGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_CellDoubleClick", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // Only in an editable grid, on a data row and in a colour column.
                if (!blnEditable || e.RowIndex < 0 || !IsColourColumn(e.ColumnIndex)) return;
                DataGridViewRow objRow = objGrid.Rows[e.RowIndex];
                // A double click on the placeholder adds a real row; after Add, the new row sits
                // just above the new placeholder at index Count - 2.
                if (objRow.IsNewRow)
                {
                    objGrid.Rows.Add();
                    objRow = objGrid.Rows[objGrid.Rows.Count - 2];
                }
                DataGridViewCell objCell = objRow.Cells[e.ColumnIndex];
                using (ColorDialog objDialog = new ColorDialog())
                {
                    Color objColor = GetColourFromCode(Convert.ToString(objCell.Value ?? ""));
                    if (!objColor.IsEmpty) objDialog.Color = objColor;
                    objDialog.FullOpen = true;
                    // Cancelling the dialog leaves the value and style unchanged.
                    if (objDialog.ShowDialog(objParentForm) == DialogResult.OK)
                    {
                        objCell.Value = GetColourCode(objDialog.Color);
                        SetColourCellStyle(objCell);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>A ticked check box counts at once, not only when the cell is left.</summary>
        private void objGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_CurrentCellDirtyStateChanged", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // A check-box change is committed at once, so the value changes without the person
                // leaving the cell.
                if (objGrid.IsCurrentCellDirty && objGrid.CurrentCell is DataGridViewCheckBoxCell)
                {
                    objGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void objGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("objGrid_UserDeletingRow", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // Only a deletion the person makes (for example with the Delete key) raises this
                // event; the row is snapshotted before the grid removes it.
                RecordDeletedRow(e.Row);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void objGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value a cell cannot show (for example a combo value no longer offered) is left as it is.
            e.ThrowException = false;
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("mnuCopy_Click", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                // With nothing selected, the clipboard is left untouched.
                if (objGrid.GetCellCount(DataGridViewElementStates.Selected) == 0) return;
                DataObject objData = objGrid.GetClipboardContent();
                // Passing true keeps the data on the clipboard after the program closes.
                if (objData != null) Clipboard.SetDataObject(objData, true);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("mnuCut_Click", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                if (!blnEditable) return;
                // Cut is a copy followed by the same clearing as Delete on cells.
                mnuCopy_Click(sender, e);
                ClearSelectedCells();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>Pastes the clipboard's text into the current cell (and the cells right of and below it for tab and line separated text).</summary>
        private void mnuPaste_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("mnuPaste_Click", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                if (!blnEditable || objGrid.CurrentCell == null || !Clipboard.ContainsText()) return;
                // CRLF becomes LF and trailing line breaks are dropped, so "a\tb\r\nc\r\n" gives
                // the lines "a\tb" and "c", with no empty last row.
                string[] arrLines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
                int intRowIndex = objGrid.CurrentCell.RowIndex;
                foreach (string strLine in arrLines)
                {
                    // Lines beyond the last row are dropped.
                    if (intRowIndex >= objGrid.Rows.Count) break;
                    // Pasting onto the placeholder adds a real row when adding is allowed;
                    // otherwise pasting stops there.
                    if (objGrid.Rows[intRowIndex].IsNewRow)
                    {
                        if (!objGrid.AllowUserToAddRows) break;
                        objGrid.Rows.Add();
                    }
                    // Every line starts again at the current cell's column.
                    int intColumnIndex = objGrid.CurrentCell.ColumnIndex;
                    foreach (string strValue in strLine.Split('\t'))
                    {
                        while (intColumnIndex < objGrid.Columns.Count && !objGrid.Columns[intColumnIndex].Visible) intColumnIndex++;
                        // Values beyond the last visible column are dropped; hidden columns are
                        // skipped and take no value.
                        if (intColumnIndex >= objGrid.Columns.Count) break;
                        DataGridViewCell objCell = objGrid.Rows[intRowIndex].Cells[intColumnIndex];
                        // Read-only cells (colour and date) and check boxes are skipped, but each
                        // still takes up one pasted value, because the column index moves on.
                        if (!objCell.ReadOnly && !(objCell is DataGridViewCheckBoxCell))
                        {
                            object objOld = objCell.Value;
                            objCell.Value = strValue;
                            // This lookup by column name needs the description's key to equal its
                            // ColumnFieldName.
                            cGridColumnsProperties objProps = objDicColumns[objGrid.Columns[intColumnIndex].Name];
                            // Pasted values pass the same checks as typed ones, but a failing
                            // value is reverted silently, without a beep.
                            if (!IsValidValue(objCell, objCell.Value, objProps) || (!objProps.AllowDuplicate && IsDuplicate(objCell, objCell.Value)))
                            {
                                objCell.Value = objOld;
                            }
                        }
                        intColumnIndex++;
                    }
                    intRowIndex++;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>Deletes the selected rows, or empties the selected cells when no whole row is selected.</summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("mnuDelete_Click", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                if (!blnEditable) return;
                // Whole rows are deleted only when rows are selected and deletion is allowed; in
                // every other case only the selected cells are cleared.
                if (objGrid.SelectedRows.Count > 0 && objGrid.AllowUserToDeleteRows)
                {
                    // The rows are collected first, because removing rows changes SelectedRows
                    // while it is being enumerated.
                    List<DataGridViewRow> lstRows = new List<DataGridViewRow>();
                    foreach (DataGridViewRow objRow in objGrid.SelectedRows)
                    {
                        if (!objRow.IsNewRow) lstRows.Add(objRow);
                    }
                    foreach (DataGridViewRow objRow in lstRows)
                    {
                        // Rows.Remove raises no UserDeletingRow, so the row is recorded here
                        // before it is removed.
                        RecordDeletedRow(objRow);
                        objGrid.Rows.Remove(objRow);
                    }
                }
                else
                {
                    ClearSelectedCells();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void ClearSelectedCells()
        {
            if (!cCommonFunctions.LogAndCheck("ClearSelectedCells", "bs365.clsAddGridToForm", "", "")) return;

            try
            {
                foreach (DataGridViewCell objCell in objGrid.SelectedCells)
                {
                    // The placeholder row is left alone.
                    if (objCell.OwningRow.IsNewRow) continue;
                    if (objCell is DataGridViewCheckBoxCell)
                    {
                        // Check boxes are cleared by unticking them.
                        objCell.Value = false;
                    }
                    else if (!objCell.OwningColumn.ReadOnly || IsColourColumn(objCell.ColumnIndex))
                    {
                        // Colour cells are cleared even though their column is read-only, and
                        // their style is reset; date cells, also read-only, keep their values.
                        objCell.Value = "";
                        if (IsColourColumn(objCell.ColumnIndex)) SetColourCellStyle(objCell);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
