using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using Exception = System.Exception;

namespace bs365
{
    /// <summary>
    /// Common functions shared by every program of the help desk: the call gate LogAndCheck,
    /// the identity and places of the running application, registry, processes, files,
    /// conversions, HTML/text helpers and the SQL text helpers. Other areas add their members in
    /// their own partial files.
    /// </summary>
    public static partial class cCommonFunctions
    {
        #region Identity of the application

        /// <summary>Name of the product shown in captions and message boxes.</summary>
        public static string ProductName = "Folder HelpDesk";

        /// <summary>Name of the running program; set by each program at start.</summary>
        public static string ApplicationName = "Folder HelpDesk";

        /// <summary>Version of the running program; set by each program at start.</summary>
        public static string ApplicationVersion = "";

        /// <summary>True when the running program is an .exe, false when it is hosted (add-in).</summary>
        public static bool IsExe = false;

        /// <summary>Name of the current (mail) user.</summary>
        public static string CurrentUser = Environment.UserName;

        /// <summary>The key of the maker under HKEY_CURRENT_USER.</summary>
        public const string strMakerRegistryPath = @"Software\Taltadex.nu";

        /// <summary>Registry value (under strMakerRegistryPath) that turns the call log on ("1" or "true").</summary>
        public const string strLoggingValueName = "Logging";

        /// <summary>Logger of the running program.</summary>
        public static cLogger objLogger = new cLogger();

        #endregion

        #region Enums

        /// <summary>Kinds of values kept in the settings.</summary>
        public enum DataType
        {
            dtString = 0,
            dtInteger = 1,
            dtBoolean = 2,
            dtDate = 3,
            dtDouble = 4
        }

        /// <summary>Status of a task, in the order of Outlook's task status.</summary>
        public enum enStatus
        {
            NotStarted = 0,
            InProgress = 1,
            Completed = 2,
            WaitOnSPA = 3,
            Deffered = 4
        }

        #endregion

        #region LogAndCheck

        private static bool? blnLoggingOn = null;
        private static DateTime dtLoggingRead = DateTime.MinValue;

        /// <summary>
        /// Gate at the top of each method: writes the call into the log file when logging is on.
        /// Returns true so that the method goes on.
        /// </summary>
        public static bool LogAndCheck(string strMethodName, string strClassName, string strLineNo = "", string strDetails = "")
        {
            try
            {
                if (IsLoggingOn())
                {
                    StringBuilder sbLine = new StringBuilder();
                    sbLine.Append(strClassName).Append('.').Append(strMethodName);
                    if (!string.IsNullOrEmpty(strLineNo)) sbLine.Append(" [").Append(strLineNo).Append(']');
                    if (!string.IsNullOrEmpty(strDetails)) sbLine.Append(" ").Append(strDetails);
                    objLogger.CreatLog(sbLine.ToString());
                }
            }
            catch
            {
                // The gate never stops a job because the log cannot be written.
            }
            return true;
        }

