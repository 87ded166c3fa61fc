using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace LORDEVO.Tests.Common
{
    /// <summary>
    /// A program of this build started in its own process, as a person starts it. Its windows are
    /// read from the X server (xwininfo): only those made after the start count, so the test
    /// runner's own forms are left out. A button is clicked with the pointer (xdotool).
    /// </summary>
    sealed class ProgramRun : IDisposable
    {
        public readonly Process objProcess;
        readonly HashSet<string> setOldWindows = new HashSet<string>(Windows().Select(objWindow => objWindow.strID));

        public sealed class Window
        {
            public string strID, strName;
            public int intDepth, intX, intY, intWidth, intHeight;
            public List<Window> lstChildren = new List<Window>();
        }

        /// <summary>Starts strExe with mono; arrEnvironment holds "NAME=value" pairs added to this process's own.</summary>
        public ProgramRun(string strExe, string strArguments, params string[] arrEnvironment)
        {
            ProcessStartInfo objStart = new ProcessStartInfo("mono", "\"" + strExe + "\" " + strArguments);
            objStart.UseShellExecute = false;
            foreach (string strPair in arrEnvironment)
            {
                objStart.EnvironmentVariables[strPair.Substring(0, strPair.IndexOf('='))] = strPair.Substring(strPair.IndexOf('=') + 1);
            }
            objProcess = Process.Start(objStart);
        }

        /// <summary>Every window of the display, each with the windows inside it.</summary>
        static List<Window> Windows()
        {
            ProcessStartInfo objStart = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            string strTree;
            using (Process objInfo = Process.Start(objStart))
            {
                strTree = objInfo.StandardOutput.ReadToEnd();
                objInfo.WaitForExit();
            }
            List<Window> lstAll = new List<Window>();
            Stack<Window> stkParents = new Stack<Window>();
            foreach (Match objLine in Regex.Matches(strTree, "(?m)^( *)(0x[0-9a-f]+) (?:\"([^\"]*)\"|\\(has no name\\)): \\([^)]*\\)\\s+(\\d+)x(\\d+)[+-]-?\\d+[+-]-?\\d+\\s+\\+?(-?\\d+)\\+?(-?\\d+)"))
            {
                Window objWindow = new Window { strID = objLine.Groups[2].Value, strName = objLine.Groups[3].Value, intDepth = objLine.Groups[1].Length,
                    intWidth = int.Parse(objLine.Groups[4].Value), intHeight = int.Parse(objLine.Groups[5].Value), intX = int.Parse(objLine.Groups[6].Value), intY = int.Parse(objLine.Groups[7].Value) };
                while (stkParents.Count > 0 && stkParents.Peek().intDepth >= objWindow.intDepth) stkParents.Pop();
                if (stkParents.Count > 0) stkParents.Peek().lstChildren.Add(objWindow);
                stkParents.Push(objWindow);
                lstAll.Add(objWindow);
            }
            return lstAll;
        }

        static IEnumerable<Window> AllInside(Window objWindow)
        {
            return objWindow.lstChildren.Concat(objWindow.lstChildren.SelectMany(AllInside));
        }

        /// <summary>Checks fncDone every half second for up to 60 s; true once it holds.</summary>
        static bool Poll(Func<bool> fncDone)
        {
            for (DateTime dteEnd = DateTime.Now.AddSeconds(60); DateTime.Now < dteEnd; Thread.Sleep(500))
            {
                if (fncDone()) return true;
            }
            return false;
        }

        /// <summary>
        /// Waits up to 60 s for a new window named strName that holds a control named strControl
        /// (any window of that name when strControl is null), then a second for it to settle; null
        /// when none comes.
        /// </summary>
        public Window WaitForWindow(string strName, string strControl = null)
        {
            Window objFound = null;
            Poll(() => (objFound = Windows().FirstOrDefault(objWindow => !setOldWindows.Contains(objWindow.strID) && objWindow.strName == strName
                && (strControl == null || AllInside(objWindow).Any(objInside => objInside.strName == strControl)))) != null);
            // a window just made takes a moment before it answers the pointer
            Thread.Sleep(1000);
            return objFound;
        }

        /// <summary>Waits up to 60 s for objWindow to be gone from the display.</summary>
        public static bool WaitUntilGone(Window objWindow)
        {
            return Poll(() => !Windows().Any(objOpen => objOpen.strID == objWindow.strID));
        }

        /// <summary>
        /// Clicks strControl of objWindow, a control that makes the window go away, and clicks again
        /// every 5 s while the window is still shown, as a person does when a busy program lost the
        /// click; true once the window is gone within 60 s. Each click goes where the window stands
        /// then: a window just made can still move after it was found.
        /// </summary>
        public static bool ClickUntilGone(Window objWindow, string strControl)
        {
            DateTime dteNextClick = DateTime.MinValue;
            return Poll(() =>
            {
                Window objShown = Windows().FirstOrDefault(objOpen => objOpen.strID == objWindow.strID);
                if (objShown == null) return true;
                if (DateTime.Now >= dteNextClick)
                {
                    Click(objShown, strControl);
                    dteNextClick = DateTime.Now.AddSeconds(5);
                }
                return false;
            });
        }

        /// <summary>
        /// A folder holding only Outlook's library (the stand-in), for MONO_PATH: where a program
        /// run outside bin finds it, as Windows finds Outlook's in its GAC.
        /// </summary>
        public static string OutlookLibraryFolder()
        {
            string strFolder = TestPlace.NewFolder();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Microsoft.Office.Interop.Outlook.dll"), Path.Combine(strFolder, "Microsoft.Office.Interop.Outlook.dll"));
            return strFolder;
        }

        /// <summary>Raises objWindow and clicks the middle of its control strControl.</summary>
        public static void Click(Window objWindow, string strControl)
        {
            Window objControl = AllInside(objWindow).First(objInside => objInside.strName == strControl);
            // raised first: a window of another test may lie over it
            Process.Start(new ProcessStartInfo("xdotool", "windowraise " + objWindow.strID + " mousemove --sync " + (objControl.intX + objControl.intWidth / 2) + " " + (objControl.intY + objControl.intHeight / 2) + " click 1") { UseShellExecute = false }).WaitForExit();
            // the program answers the click before the next one comes
            Thread.Sleep(500);
        }

        /// <summary>Types strText over the text of the control strControl in objWindow.</summary>
        public static void Type(Window objWindow, string strControl, string strText)
        {
            Click(objWindow, strControl);
            Process.Start(new ProcessStartInfo("xdotool", "key ctrl+a type \"" + strText + "\"") { UseShellExecute = false }).WaitForExit();
        }

        public void Dispose()
        {
            try
            {
                if (!objProcess.HasExited) objProcess.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
