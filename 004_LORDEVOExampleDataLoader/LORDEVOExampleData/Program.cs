using System;
using System.Windows.Forms;

namespace LORDEVOExampleData
{
    static class Program
    {
        /// <summary>
        /// Start of the example-data dialog. The form is told which build this executable is:
        /// LORDEVOExampleData.exe is the build for 32-bit Outlook (LORDEVOExampleData64.exe, the 64-bit one, is not
        /// built here), so it passes false. The process bitness cannot stand for it: Mono runs every
        /// build as a 64-bit process, and the form would start this same executable again and again
        /// for an Outlook that the registry does not show as 64-bit.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LORDEVOExampleDataLoader.frmExampledata(false));
        }
    }
}
