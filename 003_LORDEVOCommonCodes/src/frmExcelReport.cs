/*
 * Builds or refreshes an Excel help-desk workbook while a small progress dialog is shown. On load,
 * the form sets its captions and checks whether the workbook file at the startup path can be
 * opened. It then calls createExcelReport if tickets exist or no data layer is set. That method
 * builds a SELECT for either Access or SQL Server and has a cExcelReportWithNewDesign object
 * create the workbook and load the query result into a table. It then either builds sixteen pivot
 * sheets, T1 to T16, with charts, or refreshes the pivots already in the file. The three string
 * arrays and the getPivotTable methods share one sheet numbering, and every pivot method needs
 * objExcelReport to have been assigned by createExcelReport first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LORDEVOCommonCodes.Properties;
using System.Collections.Generic;
using bs365;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using Application = System.Windows.Forms.Application;

namespace LORDEVOCommonCodes
{
    public partial class frmExcelReport : Form
    {
        /// <summary>
        /// File name of the workbook, joined to the startup folder for the open check in Load and
        /// the existence check in createExcelReport, and passed to the report object's constructor.
        /// </summary>
        private const string ExcelReportName = "FolderHelpDeskReports.xlsx";
        /// <summary>
        /// Name of the table that receives the query result; every pivot method names it as its
        /// source, so all sixteen pivots read the same rows.
        /// </summary>
        private const string DataTableName = "Table";

        /// <summary>
        /// Only builds the controls; all report work starts from the Load handler.
        /// </summary>
        public frmExcelReport()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns sixteen localized sheet titles. Entry i belongs with ReportPositions()[i] and
        /// SubAddress()[i], so the three arrays must keep the same order and length. Returns null
        /// when LogAndCheck declines.
        /// </summary>
        string[] ReportNames()
        {
            if (!cCommonFunctions.LogAndCheck("ReportNames", "RENTERASettings.PFHD_ExcelReport", "", "")) return null;
            // Four groups of four, in sheet order T1 to T16: by date, by caller category, by
            // incident category and by responsible person. Within each group the order is average
            // hours open, rate, number, hours, matching the text each getPivotTable method passes
            // for its sheet.
            string[] picArray = {  cCommonVariables.objLang.LNGDATEAVGHRSOPEN, cCommonVariables.objLang.LNGDATERATE, cCommonVariables.objLang.LNGDATENUMBER, cCommonVariables.objLang.LNGDATEHOURS, 
                                        cCommonVariables.objLang.LNGCALLERCATEGORYAVGHRSOPEN, cCommonVariables.objLang.LNGCALLERCATEGORYRATE, cCommonVariables.objLang.LNGCALLERCATEGORYNUMBER,
                                    cCommonVariables.objLang.LNGCALLERCATEGORYHOURS,  cCommonVariables.objLang.LNGINCIDENTCATAVGHRSOPEN,  cCommonVariables.objLang.LNGINCIDENTCATEGORYRATE,
                                    cCommonVariables.objLang.LNGINCIDENTCATEGORYNUMBER, cCommonVariables.objLang.LNGINCIDENTCATEGORYHOURS, cCommonVariables.objLang.LNGRESPONSIBLEAVGHOURSOPEN,
                                    cCommonVariables.objLang.LNGRESPONSIBLERATE,cCommonVariables.objLang.LNGRESPONSIBLENUMBER,cCommonVariables.objLang.LNGRESPONSIBLEHOURS};
            return picArray;
        }
        /// <summary>
        /// Cells in column F for the sixteen titles, in four blocks of four with one empty row
        /// between blocks: F4–F7, F9–F12, F14–F17, F19–F22. Example: index 4, the first
        /// caller-category title, goes to F9.
        /// </summary>
        string[] ReportPositions()
        {
            if (!cCommonFunctions.LogAndCheck("ReportPositions", "RENTERASettings.frmStatistics", "", "")) return null;
            string[] picArray = { "F4", "F5", "F6", "F7", 
                                     "F9",  "F10","F11","F12",
                                     "F14","F15","F16","F17",
                                     "F19","F20","F21","F22"};
            return picArray;
        }
        /// <summary>
        /// Excel references to cell A1 of each pivot sheet; the quoted sheet name is Excel
        /// reference syntax. Index 4 gives 'T5'!A1, the sheet getPivotTable5 fills with the title
        /// at index 4 of ReportNames.
        /// </summary>
        string[] SubAddress()
        {
            if (!cCommonFunctions.LogAndCheck("SubAddress", "RENTERASettings.PFHD_ExcelReport", "", "")) return null;
            string[] picArray = { "'T1'!A1", "'T2'!A1", "'T3'!A1", "'T4'!A1", 
                                     "'T5'!A1", "'T6'!A1", "'T7'!A1","'T8'!A1",
                                     "'T9'!A1","'T10'!A1","'T11'!A1","'T12'!A1",
                                     "'T13'!A1","'T14'!A1","'T15'!A1","'T16'!A1"};
            return picArray;
        }


        List<cExcelDate> DateCellRange()
        {
            var functionReturnValue = new List<cExcelDate>();
            try
            {
                cExcelDate objExcelDate = new cExcelDate();
                objExcelDate.ColumnRange = "I:I";
                // Closed and created dates use FullDateFormat true, the same as the optional
                // column T below.
                objExcelDate.FullDateFormat = true;
                functionReturnValue.Add(objExcelDate);

                objExcelDate = new cExcelDate();
                objExcelDate.ColumnRange = "J:J";
                objExcelDate.FullDateFormat = true;
                functionReturnValue.Add(objExcelDate);

                objExcelDate = new cExcelDate();
                objExcelDate.ColumnRange = "R:R";
                // The due date column is the only fixed one with FullDateFormat false; on Access
                // its time part is also dropped by DateValue in the query.
                objExcelDate.FullDateFormat = false;
                functionReturnValue.Add(objExcelDate);

                // Column T is the 20th column, the first after the 19 fixed ones, so it holds the
                // first custom field when any are configured. The range is added only when this
                // setting is true.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("Show email received time in ticket", cCommonVariables.PropertyDataType.dtBoolean))
                {
                    objExcelDate = new cExcelDate();
                    objExcelDate.ColumnRange = "T:T";
                    objExcelDate.FullDateFormat = true;
                    functionReturnValue.Add(objExcelDate);
                }
            }
            catch
            {
            }

            // If anything above throws, the empty catch still returns the entries added so far, at
            // most the three fixed ranges.
            return functionReturnValue;
        }
        
        /// <summary>
        /// Runs the whole job synchronously. It sets captions, stops if the workbook file cannot be
        /// opened, builds the report when allowed, and closes the form. Any exception that reaches
        /// the outer catch ends the process.
        /// </summary>
        private void frmExcelReport_Load(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmExcelReport_Load", "ObraNia.frmExcelReport", "", "")) return;
            try
            {
                // The dialog is forced topmost and visible before the long work below, which runs
                // inside this handler.
                TopMost = true;
                Visible = true;
                SetCaptions();
                // ClearEndSlash keeps the joined path from getting a doubled backslash when the
                // startup path already ends with one.
                string sFileName = cCommonFunctions.ClearEndSlash(Application.StartupPath) + "\\" + ExcelReportName;
                // The check only matters when the file already exists; for a new report there is
                // nothing to be locked.
                if (System.IO.File.Exists(sFileName))
                {
                    try
                    {
                        // Opening with FileMode.Open uses read-write access by default, so this
                        // throws while another process, such as Excel, holds the file. The catch
                        // then shows the already-open message and closes the form without building
                        // anything.
                        FileStream objFileStream = new FileStream(sFileName, FileMode.Open);
                        if (objFileStream != null)
                        {
                            // The stream is closed at once; only whether it could be opened
                            // matters.
                            objFileStream.Close();
                            objFileStream = null;
                        }

                    }
                    catch
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGEXCELALREADYOPENMSG, MessageBoxButtons.OK);
                        Close();
                        return;
                    }

                }
                //Shows what happened
                lblLabel2.Text = cCommonVariables.objLang.LNGCONNECTINGTODATABASE.Replace("[PRODUCT]", "Folder HelpDesk");
                // Both labels get the connecting text with [PRODUCT] replaced, which overwrites
                // the title SetCaptions set a moment earlier.
                lblTitle.Text = cCommonVariables.objLang.LNGCONNECTINGTODATABASE.Replace("[PRODUCT]", "Folder HelpDesk");
                // With no data layer, the ticket check is skipped and the report is built anyway.
                if (cCommonVariables.objDataLayer != null)
                {
                    // When the data layer reports tickets, the build proceeds.
                    if (cCommonVariables.objDataLayer.CheckTicketExist() == true)
                    {
                        createExcelReport();
                    }
                    else
                    {
                        // The dialog is hidden before the no-tickets message, so only the message
                        // box is visible; the form is still closed below.
                        Hide();
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNOTICKETSTOCREATEEXCELREPORTS, MessageBoxButtons.OK);
                    }
                }
                else
                {
                    createExcelReport();
                }
                //Closes form and releases memory from Garbage Collector
                GC.Collect();
                // Close runs on every path through the try, so the dialog ends after one attempt,
                // whether the report was built, skipped or stopped early.
                Close();
            }
            catch(Exception ex)
            {
                // The exception is reported through cErrorHandling, and then the whole process
                // exits with code 0.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                Environment.Exit(0);
                GC.Collect();
                Close();
            }

        }

        /// <summary>
        /// Only closes the dialog and collects garbage; it makes no call on objExcelReport.
        /// </summary>
        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            try
            { 
                Close();
                GC.Collect();
            }
            catch (Exception ex)
            {
                var objerr = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }
        }

        /// <summary>
        /// Loads the localized captions onto this form. Load calls it before the first label text
        /// is set.
        /// </summary>
        private void SetCaptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetCaptions", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                // objLang is created on demand, because SetFormCaptions here, and every LNG text
                // read later in this class, go through it.
                if (cCommonVariables.objLang == null)
                {
                    cCommonVariables.setLangObject();
                }
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                // The title may still contain the [PRODUCT] token after captioning, so it is
                // replaced with the product name.
                lblTitle.Text = lblTitle.Text.Replace("[PRODUCT]", "Folder HelpDesk");
            }
            catch (Exception ex)
            {
                var objerr = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }
        }
        #region Creating Excelreport
        /// <summary>
        /// Main build sequence. It gets the SELECT, creates the report object, creates the
        /// workbook, and loads the data. Then it builds and saves all sixteen pivots for a new
        /// file, or refreshes the pivots of an existing one, and finally shows Excel. A false
        /// result from either workbook step ends the build early.
        /// </summary>
        public void createExcelReport()
        {
            if (!cCommonFunctions.LogAndCheck("createExcelReport", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                string sCommand = "";
                // getSelectCommand returns "" when LogAndCheck declines and null when building
                // fails; either value is passed on unchanged.
                sCommand = getSelectCommand();
                ProgressBar1.Increment(5);
                // The report object is created here, and the getPivotTable methods below all use
                // this instance. Arguments: home caption, window title built from the product name
                // and the reports text, startup folder, file name, connection info, Outlook
                // version and icon resource.
                objExcelReport = new cExcelReportWithNewDesign(cCommonVariables.objLang.LNGHOME, "Folder HelpDesk " + cCommonVariables.objLang.LNGREPORTS, cCommonFunctions.ClearEndSlash(Application.StartupPath), ExcelReportName, cCommonVariables.objCommonSettings.objConInfo, cCommonFunctions.ObjOutlookVersion, Resources._48x48_LORDEVO);
                
                // The bar's Maximum is left at the default 100 and Increment stops there. The four
                // steps up to here add 25, and the step after loading brings the bar to 30.
                ProgressBar1.Increment(10);
                lblLabel2.Text = cCommonVariables.objLang.LNGCREATINGEXCELREPORT;
                ProgressBar1.Increment(5);
                ProgressBar1.Increment(5);
                // Is64Bit is refreshed from the installed Outlook before any workbook call is
                // made.
                cCommonFunctions.Is64Bit = cCommonFunctions.Is64BitOutlookInstalled();
                // Receives the three parallel arrays in the order positions, sub-addresses, names.
                // A false result stops the build with no message, and Load then closes the dialog.
                if (!objExcelReport.CreateWorkBook(ReportPositions(), SubAddress(), ReportNames(), ""))
                {
                    return;
                }
                // Loads the query result into the table named by DataTableName, starting at A1;
                // the column letters in DateCellRange depend on this anchor.
                if (!objExcelReport.createExcelReport(DataTableName, "A1", cCommonVariables.objCommonSettings.objConInfo.StrConnectionDBPath, sCommand, DateCellRange()))
                {
                    return;
                }
                ProgressBar1.Increment(5);
                lblLabel2.Text = cCommonVariables.objLang.LNGREADINGDATA;

                // Checks the file again, after the workbook has been created and loaded; a missing
                // file means the pivots must be built from scratch.
                if (!System.IO.File.Exists(cCommonFunctions.ClearEndSlash(Application.StartupPath) + "\\" + ExcelReportName))
                {
                    // Sixteen steps of 8 follow the 30 already shown. The bar therefore reaches
                    // its maximum of 100 at the ninth step (30 + 9 × 8 = 102), before
                    // getPivotTable9 runs.
                    ProgressBar1.Increment(8);
                    // Sheets are built in order T1 to T16. Each getPivotTable method catches and
                    // logs its own errors, so a failing sheet does not stop the ones after it.
                    getPivotTable1();
                    ProgressBar1.Increment(8);
                    getPivotTable2();
                    ProgressBar1.Increment(8);
                    getPivotTable3();
                    lblLabel2.Text = cCommonVariables.objLang.LNGCREATINGEXCELREPORT;
                    ProgressBar1.Increment(8);
                    getPivotTable4();
                    ProgressBar1.Increment(8);
                    getPivotTable5();
                    ProgressBar1.Increment(8);
                    getPivotTable6();
                    ProgressBar1.Increment(8);
                    getPivotTable7();
                    ProgressBar1.Increment(8);
                    getPivotTable8();
                    ProgressBar1.Increment(8);
                    getPivotTable9();
                    ProgressBar1.Increment(8);
                    getPivotTable10();
                    ProgressBar1.Increment(8);
                    getPivotTable11();
                    ProgressBar1.Increment(8);
                    getPivotTable12();
                    ProgressBar1.Increment(8);
                    getPivotTable13();
                    ProgressBar1.Increment(8);
                    getPivotTable14();
                    ProgressBar1.Increment(8);
                    getPivotTable15();
                    ProgressBar1.Increment(8);
                    getPivotTable16();
                    ProgressBar1.Increment(5);
                    // Trims the workbook's sheets after all pivots exist and before saving.
                    objExcelReport.RemoveUnwantedSheet(19);

                    // Saving happens only on this branch; the refresh branch below does not call
                    // SavePivotTable.
                    objExcelReport.SavePivotTable();
                    ProgressBar1.Increment(10);
                }
                else
                {
                    // The pivots already exist in the file, so they are only refreshed from the
                    // freshly loaded table. The bar passes 100 at the +40 step (30 + 30 + 40).
                    lblLabel2.Text = cCommonVariables.objLang.LNGREFRESHING;
                    ProgressBar1.Increment(30);
                    objExcelReport.RefreshPivotTables();
                    ProgressBar1.Increment(40);
                    lblLabel2.Text = cCommonVariables.objLang.LNGOPENINGEXISTINGREPORT;
                }
                // Both branches end by making the workbook visible.
                objExcelReport.ReportVisibility(true);
                ProgressBar1.Increment(25);
            }
            catch
            {
                // Any exception here closes the dialog with no message; GC.Collect runs first.
                GC.Collect();
                Close();
            }
        }

        /// <summary>
        /// Makes text fit inside a single-quoted SQL literal by doubling each quote, so "Don't"
        /// becomes "Don''t". Null gives "".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Makes a name fit inside square brackets by doubling each closing bracket, so "a]b"
        /// becomes "a]]b". Null gives "".
        /// </summary>
        private static string SqlName(string value)
        {
            return value == null ? "" : value.Replace("]", "]]");
        }

        /// <summary>
        /// Builds one SELECT over tickets, people and types. Its 19 fixed columns are aliased with
        /// localized names, and custom fields follow after them. The Access and SQL Server branches
        /// produce the same column order, which DateCellRange and the pivot field names rely on.
        /// </summary>
        private string getSelectCommand()
        {
            if (!cCommonFunctions.LogAndCheck("getSelectCommand", "LORDEVOSyncLoder.frmExceleReport", "", "")) return "";
            try
            {
                string sCommand = "";
                sCommand += " Select";

                // Access branch: fields are written in the bracketed form [table.field], and
                // Access-only functions such as IIF and DateValue are used.
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.dbtAccess)
                {
                    sCommand += " [tblTickets.strTicketSubject] as [" + cCommonVariables.objLang.LNGSUBJECT + "], ";
                    // Access stores true as -1, so only -1 shows 'True' and every other value
                    // shows 'False'.
                    sCommand += " IIF([tblTickets.blnClosed]=-1,'True','False') as [" + cCommonVariables.objLang.LNGCLOSED + "], ";
                    sCommand += " [tblTickets.strMonthName] as [" + cCommonVariables.objLang.LNGMONTH + "], ";
                    sCommand += " [tblTickets.strWeekdayName] as [" + cCommonVariables.objLang.LNGWEEKDAY + "], ";
                    sCommand += " [tblTypes.strTypeDescription] as [" + cCommonVariables.objLang.LNGPROBLEM + "], ";
                    sCommand += " [tblTypes.strCategory] as [" + cCommonVariables.objLang.LNGPROBLEMCATEGORY + "], ";
                    sCommand += " [tblTickets.strCustomerName] as [" + cCommonVariables.objLang.LNGCALLERNAME + "], ";
                }
                else if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.dbtSQLServer)
                {
                    // SQL Server branch: plain table.field names, with CASE in place of IIF.
                    sCommand += " tblTickets.strTicketSubject as [" + cCommonVariables.objLang.LNGSUBJECT + "], ";
                    // Here any non-zero value counts as closed; only 0 shows 'False'.
                    sCommand += " Case tblTickets.blnClosed when 0 then 'False' Else 'True' End as [" + cCommonVariables.objLang.LNGCLOSED + "], ";
                    sCommand += " tblTickets.strMonthName as [" + cCommonVariables.objLang.LNGMONTH + "], ";
                    sCommand += " tblTickets.strWeekdayName as [" + cCommonVariables.objLang.LNGWEEKDAY + "], ";
                    sCommand += " tblTypes.strTypeDescription as [" + cCommonVariables.objLang.LNGPROBLEM + "], ";
                    sCommand += " tblTypes.strCategory as [" + cCommonVariables.objLang.LNGPROBLEMCATEGORY + "], ";
                    sCommand += " tblTickets.strCustomerName as [" + cCommonVariables.objLang.LNGCALLERNAME + "], ";
                }

                // Second half of the fixed columns, again split by database type. The last fixed
                // column carries no trailing comma, because each custom field adds its own leading
                // comma.
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.dbtAccess)
                {
                    // Priority 0, 1 and 2 map to the localized low, normal and high texts through
                    // nested IIF. The texts pass through SqlText because they sit inside quoted
                    // literals.
                    sCommand = sCommand + " IIF([tblTickets.intPriority] = 0, '" + SqlText(cCommonVariables.objLang.LNGLOW) + "', IIF([tblTickets.intPriority]= 1,'" + SqlText(cCommonVariables.objLang.LNGNORMAL) + "',IIF([tblTickets.intPriority]= 2,'" + SqlText(cCommonVariables.objLang.LNGHIGH) + "')))  as [" + cCommonVariables.objLang.LNGPRIORITY + "],";
                    sCommand += " tblTickets.dteClosed as [" + cCommonVariables.objLang.LNGCLOSEEDDATE + "], ";
                    sCommand += "tblTickets.dteCreated as [" + cCommonVariables.objLang.LNGCREATEDDATE + "],";
                    sCommand += " [tblPersons.strPersonName] as [" + cCommonVariables.objLang.LNGRESPONSIBLENAME + "], ";
                    sCommand += " [tblTickets.strCustomerCategory] as [" + cCommonVariables.objLang.LNGCATEGORY + "], ";

                    // In Access, / returns a fractional result, so 150 minutes gives round(2.5, 2)
                    // = 2.5 hours.
                    sCommand += " round([tblTickets.intMinutesOpen]/60,2) as [" + cCommonVariables.objLang.LNGHOURSOPEN + "], ";
                    // This alias appends the hours unit in parentheses; the SQL Server alias below
                    // does not, and no pivot in this class uses the column.
                    sCommand = sCommand + " round([tblTickets.intFirstResponseTime]/60,2) as [" + cCommonVariables.objLang.LNGFIRSTRESPONSETIME + " (" + cCommonVariables.objLang.LNGHOURS + ")], ";

                    sCommand += " round([tblTickets.curRate],2) as [" + cCommonVariables.objLang.LNGRATE + "], ";
                    sCommand += " [tblTickets.intTicketID] as [" + cCommonVariables.objLang.LNGTICKETID + "], ";
                    sCommand += " [tblTickets.strTicketStatus] as [" + cCommonVariables.objLang.LNGTICKETSTATUS + "], ";
                    // DateValue keeps only the date part of the due date.
                    sCommand += " DateValue(tblTickets.dteDueDate) as [" + cCommonVariables.objLang.LNGDUEDATE + "], ";
                    sCommand += " [tblTickets.intMinutesWorked] as [" + cCommonVariables.objLang.LNGWORKDONE + "] ";

                }
                else if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.dbtSQLServer)
                {
                    // Unlike the Access form, any priority other than 0 or 1 maps to the high
                    // text.
                    sCommand = sCommand + "Case tblTickets.intPriority when 0 then '" + SqlText(cCommonVariables.objLang.LNGLOW) + "' when  1 Then '" + SqlText(cCommonVariables.objLang.LNGNORMAL) + "' Else '" + SqlText(cCommonVariables.objLang.LNGHIGH) + "' End as [" + cCommonVariables.objLang.LNGPRIORITY + "],";
                    sCommand += " tblTickets.dteClosed as [" + cCommonVariables.objLang.LNGCLOSEEDDATE + "], ";
                    sCommand += "tblTickets.dteCreated as [" + cCommonVariables.objLang.LNGCREATEDDATE + "],";
                    sCommand += " tblPersons.strPersonName as [" + cCommonVariables.objLang.LNGRESPONSIBLENAME + "], ";
                    sCommand += " tblTickets.strCustomerCategory as [" + cCommonVariables.objLang.LNGCATEGORY + "], ";
                    // Converting to float first avoids integer division: 150/60 would give 2,
                    // while 150.0/60 gives 2.5.
                    sCommand += " round(Convert(float,tblTickets.intMinutesOpen)/60,2) as [" + cCommonVariables.objLang.LNGHOURSOPEN + "], ";
                    sCommand = sCommand + " round(Convert(float,tblTickets.intFirstResponseTime)/60,2) as [" + cCommonVariables.objLang.LNGFIRSTRESPONSETIME + "], ";
                    sCommand = sCommand + " round(tblTickets.curRate,2) as [" + cCommonVariables.objLang.LNGRATE + "], ";
                    sCommand = sCommand + " tblTickets.intTicketID as [" + cCommonVariables.objLang.LNGTICKETID + "], ";
                    sCommand = sCommand + " tblTickets.strTicketStatus as [" + cCommonVariables.objLang.LNGTICKETSTATUS + "], ";
                    sCommand = sCommand + " tblTickets.dteDueDate  as [" + cCommonVariables.objLang.LNGDUEDATE + "], ";
                    sCommand = sCommand + " tblTickets.intMinutesWorked  as [" + cCommonVariables.objLang.LNGWORKDONE + "] ";

                }
                
                cStringSet objStringSet = new cStringSet();
                // Custom field names come from one stored setting parsed by cStringSet; a null or
                // empty result adds no columns.
                objStringSet.FromString(cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.dtString));
                string[] CustomFields = objStringSet.Values();
                if (CustomFields != null)
                {
                    if (CustomFields.Count() > 0)
                    {
                        foreach (string CustomField in CustomFields)
                        {
                            // Each custom field is read from a column prefixed "Custom" and
                            // aliased with its bare name. For example "Region" gives
                            // tblTickets.[CustomRegion] as [Region].
                            sCommand = sCommand + ", tblTickets.[Custom" + SqlName(CustomField) + "] as [" + SqlName(CustomField) + "]";
                        }
                    }
                }
                // The first join sits in parentheses, the form Access needs to chain two joins;
                // SQL Server accepts it too. Left joins keep tickets that have no assigned person
                // or type, with those columns null. Rows are ordered by ticket id.
                sCommand += " FROM (tblTickets Left JOIN  tblPersons ON tblTickets.intAssignedTo = tblPersons.intPersonID ) Left JOIN tblTypes ON tblTickets.intTicketType = tblTypes.intTicketType order by tblTickets.intTicketID";

                return sCommand;
            }
            catch (Exception ex)
            {
                // On failure the error is reported and null is returned; createExcelReport passes
                // it on as the command.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
                return null;
            }
            
        }
        /// <summary>
        /// Sheet T5: hours open by caller category and caller name, with priority across the
        /// columns and the closed flag as a page filter.
        /// </summary>
        private void getPivotTable5()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable1", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                // Every pivot method follows this pattern. getPivotTable creates a pivot from the
                // data table with a title on a given sheet. The calls after it take no sheet
                // argument, so they work on the pivot the report object has just made, and they
                // must come after it. The field names are the localized aliases from
                // getSelectCommand.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGCALLERCATEGORYAVGHRSOPEN, "T5");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCALLERNAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldAverageFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCALLERNAME, XlSortOrder.xlAscending);
                // The chart is tied to sheet T5 and the G5 argument; each method passes its own
                // sheet and matching G name.
                objExcelReport.PivotChart("T5", "G5");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T8: hours open by caller category and caller name, with priority across the
        /// columns. DataFieldSumFunctionForFirst is applied after both caption calls, and this
        /// sheet has no page field.
        /// </summary>
        private void getPivotTable8()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable2", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGCALLERCATEGORYHOURS, "T8");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCALLERNAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCALLERCATEGORYHOURS);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCALLERNAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T8", "G8");



            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();

            }

        }
        /// <summary>
        /// Sheet T7: count of ticket ids per caller category and caller name. There is no priority
        /// column; the closed flag is the page filter.
        /// </summary>
        private void getPivotTable7()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable3", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGCALLERCATEGORYNUMBER, "T7");
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCALLERNAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGTICKETID);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldCountFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCOUNTOFTICKETID);
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCALLERNAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T7", "G7");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        //Creating table with Clients 
        private void getPivotTable6()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable4", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                // Sheet T6: rate per caller category and caller name, with priority across the
                // columns, using DataFieldSumFunctionForFirst and no page field.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGCALLERCATEGORYRATE, "T6");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCALLERNAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGRATE);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCALLERCATEGORYRATE);
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGCALLERNAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T6", "G6");


            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }
        }
        /// <summary>
        /// Sheet T1: hours open per closed date, with priority across the columns and the closed
        /// flag as a page filter. Unlike the other pivot methods, it has no LogAndCheck gate.
        /// </summary>
        private void getPivotTable1()
        {
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGDATEAVGHRSOPEN, "T1");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCLOSEEDDATE);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldAverageFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                // Date pivots T1 to T4 apply NumberFormate to their date row field with A7, and
                // then call ShowDetail with the years field.
                objExcelReport.NumberFormate(cCommonVariables.objLang.LNGCLOSEEDDATE, "A7");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGYEARS);
                objExcelReport.PivotChart("T1", "G1");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T4: hours open per closed date, with priority across the columns, the closed flag
        /// as a page filter, and DataFieldSumFunctionForFirst in place of the average used on T1.
        /// </summary>
        private void getPivotTable4()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable6", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGDATEHOURS, "T4");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCLOSEEDDATE);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.NumberFormate(cCommonVariables.objLang.LNGCLOSEEDDATE, "A7");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGYEARS);
                objExcelReport.PivotChart("T4", "G4");


            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T3: count of ticket ids per created date, with no priority column and the closed
        /// flag as a page filter.
        /// </summary>
        private void getPivotTable3()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable7", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGDATENUMBER, "T3");
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCREATEDDATE);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGTICKETID);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldCountFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCOUNTOFTICKETID);
                objExcelReport.NumberFormate(cCommonVariables.objLang.LNGCREATEDDATE, "A7");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGYEARS);
                objExcelReport.PivotChart("T3", "G3");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T2: rate per created date, with priority across the columns,
        /// DataFieldSumFunctionForFirst and no page field.
        /// </summary>
        private void getPivotTable2()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable8", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGDATERATE, "T2");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGCREATEDDATE);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGRATE);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.NumberFormate(cCommonVariables.objLang.LNGCREATEDDATE, "A7");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGYEARS);
                objExcelReport.PivotChart("T2", "G2");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T9: hours open per problem category and problem, with priority across the columns,
        /// the closed flag as a page filter and the average function.
        /// </summary>
        private void getPivotTable9()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable9", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {

                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGINCIDENTCATAVGHRSOPEN, "T9");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEM);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldAverageFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEMCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEM, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T9", "G9");


            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T12: same layout as T9, but with DataFieldSumFunctionForFirst in place of the
        /// average and no page field.
        /// </summary>
        private void getPivotTable12()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable9", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {

                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGINCIDENTCATEGORYHOURS, "T12");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEM);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEMCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEM, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T12", "G12");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();

            }

        }
        /// <summary>
        /// Sheet T11: count of ticket ids per problem category and problem, with no priority column
        /// and the closed flag as a page filter.
        /// </summary>
        private void getPivotTable11()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable11", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGINCIDENTCATEGORYNUMBER, "T11");
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEM);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGTICKETID);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldCountFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCOUNTOFTICKETID);
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEMCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEM, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T11", "G11");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        /// <summary>
        /// Sheet T10: rate per problem category and problem, with priority across the columns,
        /// DataFieldSumFunctionForFirst and no page field.
        /// </summary>
        private void getPivotTable10()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable12", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGINCIDENTCATEGORYRATE, "T10");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGPROBLEM);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGRATE);
                objExcelReport.DataFieldCaption("");
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.ShowDetail(cCommonVariables.objLang.LNGPROBLEMCATEGORY);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEMCATEGORY, XlSortOrder.xlAscending);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGPROBLEM, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T10", "G10");


            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        //Creating table with Users
        private void getPivotTable13()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable13", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                // Sheet T13: hours open per responsible person, with priority across the columns,
                // the closed flag as a page filter and the average function. It has a single row
                // field, so no ShowDetail call.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGRESPONSIBLEAVGHOURSOPEN, "T13");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGRESPONSIBLENAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldAverageFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGRESPONSIBLENAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T13", "G13");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        //Creating table with Users
        private void getPivotTable16()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable14", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {

                // Sheet T16: hours open per responsible person, with priority across the columns,
                // the closed flag as a page filter and DataFieldSumFunctionForFirst.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGRESPONSIBLEHOURS, "T16");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGRESPONSIBLENAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGHOURSOPEN);
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGAVGOFHOURSOPEN + " ");
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGRESPONSIBLENAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T16", "G16");

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        //Creating table with Users number
        private void getPivotTable15()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable15", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {
                // Sheet T15: count of ticket ids per responsible person, with no priority column
                // and the closed flag as a page filter.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGRESPONSIBLENUMBER, "T15");
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGRESPONSIBLENAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGTICKETID);
                objExcelReport.PivotTablePageField(cCommonVariables.objLang.LNGCLOSED);
                objExcelReport.DataFieldCountFunction();
                objExcelReport.DataFieldCaption(cCommonVariables.objLang.LNGCOUNTOFTICKETID);
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGRESPONSIBLENAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T15", "G15");



            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        //Creating table with Users rate
        private void getPivotTable14()
        {
            if (!cCommonFunctions.LogAndCheck("getPivotTable16", "LORDEVOSyncLoder.frmExceleReport", "", "")) return;
            try
            {

                // Sheet T14: rate per responsible person, with priority across the columns,
                // DataFieldSumFunctionForFirst, and no caption or page field.
                objExcelReport.getPivotTable(DataTableName, cCommonVariables.objLang.LNGRESPONSIBLERATE, "T14");
                objExcelReport.PivotTableColumnField(cCommonVariables.objLang.LNGPRIORITY);
                objExcelReport.PivotTableRowField(cCommonVariables.objLang.LNGRESPONSIBLENAME);
                objExcelReport.PivotTableDataField(cCommonVariables.objLang.LNGRATE);
                objExcelReport.DataFieldSumFunctionForFirst();
                objExcelReport.PivotTableRowFieldSorting(cCommonVariables.objLang.LNGRESPONSIBLENAME, XlSortOrder.xlAscending);
                objExcelReport.PivotChart("T14", "G14");


            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling  = new cErrorHandling(new StackTrace(1, true), ex, false);
                GC.Collect();
            }

        }
        #endregion
        /// <summary>
        /// On each repaint, draws a 2-pixel black outline around DisplayRectangle over the
        /// stretched background image.
        /// </summary>
        private void frmExcelReport_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(new Pen(Color.Black, 2), DisplayRectangle);
        }
    }
}
