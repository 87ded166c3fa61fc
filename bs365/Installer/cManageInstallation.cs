using System;

namespace bs365.Installer
{
    /// <summary>
    /// What the installer's pages share: the action the last page was left with (Next, Previous,
    /// Exit), read by the wizard after each page, and the jobs a page runs for the wizard.
    /// </summary>
    public class cManageInstallation
    {
        #region Declarations

        /// <summary>The buttons a page can be left with.</summary>
        public enum FormAction
        {
            Next = 0,
            Previous = 1,
            Exit = 2
        }

        /// <summary>The copy of the program files, run by frmStartCopy, which is handed in so the
        /// job can tell on the page what it is doing.</summary>
        public delegate void CopyFilesCallBack(string strComment, frmStartCopy objfrmCopy);

        /// <summary>The upgrade of an installation, run by frmUpgrade.</summary>
        public delegate void InstallerCallBack(string strComment);

        private static FormAction enmFormAction = FormAction.Exit;

        #endregion

        #region Properties

        /// <summary>The action of the page closed last; each page sets it before it closes.</summary>
        public static FormAction GetSetFormAction
        {
            get { return enmFormAction; }
            set { enmFormAction = value; }
        }

        #endregion
    }
}
