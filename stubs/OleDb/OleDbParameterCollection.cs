// Stand-in for System.Data.OleDb.OleDbParameterCollection of the Access database engine: the ordered
// list of a command's positional parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    /// <summary>
    /// Keeps a command's parameters in a list in the order they were added. Lookups by name ignore
    /// case, and a missing name throws IndexOutOfRangeException, as in the library. Unlike
    /// System.Data.OleDb, only AddWithValue and Add(object) add parameters, with no typed Add
    /// overloads. Add just casts, so null is accepted here where the library throws
    /// ArgumentNullException.
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> _colItems = new List<OleDbParameter>();

        internal OleDbParameterCollection() { }

        public override int Count
        {
            get { return _colItems.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)_colItems).SyncRoot; }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter objParameter = new OleDbParameter(parameterName, value);
            _colItems.Add(objParameter);
            return objParameter;
        }

        public override int Add(object value)
        {
            _colItems.Add((OleDbParameter)value);
            return _colItems.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object objValue in values) Add(objValue);
        }

        public override void Clear()
        {
            _colItems.Clear();
        }

        public override bool Contains(object value)
        {
            return _colItems.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)_colItems).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return _colItems.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return _colItems.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return _colItems.FindIndex(p => String.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            _colItems.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            _colItems.Remove(value as OleDbParameter);
        }

        public override void RemoveAt(int index)
        {
            _colItems.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            RemoveAt(CheckedIndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return _colItems[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return _colItems[CheckedIndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            _colItems[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            _colItems[CheckedIndexOf(parameterName)] = (OleDbParameter)value;
        }

        private int CheckedIndexOf(string parameterName)
        {
            int intIndex = IndexOf(parameterName);
            if (intIndex < 0) throw new IndexOutOfRangeException("No parameter named '" + parameterName + "'.");
            return intIndex;
        }
    }
}
