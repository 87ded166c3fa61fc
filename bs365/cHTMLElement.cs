namespace bs365
{
    /// <summary>
    /// A form control found in an HTML page: its id and its kind.
    /// </summary>
    public class cHTMLElement
    {
        #region Enums

        /// <summary>Kinds of form control.</summary>
        public enum HTMLTagType
        {
            InputText = 0,
            Select = 1,
            TextArea = 2
        }

        #endregion

        #region Properties

        /// <summary>The id of the element.</summary>
        public string Id { get; set; }

        /// <summary>The kind of control.</summary>
        public HTMLTagType Type { get; set; }

        #endregion
    }
}
