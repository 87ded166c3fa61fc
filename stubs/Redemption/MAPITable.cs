// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// MAPITable, whose ExecSQL runs "SELECT [TOP n] columns FROM Folder [WHERE ...] [ORDER BY ...]"
// over the items of a folder of the Outlook stand-in and returns an ADO-like recordset.
// Columns are Outlook property names, user property names or DASL schema names (quoted when
// they hold spaces); the WHERE clause takes the Outlook filter syntax ("name" = 'value', AND, OR,
// NOT, LIKE, IS NULL).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Redemption
{
    public class MAPITable
    {
        private object objItem;

        /// <summary>What the table reads: Outlook Items or folder, or an RDO folder or items.</summary>
        public object Item
        {
            get { return objItem; }
            set
            {
                if (!(value is Outlook.Items || value is Outlook.MAPIFolder || value is RDOFolder || value is RDOItems))
                    throw new System.Runtime.InteropServices.COMException("MAPITable.Item must be a folder or an items collection.");
                objItem = value;
            }
        }

        private IEnumerable<Outlook.OlItemBase> Rows()
        {
            if (objItem == null) throw new System.Runtime.InteropServices.COMException("MAPITable.Item is not set.");
            IEnumerable objList;
            if (objItem is Outlook.Items) objList = (Outlook.Items)objItem;
            else if (objItem is Outlook.MAPIFolder) objList = ((Outlook.MAPIFolder)objItem).Items;
            else if (objItem is RDOFolder) objList = ((RDOFolder)objItem).objFolder.Items;
            else return ((RDOItems)objItem).List();
            return objList.OfType<Outlook.OlItemBase>().ToList();
        }

        /// <summary>Runs a SELECT statement over the items and returns its recordset.</summary>
        public Recordset ExecSQL(string SQL)
        {
            SqlSelect objSelect = SqlSelect.Parse(SQL);
            IEnumerable<Outlook.OlItemBase> lstItems = Rows();
            if (objSelect.strWhere != null)
            {
                Outlook.ItemFilter objFilter = Outlook.ItemFilter.Parse(objSelect.strWhere);
                lstItems = lstItems.Where(objFilter.Matches);
            }
            List<Outlook.OlItemBase> lst = lstItems.ToList();
            if (objSelect.lstOrder.Count > 0)
            {
                Comparison<Outlook.OlItemBase> cmp = (a, b) =>
                {
                    foreach (KeyValuePair<string, bool> kv in objSelect.lstOrder)
                    {
                        int c = Outlook.ItemFilter.CompareValues(RdoProps.Get(a, kv.Key), RdoProps.Get(b, kv.Key));
                        if (c != 0) return kv.Value ? -c : c;
                    }
                    // Equal keys: the item saved first comes first (EntryIDs grow with time), as MAPI's finer times would order them.
                    int intTie = string.CompareOrdinal(a.EntryID, b.EntryID);
                    return objSelect.lstOrder[objSelect.lstOrder.Count - 1].Value ? -intTie : intTie;
                };
                lst = lst.OrderBy(i => i, Comparer<Outlook.OlItemBase>.Create(cmp)).ToList();
            }
            if (objSelect.intTop >= 0) lst = lst.Take(objSelect.intTop).ToList();
            List<object[]> lstRows = lst.Select(i => objSelect.lstColumns.Select(c => RdoProps.ColumnValue(RdoProps.Get(i, c))).ToArray()).ToList();
            return new Recordset(objSelect.lstColumns, lstRows);
        }
    }

    /// <summary>A parsed SELECT statement.</summary>
    internal class SqlSelect
    {
        internal List<string> lstColumns = new List<string>();
        internal int intTop = -1;
        internal string strWhere;
        internal List<KeyValuePair<string, bool>> lstOrder = new List<KeyValuePair<string, bool>>();

        private class Token
        {
            public string Text;
            public bool Quoted;
            public int Start, End;
            public bool Is(string str) { return !Quoted && string.Equals(Text, str, StringComparison.OrdinalIgnoreCase); }
        }

        private static List<Token> Tokenize(string str)
        {
            List<Token> lst = new List<Token>();
            int i = 0;
            while (i < str.Length)
            {
                char c = str[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int intStart = i;
                if (c == '"' || c == '\'' || c == '[')
                {
                    char cEnd = c == '[' ? ']' : c;
                    StringBuilder sb = new StringBuilder();
                    int j = i + 1;
                    while (j < str.Length)
                    {
                        if (str[j] == cEnd) { if (cEnd != ']' && j + 1 < str.Length && str[j + 1] == cEnd) { sb.Append(cEnd); j += 2; continue; } break; }
                        sb.Append(str[j]); j++;
                    }
                    lst.Add(new Token { Text = sb.ToString(), Quoted = true, Start = intStart, End = Math.Min(j + 1, str.Length) });
                    i = j + 1;
                    continue;
                }
                if (c == ',' || c == '(' || c == ')')
                {
                    lst.Add(new Token { Text = c.ToString(), Start = i, End = i + 1 });
                    i++;
                    continue;
                }
                int k = i;
                while (k < str.Length && !char.IsWhiteSpace(str[k]) && ",()\"'[".IndexOf(str[k]) < 0) k++;
                lst.Add(new Token { Text = str.Substring(i, k - i), Start = i, End = k });
                i = k;
            }
            return lst;
        }

        internal static SqlSelect Parse(string strSQL)
        {
            string str = strSQL ?? "";
            List<Token> lst = Tokenize(str);
            SqlSelect objResult = new SqlSelect();
            int i = 0;
            if (lst.Count == 0 || !lst[0].Is("SELECT")) throw Error(strSQL);
            i++;
            if (i < lst.Count && lst[i].Is("TOP"))
            {
                if (i + 1 >= lst.Count || !int.TryParse(lst[i + 1].Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out objResult.intTop)) throw Error(strSQL);
                i += 2;
            }
            StringBuilder sbColumn = new StringBuilder();
            for (; i < lst.Count && !lst[i].Is("FROM"); i++)
            {
                if (lst[i].Text == "," && !lst[i].Quoted)
                {
                    if (sbColumn.Length > 0) objResult.lstColumns.Add(sbColumn.ToString());
                    sbColumn.Clear();
                }
                else
                {
                    if (sbColumn.Length > 0) sbColumn.Append(' ');
                    sbColumn.Append(lst[i].Text);
                }
            }
            if (sbColumn.Length > 0) objResult.lstColumns.Add(sbColumn.ToString());
            if (i >= lst.Count || objResult.lstColumns.Count == 0) throw Error(strSQL);
            i += 2; // FROM and the table name
            int intWhere = -1, intOrder = -1;
            for (int j = i; j < lst.Count; j++)
            {
                if (intWhere < 0 && intOrder < 0 && lst[j].Is("WHERE")) intWhere = j;
                else if (lst[j].Is("ORDER") && j + 1 < lst.Count && lst[j + 1].Is("BY")) { intOrder = j; break; }
            }
            if (intWhere >= 0)
            {
                int intEnd = intOrder >= 0 ? lst[intOrder].Start : str.Length;
                objResult.strWhere = str.Substring(lst[intWhere].End, intEnd - lst[intWhere].End).Trim();
                if (objResult.strWhere.Length == 0) objResult.strWhere = null;
            }
            if (intOrder >= 0)
            {
                StringBuilder sb = new StringBuilder();
                bool blnDesc = false;
                for (int j = intOrder + 2; j <= lst.Count; j++)
                {
                    if (j == lst.Count || (lst[j].Text == "," && !lst[j].Quoted))
                    {
                        if (sb.Length > 0) objResult.lstOrder.Add(new KeyValuePair<string, bool>(sb.ToString(), blnDesc));
                        sb.Clear();
                        blnDesc = false;
                    }
                    else if (lst[j].Is("DESC")) blnDesc = true;
                    else if (lst[j].Is("ASC")) blnDesc = false;
                    else
                    {
                        if (sb.Length > 0) sb.Append(' ');
                        sb.Append(lst[j].Text);
                    }
                }
            }
            return objResult;
        }

        private static Exception Error(string strSQL)
        {
            return new System.Runtime.InteropServices.COMException("Cannot parse the SQL statement: " + strSQL);
        }
    }

    /// <summary>A column of the current row.</summary>
    public class Field
    {
        private readonly Recordset objRecordset;
        private readonly int intIndex;
        internal Field(Recordset objRecordset, int intIndex) { this.objRecordset = objRecordset; this.intIndex = intIndex; }

        public string Name { get { return objRecordset.lstColumns[intIndex]; } }
        public object Value { get { return objRecordset.CurrentRow()[intIndex]; } }
    }

    /// <summary>The columns of a recordset.</summary>
    public class Fields : IEnumerable
    {
        private readonly Recordset objRecordset;
        internal Fields(Recordset objRecordset) { this.objRecordset = objRecordset; }

        public int Count { get { return objRecordset.lstColumns.Count; } }

        /// <summary>By 0-based position or by column name.</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Field this[object Index] { get { return new Field(objRecordset, objRecordset.ColumnIndex(Index)); } }

        public Field Item(object Index) { return this[Index]; }

        public IEnumerator GetEnumerator() { return Enumerable.Range(0, Count).Select(i => new Field(objRecordset, i)).ToList().GetEnumerator(); }
    }

    /// <summary>The rows ExecSQL returns, read as with ADO (EOF, MoveNext, Fields).</summary>
    public class Recordset
    {
        internal readonly List<string> lstColumns;
        private List<object[]> lstRows;
        private int intPosition;

        internal Recordset(List<string> lstColumns, List<object[]> lstRows)
        {
            this.lstColumns = lstColumns.Select(RdoProps.CleanName).ToList();
            this.lstRows = lstRows;
        }

        private List<object[]> Rows
        {
            get
            {
                if (lstRows == null) throw new System.Runtime.InteropServices.COMException("Operation is not allowed when the object is closed.");
                return lstRows;
            }
        }

        internal object[] CurrentRow()
        {
            if (intPosition < 0 || intPosition >= Rows.Count)
                throw new System.Runtime.InteropServices.COMException("Either BOF or EOF is True, or the current record has been deleted.");
            return Rows[intPosition];
        }

        internal int ColumnIndex(object Index)
        {
            if (Index is string)
            {
                string strName = RdoProps.CleanName((string)Index);
                int i = lstColumns.FindIndex(c => string.Equals(c, strName, StringComparison.OrdinalIgnoreCase));
                if (i < 0) throw new System.Runtime.InteropServices.COMException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
                return i;
            }
            int intIndex = Convert.ToInt32(Index);
            if (intIndex < 0 || intIndex >= lstColumns.Count) throw new System.Runtime.InteropServices.COMException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return intIndex;
        }

        public int RecordCount { get { return Rows.Count; } }
        public bool EOF { get { return intPosition >= Rows.Count; } }
        public bool BOF { get { return intPosition < 0 || Rows.Count == 0; } }
        public Fields Fields { get { return new Fields(this); } }

        /// <summary>The column by position or name (what fields(n) reads in the code).</summary>
        public Field fields(object Index) { return Fields[Index]; }

        public void MoveFirst() { intPosition = 0; }
        public void MoveLast() { intPosition = Rows.Count - 1; }
        /// <summary>
        /// Once the position is past the last row, a further MoveNext does nothing in this stub,
        /// while ADO raises an error when MoveNext is called with EOF already True.
        /// </summary>
        public void MoveNext() { if (intPosition < Rows.Count) intPosition++; }
        /// <summary>
        /// From the first row this moves to BOF, and a further call at BOF does nothing in this
        /// stub, while ADO raises an error when MovePrevious is called with BOF already True.
        /// </summary>
        public void MovePrevious() { if (intPosition >= 0) intPosition--; }
        public void Close() { lstRows = null; }
    }
}
