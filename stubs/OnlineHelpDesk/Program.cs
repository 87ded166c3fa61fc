// Stands in for the online help desk's web host: OnlineHelpDesk.exe <web root folder> [port]
// serves the folder at http://127.0.0.1:<port>/ (port 8765 when none is given) until Enter is pressed.
using System;
using System.Threading;

namespace OnlineHelpDesk
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("OnlineHelpDesk.exe <web root folder> [port]");
                return 1;
            }
            int intPort = args.Length > 1 ? Convert.ToInt32(args[1]) : 8765;
            cOnlineHelpDeskHost objHost = new cOnlineHelpDeskHost();
            objHost.Start(args[0], intPort);
            Console.WriteLine("Serving " + args[0] + " at http://127.0.0.1:" + intPort + "/ - press Enter to stop.");
            // Without a console to read from, it serves until the process is ended.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            objHost.Stop();
            return 0;
        }
    }
}
