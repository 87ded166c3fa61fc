using System;

namespace bs365
{
    /// <summary>
    /// A date column of an Excel report's data table: the columns it covers (e.g. "I:I") and
    /// whether its cells show the time too (FullDateFormat) or the date alone.
    /// </summary>
    public class cExcelDate
    {
        #region Properties

        /// <summary>Excel address of the column(s), e.g. "I:I".</summary>
        public string ColumnRange { get; set; }

        /// <summary>True: date and time; false: date only.</summary>
        public bool FullDateFormat { get; set; }

        #endregion

        #region Constructor

        public cExcelDate()
        {
            ColumnRange = "";
            FullDateFormat = false;
        }

        #endregion
    }
}
