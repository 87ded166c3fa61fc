using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using LORDEVO.Tests.Common;
using LORDEVOSetup;
using Microsoft.Win32;
using Xunit;

namespace LORDEVO.Tests.Installer
{
    /// <summary>
    /// P1: frmSetup's check for .NET and the unpacking of the installer, through its own
    /// methods, and the whole run from the program's start to the installer's first page.
    /// </summary>
    public class SetupTests
    {
        [Fact]
        public void SetupFindsTheFrameworkAndUnpacksTheInstaller()
        {
            string strPath = TestPlace.NewFolder();
            frmSetup frmForm = new frmSetup();

            // Mono's registry has no .NET key: a key that can't be read counts as installed.
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP"));
            Assert.True(frmForm.IsFramworkInstalled());
            // Where the comma is the decimal mark and the dot groups digits, .NET 3.5 alone is too old.
            CultureInfo objCulture = Thread.CurrentThread.CurrentCulture, objUICulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5").Close();
                // Mono's Application.CurrentCulture is the UI culture.
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.False(frmForm.IsFramworkInstalled());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = objCulture;
                Thread.CurrentThread.CurrentUICulture = objUICulture;
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\NET Framework Setup");
            }

            typeof(frmSetup).GetMethod("GetFilesToWrite", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmForm, new object[] { strPath });

            Assert.Equal("LORDEVOInstaller", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstaller.exe")).Name);
            Assert.Equal("LORDEVOInstaller", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstaller64.exe")).Name);
            Assert.Equal("LORDEVOInstallerLoader", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstallerLoader.dll")).Name);
            foreach (string strPdb in new[] { "LORDEVOInstaller.pdb", "LORDEVOInstaller64.pdb", "LORDEVOInstallerLoader.pdb" })
            {
                Assert.True(new FileInfo(Path.Combine(strPath, strPdb)).Length > 0, strPdb);
            }
        }

        [Fact]
        public void SetupStartsTheUnpackedInstallerAtItsFirstPage()
        {
            string strBin = AppDomain.CurrentDomain.BaseDirectory;
            string strTemp = TestPlace.NewFolder();
            // Outlook's library, which Windows keeps in its GAC, is found here through MONO_PATH;
            // the installer's own files only in the folder it was unpacked to.
            using (ProgramRun objSetup = new ProgramRun(Path.Combine(strBin, "LORDEVOSetup.exe"), "", "TMPDIR=" + strTemp, "MONO_PATH=" + ProgramRun.OutlookLibraryFolder()))
            {
                ProgramRun.Window objPage = objSetup.WaitForWindow("Folder HelpDesk Installer", "Welcome to the Folder HelpDesk Setup");
                Assert.NotNull(objPage);
                // The setup ends once the installer is started; the installer runs from the
                // unpacked folder and writes the libraries it needs beside itself.
                Assert.True(objSetup.objProcess.WaitForExit(10000));
                Assert.True(File.Exists(Path.Combine(strTemp, "LORDEVOSetupTemp", "bs365.dll")));
                Assert.True(ProgramRun.ClickUntilGone(objPage, "Cancel"));
            }
        }
    }
}
