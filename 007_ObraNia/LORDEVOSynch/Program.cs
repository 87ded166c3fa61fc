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
            ObraNia.frmMain objMain = new ObraNia.frmMain(string.Join(" ", args));
            // The form hides itself from the taskbar in its Load. Under Mono that change recreates
            // the window and raises Load a second time (a second start-up on fresh settings), so
            // the same value is set before the form is shown.
            objMain.ShowInTaskbar = false;
            Application.Run(objMain);
            // Releases the folder monitors before the program ends.
            ObraNia.cMain.RemoveMonitoringFalg();
        }
    }
}
