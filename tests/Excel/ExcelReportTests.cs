/*
 * Builds a new help desk holding one caller and one ticket, runs the Excel report and opens the
 * workbook it writes with ClosedXML. Columns of the "Table" sheet are found by their header
 * captions from the language object, so the checks hold whatever the column order is. The test
 * checks the single data row's values, the cell types and formats of both dates, and the two extra
 * sheets. The report file is deleted before and after the run, so a workbook left from an earlier
 * run can never satisfy it.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Xunit;

namespace LORDEVO.Tests.Excel
{
    /// <summary>S13: the Excel report written as a workbook.</summary>
    [Collection("Outlook")]
    public class ExcelReportTests
    {
        [Fact]
        public void TheReportWorkbookHoldsARowPerTicket()
        {
            // A fresh help desk means the report can hold only the ticket added below; the empty
            // row 3 check depends on this.
            HelpDeskPlace.NewHelpDesk();
            cDataLayer objData = cCommonVariables.objDataLayer;
            // The caller returned by AddEditCaller is the one attached to the ticket, and its name
            // is expected back in the caller-name column.
            cCaller objCaller = objData.AddEditCaller(new cCaller { FullName = "Ann Caller", Email = "ann@example.org", Category = "Staff" });
            cTicket objTicket = new cTicket();
            objTicket.Subject = "Printer broken";
            objTicket.Description = "It does not print";
            objTicket.Caller = objCaller;
            objTicket.TicketStatus = "Open";
            // The created date carries a time of day, so both the value and the date-time number
            // format are tested; the due date is a plain date.
            objTicket.DateCreated = new DateTime(2026, 3, 2, 9, 30, 0);
            objTicket.DueDate = new DateTime(2026, 3, 4);
            Assert.True(objData.AddEditTicket(objTicket));

            // The report is written next to the program, as the sync program writes it.
            string strReport = Path.Combine(System.Windows.Forms.Application.StartupPath, "FolderHelpDeskReports.xlsx");
            // Removing any earlier report first means the file opened below can only have been
            // written by this run.
            File.Delete(strReport);
            try
            {
                new frmExcelReport().createExcelReport();
                using (XLWorkbook objBook = new XLWorkbook(strReport))
                {
                    IXLWorksheet objSheet = objBook.Worksheet("Table");
                    IXLRow objHeader = objSheet.Row(1);
                    // Finds the row 1 cell whose text equals the caption and returns the row 2
                    // cell in the same column; if the subject caption sits in column C, the result
                    // is C2. First throws when no header matches, which fails the test.
                    Func<string, IXLCell> fncCell = strCaption => objSheet.Row(2).Cell(objHeader.CellsUsed().First(objCell => objCell.GetString() == strCaption).Address.ColumnNumber);
                    Assert.Equal("Printer broken", fncCell(cCommonVariables.objLang.LNGSUBJECT).GetString());
                    // The ticket ID is compared as the cell's text.
                    Assert.Equal(objTicket.TicketID, fncCell(cCommonVariables.objLang.LNGTICKETID).GetString());
                    Assert.Equal("Ann Caller", fncCell(cCommonVariables.objLang.LNGCALLERNAME).GetString());
                    Assert.Equal(objTicket.DateCreated, fncCell(cCommonVariables.objLang.LNGCREATEDDATE).GetDateTime());
                    Assert.Equal("dd-mm-yyyy hh:mm", fncCell(cCommonVariables.objLang.LNGCREATEDDATE).Style.NumberFormat.Format);
                    // DateValue gives the due date as a date, so the column's short date format holds
                    Assert.Equal(XLDataType.DateTime, fncCell(cCommonVariables.objLang.LNGDUEDATE).DataType);
                    Assert.Equal(objTicket.DueDate, fncCell(cCommonVariables.objLang.LNGDUEDATE).GetDateTime());
                    // An empty third row shows that exactly one ticket row was written under the
                    // header.
                    Assert.True(objSheet.Row(3).IsEmpty());
                    // Besides "Table", the workbook must also hold a sheet named by the home
                    // caption and a sheet named "T16".
                    Assert.True(objBook.Worksheets.Contains(cCommonVariables.objLang.LNGHOME));
                    Assert.True(objBook.Worksheets.Contains("T16"));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so the workbook never stays beside the
                // program.
                File.Delete(strReport);
            }
        }
    }
}
