// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): tables (list objects)
// over ClosedXML tables.
using System;
using System.Collections;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class ListObjects : IEnumerable
    {
        private readonly Worksheet objSheet;

        internal ListObjects(Worksheet objWorksheet)
        {
            objSheet = objWorksheet;
        }

        /// <summary>Makes a table of a range; its first row holds the headers (xlYes or xlGuess).</summary>
        public ListObject Add(XlListObjectSourceType SourceType = XlListObjectSourceType.xlSrcRange, object Source = null,
                              object LinkSource = null, XlYesNoGuess XlListObjectHasHeaders = XlYesNoGuess.xlGuess, object Destination = null)
        {
            var objRange = Source as Range;
            if (objRange == null) throw new ArgumentException("The source of a table must be a range.");
            if (XlListObjectHasHeaders == XlYesNoGuess.xlNo) throw new NotSupportedException("A table without headers is not made here.");
            IXLTable objTable = objRange.XLRange.CreateTable();
            return new ListObject(objSheet, objTable);
        }

        public IEnumerator GetEnumerator() => objSheet.Sheet.Tables.Select(t => new ListObject(objSheet, t)).ToList().GetEnumerator();
    }

    public class ListObject
    {
        private readonly Worksheet objSheet;

        internal ListObject(Worksheet objWorksheet, IXLTable objTable)
        {
            objSheet = objWorksheet;
            Table = objTable;
        }

        internal IXLTable Table { get; }

        public string Name
        {
            get => Table.Name;
            set => Table.Name = value;
        }

        /// <summary>The rows under the header row.</summary>
        public Range DataBodyRange => new Range(objSheet, Table.DataRange.AsRange());

        public object TableStyle
        {
            get => Table.Theme.Name;
            set => Table.Theme = XLTableTheme.FromName(Convert.ToString(value)) ?? Table.Theme;
        }

        /// <summary>Moves the table's edges to the given range (same header row).</summary>
        public void Resize(Range Range)
        {
            Table.Resize(Range.XLRange);
        }
    }
}
