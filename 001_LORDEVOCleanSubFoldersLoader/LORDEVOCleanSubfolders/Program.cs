using System;
using System.Windows.Forms;

namespace LORDEVOCleanSubfolders
{
    static class Program
    {
        /// <summary>
        /// Start of the clean-sub-folders window. The form is told the bitness of this process; it
        /// compares it with the Outlook installed and starts the other build when they differ.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LORDEVOCleanSubFoldersLoader.frmMain(Environment.Is64BitProcess));
        }
    }
}
