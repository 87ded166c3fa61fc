// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): the enumerations the
// report code uses, with Excel's own values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSortOrder
    {
        xlAscending = 1,
        xlDescending = 2
    }

    public enum XlPivotFieldOrientation
    {
        xlHidden = 0,
        xlRowField = 1,
        xlColumnField = 2,
        xlPageField = 3,
        xlDataField = 4
    }

    public enum XlConsolidationFunction
    {
        xlAverage = -4106,
        xlCount = -4112,
        xlSum = -4157
    }

    public enum XlPivotTableSourceType
    {
        xlDatabase = 1
    }

    public enum XlListObjectSourceType
    {
        xlSrcRange = 1
    }

    public enum XlYesNoGuess
    {
        xlGuess = 0,
        xlYes = 1,
        xlNo = 2
    }

    public enum XlChartType
    {
        xlColumnClustered = 51
    }
}
