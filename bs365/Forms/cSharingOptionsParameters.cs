using System;

namespace bs365.SharingOptions
{
    /// <summary>
    /// Settings of the sharing options form (frmDbOptions) that the program sets before showing
    /// it: which ways of sharing are offered, the default SQL Server database name and the
    /// messages for missing entries.
    /// </summary>
    public static class cSharingOptionsParameters
    {
        #region Enums

        /// <summary>Ways of sharing the form offers.</summary>
        public enum enSharingOption
        {
            All = 0,
            Access = 1,
            SQLServer = 2
        }

        #endregion

        #region Parameters

        /// <summary>Ways of sharing offered.</summary>
        public static enSharingOption SharingOptionVisibility = enSharingOption.All;

        /// <summary>Name proposed for the SQL Server database.</summary>
        public static string strSQLDBName = "";

        public static string strMessagetoEnterSQLServerName = "";
        public static string strMessagetoEnterDatabaseName = "";
        public static string strMessageToEnterUserName = "";
        public static string strMessageTOEnteryPassword = "";

        #endregion
    }
}
