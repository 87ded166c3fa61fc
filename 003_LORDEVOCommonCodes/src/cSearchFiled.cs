namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Represents a searchable field in LORDEVO, with its display name, value name, data type, and optional LORDEVO property flag.
    /// </summary>
    public class cSearchFiled
    {
        /// <summary>
        /// Gets or sets the display name shown in the UI.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the internal field name used in queries.
        /// </summary>
        public string ValueName { get; set; }

        /// <summary>
        /// Gets or sets the data type used for filtering and validation.
        /// </summary>
        public cCommonVariables.SearchDataType FieldDataType;

        /// <summary>
        /// Gets or sets whether this field is an LORDEVO/PFHD custom property.
        /// </summary>
        public bool IsPFHDFiled { get; set; }

        /// <summary>
        /// Marks a field kept in the search definition but not offered to the user; the shown code
        /// sets no other behaviour for it, so any filtering on it happens where the list is used.
        /// </summary>
        public bool IsHiddenField { get; set; }

    }
}
