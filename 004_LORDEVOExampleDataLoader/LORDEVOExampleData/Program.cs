using System;
using System.Windows.Forms;

namespace LORDEVOExampleData
{
    static class Program
    {
        /// <summary>
        /// Start of the example-data dialog. The form is told the bitness of this process; it
        /// compares it with the Outlook installed and starts the other build when they differ.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LORDEVOExampleDataLoader.frmExampledata(Environment.Is64BitProcess));
        }
    }
}
