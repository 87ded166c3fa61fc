using System;
using System.Windows.Forms;

namespace LORDEVOSetup
{
    static class Program
    {
        /// <summary>
        /// The setup's start: shows frmSetup, which unpacks the installer and starts it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmSetup());
        }
    }
}