        /// <summary>
        /// Reads the logging switch from the registry (HKCU\Software\Taltadex.nu, value "Logging");
        /// the value is read again at most every 30 seconds.
        /// </summary>
        public static bool IsLoggingOn()
        {
            if (blnLoggingOn.HasValue && (DateTime.Now - dtLoggingRead).TotalSeconds < 30) return blnLoggingOn.Value;
            bool blnOn = false;
            try
            {
                using (RegistryKey objKey = Registry.CurrentUser.OpenSubKey(strMakerRegistryPath))
                {
                    if (objKey != null)
                    {
                        object objValue = objKey.GetValue(strLoggingValueName);
                        if (objValue != null)
                        {
                            string strValue = objValue.ToString().Trim();
                            blnOn = strValue == "1" || strValue.Equals("true", StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
            }
            catch
            {
                blnOn = false;
            }
            blnLoggingOn = blnOn;
            dtLoggingRead = DateTime.Now;
            return blnOn;
        }

        /// <summary>Name of the method that called this one.</summary>
        public static string CurrentMethodName(object objCaller)
        {
            try
            {
                MethodBase objMethod = new StackTrace(1, false).GetFrame(0).GetMethod();
                return objMethod != null ? objMethod.Name : "";
            }
            catch
            {
                return "";
            }
        }

        #endregion

        #region Message box

        /// <summary>Shows a message with the product name as caption.</summary>
        public static DialogResult ShowMessageBox(string strMessage, MessageBoxButtons enmButtons, MessageBoxIcon enmIcon = MessageBoxIcon.None)
        {
            if (!LogAndCheck("ShowMessageBox", "bs365.cCommonFunctions", "", strMessage)) return DialogResult.None;
            try
            {
                return MessageBox.Show(strMessage, ProductName, enmButtons, enmIcon);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return DialogResult.None;
            }
        }

        #endregion

        #region Places

        /// <summary>
        /// Folder of the running programs (the folder of bs365.dll), without an end slash.
        /// The product folder name is accepted for the callers' sake; all programs share one folder.
        /// </summary>
        public static string getAppFolderPath(string strAppFolderName = "")
        {
            if (!LogAndCheck("getAppFolderPath", "bs365.cCommonFunctions")) return "";
            return GetLibraryFolder();
        }

        /// <summary>Folder of bs365.dll without an end slash; used by the log writers (no gate, no recursion).</summary>
        internal static string GetLibraryFolder()
        {
            try
            {
                string strPath = Path.GetDirectoryName(typeof(cCommonFunctions).Assembly.Location);
                if (!string.IsNullOrEmpty(strPath)) return strPath.TrimEnd('\\', '/');
            }
            catch
            {
            }
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>Path of a file of the product in the application folder.</summary>
        public static string GetFilePath(string strAppFolderName, string strFileName)
        {
            if (!LogAndCheck("GetFilePath", "bs365.cCommonFunctions", "", strFileName)) return "";
            try
            {
                return Path.Combine(getAppFolderPath(strAppFolderName), strFileName);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Path of a (state) file of the product in the application folder.</summary>
        public static string GetPath(string strAppFolderName, string strFileName)
        {
            if (!LogAndCheck("GetPath", "bs365.cCommonFunctions", "", strFileName)) return "";
            return GetFilePath(strAppFolderName, strFileName);
        }

        /// <summary>The 32-bit program files folder (the only one on a 32-bit system).</summary>
        public static string getProgramFilesx86()
        {
            if (!LogAndCheck("getProgramFilesx86", "bs365.cCommonFunctions")) return "";
            try
            {
                string strPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                if (string.IsNullOrEmpty(strPath)) strPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                if (string.IsNullOrEmpty(strPath)) strPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                return ClearEndSlash(strPath);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Removes the slashes at the end of a path.</summary>
        public static string ClearEndSlash(string strPath)
        {
            if (!LogAndCheck("ClearEndSlash", "bs365.cCommonFunctions")) return strPath;
            if (strPath == null) return "";
            return strPath.TrimEnd('\\', '/');
        }

        #endregion

        #region Registry

        /// <summary>Reads a value under HKEY_CURRENT_USER\&lt;strRegistryPath&gt;; "" when missing.</summary>
        public static string GetValuesFromReg(string strValueName, string strRegistryPath)
        {
            if (!LogAndCheck("GetValuesFromReg", "bs365.cCommonFunctions", "", strValueName)) return "";
            try
            {
                using (RegistryKey objKey = Registry.CurrentUser.OpenSubKey(strRegistryPath))
                {
                    if (objKey == null) return "";
                    object objValue = objKey.GetValue(strValueName);
                    return objValue == null ? "" : Convert.ToString(objValue);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Writes a value under HKEY_CURRENT_USER\&lt;strRegistryPath&gt; (created when missing).</summary>
        public static void SetValuesToReg(string strValueName, object objValue, string strRegistryPath)
        {
            if (!LogAndCheck("SetValuesToReg", "bs365.cCommonFunctions", "", strValueName)) return;
            try
            {
                using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(strRegistryPath))
                {
                    if (objKey == null) return;
                    if (objValue is int)
                        objKey.SetValue(strValueName, (int)objValue, RegistryValueKind.DWord);
                    else
                        objKey.SetValue(strValueName, objValue == null ? "" : Convert.ToString(objValue));
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Processes

        /// <summary>True when running on Mono.</summary>
        private static bool IsMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        /// <summary>
        /// Starts a program with the given arguments, and waits for its end when asked.
        /// Under Mono a .exe is run through mono.
        /// </summary>
        public static bool ExecuteApplication(string strApplicationPath, string strArguments = "", bool blnWaitToFinish = false)
        {
            if (!LogAndCheck("ExecuteApplication", "bs365.cCommonFunctions", "", strApplicationPath + " " + strArguments)) return false;
            try
            {
                ProcessStartInfo objStart = new ProcessStartInfo();
                // On Unix the program's path is given with '/' (the code builds paths with '\\').
                string strProgram = Path.DirectorySeparatorChar == '/' ? strApplicationPath.Replace('\\', '/') : strApplicationPath;
                if (IsMono && strProgram.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    objStart.FileName = "mono";
                    objStart.Arguments = "\"" + strProgram + "\"" + (string.IsNullOrEmpty(strArguments) ? "" : " " + strArguments);
                }
                else
                {
                    objStart.FileName = strProgram;
                    objStart.Arguments = strArguments ?? "";
                }
                objStart.UseShellExecute = false;
                string strFolder = Path.GetDirectoryName(strProgram);
                if (!string.IsNullOrEmpty(strFolder) && Directory.Exists(strFolder)) objStart.WorkingDirectory = strFolder;
                using (Process objProcess = Process.Start(objStart))
                {
                    if (blnWaitToFinish && objProcess != null) objProcess.WaitForExit();
                }
                return true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Opens a web address in the browser; "www..." gets "http://" in front.</summary>
        public static void ExecuteURL(string strURL)
        {
            if (!LogAndCheck("ExecuteURL", "bs365.cCommonFunctions", "", strURL)) return;
            try
            {
                if (string.IsNullOrEmpty(strURL)) return;
                string strTarget = strURL.Trim();
                if (!Regex.IsMatch(strTarget, @"^[a-zA-Z][a-zA-Z0-9+.-]*:")) strTarget = "http://" + strTarget;
                Process.Start(strTarget);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Ends every process of the current user named like one of the given program files.</summary>
        public static void KillProcess(string[] arrExeNames)
        {
            if (!LogAndCheck("KillProcess", "bs365.cCommonFunctions")) return;
            try
            {
                if (arrExeNames == null) return;
                foreach (string strExe in arrExeNames)
                {
                    if (string.IsNullOrEmpty(strExe)) continue;
                    string strName = Path.GetFileNameWithoutExtension(strExe);
                    foreach (Process objProcess in Process.GetProcesses())
                    {
                        try
                        {
                            if (string.Equals(objProcess.ProcessName, strName, StringComparison.OrdinalIgnoreCase) && objProcess.Id != Process.GetCurrentProcess().Id)
                            {
                                objProcess.Kill();
                                objProcess.WaitForExit(5000);
                            }
                        }
                        catch
                        {
                            // A process that ended or belongs to another user is skipped.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>True when a form of this name is open; it is brought to the front when asked.</summary>
        public static bool IsFormOpen(string strFormName, bool blnBringToFront = false)
        {
            if (!LogAndCheck("IsFormOpen", "bs365.cCommonFunctions", "", strFormName)) return false;
            try
            {
                foreach (Form objForm in System.Windows.Forms.Application.OpenForms)
                {
                    if (string.Equals(objForm.Name, strFormName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (blnBringToFront)
                        {
                            if (objForm.WindowState == FormWindowState.Minimized) objForm.WindowState = FormWindowState.Normal;
                            objForm.BringToFront();
                            objForm.Activate();
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>True when the process runs under the current user.</summary>
        public static bool CheckProcessOwner(int intProcessId)
        {
            if (!LogAndCheck("CheckProcessOwner", "bs365.cCommonFunctions")) return false;
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
                {
                    string strOwner = GetUnixProcessUid(intProcessId.ToString(CultureInfo.InvariantCulture));
                    return strOwner != "" && strOwner == GetUnixProcessUid("self");
                }
                using (ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("Select * From Win32_Process Where ProcessID = " + intProcessId.ToString(CultureInfo.InvariantCulture)))
                {
                    foreach (ManagementObject objProcess in objSearcher.Get())
                    {
                        object[] arrOwner = new object[] { string.Empty, string.Empty };
                        if (Convert.ToInt32(objProcess.InvokeMethod("GetOwner", arrOwner)) == 0)
                        {
                            return string.Equals(Convert.ToString(arrOwner[0]), Environment.UserName, StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// The processes of this name (no ".exe"), as Process.GetProcessesByName; on Unix also a
        /// mono process whose command line runs "&lt;name&gt;.exe" (there its name is mono's).
        /// </summary>
        public static Process[] GetProcessesByName(string strProcessName)
        {
            if (!LogAndCheck("GetProcessesByName", "bs365.cCommonFunctions", "", strProcessName)) return new Process[0];
            try
            {
                List<Process> lstProcesses = new List<Process>(Process.GetProcessesByName(strProcessName));
                if (Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX) return lstProcesses.ToArray();
                foreach (string strFolder in Directory.GetDirectories("/proc"))
                {
                    int intId;
                    if (!int.TryParse(Path.GetFileName(strFolder), out intId) || lstProcesses.Any(objFound => objFound.Id == intId)) continue;
                    try
                    {
                        // mono [options] <program>.exe [arguments]
                        string strProgram = File.ReadAllText(strFolder + "/cmdline").Split('\0').Skip(1).FirstOrDefault(strWord => !strWord.StartsWith("-", StringComparison.Ordinal)) ?? "";
                        if (!string.Equals(Path.GetFileName(strProgram), strProcessName + ".exe", StringComparison.OrdinalIgnoreCase)) continue;
                        Process objProcess = Process.GetProcessById(intId);
                        if (objProcess.ProcessName.StartsWith("mono", StringComparison.Ordinal)) lstProcesses.Add(objProcess);
                    }
                    catch
                    {
                        // A process that ended meanwhile is skipped.
                    }
                }
                return lstProcesses.ToArray();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return new Process[0];
            }
        }

        /// <summary>Real user id of a process from /proc/&lt;id&gt;/status; "" when unknown.</summary>
        private static string GetUnixProcessUid(string strProcess)
        {
            string strStatus = "/proc/" + strProcess + "/status";
            if (!File.Exists(strStatus)) return "";
            foreach (string strLine in File.ReadAllLines(strStatus))
            {
                if (strLine.StartsWith("Uid:", StringComparison.Ordinal))
                {
                    string[] arrParts = strLine.Substring(4).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return arrParts.Length > 0 ? arrParts[0] : "";
                }
            }
            return "";
        }

        /// <summary>
        /// Uninstalls a program registered under the uninstall keys with this display name.
        /// Returns true when it was found and its uninstaller was run.
        /// </summary>
        public static bool UninstallProgramusingProductName(string strProductName)
        {
            if (!LogAndCheck("UninstallProgramusingProductName", "bs365.cCommonFunctions", "", strProductName)) return false;
            try
            {
                string[] arrKeys = new string[]
                {
                    @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall",
                    @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall"
                };
                foreach (RegistryKey objRoot in new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser })
                {
                    foreach (string strKey in arrKeys)
                    {
                        using (RegistryKey objUninstall = objRoot.OpenSubKey(strKey))
                        {
                            if (objUninstall == null) continue;
                            foreach (string strSubKey in objUninstall.GetSubKeyNames())
                            {
                                using (RegistryKey objProduct = objUninstall.OpenSubKey(strSubKey))
                                {
                                    if (objProduct == null) continue;
                                    string strDisplayName = Convert.ToString(objProduct.GetValue("DisplayName"));
                                    if (!string.Equals(strDisplayName, strProductName, StringComparison.OrdinalIgnoreCase)) continue;
                                    string strUninstall = Convert.ToString(objProduct.GetValue("UninstallString"));
                                    if (strSubKey.StartsWith("{") || strUninstall.IndexOf("msiexec", StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        ExecuteApplication("msiexec.exe", "/x " + strSubKey + " /qn", true);
                                        return true;
                                    }
                                    if (!string.IsNullOrEmpty(strUninstall))
                                    {
                                        string strFile = strUninstall;
                                        string strArgs = "";
                                        Match objMatch = Regex.Match(strUninstall, "^\"([^\"]+)\"\\s*(.*)$");
                                        if (objMatch.Success)
                                        {
                                            strFile = objMatch.Groups[1].Value;
                                            strArgs = objMatch.Groups[2].Value;
                                        }
                                        ExecuteApplication(strFile, strArgs, true);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Ends the program's process and uninstalls the product with this MSI product code.</summary>
        public static void UninstallUsingProductCode(string strProductCode, string strExeName)
        {
            if (!LogAndCheck("UninstallUsingProductCode", "bs365.cCommonFunctions", "", strProductCode)) return;
            try
            {
                if (!string.IsNullOrEmpty(strExeName)) KillProcess(new string[] { strExeName });
                if (string.IsNullOrEmpty(strProductCode)) return;
                ExecuteApplication("msiexec.exe", "/x " + strProductCode + " /qn", true);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>True when a network connection is up.</summary>
        public static bool ActiveInternetConnection()
        {
            if (!LogAndCheck("ActiveInternetConnection", "bs365.cCommonFunctions")) return false;
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Versions

        /// <summary>Version of the running program: ApplicationVersion, else the version of the program file.</summary>
        public static string GetCurrentVersion()
        {
            if (!LogAndCheck("GetCurrentVersion", "bs365.cCommonFunctions")) return "";
            try
            {
                if (!string.IsNullOrEmpty(ApplicationVersion)) return ApplicationVersion;
                Assembly objAssembly = Assembly.GetEntryAssembly() ?? typeof(cCommonFunctions).Assembly;
                return objAssembly.GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Compares two versions split on dots, part by part as numbers. True when the new version
        /// is higher than the old one.
        /// </summary>
        public static bool CheckVersionUpgrade(string[] arrNewVersion, string[] arrOldVersion)
        {
            if (!LogAndCheck("CheckVersionUpgrade", "bs365.cCommonFunctions")) return false;
            try
            {
                if (arrNewVersion == null) return false;
                if (arrOldVersion == null) return true;
                int intParts = Math.Max(arrNewVersion.Length, arrOldVersion.Length);
                for (int i = 0; i < intParts; i++)
                {
                    int intNew = i < arrNewVersion.Length ? ConvertStringToInteger(arrNewVersion[i]) : 0;
                    int intOld = i < arrOldVersion.Length ? ConvertStringToInteger(arrOldVersion[i]) : 0;
                    if (intNew > intOld) return true;
                    if (intNew < intOld) return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Files

        /// <summary>Writes bytes into a file; an existing file is kept unless blnOverwrite is set.</summary>
        public static bool CreateFilefromByte(byte[] arrBytes, string strFilePath, bool blnOverwrite)
        {
            if (!LogAndCheck("CreateFilefromByte", "bs365.cCommonFunctions", "", strFilePath)) return false;
            try
            {
                if (arrBytes == null) return false;
                if (File.Exists(strFilePath))
                {
                    if (!blnOverwrite) return false;
                    File.SetAttributes(strFilePath, FileAttributes.Normal);
                }
                string strFolder = Path.GetDirectoryName(strFilePath);
                if (!string.IsNullOrEmpty(strFolder) && !Directory.Exists(strFolder)) Directory.CreateDirectory(strFolder);
                File.WriteAllBytes(strFilePath, arrBytes);
                return true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Saves an image into a folder, in the format its file name ends with.</summary>
        public static bool CreateImageFile(Image objImage, string strFolderPath, string strFileName, bool blnOverwrite)
        {
            if (!LogAndCheck("CreateImageFile", "bs365.cCommonFunctions", "", strFileName)) return false;
            try
            {
                if (objImage == null) return false;
                // The image is written by the graphics library, which takes the path as it is:
                // give it this system's separators.
                strFolderPath = strFolderPath.Replace('\\', Path.DirectorySeparatorChar);
                string strFilePath = Path.Combine(strFolderPath, strFileName);
                if (File.Exists(strFilePath))
                {
                    if (!blnOverwrite) return false;
                    File.SetAttributes(strFilePath, FileAttributes.Normal);
                    File.Delete(strFilePath);
                }
                if (!Directory.Exists(strFolderPath)) Directory.CreateDirectory(strFolderPath);
                ImageFormat objFormat;
                switch (Path.GetExtension(strFileName).ToLowerInvariant())
                {
                    case ".gif": objFormat = ImageFormat.Gif; break;
                    case ".jpg":
                    case ".jpeg": objFormat = ImageFormat.Jpeg; break;
                    case ".bmp": objFormat = ImageFormat.Bmp; break;
                    case ".ico": objFormat = ImageFormat.Icon; break;
                    default: objFormat = ImageFormat.Png; break;
                }
                using (Bitmap objCopy = new Bitmap(objImage))
                {
                    objCopy.Save(strFilePath, objFormat);
                }
                return true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Deletes a folder when neither it nor its sub folders hold a file.</summary>
        public static void DeleteDirectoryIfnoFile(string strFolderPath)
        {
            if (!LogAndCheck("DeleteDirectoryIfnoFile", "bs365.cCommonFunctions", "", strFolderPath)) return;
            try
            {
                if (string.IsNullOrEmpty(strFolderPath) || !Directory.Exists(strFolderPath)) return;
                if (Directory.GetFiles(strFolderPath, "*", SearchOption.AllDirectories).Length == 0)
                {
                    Directory.Delete(strFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Removes the internal resource library a former version left in the application folder.</summary>
        public static void DeletedIntResource64dll()
        {
            if (!LogAndCheck("DeletedIntResource64dll", "bs365.cCommonFunctions")) return;
            try
            {
                string strFile = Path.Combine(getAppFolderPath(), "IntResource64.dll");
                if (File.Exists(strFile))
                {
                    File.SetAttributes(strFile, FileAttributes.Normal);
                    File.Delete(strFile);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Writes JSON text into a file (replacing it).</summary>
        public static void WriteJSON(string strFilePath, string strJSON)
        {
            if (!LogAndCheck("WriteJSON", "bs365.cCommonFunctions", "", strFilePath)) return;
            try
            {
                string strFolder = Path.GetDirectoryName(strFilePath);
                if (!string.IsNullOrEmpty(strFolder) && !Directory.Exists(strFolder)) Directory.CreateDirectory(strFolder);
                File.WriteAllText(strFilePath, strJSON ?? "");
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Conversions and checks

        /// <summary>Whole number from text; 0 when it is none.</summary>
        public static int ConvertStringToInteger(string strValue)
        {
            if (!LogAndCheck("ConvertStringToInteger", "bs365.cCommonFunctions")) return 0;
            if (string.IsNullOrEmpty(strValue)) return 0;
            int intValue;
            if (int.TryParse(strValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue)) return intValue;
            double dblValue;
            if (double.TryParse(strValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue)
                && dblValue >= int.MinValue && dblValue <= int.MaxValue) return (int)dblValue;
            return 0;
        }

        /// <summary>Number from text (a point or the local decimal sign); 0 when it is none.</summary>
        public static double ConvertStringToDouble(string strValue)
        {
            if (!LogAndCheck("ConvertStringToDouble", "bs365.cCommonFunctions")) return 0;
            return ParseDouble(strValue);
        }

        /// <summary>Number from any value; 0 when it is none.</summary>
        public static double GetSafeDouble(object objValue)
        {
            if (!LogAndCheck("GetSafeDouble", "bs365.cCommonFunctions")) return 0;
            if (objValue == null || objValue == DBNull.Value) return 0;
            if (objValue is double) return (double)objValue;
            if (objValue is IConvertible && !(objValue is string))
            {
                try
                {
                    return Convert.ToDouble(objValue, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return 0;
                }
            }
            return ParseDouble(Convert.ToString(objValue, CultureInfo.InvariantCulture));
        }

        private static double ParseDouble(string strValue)
        {
            if (string.IsNullOrEmpty(strValue)) return 0;
            double dblValue;
            string strText = strValue.Trim();
            if (double.TryParse(strText, NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue)) return dblValue;
            if (double.TryParse(strText, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue)) return dblValue;
            return 0;
        }

        /// <summary>Text of a database value; "" for null and DBNull.</summary>
        public static string SafeValue(object objValue)
        {
            if (!LogAndCheck("SafeValue", "bs365.cCommonFunctions")) return "";
            if (objValue == null || objValue == DBNull.Value) return "";
            return Convert.ToString(objValue);
        }

        /// <summary>The text itself, "" for null.</summary>
        public static string IsString(string strValue)
        {
            if (!LogAndCheck("IsString", "bs365.cCommonFunctions")) return "";
            return strValue ?? "";
        }

        /// <summary>True for "true" (any case) and for a number other than 0.</summary>
        public static bool IsBool(string strValue)
        {
            if (!LogAndCheck("IsBool", "bs365.cCommonFunctions")) return false;
            if (string.IsNullOrEmpty(strValue)) return false;
            bool blnValue;
            if (bool.TryParse(strValue.Trim(), out blnValue)) return blnValue;
            double dblValue;
            if (double.TryParse(strValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue)) return dblValue != 0;
            return false;
        }

        /// <summary>Date from text (local form, then invariant); dteDefault when it is none.</summary>
        public static DateTime ParseDateFromString(string strDate, DateTime dteDefault)
        {
            if (!LogAndCheck("ParseDateFromString", "bs365.cCommonFunctions")) return dteDefault;
            if (string.IsNullOrEmpty(strDate)) return dteDefault;
            DateTime dteValue;
            if (DateTime.TryParse(strDate.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dteValue)) return dteValue;
            if (DateTime.TryParse(strDate.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dteValue)) return dteValue;
            return dteDefault;
        }

        /// <summary>
        /// A date for a database field: an unset date (before 1753, which SQL Server can't hold)
        /// becomes Outlook's "none" date 4501-01-01, which the callers read back as unset.
        /// </summary>
        public static object GetValidDate(DateTime dteValue)
        {
            if (!LogAndCheck("GetValidDate", "bs365.cCommonFunctions")) return dteValue;
            if (dteValue.Year < 1753) return new DateTime(4501, 1, 1);
            return dteValue;
        }

        /// <summary>True when both arrays hold equal elements in the same order (compared by their JSON).</summary>
        public static bool ArraysEqual<T>(T[] arrFirst, T[] arrSecond)
        {
            if (!LogAndCheck("ArraysEqual", "bs365.cCommonFunctions")) return false;
            try
            {
                if (ReferenceEquals(arrFirst, arrSecond)) return true;
                if (arrFirst == null || arrSecond == null) return false;
                if (arrFirst.Length != arrSecond.Length) return false;
                JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                objSerializer.MaxJsonLength = int.MaxValue;
                EqualityComparer<T> objComparer = EqualityComparer<T>.Default;
                for (int i = 0; i < arrFirst.Length; i++)
                {
                    if (objComparer.Equals(arrFirst[i], arrSecond[i])) continue;
                    if (arrFirst[i] == null || arrSecond[i] == null) return false;
                    if (objSerializer.Serialize(arrFirst[i]) != objSerializer.Serialize(arrSecond[i])) return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>A random number of six digits as text.</summary>
        public static string GetNew6DigitRandom()
        {
            if (!LogAndCheck("GetNew6DigitRandom", "bs365.cCommonFunctions")) return "";
            lock (objRandom)
            {
                return objRandom.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            }
        }

        private static readonly Random objRandom = new Random();

        /// <summary>Keeps letters, digits and '_' of a field name; everything else is left out.</summary>
        public static string FilterInvalidCharacters(string strText)
        {
            if (!LogAndCheck("FilterInvalidCharacters", "bs365.cCommonFunctions")) return strText;
            if (string.IsNullOrEmpty(strText)) return "";
            StringBuilder sbText = new StringBuilder();
            foreach (char c in strText)
            {
                if (char.IsLetterOrDigit(c) || c == '_') sbText.Append(c);
            }
            return sbText.ToString();
        }

        /// <summary>
        /// Takes the special characters out of a field name, so that it names the same column as
        /// FilterInvalidCharacters makes of it.
        /// </summary>
        public static string ReplaceSpecialCharacter(string strText)
        {
            if (!LogAndCheck("ReplaceSpecialCharacter", "bs365.cCommonFunctions")) return strText;
            if (string.IsNullOrEmpty(strText)) return "";
            return Regex.Replace(strText, @"[^\p{L}\p{Nd}_]", "");
        }

        #endregion

        #region Lists

        /// <summary>
        /// Fills a combo box, list box or list view with one property (objField.Name) of each row
        /// of a JSON array. strSelectedItem is selected when it is among them; blnClearItems
        /// empties the control first.
        /// </summary>
        public static void AddToComboBoxOrList(Control objControl, string strJSONRows, string strSelectedItem, cFieldNameProperties objField, bool blnClearItems)
        {
            if (!LogAndCheck("AddToComboBoxOrList", "bs365.cCommonFunctions")) return;
            try
            {
                if (objControl == null || objField == null || string.IsNullOrEmpty(strJSONRows)) return;
                JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                objSerializer.MaxJsonLength = int.MaxValue;
                object objRows = objSerializer.DeserializeObject(strJSONRows);
                List<string> lstValues = new List<string>();
                IEnumerable colRows = objRows as IEnumerable;
                if (colRows != null)
                {
                    foreach (object objRow in colRows)
                    {
                        IDictionary<string, object> dicRow = objRow as IDictionary<string, object>;
                        if (dicRow == null) continue;
                        object objValue;
                        if (dicRow.TryGetValue(objField.Name, out objValue) && objValue != null)
                        {
                            string strValue = Convert.ToString(objValue, CultureInfo.CurrentCulture);
                            if (!string.IsNullOrEmpty(strValue)) lstValues.Add(strValue);
                        }
                    }
                }
                FillControl(objControl, lstValues, strSelectedItem, blnClearItems);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Adds the values to a combo box, list box or list view and selects strSelectedItem.</summary>
        internal static void FillControl(Control objControl, IEnumerable<string> colValues, string strSelectedItem, bool blnClearItems)
        {
            ComboBox cmbCombo = objControl as ComboBox;
            ListBox lstList = objControl as ListBox;
            ListView lvwList = objControl as ListView;
            if (cmbCombo != null)
            {
                cmbCombo.BeginUpdate();
                if (blnClearItems) cmbCombo.Items.Clear();
                foreach (string strValue in colValues) cmbCombo.Items.Add(strValue);
                cmbCombo.EndUpdate();
                if (!string.IsNullOrEmpty(strSelectedItem))
                {
                    int intIndex = cmbCombo.FindStringExact(strSelectedItem);
                    if (intIndex >= 0) cmbCombo.SelectedIndex = intIndex;
                }
            }
            else if (lstList != null)
            {
                lstList.BeginUpdate();
                if (blnClearItems) lstList.Items.Clear();
                foreach (string strValue in colValues) lstList.Items.Add(strValue);
                lstList.EndUpdate();
                if (!string.IsNullOrEmpty(strSelectedItem))
                {
                    int intIndex = lstList.FindStringExact(strSelectedItem);
                    if (intIndex >= 0) lstList.SelectedIndex = intIndex;
                }
            }
            else if (lvwList != null)
            {
                lvwList.BeginUpdate();
                if (blnClearItems) lvwList.Items.Clear();
                foreach (string strValue in colValues)
                {
                    ListViewItem objItem = lvwList.Items.Add(strValue);
                    if (strValue == strSelectedItem) objItem.Selected = true;
                }
                lvwList.EndUpdate();
            }
        }

        #endregion

        #region HTML and text

        /// <summary>Plain text of an HTML text: tags left out, line breaks kept, entities decoded.</summary>
        public static string ConvertHTMLToPlainText(string strHTML)
        {
            if (!LogAndCheck("ConvertHTMLToPlainText", "bs365.cCommonFunctions")) return "";
            return cHTMLProcessor.HTMLToText(strHTML);
        }

        /// <summary>
        /// The part of a mail text before the quoted earlier message (a line holding
        /// strOriginalMessage or starting with strFrom), as HTML with line breaks.
        /// </summary>
        public static string ExtractDataFromText(string strText, string strOriginalMessage, string strFrom)
        {
            if (!LogAndCheck("ExtractDataFromText", "bs365.cCommonFunctions")) return "";
            try
            {
                if (string.IsNullOrEmpty(strText)) return "";
                string[] arrLines = strText.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
                StringBuilder sbResult = new StringBuilder();
                foreach (string strLine in arrLines)
                {
                    string strTrimmed = strLine.Trim().Trim('-', '_', ' ').Trim();
                    if (!string.IsNullOrEmpty(strOriginalMessage) && strTrimmed.IndexOf(strOriginalMessage, StringComparison.OrdinalIgnoreCase) >= 0) break;
                    if (!string.IsNullOrEmpty(strFrom) && strTrimmed.StartsWith(strFrom + ":", StringComparison.OrdinalIgnoreCase)) break;
                    if (sbResult.Length > 0) sbResult.Append("<BR>");
                    sbResult.Append(WebUtility.HtmlEncode(strLine));
                }
                return sbResult.ToString();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strText;
            }
        }

        /// <summary>The first web address in a text ("www..." gets "http://"); "" when there is none.</summary>
        public static string FindURLinText(string strText)
        {
            if (!LogAndCheck("FindURLinText", "bs365.cCommonFunctions")) return "";
            try
            {
                if (string.IsNullOrEmpty(strText)) return "";
                Match objMatch = Regex.Match(strText, @"\b(?:(?:https?|ftp)://|www\.)[^\s<>""']+", RegexOptions.IgnoreCase);
                if (!objMatch.Success) return "";
                string strURL = objMatch.Value.TrimEnd('.', ',', ';', ')', '!', '?');
                if (strURL.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) strURL = "http://" + strURL;
                return strURL;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Writes the images embedded as base64 (data: URIs) into files in strFolderPath and lets
        /// the HTML point at those files.
        /// </summary>
        public static string GetImagesFromHTMLBase64(string strHTML, string strFolderPath)
        {
            if (!LogAndCheck("GetImagesFromHTMLBase64", "bs365.cCommonFunctions")) return strHTML;
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return strHTML;
                if (!Directory.Exists(strFolderPath)) Directory.CreateDirectory(strFolderPath);
                Regex rgxData = new Regex(@"(?<q>[""'])data:image/(?<type>[a-zA-Z0-9.+-]+);base64,(?<data>[A-Za-z0-9+/=\s]+)\k<q>", RegexOptions.IgnoreCase);
                return rgxData.Replace(strHTML, objMatch =>
                {
                    string strType = objMatch.Groups["type"].Value.ToLowerInvariant();
                    string strExtension = strType == "jpeg" ? "jpg" : (strType == "svg+xml" ? "svg" : strType);
                    byte[] arrBytes = Convert.FromBase64String(Regex.Replace(objMatch.Groups["data"].Value, @"\s", ""));
                    string strFileName = "image" + Guid.NewGuid().ToString("N").Substring(0, 8) + "." + strExtension;
                    string strFilePath = Path.Combine(strFolderPath, strFileName);
                    File.WriteAllBytes(strFilePath, arrBytes);
                    string strQuote = objMatch.Groups["q"].Value;
                    return strQuote + strFilePath + strQuote;
                });
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strHTML;
            }
        }

        /// <summary>
        /// Removes the vector (VML) markup an editor keeps in conditional comments, so that only
        /// the plain image of a picture stays.
        /// </summary>
        public static string RemoveTempVectorInlineCode(string strHTML)
        {
            if (!LogAndCheck("RemoveTempVectorInlineCode", "bs365.cCommonFunctions")) return strHTML;
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return strHTML;
                string strResult = Regex.Replace(strHTML, @"<!--\[if\s+gte\s+vml\s+1\]>.*?<!\[endif\]-->", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                strResult = Regex.Replace(strResult, @"<!\[if\s+!vml\]>", "", RegexOptions.IgnoreCase);
                strResult = Regex.Replace(strResult, @"<!\[endif\]>", "", RegexOptions.IgnoreCase);
                strResult = Regex.Replace(strResult, @"</?v:[^>]*>", "", RegexOptions.IgnoreCase);
                return strResult;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strHTML;
            }
        }

        /// <summary>True when one of the attachments is an inline image.</summary>
        public static bool IsInlineImagePresent(Dictionary<string, cAttachment> dicAttachments)
        {
            if (!LogAndCheck("IsInlineImagePresent", "bs365.cCommonFunctions")) return false;
            if (dicAttachments == null) return false;
            foreach (cAttachment objAttachment in dicAttachments.Values)
            {
                if (objAttachment != null && objAttachment.Isinline) return true;
            }
            return false;
        }

        #endregion

        #region SQL text

        /// <summary>Text for a quoted SQL literal: each single quote doubled.</summary>
        public static string GetSafeDBInsertCommand(string strValue)
        {
            if (!LogAndCheck("GetSafeDBInsertCommand", "bs365.cCommonFunctions")) return "";
            if (string.IsNullOrEmpty(strValue)) return "";
            return strValue.Replace("'", "''");
        }

        /// <summary>A date literal for Access SQL: #MM/dd/yyyy HH:mm:ss#.</summary>
        public static string GetAccessDateFormat(DateTime dteValue)
        {
            if (!LogAndCheck("GetAccessDateFormat", "bs365.cCommonFunctions")) return "";
            return "#" + dteValue.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "#";
        }

        /// <summary>A date literal for SQL Server: 'yyyy-MM-dd HH:mm:ss'.</summary>
        public static string GetSQLDateFormat(DateTime dteValue)
        {
            if (!LogAndCheck("GetSQLDateFormat", "bs365.cCommonFunctions")) return "";
            return "'" + dteValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// OleDb connection string of an Access file: the ACE provider for .accdb files and in a
        /// 64-bit process (Jet has no 64-bit driver), else Jet 4.0.
        /// </summary>
        public static string GetAccessConnectionString(string strDatabasePath)
        {
            if (!LogAndCheck("GetAccessConnectionString", "bs365.cCommonFunctions")) return "";
            string strProvider = "Microsoft.Jet.OLEDB.4.0";
            if (IntPtr.Size == 8 || (strDatabasePath ?? "").EndsWith(".accdb", StringComparison.OrdinalIgnoreCase))
            {
                strProvider = "Microsoft.ACE.OLEDB.12.0";
            }
            return "Provider=" + strProvider + ";Data Source=" + strDatabasePath + ";";
        }

        /// <summary>The first 255 characters (the size of an Access text field).</summary>
        public static string TrimtoFirst255(string strValue)
        {
            if (!LogAndCheck("TrimtoFirst255", "bs365.cCommonFunctions")) return strValue;
            if (strValue == null) return "";
            return strValue.Length > 255 ? strValue.Substring(0, 255) : strValue;
        }

        /// <summary>An amount as a currency field keeps it: rounded to four decimals.</summary>
        public static decimal GetCorrectDecimalValueForDB(decimal decValue)
        {
            if (!LogAndCheck("GetCorrectDecimalValueForDB", "bs365.cCommonFunctions")) return decValue;
            return Math.Round(decValue, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Points a SQL Server connection string made for the master database at the named
        /// database (Initial Catalog / Database); the name is added when the string has none.
        /// </summary>
        public static string ConvertMasterConnectionToDatabaseConnection(string strConnection, string strDatabaseName)
        {
            if (!LogAndCheck("ConvertMasterConnectionToDatabaseConnection", "bs365.cCommonFunctions")) return strConnection;
            try
            {
                if (string.IsNullOrEmpty(strConnection) || string.IsNullOrEmpty(strDatabaseName)) return strConnection;
                List<string> lstParts = new List<string>();
                bool blnFound = false;
                foreach (string strPart in strConnection.Split(';'))
                {
                    if (strPart.Trim() == "") continue;
                    int intEqual = strPart.IndexOf('=');
                    string strKey = intEqual > 0 ? strPart.Substring(0, intEqual).Trim() : strPart.Trim();
                    if (strKey.Equals("Initial Catalog", StringComparison.OrdinalIgnoreCase) || strKey.Equals("Database", StringComparison.OrdinalIgnoreCase))
                    {
                        lstParts.Add(strKey + "=" + strDatabaseName);
                        blnFound = true;
                    }
                    else
                    {
                        lstParts.Add(strPart.Trim());
                    }
                }
                if (!blnFound) lstParts.Add("Initial Catalog=" + strDatabaseName);
                return string.Join(";", lstParts) + ";";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strConnection;
            }
        }

        #endregion
    }
}
