// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the filter language of Items.Find/Restrict ("[Name] = 'value'" with AND/OR/NOT and parentheses,
// and the "@SQL=" form with quoted property names, LIKE, IS NULL, ci_startswith, ci_phrasematch).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    internal abstract class ItemFilter
    {
        internal abstract bool Matches(OlItemBase objItem);

        #region Parsing
        private class Token { public string Kind; public string Text; }

        private sealed class And : ItemFilter { public ItemFilter A, B; internal override bool Matches(OlItemBase o) { return A.Matches(o) && B.Matches(o); } }
        private sealed class Or : ItemFilter { public ItemFilter A, B; internal override bool Matches(OlItemBase o) { return A.Matches(o) || B.Matches(o); } }
        private sealed class Not : ItemFilter { public ItemFilter A; internal override bool Matches(OlItemBase o) { return !A.Matches(o); } }
        private sealed class All : ItemFilter { internal override bool Matches(OlItemBase o) { return true; } }

        private sealed class Compare : ItemFilter
        {
            public string Property, Op, Value;
            internal override bool Matches(OlItemBase o)
            {
                object v = ValueOf(o, Property);
                switch (Op)
                {
                    case "ISNULL": return v == null || (v is string && (string)v == "");
                    case "ISNOTNULL": return !(v == null || (v is string && (string)v == ""));
                    case "LIKE": return Like(Text(v), Value);
                    // ci_startswith here tests only the start of the whole value, while Outlook's
                    // ci_startswith also matches a prefix of any word inside it.
                    case "CI_STARTSWITH": return Text(v).StartsWith(Value ?? "", StringComparison.OrdinalIgnoreCase);
                    // This is a plain case-insensitive substring test, so part of a word matches,
                    // while Outlook's ci_phrasematch matches only whole words or phrases.
                    case "CI_PHRASEMATCH": return Text(v).IndexOf(Value ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                }
                int c = CompareLiteral(v, Value);
                switch (Op)
                {
                    case "=": return c == 0;
                    case "<>": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    case ">=": return c >= 0;
                }
                return false;
            }
        }

        internal static ItemFilter Parse(string strFilter)
        {
            string str = (strFilter ?? "").Trim();
            bool blnDasl = false;
            // The @SQL= prefix is only stripped and not checked later, so LIKE, IS NULL and the
            // ci_ operators also work in plain [Name] filters, while Outlook accepts them only in
            // the @SQL= form.
            if (str.StartsWith("@SQL=", StringComparison.OrdinalIgnoreCase)) { str = str.Substring(5); blnDasl = true; }
            List<Token> lst = Tokenize(str);
            if (lst.Count == 0) return new All();
            int i = 0;
            // Any tokens left after the first complete expression are dropped without an error,
            // while Outlook rejects the whole filter as unparsable.
            ItemFilter f = ParseOr(lst, ref i, blnDasl);
            return f;
        }

        private static List<Token> Tokenize(string str)
        {
            List<Token> lst = new List<Token>();
            int i = 0;
            while (i < str.Length)
            {
                char c = str[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '(' || c == ')') { lst.Add(new Token { Kind = c.ToString(), Text = c.ToString() }); i++; continue; }
                if (c == '[')
                {
                    int j = str.IndexOf(']', i + 1);
                    if (j < 0) j = str.Length;
                    lst.Add(new Token { Kind = "field", Text = str.Substring(i + 1, j - i - 1) });
                    i = j + 1; continue;
                }
                if (c == '\'' || c == '"')
                {
                    StringBuilder sb = new StringBuilder();
                    int j = i + 1;
                    while (j < str.Length)
                    {
                        if (str[j] == c) { if (j + 1 < str.Length && str[j + 1] == c) { sb.Append(c); j += 2; continue; } break; }
                        sb.Append(str[j]); j++;
                    }
                    lst.Add(new Token { Kind = c == '"' ? "dq" : "sq", Text = sb.ToString() });
                    i = j + 1; continue;
                }
                if (c == '<' || c == '>' || c == '=')
                {
                    string op = c.ToString();
                    if (i + 1 < str.Length && (str[i + 1] == '=' || (c == '<' && str[i + 1] == '>'))) op += str[i + 1];
                    lst.Add(new Token { Kind = "op", Text = op });
                    i += op.Length; continue;
                }
                int k = i;
                while (k < str.Length && !char.IsWhiteSpace(str[k]) && "()[]'\"<>=".IndexOf(str[k]) < 0) k++;
                string strWord = str.Substring(i, k - i);
                string strUpper = strWord.ToUpperInvariant();
                if (strUpper == "AND" || strUpper == "OR" || strUpper == "NOT" || strUpper == "IS" || strUpper == "NULL") lst.Add(new Token { Kind = strUpper, Text = strWord });
                else if (strUpper == "LIKE" || strUpper == "CI_STARTSWITH" || strUpper == "CI_PHRASEMATCH") lst.Add(new Token { Kind = "op", Text = strUpper });
                else lst.Add(new Token { Kind = "word", Text = strWord });
                i = k;
            }
            return lst;
        }

        private static ItemFilter ParseOr(List<Token> lst, ref int i, bool blnDasl)
        {
            ItemFilter f = ParseAnd(lst, ref i, blnDasl);
            while (i < lst.Count && lst[i].Kind == "OR") { i++; f = new Or { A = f, B = ParseAnd(lst, ref i, blnDasl) }; }
            return f;
        }

        private static ItemFilter ParseAnd(List<Token> lst, ref int i, bool blnDasl)
        {
            ItemFilter f = ParseNot(lst, ref i, blnDasl);
            while (i < lst.Count && lst[i].Kind == "AND") { i++; f = new And { A = f, B = ParseNot(lst, ref i, blnDasl) }; }
            return f;
        }

        private static ItemFilter ParseNot(List<Token> lst, ref int i, bool blnDasl)
        {
            if (i < lst.Count && lst[i].Kind == "NOT") { i++; return new Not { A = ParseNot(lst, ref i, blnDasl) }; }
            if (i < lst.Count && lst[i].Kind == "(")
            {
                i++;
                ItemFilter f = ParseOr(lst, ref i, blnDasl);
                // A missing closing parenthesis is accepted here, while Outlook fails to parse
                // such a filter.
                if (i < lst.Count && lst[i].Kind == ")") i++;
                return f;
            }
            if (i >= lst.Count) throw new System.Runtime.InteropServices.COMException("Cannot parse condition.");
            Token tField = lst[i++];
            string strProperty = tField.Text;
            if (i < lst.Count && lst[i].Kind == "IS")
            {
                i++;
                bool blnNot = false;
                if (i < lst.Count && lst[i].Kind == "NOT") { blnNot = true; i++; }
                if (i < lst.Count && lst[i].Kind == "NULL") i++;
                return new Compare { Property = strProperty, Op = blnNot ? "ISNOTNULL" : "ISNULL" };
            }
            if (i >= lst.Count || lst[i].Kind != "op") throw new System.Runtime.InteropServices.COMException("Cannot parse condition. Error at \"" + strProperty + "\".");
            string strOp = lst[i++].Text;
            if (i >= lst.Count) throw new System.Runtime.InteropServices.COMException("Cannot parse condition.");
            Token tValue = lst[i++];
            return new Compare { Property = strProperty, Op = strOp, Value = tValue.Text };
        }
        #endregion

        #region Values
        private static readonly Dictionary<string, string> dicSchema = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "urn:schemas:httpmail:subject", "Subject" },
            { "urn:schemas:httpmail:textdescription", "Body" },
            { "urn:schemas:httpmail:htmldescription", "HTMLBody" },
            { "urn:schemas:httpmail:datereceived", "ReceivedTime" },
            { "urn:schemas:httpmail:date", "SentOn" },
            { "urn:schemas:httpmail:fromemail", "SenderEmailAddress" },
            { "urn:schemas:httpmail:fromname", "SenderName" },
            { "urn:schemas:httpmail:displayto", "To" },
            { "urn:schemas:httpmail:read", "UnRead" },
            { "urn:schemas:mailheader:subject", "Subject" },
            { "DAV:getlastmodified", "LastModificationTime" },
            { "DAV:creationdate", "CreationTime" },
            { "http://schemas.microsoft.com/mapi/proptag/0x0037001f", "Subject" },
            { "http://schemas.microsoft.com/mapi/proptag/0x0037001e", "Subject" },
            { "http://schemas.microsoft.com/mapi/proptag/0x001a001f", "MessageClass" },
            { "http://schemas.microsoft.com/mapi/proptag/0x001a001e", "MessageClass" },
        };

        /// <summary>The value of a property of an item by name: a standard property, a user property, or a field of the item file.</summary>
        internal static object ValueOf(OlItemBase objItem, string strName)
        {
            string strKey = strName;
            string strMapped;
            if (dicSchema.TryGetValue(strKey, out strMapped)) strKey = strMapped;
            else if (strKey.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || strKey.StartsWith("urn:", StringComparison.OrdinalIgnoreCase))
            {
                int j = Math.Max(strKey.LastIndexOf('/'), strKey.LastIndexOf(':'));
                strKey = strKey.Substring(j + 1);
            }
            PropertyInfo pi = objItem.GetType().GetProperty(strKey, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (pi != null && pi.GetIndexParameters().Length == 0 && (pi.PropertyType.IsValueType || pi.PropertyType == typeof(string)))
            {
                try { return pi.GetValue(objItem, null); } catch { return null; }
            }
            UserProperty up = objItem.lstUserProps.FirstOrDefault(p => string.Equals(p.strName, strKey, StringComparison.OrdinalIgnoreCase));
            if (up != null) return up.objValue;
            string str;
            if (objItem.dicProps.TryGetValue(strKey, out str)) return str;
            return null;
        }

        private static string Text(object v)
        {
            if (v == null) return "";
            if (v is DateTime) return ((DateTime)v).ToString(CultureInfo.CurrentCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        private static bool Like(string strText, string strPattern)
        {
            string strRegex = "^" + System.Text.RegularExpressions.Regex.Escape(strPattern ?? "").Replace("%", ".*").Replace("_", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(strText ?? "", strRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
        }

        private static int CompareLiteral(object v, string strLiteral)
        {
            if (v == null) return string.IsNullOrEmpty(strLiteral) ? 0 : -1;
            if (v is DateTime)
            {
                DateTime dt;
                if (!DateTime.TryParse(strLiteral, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt) &&
                    !DateTime.TryParse(strLiteral, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt)) return -1;
                DateTime d = (DateTime)v;
                d = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0);
                dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
                return d.CompareTo(dt);
            }
            if (v is bool) return ((bool)v).CompareTo(StoreFs.ParseBool(strLiteral));
            if (v is Enum)
            {
                double dblEnum;
                if (double.TryParse(strLiteral, NumberStyles.Any, CultureInfo.InvariantCulture, out dblEnum)) return Convert.ToDouble(Convert.ToInt32(v)).CompareTo(dblEnum);
                return string.Compare(v.ToString(), strLiteral, StringComparison.OrdinalIgnoreCase);
            }
            if (v is int || v is double || v is long || v is float || v is decimal)
            {
                double dbl;
                if (double.TryParse(strLiteral, NumberStyles.Any, CultureInfo.InvariantCulture, out dbl) || double.TryParse(strLiteral, NumberStyles.Any, CultureInfo.CurrentCulture, out dbl))
                    return Convert.ToDouble(v).CompareTo(dbl);
            }
            return string.Compare(Text(v), strLiteral ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Order of two property values for Sort.</summary>
        internal static int CompareValues(object a, object b)
        {
            if (a == null && b == null) return 0;
            if (a == null) return -1;
            if (b == null) return 1;
            if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
            return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
