/*
 * Checks the client tool version on this computer and installs or upgrades it from a network
 * folder. CheckClientTools runs LORDEVOSettings.exe with "CheckClienttoolVersion" and reads the
 * version file it finds in the app folder. It then calls InstallClientTools: without a prompt when
 * that file is missing, and after a Yes/No prompt when the number is below
 * LORDEVO_CLIENT_TOOL_VERSION. Before the MSI runs, checkOldCleintTool may write an embedded
 * updater executable into the network folder, run it to remove the older tool and then delete it.
 * The NetworkFolderPath field is shared by these methods and is trimmed in place by ClearEndSlash
 * along the way.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using bs365;


namespace LORDEVOCommonCodes
{
    public class cClientTool
    {
        /// <summary>
        /// This product name is the first thing tried in unInstallOldClientToolusingProductCode12;
        /// the product code is the fallback.
        /// </summary>
        private const string OldClientToolProductName12 = "Folder HelpDesk Client Tool";
      
        private string NetworkFolderPath ;
        private string NewClientToolVersionMsg;
        public string OldClinetToolExeName12
        {
            get
            {
                // The MSI file name of the older client tool, used in both msiexec uninstall paths
                // below.
                return "FHDCT.msi";
            }
        }
        public string ClinetToolName
        {
            get
            {
                // The installer file expected directly inside NetworkFolderPath.
                return "SelteRexSetup.msi";
            }
        }
        public string OldClinetToolProductCode12
        {
            get
            {
                return ("{2D5DD088-9407-413F-8A86-7B2CC7F8EA9E}");
            }
        }

        private string FolderPath = System.IO.Path.GetTempPath() + @"SelteRexUnInstallerTemp\";


        /// <summary>
        /// The version read from ClientToolVersionFile.txt is compared against this number, and
        /// anything lower counts as an older client tool.
        /// </summary>
        private static long LORDEVO_CLIENT_TOOL_VERSION = 1502010;
        public cClientTool(string ClientToolFolderPath, string _NewClientToolVersionMsg)
        {
            NetworkFolderPath = ClientToolFolderPath;
            NewClientToolVersionMsg = _NewClientToolVersionMsg;
        }

        public void InstallClientTools(bool IsUgrade,bool v12ClientInstalled)
        {
            if (!cCommonFunctions.LogAndCheck("InstallClientTools", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            // The installer path is built before the upgrade branch trims NetworkFolderPath, so it
            // uses the folder path as it was passed in.
            string ClientToolExeepath = NetworkFolderPath + @"\" + ClinetToolName;
            try
            {
                // If the installer is missing from the network folder, the method returns without
                // any message.
                if (!File.Exists(ClientToolExeepath))
                {
                    return;
                }
                // A fresh install runs without asking. An upgrade runs only after the user answers
                // Yes to NewClientToolVersionMsg, and a No leaves everything as it is.
                if (IsUgrade == false)
                {
                    checkOldCleintTool(v12ClientInstalled);
                    cCommonFunctions.ExecuteApplication(ClientToolExeepath, "",true);
                }
                else
                {
                    if (cCommonFunctions.ShowMessageBox(NewClientToolVersionMsg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        NetworkFolderPath = cCommonFunctions.ClearEndSlash(NetworkFolderPath);
                        checkOldCleintTool(v12ClientInstalled);
                        cCommonFunctions.ExecuteApplication(ClientToolExeepath, "",true);
                    
                    }
                }
                
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
        
        private void ExtractClientToolUnInstaller()
        {
            if (!cCommonFunctions.LogAndCheck("ExtractClientToolUnInstaller", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            try
            {
                // The updater executable is an embedded resource, written out as
                // SelteRexUpdater.exe inside the network folder.
                byte[] _buffer =  LORDEVOCommonCodes.Properties.Resources.SelteRexUpdater;
                string filePath = NetworkFolderPath + @"\SelteRexUpdater.exe";
                cCommonFunctions.CreateFilefromByte(_buffer, filePath, true);               
                
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }

        public void checkOldCleintTool(bool v12ClientInstalled)
        { 
            if (!cCommonFunctions.LogAndCheck("checkOldCleintTool", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            try
            {
                GC.Collect();
                string strARP = "Folder HelpDesk detected an old client tool installation on this computer." + Environment.NewLine + "Please wait while Folder HelpDesk tries to uninstall it.";
                bool IsOldClientTool = false;
                string OldClientToolExeName="";
                // Only the v12 flag set by CheckClientTools marks an old tool for removal. Without
                // it the method does nothing beyond the gate.
                if (v12ClientInstalled)
                {
                    IsOldClientTool = true;
                    OldClientToolExeName = OldClinetToolExeName12;
                }
                if (IsOldClientTool == true)
                {

                    GC.Collect();
                    cCommonFunctions.ShowMessageBox(strARP, MessageBoxButtons.OK);
                    NetworkFolderPath = cCommonFunctions.ClearEndSlash(NetworkFolderPath);
                    // The updater has to be extracted before the ExecuteApplication call below,
                    // which starts it with the "UnInstallOldClientTool" argument.
                    ExtractClientToolUnInstaller();
                    GC.Collect();
                    cCommonFunctions.ExecuteApplication(NetworkFolderPath + @"\" + @"SelteRexUpdater.exe", "UnInstallOldClientTool",true);
                    if (File.Exists(NetworkFolderPath + @"\" + "SelteRexUpdater.exe"))
                    {
                        try
                        {
                            // The extracted updater is removed after it runs, and a failed delete
                            // is ignored so installation can continue.
                            File.Delete(NetworkFolderPath + @"\" + "SelteRexUpdater.exe");

                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
        public void unInstallOldClientToolusingExe12()
        {
            if (!cCommonFunctions.LogAndCheck("unInstallOldClientToolusingExe", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            try
            {
                // For example, a folder of \\srv\tools produces: /uninstall "\\srv\tools\Old
                // files\FHDCT.msi" /quiet, so the old MSI must sit in an "Old files" subfolder.
                string arguments = @"/uninstall " + "\"" + NetworkFolderPath + @"\" + @"Old files" + @"\" + OldClinetToolExeName12 + "\"" + " /quiet";
                 
                Process proc = new Process();
                proc.StartInfo.FileName = "msiexec";
                proc.StartInfo.Arguments = arguments;
                
                // The method waits for msiexec to exit only when Start reports that a process was
                // started.
                if (proc.Start())
                {
                    proc.WaitForExit();
                }
                proc = null;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }

        public void unInstallOldClientToolusingProductCode12()
        {
            if (!cCommonFunctions.LogAndCheck("unInstallOldClientToolusingProductCode", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            try
            {
                //Uninstall old client tool using Product code
                bool chkIsInstalled = cCommonFunctions.UninstallProgramusingProductName(OldClientToolProductName12);
                // The product code uninstall runs only when the name-based attempt returns false.
                if (chkIsInstalled == false)
                {

                    cCommonFunctions.UninstallUsingProductCode(OldClinetToolProductCode12, OldClinetToolExeName12);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
        public void CheckClientTools()
        {
            if (!cCommonFunctions.LogAndCheck("CheckClientTools", "LORDEVOCommonCodes.cClientTool", "", "")) return;
            try
            {
                long lngClientVersion = 0;
                bool v12ClientInstalled = false;
                // The settings executable is started first. The version file is read afterwards
                // from the LORDEVO app folder, not from the network folder.
                cCommonFunctions.ExecuteApplication(NetworkFolderPath + @"\" + "LORDEVOSettings.exe", "CheckClienttoolVersion", true);
                string tempFilepath = cCommonFunctions.getAppFolderPath("LORDEVO") + @"\" + "ClientToolVersionFile.txt";
                if (File.Exists(tempFilepath))
                {
                    try
                    {
                        // The file is deleted after a successful read, so a later check does not
                        // reuse an old value. Text that cannot be parsed gives version 0, which is
                        // below the constant and leads to the upgrade prompt.
                        lngClientVersion = Convert.ToInt64(File.ReadAllText(tempFilepath));
                        File.Delete(tempFilepath);
                    }
                    catch
                    {
                        lngClientVersion = 0;
                    }
                    if (lngClientVersion.ToString().Length > 2)
                    {
                        try
                        {
                            // The first two digits of the version number decide the v12 flag. For
                            // example, 1203005 starts with "12", so the old tool is flagged for
                            // removal.
                            int x = Convert.ToInt32(lngClientVersion.ToString().Substring(0, 2));
                            if (x == 12)
                            {
                                v12ClientInstalled = true;
                            }
                        }
                        catch
                        {
                            v12ClientInstalled = false;
                        }
                    }
                    // An installed version equal to or above the constant causes no install and no
                    // prompt.
                    if (lngClientVersion < LORDEVO_CLIENT_TOOL_VERSION)
                    {
                        InstallClientTools(true,v12ClientInstalled);
                    }
                }
                else
                {
                    GC.Collect();
                    // A missing version file is treated as no client tool, so a fresh install runs
                    // with the v12 flag still false.
                    InstallClientTools(false,v12ClientInstalled);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
    }
}
