// Stand-in for System.Data.OleDb.OleDbCommand of the Access database engine: runs the code's Access
// SQL on the connection's SQLite file, after AccessSql has rewritten what SQLite cannot parse.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string _strCommandText = "";
        private OleDbConnection _objConnection;
        private DbTransaction _objTransaction;
        private readonly OleDbParameterCollection _colParameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText)
        {
            _objConnection = connection;
        }

        public override string CommandText
        {
            get { return _strCommandText; }
            set { _strCommandText = value ?? ""; }
        }

        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; } = true;
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        public new OleDbConnection Connection
        {
            get { return _objConnection; }
            set { _objConnection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _objConnection; }
            set { _objConnection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return _colParameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _colParameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _objTransaction; }
            set { _objTransaction = value; }
        }

        /// <summary>
        /// Does nothing in this stub, unlike OleDbCommand, which tries to stop a command that is
        /// running.
        /// </summary>
        public override void Cancel() { }

        /// <summary>
        /// Does nothing in this stub, and it never checks the connection; OleDbCommand.Prepare
        /// throws when the connection is not set or not open.
        /// </summary>
        public override void Prepare() { }

        public new OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand objCommand = BuildSqliteCommand())
            {
                int intRows = Run(() => objCommand.ExecuteNonQuery());
                RememberIdentity(objCommand);
                return intRows;
            }
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand objCommand = BuildSqliteCommand())
            {
                object objValue = Run(() => objCommand.ExecuteScalar());
                RememberIdentity(objCommand);
                return OleDbDataReader.AccessValue(objValue);
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand objCommand = BuildSqliteCommand();
            try
            {
                SqliteDataReader objReader = Run(() => objCommand.ExecuteReader(behavior & ~CommandBehavior.CloseConnection));
                RememberIdentity(objCommand);
                return new OleDbDataReader(objReader, objCommand, behavior, _objConnection);
            }
            catch
            {
                objCommand.Dispose();
                throw;
            }
        }

        #region helpers

        private SqliteCommand BuildSqliteCommand()
        {
            if (_objConnection == null || _objConnection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open and available Connection. The connection's current state is closed.");
            // OleDbCommand also runs StoredProcedure and TableDirect commands; this stub throws
            // for any CommandType but Text.
            if (CommandType != CommandType.Text)
                throw new NotSupportedException("The stand-in runs SQL text only (CommandType.Text).");

            SqliteCommand objCommand = new SqliteCommand(AccessSql.Rewrite(_strCommandText, _objConnection.LastIdentity), _objConnection.Sqlite);
            objCommand.CommandTimeout = CommandTimeout;
            foreach (OleDbParameter objParameter in _colParameters)
            {
                // Unnamed, so SQLite binds them by position like Jet.
                SqliteParameter objSqlite = new SqliteParameter();
                objSqlite.Value = objParameter.ToSqliteValue();
                objCommand.Parameters.Add(objSqlite);
            }
            return objCommand;
        }

        /// <summary>After an INSERT, @@IDENTITY of this connection becomes the new row's id.</summary>
        private void RememberIdentity(SqliteCommand objCommand)
        {
            if (!objCommand.CommandText.TrimStart().StartsWith("insert", StringComparison.OrdinalIgnoreCase)) return;
            using (SqliteCommand objLast = new SqliteCommand("select last_insert_rowid()", _objConnection.Sqlite))
            {
                _objConnection.LastIdentity = Convert.ToInt64(objLast.ExecuteScalar());
            }
        }

        internal static T Run<T>(Func<T> fnRun)
        {
            try
            {
                return fnRun();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        #endregion
    }
}
