using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;

namespace bs365
{
    /// <summary>
    /// Creates an Access database file and its tables. CreateTable begins a table; the key and
    /// columns that follow belong to it; the table is written to the file when the next table
    /// begins, a foreign key is asked for on another table, or DestroyDBObject ends the work.
    /// </summary>
    public class cCreateAccessDataBase
    {
        #region Members

        /// <summary>Connection to the new database file, open while tables are created.</summary>
        private OleDbConnection objConnection = null;

        /// <summary>Table begun by the last CreateTable call, not yet written.</summary>
        private string strCurrentTable = "";

        /// <summary>Column and constraint definitions of the table being begun.</summary>
        private List<string> lstCurrentDefinitions = new List<string>();

        #endregion

        #region Constructor

        public cCreateAccessDataBase()
        {
        }

        #endregion

        #region Database

        /// <summary>
        /// Creates the database file strDatabasePath and opens it for the tables. An existing file
        /// is not overwritten. Returns true when the database is open.
        /// </summary>
        public bool CreateAccessDataBase(string strDatabasePath)
        {
            if (!cCommonFunctions.LogAndCheck("CreateAccessDataBase", "bs365.cCreateAccessDataBase", "", strDatabasePath)) return false;

            if (File.Exists(strDatabasePath))
            {
                throw new IOException("The database file already exists: " + strDatabasePath);
            }

            string strFolder = Path.GetDirectoryName(strDatabasePath);
            if (!String.IsNullOrEmpty(strFolder) && !Directory.Exists(strFolder))
            {
                Directory.CreateDirectory(strFolder);
            }

            objConnection = new OleDbConnection(cCommonFunctions.GetAccessConnectionString(strDatabasePath));
            objConnection.Open();
            strCurrentTable = "";
            lstCurrentDefinitions.Clear();
            return objConnection.State == ConnectionState.Open;
        }

        /// <summary>
        /// Writes the table still begun and closes the database, so the file is free for others.
        /// </summary>
        public void DestroyDBObject()
        {
            if (!cCommonFunctions.LogAndCheck("DestroyDBObject", "bs365.cCreateAccessDataBase", "", "")) return;

            try
            {
                WriteCurrentTable();
            }
            finally
            {
                if (objConnection != null)
                {
                    objConnection.Close();
                    objConnection.Dispose();
                    objConnection = null;
                }
            }
        }

        #endregion

        #region Tables and columns

        /// <summary>
        /// Begins a new table; the table begun before is written first.
        /// </summary>
        public void CreateTable(string strTableName)
        {
            if (!cCommonFunctions.LogAndCheck("CreateTable", "bs365.cCreateAccessDataBase", "", strTableName)) return;

            WriteCurrentTable();
            strCurrentTable = strTableName;
            lstCurrentDefinitions.Clear();
        }

        /// <summary>
        /// Adds an auto-number column as the primary key (named strKeyName) of the table begun.
        /// The caption is a name for people only; the file keeps no caption.
        /// </summary>
        public void CreatePrimaryAutoIncrementKey(string strColumnName, string strCaption, string strKeyName)
        {
            if (!cCommonFunctions.LogAndCheck("CreatePrimaryAutoIncrementKey", "bs365.cCreateAccessDataBase", "", strColumnName)) return;

            AddDefinition("[" + strColumnName + "] COUNTER CONSTRAINT [" + strKeyName + "] PRIMARY KEY");
        }

        /// <summary>
        /// Adds a text column as the primary key (named strKeyName) of the table begun.
        /// </summary>
        public void CreatePrimaryKeyString(string strColumnName, string strCaption, string strKeyName)
        {
            if (!cCommonFunctions.LogAndCheck("CreatePrimaryKeyString", "bs365.cCreateAccessDataBase", "", strColumnName)) return;

            AddDefinition("[" + strColumnName + "] TEXT(255) CONSTRAINT [" + strKeyName + "] PRIMARY KEY");
        }

        /// <summary>
        /// Adds a column to the table begun. intSize is the length of a text column (255 when 0);
        /// blnAllowZeroLength is Access's "allow zero length" of a text column: the callers write
        /// empty values into columns created either way, so no column is made required;
        /// blnMemo makes a text column a memo.
        /// </summary>
        public void CreateColumn(string strColumnName, string strCaption, cCommonFunctions.MSAccessDatabaseType objType, int intSize, bool blnAllowZeroLength, bool blnMemo = false)
        {
            if (!cCommonFunctions.LogAndCheck("CreateColumn", "bs365.cCreateAccessDataBase", "", strColumnName)) return;

            AddDefinition("[" + strColumnName + "] " + cCommonFunctions.GetAccessColumnType(objType, intSize, blnMemo));
        }

        /// <summary>
        /// Makes strColumnName of strTableName refer to strReferencedColumn of strReferencedTable.
        /// For the table begun the key is written with the table; an existing table is altered.
        /// </summary>
        public void CreateForeignKey(string strKeyName, string strTableName, string strReferencedTable, string strColumnName, string strReferencedColumn)
        {
            if (!cCommonFunctions.LogAndCheck("CreateForeignKey", "bs365.cCreateAccessDataBase", "", strKeyName)) return;

            string strConstraint = "CONSTRAINT [" + strKeyName + "] FOREIGN KEY ([" + strColumnName + "]) REFERENCES [" + strReferencedTable + "] ([" + strReferencedColumn + "])";

            if (String.Equals(strTableName, strCurrentTable, StringComparison.OrdinalIgnoreCase))
            {
                lstCurrentDefinitions.Add(strConstraint);
            }
            else
            {
                WriteCurrentTable();
                ExecuteDDL("ALTER TABLE [" + strTableName + "] ADD " + strConstraint);
            }
        }

        /// <summary>
        /// Adds a definition to the table begun.
        /// </summary>
        private void AddDefinition(string strDefinition)
        {
            if (!cCommonFunctions.LogAndCheck("AddDefinition", "bs365.cCreateAccessDataBase", "", "")) return;

            if (String.IsNullOrEmpty(strCurrentTable))
            {
                throw new InvalidOperationException("CreateTable must begin a table before its columns.");
            }
            lstCurrentDefinitions.Add(strDefinition);
        }

        /// <summary>
        /// Writes the table begun (CREATE TABLE with its columns, keys and constraints).
        /// </summary>
        private void WriteCurrentTable()
        {
            if (!cCommonFunctions.LogAndCheck("WriteCurrentTable", "bs365.cCreateAccessDataBase", "", strCurrentTable)) return;

            if (String.IsNullOrEmpty(strCurrentTable))
            {
                return;
            }

            string strTableName = strCurrentTable;
            List<string> lstDefinitions = new List<string>(lstCurrentDefinitions);
            strCurrentTable = "";
            lstCurrentDefinitions.Clear();

            if (lstDefinitions.Count == 0)
            {
                throw new InvalidOperationException("The table " + strTableName + " has no columns.");
            }

            ExecuteDDL("CREATE TABLE [" + strTableName + "] (" + String.Join(", ", lstDefinitions.ToArray()) + ")");
        }

        /// <summary>
        /// Runs one DDL command on the new database.
        /// </summary>
        private void ExecuteDDL(string strSQL)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteDDL", "bs365.cCreateAccessDataBase", "", strSQL)) return;

            if (objConnection == null)
            {
                throw new InvalidOperationException("CreateAccessDataBase must create the database first.");
            }

            using (OleDbCommand objCommand = new OleDbCommand(strSQL, objConnection))
            {
                objCommand.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
