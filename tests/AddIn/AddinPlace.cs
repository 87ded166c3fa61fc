using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AddinExpress.MSO;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Microsoft.CSharp;
using SelteRex;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.AddIn
{
    /// <summary>
    /// The add-in started as the host example starts it, on a help desk set up as the sync program
    /// sets one up: a network folder with its database, settings file, LORDEVOSynch.exe and
    /// LORDEVOSettings.exe, and a help-desk folder in the Outlook stand-in's store whose
    /// description points at it. The LORDEVOSynch.exe here only records the words it was started
    /// with (started.txt) and ends, so a test sees the start request and leaves no process;
    /// started with "Stay" it runs on for a minute, as a running sync program.
    /// </summary>
    sealed class AddinPlace : IDisposable
    {
        static string strRecorder;

        public readonly string strNetworkPath;
        public readonly Outlook.MAPIFolder oufHelpDesk;
        public readonly Outlook.Application objApp = new Outlook.Application();
        public readonly Outlook.Explorer objExplorer;
        public AddinModule objModule;
        readonly SynchronizationContext objOldContext = SynchronizationContext.Current;
        readonly List<Form> lstOpenBefore = Application.OpenForms.Cast<Form>().ToList();

        public AddinPlace()
        {
            strNetworkPath = HelpDeskPlace.NewHelpDesk();
            File.Copy(Recorder(), Path.Combine(strNetworkPath, "LORDEVOSynch.exe"));
            File.WriteAllText(Path.Combine(strNetworkPath, "LORDEVOSettings.exe"), "");
            cSettings objSettings = cCommonVariables.objCommonSettings;
            objSettings.OtherSettings.SetValue("PathToOnlineHelpDesk", strNetworkPath);
            objSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBody", 1);
            objSettings.RegistgrationStatus = cCommonFunctions.RegStatus.Trial;
            objSettings.SaveJsonSetting();

            oufHelpDesk = HelpDeskPlace.NewOutlookFolder();
            oufHelpDesk.Description = cCommonVariables.LORDEVOFolder + "=" + strNetworkPath;
            objExplorer = objApp.ActiveExplorer();
            objExplorer.CurrentFolder = oufHelpDesk;
        }

        /// <summary>A managed program that appends its command line to started.txt beside it.</summary>
        static string Recorder()
        {
            if (strRecorder != null) return strRecorder;
            string strExe = Path.Combine(TestPlace.NewFolder(), "Recorder.exe");
            CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = strExe },
                "class Recorder { static void Main(string[] a) { System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, \"started.txt\"), string.Join(\" \", a) + \"\\n\"); if (a.Length > 0 && a[0] == \"Stay\") System.Threading.Thread.Sleep(60000); } }");
            Assert.False(objResults.Errors.HasErrors);
            strRecorder = strExe;
            return strRecorder;
        }

        /// <summary>Another process (as the sync program at its start) sets Outlook's current folder.</summary>
        public static void SwitchFromOtherProcess(Outlook.MAPIFolder oufFolder)
        {
            string strFolder = ProgramRun.OutlookLibraryFolder();
            string strExe = Path.Combine(strFolder, "Switch.exe");
            CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { Path.Combine(strFolder, "Microsoft.Office.Interop.Outlook.dll") }) { GenerateExecutable = true, OutputAssembly = strExe },
                "class Switch { static void Main(string[] a) { Microsoft.Office.Interop.Outlook.Application o = new Microsoft.Office.Interop.Outlook.Application(); o.ActiveExplorer().CurrentFolder = o.Session.GetFolderFromID(a[0]); } }");
            Assert.False(objResults.Errors.HasErrors);
            using (ProgramRun objRun = new ProgramRun(strExe, oufFolder.EntryID)) Assert.True(objRun.objProcess.WaitForExit(30000));
        }

        /// <summary>Outlook loads the add-in, has started, and shows its main window; the add-in's start-up timer runs.</summary>
        public void Start()
        {
            foreach (string strOld in new[] { cCommonVariables.LORDEVOClientCallBackFile, cCommonVariables.ClientMovetoConverted, cCommonVariables.LORDEVOSyncCallBack }) File.Delete(AppFile(strOld));
            // A new Outlook process: nothing of the help desk is loaded yet.
            cCommonVariables.objCommonSettings = null;
            cCommonVariables.oufRoot = null;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            objModule = new AddinModule();
            objModule.Connect(objApp);
            objModule.StartupComplete();
            objExplorer.Activate();
            Assert.True(Pump(() => Starts().Count > 0, 15000));
        }

        /// <summary>The command lines LORDEVOSynch.exe was started with so far.</summary>
        public List<string> Starts()
        {
            string strFile = Path.Combine(strNetworkPath, "started.txt");
            return File.Exists(strFile) ? File.ReadAllLines(strFile).ToList() : new List<string>();
        }

        /// <summary>Runs the window messages (timers) until fnDone holds or the time is up.</summary>
        public static bool Pump(Func<bool> fnDone, int intMilliseconds = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!fnDone() && sw.ElapsedMilliseconds < intMilliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return fnDone();
        }

        public T Control<T>(string strId) where T : ADXRibbonControl
        {
            return objModule.Components<T>().Single(objControl => objControl.Id == strId);
        }

        /// <summary>A click on one of the add-in's ribbon buttons in the main window.</summary>
        public void Click(string strId)
        {
            Control<ADXRibbonButton>(strId).Click(objExplorer);
        }

        /// <summary>The file of that name in the application folder (where the add-in and the sync program leave requests).</summary>
        public static string AppFile(string strName)
        {
            return Path.Combine(cCommonFunctions.getAppFolderPath("LORDEVO"), strName);
        }

        /// <summary>Outlook closes: item windows, then the add-in; the add-in's timers stop and its windows close.</summary>
        public void Dispose()
        {
            try
            {
                foreach (Outlook.Inspector objInspector in objApp.Inspectors) objInspector.Close(Outlook.OlInspectorClose.olDiscard);
            }
            finally
            {
                if (objModule != null)
                {
                    objModule.BeginShutdown();
                    objModule.GetContainer().Dispose();
                }
                foreach (Form frmOpen in Application.OpenForms.Cast<Form>().Except(lstOpenBefore).ToList()) frmOpen.Close();
                objExplorer.CurrentFolder = objApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                SynchronizationContext.SetSynchronizationContext(objOldContext);
            }
        }
    }
}
