// Stand-in for System.Data.OleDb.OleDbDataReader of the Access database engine: reads SQLite rows
// and gives them the types Jet gives (its integers are 32-bit, so SQLite's 64-bit ones read as Int32).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Reads rows from a SQLite reader and hands them out typed as Jet would. GetValue, both
    /// indexers and GetValues turn a 64-bit integer that fits in Int32 into an Int32: 5L reads as
    /// 5, while 3000000000L stays a long. GetFieldType and the DataType column of GetSchemaTable
    /// report Int32 wherever SQLite reports Int64. In System.Data.OleDb the typed getters throw
    /// when the stored type differs. Here GetBoolean through GetDecimal convert whatever is stored
    /// with Convert, so a stored -1 reads as true. GetDataTypeName gives SQLite's type names, not
    /// OLE DB ones.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader _objReader;
        private readonly SqliteCommand _objCommand;
        private readonly CommandBehavior _enmBehavior;
        private readonly OleDbConnection _objConnection;

        internal OleDbDataReader(SqliteDataReader objReader, SqliteCommand objCommand, CommandBehavior enmBehavior, OleDbConnection objConnection)
        {
            _objReader = objReader;
            _objCommand = objCommand;
            _enmBehavior = enmBehavior;
            _objConnection = objConnection;
        }

        /// <summary>A SQLite value as Jet would return it: 64-bit integers that fit become Int32.</summary>
        internal static object AccessValue(object objValue)
        {
            if (objValue is long)
            {
                long lngValue = (long)objValue;
                if (lngValue >= int.MinValue && lngValue <= int.MaxValue) return (int)lngValue;
            }
            return objValue;
        }

        private static Type AccessType(Type objType)
        {
            return objType == typeof(long) ? typeof(int) : objType;
        }

        public override int Depth
        {
            get { return 0; }
        }

        public override int FieldCount
        {
            get { return _objReader.FieldCount; }
        }

        public override bool HasRows
        {
            get { return _objReader.HasRows; }
        }

        public override bool IsClosed
        {
            get { return _objReader.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return _objReader.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public override bool Read()
        {
            return OleDbCommand.Run(() => _objReader.Read());
        }

        public override bool NextResult()
        {
            return OleDbCommand.Run(() => _objReader.NextResult());
        }

        public override void Close()
        {
            if (_objReader.IsClosed) return;
            _objReader.Close();
            _objCommand.Dispose();
            if ((_enmBehavior & CommandBehavior.CloseConnection) != 0) _objConnection.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable()
        {
            DataTable objSchema = _objReader.GetSchemaTable();
            if (objSchema == null) return null;
            DataColumn objTypeColumn = objSchema.Columns[SchemaTableColumn.DataType];
            objTypeColumn.ReadOnly = false;
            foreach (DataRow objRow in objSchema.Rows)
            {
                if (objRow[objTypeColumn] is Type) objRow[objTypeColumn] = AccessType((Type)objRow[objTypeColumn]);
            }
            return objSchema;
        }

        public override string GetName(int ordinal)
        {
            return _objReader.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return _objReader.GetOrdinal(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return _objReader.GetDataTypeName(ordinal);
        }

        public override Type GetFieldType(int ordinal)
        {
            return AccessType(_objReader.GetFieldType(ordinal));
        }

        public override object GetValue(int ordinal)
        {
            return AccessValue(_objReader.GetValue(ordinal));
        }

        public override int GetValues(object[] values)
        {
            int intCount = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < intCount; i++) values[i] = GetValue(i);
            return intCount;
        }

        public override bool IsDBNull(int ordinal)
        {
            return _objReader.IsDBNull(ordinal);
        }

        public override bool GetBoolean(int ordinal)
        {
            return Convert.ToBoolean(GetValue(ordinal));
        }

        public override byte GetByte(int ordinal)
        {
            return Convert.ToByte(GetValue(ordinal));
        }

        public override char GetChar(int ordinal)
        {
            return Convert.ToChar(GetValue(ordinal));
        }

        public override short GetInt16(int ordinal)
        {
            return Convert.ToInt16(GetValue(ordinal));
        }

        public override int GetInt32(int ordinal)
        {
            return Convert.ToInt32(GetValue(ordinal));
        }

        public override long GetInt64(int ordinal)
        {
            return Convert.ToInt64(GetValue(ordinal));
        }

        public override float GetFloat(int ordinal)
        {
            return Convert.ToSingle(GetValue(ordinal));
        }

        public override double GetDouble(int ordinal)
        {
            return Convert.ToDouble(GetValue(ordinal));
        }

        public override decimal GetDecimal(int ordinal)
        {
            return Convert.ToDecimal(GetValue(ordinal));
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return _objReader.GetDateTime(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return _objReader.GetGuid(ordinal);
        }

        public override string GetString(int ordinal)
        {
            return _objReader.GetString(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return _objReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return _objReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this, (_enmBehavior & CommandBehavior.CloseConnection) != 0);
        }
    }
}
