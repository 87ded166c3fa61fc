using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace bs365
{
    /// <summary>
    /// Where and how a product keeps its data: the kind of store, the connection string (or
    /// SharePoint site), the database name and the credentials.
    /// </summary>
    public class cConnectionInfo
    {
        #region Enums

        /// <summary>
        /// Kind of data store. Names that stand for one engine share one value.
        /// </summary>
        public enum DBConnectionType
        {
            // Access database (OleDb), in the product's network folder
            Access = 1,
            ACCESS = 1,
            MSAccess = 1,
            MSAccessDatabase = 1,
            dbtAccess = 1,
            OleDb = 1,
            Network = 1,
            Access2000 = 1,

            // SQL Server
            SQLServer = 2,
            SQLSERVER = 2,
            MSSql = 2,
            MSSQL = 2,
            LocalMsSQL = 2,
            dbtSQLServer = 2,
            sqlType = 2,

            // SharePoint lists
            SharePoint = 3,
            MSSharePoint = 3,
            SharePoint2007 = 3,

            WebFAQ = 4,
            DBDirect = 5,
            DBDisconnected = 6,
            DB2005 = 7,
            DB2000 = 8,
            CloudData = 9,
            Dynamics = 10,
            Liteonprem = 11,
            MySQLCloud = 12,
            Oracle = 13
        }

        #endregion

        #region Properties

        /// <summary>Kind of data store.</summary>
        public DBConnectionType ConnectionType { get; set; }

        /// <summary>Connection string of the database, or the address of the SharePoint site.</summary>
        public string StrConnectionDBPath { get; set; }

        /// <summary>Name of the (SQL Server) database.</summary>
        public string DatabaseName { get; set; }

        /// <summary>True when the SQL Server database is to be created.</summary>
        public bool IsNewDataBase { get; set; }

        /// <summary>User name for the database or SharePoint.</summary>
        public string DBUserName { get; set; }

        /// <summary>Password for the database or SharePoint (stored encrypted by the settings).</summary>
        public string DBPassword { get; set; }

        /// <summary>Domain of the SharePoint user.</summary>
        public string SPDomain { get; set; }

        /// <summary>How to sign in at SharePoint.</summary>
        public string SPAuthentication { get; set; }

        #endregion

        #region Constructor

        public cConnectionInfo()
        {
            StrConnectionDBPath = "";
            DatabaseName = "";
            DBUserName = "";
            DBPassword = "";
            SPDomain = "";
            SPAuthentication = "";
        }

        #endregion

        #region Methods

        /// <summary>
        /// Folder of the Access database file: the folder part of the Data Source of the
        /// connection string (strDatabaseFileName, e.g. "KBase.mdb", is taken off when it ends the
        /// path), without an end slash. "" when the connection string names no file.
        /// </summary>
        public string NetworkPath(string strDatabaseFileName)
        {
            if (!cCommonFunctions.LogAndCheck("NetworkPath", "bs365.cConnectionInfo")) return "";
            try
            {
                if (string.IsNullOrEmpty(StrConnectionDBPath)) return "";
                string strSource = StrConnectionDBPath.Trim();
                Match objMatch = Regex.Match(strSource, @"(?:^|;)\s*Data\s+Source\s*=\s*(?<src>""[^""]*""|[^;]*)", RegexOptions.IgnoreCase);
                if (objMatch.Success) strSource = objMatch.Groups["src"].Value.Trim().Trim('"');
                if (!string.IsNullOrEmpty(strDatabaseFileName) && strSource.EndsWith(strDatabaseFileName, StringComparison.OrdinalIgnoreCase))
                {
                    strSource = strSource.Substring(0, strSource.Length - strDatabaseFileName.Length);
                }
                else if (Regex.IsMatch(strSource, @"\.(mdb|accdb)$", RegexOptions.IgnoreCase))
                {
                    int intSlash = Math.Max(strSource.LastIndexOf('\\'), strSource.LastIndexOf('/'));
                    strSource = intSlash >= 0 ? strSource.Substring(0, intSlash) : "";
                }
                return strSource.TrimEnd('\\', '/');
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion
    }
}
