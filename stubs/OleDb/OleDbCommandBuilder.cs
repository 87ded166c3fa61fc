// Stand-in for System.Data.OleDb.OleDbCommandBuilder of the Access database engine: builds an
// adapter's INSERT/UPDATE/DELETE from its SELECT, with positional ? parameters as Jet takes them.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        public new OleDbCommand GetInsertCommand()
        {
            return (OleDbCommand)base.GetInsertCommand();
        }

        public override string QuoteIdentifier(string unquotedIdentifier)
        {
            return QuotePrefix + unquotedIdentifier + QuoteSuffix;
        }

        public override string UnquoteIdentifier(string quotedIdentifier)
        {
            if (quotedIdentifier != null && quotedIdentifier.StartsWith(QuotePrefix) && quotedIdentifier.EndsWith(QuoteSuffix) && quotedIdentifier.Length >= 2)
                return quotedIdentifier.Substring(1, quotedIdentifier.Length - 2);
            return quotedIdentifier;
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            // Values are bound by their own .NET type (OleDbParameter.ToSqliteValue); nothing to add.
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "?";
        }

        /// <summary>With a primary key the builder must match rows on it, not on other unique columns.</summary>
        protected override DataTable GetSchemaTable(DbCommand sourceCommand)
        {
            using (IDataReader objReader = sourceCommand.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly))
            {
                DataTable objSchema = objReader.GetSchemaTable();
                bool blnHasKey = false;
                foreach (DataRow objRow in objSchema.Rows)
                    if (objRow[SchemaTableColumn.IsKey] is bool && (bool)objRow[SchemaTableColumn.IsKey]) blnHasKey = true;
                if (blnHasKey)
                {
                    objSchema.Columns[SchemaTableColumn.IsUnique].ReadOnly = false;
                    foreach (DataRow objRow in objSchema.Rows) objRow[SchemaTableColumn.IsUnique] = false;
                }
                return objSchema;
            }
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            // Called once to detach the old adapter (it is still base.DataAdapter) and once to attach the new one.
            if (adapter == base.DataAdapter)
                ((OleDbDataAdapter)adapter).RowUpdating -= OnAdapterRowUpdating;
            else
                ((OleDbDataAdapter)adapter).RowUpdating += OnAdapterRowUpdating;
        }

        private void OnAdapterRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            base.RowUpdatingHandler(e);
        }
    }
}
