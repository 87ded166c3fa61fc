using System.IO;
using System.Reflection;
using LORDEVOSetup;
using Microsoft.Win32;
using Xunit;

namespace LORDEVO.Tests.Installer
{
    /// <summary>
    /// P1 (issue 24): frmSetup's check for .NET and the unpacking of the installer, through its own
    /// methods. The start of the unpacked installer (Process.Start in its load) is not run here.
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

            typeof(frmSetup).GetMethod("GetFilesToWrite", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmForm, new object[] { strPath });

            Assert.Equal("LORDEVOInstaller", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstaller.exe")).Name);
            Assert.Equal("LORDEVOInstaller", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstaller64.exe")).Name);
            Assert.Equal("LORDEVOInstallerLoader", AssemblyName.GetAssemblyName(Path.Combine(strPath, "LORDEVOInstallerLoader.dll")).Name);
            foreach (string strPdb in new[] { "LORDEVOInstaller.pdb", "LORDEVOInstaller64.pdb", "LORDEVOInstallerLoader.pdb" })
            {
                Assert.True(new FileInfo(Path.Combine(strPath, strPdb)).Length > 0, strPdb);
            }
        }
    }
}
