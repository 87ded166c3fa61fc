using bs365;

namespace LORDEVOCommonCodes
{
    public partial class frmExcelReport
    {
        /// <summary>The workbook createExcelReport builds (or refreshes) and shows.</summary>
        private cExcelReportWithNewDesign objExcelReport;
    }
}
