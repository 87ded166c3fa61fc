// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): a worksheet over a
// ClosedXML worksheet.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal Worksheet(Workbook objWorkbook, IXLWorksheet objSheet)
        {
            Parent = objWorkbook;
            Sheet = objSheet;
            ListObjects = new ListObjects(this);
            Hyperlinks = new Hyperlinks(this);
            Shapes = new Shapes(this);
            Charts = new ChartObjects(this);
        }

        internal IXLWorksheet Sheet { get; }

        internal ChartObjects Charts { get; }

        public Workbook Parent { get; }

        public string Name
        {
            get => Sheet.Name;
            set => Sheet.Name = value;
        }

        /// <summary>Tab position, from 1.</summary>
        public int Index => Sheet.Position;

        public ListObjects ListObjects { get; }

        public Hyperlinks Hyperlinks { get; }

        public Shapes Shapes { get; }

        /// <summary>A range by address ("A1", "B2:D5", "I:I"), or the block between two cells or addresses.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            IXLRange objFirst = Resolve(Cell1);
            if (Cell2 == null || Cell2 == Type.Missing) return new Range(this, objFirst);
            IXLRange objSecond = Resolve(Cell2);
            int intTop = Math.Min(objFirst.RangeAddress.FirstAddress.RowNumber, objSecond.RangeAddress.FirstAddress.RowNumber);
            int intLeft = Math.Min(objFirst.RangeAddress.FirstAddress.ColumnNumber, objSecond.RangeAddress.FirstAddress.ColumnNumber);
            int intBottom = Math.Max(objFirst.RangeAddress.LastAddress.RowNumber, objSecond.RangeAddress.LastAddress.RowNumber);
            int intRight = Math.Max(objFirst.RangeAddress.LastAddress.ColumnNumber, objSecond.RangeAddress.LastAddress.ColumnNumber);
            return new Range(this, Sheet.Range(intTop, intLeft, intBottom, intRight));
        }

        private IXLRange Resolve(object objCell)
        {
            if (objCell is Range objRange) return objRange.XLRange;
            return Sheet.Range(Convert.ToString(objCell));
        }

        /// <summary>Without an index, the sheet's pivot tables; with a name or number (from 1), one of them.</summary>
        public object PivotTables(object Index = null)
        {
            var objTables = new PivotTables(this);
            if (Index == null || Index == Type.Missing) return objTables;
            return objTables.Item(Index);
        }

        /// <summary>Without an index, the sheet's charts; with a name or number (from 1), one of them.</summary>
        public object ChartObjects(object Index = null)
        {
            if (Index == null || Index == Type.Missing) return Charts;
            return Charts.Item(Index);
        }

        public void Delete()
        {
            if (Parent.Book.Worksheets.Count <= 1) throw new InvalidOperationException("A workbook must contain at least one visible worksheet.");
            Sheet.Delete();
        }
    }
}
