using System;

namespace bs365.KBase
{
    /// <summary>
    /// Names of the knowledge base's own Access database: its file and the tables whose presence
    /// makes the database usable.
    /// </summary>
    public static class cKBaseDataBase
    {
        #region Names

        /// <summary>File name of the knowledge base database in its network folder.</summary>
        public const string strDataBaseFileName = "KBase.mdb";

        /// <summary>Tables checked before the knowledge base database is used.</summary>
        public static readonly string[] arrstrVerifiedTables = new string[] { "tblCategories", "tblArticles", "tblTypes" };

        #endregion
    }
}
