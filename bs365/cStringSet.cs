using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace bs365
{
    /// <summary>
    /// A set of texts kept in its order, stored as one text with "||" between the entries.
    /// </summary>
    public class cStringSet
    {
        #region Members

        /// <summary>Separator between the entries in the stored text.</summary>
        public const string strSeparator = "||";

        private readonly List<string> lstValues = new List<string>();

        #endregion

        #region Properties

        /// <summary>Number of entries.</summary>
        public int Count
        {
            get { return lstValues.Count; }
        }

        #endregion

        #region Methods

        /// <summary>Fills the set from its stored text (replacing the entries); null or "" gives an empty set.</summary>
        public void FromString(string strText)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "bs365.cStringSet")) return;
            try
            {
                lstValues.Clear();
                if (string.IsNullOrEmpty(strText)) return;
                foreach (string strValue in strText.Split(new[] { strSeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Add(strValue);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Adds an entry that is not in the set yet (exact match).</summary>
        public void Add(string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("Add", "bs365.cStringSet")) return;
            if (string.IsNullOrEmpty(strValue)) return;
            if (!lstValues.Contains(strValue)) lstValues.Add(strValue);
        }

        /// <summary>True when the set holds the entry (exact match).</summary>
        public bool Exist(string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("Exist", "bs365.cStringSet")) return false;
            return strValue != null && lstValues.Contains(strValue);
        }

        /// <summary>The entries in their order.</summary>
        public string[] Values()
        {
            if (!cCommonFunctions.LogAndCheck("Values", "bs365.cStringSet")) return new string[0];
            return lstValues.ToArray();
        }

        /// <summary>The stored text: the entries with "||" between them.</summary>
        public override string ToString()
        {
            return string.Join(strSeparator, lstValues);
        }

        #endregion
    }
}
