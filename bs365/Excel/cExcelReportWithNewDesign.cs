/*
 * Builds an Excel workbook through COM interop from one database query, or opens an earlier saved
 * copy of it and refills it. CreateWorkBook starts a hidden Excel and sets objExcelApp,
 * objWorkBook and blnExistingReport, which every later call reads. For a new file it lays out a
 * home sheet of links plus one empty sheet per link. createExcelReport writes the query rows into
 * a named table, either found again by name in an opened file or created on a data sheet after the
 * other sheets. getPivotTable then sets objPivotTable and objPivotSheet, and the field, function,
 * sort and chart calls that follow all act on that pivot table until the next getPivotTable. Each
 * method first calls cCommonFunctions.LogAndCheck and returns early when it gives false, and hands
 * any exception to cErrorHandling instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Office.Interop.Excel;

namespace bs365
{
    /// <summary>
    /// Excel report of a product: a workbook with a home sheet (logo, title and one link per
    /// report), one sheet per pivot table report and a data sheet holding the rows of the report's
    /// query as an Excel table. The pivot tables are built on that table. When the workbook file
    /// already exists it is opened, its table is filled again and its pivot tables refreshed.
    /// Use: CreateWorkBook, createExcelReport, then (new file) getPivotTable and the field calls
    /// for each report, RemoveUnwantedSheet and SavePivotTable, or (existing file)
    /// RefreshPivotTables; ReportVisibility shows the workbook.
    /// </summary>
    public class cExcelReportWithNewDesign
    {
        #region Members

        /// <summary>
        /// Excel format codes: "mm" after "hh" means minutes, while "mm" between "dd" and "yyyy"
        /// means the month.
        /// </summary>
        private const string strFullDateFormat = "dd-mm-yyyy hh:mm";
        private const string strShortDateFormat = "dd-mm-yyyy";
        /// <summary>
        /// Pivot tables start at A3 so that A1 stays free for the link back to the home sheet that
        /// getPivotTable writes there.
        /// </summary>
        private const string strPivotTableCell = "A3";
        /// <summary>
        /// Name of a built-in Excel table style; it is applied only when createExcelReport creates
        /// the table, not when it refills one.
        /// </summary>
        private const string strTableStyle = "TableStyleMedium2";

        /// <summary>
        /// Set once by the constructor and only read afterwards.
        /// </summary>
        private string strHomeSheetName = "";
        private string strReportTitle = "";
        private string strFilePath = "";
        private string strFileName = "";
        private cConnectionInfo objConnectionInfo = null;
        private cCommonFunctions.OutlookVersion objOutlookVersion;
        private System.Drawing.Image objLogo = null;

        /// <summary>
        /// The COM objects below are shared between calls: objExcelApp and objWorkBook come from
        /// CreateWorkBook and must exist before any other public method is used.
        /// </summary>
        private Application objExcelApp = null;
        private Workbook objWorkBook = null;
        private Worksheet objHomeSheet = null;
        /// <summary>
        /// Sheet after which the next new sheet is inserted, so report sheets keep link order and
        /// the data sheet follows them; it stays null for a workbook opened from file.
        /// </summary>
        private Worksheet objLastSheet = null;
        /// <summary>
        /// Sheet holding the report table; in an opened workbook it is found by searching for the
        /// table name.
        /// </summary>
        private Worksheet objDataSheet = null;
        /// <summary>
        /// Target of the field calls, both set by getPivotTable.
        /// </summary>
        private Worksheet objPivotSheet = null;
        private PivotTable objPivotTable = null;
        /// <summary>
        /// Temporary PNG of the logo, removed by DeleteLogoFile after saving.
        /// </summary>
        private string strLogoFile = "";
        /// <summary>
        /// Chosen by CreateWorkBook; only when true does createExcelReport search the workbook for
        /// an existing table.
        /// </summary>
        private bool blnExistingReport = false;

        #endregion

        #region Constructor

        /// <param name="strHome">Name of the home sheet.</param>
        /// <param name="strTitle">Title written on the home sheet.</param>
        /// <param name="strPath">Folder of the workbook file.</param>
        /// <param name="strFile">File name of the workbook (.xlsx).</param>
        /// <param name="objConInfo">Database the report reads.</param>
        /// <param name="objVersion">Outlook version of the machine.</param>
        /// <param name="objImage">Logo put on the home sheet (may be null).</param>
        public cExcelReportWithNewDesign(string strHome, string strTitle, string strPath, string strFile, cConnectionInfo objConInfo,
                                         cCommonFunctions.OutlookVersion objVersion, System.Drawing.Image objImage)
        {
            // When the check fails the constructor returns and every field keeps its empty initial
            // value.
            if (!cCommonFunctions.LogAndCheck("cExcelReportWithNewDesign", "bs365.cExcelReportWithNewDesign", "", strFile)) return;
            try
            {
                strHomeSheetName = strHome;
                strReportTitle = strTitle;
                strFilePath = strPath;
                strFileName = strFile;
                objConnectionInfo = objConInfo;
                objOutlookVersion = objVersion;
                objLogo = objImage;
            }
            catch (Exception ex)
            {
                // new StackTrace(1, true) skips the current frame and asks for file and line
                // information; the cErrorHandling object is created only for that report.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Properties

        /// <summary>Full name of the workbook file.</summary>
        public string ReportFileName
        {
            // A backslash joins the folder from ClearEndSlash to the file name; e.g. "D:\Out" and
            // "R.xlsx" give "D:\Out\R.xlsx" when ClearEndSlash leaves "D:\Out" unchanged.
            get { return cCommonFunctions.ClearEndSlash(strFilePath) + "\\" + strFileName; }
        }

        #endregion

        #region Workbook

        /// <summary>
        /// Starts Excel with the report's workbook. An existing file is opened as it is; otherwise a
        /// new workbook gets the home sheet (logo, title, strSubTitle when given, and at
        /// arrPositions[i] a link named arrNames[i] to arrSubAddresses[i]) and the sheets the links
        /// point to, in link order.
        /// </summary>
        public bool CreateWorkBook(string[] arrPositions, string[] arrSubAddresses, string[] arrNames, string strSubTitle)
        {
            if (!cCommonFunctions.LogAndCheck("CreateWorkBook", "bs365.cExcelReportWithNewDesign", "", "")) return false;
            try
            {
                // Excel runs hidden, without prompts and without screen redraw while the workbook
                // is built; ReportVisibility turns redraw and prompts back on.
                objExcelApp = new Application();
                objExcelApp.DisplayAlerts = false;
                objExcelApp.ScreenUpdating = false;
                objExcelApp.Visible = false;

                // An existing file is only opened: no home sheet, links or report sheets are
                // built, objHomeSheet and objLastSheet stay null, and the caller is expected to
                // refill and refresh instead.
                if (File.Exists(ReportFileName))
                {
                    objWorkBook = objExcelApp.Workbooks.Open(ReportFileName);
                    blnExistingReport = true;
                    return true;
                }

                blnExistingReport = false;
                objWorkBook = objExcelApp.Workbooks.Add();
                // Adding before the current first sheet makes the home sheet sheet 1, and since
                // every later sheet goes after objLastSheet, the workbook's default sheets end up
                // behind all added sheets, where RemoveUnwantedSheet can cut them off by number.
                objHomeSheet = (Worksheet)objWorkBook.Worksheets.Add((Worksheet)objWorkBook.Worksheets[1]);
                objHomeSheet.Name = strHomeSheetName;
                objLastSheet = objHomeSheet;

                #region Logo and title
                if (objLogo != null)
                {
                    // The GUID in "N" form (32 hex digits, no hyphens) gives each report its own
                    // temp file, so two reports never share a logo file.
                    strLogoFile = Path.Combine(Path.GetTempPath(), "ExcelReportLogo" + Guid.NewGuid().ToString("N") + ".png");
                    objLogo.Save(strLogoFile, ImageFormat.Png);
                    // AddPicture needs a file, hence the temp PNG; linked false and
                    // saved-with-document true embed the picture, which lets the file be deleted
                    // after saving. Width and height are scaled by 0.75 from pixels at 96 DPI to
                    // points, e.g. 200×80 px becomes 150×60 pt, placed 5 pt from the top left.
                    objHomeSheet.Shapes.AddPicture(strLogoFile, false, true, 5, 5, objLogo.Width * 0.75f, objLogo.Height * 0.75f);
                }
                // The title goes in C2, to the right of the logo placed at the top left.
                Range objTitle = objHomeSheet.get_Range("C2");
                objTitle.Value2 = strReportTitle;
                objTitle.Font.Bold = true;
                objTitle.Font.Size = 18;
                if (!string.IsNullOrEmpty(strSubTitle))
                {
                    objHomeSheet.get_Range("C3").Value2 = strSubTitle;
                }
                #endregion

                #region Links and report sheets
                if (arrPositions != null && arrSubAddresses != null && arrNames != null)
                {
                    // Only as many links as the shortest array allows; lengths 3, 3 and 2 give two
                    // links.
                    int intCount = Math.Min(arrPositions.Length, Math.Min(arrSubAddresses.Length, arrNames.Length));
                    for (int intIndex = 0; intIndex < intCount; intIndex++)
                    {
                        // The sheet to create comes from the link's subaddress, e.g. "'Sales'!A1"
                        // gives "Sales"; a subaddress without a sheet part creates no sheet, but
                        // its link is still added.
                        string strSheetName = SheetNameOfAddress(arrSubAddresses[intIndex]);
                        if (!string.IsNullOrEmpty(strSheetName))
                        {
                            // Before is Type.Missing and After is objLastSheet, so each new sheet
                            // is appended behind the previous one.
                            Worksheet objReportSheet = (Worksheet)objWorkBook.Worksheets.Add(Type.Missing, objLastSheet);
                            objReportSheet.Name = strSheetName;
                            objLastSheet = objReportSheet;
                        }
                        Range objLinkCell = objHomeSheet.get_Range(arrPositions[intIndex]);
                        // An empty Address makes this a link inside the workbook through
                        // SubAddress; the name serves as both tooltip and shown text.
                        objHomeSheet.Hyperlinks.Add(objLinkCell, "", arrSubAddresses[intIndex], arrNames[intIndex], arrNames[intIndex]);
                    }
                    if (intCount > 0)
                    {
                        // Only the column of the first link position is fitted to its text.
                        objHomeSheet.get_Range(arrPositions[0]).EntireColumn.AutoFit();
                    }
                }
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>The sheet of an address such as "'T1'!A1"; "" without a sheet part.</summary>
        private string SheetNameOfAddress(string strAddress)
        {
            if (!cCommonFunctions.LogAndCheck("SheetNameOfAddress", "bs365.cExcelReportWithNewDesign", "", strAddress)) return "";
            try
            {
                if (string.IsNullOrEmpty(strAddress)) return "";
                // intBang <= 0 rejects both a missing "!" and one in first place, which would
                // leave no sheet name; for "'T1'!A1" the "!" is at index 4, the prefix is "'T1'"
                // and trimming the quotes gives "T1".
                int intBang = strAddress.LastIndexOf('!');
                if (intBang <= 0) return "";
                return strAddress.Substring(0, intBang).Trim().Trim('\'');
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Runs the report's query (strCommand on strConnection) and writes its rows with a header
        /// row from strStartCell on the data sheet, as an Excel table named strTableName (filled
        /// again in an existing workbook). The columns in lstDateCells get a date format.
        /// </summary>
        public bool createExcelReport(string strTableName, string strStartCell, string strConnection, string strCommand, List<cExcelDate> lstDateCells)
        {
            if (!cCommonFunctions.LogAndCheck("createExcelReport", "bs365.cExcelReportWithNewDesign", "", strTableName)) return false;
            try
            {
                // Needs a workbook from CreateWorkBook and a command to run; otherwise nothing is
                // written and false is returned.
                if (objWorkBook == null || string.IsNullOrEmpty(strCommand)) return false;

                cDataBaseCommands objDataBase = new cDataBaseCommands(strConnection);
                DataTable dtReport = objDataBase.GetDataTable(strCommand);
                if (dtReport == null) return false;

                #region Values
                // At least one body row: an empty result still gives a header and one blank row,
                // so the Excel table has a body; e.g. 0 rows and 4 columns give a 2×4 array.
                int intRows = Math.Max(dtReport.Rows.Count, 1);
                int intColumns = dtReport.Columns.Count;
                // Row 0 holds the column names and data row i goes to row i + 1; the whole array
                // is written by one Value2 assignment instead of one COM call per cell.
                object[,] arrValues = new object[intRows + 1, intColumns];
                for (int intColumn = 0; intColumn < intColumns; intColumn++)
                {
                    arrValues[0, intColumn] = dtReport.Columns[intColumn].ColumnName;
                }
                for (int intRow = 0; intRow < dtReport.Rows.Count; intRow++)
                {
                    for (int intColumn = 0; intColumn < intColumns; intColumn++)
                    {
                        object objValue = dtReport.Rows[intRow][intColumn];
                        // DBNull becomes null so that the cell stays empty.
                        arrValues[intRow + 1, intColumn] = objValue == DBNull.Value ? null : objValue;
                    }
                }
                #endregion

                #region Table
                ListObject objListObject = null;
                // Only an opened file is searched; if several tables share the name, the last one
                // found is used.
                if (blnExistingReport)
                {
                    foreach (Worksheet objSheet in objWorkBook.Worksheets)
                    {
                        foreach (ListObject objSheetList in objSheet.ListObjects)
                        {
                            if (objSheetList.Name == strTableName)
                            {
                                objListObject = objSheetList;
                                objDataSheet = objSheet;
                            }
                        }
                    }
                }

                if (objListObject != null)
                {
                    // Clearing the old body first removes rows beyond the new count, then Resize
                    // fits the table to header plus new rows; e.g. 50 old rows and 30 new ones
                    // clear rows 31–50 and leave a table of 31 rows with its header. The new data
                    // are written from strStartCell, so the found table is expected to start
                    // there.
                    objListObject.DataBodyRange.ClearContents();
                    Range objData = objDataSheet.get_Range(strStartCell).get_Resize(intRows + 1, intColumns);
                    objData.Value2 = arrValues;
                    objListObject.Resize(objData);
                }
                else
                {
                    // Reached for a new workbook, or for an opened one without the named table;
                    // there objLastSheet is null, so the data sheet goes after the workbook's last
                    // sheet.
                    if (objDataSheet == null)
                    {
                        objDataSheet = (Worksheet)objWorkBook.Worksheets.Add(Type.Missing, objLastSheet ?? (Worksheet)objWorkBook.Worksheets[objWorkBook.Worksheets.Count]);
                        objDataSheet.Name = strTableName;
                        objLastSheet = objDataSheet;
                    }
                    Range objData = objDataSheet.get_Range(strStartCell).get_Resize(intRows + 1, intColumns);
                    objData.Value2 = arrValues;
                    // xlYes tells Excel that the first row of objData is the header.
                    objListObject = objDataSheet.ListObjects.Add(XlListObjectSourceType.xlSrcRange, objData, Type.Missing, XlYesNoGuess.xlYes);
                    objListObject.Name = strTableName;
                    objListObject.TableStyle = strTableStyle;
                }
                #endregion

                #region Date formats
                if (lstDateCells != null)
                {
                    foreach (cExcelDate objExcelDate in lstDateCells)
                    {
                        if (string.IsNullOrEmpty(objExcelDate.ColumnRange)) continue;
                        // Formats whole columns of the data sheet by their address, independent of
                        // strStartCell; e.g. "I:I" with FullDateFormat gets "dd-mm-yyyy hh:mm",
                        // and entries with an empty range are skipped.
                        objDataSheet.get_Range(objExcelDate.ColumnRange).NumberFormat = objExcelDate.FullDateFormat ? strFullDateFormat : strShortDateFormat;
                    }
                }
                #endregion

                // Fits every column spanned by the header row.
                objDataSheet.get_Range(strStartCell).get_Resize(1, intColumns).EntireColumn.AutoFit();
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Deletes the sheets from number intSheetNumber (from 1) to the last.</summary>
        public void RemoveUnwantedSheet(int intSheetNumber)
        {
            if (!cCommonFunctions.LogAndCheck("RemoveUnwantedSheet", "bs365.cExcelReportWithNewDesign", "", intSheetNumber.ToString())) return;
            try
            {
                // Without this Excel would ask before deleting each sheet.
                objExcelApp.DisplayAlerts = false;
                // Counting down keeps the indexes still to visit from shifting; intIndex > 1
                // always keeps sheet 1. E.g. five sheets and intSheetNumber 3 delete sheets 5, 4
                // and 3; intSheetNumber 1 or less deletes down to sheet 2.
                for (int intIndex = objWorkBook.Worksheets.Count; intIndex >= intSheetNumber && intIndex > 1; intIndex--)
                {
                    ((Worksheet)objWorkBook.Worksheets[intIndex]).Delete();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Saves the new workbook as the report file.</summary>
        public void SavePivotTable()
        {
            if (!cCommonFunctions.LogAndCheck("SavePivotTable", "bs365.cExcelReportWithNewDesign", "", ReportFileName)) return;
            try
            {
                // The finally block removes the temp logo whether saving works or not; the picture
                // is already embedded in the workbook.
                objWorkBook.SaveAs(ReportFileName);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            finally
            {
                DeleteLogoFile();
            }
        }

        /// <summary>Refreshes every pivot table of the opened workbook from its table, and saves it.</summary>
        public void RefreshPivotTables()
        {
            if (!cCommonFunctions.LogAndCheck("RefreshPivotTables", "bs365.cExcelReportWithNewDesign", "", "")) return;
            try
            {
                foreach (Worksheet objSheet in objWorkBook.Worksheets)
                {
                    // PivotTables() without an argument returns the sheet's collection; each
                    // refresh rereads the table, so this belongs after createExcelReport has
                    // refilled it.
                    foreach (PivotTable objSheetPivot in (PivotTables)objSheet.PivotTables())
                    {
                        objSheetPivot.RefreshTable();
                    }
                }
                // Saves over the opened file, whereas a new workbook is written by
                // SavePivotTable's SaveAs; no temp logo exists on this path.
                objWorkBook.Save();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Shows (or hides) Excel with the report.</summary>
        public void ReportVisibility(bool blnVisible)
        {
            if (!cCommonFunctions.LogAndCheck("ReportVisibility", "bs365.cExcelReportWithNewDesign", "", blnVisible.ToString())) return;
            try
            {
                // Restores the redraw and prompts turned off in CreateWorkBook; with blnVisible
                // false Excel keeps running, only hidden.
                objExcelApp.ScreenUpdating = true;
                objExcelApp.DisplayAlerts = true;
                objExcelApp.Visible = blnVisible;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void DeleteLogoFile()
        {
            if (!cCommonFunctions.LogAndCheck("DeleteLogoFile", "bs365.cExcelReportWithNewDesign", "", strLogoFile)) return;
            try
            {
                // Clearing the path makes a second call do nothing.
                if (!string.IsNullOrEmpty(strLogoFile) && File.Exists(strLogoFile)) File.Delete(strLogoFile);
                strLogoFile = "";
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Pivot tables

        /// <summary>
        /// Makes the pivot table strPivotName on the sheet strSheetName from the table strTableName;
        /// the field calls after it apply to this table. The sheet's first cell holds the report's
        /// name, linked back to the home sheet.
        /// </summary>
        public void getPivotTable(string strTableName, string strPivotName, string strSheetName)
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable", "bs365.cExcelReportWithNewDesign", "", strSheetName)) return;
            try
            {
                // Reset first so that a failed creation leaves no earlier pivot table for the
                // field calls to change.
                objPivotTable = null;
                objPivotSheet = (Worksheet)objWorkBook.Worksheets[strSheetName];
                // The cache reads the table by name, so a refresh follows the table's current
                // size; each call creates its own cache.
                PivotCache objPivotCache = objWorkBook.PivotCaches().Create(XlPivotTableSourceType.xlDatabase, strTableName);
                objPivotTable = objPivotCache.CreatePivotTable(objPivotSheet.get_Range(strPivotTableCell), strPivotName);

                Range objCaption = objPivotSheet.get_Range("A1");
                // The sheet name is quoted in the subaddress so names with spaces still resolve;
                // the home sheet name is the tooltip and the pivot name is the shown text.
                objPivotSheet.Hyperlinks.Add(objCaption, "", "'" + strHomeSheetName + "'!A1", strHomeSheetName, strPivotName);
                objCaption.Font.Bold = true;
                objCaption.Font.Size = 14;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The field of the current pivot table.</summary>
        private PivotField GetPivotField(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("GetPivotField", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return null;
            try
            {
                // Looks the field up by the header of its source column; an unknown name ends in
                // the catch and gives null.
                return (PivotField)objPivotTable.PivotFields(strFieldName);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        public void PivotTableRowField(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("PivotTableRowField", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                // Setting Orientation moves the field; a later call for the same field moves it to
                // the new area.
                GetPivotField(strFieldName).Orientation = XlPivotFieldOrientation.xlRowField;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void PivotTableColumnField(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("PivotTableColumnField", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                GetPivotField(strFieldName).Orientation = XlPivotFieldOrientation.xlColumnField;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Filter (page) field above the table.</summary>
        public void PivotTablePageField(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("PivotTablePageField", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                GetPivotField(strFieldName).Orientation = XlPivotFieldOrientation.xlPageField;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Adds the field to the values; Excel sums a numeric field and counts any other.</summary>
        public void PivotTableDataField(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("PivotTableDataField", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                // Data fields are listed in the order added, which the Item(1) calls of
                // DataFieldCaption and DataFieldSumFunctionForFirst rely on.
                objPivotTable.AddDataField(GetPivotField(strFieldName));
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Caption of the first data field; an empty caption keeps Excel's.</summary>
        public void DataFieldCaption(string strCaption)
        {
            if (!cCommonFunctions.LogAndCheck("DataFieldCaption", "bs365.cExcelReportWithNewDesign", "", strCaption)) return;
            try
            {
                // An empty caption returns before the pivot table is touched.
                if (string.IsNullOrEmpty(strCaption)) return;
                PivotFields objDataFields = (PivotFields)objPivotTable.DataFields;
                if (objDataFields.Count > 0)
                {
                    // Item is one-based, so Item(1) is the first data field added.
                    objDataFields.Item(1).Caption = strCaption;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The first data field sums its values.</summary>
        public void DataFieldSumFunctionForFirst()
        {
            if (!cCommonFunctions.LogAndCheck("DataFieldSumFunctionForFirst", "bs365.cExcelReportWithNewDesign", "", "")) return;
            try
            {
                PivotFields objDataFields = (PivotFields)objPivotTable.DataFields;
                if (objDataFields.Count > 0)
                {
                    // Only the first data field changes; any others keep their function.
                    objDataFields.Item(1).Function = XlConsolidationFunction.xlSum;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The data fields count their values.</summary>
        public void DataFieldCountFunction()
        {
            if (!cCommonFunctions.LogAndCheck("DataFieldCountFunction", "bs365.cExcelReportWithNewDesign", "", "")) return;
            try
            {
                foreach (PivotField objDataField in (PivotFields)objPivotTable.DataFields)
                {
                    // Unlike DataFieldSumFunctionForFirst, every data field is changed.
                    objDataField.Function = XlConsolidationFunction.xlCount;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The data fields average their values.</summary>
        public void DataFieldAverageFunction()
        {
            if (!cCommonFunctions.LogAndCheck("DataFieldAverageFunction", "bs365.cExcelReportWithNewDesign", "", "")) return;
            try
            {
                foreach (PivotField objDataField in (PivotFields)objPivotTable.DataFields)
                {
                    objDataField.Function = XlConsolidationFunction.xlAverage;
                    // Averages show two decimals, e.g. 7 / 3 shows as 2.33.
                    objDataField.NumberFormat = "0.00";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// A date row field shows its items as dates: the column of the pivot sheet that holds
        /// them, from strCell (the first item's cell), gets the date format.
        /// </summary>
        public void NumberFormate(string strFieldName, string strCell)
        {
            if (!cCommonFunctions.LogAndCheck("NumberFormate", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                PivotField objField = GetPivotField(strFieldName);
                // Acts only when the field is already a row field, so it belongs after
                // PivotTableRowField; the format covers the whole sheet column, including cells
                // outside the pivot table.
                if (objField != null && objField.Orientation == XlPivotFieldOrientation.xlRowField)
                {
                    objPivotSheet.get_Range(strCell).EntireColumn.NumberFormat = strShortDateFormat;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Expands the items of the row or column field strFieldName, when the table has it.</summary>
        public void ShowDetail(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("ShowDetail", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                // Comparing names over all fields means an unknown name changes nothing instead of
                // raising an error.
                foreach (PivotField objField in (PivotFields)objPivotTable.PivotFields())
                {
                    if (objField.Name == strFieldName &&
                        (objField.Orientation == XlPivotFieldOrientation.xlRowField || objField.Orientation == XlPivotFieldOrientation.xlColumnField))
                    {
                        objField.ShowDetail = true;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Sorts the items of a row field by their labels.</summary>
        public void PivotTableRowFieldSorting(string strFieldName, XlSortOrder objSortOrder)
        {
            if (!cCommonFunctions.LogAndCheck("PivotTableRowFieldSorting", "bs365.cExcelReportWithNewDesign", "", strFieldName)) return;
            try
            {
                // With the field itself as the sort key its items sort by their own labels; the
                // cast passes xlAscending as 1 and xlDescending as 2.
                GetPivotField(strFieldName).AutoSort((int)objSortOrder, strFieldName);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>A column chart named strChartName of the current pivot table, beside it on the sheet strSheetName.</summary>
        public void PivotChart(string strSheetName, string strChartName)
        {
            if (!cCommonFunctions.LogAndCheck("PivotChart", "bs365.cExcelReportWithNewDesign", "", strChartName)) return;
            try
            {
                Worksheet objSheet = (Worksheet)objWorkBook.Worksheets[strSheetName];
                ChartObjects objChartObjects = (ChartObjects)objSheet.ChartObjects();
                // Left 480, top 40, width 480 and height 300, all in points; the place is fixed,
                // not derived from the pivot table's size.
                ChartObject objChartObject = objChartObjects.Add(480, 40, 480, 300);
                objChartObject.Name = strChartName;
                objChartObject.Chart.ChartType = XlChartType.xlColumnClustered;
                // TableRange1 is the pivot table's range without its page fields; a chart sourced
                // from a pivot table range is bound to that pivot table.
                objChartObject.Chart.SetSourceData(objPivotTable.TableRange1);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
