using System;
using System.Diagnostics;
using System.Net;

namespace bs365
{
    /// <summary>
    /// Helpers for text kept in XML: the escaped characters and entities back to text.
    /// </summary>
    public class cXMLHelper
    {
        #region Methods

        /// <summary>Replaces the XML/HTML entities (&amp;lt; &amp;amp; &amp;#39; ...) by their characters.</summary>
        public string XMLDecode(string strText)
        {
            if (!cCommonFunctions.LogAndCheck("XMLDecode", "bs365.cXMLHelper")) return strText;
            try
            {
                if (string.IsNullOrEmpty(strText)) return "";
                return WebUtility.HtmlDecode(strText);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strText;
            }
        }

        #endregion
    }
}
