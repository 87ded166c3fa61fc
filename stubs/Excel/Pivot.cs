// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): pivot caches, pivot
// tables and their fields over ClosedXML's pivot tables. The file keeps each table's layout
// (row, column, page and data fields, functions, captions, label sorting, collapsed items); the
// cells of a pivot table are laid out by the spreadsheet program when it opens the file (the
// cache is marked to refresh on load), as ClosedXML writes no laid-out pivot cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class PivotCaches
    {
        private readonly Workbook objWorkbook;
        private readonly Dictionary<string, PivotCache> dicCaches = new Dictionary<string, PivotCache>(StringComparer.OrdinalIgnoreCase);

        internal PivotCaches(Workbook objBook)
        {
            objWorkbook = objBook;
        }

        /// <summary>A cache over a table (by its name), a range address or a Range; one cache per source.</summary>
        public PivotCache Create(XlPivotTableSourceType SourceType, object SourceData = null, object Version = null)
        {
            IXLRange objSource;
            string strKey;
            if (SourceData is Range objRange)
            {
                objSource = objRange.XLRange;
                strKey = objRange.Worksheet.Name + "!" + objRange.Address;
            }
            else
            {
                strKey = Convert.ToString(SourceData);
                objSource = FindTable(strKey);
                if (objSource == null)
                {
                    objSource = objWorkbook.Book.Range(strKey);
                    if (objSource == null) throw new ArgumentException("The pivot table's source '" + strKey + "' is not a table or range of the workbook.");
                }
            }
            if (!dicCaches.TryGetValue(strKey, out PivotCache objCache))
            {
                objCache = new PivotCache(objWorkbook.Book.PivotCaches.Add(objSource), objSource);
                dicCaches[strKey] = objCache;
            }
            return objCache;
        }

        private IXLTable FindTable(string strName)
        {
            foreach (IXLWorksheet objSheet in objWorkbook.Book.Worksheets)
            {
                if (objSheet.Tables.TryGetTable(strName, out IXLTable objTable)) return objTable;
            }
            return null;
        }

        /// <summary>
        /// Only caches made by Create on this collection are found, so a pivot table whose cache
        /// came from anywhere else, such as a workbook read by Open, gets null from
        /// PivotTable.PivotCache here, whereas Excel always returns the table's cache.
        /// </summary>
        internal PivotCache Find(IXLPivotCache objCache) => dicCaches.Values.FirstOrDefault(c => c.Cache == objCache);

    }

    public class PivotCache
    {
        internal PivotCache(IXLPivotCache objCache, IXLRange objSource)
        {
            Cache = objCache;
            Source = objSource;
            Cache.SetRefreshDataOnOpen(true);
        }

        internal IXLPivotCache Cache { get; }

        /// <summary>The source range, when the cache was made in this session.</summary>
        internal IXLRange Source { get; }

        /// <summary>Makes a pivot table at the first cell of the destination range.</summary>
        public PivotTable CreatePivotTable(object TableDestination, object TableName = null, object ReadData = null, object DefaultVersion = null)
        {
            var objRange = TableDestination as Range;
            if (objRange == null) throw new ArgumentException("The destination of a pivot table must be a range.");
            Worksheet objSheet = objRange.Worksheet;
            IXLCell objCell = objRange.XLRange.FirstCell();
            string strName = TableName == null || TableName == Type.Missing ? null : Convert.ToString(TableName);
            if (string.IsNullOrEmpty(strName))
            {
                int intNumber = 1;
                while (objSheet.Sheet.PivotTables.Contains("PivotTable" + intNumber)) intNumber++;
                strName = "PivotTable" + intNumber;
            }
            IXLPivotTable objPivot = objSheet.Sheet.PivotTables.Add(strName, objCell, Cache);
            return new PivotTable(objSheet, objPivot);
        }
    }

    public class PivotTables : IEnumerable
    {
        private readonly Worksheet objSheet;

        internal PivotTables(Worksheet objWorksheet)
        {
            objSheet = objWorksheet;
        }

        public int Count => objSheet.Sheet.PivotTables.Count();

        public PivotTable Item(object Index)
        {
            IXLPivotTable objPivot = Index is string strName
                ? objSheet.Sheet.PivotTables.PivotTable(strName)
                : objSheet.Sheet.PivotTables.ElementAt(Convert.ToInt32(Index) - 1);
            return new PivotTable(objSheet, objPivot);
        }

        public IEnumerator GetEnumerator() => objSheet.Sheet.PivotTables.Select(p => new PivotTable(objSheet, p)).ToList().GetEnumerator();
    }

    public class PivotTable
    {
        internal PivotTable(Worksheet objWorksheet, IXLPivotTable objPivot)
        {
            Worksheet = objWorksheet;
            Pivot = objPivot;
        }

        internal IXLPivotTable Pivot { get; }

        internal Worksheet Worksheet { get; }

        public string Name
        {
            get => Pivot.Name;
            set => Pivot.Name = value;
        }

        /// <summary>The cell the table starts at (its laid-out size is known only to the program showing it).</summary>
        public Range TableRange1 => new Range(Worksheet, Pivot.TargetCell.AsRange());

        public PivotCache PivotCache() => Worksheet.Parent.PivotCaches().Find(Pivot.PivotCache);

        /// <summary>Without an index, all source fields; with a name or number (from 1), one field (a data field by its caption too).</summary>
        public object PivotFields(object Index = null)
        {
            var objFields = new PivotFields(Pivot.PivotCache.FieldNames.Select(n => new PivotField(this, n, null)).ToList());
            if (Index == null || Index == Type.Missing) return objFields;
            if (Index is string strName)
            {
                if (!Pivot.PivotCache.FieldNames.Contains(strName, StringComparer.OrdinalIgnoreCase))
                {
                    IXLPivotValue objValue = Pivot.Values.FirstOrDefault(v => string.Equals(v.CustomName, strName, StringComparison.OrdinalIgnoreCase));
                    if (objValue != null) return new PivotField(this, objValue.SourceName, objValue);
                    throw new ArgumentException("Unable to get the PivotFields property: the pivot table has no field '" + strName + "'.");
                }
            }
            return objFields.Item(Index);
        }

        /// <summary>The data fields, in the order they were added.</summary>
        public object DataFields => new PivotFields(Pivot.Values.Select(v => new PivotField(this, v.SourceName, v)).ToList());

        /// <summary>Adds a field to the data area. Without a function, a numeric field is summed and any other counted.</summary>
        public PivotField AddDataField(object Field, object Caption = null, object Function = null)
        {
            var objField = Field as PivotField ?? (PivotField)PivotFields(Field);
            XlConsolidationFunction enmFunction = Function == null || Function == Type.Missing
                ? DefaultFunction(objField.SourceName)
                : (XlConsolidationFunction)Convert.ToInt32(Function);
            string strCaption = Caption == null || Caption == Type.Missing
                ? PivotField.DefaultCaption(enmFunction, objField.SourceName)
                : Convert.ToString(Caption);
            string strUnique = strCaption;
            for (int intNumber = 2; Pivot.Values.Contains(strUnique); intNumber++) strUnique = strCaption + intNumber;
            IXLPivotValue objValue = Pivot.Values.Add(objField.SourceName, strUnique);
            objValue.SetSummaryFormula(PivotField.ToSummary(enmFunction));
            return new PivotField(this, objField.SourceName, objValue);
        }

        /// <summary>Reads the source again; row and column fields keep their sorting and collapsed state.</summary>
        public bool RefreshTable()
        {
            // ClosedXML's refresh resets the field settings of every pivot table on the same
            // cache, so they are taken over by hand.
            IXLPivotCache objCache = Pivot.PivotCache;
            var lstSaved = Worksheet.Parent.Book.Worksheets
                .SelectMany(s => s.PivotTables)
                .Where(p => p.PivotCache == objCache)
                .SelectMany(p => p.RowLabels.Concat(p.ColumnLabels).Select(f => new { Pivot = p, f.SourceName, f.SortType, f.Collapsed }))
                .ToList();
            objCache.Refresh();
            foreach (var objSaved in lstSaved)
            {
                IXLPivotTable objPivot = objSaved.Pivot;
                IXLPivotField objField = objPivot.RowLabels.Contains(objSaved.SourceName) ? objPivot.RowLabels.Get(objSaved.SourceName)
                    : objPivot.ColumnLabels.Contains(objSaved.SourceName) ? objPivot.ColumnLabels.Get(objSaved.SourceName) : null;
                if (objField == null) continue;
                objField.SetSort(objSaved.SortType);
                objField.SetCollapsed(objSaved.Collapsed);
            }
            return true;
        }

        private XlConsolidationFunction DefaultFunction(string strSource)
        {
            IXLRange objSource = PivotCache()?.Source;
            if (objSource == null) return XlConsolidationFunction.xlSum;
            IXLRangeRow objHeader = objSource.FirstRow();
            IXLCell objHeaderCell = objHeader.Cells().FirstOrDefault(c => string.Equals(c.GetString(), strSource, StringComparison.OrdinalIgnoreCase));
            if (objHeaderCell == null) return XlConsolidationFunction.xlSum;
            int intColumn = objHeaderCell.Address.ColumnNumber - objSource.RangeAddress.FirstAddress.ColumnNumber + 1;
            bool blnNumeric = objSource.Column(intColumn).Cells().Skip(1)
                .All(c => c.Value.Type == XLDataType.Blank || c.Value.Type == XLDataType.Number);
            return blnNumeric ? XlConsolidationFunction.xlSum : XlConsolidationFunction.xlCount;
        }
    }

    public class PivotFields : IEnumerable
    {
        private readonly List<PivotField> lstFields;

        internal PivotFields(List<PivotField> lstItems)
        {
            lstFields = lstItems;
        }

        public int Count => lstFields.Count;

        public PivotField Item(object Index)
        {
            if (Index is string strName)
            {
                PivotField objField = lstFields.FirstOrDefault(f => string.Equals(f.Name, strName, StringComparison.OrdinalIgnoreCase));
                if (objField == null) throw new ArgumentException("Unable to get the PivotFields property: no field '" + strName + "'.");
                return objField;
            }
            int intIndex = Convert.ToInt32(Index);
            // An index outside 1 to Count throws ArgumentOutOfRangeException in this stub, where
            // Excel's interop raises a COMException.
            if (intIndex < 1 || intIndex > lstFields.Count) throw new ArgumentOutOfRangeException(nameof(Index));
            return lstFields[intIndex - 1];
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public PivotField this[object Index] => Item(Index);

        public IEnumerator GetEnumerator() => lstFields.GetEnumerator();
    }

    /// <summary>A source field of a pivot table, or one of its data fields.</summary>
    public class PivotField
    {
        private readonly PivotTable objPivotTable;
        private readonly IXLPivotValue objValue;

        internal PivotField(PivotTable objTable, string strSource, IXLPivotValue objDataValue)
        {
            objPivotTable = objTable;
            SourceName = strSource;
            objValue = objDataValue;
        }

        private IXLPivotTable Pivot => objPivotTable.Pivot;

        public string SourceName { get; }

        /// <summary>A data field is named by its caption; any other field by its source.</summary>
        public string Name => objValue != null ? objValue.CustomName : SourceName;

        public XlPivotFieldOrientation Orientation
        {
            get
            {
                if (objValue != null) return XlPivotFieldOrientation.xlDataField;
                if (Pivot.RowLabels.Contains(SourceName)) return XlPivotFieldOrientation.xlRowField;
                if (Pivot.ColumnLabels.Contains(SourceName)) return XlPivotFieldOrientation.xlColumnField;
                if (Pivot.ReportFilters.Contains(SourceName)) return XlPivotFieldOrientation.xlPageField;
                if (Pivot.Values.Any(v => v.SourceName == SourceName)) return XlPivotFieldOrientation.xlDataField;
                return XlPivotFieldOrientation.xlHidden;
            }
            set
            {
                if (objValue != null)
                {
                    if (value == XlPivotFieldOrientation.xlHidden) Pivot.Values.Remove(objValue.CustomName);
                    return;
                }
                if (value == XlPivotFieldOrientation.xlDataField)
                {
                    objPivotTable.AddDataField(this);
                    return;
                }
                if (Pivot.RowLabels.Contains(SourceName)) Pivot.RowLabels.Remove(SourceName);
                if (Pivot.ColumnLabels.Contains(SourceName)) Pivot.ColumnLabels.Remove(SourceName);
                if (Pivot.ReportFilters.Contains(SourceName)) Pivot.ReportFilters.Remove(SourceName);
                switch (value)
                {
                    case XlPivotFieldOrientation.xlRowField: Pivot.RowLabels.Add(SourceName); break;
                    case XlPivotFieldOrientation.xlColumnField: Pivot.ColumnLabels.Add(SourceName); break;
                    case XlPivotFieldOrientation.xlPageField: Pivot.ReportFilters.Add(SourceName); break;
                }
            }
        }

        /// <summary>Summary function of a data field. A caption still at its default follows the function.</summary>
        public XlConsolidationFunction Function
        {
            get
            {
                RequireDataField();
                switch (objValue.SummaryFormula)
                {
                    case XLPivotSummary.Count: return XlConsolidationFunction.xlCount;
                    case XLPivotSummary.Average: return XlConsolidationFunction.xlAverage;
                    default: return XlConsolidationFunction.xlSum;
                }
            }
            set
            {
                RequireDataField();
                bool blnDefaultCaption = objValue.CustomName == DefaultCaption(Function, SourceName);
                objValue.SetSummaryFormula(ToSummary(value));
                if (blnDefaultCaption)
                {
                    string strCaption = DefaultCaption(value, SourceName);
                    if (!Pivot.Values.Contains(strCaption)) objValue.CustomName = strCaption;
                }
            }
        }

        public string Caption
        {
            get => objValue != null ? objValue.CustomName : AxisField()?.CustomName ?? SourceName;
            set
            {
                if (string.IsNullOrEmpty(value)) throw new ArgumentException("A field's caption cannot be empty.");
                if (objValue != null)
                {
                    if (Pivot.Values.Any(v => v != objValue && v.CustomName == value))
                        throw new ArgumentException("A data field named '" + value + "' already exists.");
                    objValue.CustomName = value;
                    return;
                }
                IXLPivotField objAxis = AxisField();
                if (objAxis == null) throw new InvalidOperationException("The field '" + SourceName + "' is not in the table.");
                objAxis.CustomName = value;
            }
        }

        /// <summary>Number format of a data field's values.</summary>
        public object NumberFormat
        {
            get
            {
                RequireDataField();
                return objValue.NumberFormat.Format;
            }
            set
            {
                RequireDataField();
                objValue.NumberFormat.SetFormat(Convert.ToString(value));
            }
        }

        /// <summary>Whether the items of a row or column field show their details (are expanded).</summary>
        public object ShowDetail
        {
            get => !RequireAxisField().Collapsed;
            set => RequireAxisField().SetCollapsed(!Convert.ToBoolean(value));
        }

        /// <summary>Sorts a row or column field by its own labels.</summary>
        public void AutoSort(int Order, string Field)
        {
            IXLPivotField objAxis = RequireAxisField();
            // Excel can sort a row or column field by the values of a data field; this stub throws
            // for any Field other than this field's own source name or caption, so it only ever
            // sorts by the field's labels.
            if (!string.IsNullOrEmpty(Field) && !string.Equals(Field, SourceName, StringComparison.OrdinalIgnoreCase) &&
                !string.Equals(Field, objAxis.CustomName, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Sorting by a data field is not written by the workbook package.");
            objAxis.SetSort(Order == (int)XlSortOrder.xlDescending ? XLPivotSortType.Descending : XLPivotSortType.Ascending);
        }

        private IXLPivotField AxisField()
        {
            if (Pivot.RowLabels.Contains(SourceName)) return Pivot.RowLabels.Get(SourceName);
            if (Pivot.ColumnLabels.Contains(SourceName)) return Pivot.ColumnLabels.Get(SourceName);
            if (Pivot.ReportFilters.Contains(SourceName)) return Pivot.ReportFilters.Get(SourceName);
            return null;
        }

        private IXLPivotField RequireAxisField()
        {
            IXLPivotField objAxis = objValue == null && !Pivot.ReportFilters.Contains(SourceName) ? AxisField() : null;
            if (objAxis == null) throw new InvalidOperationException("The field '" + Name + "' is not a row or column field.");
            return objAxis;
        }

        private void RequireDataField()
        {
            if (objValue == null) throw new InvalidOperationException("The field '" + SourceName + "' is not a data field.");
        }

        internal static XLPivotSummary ToSummary(XlConsolidationFunction enmFunction)
        {
            switch (enmFunction)
            {
                case XlConsolidationFunction.xlCount: return XLPivotSummary.Count;
                case XlConsolidationFunction.xlAverage: return XLPivotSummary.Average;
                // Only count and average have their own summaries here; any other function is
                // written as a sum, where Excel applies the function asked for, and the Function
                // getter likewise reports every other summary as xlSum.
                default: return XLPivotSummary.Sum;
            }
        }

        internal static string DefaultCaption(XlConsolidationFunction enmFunction, string strSource)
        {
            switch (enmFunction)
            {
                case XlConsolidationFunction.xlCount: return "Count of " + strSource;
                case XlConsolidationFunction.xlAverage: return "Average of " + strSource;
                default: return "Sum of " + strSource;
            }
        }
    }
}
