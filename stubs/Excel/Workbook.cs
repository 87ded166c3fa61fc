// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): a workbook and its
// sheets, over a ClosedXML workbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Dictionary<IXLWorksheet, Worksheet> dicSheets = new Dictionary<IXLWorksheet, Worksheet>();
        private readonly PivotCaches objPivotCaches;

        internal Workbook(Application objApplication, XLWorkbook objBook, string strPath, string strName)
        {
            Application = objApplication;
            Book = objBook;
            Path = strPath;
            Name = strName;
            Worksheets = new Sheets(this);
            objPivotCaches = new PivotCaches(this);
        }

        internal XLWorkbook Book { get; }

        /// <summary>The file the workbook was read from or saved to; null until then.</summary>
        internal string Path { get; private set; }

        public Application Application { get; }

        public string Name { get; private set; }

        public string FullName => Path ?? Name;

        public Sheets Worksheets { get; }

        public PivotCaches PivotCaches() => objPivotCaches;

        public void SaveAs(object Filename)
        {
            string strPath = LocalPath(Convert.ToString(Filename));
            Book.SaveAs(strPath);
            Path = strPath;
            Name = System.IO.Path.GetFileName(strPath);
        }

        public void Save()
        {
            if (Path == null) throw new InvalidOperationException("The workbook has no file yet: use SaveAs.");
            Book.Save();
        }

        internal Worksheet Wrap(IXLWorksheet objSheet)
        {
            if (objSheet == null) return null;
            if (!dicSheets.TryGetValue(objSheet, out Worksheet objWrapper))
            {
                objWrapper = new Worksheet(this, objSheet);
                dicSheets[objSheet] = objWrapper;
            }
            return objWrapper;
        }

        /// <summary>The code writes Windows paths; on this machine a backslash separates folders too.</summary>
        internal static string LocalPath(string strPath)
        {
            if (string.IsNullOrEmpty(strPath)) throw new ArgumentException("No file name given.");
            if (System.IO.Path.DirectorySeparatorChar != '\\') strPath = strPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return strPath;
        }
    }

    /// <summary>The sheets of a workbook, numbered from 1 in tab order.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook objWorkbook;

        internal Sheets(Workbook objBook)
        {
            objWorkbook = objBook;
        }

        public int Count => objWorkbook.Book.Worksheets.Count;

        /// <summary>A sheet by its name or its number (from 1).</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public object this[object Index]
        {
            get
            {
                if (Index is string strName)
                {
                    if (!objWorkbook.Book.Worksheets.TryGetWorksheet(strName, out IXLWorksheet objNamed))
                        throw new ArgumentException("There is no sheet named '" + strName + "'.");
                    return objWorkbook.Wrap(objNamed);
                }
                int intIndex = Convert.ToInt32(Index);
                if (intIndex < 1 || intIndex > Count) throw new ArgumentOutOfRangeException(nameof(Index));
                return objWorkbook.Wrap(objWorkbook.Book.Worksheet(intIndex));
            }
        }

        /// <summary>Adds a sheet before or after the sheet given (before the first when none is).</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int intPosition = 1;
            if (Before is Worksheet objBefore) intPosition = objBefore.Index;
            else if (After is Worksheet objAfter) intPosition = objAfter.Index + 1;
            int intNumber = this.Count + 1;
            while (objWorkbook.Book.Worksheets.Contains("Sheet" + intNumber)) intNumber++;
            IXLWorksheet objSheet = objWorkbook.Book.Worksheets.Add("Sheet" + intNumber, intPosition);
            return objWorkbook.Wrap(objSheet);
        }

        public IEnumerator GetEnumerator() =>
            objWorkbook.Book.Worksheets.OrderBy(s => s.Position).Select(s => objWorkbook.Wrap(s)).ToList().GetEnumerator();
    }
}
