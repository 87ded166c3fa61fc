using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// Runs the parts' SQL on the database named by an OleDb connection string (an Access file, or
    /// a SQL Server through its OleDb provider): reads, writes, adding and dropping columns, and
    /// the checks of the tables and keys.
    /// </summary>
    public class cDataBaseCommands
    {
        #region Members

        /// <summary>OleDb connection string of the database.</summary>
        private string strConnectionString = "";

        /// <summary>
        /// Connection kept open by ExecuteCommandWithoutConClose (and ExecuteCommand with
        /// blnCloseConnection false) until CloseConnection.
        /// </summary>
        private OleDbConnection objConnection = null;

        /// <summary>The message of a failed primary key change is shown once.</summary>
        private bool blnPrimaryKeyMessageShown = false;

        #endregion

        #region Constructor

        public cDataBaseCommands(string _strConnectionString)
        {
            strConnectionString = _strConnectionString;
        }

        #endregion

        #region Connection

        /// <summary>
        /// Opens and closes a connection to the database. Returns true when it opens; an error of
        /// the open is thrown to the caller.
        /// </summary>
        public bool CheckConnection()
        {
            if (!cCommonFunctions.LogAndCheck("CheckConnection", "bs365.cDataBaseCommands", "", "")) return false;

            using (OleDbConnection objCheckConnection = new OleDbConnection(strConnectionString))
            {
                objCheckConnection.Open();
                bool blnOpen = (objCheckConnection.State == ConnectionState.Open);
                objCheckConnection.Close();
                return blnOpen;
            }
        }

        /// <summary>
        /// The kept connection, opened when it is not open yet.
        /// </summary>
        private OleDbConnection GetOpenConnection()
        {
            if (!cCommonFunctions.LogAndCheck("GetOpenConnection", "bs365.cDataBaseCommands", "", "")) return null;

            if (objConnection == null)
            {
                objConnection = new OleDbConnection(strConnectionString);
            }

            if (objConnection.State != ConnectionState.Open)
            {
                objConnection.Open();
            }

            return objConnection;
        }

        /// <summary>
        /// Closes the connection kept open by ExecuteCommandWithoutConClose.
        /// </summary>
        public void CloseConnection()
        {
            if (!cCommonFunctions.LogAndCheck("CloseConnection", "bs365.cDataBaseCommands", "", "")) return;

            try
            {
                if (objConnection != null)
                {
                    objConnection.Close();
                    objConnection.Dispose();
                    objConnection = null;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Closes the kept connection of a server database; the same as CloseConnection.
        /// </summary>
        public void CloseSqlConnection()
        {
            if (!cCommonFunctions.LogAndCheck("CloseSqlConnection", "bs365.cDataBaseCommands", "", "")) return;

            CloseConnection();
        }

        #endregion

        #region Read

        /// <summary>
        /// Fills a table with the rows of the SELECT. Returns null when the command fails.
        /// </summary>
        public DataTable GetDataTable(string strSQL)
        {
            if (!cCommonFunctions.LogAndCheck("GetDataTable", "bs365.cDataBaseCommands", "", strSQL)) return null;

            try
            {
                using (OleDbConnection objReadConnection = new OleDbConnection(strConnectionString))
                {
                    objReadConnection.Open();
                    DataTable objTable = new DataTable();
                    using (OleDbDataAdapter objAdapter = new OleDbDataAdapter(strSQL, objReadConnection))
                    {
                        objAdapter.Fill(objTable);
                    }
                    objReadConnection.Close();
                    return objTable;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                return null;
            }
        }

        /// <summary>
        /// Fills a table with the rows of the SELECT on the caller's connection and hands back the
        /// adapter with a command builder, so that the caller's Update writes the new and changed
        /// rows. The connection is left open, so GetNewAutoId can read the key of an added row on
        /// it; the caller closes it.
        /// </summary>
        public DataTable GetAddUpdateDataTable(string strSQL, ref OleDbDataAdapter objAdapter, OleDbConnection objAddUpdateConnection)
        {
            if (!cCommonFunctions.LogAndCheck("GetAddUpdateDataTable", "bs365.cDataBaseCommands", "", strSQL)) return null;

            if (objAddUpdateConnection.State != ConnectionState.Open)
            {
                objAddUpdateConnection.Open();
            }

            objAdapter = new OleDbDataAdapter(strSQL, objAddUpdateConnection);
            OleDbCommandBuilder objCommandBuilder = new OleDbCommandBuilder(objAdapter);
            // Column names such as Key and Value are reserved words, so every name is quoted.
            objCommandBuilder.QuotePrefix = "[";
            objCommandBuilder.QuoteSuffix = "]";

            DataTable objTable = new DataTable();
            objAdapter.Fill(objTable);
            return objTable;
        }

        /// <summary>
        /// Key of the row added last on the connection (the connection the adapter of
        /// GetAddUpdateDataTable wrote on). Returns 0 when there is none.
        /// </summary>
        public int GetNewAutoId(OleDbConnection objIdConnection)
        {
            if (!cCommonFunctions.LogAndCheck("GetNewAutoId", "bs365.cDataBaseCommands", "", "")) return 0;

            try
            {
                if (objIdConnection.State != ConnectionState.Open)
                {
                    objIdConnection.Open();
                }

                using (OleDbCommand objCommand = new OleDbCommand("SELECT @@IDENTITY", objIdConnection))
                {
                    object objId = objCommand.ExecuteScalar();
                    if (objId == null || objId == DBNull.Value)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(objId);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        #endregion

        #region Write

        /// <summary>
        /// Runs one command and closes the connection. Returns 0 when the command ran, -1 when it
        /// failed.
        /// </summary>
        public int ExecuteCommand(string strSQL)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteCommand", "bs365.cDataBaseCommands", "", strSQL)) return -1;

            if (ExecuteCommand(strSQL, true))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Runs one command on the kept connection, closing it afterwards when blnCloseConnection
        /// is set. Returns true when the command ran.
        /// </summary>
        public bool ExecuteCommand(string strSQL, bool blnCloseConnection)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteCommand", "bs365.cDataBaseCommands", "", strSQL)) return false;

            try
            {
                using (OleDbCommand objCommand = new OleDbCommand(strSQL, GetOpenConnection()))
                {
                    objCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                return false;
            }
            finally
            {
                if (blnCloseConnection)
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Runs one command and leaves the connection open for the next one; CloseConnection
        /// closes it. Returns 0 when the command ran, -1 when it failed.
        /// </summary>
        public int ExecuteCommandWithoutConClose(string strSQL)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteCommandWithoutConClose", "bs365.cDataBaseCommands", "", strSQL)) return -1;

            if (ExecuteCommand(strSQL, false))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Runs the commands one after the other on one connection (the batches of a script);
        /// empty ones are skipped. Stops and returns false at the first that fails.
        /// </summary>
        public bool excuteSQLCommands(string[] arrstrSQL)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", "bs365.cDataBaseCommands", "", "")) return false;

            string strCurrentSQL = "";
            try
            {
                using (OleDbConnection objScriptConnection = new OleDbConnection(strConnectionString))
                {
                    objScriptConnection.Open();
                    foreach (string strSQL in arrstrSQL)
                    {
                        if (String.IsNullOrEmpty(strSQL) || strSQL.Trim().Length == 0)
                        {
                            continue;
                        }

                        strCurrentSQL = strSQL;
                        using (OleDbCommand objCommand = new OleDbCommand(strSQL, objScriptConnection))
                        {
                            objCommand.ExecuteNonQuery();
                        }
                    }
                    objScriptConnection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strCurrentSQL);
                return false;
            }
        }

        /// <summary>
        /// Runs an insert with one binary parameter (a file's bytes) on the SQL Server of the
        /// connection string. Returns true when it ran.
        /// </summary>
        public bool InsertBinaryDatainSQLServer(string strSQL, SqlParameter objParameter)
        {
            if (!cCommonFunctions.LogAndCheck("InsertBinaryDatainSQLServer", "bs365.cDataBaseCommands", "", strSQL)) return false;

            try
            {
                using (SqlConnection objSqlConnection = new SqlConnection(GetSqlClientConnectionString()))
                {
                    objSqlConnection.Open();
                    using (SqlCommand objCommand = new SqlCommand(strSQL, objSqlConnection))
                    {
                        objCommand.Parameters.Add(objParameter);
                        objCommand.ExecuteNonQuery();
                        objCommand.Parameters.Clear();
                    }
                    objSqlConnection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                return false;
            }
        }

        /// <summary>
        /// The OleDb connection string without its OleDb-only keys, as SqlClient takes it.
        /// </summary>
        private string GetSqlClientConnectionString()
        {
            if (!cCommonFunctions.LogAndCheck("GetSqlClientConnectionString", "bs365.cDataBaseCommands", "", "")) return "";

            DbConnectionStringBuilder objBuilder = new DbConnectionStringBuilder();
            objBuilder.ConnectionString = strConnectionString;
            foreach (string strKey in new string[] { "Provider", "OLE DB Services", "Auto Translate", "Use Procedure for Prepare", "Use Encryption for Data", "Tag with column collation when possible" })
            {
                objBuilder.Remove(strKey);
            }
            return objBuilder.ConnectionString;
        }

        #endregion

        #region Database maintenance

        /// <summary>
        /// True when every table of the list can be read.
        /// </summary>
        public bool VerifyDataBase(List<string> lstTableNames)
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", "bs365.cDataBaseCommands", "", "")) return false;

            string strCurrentTable = "";
            try
            {
                using (OleDbConnection objVerifyConnection = new OleDbConnection(strConnectionString))
                {
                    objVerifyConnection.Open();
                    foreach (string strTable in lstTableNames)
                    {
                        strCurrentTable = strTable;
                        using (OleDbCommand objCommand = new OleDbCommand("SELECT * FROM [" + strTable + "] WHERE 1=0", objVerifyConnection))
                        using (OleDbDataReader objReader = objCommand.ExecuteReader())
                        {
                            objReader.Close();
                        }
                    }
                    objVerifyConnection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strCurrentTable);
                return false;
            }
        }

        /// <summary>
        /// Adds a column to a table on the caller's open connection. Returns true when it was added.
        /// </summary>
        public bool AddNewFields(string strTableName, string strFieldName, cCommonFunctions.MSAccessDatabaseType objFieldType, OleDbConnection objFieldConnection, cConnectionInfo.DBConnectionType objConnectionType)
        {
            if (!cCommonFunctions.LogAndCheck("AddNewFields", "bs365.cDataBaseCommands", "", strTableName + "." + strFieldName)) return false;

            string strSQL = "";
            try
            {
                strSQL = "ALTER TABLE [" + strTableName + "] ADD ";
                if (objConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                {
                    strSQL += "[" + strFieldName + "] " + cCommonFunctions.GetSQLServerColumnType(objFieldType, 255, false) + " NULL";
                }
                else
                {
                    strSQL += "COLUMN [" + strFieldName + "] " + cCommonFunctions.GetAccessColumnType(objFieldType, 255, false);
                }

                if (objFieldConnection.State != ConnectionState.Open)
                {
                    objFieldConnection.Open();
                }

                using (OleDbCommand objCommand = new OleDbCommand(strSQL, objFieldConnection))
                {
                    objCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                return false;
            }
        }

        /// <summary>
        /// Adds a column to a table. Returns true when it was added.
        /// </summary>
        public bool AddNewFields(string strTableName, string strFieldName, cCommonFunctions.MSAccessDatabaseType objFieldType, cConnectionInfo.DBConnectionType objConnectionType)
        {
            if (!cCommonFunctions.LogAndCheck("AddNewFields", "bs365.cDataBaseCommands", "", strTableName + "." + strFieldName)) return false;

            try
            {
                using (OleDbConnection objFieldConnection = new OleDbConnection(strConnectionString))
                {
                    objFieldConnection.Open();
                    bool blnAdded = AddNewFields(strTableName, strFieldName, objFieldType, objFieldConnection, objConnectionType);
                    objFieldConnection.Close();
                    return blnAdded;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Drops a column from a table on the caller's open connection. Returns true when it was
        /// dropped. The type is not needed to drop a column.
        /// </summary>
        public bool DeleteColumn(string strTableName, string strFieldName, cCommonFunctions.MSAccessDatabaseType objFieldType, OleDbConnection objFieldConnection, cConnectionInfo.DBConnectionType objConnectionType)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteColumn", "bs365.cDataBaseCommands", "", strTableName + "." + strFieldName)) return false;

            string strSQL = "ALTER TABLE [" + strTableName + "] DROP COLUMN [" + strFieldName + "]";
            try
            {
                if (objFieldConnection.State != ConnectionState.Open)
                {
                    objFieldConnection.Open();
                }

                using (OleDbCommand objCommand = new OleDbCommand(strSQL, objFieldConnection))
                {
                    objCommand.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                return false;
            }
        }

        /// <summary>
        /// Drops a column from a table. Returns true when it was dropped.
        /// </summary>
        public bool DeleteColumn(string strTableName, string strFieldName, cCommonFunctions.MSAccessDatabaseType objFieldType, cConnectionInfo.DBConnectionType objConnectionType)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteColumn", "bs365.cDataBaseCommands", "", strTableName + "." + strFieldName)) return false;

            try
            {
                using (OleDbConnection objFieldConnection = new OleDbConnection(strConnectionString))
                {
                    objFieldConnection.Open();
                    bool blnDeleted = DeleteColumn(strTableName, strFieldName, objFieldType, objFieldConnection, objConnectionType);
                    objFieldConnection.Close();
                    return blnDeleted;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// True when the table of the server database has a primary key.
        /// </summary>
        public bool HasPrimarykey(string strTableName)
        {
            if (!cCommonFunctions.LogAndCheck("HasPrimarykey", "bs365.cDataBaseCommands", "", strTableName)) return false;

            try
            {
                using (OleDbConnection objKeyConnection = new OleDbConnection(strConnectionString))
                {
                    objKeyConnection.Open();
                    string strSQL = "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_TYPE = 'PRIMARY KEY' AND TABLE_NAME = ?";
                    using (OleDbCommand objCommand = new OleDbCommand(strSQL, objKeyConnection))
                    {
                        objCommand.Parameters.AddWithValue("@TableName", strTableName);
                        int intKeys = Convert.ToInt32(objCommand.ExecuteScalar());
                        objKeyConnection.Close();
                        return intKeys > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Makes the column the primary key of the table. When the database refuses (no right to
        /// change the table), the given message is shown, once for this object.
        /// </summary>
        public bool AlterPrimaryKey(string strTableName, string strColumnName, string strErrorMessage)
        {
            if (!cCommonFunctions.LogAndCheck("AlterPrimaryKey", "bs365.cDataBaseCommands", "", strTableName)) return false;

            string strSQL = "ALTER TABLE [" + strTableName + "] ADD CONSTRAINT [PK_" + strTableName + "] PRIMARY KEY ([" + strColumnName + "])";
            try
            {
                using (OleDbConnection objKeyConnection = new OleDbConnection(strConnectionString))
                {
                    objKeyConnection.Open();
                    using (OleDbCommand objCommand = new OleDbCommand(strSQL, objKeyConnection))
                    {
                        objCommand.ExecuteNonQuery();
                    }
                    objKeyConnection.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false, strSQL);
                if (!blnPrimaryKeyMessageShown && !String.IsNullOrEmpty(strErrorMessage))
                {
                    blnPrimaryKeyMessageShown = true;
                    MessageBox.Show(strErrorMessage, cCommonFunctions.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
        }

        #endregion
    }
}
