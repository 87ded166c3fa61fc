using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using bs365;
using bs365.Installer;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using LORDEVOInstallerLoader;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Installer
{
    /// <summary>
    /// I1, I2 and the refused folder path through the installer's own classes: the copy
    /// and the upgrade run from their wizard pages' Next, with the cMain jobs the wizard hands them.
    /// The pages are never shown (ShowDialog would wait for a person); the Outlook folder picker,
    /// which is modal, is not opened: the upgrade starts with the help-desk folder already picked.
    /// </summary>
    [Collection("Outlook")]
    public class InstallerTests : IDisposable
    {
        readonly Outlook._Application objOutlookBefore = cCommonFunctions.OutlookApp;
        readonly Outlook.MAPIFolder oufRootBefore = cCommonVariables.oufRoot;
        readonly MessageBoxes objMessageBoxes = new MessageBoxes(false);

        public void Dispose()
        {
            objMessageBoxes.Dispose();
            cCommonFunctions.OutlookApp = objOutlookBefore ?? cCommonFunctions.OutlookApp ?? new Outlook.Application();
            cCommonVariables.oufRoot = oufRootBefore;
        }

        /// <summary>The page's Next button, as a person clicks it.</summary>
        static void ClickNext(frmInstallerPage frmPage)
        {
            typeof(frmInstallerPage).GetMethod("btnNext_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmPage, new object[] { null, EventArgs.Empty });
        }

        static string AssemblyNameOf(string strFile)
        {
            return AssemblyName.GetAssemblyName(strFile).Name;
        }

        [Fact]
        public void InstallCopiesTheProgramIntoTheChosenFolder()
        {
            string strPath = TestPlace.NewFolder();
            cInstaller.strSelectedNetworkFolderPath = strPath;
            cMain objMain = new cMain();
            frmStartCopy frmCopy = new frmStartCopy(null, null, new cManageInstallation.CopyFilesCallBack(objMain.InstallFolderHelpDesk), null);

            ClickNext(frmCopy);

            Assert.Equal(cManageInstallation.FormAction.Next, cManageInstallation.GetSetFormAction);
            Assert.Empty(objMessageBoxes.lstTexts);
            // the program's files, loadable as this build's assemblies
            Assert.Equal("LORDEVOSynch", AssemblyNameOf(Path.Combine(strPath, "LORDEVOSynch.exe")));
            Assert.Equal("LORDEVOSettings", AssemblyNameOf(Path.Combine(strPath, "LORDEVOSettings.exe")));
            Assert.Equal("bs365", AssemblyNameOf(Path.Combine(strPath, "bs365.dll")));
            Assert.Equal("ObraNia", AssemblyNameOf(Path.Combine(strPath, "ObraNia.dll")));
            // the data files and the online pages
            Assert.Contains("CREATE TABLE", File.ReadAllText(Path.Combine(strPath, "FHDDB.sql")));
            Assert.Contains("<html", File.ReadAllText(Path.Combine(strPath, "LORDEVOTicketForm.htm")), StringComparison.OrdinalIgnoreCase);
            Assert.True(File.Exists(Path.Combine(strPath, "ReadMe.txt")));
            Assert.True(File.Exists(Path.Combine(strPath, "LORDEVOOnline", "stylesheet.css")));
            // the Kanban pages unzipped, the zip removed
            Assert.True(File.Exists(Path.Combine(strPath, "KTMHTMLPages", "html", "KanbanBoard.html")));
            Assert.False(File.Exists(Path.Combine(strPath, "KTMHTMLPages.zip")));
            // an installed program reads its pictures and runs from the folder by itself, with
            // Outlook's library from where the host keeps it (MONO_PATH here, the GAC on Windows)
            ProcessStartInfo objStart = new ProcessStartInfo("mono", "\"" + Path.Combine(strPath, "LORDEVOSettings.exe") + "\" CheckClienttoolVersion");
            objStart.UseShellExecute = false;
            objStart.RedirectStandardError = true;
            objStart.EnvironmentVariables["MONO_PATH"] = ProgramRun.OutlookLibraryFolder();
            using (Process objRun = Process.Start(objStart))
            {
                string strErrors = objRun.StandardError.ReadToEnd();
                Assert.True(objRun.WaitForExit(60000));
                Assert.Equal(0, objRun.ExitCode);
                Assert.DoesNotContain("Exception", strErrors);
            }
        }

        [Fact]
        public void UpgradeRunsOverAnExistingInstallation()
        {
            // An installation of an older version: its old program, its old settings file, an
            // older copy of the sync program, and its help-desk folder in Outlook.
            string strPath = TestPlace.NewFolder();
            File.WriteAllText(Path.Combine(strPath, "PFHelpDesk.exe"), "old program");
            File.WriteAllText(Path.Combine(strPath, "PFHelpdeskSettings"), "old settings");
            File.WriteAllText(Path.Combine(strPath, "LORDEVOSynch.exe"), "old sync program");
            Outlook.MAPIFolder oufHelpDesk = HelpDeskPlace.NewOutlookFolder();
            cInstaller.strSelectedNetworkFolderPath = strPath;
            cMain objMain = new cMain();
            frmUpgrade frmPage = new frmUpgrade(null, new cManageInstallation.InstallerCallBack(objMain.RunUpgrade), null);

            ClickNext(frmPage);

            Assert.Equal(cManageInstallation.FormAction.Next, cManageInstallation.GetSetFormAction);
            Assert.Empty(objMessageBoxes.lstTexts);
            string strFolderPath;
            Assert.True(new cLORDEVOOutlookCode().IsLORDEVOOutlookFolder(oufHelpDesk, out strFolderPath, true, false));
            Assert.Equal(strPath, strFolderPath);
            Assert.Equal("LORDEVOSynch", AssemblyNameOf(Path.Combine(strPath, "LORDEVOSynch.exe")));
            Assert.False(File.Exists(Path.Combine(strPath, "PFHelpDesk.exe")));
            Assert.Equal("old program", File.ReadAllText(Path.Combine(strPath, "Old Files", "PFHelpDesk.exe")));
            Assert.Equal("old settings", File.ReadAllText(Path.Combine(strPath, cCommonVariables.LANGUAGEFILE)));
        }

        [Fact]
        public void AfterARefusedFolderPathACorrectedOneGoesOnToTheLanguage()
        {
            string strBin = AppDomain.CurrentDomain.BaseDirectory;
            string strGood = TestPlace.NewFolder();
            const string strTitle = "Folder HelpDesk Installer";
            using (ProgramRun objSetup = new ProgramRun(Path.Combine(strBin, "LORDEVOSetup.exe"), "", "TMPDIR=" + TestPlace.NewFolder(), "MONO_PATH=" + ProgramRun.OutlookLibraryFolder()))
            {
                ProgramRun.Click(objSetup.WaitForWindow(strTitle, "Welcome to the Folder HelpDesk Setup"), "Next >");
                ProgramRun.Window objPage = objSetup.WaitForWindow(strTitle, "I accept the agreement");
                ProgramRun.Click(objPage, "I accept the agreement");
                ProgramRun.Click(objPage, "Next >");
                objPage = objSetup.WaitForWindow(strTitle, "New installation");
                ProgramRun.Click(objPage, "New installation");
                ProgramRun.Click(objPage, "Next >");
                // The offered path, the setup's folder in Windows form, is refused here: the page comes again.
                string strOffered = strBin.TrimEnd('/') + "\\Folder HelpDesk";
                objPage = objSetup.WaitForWindow(strTitle, strOffered);
                ProgramRun.Click(objPage, "Next >");
                Assert.True(ProgramRun.WaitUntilGone(objPage));
                objPage = objSetup.WaitForWindow(strTitle, strOffered);
                ProgramRun.Type(objPage, strOffered, strGood);
                ProgramRun.Click(objPage, "Next >");
                objPage = objSetup.WaitForWindow(strTitle, "Choose the language");
                Assert.NotNull(objPage);
                Assert.True(ProgramRun.ClickUntilGone(objPage, "Cancel"));
            }
        }

        [Fact]
        public void AFolderPathOver200LettersIsRefused()
        {
            string strPath = TestPlace.NewFolder();
            string strLong = Path.Combine(strPath, new string('a', 201 - strPath.Length));
            Directory.CreateDirectory(strLong);

            Assert.False(new cMain().IsSelectedPathCorrect(strLong));
            Assert.Contains("should not be greater than 200 letters", Assert.Single(objMessageBoxes.lstTexts));
        }
    }
}
