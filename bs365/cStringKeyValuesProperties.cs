namespace bs365
{
    /// <summary>
    /// A key/value pair being renamed or changed: the old key and value and the new ones.
    /// </summary>
    public class cStringKeyValuesProperties
    {
        #region Properties

        public string OldKey { get; set; }

        public string OldValue { get; set; }

        public string NewKey { get; set; }

        public string NewValue { get; set; }

        #endregion
    }
}
