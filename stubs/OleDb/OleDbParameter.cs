// Stand-in for System.Data.OleDb.OleDbParameter of the Access database engine. Parameters are
// positional, as with Jet: the n-th parameter fills the n-th ? (or @name) of the SQL.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbParameter : DbParameter
    {
        private string _strName = "";
        private string _strSourceColumn = "";

        public OleDbParameter() { }

        public OleDbParameter(string name, object value)
        {
            _strName = name ?? "";
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.Object;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override int Size { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }

        public override string ParameterName
        {
            get { return _strName; }
            set { _strName = value ?? ""; }
        }

        public override string SourceColumn
        {
            get { return _strSourceColumn; }
            set { _strSourceColumn = value ?? ""; }
        }

        public override string ToString()
        {
            return _strName;
        }

        /// <summary>
        /// The value as the SQLite file keeps it: booleans as Access's -1/0, dates as
        /// 'yyyy-MM-dd HH:mm:ss' text (the form the date literals are rewritten to), currency as a number.
        /// </summary>
        internal object ToSqliteValue()
        {
            object objValue = Value;
            if (objValue == null || objValue == DBNull.Value) return DBNull.Value;
            if (objValue is bool) return (bool)objValue ? -1L : 0L;
            if (objValue is DateTime) return AccessSql.DateText((DateTime)objValue);
            if (objValue is decimal) return (double)(decimal)objValue;
            if (objValue is Enum) return Convert.ToInt64(objValue);
            return objValue;
        }
    }
}
