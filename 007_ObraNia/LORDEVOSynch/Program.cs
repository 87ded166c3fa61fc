using System;
using System.Windows.Forms;

namespace LORDEVOSynch
{
    /// <summary>
    /// Start of the sync program: the add-in runs it with the words it reads (none for the background
    /// start, "Ticket", "OpenTicket id", "nLORDEVOSingleRequest.txt").
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ObraNia.frmMain(string.Join(" ", args)));
            // Releases the folder monitors before the program ends.
            ObraNia.cMain.RemoveMonitoringFalg();
        }
    }
}
