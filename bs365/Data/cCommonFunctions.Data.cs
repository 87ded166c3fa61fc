using System;
using System.Diagnostics;

namespace bs365
{
    /// <summary>
    /// Database part of the common functions: the column types the database classes create and
    /// the column type text each database engine takes for them.
    /// </summary>
    public static partial class cCommonFunctions
    {
        #region Database column types

        /// <summary>
        /// Column types for new columns. Several names stand for one type, as the parts name them
        /// differently.
        /// </summary>
        public enum MSAccessDatabaseType
        {
            dbBoolean = 1,
            acdbBool = 1,
            dbtBoolean = 1,

            dbInteger = 3,

            dbLong = 4,
            acdbInt = 4,
            dbtLong = 4,
            dbtInt = 4,
            WholeNumber = 4,

            dbCurrency = 5,

            dbSingle = 6,

            dbNumber1 = 7,

            dbDate = 8,
            acdbDate = 8,
            dbtDate = 8,

            dbText = 10,
            acdbText = 10,
            dbtText = 10,
            Text = 10,
            ShortText = 10,
            DatabaseDAO36 = 10,

            dbLongBinary = 11,

            dbMemo = 12,

            dbChar = 18,

            dbSmallInt = 19
        }

        /// <summary>
        /// Access (Jet) DDL type of a column. A text column takes its size (255 when none is
        /// given) or becomes a memo when blnMemo is set.
        /// </summary>
        internal static string GetAccessColumnType(MSAccessDatabaseType objType, int intSize, bool blnMemo)
        {
            if (!LogAndCheck("GetAccessColumnType", "bs365.cCommonFunctions")) return "";

            if (intSize <= 0 || intSize > 255)
            {
                intSize = 255;
            }

            switch (objType)
            {
                case MSAccessDatabaseType.dbBoolean:
                    return "YESNO";
                case MSAccessDatabaseType.dbInteger:
                case MSAccessDatabaseType.dbLong:
                    return "LONG";
                case MSAccessDatabaseType.dbSmallInt:
                    return "SHORT";
                case MSAccessDatabaseType.dbCurrency:
                    return "CURRENCY";
                case MSAccessDatabaseType.dbSingle:
                    return "SINGLE";
                case MSAccessDatabaseType.dbNumber1:
                    return "DOUBLE";
                case MSAccessDatabaseType.dbDate:
                    return "DATETIME";
                // Long binary columns hold the long texts (HTML bodies, lists) the parts write as
                // strings, so they are memo columns.
                case MSAccessDatabaseType.dbLongBinary:
                case MSAccessDatabaseType.dbMemo:
                    return "MEMO";
                case MSAccessDatabaseType.dbText:
                case MSAccessDatabaseType.dbChar:
                default:
                    if (blnMemo)
                    {
                        return "MEMO";
                    }
                    return "TEXT(" + intSize + ")";
            }
        }

        /// <summary>
        /// SQL Server DDL type of a column, for the same types as GetAccessColumnType.
        /// </summary>
        internal static string GetSQLServerColumnType(MSAccessDatabaseType objType, int intSize, bool blnMemo)
        {
            if (!LogAndCheck("GetSQLServerColumnType", "bs365.cCommonFunctions")) return "";

            if (intSize <= 0 || intSize > 4000)
            {
                intSize = 255;
            }

            switch (objType)
            {
                case MSAccessDatabaseType.dbBoolean:
                    return "bit";
                case MSAccessDatabaseType.dbInteger:
                case MSAccessDatabaseType.dbLong:
                    return "int";
                case MSAccessDatabaseType.dbSmallInt:
                    return "smallint";
                case MSAccessDatabaseType.dbCurrency:
                    return "money";
                case MSAccessDatabaseType.dbSingle:
                    return "real";
                case MSAccessDatabaseType.dbNumber1:
                    return "float";
                case MSAccessDatabaseType.dbDate:
                    return "datetime";
                case MSAccessDatabaseType.dbLongBinary:
                case MSAccessDatabaseType.dbMemo:
                    return "nvarchar(max)";
                case MSAccessDatabaseType.dbText:
                case MSAccessDatabaseType.dbChar:
                default:
                    if (blnMemo)
                    {
                        return "nvarchar(max)";
                    }
                    return "nvarchar(" + intSize + ")";
            }
        }

        #endregion
    }
}
