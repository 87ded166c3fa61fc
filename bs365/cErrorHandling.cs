/*
 * Builds a text report of an error (local time, application name and version, the method and line
 * of the trace's first frame, an optional caller note, then the exception's type, message, first
 * inner message and stack) and appends it to the error log. Each constructor forwards to the
 * four-argument one, which defaults to no message box and no caller note. The static method writes
 * the same report without a message box and without keeping its text. All writes go through one
 * shared lock.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// Records an error in the error log of the application folder and shows it to the user
    /// only when the caller asks for it.
    /// </summary>
    public class cErrorHandling
    {
        #region Members

        /// <summary>
        /// Static, so every instance and the static method share one lock and appends from threads
        /// of this process do not interleave.
        /// </summary>
        private static readonly object objLock = new object();

        /// <summary>Text that was written for this error.</summary>
        public string ErrorText { get; private set; }

        /// <summary>Name of the error log file in the application folder.</summary>
        public const string strErrorLogFileName = "ErrorLog.txt";

        #endregion

        #region Constructors

        /// <summary>
        /// Evaluated in this constructor, StackTrace(1, true) skips the constructor's own frame, so
        /// frame 0 is the method that created the handler.
        /// </summary>
        public cErrorHandling(Exception objException)
            : this(new StackTrace(1, true), objException, false, "")
        {
        }

        public cErrorHandling(StackTrace objStackTrace, Exception objException)
            : this(objStackTrace, objException, false, "")
        {
        }

        public cErrorHandling(StackTrace objStackTrace, Exception objException, bool blnDisplayMsgBox)
            : this(objStackTrace, objException, blnDisplayMsgBox, "")
        {
        }

        public cErrorHandling(StackTrace objStackTrace, Exception objException, bool blnDisplayMsgBox, string strCallFrom)
        {
            try
            {
                // ErrorText is set before the write, so it still holds the report if appending to
                // the log fails.
                ErrorText = BuildErrorText(objStackTrace, objException, strCallFrom);
                WriteErrorLog(ErrorText);
                if (blnDisplayMsgBox)
                {
                    // The box shows only the message, not the full report; a null exception gives
                    // an empty box.
                    string strMessage = objException != null ? objException.Message : "";
                    MessageBox.Show(strMessage, cCommonFunctions.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                // The error handler itself never throws.
            }
        }

        #endregion

        #region Static

        /// <summary>Records the error in the error log without showing anything.</summary>
        public static void ErrorHandlingWithoutMailTemplate(StackTrace objStackTrace, Exception objException)
        {
            try
            {
                WriteErrorLog(BuildErrorText(objStackTrace, objException, ""));
            }
            catch
            {
                // The error handler itself never throws.
            }
        }

        /// <summary>Path of the error log: &lt;application folder&gt;\ErrorLog.txt</summary>
        public static string ErrorLogFilePath
        {
            get { return Path.Combine(cCommonFunctions.GetLibraryFolder(), strErrorLogFileName); }
        }

        #endregion

        #region Private

        private static string BuildErrorText(StackTrace objStackTrace, Exception objException, string strCallFrom)
        {
            StringBuilder sbText = new StringBuilder();
            sbText.Append("----- ").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append(" -----").AppendLine();
            sbText.Append("Application: ").Append(cCommonFunctions.ApplicationName).Append(' ').Append(cCommonFunctions.ApplicationVersion).AppendLine();
            if (objStackTrace != null && objStackTrace.FrameCount > 0)
            {
                // Only the first frame of the given trace is reported, so what it names depends on
                // how many frames the caller skipped.
                StackFrame objFrame = objStackTrace.GetFrame(0);
                System.Reflection.MethodBase objMethod = objFrame.GetMethod();
                if (objMethod != null)
                {
                    string strClass = objMethod.DeclaringType != null ? objMethod.DeclaringType.FullName : "";
                    sbText.Append("Method: ").Append(strClass).Append('.').Append(objMethod.Name);
                    // GetFileLineNumber returns 0 when no line information is available, and the
                    // line suffix is then left out.
                    if (objFrame.GetFileLineNumber() > 0) sbText.Append(" line ").Append(objFrame.GetFileLineNumber());
                    sbText.AppendLine();
                }
            }
            if (!string.IsNullOrEmpty(strCallFrom)) sbText.Append(strCallFrom).AppendLine();
            if (objException != null)
            {
                sbText.Append("Error: ").Append(objException.GetType().FullName).Append(": ").Append(objException.Message).AppendLine();
                // Only the first inner exception's message is written; deeper inner exceptions are
                // not listed.
                if (objException.InnerException != null) sbText.Append("Inner: ").Append(objException.InnerException.Message).AppendLine();
                if (objException.StackTrace != null) sbText.Append(objException.StackTrace).AppendLine();
            }
            return sbText.ToString();
        }

        private static void WriteErrorLog(string strText)
        {
            lock (objLock)
            {
                // AppendAllText creates the file when it is missing; the lock orders writers only
                // within this process.
                File.AppendAllText(ErrorLogFilePath, strText);
            }
        }

        #endregion
    }
}
