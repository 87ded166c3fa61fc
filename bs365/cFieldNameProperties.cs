namespace bs365
{
    /// <summary>
    /// Names the field (property) of a row that a list shows.
    /// </summary>
    public class cFieldNameProperties
    {
        #region Properties

        /// <summary>Name of the field.</summary>
        public string Name { get; set; }

        #endregion
    }
}
