using System;
using System.Windows.Forms;

namespace LORDEVOCleanSubfolders
{
    static class Program
    {
        /// <summary>
        /// Start of the clean-sub-folders window. The form is told which build this executable is:
        /// LORDEVOCleanSubfolders.exe is the build for 32-bit Outlook (LORDEVOCleanSubFolders64.exe, the 64-bit one, is not
        /// built here), so it passes false. The process bitness cannot stand for it: Mono runs every
        /// build as a 64-bit process, and the form would start this same executable again and again
        /// for an Outlook that the registry does not show as 64-bit.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LORDEVOCleanSubFoldersLoader.frmMain(false));
        }
    }
}
