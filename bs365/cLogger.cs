using System;
using System.IO;
using System.Text;

namespace bs365
{
    /// <summary>
    /// Writes lines into the log file of the running program in the application folder.
    /// </summary>
    public class cLogger
    {
        #region Members

        private static readonly object objLock = new object();

        #endregion

        #region Log

        /// <summary>Path of the log file: &lt;application folder&gt;\&lt;ApplicationName&gt;.log</summary>
        public string LogFilePath
        {
            get
            {
                string strName = cCommonFunctions.ApplicationName;
                if (string.IsNullOrEmpty(strName)) strName = "bs365";
                foreach (char c in Path.GetInvalidFileNameChars()) strName = strName.Replace(c, '_');
                return Path.Combine(cCommonFunctions.GetLibraryFolder(), strName + ".log");
            }
        }

        /// <summary>Appends one line with time, process and the given texts.</summary>
        public void CreatLog(string strMessage, string strText1 = "", string strText2 = "", string strText3 = "")
        {
            try
            {
                StringBuilder sbLine = new StringBuilder();
                sbLine.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                sbLine.Append('\t').Append(System.Diagnostics.Process.GetCurrentProcess().Id);
                sbLine.Append('\t').Append(strMessage);
                if (!string.IsNullOrEmpty(strText1)) sbLine.Append('\t').Append(strText1);
                if (!string.IsNullOrEmpty(strText2)) sbLine.Append('\t').Append(strText2);
                if (!string.IsNullOrEmpty(strText3)) sbLine.Append('\t').Append(strText3);
                lock (objLock)
                {
                    File.AppendAllText(LogFilePath, sbLine.ToString() + Environment.NewLine);
                }
            }
            catch
            {
                // A log that cannot be written is skipped.
            }
        }

        #endregion
    }
}
