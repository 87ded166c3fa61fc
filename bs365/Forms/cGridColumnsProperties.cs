using System;

namespace bs365
{
    /// <summary>
    /// Description of one column of a grid built by clsAddGridToForm.
    /// </summary>
    public class cGridColumnsProperties
    {
        #region Enums

        /// <summary>
        /// Kind of column. Several names stand for one kind, as the programs name them differently.
        /// </summary>
        public enum ColumnType
        {
            General = 0,
            StringColumn = 0,
            GctText = 0,
            Colour = 1,
            ComboBox = 2,
            ComboboxColumn = 2,
            BooleanColumn = 3,
            GctDateTime = 4
        }

        /// <summary>
        /// Check of a cell's value when it is left. Integer: a whole number, an empty cell becomes
        /// 0; IntegerWithNoneAutomation: a whole number or nothing (an empty cell stays empty);
        /// EMail: an e-mail address or nothing; Double: a number or nothing.
        /// </summary>
        public enum ColumnValidation
        {
            None = 0,
            Integer = 1,
            IntegerWithNoneAutomation = 2,
            EMail = 3,
            Double = 4
        }

        #endregion

        #region Properties

        /// <summary>Header text of the column.</summary>
        public string ColumnCaption { get; set; }

        /// <summary>
        /// The column that names a row: its value before an edit is handed back as OriginalValue,
        /// and emptying it on a stored row deletes the row.
        /// </summary>
        public bool DeleteCriteria { get; set; }

        /// <summary>False when two rows may not have the same value in this column.</summary>
        public bool AllowDuplicate { get; set; }

        /// <summary>
        /// Name of the field in the rows' JSON; "Parent@bz365@Child" reads the field Child of the
        /// object in the field Parent.
        /// </summary>
        public string ColumnFieldName { get; set; }

        /// <summary>Width of the column in pixels.</summary>
        public int ColumnWidth { get; set; }

        /// <summary>True when the cells wrap their text on several lines.</summary>
        public bool AllowMultiline { get; set; }

        /// <summary>Kind of column.</summary>
        public ColumnType GridColumnType { get; set; }

        /// <summary>False for a column that is carried but not shown (for example the ID).</summary>
        public bool ColumnVisibility { get; set; }

        /// <summary>Check of the values entered.</summary>
        public ColumnValidation GridColumnValidation { get; set; }

        /// <summary>Values offered by a ComboBox column.</summary>
        public string[] ComboBoxValues { get; set; }

        /// <summary>Most characters a cell takes; 0 for no limit.</summary>
        public int CharacterLimit { get; set; }

        #endregion

        #region Constructor

        public cGridColumnsProperties()
        {
            ColumnCaption = "";
            ColumnFieldName = "";
            AllowDuplicate = true;
            ColumnVisibility = true;
            GridColumnType = ColumnType.General;
            GridColumnValidation = ColumnValidation.None;
        }

        #endregion
    }
}
