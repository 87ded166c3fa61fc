// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): a range of cells over
// a ClosedXML range: values, number formats, fonts and column widths.
using System;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal Range(Worksheet objSheet, IXLRange objRange)
        {
            Worksheet = objSheet;
            XLRange = objRange;
        }

        internal IXLRange XLRange { get; }

        public Worksheet Worksheet { get; }

        public int Row => XLRange.RangeAddress.FirstAddress.RowNumber;

        public int Column => XLRange.RangeAddress.FirstAddress.ColumnNumber;

        public int Count => XLRange.RowCount() * XLRange.ColumnCount();

        public string Address => XLRange.RangeAddress.ToStringFixed();

        /// <summary>The block of the given size that starts at this range's first cell.</summary>
        public Range get_Resize(object RowSize = null, object ColumnSize = null)
        {
            int intRows = RowSize == null || RowSize == Type.Missing ? XLRange.RowCount() : Convert.ToInt32(RowSize);
            int intColumns = ColumnSize == null || ColumnSize == Type.Missing ? XLRange.ColumnCount() : Convert.ToInt32(ColumnSize);
            return new Range(Worksheet, Worksheet.Sheet.Range(Row, Column, Row + intRows - 1, Column + intColumns - 1));
        }

        public Range EntireColumn =>
            new Range(Worksheet, Worksheet.Sheet.Range(1, Column, XLHelper.MaxRowNumber, XLRange.RangeAddress.LastAddress.ColumnNumber));

        /// <summary>
        /// One value for one cell; an array [rows, columns] for several. Setting an array fills the
        /// cells from it; setting one value fills every cell with it. Dates read back as Excel's
        /// serial numbers.
        /// </summary>
        public object Value2
        {
            get
            {
                if (Count == 1) return ReadValue(XLRange.FirstCell());
                var arrValues = (object[,])Array.CreateInstance(typeof(object), new[] { XLRange.RowCount(), XLRange.ColumnCount() }, new[] { 1, 1 });
                for (int intRow = 1; intRow <= XLRange.RowCount(); intRow++)
                    for (int intColumn = 1; intColumn <= XLRange.ColumnCount(); intColumn++)
                        arrValues[intRow, intColumn] = ReadValue(XLRange.Cell(intRow, intColumn));
                return arrValues;
            }
            set
            {
                if (value is object[,] arrValues)
                {
                    int intRowBase = arrValues.GetLowerBound(0);
                    int intColumnBase = arrValues.GetLowerBound(1);
                    // A smaller array leaves the remaining cells as they were, while Excel fills
                    // them with #N/A.
                    int intRows = Math.Min(arrValues.GetLength(0), XLRange.RowCount());
                    int intColumns = Math.Min(arrValues.GetLength(1), XLRange.ColumnCount());
                    for (int intRow = 0; intRow < intRows; intRow++)
                        for (int intColumn = 0; intColumn < intColumns; intColumn++)
                            XLRange.Cell(intRow + 1, intColumn + 1).Value = ToCellValue(arrValues[intRow + intRowBase, intColumn + intColumnBase]);
                }
                else
                {
                    XLRange.Value = ToCellValue(value);
                }
            }
        }

        public object NumberFormat
        {
            get => XLRange.FirstCell().Style.NumberFormat.Format;
            set => Style.NumberFormat.Format = Convert.ToString(value);
        }

        /// <summary>The style of the cells; whole columns or rows are styled as such, not cell by cell.</summary>
        internal IXLStyle Style
        {
            get
            {
                IXLRangeAddress objAddress = XLRange.RangeAddress;
                int intFirstRow = objAddress.FirstAddress.RowNumber, intLastRow = objAddress.LastAddress.RowNumber;
                int intFirstColumn = objAddress.FirstAddress.ColumnNumber, intLastColumn = objAddress.LastAddress.ColumnNumber;
                bool blnAllRows = intFirstRow == 1 && intLastRow == XLHelper.MaxRowNumber;
                bool blnAllColumns = intFirstColumn == 1 && intLastColumn == XLHelper.MaxColumnNumber;
                if (blnAllRows && blnAllColumns) return Worksheet.Sheet.Style;
                if (blnAllRows) return Worksheet.Sheet.Columns(intFirstColumn, intLastColumn).Style;
                if (blnAllColumns) return Worksheet.Sheet.Rows(intFirstRow, intLastRow).Style;
                return XLRange.Style;
            }
        }

        public Font Font => new Font(this);

        /// <summary>Fits the widths of the range's columns to their contents.</summary>
        public object AutoFit()
        {
            Worksheet.Sheet.Columns(Column, XLRange.RangeAddress.LastAddress.ColumnNumber).AdjustToContents();
            return true;
        }

        public object ClearContents()
        {
            XLRange.Clear(XLClearOptions.Contents);
            return true;
        }

        private static object ReadValue(IXLCell objCell)
        {
            XLCellValue objValue = objCell.Value;
            switch (objValue.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return objValue.GetBoolean();
                case XLDataType.Number: return objValue.GetNumber();
                case XLDataType.DateTime: return objValue.GetDateTime().ToOADate();
                case XLDataType.TimeSpan: return objValue.GetTimeSpan().TotalDays;
                // Error cells read as text here, while Excel gives an error code number.
                default: return objValue.ToString();
            }
        }

        internal static XLCellValue ToCellValue(object objValue)
        {
            switch (objValue)
            {
                case null: return Blank.Value;
                case DBNull _: return Blank.Value;
                // Text starting with = is stored as text, while Excel takes it as a formula.
                case string strValue: return strValue;
                case bool blnValue: return blnValue;
                case DateTime dteValue: return dteValue;
                case TimeSpan tsValue: return tsValue;
                case double dblValue: return dblValue;
                case float _:
                case decimal _:
                case int _:
                case long _:
                case short _:
                case byte _:
                case uint _:
                case ulong _:
                case ushort _:
                case sbyte _:
                    return Convert.ToDouble(objValue);
                default: return objValue.ToString();
            }
        }
    }

    public class Font
    {
        private readonly Range objRange;

        internal Font(Range objOwner)
        {
            objRange = objOwner;
        }

        public object Bold
        {
            get => objRange.XLRange.FirstCell().Style.Font.Bold;
            set => objRange.Style.Font.Bold = Convert.ToBoolean(value);
        }

        public object Size
        {
            get => objRange.XLRange.FirstCell().Style.Font.FontSize;
            set => objRange.Style.Font.FontSize = Convert.ToDouble(value);
        }
    }
}
