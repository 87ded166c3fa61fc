using System;
using System.Windows.Forms;

namespace LORDEVOSettings
{
    static class Program
    {
        /// <summary>
        /// The settings program's start: frmSettings with the first command-line word, or none.
        /// The word "CheckClienttoolVersion" (from cClientTool) makes frmSettings write the client
        /// tool's version and end at load, without showing the window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmSettings(args.Length > 0 ? args[0] : ""));
        }
    }
}
