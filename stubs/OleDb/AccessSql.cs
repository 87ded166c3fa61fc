// Stand-in for the Access database engine's SQL dialect: turns the Access SQL the parts send into
// SQL that SQLite runs the same way. The text stays as written except for what SQLite cannot parse
// or would read differently: TOP n, #date# literals, @@IDENTITY, @name parameters, IIF, DateValue
// (a Date, as in Jet), Now(), True/False (Access stores -1/0), [table.column], integer division,
// and in DDL the Access column types, COUNTER/AUTOINCREMENT, Yes/No columns (never Null in Access)
// and text columns (compared without case in Access).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class AccessSql
    {
        private const RegexOptions enmIgnoreCase = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
        private static readonly Regex rgxMark = new Regex("\u0001(\\d+)\u0001");

        /// <summary>How a date is kept in the SQLite file and written for a #date# literal.</summary>
        internal static string DateText(DateTime dteValue)
        {
            return dteValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string Rewrite(string strSql, long lngIdentity)
        {
            // String literals and [names] are set aside as marks, so the rules below see only SQL words.
            List<string> colLiterals = new List<string>();
            string strText = Mask(strSql, colLiterals);

            strText = Regex.Replace(strText, "#([^#\u0001]+)#", m =>
            {
                DateTime dteValue;
                if (!DateTime.TryParse(m.Groups[1].Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dteValue)) return m.Value;
                return AddLiteral("'" + DateText(dteValue) + "'", colLiterals);
            });
            strText = Regex.Replace(strText, @"@@IDENTITY\b", lngIdentity.ToString(CultureInfo.InvariantCulture), enmIgnoreCase);
            // Jet binds parameters by position whatever their names.
            strText = Regex.Replace(strText, @"@[A-Za-z_]\w*", "?");

            Match objTop = Regex.Match(strText, @"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", enmIgnoreCase);
            if (objTop.Success)
                strText = objTop.Groups[1].Value + strText.Substring(objTop.Length).TrimEnd().TrimEnd(';') + " LIMIT " + objTop.Groups[2].Value;

            strText = ReplaceCall(strText, "IIF", 2, a => "(CASE WHEN " + a[0] + " THEN " + a[1] + " ELSE " + (a.Count > 2 ? a[2] : "NULL") + " END)");
            strText = DateValueTypes(strText) + ReplaceCall(strText, "DateValue", 1, a => "datetime(date(" + a[0] + "))");
            strText = Regex.Replace(strText, @"\bNow\s*\(\s*\)", "datetime('now','localtime')", enmIgnoreCase);

            strText = Regex.Replace(strText, @"\bTRUE\b", "-1", enmIgnoreCase);
            strText = Regex.Replace(strText, @"\bFALSE\b", "0", enmIgnoreCase);
            // In a condition, and in an UPDATE's SET, Jet reads 'True'/'False' set to or compared
            // with a Yes/No column as the booleans.
            Match objWhere = Regex.Match(strText, @"\b(SET|WHERE)\b", enmIgnoreCase);
            if (objWhere.Success)
            {
                strText = strText.Substring(0, objWhere.Index) + Regex.Replace(strText.Substring(objWhere.Index), "(=|<>)(\\s*)\u0001(\\d+)\u0001", m =>
                {
                    string strLiteral = colLiterals[int.Parse(m.Groups[3].Value)].ToLowerInvariant();
                    if (strLiteral == "'true'") return m.Groups[1].Value + m.Groups[2].Value + "-1";
                    if (strLiteral == "'false'") return m.Groups[1].Value + m.Groups[2].Value + "0";
                    return m.Value;
                });
            }
            // Access divides in floating point; SQLite divides integers as integers.
            strText = Regex.Replace(strText, @"/(\s*)(\d+)(?![\d.])", "/$1$2.0");

            strText = RewriteDdl(strText);
            return rgxMark.Replace(strText, m => colLiterals[int.Parse(m.Groups[1].Value)]);
        }

        #region literals

        private static string AddLiteral(string strLiteral, List<string> colLiterals)
        {
            colLiterals.Add(strLiteral);
            return "\u0001" + (colLiterals.Count - 1) + "\u0001";
        }

        /// <summary>Replaces '...' and "..." strings (both are strings in Jet) and [names] by marks.</summary>
        private static string Mask(string strSql, List<string> colLiterals)
        {
            StringBuilder sbText = new StringBuilder();
            int i = 0;
            while (i < strSql.Length)
            {
                char chrCurrent = strSql[i];
                if (chrCurrent == '\'' || chrCurrent == '"')
                {
                    StringBuilder sbValue = new StringBuilder();
                    int j = i + 1;
                    for (; j < strSql.Length; j++)
                    {
                        if (strSql[j] != chrCurrent) { sbValue.Append(strSql[j]); continue; }
                        if (j + 1 < strSql.Length && strSql[j + 1] == chrCurrent) { sbValue.Append(chrCurrent); j++; continue; }
                        break;
                    }
                    if (j >= strSql.Length) { sbText.Append(strSql.Substring(i)); break; }
                    sbText.Append(AddLiteral("'" + sbValue.ToString().Replace("'", "''") + "'", colLiterals));
                    i = j + 1;
                }
                else if (chrCurrent == '[')
                {
                    int j = strSql.IndexOf(']', i + 1);
                    if (j < 0) { sbText.Append(strSql.Substring(i)); break; }
                    string strName = strSql.Substring(i + 1, j - i - 1);
                    // [tblTickets.blnClosed] names the column blnClosed of tblTickets.
                    Match objDotted = Regex.Match(strName, @"^(\w+)\.(\w+)$");
                    if (objDotted.Success)
                        sbText.Append(AddLiteral("[" + objDotted.Groups[1].Value + "]", colLiterals) + "." + AddLiteral("[" + objDotted.Groups[2].Value + "]", colLiterals));
                    else
                        sbText.Append(AddLiteral("[" + strName + "]", colLiterals));
                    i = j + 1;
                }
                else
                {
                    sbText.Append(chrCurrent);
                    i++;
                }
            }
            return sbText.ToString();
        }

        #endregion

        #region functions

        /// <summary>Rewrites each call name(a, b, ...) with fnBuild, nested calls first.</summary>
        private static string ReplaceCall(string strText, string strName, int intMinArgs, Func<List<string>, string> fnBuild)
        {
            Regex rgxCall = new Regex(@"\b" + strName + @"\s*\(", enmIgnoreCase);
            int intFrom = 0;
            Match objCall;
            while (intFrom < strText.Length && (objCall = rgxCall.Match(strText, intFrom)).Success)
            {
                int intStart = objCall.Index + objCall.Length;
                List<string> colArgs = SplitTopLevel(strText, intStart, out int intEnd);
                if (intEnd < 0) break;
                if (colArgs.Count < intMinArgs) { intFrom = intEnd + 1; continue; }
                for (int i = 0; i < colArgs.Count; i++) colArgs[i] = ReplaceCall(colArgs[i].Trim(), strName, intMinArgs, fnBuild);
                string strNew = fnBuild(colArgs);
                strText = strText.Substring(0, objCall.Index) + strNew + strText.Substring(intEnd + 1);
                intFrom = objCall.Index + strNew.Length;
            }
            return strText;
        }

        /// <summary>
        /// Jet gives a select list's DateValue(...) as a Date; SQLite types no expression, so such
        /// columns are named to its reader as DATETIME with a leading "TYPES ...;" statement.
        /// </summary>
        private static string DateValueTypes(string strText)
        {
            Match objSelect = Regex.Match(strText, @"^\s*SELECT\s+(?:DISTINCT\s+)?", enmIgnoreCase);
            Match objFrom = Regex.Match(strText, @"\bFROM\b", enmIgnoreCase);
            if (!objSelect.Success || !objFrom.Success || objFrom.Index < objSelect.Length) return "";
            List<string> colItems = SplitTopLevel(strText.Substring(objSelect.Length, objFrom.Index - objSelect.Length) + ")", 0, out int intEnd);
            List<string> colTypes = colItems.ConvertAll(i => Regex.IsMatch(i, @"^\s*DateValue\s*\(", enmIgnoreCase) ? "DATETIME" : "");
            return colTypes.Contains("DATETIME") ? "TYPES " + String.Join(", ", colTypes) + "; " : "";
        }

        /// <summary>Splits at top-level commas from intStart up to the ) that closes the list (its index in intEnd, -1 if none).</summary>
        private static List<string> SplitTopLevel(string strText, int intStart, out int intEnd)
        {
            List<string> colParts = new List<string>();
            int intDepth = 0;
            int intPart = intStart;
            for (int i = intStart; i < strText.Length; i++)
            {
                char chrCurrent = strText[i];
                if (chrCurrent == '(') intDepth++;
                else if (chrCurrent == ')')
                {
                    if (intDepth == 0)
                    {
                        colParts.Add(strText.Substring(intPart, i - intPart));
                        intEnd = i;
                        return colParts;
                    }
                    intDepth--;
                }
                else if (chrCurrent == ',' && intDepth == 0)
                {
                    colParts.Add(strText.Substring(intPart, i - intPart));
                    intPart = i + 1;
                }
            }
            intEnd = -1;
            return colParts;
        }

        #endregion

        #region DDL

        private static string RewriteDdl(string strText)
        {
            Match objCreate = Regex.Match(strText, @"^\s*CREATE\s+TABLE\s+([^\s(]+)\s*\(", enmIgnoreCase);
            if (objCreate.Success)
            {
                List<string> colParts = SplitTopLevel(strText, objCreate.Length, out int intEnd);
                if (intEnd < 0) return strText;
                bool blnAuto = false;
                List<string> colColumns = new List<string>();
                List<string> colConstraints = new List<string>();
                foreach (string strPart in colParts)
                {
                    if (Regex.IsMatch(strPart, @"^\s*(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK)\b", enmIgnoreCase)) colConstraints.Add(strPart.Trim());
                    else colColumns.Add(RewriteColumn(strPart, ref blnAuto));
                }
                // The AUTOINCREMENT column already is the primary key.
                if (blnAuto) colConstraints.RemoveAll(c => Regex.IsMatch(c, @"\bPRIMARY\s+KEY\b", enmIgnoreCase));
                colColumns.AddRange(colConstraints);
                return "CREATE TABLE " + objCreate.Groups[1].Value + " (" + String.Join(", ", colColumns) + ")" + strText.Substring(intEnd + 1).TrimEnd().TrimEnd(';');
            }

            Match objAlter = Regex.Match(strText, @"^\s*ALTER\s+TABLE\s+(\S+)\s+ADD\s+(.*)$", enmIgnoreCase | RegexOptions.Singleline);
            if (objAlter.Success)
            {
                string strTable = objAlter.Groups[1].Value;
                string strWhat = objAlter.Groups[2].Value.Trim().TrimEnd(';');
                // SQLite cannot add a foreign key to a table and does not enforce one; the relation is left out.
                if (Regex.IsMatch(strWhat, @"^(CONSTRAINT\s+\S+\s+)?FOREIGN\s+KEY\b", enmIgnoreCase))
                    return "SELECT 0 WHERE 0";
                if (!Regex.IsMatch(strWhat, @"^(CONSTRAINT|PRIMARY|UNIQUE|CHECK)\b", enmIgnoreCase))
                {
                    bool blnAuto = false;
                    return "ALTER TABLE " + strTable + " ADD COLUMN " + RewriteColumn(Regex.Replace(strWhat, @"^COLUMN\s+", "", enmIgnoreCase), ref blnAuto);
                }
            }

            return strText;
        }

        /// <summary>One column definition "name type[(size)] [constraints]" in SQLite's terms.</summary>
        private static string RewriteColumn(string strDefinition, ref bool blnAuto)
        {
            Match objColumn = Regex.Match(strDefinition.Trim(), @"^(\S+)\s+([A-Za-z_]+)(\s*\([^)]*\))?(.*)$", enmIgnoreCase | RegexOptions.Singleline);
            if (!objColumn.Success) return strDefinition.Trim();
            string strName = objColumn.Groups[1].Value;
            string strType = objColumn.Groups[2].Value.ToUpperInvariant();
            string strSize = objColumn.Groups[3].Value;
            string strRest = objColumn.Groups[4].Value;

            if (strType == "COUNTER" || strType == "AUTOINCREMENT" || strType == "IDENTITY" || Regex.IsMatch(strRest, @"\b(AUTOINCREMENT|IDENTITY)\b", enmIgnoreCase))
            {
                blnAuto = true;
                strRest = Regex.Replace(strRest, @"\b(AUTOINCREMENT|IDENTITY)\b(\s*\([^)]*\))?|\b(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\b", "", enmIgnoreCase);
                return (strName + " INTEGER PRIMARY KEY AUTOINCREMENT " + strRest.Trim()).Trim();
            }
            switch (strType)
            {
                case "TEXT": case "CHAR": case "VARCHAR": case "MEMO": case "LONGTEXT":
                    if (!Regex.IsMatch(strRest, @"\bCOLLATE\b", enmIgnoreCase)) strRest = " COLLATE NOCASE" + strRest;
                    break;
                case "BIT": case "YESNO": case "LOGICAL":
                    // A Yes/No field is never Null: a Null written to it is stored as No.
                    strType = "BIT";
                    if (!Regex.IsMatch(strRest, @"\bDEFAULT\b", enmIgnoreCase))
                        strRest = " NOT NULL ON CONFLICT REPLACE DEFAULT 0" + Regex.Replace(strRest, @"\b(NOT\s+)?NULL\b", "", enmIgnoreCase);
                    break;
                // Types SQLite's reader does not know by their Access names.
                case "NUMBER": strType = "DOUBLE"; break;
                case "SINGLE": strType = "REAL"; break;
                case "SHORT": strType = "SMALLINT"; break;
                case "BYTE": strType = "TINYINT"; break;
                case "LONGBINARY": case "OLEOBJECT": strType = "BLOB"; break;
            }
            return strName + " " + strType + strSize + strRest.TrimEnd();
        }

        #endregion
    }
}
