using System;
using System.Windows.Forms;

namespace LORDEVOInstaller
{
    static class Program
    {
        /// <summary>
        /// The installer's start: the wizard gets the folder the setup was started from (the only
        /// argument, "" without one) and the Office bitness this installer is built for.
        /// LORDEVOInstaller.exe is the installer for 32-bit Office (LORDEVOSetup starts it when
        /// the registry shows no 64-bit Outlook). The process bitness cannot stand for it: Mono
        /// runs every build as a 64-bit process, and the wizard would start this installer again
        /// and again for an Outlook it finds 32-bit.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new LORDEVOInstallerLoader.frmInstaller(args.Length > 0 ? args[0] : "", false));
        }
    }
}
