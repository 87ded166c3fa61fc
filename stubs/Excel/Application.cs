// Stands in for Excel's interop assembly (Microsoft.Office.Interop.Excel): the application and
// its workbooks. A workbook is a ClosedXML workbook in memory, written as .xlsx by SaveAs/Save;
// making the application visible opens the saved files with the desktop's program for .xlsx
// files, where the machine has one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private bool blnVisible;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        public bool DisplayAlerts { get; set; } = true;

        public bool ScreenUpdating { get; set; } = true;

        public bool Visible
        {
            get => blnVisible;
            set
            {
                bool blnShow = value && !blnVisible;
                blnVisible = value;
                if (!blnShow) return;
                foreach (Workbook objWorkbook in Workbooks)
                {
                    if (objWorkbook.Path == null || !File.Exists(objWorkbook.Path)) continue;
                    try
                    {
                        Process.Start(new ProcessStartInfo(objWorkbook.Path) { UseShellExecute = true });
                    }
                    catch
                    {
                        // No program for .xlsx files here: the file stays on disk for the user to open.
                    }
                }
            }
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> lstWorkbooks = new List<Workbook>();

        internal Workbooks(Application objApplication)
        {
            Application = objApplication;
        }

        public Application Application { get; }

        /// <summary>A new workbook with one empty sheet, as Excel makes it.</summary>
        public Workbook Add(object Template = null)
        {
            var objBook = new XLWorkbook();
            objBook.Worksheets.Add("Sheet1");
            var objWorkbook = new Workbook(Application, objBook, null, "Book" + (lstWorkbooks.Count + 1));
            lstWorkbooks.Add(objWorkbook);
            return objWorkbook;
        }

        /// <summary>Reads an .xlsx file.</summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null)
        {
            string strPath = Workbook.LocalPath(Filename);
            if (!File.Exists(strPath)) throw new FileNotFoundException("'" + Filename + "' could not be found.", Filename);
            var objBook = new XLWorkbook(strPath);
            var objWorkbook = new Workbook(Application, objBook, strPath, System.IO.Path.GetFileName(strPath));
            lstWorkbooks.Add(objWorkbook);
            return objWorkbook;
        }

        public IEnumerator GetEnumerator() => lstWorkbooks.ToList().GetEnumerator();
    }
}
