namespace bs365
{
    /// <summary>One item of a SharePoint list that changed since the last sync, and how.</summary>
    public class cSharePointChangeItem
    {
        #region Enums

        /// <summary>Kind of change; DELETE is the same as DeleteObject.</summary>
        public enum SharePointAction
        {
            Add = 1,
            Edit = 2,
            DeleteObject = 3,
            DELETE = 3
        }

        #endregion

        #region Properties

        /// <summary>Id of the list item.</summary>
        public int ItemID { get; set; }

        public SharePointAction ActionType { get; set; }

        #endregion
    }
}
