using System;
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace bs365
{
    /// <summary>
    /// Builds an HTML text piece by piece (before and after what it holds, inside its body when
    /// it has one) and turns HTML into plain text.
    /// </summary>
    public class cHTMLProcessor
    {
        #region Properties

        /// <summary>The HTML text.</summary>
        public string HTML { get; set; }

        #endregion

        #region Constructor

        public cHTMLProcessor()
        {
            HTML = "";
        }

        #endregion

        #region Methods

        /// <summary>Adds HTML at the end (before &lt;/body&gt; when there is one).</summary>
        public void AddHTMLAfter(string strHTML)
        {
            if (!cCommonFunctions.LogAndCheck("AddHTMLAfter", "bs365.cHTMLProcessor")) return;
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return;
                string strCurrent = HTML ?? "";
                Match objBodyEnd = Regex.Match(strCurrent, @"</body\s*>", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
                HTML = objBodyEnd.Success ? strCurrent.Insert(objBodyEnd.Index, strHTML) : strCurrent + strHTML;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Adds HTML at the start (after &lt;body&gt; when there is one).</summary>
        public void AddHTMLBefore(string strHTML)
        {
            if (!cCommonFunctions.LogAndCheck("AddHTMLBefore", "bs365.cHTMLProcessor")) return;
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return;
                string strCurrent = HTML ?? "";
                Match objBody = Regex.Match(strCurrent, @"<body\b[^>]*>", RegexOptions.IgnoreCase);
                HTML = objBody.Success ? strCurrent.Insert(objBody.Index + objBody.Length, strHTML) : strHTML + strCurrent;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The text a reader sees of an HTML document (line breaks kept).</summary>
        public string HTMLtoTextUsingDoc(string strHTML)
        {
            if (!cCommonFunctions.LogAndCheck("HTMLtoTextUsingDoc", "bs365.cHTMLProcessor")) return "";
            return HTMLToText(strHTML);
        }

        /// <summary>
        /// Plain text of HTML: head, scripts, styles and comments left out, block ends and
        /// &lt;br&gt; as line breaks, tags removed, entities decoded.
        /// </summary>
        internal static string HTMLToText(string strHTML)
        {
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return "";
                RegexOptions enmOptions = RegexOptions.IgnoreCase | RegexOptions.Singleline;
                string strText = Regex.Replace(strHTML, @"<!--.*?-->", "", enmOptions);
                strText = Regex.Replace(strText, @"<(head|script|style|title)\b[^>]*>.*?</\1\s*>", "", enmOptions);
                strText = Regex.Replace(strText, @"[\r\n]+", " ");
                strText = Regex.Replace(strText, @"<br\s*/?>", "\n", enmOptions);
                strText = Regex.Replace(strText, @"</(p|div|tr|li|h[1-6]|table|blockquote|pre)\s*>", "\n", enmOptions);
                strText = Regex.Replace(strText, @"</t[dh]\s*>", "\t", enmOptions);
                strText = Regex.Replace(strText, @"<[^>]+>", "", enmOptions);
                strText = WebUtility.HtmlDecode(strText).Replace('\u00A0', ' ');
                strText = Regex.Replace(strText, @"[ \t]*\n[ \t]*", "\n");
                strText = Regex.Replace(strText, @" {2,}", " ");
                strText = Regex.Replace(strText, @"\n{3,}", "\n\n");
                return strText.Trim().Replace("\n", Environment.NewLine);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion
    }
}
