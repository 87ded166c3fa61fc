using System;

namespace bs365
{
    /// <summary>
    /// A field the ticket search looks in: the name shown, the name of the Outlook property and
    /// whether it is a user property of the item or one of the item's own (Subject, Categories).
    /// </summary>
    public class cSearchFiled
    {
        #region Enums

        /// <summary>Kind of value the field holds.</summary>
        public enum SearchDataType
        {
            OLUserPropertyText = 1
        }

        #endregion

        #region Properties

        /// <summary>Name shown to the person (column header of the results).</summary>
        public string DisplayName { get; set; }

        /// <summary>Name of the Outlook property searched.</summary>
        public string ValueName { get; set; }

        /// <summary>Kind of value.</summary>
        public SearchDataType FieldDataType { get; set; }

        /// <summary>True for a user property of the item, false for the item's own property.</summary>
        public bool IsCustomField { get; set; }

        /// <summary>True for a field searched but not shown as a column of the results.</summary>
        public bool IsHiddenField { get; set; }

        #endregion

        #region Constructor

        public cSearchFiled()
        {
            DisplayName = "";
            ValueName = "";
            FieldDataType = SearchDataType.OLUserPropertyText;
        }

        #endregion
    }
}
