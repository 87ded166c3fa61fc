// Stand-in for System.Data.OleDb.OleDbConnection of the Access database engine: the Data Source of
// the connection string (the .mdb/.accdb file the code names) is a SQLite file, opened through
// Mono.Data.Sqlite. Opening a file that does not exist yet creates it (the parts' create code then
// adds the tables).
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string _strConnectionString = "";
        private SqliteConnection _objSqlite;

        /// <summary>@@IDENTITY of this connection object; like a pooled Jet session it outlives Close/Open.</summary>
        internal long LastIdentity;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal SqliteConnection Sqlite
        {
            get { return _objSqlite; }
        }

        public override string ConnectionString
        {
            get { return _strConnectionString; }
            set
            {
                if (State != ConnectionState.Closed)
                    throw new InvalidOperationException("The ConnectionString property cannot be changed while the connection is open.");
                _strConnectionString = value ?? "";
            }
        }

        public override string Database
        {
            get { return ""; }
        }

        public override string DataSource
        {
            get { return GetKeyword("Data Source"); }
        }

        public override string ServerVersion
        {
            get
            {
                if (State != ConnectionState.Open) throw new InvalidOperationException("The connection is closed.");
                // Gives the SQLite library's version here, not the version string the Access
                // provider reports through OleDbConnection.
                return _objSqlite.ServerVersion;
            }
        }

        public override ConnectionState State
        {
            get { return _objSqlite != null && _objSqlite.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            // Only the Access engine is stood in for (Jet 4.0 and ACE); other providers are not on this machine.
            string strProvider = GetKeyword("Provider");
            // OleDbConnection opens with any OLE DB provider installed on the machine; this stub
            // throws for every provider whose name contains neither Jet.OLEDB nor ACE.OLEDB.
            if (strProvider.IndexOf("Jet.OLEDB", StringComparison.OrdinalIgnoreCase) < 0 && strProvider.IndexOf("ACE.OLEDB", StringComparison.OrdinalIgnoreCase) < 0)
                throw new InvalidOperationException("The '" + strProvider + "' provider is not registered on the local machine.");
            string strPath = DataSource;
            if (String.IsNullOrEmpty(strPath)) throw new InvalidOperationException("The connection string has no Data Source.");

            SqliteConnectionStringBuilder objBuilder = new SqliteConnectionStringBuilder();
            objBuilder.DataSource = ResolvePath(strPath);
            SqliteConnection objSqlite = new SqliteConnection(objBuilder.ConnectionString);
            try
            {
                objSqlite.Open();
            }
            catch (SqliteException ex)
            {
                objSqlite.Dispose();
                throw new OleDbException("Could not open the database '" + strPath + "': " + ex.Message, ex);
            }
            _objSqlite = objSqlite;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (_objSqlite == null) return;
            _objSqlite.Dispose();
            _objSqlite = null;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("An Access database has no other databases.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Every BeginTransaction call throws in this stub, unlike OleDbConnection, which
            // starts a transaction on an open connection.
            throw new NotSupportedException("The parts use no transactions; the stand-in serves none.");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        #region helpers

        private string GetKeyword(string strKey)
        {
            DbConnectionStringBuilder objBuilder = new DbConnectionStringBuilder();
            objBuilder.ConnectionString = _strConnectionString;
            object objValue;
            return objBuilder.TryGetValue(strKey, out objValue) ? Convert.ToString(objValue) : "";
        }

        /// <summary>The code's Windows paths (backslashes, other letter case) as this file system has them.</summary>
        private static string ResolvePath(string strPath)
        {
            if (Path.DirectorySeparatorChar == '/') strPath = strPath.Replace('\\', '/');
            if (File.Exists(strPath)) return strPath;
            string strFolder = Path.GetDirectoryName(Path.GetFullPath(strPath));
            if (Directory.Exists(strFolder))
            {
                string strName = Path.GetFileName(strPath);
                string strFound = Directory.GetFiles(strFolder).FirstOrDefault(f => String.Equals(Path.GetFileName(f), strName, StringComparison.OrdinalIgnoreCase));
                if (strFound != null) return strFound;
            }
            return strPath;
        }

        #endregion
    }
}
