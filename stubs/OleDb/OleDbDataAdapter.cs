// Stand-in for System.Data.OleDb.OleDbDataAdapter of the Access database engine, with its
// RowUpdating/RowUpdated events: Fill and Update run through the stand-in's OleDbCommand.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Gives DbDataAdapter's row-update events OleDb-typed arguments, as System.Data.OleDb does;
    /// unlike the library, only the constructor from SQL text and a connection exists here, and
    /// SelectCommand and the other commands keep DbDataAdapter's DbCommand type rather than
    /// OleDbCommand.
    /// </summary>
    public delegate void OleDbRowUpdatingEventHandler(object sender, OleDbRowUpdatingEventArgs e);

    public delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);

    public sealed class OleDbRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        public OleDbRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping) { }

        public new OleDbCommand Command
        {
            get { return (OleDbCommand)base.Command; }
            set { base.Command = value; }
        }
    }

    public sealed class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public OleDbRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping) { }

        public new OleDbCommand Command
        {
            get { return (OleDbCommand)base.Command; }
        }
    }

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public event OleDbRowUpdatingEventHandler RowUpdating;
        public event OleDbRowUpdatedEventHandler RowUpdated;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new OleDbRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new OleDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            OleDbRowUpdatingEventHandler objHandler = RowUpdating;
            if (objHandler != null) objHandler(this, (OleDbRowUpdatingEventArgs)value);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            OleDbRowUpdatedEventHandler objHandler = RowUpdated;
            if (objHandler != null) objHandler(this, (OleDbRowUpdatedEventArgs)value);
        }
    }
}
