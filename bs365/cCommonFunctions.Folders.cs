/*
 * Reads a network path kept in an Outlook folder's description. Each description line is checked
 * for the tag followed directly by '=' or ':', and the text after it is returned trimmed and
 * without end slashes; no match or any error gives "".
 */
using System;
using System.Diagnostics;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace bs365
{
    /// <summary>
    /// Common functions: places kept on Outlook folders.
    /// </summary>
    public static partial class cCommonFunctions
    {
        #region Folder places

        /// <summary>
        /// Network path of an older help-desk folder, kept in the folder description as a line
        /// "&lt;strTag&gt;=&lt;path&gt;" (or "&lt;strTag&gt;:&lt;path&gt;"). "" when the description holds none.
        /// </summary>
        public static string GetNetworkPath(MAPIFolder objFolder, string strTag)
        {
            if (!LogAndCheck("GetNetworkPath", "bs365.cCommonFunctions")) return "";
            try
            {
                if (objFolder == null || string.IsNullOrEmpty(strTag)) return "";
                string strDescription = objFolder.Description;
                if (string.IsNullOrEmpty(strDescription)) return "";
                // Handles Windows, Unix and old Mac line ends alike, and skips empty lines.
                foreach (string strLine in strDescription.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string strTrimmed = strLine.Trim();
                    // The tag matches in any case, and the length check makes sure a separator
                    // character exists after it.
                    if (strTrimmed.StartsWith(strTag, StringComparison.OrdinalIgnoreCase) && strTrimmed.Length > strTag.Length)
                    {
                        char chSeparator = strTrimmed[strTag.Length];
                        // The separator must follow the tag at once: with tag "Archive",
                        // "Archive=\\srv\share\" gives "\\srv\share", but "Archive = x" is
                        // skipped.
                        if (chSeparator == '=' || chSeparator == ':')
                        {
                            // The first matching line wins.
                            return ClearEndSlash(strTrimmed.Substring(strTag.Length + 1).Trim());
                        }
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                // The error is reported without stopping the caller, which gets "".
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion
    }
}
