/*
 * Installs an Outlook-based ticket desk. It offers a fixed language list, checks or creates a
 * network folder, and writes the embedded libraries, programs, symbol files, web pages and images
 * into that folder. It also prepares a chosen Outlook folder with user properties, table views and
 * registry values. Shared static state ties the steps together:
 * cInstaller.strSelectedNetworkFolderPath is where every file goes, cInstaller.intSelectedLanguage
 * indexes the language list, cCommonVariables.oufRoot holds the picked folder and
 * bs365.cCommonFunctions.OutlookApp holds the Outlook session. Settings must pick the folder
 * before the folder steps run. An upgrade ends old processes, reapplies the folder settings, quits
 * Outlook and then extracts the files again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using bs365;
using System.Resources;
using LORDEVOCommonCodes;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using Ionic.Zip;
using System.Text.RegularExpressions;

namespace LORDEVOInstallerLoader
{
    /// <summary>
    /// Has no fields of its own. Every method reads and writes static state on cInstaller,
    /// cCommonVariables and bs365.cCommonFunctions, so cMain instances created for different steps
    /// still share the same network path, language index, Outlook folder and Outlook session.
    /// </summary>
    public class cMain
    {
        /// <summary>
        ///  Add languages to list to show
        /// </summary>
        public void AddLanguages(string[] strAvailableLanguages)
        {
            #region "Deceleration"

            // Almost every method opens with this gate. When LogAndCheck returns false, the method
            // returns its default value (nothing here, an empty string, false or 0 elsewhere)
            // without entering its try block, so none of its file or Outlook work happens.
            if (!bs365.cCommonFunctions.LogAndCheck("AddLanguages", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            // The caller must pass an array with at least 13 slots. With a shorter array, the
            // earlier slots are filled and then IndexOutOfRangeException reaches the catch below,
            // which logs it and ends the process. The positions are fixed:
            // GetCorrectLanguageIndex, GetLORDEVOLanguageIndex and LoadLORDEVOViews all treat a
            // number as a slot in this order. For example, 5 is French and 12 is Swedish.
            try
            {
                strAvailableLanguages[0] = "Danish";
                strAvailableLanguages[1] = "Dutch";
                strAvailableLanguages[2] = "English";
                strAvailableLanguages[3] = "Estonian";
                strAvailableLanguages[4] = "Finnish";
                strAvailableLanguages[5] = "French";
                strAvailableLanguages[6] = "German";
                strAvailableLanguages[7] = "Hungarian";
                strAvailableLanguages[8] = "Italian";
                strAvailableLanguages[9] = "Norwegian";
                strAvailableLanguages[10] = "Portuguese";
                strAvailableLanguages[11] = "Spanish";
                strAvailableLanguages[12] = "Swedish";
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips the frame of this method and keeps file and line data,
                // so the logged trace starts at whatever called AddLanguages. The same pattern
                // appears in every catch in this class.
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                // On this error path the process ends with exit code 0, the same code as a normal
                // end.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Maps the Windows language that clsMultiLang reports to a slot in the array AddLanguages
        /// fills, so a language can be preselected. For example, DBGerman gives 6, which
        /// AddLanguages holds as German. Languages without a case fall to 2 (English).
        /// </summary>
        public int GetCorrectLanguageIndex()
        {
            // The object is built and the local language is read before the try block, so an
            // exception in either goes to the caller instead of becoming the fallback value 2.
            bs365.clsMultiLang objML = new bs365.clsMultiLang("");
            int intWindowsLanguage = objML.fncGetlocalLanguage();
            // 2 is both the starting value and the value for any Windows language that has no case
            // below.
            int intLCID = 2;

            try
            {
                switch (intWindowsLanguage)
                {
                    case (int)bs365.clsMultiLang.cLanguage.DBDanish:
                        intLCID = 0; //da-DK
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBDutch:
                        intLCID = 1; //nl-NL
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBEnglish:
                        intLCID = 2; //en-US
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBFinish:
                        intLCID = 4; //fi-FI
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBFrench:
                        intLCID = 5; //fr-FR
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBGerman:
                        intLCID = 6; //de-DE
                        break;
                    // The international setting is treated like English and gives the same slot,
                    // 2.
                    case (int)bs365.clsMultiLang.cLanguage.DBInternational:
                        intLCID = 2; //en-US before was 0 by team1
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBItalian:
                        intLCID = 8; //it-IT
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBNorwegian:
                        intLCID = 9; //no-NO
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBPortugese:
                        intLCID = 10;//pt-PT
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBSpanish:
                        intLCID = 11;//es-ES
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBSwedish:
                        intLCID = 12;//sv-EV
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBCzech:
                        intLCID = 3; //cs-CZ
                        break;
                    case (int)bs365.clsMultiLang.cLanguage.DBHungarian:
                        intLCID = 7; //en-HU
                        break;
                    default:
                        intLCID = 2; //en_US
                        break;
                }

                // The result is a position in the AddLanguages order. For example, DBSpanish gives
                // 11, the slot holding Spanish, and DBNorwegian gives 9.
                return intLCID;
            }
            catch
            {
                // Any exception raised inside the switch returns 2, the same as an unknown
                // language.
                return 2;
            }
        }
        /// <summary>
        /// Builds the install folder from a start-up path: the path is passed through
        /// ClearEndSlash, a backslash separator is placed before the fixed sub-folder name, and the
        /// result is returned with no trailing backslash. An empty or null cleaned path returns an
        /// empty string.
        /// </summary>
        public string AppFolderPath(string strStartUpPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("AppFolderPath", "LORDEVOInstallerLoader.cMain", "", ""))
            { return ""; }

            #endregion

            string AppFolderPath = "";

            try
            {
                // The ClearEndSlash result decides both the empty-path branch and the base of the
                // path built below.
                AppFolderPath = bs365.cCommonFunctions.ClearEndSlash(strStartUpPath);

                // An empty result returns an empty string rather than the bare sub-folder name,
                // which would be a relative path.
                if (!string.IsNullOrEmpty(AppFolderPath))
                {
                    if (AppFolderPath.Substring(AppFolderPath.Length - 2) != "\\")
                    {
                        AppFolderPath = AppFolderPath.Trim() + "\\";
                    }

                    // The sub-folder name becomes the last segment with no trailing backslash, so
                    // callers must add their own separator before any file name.
                    AppFolderPath += "Folder HelpDesk";

                    return AppFolderPath;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);

                // On error the caller gets whatever had been built so far: the cleaned path
                // without the sub-folder name, or an empty string.
                return AppFolderPath;
            }
        }
        /// <summary>
        /// Returns true when the folder already exists or can be created now. A path longer than
        /// 200 characters, a path that fails IsValidFilePath, a failed creation or any other
        /// exception all give false. The length check and a failed creation show a message; a path
        /// that fails the pattern is rejected silently.
        /// </summary>
        public bool IsSelectedPathCorrect(string selectedPath)
        {
            // Starts as false, so every early return and every failure reports the folder as
            // unusable.
            bool isCorrect = false;

            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("IsSelectedPathCorrect", "LORDEVOInstallerLoader.cMain", "", ""))
            { return isCorrect; }

            #endregion

            try
            {
                // The limit is strict: 200 characters pass and 201 fail. A null path throws here,
                // and the outer catch turns that into false.
                if (selectedPath.Length > 200)
                {
                    string strFolderWarningMsg = "The folder path you have selected should not be greater than 200 letters!" + Environment.NewLine;
                    strFolderWarningMsg += "Please select a folder path well within this limit.";

                    bs365.cCommonFunctions.ShowMessageBox(strFolderWarningMsg, MessageBoxButtons.OK);

                    isCorrect = false;
                    return isCorrect;
                }

                // An existing folder is accepted without any write test. Only a folder that has to
                // be created proves here that it can be written.
                if (!Directory.Exists(selectedPath))
                {
                    // Only a path that matches the drive-or-backslash pattern is created. A
                    // relative path such as Apps\Desk returns false here with no message.
                    if (IsValidFilePath(selectedPath))
                    {
                        #region "Added on 03-19-2009 for new installer"

                        try
                        {
                            // Creating the folder now lets the extraction steps write straight
                            // into it. CreateDirectory also creates any missing parent folders
                            // along the path.
                            Directory.CreateDirectory(selectedPath);
                            isCorrect = true;
                        }
                        catch
                        {
                            // [FOLDERPATH] and <BR> are placeholders, filled in on the next two
                            // lines. Every permission message in this class is built the same way.
                            string strPermissionMsg = "You do not have write permission at [FOLDERPATH].<BR>" +
                                "Please get write permission from your network admin and try again.";

                            strPermissionMsg = strPermissionMsg.Replace("[FOLDERPATH]", selectedPath);
                            strPermissionMsg = strPermissionMsg.Replace("<BR>", Environment.NewLine);

                            bs365.cCommonFunctions.ShowMessageBox(strPermissionMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // ApplicationEnd is called once the user closes the message. isCorrect
                            // is still set to false afterwards, and that is the value the caller
                            // sees if the call returns.
                            cCommonVariables.ApplicationEnd();
                            isCorrect = false;
                        }
                        #endregion
                    }
                    else
                    {
                        isCorrect = false;
                    }
                }
                else
                {
                    isCorrect = true;
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner try block, such as a null path, are logged and
                // reported as false without any message to the user.
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                isCorrect = false;
            }
            return isCorrect;
        }
        /// <summary>
        /// Checks only the shape of a path, not whether it exists or can be written. It needs a
        /// drive letter and colon, or a leading backslash, followed by either a lone backslash or
        /// one or more backslash-led segments. For example, C:\ and C:\Apps\Desk match, and so does
        /// a UNC path such as \\server\share. C: alone, Apps\Desk and C:\Apps:x do not match.
        /// </summary>
        public bool IsValidFilePath(string path)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("IsValidFilePath", "LORDEVOInstallerLoader.cMain", "", ""))
            { return false; }

            #endregion

            try
            {
                bool isCorrect = false;

                // Group one is a drive letter with a colon, or a single backslash. Group two is
                // either exactly one backslash (the root) or repeated segments. Each segment is a
                // backslash, one character that is not a backslash, and then any run of characters
                // except / : * ? < > " |. Backslashes are allowed inside that run, so C:\a\b\c is
                // matched as one segment.
                string expression = @"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$";
                // IgnoreCase changes nothing in practice here, because the only letter class
                // already lists both upper and lower case.
                Regex reg = new Regex(expression, RegexOptions.Compiled | RegexOptions.IgnoreCase);

                try
                {
                    // IsMatch throws on a null path, and the catch turns that into false. So this
                    // method never throws for null input.
                    isCorrect = reg.IsMatch(path);
                }
                catch
                {
                    isCorrect = false;
                }

                return isCorrect;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);

                return false;
            }

        }
        /// <summary>
        /// Extracts files only when a network folder path is set, and runs the client tool check in
        /// every case. When the path is empty, the only work done is the client tool check.
        /// </summary>
        public void InstallFolderHelpDesk(string strComment)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("InstallFolderHelpDesk", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // Every extraction step builds its file names from this static path, so it must
                // hold the chosen folder before this call. UpgradeRepair and the Settings upgrade
                // branch are the places in this class that set or confirm it.
                if (!string.IsNullOrEmpty(cInstaller.strSelectedNetworkFolderPath))
                {
                    //Added on 03-02-2009 for new LORDEVO installer development
                    ExtractLORDEVOApplicationFiles();
                }

                //Check if LORDEVO Client Tool is Installed or not on upgrade this becomes neccesssry
                CheckIfOldClientToolInstalled();

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Does the same as the overload above, but also updates a label on the copy form between
        /// the file writes and the client tool check. A null form throws at the label line, and the
        /// catch then ends the process after the files are already written.
        /// </summary>
        public void InstallFolderHelpDesk(string strComment, bs365.Installer.frmStartCopy objfrmCopy)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("InstallFolderHelpDesk", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                if (!string.IsNullOrEmpty(cInstaller.strSelectedNetworkFolderPath))
                {
                    //Added on 03-02-2009 for new LORDEVO installer development
                    ExtractLORDEVOApplicationFiles();
                }

                // The label changes only after every file has been written, so while files are
                // copied it still shows whatever text it had before.
                objfrmCopy.lblCopying.Text = "Please wait. Working with Folder HelpDesk Client Tool";

                //Check if LORDEVO Client Tool is Installed or not on upgrade this becomes neccesssry
                CheckIfOldClientToolInstalled();

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Builds a two-line upgrade prompt and hands it, together with the network folder path, to
        /// cClientTool, which decides in CheckClientTools whether to use it. Any exception is
        /// logged and ends the process.
        /// </summary>
        private void CheckIfOldClientToolInstalled()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("CheckIfOldClientToolInstalled", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // [PRODUCT] and <BR> are placeholders, replaced on the next two lines with the
                // product name and real line breaks.
                string strUpgradeMessage = "There is a new version of the [PRODUCT] Client Tool available!";
                strUpgradeMessage += "<BR>Do you want to upgrade?<BR>Note: Outlook needs to be restarted.";

                strUpgradeMessage = strUpgradeMessage.Replace("[PRODUCT]", "Folder HelpDesk");
                strUpgradeMessage = strUpgradeMessage.Replace("<BR>", Environment.NewLine);

                // cClientTool is built from the static network path, so this step reads the same
                // folder that the extraction steps have just filled.
                cClientTool objClientTool = new cClientTool(cInstaller.strSelectedNetworkFolderPath, strUpgradeMessage);
                objClientTool.CheckClientTools();
                // SuppressFinalize stops the finalizer of objClientTool from running later.
                // Dropping the reference and forcing GC.Collect lets the object and anything it
                // holds be collected at this point rather than at some later collection.
                GC.SuppressFinalize(objClientTool);
                objClientTool = null;

                GC.Collect();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        #region "Added On 03-02-2009 for new LORDEVO installer development"
        /// <summary>
        /// Takes no arguments. Each step builds its own file names from
        /// cInstaller.strSelectedNetworkFolderPath, which both InstallFolderHelpDesk overloads
        /// check is not empty before calling this method.
        /// </summary>
        private void ExtractLORDEVOApplicationFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("ExtractLORDEVOApplicationFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // The DLLs are written first, and the LORDEVOOnline and images folders last. Each step
                // ends the process on failure, except the SQL and HTML steps, which only log the
                // error.
                LORDEVOApplicationDlls();
                LORDEVOApplicationExes();
                LORDEVOApplicationPdb();
                LORDEVOApplicationSQLFiles();
                LORDEVOApplicationHTMLFiles();
                LORDEVOApplicationTextFiles();
                ExtractLORDEVOOnlineFiles();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Create Dll stored as a resource for NeedDLL activity
        /// </summary>
        /// <param name="strFolderPath">Path for the dll to be stored</param>
        /// <param name="Overwrite">Overwrite if already exists</param>
        public void CreateSafetaltadexDll(string strFolderPath, bool Overwrite)
        {
            // Writes the two embedded library images with the caller's overwrite flag. The empty
            // catch below swallows every exception, including one that WriteFile rethrows when
            // overwrite is on, so the caller never learns of a failure. This method also has no
            // LogAndCheck gate.
            try
            {
                #region "Added to create SafeBizSolutions Dll"
                byte[] dllArray;
                string strFileNameWithPath = "";

                // A backslash is always inserted, so strFolderPath is expected without a trailing
                // one. For example, C:\App gives C:\App\SafeBizSolutions.dll.
                strFileNameWithPath = strFolderPath + "\\SafeBizSolutions.dll";
                dllArray = LORDEVOInstallerLoader.Properties.Resources.SafeBizSolutions;
                WriteFile(dllArray, strFileNameWithPath, Overwrite);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.SafeBizSolutions64;
                strFileNameWithPath = strFolderPath + "\\SafeBizSolutions64.dll";
                WriteFile(dllArray, strFileNameWithPath, Overwrite);
                #endregion
            }
            catch
            { }
        }
        /// <summary>
        /// Writes the shared libraries and their symbol files into the given folder. It has no
        /// LogAndCheck gate and rethrows any failure, leaving LORDEVOApplicationDlls to log the
        /// error and end the process. Writes happen in the order below, so the first failing write
        /// with overwrite on stops every write after it.
        /// </summary>
        public void CreateStartUpDll(string strFolderPath)
        {
            try
            {
                #region "Added to Create bs365.dll"

                byte[] dllArray;
                string strFileNameWithPath = "";

                //This is to create bs365.dll and does not comes in the loop to gel more conrol
                dllArray = LORDEVOInstallerLoader.Properties.Resources.bs365;
                // For this library, the resource with the trailing 1 is the symbol file and the
                // plain resource is the DLL.
                strFileNameWithPath = strFolderPath + "\\bs365.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.bs3651;
                strFileNameWithPath = strFolderPath + "\\bs365.pdb";
                WriteFile(dllArray, strFileNameWithPath, true);

                #endregion

                #region "Added to create SafeBizSolutions Dll"

                strFileNameWithPath = strFolderPath + "\\SafeBizSolutions.dll";
                dllArray = LORDEVOInstallerLoader.Properties.Resources.SafeBizSolutions;
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.SafeBizSolutions64;
                strFileNameWithPath = strFolderPath + "\\SafeBizSolutions64.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                #endregion


                #region "Added on 12-02-2009 for SharePoint Connection work"
                // The SharePoint client assemblies are written with overwrite off.
                // LORDEVOApplicationExes writes two of them again through a different helper with
                // overwrite on.
                strFileNameWithPath = strFolderPath + "\\Microsoft.SharePoint.Client.dll";

                dllArray = LORDEVOInstallerLoader.Properties.Resources.Microsoft_SharePoint_Client;
                WriteFile(dllArray, strFileNameWithPath, false);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.Microsoft_SharePoint_Client_Runtime;
                strFileNameWithPath = strFolderPath + "\\Microsoft.SharePoint.Client.Runtime.dll";
                WriteFile(dllArray, strFileNameWithPath, false);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.Microsoft_IdentityModel;
                strFileNameWithPath = strFolderPath + "\\Microsoft.IdentityModel.dll";
                WriteFile(dllArray, strFileNameWithPath, false);

                #endregion

                #region "Added to Create LORDEVOCommonCodes"

                //This is to create LORDEVOCommonCodes.dll and does not comes in the loop to gel more conrol
                dllArray = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCommonCodes1;
                // For this library the suffix is the other way round: the resource with the
                // trailing 1 becomes the DLL, and the plain LORDEVOCommonCodes resource becomes
                // the .pdb file.
                strFileNameWithPath = strFolderPath + "\\LORDEVOCommonCodes.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                //This is to create LORDEVOCommonCodes.pdb and does not comes in the loop to gel more conrol
                dllArray = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCommonCodes;
                strFileNameWithPath = strFolderPath + "\\LORDEVOCommonCodes.pdb";
                WriteFile(dllArray, strFileNameWithPath, true);

                #endregion

                #region "Added to Create SecurityManager.2005.dll"

                //This is to create SecurityManager.2005.dll and does not comes in the loop to gel more conrol
                //Added on 05-06-2009 for Secman64 install 
                dllArray = LORDEVOInstallerLoader.Properties.Resources.SecurityManager_2005;
                strFileNameWithPath = strFolderPath + "\\SecurityManager.2005.dll";
                // LORDEVOApplicationExes writes SecurityManager.2005.dll again later through
                // CreateFilefromByte, from the same resource.
                WriteFile(dllArray, strFileNameWithPath, true);
                #endregion

                #region "Added to Create secman.dll and secman64"

                //This is to create secman.dll and does not comes in the loop to gel more conrol
                //Added on 05-06-2009 for Secman64 install 
                dllArray = LORDEVOInstallerLoader.Properties.Resources.secman;
                strFileNameWithPath = strFolderPath + "\\secman.dll";
                // secman.dll and secman64.dll are also written a second time, from the same
                // resources, in LORDEVOApplicationExes.
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.secman64;
                strFileNameWithPath = strFolderPath + "\\secman64.dll";
                WriteFile(dllArray, strFileNameWithPath, true);
                #endregion

                #region "Added Extra Dlls for the Client tool Installation"

                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Web_Extensions;
                strFileNameWithPath = strFolderPath + "\\System.Web.Extensions.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.Interop_SHDocVw;
                strFileNameWithPath = strFolderPath + "\\Interop.SHDocVw.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.Ionic_Zip;
                strFileNameWithPath = strFolderPath + "\\Ionic.Zip.dll";
                // This writes the same zip library that this class uses through ZipFile to unpack
                // the help pages.
                WriteFile(dllArray, strFileNameWithPath, true);

                // The programs' pictures and icons are read through these (see the README).
                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Resources_Extensions;
                strFileNameWithPath = strFolderPath + "\\System.Resources.Extensions.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Memory;
                strFileNameWithPath = strFolderPath + "\\System.Memory.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Buffers;
                strFileNameWithPath = strFolderPath + "\\System.Buffers.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Numerics_Vectors;
                strFileNameWithPath = strFolderPath + "\\System.Numerics.Vectors.dll";
                WriteFile(dllArray, strFileNameWithPath, true);

                dllArray = LORDEVOInstallerLoader.Properties.Resources.System_Runtime_CompilerServices_Unsafe;
                strFileNameWithPath = strFolderPath + "\\System.Runtime.CompilerServices.Unsafe.dll";
                // This is the last write. If any write above with overwrite on fails, execution
                // jumps to the catch and none of the later files in this method are written.
                WriteFile(dllArray, strFileNameWithPath, true);

                #endregion
            }
            catch
            {
                // throw; passes on the original exception and stack trace unchanged to
                // LORDEVOApplicationDlls.
                throw;
            }
        }

        /// <summary>
        /// Create File from Byte
        /// </summary>
        private void WriteFile(byte[] objFile, string fileNameWithFolderPath, bool Overwrite)
        {
            try
            {
                // Without overwrite, an existing file is still replaced, because FileMode.Create
                // truncates it. A failure, such as a locked file, is passed to the caller when
                // overwrite is on, and ignored otherwise.
                if (Overwrite)
                {
                    if (File.Exists(fileNameWithFolderPath))
                    {
                        File.Delete(fileNameWithFolderPath);
                    }
                }

                // FileAccess.ReadWrite is requested even though only writing happens, so the
                // target must be openable for both reading and writing.
                FileStream fs = new FileStream(fileNameWithFolderPath, FileMode.Create, FileAccess.ReadWrite);
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(objFile);
                bw.Flush();
                // Closing the BinaryWriter also closes the FileStream it wraps, which releases the
                // file for the writes and loads that follow.
                bw.Close();
            }
            catch
            {
                if (Overwrite)
                {
                    // Only writes with overwrite on pass their failure up; the rethrow keeps the
                    // original exception for CreateStartUpDll.
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the embedded database script into the network folder as FHDDB.sql.
        /// </summary>
        private void LORDEVOApplicationSQLFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationSQLFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                byte[] objFile;
                string strFolderPath = cInstaller.strSelectedNetworkFolderPath;
                string strFileNameWithPath = "";

                #region "Added to Create FHDDB.sql"
                // The resource is text, converted with Encoding.ASCII. Any character outside ASCII
                // becomes '?' in the written file, and no byte-order mark is added.
                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.FHDDB);
                strFileNameWithPath = strFolderPath + "\\FHDDB.sql";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Writes the ticket form page into the network folder from the string resource, encoded as
        /// ASCII.
        /// </summary>
        private void LORDEVOApplicationHTMLFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationHTMLFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                byte[] objFile;
                string strFolderPath = cInstaller.strSelectedNetworkFolderPath;
                string strFileNameWithPath = "";

                #region "Added to Create LORDEVOTicketForm.htm"
                strFileNameWithPath = strFolderPath + "\\LORDEVOTicketForm.htm";
                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.LORDEVOTicketForm);
                // Of the text files in this class, this is the only one whose CreateFilefromByte
                // call passes false as the last argument; all the others pass true.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, false);

                #endregion

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Writes the embedded ReadMe text into the network folder.
        /// </summary>
        private void LORDEVOApplicationTextFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationTextFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                byte[] objFile;
                string strFolderPath = cInstaller.strSelectedNetworkFolderPath;
                string strFileNameWithPath = "";

                #region "Added to Create Readme.txt"
                // This text goes through the same ASCII conversion as the other text resources, so
                // non-ASCII characters become '?' and the file gets no byte-order mark.
                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.ReadMe);
                strFileNameWithPath = strFolderPath + "\\ReadMe.txt";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes the libraries the installed programs need. It first calls CreateStartUpDll and
        /// then writes the rest through CreateFilefromByte. The first failure jumps to the catch,
        /// so the libraries after it are not written and the process ends.
        /// </summary>
        private void LORDEVOApplicationDlls()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationDlls", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Added to create All the Dlls which are required but does not created via CreateStartUpDll function"

                byte[] objFile;
                string strFileNameWithPath = "";

                // Any failure in CreateStartUpDll is rethrown into the catch below, so none of the
                // libraries written later in this method appear on disk.
                CreateStartUpDll(cInstaller.strSelectedNetworkFolderPath);

                #region "Added to Create LORDEVOCleanSubFoldersLoader.dll"
                //This is to create LORDEVOCleanSubFoldersLoader.dll and does not comes in the loop to gel more conrol
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubFoldersLoader;
                // From here on, the target path is read from cInstaller directly. It is the same
                // value that was passed to CreateStartUpDll above.
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubFoldersLoader.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create ObraNia.dll"
                //This is to create ObraNia.dll and does not comes in the loop to gel more conrol

                objFile = LORDEVOInstallerLoader.Properties.Resources.ObraNia;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\ObraNia.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create LORDEVOExampleDataLoader.dll"
                //This is to create LORDEVOExampleDataLoader.dll and does not comes in the loop to gel more conrol
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleDataLoader;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleDataLoader.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "HtmlEditor.dll"
                objFile = LORDEVOInstallerLoader.Properties.Resources.HtmlEditor;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\HtmlEditor.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "WYSIWYGEditor.dll"
                objFile = LORDEVOInstallerLoader.Properties.Resources.WYSIWYGEditor;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\WYSIWYGEditor.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Newtonsoft.Json.dll"
                objFile = LORDEVOInstallerLoader.Properties.Resources.Newtonsoft_Json;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\Newtonsoft.Json.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Newtonsoft.Json.Pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.Newtonsoft_Json;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\Newtonsoft.Json.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "System.Net.Http.dll - 16-07-2108 - Cloud Ticket Flow"
                objFile = LORDEVOInstallerLoader.Properties.Resources.System_Net_Http;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\System.Net.Http.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes the 32-bit and 64-bit programs with their sync symbol files, an installer package
        /// and several libraries. It then unpacks the zipped help pages into the network folder.
        /// The first failure ends the process, and the files after it are not written.
        /// </summary>
        private void LORDEVOApplicationExes()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationExes", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Added to create LORDEVOCleanSubfolders.exe"
                byte[] objFile;
                // strFolderPath holds the same path as cInstaller.strSelectedNetworkFolderPath.
                // Below it is used only as the target folder for the unzip.
                string strFolderPath = cInstaller.strSelectedNetworkFolderPath;
                string strFileNameWithPath = "";

                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubfolders;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubfolders.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOCleanSubFolders64.exe"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubFolders64;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubFolders64.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOExampleData"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleData;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleData.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOExampleData64"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleData64;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleData64.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion



                #region "Added to create LORDEVOSettings.exe"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSettings;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSettings.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOSynch.exe and LORDEVOSynch.pdb"
                //Sync 32-bit version

                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch.exe";
                // The two LORDEVOSynch symbol files are written here and then again in
                // LORDEVOApplicationPdb from the same resources, so the later copy is the one that
                // remains.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);


                //Sync 64-bit version

                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch64;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch64.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch641;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch64.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                #endregion

                #region "Added to create LORDEVOExcelReport.exe"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExcelReport;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExcelReport.exe";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Install SelteRexSetup.msi File Copy"
                objFile = LORDEVOInstallerLoader.Properties.Resources.SelteRexSetup;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\SelteRexSetup.msi";
                // The .msi package is only copied into the folder; nothing in this class runs it.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added on 12-02-2009 for SharePoint Connection work"
                objFile = LORDEVOInstallerLoader.Properties.Resources.Microsoft_SharePoint_Client_Runtime;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\Microsoft.SharePoint.Client.Runtime.dll";
                // These two SharePoint assemblies were first written by CreateStartUpDll. They are
                // written again here, and this write is the one that remains.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = LORDEVOInstallerLoader.Properties.Resources.Microsoft_SharePoint_Client;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\Microsoft.SharePoint.Client.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion


                #region "Added On 09-03-2009 for CleanUp Form"

                objFile = LORDEVOInstallerLoader.Properties.Resources.KBaseCommonCodes;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\KBaseCommonCodes.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                #endregion

                #region "Added to Create secman.dll and secman64"

                //This is to create secman.dll and does not comes in the loop to gel more conrol
                //Added on 05-06-2009 for Secman64 install 
                objFile = LORDEVOInstallerLoader.Properties.Resources.secman;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\secman.dll";
                // These libraries were already written by CreateStartUpDll. They are written again
                // here through CreateFilefromByte with its last argument true.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = LORDEVOInstallerLoader.Properties.Resources.secman64;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\secman64.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create SecurityManager.2005.dll"

                //Added on 05-06-2009 for Secman64 install 
                objFile = LORDEVOInstallerLoader.Properties.Resources.SecurityManager_2005;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\SecurityManager.2005.dll";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create RENTERA Help Files"
                objFile = LORDEVOInstallerLoader.Properties.Resources.KTMHTMLPages;
                // The zip is written to disk first, because ZipFile.Read is given a file path
                // here.
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\KTMHTMLPages.zip";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                // Drops the reference to the byte array so it can be collected while the archive
                // is unpacked.
                objFile = null;

                // The using block closes the archive before File.Delete below, so the zip is no
                // longer open when it is removed.
                using (ZipFile zip = ZipFile.Read(strFileNameWithPath))
                {
                    // Entries are unpacked into the network folder. Any existing file with the
                    // same name is replaced without a prompt, so help pages from earlier installs
                    // are always overwritten.
                    zip.ExtractAll(strFolderPath, ExtractExistingFileAction.OverwriteSilently);
                }

                // Only the temporary zip is removed; the unpacked help pages stay in the folder.
                if (File.Exists(strFileNameWithPath))
                { File.Delete(strFileNameWithPath); }
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes the symbol files of the programs and libraries. A resource name ending in 1 holds
        /// the .pdb image of the resource with the same name without the 1. For example,
        /// LORDEVOSettings1 becomes LORDEVOSettings.pdb.
        /// </summary>
        private void LORDEVOApplicationPdb()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOApplicationPdb", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Added to create PDB files"
                byte[] objFile;
                string strFileNameWithPath = "";

                #region "Added to Create LORDEVOCleanSubfolders.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubfolders1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubfolders.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create LORDEVOCleanSubFoldersLoader.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubFoldersLoader1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubFoldersLoader.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create LORDEVOCleanSubFolders64.pbd"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOCleanSubFolders641;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOCleanSubFolders64.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOExampleData.path"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleData1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleData.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion


                #region "Added to create LORDEVOExampleData64.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleData641;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleData64.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to Create LORDEVOExampleDataLoader.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExampleDataLoader1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExampleDataLoader.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOSettings.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSettings1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSettings.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOSynch.pdb"
                //32 bit LORDEVOSync.pdb
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch1;
                // LORDEVOApplicationExes wrote this file a moment earlier from the same resource,
                // so this write just replaces it with identical content.
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create ObraNia.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.ObraNia1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\ObraNia.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOSynch64.pdb"
                //64 bit LORDEVOSync.pdb
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOSynch641;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOSynch64.pdb";
                // The 64-bit sync symbol file is likewise written a second time, after
                // LORDEVOApplicationExes.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added to create LORDEVOExcelReport.pdb"
                objFile = LORDEVOInstallerLoader.Properties.Resources.LORDEVOExcelReport1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\LORDEVOExcelReport.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #region "Added On 09-03-2009 for CleanUp Form"
                objFile = LORDEVOInstallerLoader.Properties.Resources.KBaseCommonCodes1;
                strFileNameWithPath = cInstaller.strSelectedNetworkFolderPath + "\\KBaseCommonCodes.pdb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Creates the LORDEVOOnline sub-folder under the network path and fills it with images,
        /// pages, web.config and the stylesheet. It then moves on to the separate images folder.
        /// Any failure here is logged and ends the process.
        /// </summary>
        private void ExtractLORDEVOOnlineFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("ExtractLORDEVOOnlineFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strSubDirName = "LORDEVOOnline";
                // The sub-folder is built from the static network path plus a fixed name, for
                // example \\srv\share\LORDEVOOnline.
                string strDirPath = cInstaller.strSelectedNetworkFolderPath + "\\" + strSubDirName;

                if (!Directory.Exists(bs365.cCommonFunctions.ClearEndSlash(strDirPath)))
                {
                    try
                    {
                        // This creation uses the path after ClearEndSlash, the same form as the
                        // Exists check above.
                        System.IO.Directory.CreateDirectory(bs365.cCommonFunctions.ClearEndSlash(strDirPath));
                    }
                    catch
                    {
                        string strPermissionMsg = "You do not have write permission at [FOLDERPATH].<BR>" +
                            "Please get write permission from your network admin and try again.";

                        strPermissionMsg = strPermissionMsg.Replace("[FOLDERPATH]", strDirPath);
                        strPermissionMsg = strPermissionMsg.Replace("<BR>", Environment.NewLine);

                        bs365.cCommonFunctions.ShowMessageBox(strPermissionMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cCommonVariables.ApplicationEnd();
                    }
                }

                // Each helper gets the sub-folder path and builds its file names under it. None of
                // them depends on another's output, but each one ends the process on failure, so a
                // failure stops every later step.
                LORDEVOOnlineImages(strDirPath);
                LORDEVOOnlineaspx(strDirPath);
                LORDEVOOnlinewebconfig(strDirPath);
                LORDEVOOnlineCSS(strDirPath);

                // This runs last and writes to the images folder next to LORDEVOOnline, directly
                // under the network path, not inside LORDEVOOnline.
                ExtractImagesFiles();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Writes the stylesheet into the LORDEVOOnline folder as ASCII text; a failure ends the
        /// process.
        /// </summary>
        private void LORDEVOOnlineCSS(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOOnlineCSS", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                byte[] objFile;
                string strFileNameWithPath = "";

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.stylesheet);
                strFileNameWithPath = strFolderPath + "\\stylesheet.css";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes the web.config for the LORDEVOOnline pages, from a string resource converted to
        /// ASCII.
        /// </summary>
        private void LORDEVOOnlinewebconfig(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOOnlinewebconfig", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                byte[] objFile;
                string strFileNameWithPath = "";

                // The resource named web becomes web.config. Overwriting it replaces any edits
                // made in an earlier install.
                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.web);
                strFileNameWithPath = strFolderPath + "\\web.config";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes five page pairs into LORDEVOOnline. Each pair is a .aspx page and its .aspx.vb
        /// code file. A resource name ending in _aspx holds the code file of the page resource with
        /// the same name without that suffix.
        /// </summary>
        private void LORDEVOOnlineaspx(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOOnlineaspx", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strFileNameWithPath = "";
                // For example, the Default resource becomes Default.aspx, and Default_aspx becomes
                // Default.aspx.vb.
                byte[] objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.Default);

                strFileNameWithPath = strFolderPath + "\\Default.aspx";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.Default_aspx);
                strFileNameWithPath = strFolderPath + "\\Default.aspx.vb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.PFHDSetCategories);
                strFileNameWithPath = strFolderPath + "\\LORDEVOSetCategories.aspx";
                // The file name differs from the resource name here: PFHDSetCategories is saved as
                // LORDEVOSetCategories.aspx, and its code file gets the matching name.
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.PFHDSetCategories_aspx);
                strFileNameWithPath = strFolderPath + "\\LORDEVOSetCategories.aspx.vb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.removeMasterXML);
                strFileNameWithPath = strFolderPath + "\\removeMasterXML.aspx";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.removeMasterXML_aspx);
                strFileNameWithPath = strFolderPath + "\\removeMasterXML.aspx.vb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.setMonitoringFlag);
                strFileNameWithPath = strFolderPath + "\\setMonitoringFlag.aspx";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.setMonitoringFlag_aspx);
                strFileNameWithPath = strFolderPath + "\\setMonitoringFlag.aspx.vb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.ThankYou);
                strFileNameWithPath = strFolderPath + "\\ThankYou.aspx";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

                objFile = Encoding.ASCII.GetBytes(LORDEVOInstallerLoader.Properties.Resources.ThankYou_aspx);
                strFileNameWithPath = strFolderPath + "\\ThankYou.aspx.vb";
                bs365.cCommonFunctions.CreateFilefromByte(objFile, strFileNameWithPath, true);

            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Turns each embedded image into a Bitmap and passes it to CreateImageFile with the target
        /// folder and a .png file name. The first failure ends the process and leaves the later
        /// images unwritten.
        /// </summary>
        private void LORDEVOOnlineImages(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOOnlineImages", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                System.Drawing.Bitmap objBitMap;

                #region "Image Files"

                // The file name is given separately from the folder. CreateImageFile joins them,
                // so strFolderPath needs no trailing backslash.
                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.arrow);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "arrow.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.clear_btn);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "clear_btn.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.LORDEVOLogo);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "LORDEVOLogo.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.footer_left);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "footer_left.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.footer_repeat);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "footer_repeat.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.footer_right);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "footer_right.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.left_repeat);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "left_repeat.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.listArrow);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "listArrow.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.listArrow_selected);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "listArrow_selected.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.right_curve);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "right_curve.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.right_repeat);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "right_repeat.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.rightbtn);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "rightbtn.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.submit);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "submit.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.top_banner);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "top_banner.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.top_curve);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "top_curve.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.top_repeat);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "top_repeat.png", true);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Creates the images sub-folder under the network path if it does not exist, then writes
        /// the PNG and GIF images into it. A failure ends the process.
        /// </summary>
        private void ExtractImagesFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("ExtractImagesFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strSubDirName = "images";
                // The folder is a sibling of LORDEVOOnline, for example \\srv\share\images.
                string strDirPath = cInstaller.strSelectedNetworkFolderPath + "\\" + strSubDirName;

                if (!Directory.Exists(bs365.cCommonFunctions.ClearEndSlash(strDirPath)))
                {
                    try
                    {
                        // This creation uses the path as it is, without ClearEndSlash, unlike the
                        // LORDEVOOnline folder above.
                        System.IO.Directory.CreateDirectory(strDirPath);
                    }
                    catch
                    {
                        string strPermissionMsg = "You do not have write permission at [FOLDERPATH].<BR>" +
                            "Please get write permission from your network admin and try again.";

                        strPermissionMsg = strPermissionMsg.Replace("[FOLDERPATH]", strDirPath);
                        strPermissionMsg = strPermissionMsg.Replace("<BR>", Environment.NewLine);

                        bs365.cCommonFunctions.ShowMessageBox(strPermissionMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cCommonVariables.ApplicationEnd();
                    }
                }

                // The PNG set is written first, then the GIF set, both into the folder built
                // above.
                LORDEVOImagesFolderpng(strDirPath);
                LORDEVOImagesFoldergif(strDirPath);
                LORDEVOImagesFolderico(strDirPath);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Not using this procedure 
        /// </summary>
        /// <param name="strFolderPath"></param>
        private void LORDEVOImagesFolderico(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOImagesFolderico", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            { }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes six GIF images into the images folder. Only the .gif ending in each name is
        /// passed to CreateImageFile.
        /// </summary>
        private void LORDEVOImagesFoldergif(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOImagesFoldergif", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                System.Drawing.Bitmap objBitMap;

                #region "Image files"

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.bar_bg);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "bar_bg.gif", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.bg);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "bg.gif", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.button_bg);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "button_bg.gif", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.button_bg_orange);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "button_bg_orange.gif", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.cal);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "cal.gif", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.email);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "email.gif", true);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes eleven PNG images into the images folder. A failure ends the process, and the
        /// images after it are not written.
        /// </summary>
        private void LORDEVOImagesFolderpng(string strFolderPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LORDEVOImagesFolderpng", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                System.Drawing.Bitmap objBitMap;

                #region "Image files"

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.Attachment);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "Attachment.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.Importance);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "Importance.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.PostIcon);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "PostIcon.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.PostItem);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "PostItem.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.Imp_High);
                // Where a resource name has an underscore, the written file name may use a hyphen
                // instead. For example, Imp_High becomes Imp-High.png, and folder_help_desk
                // becomes folder-help-desk.png.
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "Imp-High.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.Imp_Low);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "Imp-Low.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.calendar);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "calendar.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.envelope);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "envelope.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.message);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "message.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.folder_help_desk);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "folder-help-desk.png", true);

                objBitMap = new System.Drawing.Bitmap(LORDEVOInstallerLoader.Properties.Resources.Telephone);
                bs365.cCommonFunctions.CreateImageFile(objBitMap, strFolderPath, "Telephone.png", true);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        #endregion

        /// <summary>
        /// Moves program and data files left in the network folder by an earlier install into an
        /// Old Files sub-folder. The sub-folder is created first if needed. Any I/O failure is
        /// logged and ends the process.
        /// </summary>
        private void RemoveOldFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("RemoveOldFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // Each name is checked one by one below. A listed file that does not exist is
                // simply skipped.
                string[] strFileName = { 
                            "FHDCT.msi",
                            "FHDDBAZURE.SQL",
                            "FHDDBSQLUPDATE.SQL",        
                            "FolderHelpDeskClientTool.exe",
                            "Olap.license",                    
                            "OLAPReporting.exe",
                            "PFHDCleanSubfolders.exe",
                            "PFHelpDesk.exe",
                            "PFHelpDeskExampleData.exe", 
                            "PFHelpDeskSettings.exe",  
                            "PFHDTicketForm.htm"
                            };

                string strNWPath = cInstaller.strSelectedNetworkFolderPath;
                // The backup folder sits directly under the network path, for example
                // \\srv\share\Old Files.
                string strOldFilePath = strNWPath + "\\Old Files";

                if (!Directory.Exists(strOldFilePath))
                {
                    try
                    {
                        // A failed creation shows the permission message and calls ApplicationEnd.
                        System.IO.Directory.CreateDirectory(strOldFilePath);
                    }
                    catch
                    {
                        string strPermissionMsg = "You do not have write permission at [FOLDERPATH].<BR>" +
                            "Please get write permission from your network admin and try again.";

                        strPermissionMsg = strPermissionMsg.Replace("[FOLDERPATH]", strOldFilePath);
                        strPermissionMsg = strPermissionMsg.Replace("<BR>", Environment.NewLine);

                        bs365.cCommonFunctions.ShowMessageBox(strPermissionMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        cCommonVariables.ApplicationEnd();
                    }
                }

                if (File.Exists(strNWPath + "\\HDTemplateEnglish.pst"))
                {
                    File.Delete(strOldFilePath + "\\HDTemplateEnglish.pst");
                }

                if (File.Exists(strNWPath + "\\PFHelpDeskFormEnglish.fdm"))
                {
                    File.Delete(strOldFilePath + "\\PFHelpDeskFormEnglish.fdm");
                }

                // Files are moved, not copied, so after this step they are no longer in the
                // network folder itself.
                foreach (string strNameOfFile in strFileName)
                {
                    if (File.Exists(strNWPath + "\\" + strNameOfFile))
                    {
                        // File.Move throws if a file of that name already exists in Old Files, for
                        // example after an earlier upgrade. The catch below then logs the error
                        // and ends the process, and the remaining names are not moved.
                        File.Move(strNWPath + "\\" + strNameOfFile, strOldFilePath + "\\" + strNameOfFile);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Loops until the user picks an Outlook folder that passes every check, and stores it in
        /// cCommonVariables.oufRoot. In upgrade mode it also takes the network path stored in that
        /// folder and puts it in cInstaller.strSelectedNetworkFolderPath. The user can leave only
        /// by confirming exit, which ends the process. Other failures outside the inner try are
        /// logged and end the process too.
        /// </summary>
        public void Settings(bool IsUpgrade)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("Settings", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // The second message gets its <APP> placeholder replaced with the product name
                // before both messages go to GetOutlook.
                String strOutlookStartMsg = "You need Outlook 2007 or later to run this application.";
                String strOutLookSelectMsg = "<APP> will shut down now.".Replace("<APP>", "Folder HelpDesk");

                // Runs once, before the loop. The loop then works only with whatever
                // bs365.cCommonFunctions.OutlookApp holds after this call.
                bs365.cCommonFunctions.GetOutlook(strOutlookStartMsg, strOutLookSelectMsg);

                bs365.cOutlookCode objOutlook = new bs365.cOutlookCode(); // Object of class cOutlookCode of the LORDEVOCommonCode
                // Used only in upgrade mode, to read the network path that the chosen folder
                // carries.
                cLORDEVOOutlookCode objPFHDOutlookCode = new cLORDEVOOutlookCode();

                // Every rejected choice shows a message and restarts from the explorer check, so
                // the picker opens again until a valid folder is chosen or the user confirms exit.
                while (true)
                {
                    // Any exception while probing Outlook restarts the loop instead of ending the
                    // installer.
                    try
                    {
                        // DoEvents processes pending window messages, so the installer's own
                        // windows keep responding while this loop waits on Outlook.
                        System.Windows.Forms.Application.DoEvents();

                        if (bs365.cCommonFunctions.OutlookApp.ActiveExplorer() == null)
                        {
                            // With no active explorer, the loop waits 10 seconds. If explorer
                            // windows exist by then, it goes on to the folder picker without a
                            // message.
                            System.Threading.Thread.Sleep(10000);
                            // explorers.Count is zero means Outlook main user interface is not started. Show msgBox.
                            if (bs365.cCommonFunctions.OutlookApp.Explorers.Count == 0)
                            {
                                bs365.cCommonFunctions.ShowMessageBox("Folder HelpDesk Installer is not able to start Outlook automatically, please start Outlook manually and then click on the OK", MessageBoxButtons.OK);
                                // After the user clicks OK, the loop checks again from the start
                                // rather than going to the picker.
                                continue;
                            }
                        }
                    }
                    catch
                    { continue; }


                    #region "Code for PickOutlookFolder"
                    // The picked folder is stored in shared state at once, so every later step
                    // reads it from cCommonVariables.oufRoot.
                    cCommonVariables.oufRoot = objOutlook.PickOutlookFolder(null);

                    if (cCommonVariables.oufRoot == null)
                    {
                        // Aborted...prompt for end
                        if (bs365.cCommonFunctions.ShowMessageBox("Are you sure you want to exit?", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            // Answering No reopens the picker. Yes ends the process with exit code
                            // 0.
                            continue;
                        }
                        else
                        {
                            Environment.Exit(0);
                        }
                    }
                    #endregion

                    #region "Code to ensure user selects only a Mail or Post folder"

                    // Only folders whose default item type is mail or post are accepted. Calendar,
                    // contact and task folders get the message in the else branch.
                    if (cCommonVariables.oufRoot.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olMailItem ||
                        cCommonVariables.oufRoot.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olPostItem)
                    {
                        #region "Code to disallow installation in Inbox folder"
                        // Folders are compared by EntryID, so the user's default Inbox is rejected
                        // even when it was reached through another path in the picker.
                        if (cCommonVariables.oufRoot.EntryID == bs365.cCommonFunctions.OutlookApp.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox).EntryID)
                        {
                            bs365.cCommonFunctions.ShowMessageBox("Installing to Inbox folder is not supported!" + Environment.NewLine +
                                "Please select a different folder.", MessageBoxButtons.OK);

                            continue;
                        }
                        #endregion

                        #region "Code to disallow root folder installation"
                        // The parent of the default Inbox is the top folder of that mailbox. It is
                        // rejected the same way, by EntryID.
                        if (cCommonVariables.oufRoot.EntryID ==
                            bs365.cCommonFunctions.OutlookApp.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox).Parent.EntryID)
                        {
                            bs365.cCommonFunctions.ShowMessageBox("Installing to root folder is not supported!" + Environment.NewLine +
                                "Please select a subfolder folder.", MessageBoxButtons.OK);

                            continue;
                        }
                        #endregion

                        if (IsUpgrade)
                        {
                            #region "Code to ensure that settings item is being read corretly"

                            string strPath;
                            // In upgrade mode the folder must be recognised by
                            // IsLORDEVOOutlookFolder, which also returns the network path stored
                            // for it.
                            bool isAppFilePath = objPFHDOutlookCode.IsLORDEVOOutlookFolder(cCommonVariables.oufRoot, out strPath, true, true);

                            // A folder that is not recognised is rejected with no message of its
                            // own, and the picker opens again.
                            if (!isAppFilePath)
                            { continue; }

                            // The stored path is passed through ClearEndSlash before use, because
                            // every later file name is joined to it with its own backslash.
                            cInstaller.strSelectedNetworkFolderPath = bs365.cCommonFunctions.ClearEndSlash(strPath);
                            #endregion
                        }
                        // In a new install, any mail or post folder other than the Inbox and the
                        // mailbox top folder is accepted without further checks.
                        break;
                    }
                    else
                    {
                        // Reached for any folder type other than mail or post; the loop then opens
                        // the picker again.
                        bs365.cCommonFunctions.ShowMessageBox("You need to select an outlook folder of Mail/Post type!", MessageBoxButtons.OK);
                        continue;
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Writes the mapped language number from GetLORDEVOLanguageIndex into the language file in
        /// the network folder. For example, slot 2 (English) is written as the text 1.
        /// </summary>
        private void SetLanguageSettingFile()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("SetLanguageSettingFile", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion
            try
            {
                // The number is derived from cInstaller.intSelectedLanguage, so the language must
                // be chosen before this runs.
                int intLCIDIndex = GetLORDEVOLanguageIndex();

                // 0 comes back for a slot outside 0 to 12, or when the gate in
                // GetLORDEVOLanguageIndex stops it. In that case no file is written and any
                // existing file stays as it is.
                if (intLCIDIndex != 0)
                {
                    // WriteAllText replaces any existing file with just the number, using UTF-8
                    // without a byte-order mark.
                    System.IO.File.WriteAllText(cInstaller.strSelectedNetworkFolderPath + "\\" + cCommonVariables.LANGUAGEFILE, intLCIDIndex.ToString());
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);

                Environment.Exit(0);
            }
        }
        private void GetLanguageSettingFile()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("GetLanguageSettingFile", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strLORDEVOLanguageIndex = "";
                string strFilePath = bs365.cCommonFunctions.ClearEndSlash(cInstaller.strSelectedNetworkFolderPath) + "\\" + cCommonVariables.LANGUAGEFILE;

                if (System.IO.File.Exists(strFilePath))
                {
                    strLORDEVOLanguageIndex = System.IO.File.ReadAllText(strFilePath);
                    cInstaller.intSelectedLanguage = Convert.ToInt32(strLORDEVOLanguageIndex.Trim());
                    GetLORDEVOLanguageIndex();
                }
                else
                {
                    SetLanguageSettingFile();
                    GetLanguageSettingFile();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Converts a slot in the AddLanguages order into the number kept in the language file. For
        /// example, 0 gives 12, 6 gives 3 and 12 gives 2. Any slot without a case, such as -1 or
        /// 13, gives 0.
        /// </summary>
        private int GetLORDEVOLanguageIndex()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("GetLORDEVOLanguageIndex", "LORDEVOInstallerLoader.cMain", "", ""))
            { return 0; }

            #endregion

            try
            {
                // 0 is left in place for slots with no case, and SetLanguageSettingFile treats it
                // as "write nothing".
                int intSelectedLanguageIndex = 0;

                switch (cInstaller.intSelectedLanguage)
                {
                    case 0:
                        intSelectedLanguageIndex = 12;
                        break;
                    case 1:
                        intSelectedLanguageIndex = 5;
                        break;
                    case 2:
                        intSelectedLanguageIndex = 1;
                        break;
                    case 3:
                        intSelectedLanguageIndex = 17;
                        break;
                    case 4:
                        intSelectedLanguageIndex = 11;
                        break;
                    case 5:
                        intSelectedLanguageIndex = 7;
                        break;
                    case 6:
                        intSelectedLanguageIndex = 3;
                        break;
                    case 7:
                        intSelectedLanguageIndex = 18;
                        break;
                    case 8:
                        intSelectedLanguageIndex = 4;
                        break;
                    case 9:
                        intSelectedLanguageIndex = 9;
                        break;
                    case 10:
                        intSelectedLanguageIndex = 8;
                        break;
                    case 11:
                        intSelectedLanguageIndex = 6;
                        break;
                    case 12:
                        intSelectedLanguageIndex = 2;
                        break;
                }

                // Every listed case gives a different non-zero number, so only unknown slots
                // produce 0.
                return intSelectedLanguageIndex;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return 0;
            }
        }
        /// <summary>
        /// Creates a temporary post item in the folder and sets the ticket user properties on it
        /// through cOutlookCode with their types and defaults. It writes the network path into the
        /// folder description, then saves and deletes the item. Any failure is logged and ends the
        /// process.
        /// </summary>
        private void AddLORDEVOFieldsToFolder(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder, string strNWPath)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("AddLORDEVOFieldsToFolder", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                Outlook.PostItem objPostItem = null;
                bs365.cOutlookCode objOutLookCode = new bs365.cOutlookCode();

                #region "Code to create postItem"
                if (objPostItem == null)
                {
                    // The item is created in the target folder itself, because the properties are
                    // set through an item that belongs to that folder.
                    objPostItem = objRootFolder.Items.Add("IPM.POST");
                    objPostItem.Subject = "Folder HelpDesk Settings item";
                }
                #endregion

                if (objPostItem != null)
                {
                    #region "Added on 17-03-2009 for Telephone on Task Panel"

                    // Each property gets a type and a starting value: false for the yes/no field,
                    // an empty string for text, the current time for the three dates and 0 for the
                    // minutes worked.
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Add to KB", false, Outlook.OlUserPropertyType.olYesNo, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Caller category", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Caller comment", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Caller email", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Caller name", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Caller phone", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Closed date", DateTime.Now, Outlook.OlUserPropertyType.olDateTime, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Created at", DateTime.Now, Outlook.OlUserPropertyType.olDateTime, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Created by", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Ticket Status", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Date due", DateTime.Now, Outlook.OlUserPropertyType.olDateTime, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Minutes worked", 0, Outlook.OlUserPropertyType.olNumber, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Problem Category", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Problem Type", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Responsible", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Ticket ID", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Workdescriptions0", "", Outlook.OlUserPropertyType.olText, true);
                    objOutLookCode.setOutlookItemUserPrperty(objPostItem, "Ticket0", "", Outlook.OlUserPropertyType.olText, true);
                    #endregion

                    // The network path goes into the folder description before the item is saved,
                    // so the description is set even though the item is deleted next.
                    cCommonVariables.AddPathInFolderDescription(objRootFolder, strNWPath);

                    objPostItem.Save();
                    // The item is saved and then deleted straight away, so it does not stay in the
                    // folder as an item.
                    objPostItem.Delete();
                    // Releasing the COM reference lets Outlook free the item now, rather than when
                    // the runtime later collects it.
                    Marshal.ReleaseComObject(objPostItem);
                    objPostItem = null;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Loads the five table views for the language in cInstaller.intSelectedLanguage. It then
        /// runs the two cCommonVariables folder routines for the kanban view and the user
        /// properties. A null folder skips all of this.
        /// </summary>
        private void LoadLORDEVOViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadLORDEVOViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Load Views for current selected Language"
                if (objRootFolder != null)
                {
                    // The cases use the slot numbers of the AddLanguages array. For example, 2
                    // loads the English views. A slot outside 0 to 12 loads no views, but the two
                    // folder routines below still run.
                    switch (cInstaller.intSelectedLanguage)
                    {
                        case 0:
                            LoadDanishViews(objRootFolder);
                            break;
                        case 1:
                            LoadDutchViews(objRootFolder);
                            break;
                        case 2:
                            LoadEnglishViews(objRootFolder);
                            break;
                        case 3:
                            LoadEstonianViews(objRootFolder);
                            break;
                        case 4:
                            LoadFinnishViews(objRootFolder);
                            break;
                        case 5:
                            LoadFrenchViews(objRootFolder);
                            break;
                        case 6:
                            LoadGermanViews(objRootFolder);
                            break;
                        case 7:
                            LoadHungarianViews(objRootFolder);
                            break;
                        case 8:
                            LoadItalianViews(objRootFolder);
                            break;
                        case 9:
                            LoadNorwegianViews(objRootFolder);
                            break;
                        case 10:
                            LoadPortugueseViews(objRootFolder);
                            break;
                        case 11:
                            LoadSpanishViews(objRootFolder);
                            break;
                        case 12:
                            LoadSwedishViews(objRootFolder);
                            break;
                    }
                    //9.1.0.11
                    cCommonVariables.FixLORDEVOFolderKanbanView(objRootFolder);
                    // These two routines run after the views are loaded, whichever language branch
                    // was taken.
                    cCommonVariables.FixLORDEVOFolderUserProperties(objRootFolder);
                }
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        private void LoadCzechViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadCzechViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadCzechViews"
                LoadViewXML("Czech_Views_", "Duležitost", "Duležitost", objRootFolder);
                LoadViewXML("Czech_Views_", "Kategorie_žadatelu", "Kategorie žadatelu", objRootFolder);
                LoadViewXML("Czech_Views_", "Prideleno", "Prideleno", objRootFolder);
                LoadViewXML("Czech_Views_", "Stav", "Stav", objRootFolder);
                LoadViewXML("Czech_Views_", "Typ_Incident", "Typ Incident", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        /// <summary>
        /// Each language loader adds five views. The first argument is the language prefix, the
        /// second is the rest of the resource name (with underscores), and the third is the name
        /// the view shows in Outlook.
        /// </summary>
        private void LoadDanishViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadDanishViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadDanishViews"
                LoadViewXML("Danish_Views_", "Ansvarlig", "Ansvarlig", objRootFolder);
                LoadViewXML("Danish_Views_", "Brugerkategori", "Brugerkategori", objRootFolder);
                LoadViewXML("Danish_Views_", "Prioritet", "Prioritet", objRootFolder);
                LoadViewXML("Danish_Views_", "Incidenttype", "Incidenttype", objRootFolder);
                LoadViewXML("Danish_Views_", "Status", "Status", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadDutchViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadDutchViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadDutchViews"
                LoadViewXML("Dutch_Views_", "Gebruikersgroep", "Gebruikersgroep", objRootFolder);
                LoadViewXML("Dutch_Views_", "Incident_Soort", "Incident Soort", objRootFolder);
                LoadViewXML("Dutch_Views_", "Status", "Status", objRootFolder);
                LoadViewXML("Dutch_Views_", "Urgentie", "Urgentie", objRootFolder);
                LoadViewXML("Dutch_Views_", "Verantwoordelijk", "Verantwoordelijk", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        /// <summary>
        /// Loads the five English views. A failure in any of them is logged and ends the process,
        /// so the views after it are not added.
        /// </summary>
        private void LoadEnglishViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadEnglishViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadEnglishViews"
                LoadViewXML("English_Views_", "Caller_Category", "Caller Category", objRootFolder);
                LoadViewXML("English_Views_", "Importance", "Importance", objRootFolder);
                // The resource key and the shown name can differ. Here the
                // English_Views_Problem_Type resource is added under the name Incident Type.
                LoadViewXML("English_Views_", "Problem_Type", "Incident Type", objRootFolder);
                LoadViewXML("English_Views_", "Responsible", "Responsible", objRootFolder);
                LoadViewXML("English_Views_", "Status", "Status", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadEstonianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadEstonianViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadEstonianViews"
                LoadViewXML("Estonian_Views_", "Caller_category", "Helistaja kategooria", objRootFolder);
                LoadViewXML("Estonian_Views_", "Importance", "Tähtis", objRootFolder);
                LoadViewXML("Estonian_Views_", "Problem_type", "Probleemi tüüp", objRootFolder);
                LoadViewXML("Estonian_Views_", "Responsible", "Vastutaja", objRootFolder);
                LoadViewXML("Estonian_Views_", "Status", "Staatus", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadFinnishViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadFinnishViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadFinnishViews"
                LoadViewXML("Finnish_Views_", "Ongelma_tyyppi", "Ongelma tyyppi", objRootFolder);
                LoadViewXML("Finnish_Views_", "Soittajan_kategoria", "Soittajan kategoria", objRootFolder);
                LoadViewXML("Finnish_Views_", "Status", "Status", objRootFolder);
                LoadViewXML("Finnish_Views_", "Tärkeys", "Tärkeys", objRootFolder);
                LoadViewXML("Finnish_Views_", "Vastuuhenkilö", "Vastuuhenkilö", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        /// <summary>
        /// Loads the five French views. The shown names are in French, while some resource keys
        /// stay in English.
        /// </summary>
        private void LoadFrenchViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadFrenchViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadFrenchViews"
                LoadViewXML("French_Views_", "Caller_Category", "Catégorie d'appelant", objRootFolder);
                LoadViewXML("French_Views_", "Importance", "Importance", objRootFolder);
                LoadViewXML("French_Views_", "Responsable", "Responsable", objRootFolder);
                // The resource French_Views_Statut is shown in Outlook under the name État.
                LoadViewXML("French_Views_", "Statut", "État", objRootFolder);
                LoadViewXML("French_Views_", "Problem_Type", "Type d'Incident", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadGermanViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadGermanViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadGermanViews"
                LoadViewXML("German_Views_", "Anrufer_Kategorie", "Anrufer Kategorie", objRootFolder);
                LoadViewXML("German_Views_", "Bearbeiter", "Bearbeiter", objRootFolder);
                LoadViewXML("German_Views_", "Problem_Typ", "Inzidenttyp", objRootFolder);
                LoadViewXML("German_Views_", "Status", "Status", objRootFolder);
                LoadViewXML("German_Views_", "Wichtigkeit", "Wichtigkeit", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadHungarianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadHungarianViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadHungarianViews"
                LoadViewXML("Hungarian_Views_", "Felelős", "Felelős", objRootFolder);
                LoadViewXML("Hungarian_Views_", "Fontosság", "Fontosság", objRootFolder);
                LoadViewXML("Hungarian_Views_", "Hívó_kategória", "Hívó kategória", objRootFolder);
                LoadViewXML("Hungarian_Views_", "Incidens típus", "Incidens_típus", objRootFolder);
                LoadViewXML("Hungarian_Views_", "Státusz", "Státusz", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadItalianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadItalianViwews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadItalianViews"
                LoadViewXML("Italian_Views_", "Categoria_del_richiedente", "Categoria del richiedente", objRootFolder);
                LoadViewXML("Italian_Views_", "Importanza", "Importanza", objRootFolder);
                LoadViewXML("Italian_Views_", "Responsabile", "Responsabile", objRootFolder);
                LoadViewXML("Italian_Views_", "Status", "Status", objRootFolder);
                LoadViewXML("Italian_Views_", "Tipo_di_problema", "Tipo di Incidente", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadNorwegianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadNorwegianViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadNorwegianViews"
                LoadViewXML("Norwegian_Views_", "Ansvarlig", "Ansvarlig", objRootFolder);
                LoadViewXML("Norwegian_Views_", "Important", "Important", objRootFolder);
                LoadViewXML("Norwegian_Views_", "Melders_kategori", "Melders kategori", objRootFolder);
                LoadViewXML("Norwegian_Views_", "Problem_type", "Incidenttype", objRootFolder);
                LoadViewXML("Norwegian_Views_", "Status", "Status", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadPortugueseViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadPortugueseViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadPortugueseViews"
                LoadViewXML("Portuguese_Views_", "Importância", "Importância", objRootFolder);
                LoadViewXML("Portuguese_Views_", "Problema_-_tipo", "Tipo de Incidente", objRootFolder);
                LoadViewXML("Portuguese_Views_", "Responsável", "Responsável", objRootFolder);
                LoadViewXML("Portuguese_Views_", "Solicitante_categoria", "Solicitante categoria", objRootFolder);
                LoadViewXML("Portuguese_Views_", "Status", "Status", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadRussianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadRussianViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadSlovenianViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadSlovenianViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadSlovenianViews"
                LoadViewXML("Slovenian_Views_", "Kategorija_stranke", "Kategorija stranke", objRootFolder);
                LoadViewXML("Slovenian_Views_", "Odgovoren", "Odgovoren", objRootFolder);
                LoadViewXML("Slovenian_Views_", "Status", "Status", objRootFolder);
                LoadViewXML("Slovenian_Views_", "Tip_problema", "Tip problema", objRootFolder);
                LoadViewXML("Slovenian_Views_", "Responsible", "Važno", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        /// <summary>
        /// Loads the five Spanish views. The resource keys keep their accents, for example
        /// Spanish_Views_Categoría_de_llamadores.
        /// </summary>
        private void LoadSpanishViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadSpanishViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadSpanishViews"
                LoadViewXML("Spanish_Views_", "Categoría_de_llamadores", "Categoría de llamadores", objRootFolder);
                LoadViewXML("Spanish_Views_", "Estado", "Estado", objRootFolder);
                LoadViewXML("Spanish_Views_", "Importancia", "Importancia", objRootFolder);
                LoadViewXML("Spanish_Views_", "Responsable", "Responsable", objRootFolder);
                LoadViewXML("Spanish_Views_", "Tipo_de_problema", "Tipo de Incidente", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        private void LoadSwedishViews(Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadSwedishViews", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Code to set LoadSwedishViews"
                LoadViewXML("Swedish_Views_", "Ansvarig", "Ansvarig", objRootFolder);
                LoadViewXML("Swedish_Views_", "Användarkategori", "Användarkategori", objRootFolder);
                LoadViewXML("Swedish_Views_", "Prioritet", "Prioritet", objRootFolder);
                LoadViewXML("Swedish_Views_", "Problemtyp", "Incidenttyp", objRootFolder);
                LoadViewXML("Swedish_Views_", "Status", "Status", objRootFolder);
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }

        }
        /// <summary>
        /// Adds one table view by name to the shared folder's view list, unless a view of that name
        /// is already there. The view layout comes from the string resource named language prefix
        /// plus view key. For example, English_Views_ plus Importance reads the resource
        /// English_Views_Importance and shows it as Importance.
        /// </summary>
        private void LoadViewXML(string strViewLang, string strView, string strViewName, Microsoft.Office.Interop.Outlook.MAPIFolder objRootFolder)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("LoadViewXML", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                Outlook.View objView = null;
                Outlook.Views objViews = null;

                #region "Code to access requested view"
                // The view list is taken from the shared cCommonVariables.oufRoot.
                objViews = cCommonVariables.oufRoot.Views;
                if (objViews != null)
                {
                    // The lookup is by the shown name. A view that already exists is left exactly
                    // as it is, so running this again does not duplicate or replace views.
                    objView = objViews[strViewName];

                    if (objView == null)
                    {
                        // The new view is saved for this folder and for everyone who opens it, as
                        // a table view.
                        objView = objViews.Add(strViewName, Outlook.OlViewType.olTableView, Outlook.OlViewSaveOption.olViewSaveOptionThisFolderEveryone);

                        if (objView != null)
                        {
                            // The resource key is the language prefix joined directly to the view
                            // key, with no separator. An empty or missing resource leaves the new
                            // view with its default layout.
                            string strXML = GetLORDEVOViewXML(strViewLang + strView);
                            if (!string.IsNullOrEmpty(strXML))
                            {
                                // Automatic grouping is switched off by replacing the exact text
                                // <autogroup>1</autogroup>. XML written differently is not
                                // changed.
                                strXML = strXML.Replace("<autogroup>1</autogroup>", "<autogroup>0</autogroup>");
                                objView.XML = strXML;
                                objView.Save();
                                // Save stores the layout. Apply runs for each view created, so the
                                // last view created in a run is the one left applied.
                                objView.Apply();
                            }
                        }
                    }
                }

                // Both COM references are released on every path through this block, including
                // when the view already existed.
                if (objViews != null)
                {
                    Marshal.ReleaseComObject(objViews);
                    objViews = null;
                }

                if (objView != null)
                {
                    Marshal.ReleaseComObject(objView);
                    objView = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Reads a view layout from the assembly's string resources by its full key, for example
        /// English_Views_Status. Returns an empty string when the lookup throws, and null when the
        /// key is absent. LoadViewXML treats both the same way.
        /// </summary>
        private string GetLORDEVOViewXML(string strViewFullName)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("GetLORDEVOViewXML", "LORDEVOInstallerLoader.cMain", "", ""))
            { return ""; }

            #endregion

            try
            {
                string strXML = "";
                // The ResourceManager comes from the generated Properties.Resources class, so it
                // reads resources built into this installer.
                ResourceManager RM = Properties.Resources.ResourceManager;
                try
                {
                    // GetString returns null for a key that is not present. It throws if the
                    // resource exists but is not a string, and the catch then gives an empty
                    // string.
                    strXML = RM.GetString(strViewFullName);
                }
                catch
                {
                    strXML = "";
                }

                return strXML;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";
            }
        }
        /// <summary>
        /// Runs the upgrade in a fixed order: end the old processes, reapply the folder settings
        /// and extract the files, move old files aside, then rename the old settings file. Any
        /// failure is logged and ends the process.
        /// </summary>
        public void RunUpgrade(string strCommnet)
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("RunUpgrade", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // Ending the processes first means no running copy of the old programs is using
                // the files that the later steps replace or move.
                KillLORDEVOProcess();
                // This step may open the folder picker in upgrade mode, and it sets the network
                // path that the two file steps after it use.
                UpgradeRepair();
                // Runs after the new files are extracted, and moves only the old names in its own
                // list, so the new files stay in place.
                RemoveOldFiles();
                // Runs last, so the old settings file is renamed into the current language file
                // name after everything else is in place.
                RenameFiles();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Passes two executable names, written in upper case, to KillProcess, which ends the
        /// matching running processes.
        /// </summary>
        private void KillLORDEVOProcess()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("KillLORDEVOProcess", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string[] strExeName = new string[2];
                strExeName[0] = "PFHELPDESK.EXE";
                strExeName[1] = "CBBOOKINGINFO.EXE";
                // The array has exactly two entries, set above, and both go to the same call.
                bs365.cCommonFunctions.KillProcess(strExeName);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Makes sure an Outlook session and folder are in place, then writes the network path into
        /// the folder description and runs the two cCommonVariables folder routines. It then closes
        /// Outlook and extracts the files. Nothing happens if Outlook, the folder or the network
        /// path is missing after the check.
        /// </summary>
        private void UpgradeRepair()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("UpgradeRepair", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                #region "Added on 27-02-2009 to check if oufRoot is wiped out"
                // With no Outlook session, Settings(true) opens the picker in upgrade mode. That
                // also sets the network path from the chosen folder.
                if (bs365.cCommonFunctions.OutlookApp == null)
                {
                    Settings(true);
                }
                #endregion

                // Both must be present. If Outlook is still null here, the whole repair is skipped
                // silently.
                if (bs365.cCommonFunctions.OutlookApp != null && cCommonVariables.oufRoot != null)
                {
                    if (!string.IsNullOrEmpty(cInstaller.strSelectedNetworkFolderPath))
                    {
                        // The folder work has to happen here, before KillOLObjects below releases
                        // cCommonVariables.oufRoot and sets it to null.
                        cCommonVariables.AddPathInFolderDescription(cCommonVariables.oufRoot, cInstaller.strSelectedNetworkFolderPath);

                        //9.1.0.12
                        cCommonVariables.FixLORDEVOFolderKanbanView(cCommonVariables.oufRoot);
                        cCommonVariables.FixLORDEVOFolderUserProperties(cCommonVariables.oufRoot);

                        // Outlook is quit and released before the files are written, so the client
                        // tool check that follows does not run against a live session held by this
                        // installer.
                        KillOLObjects();

                        //Added on 03-03-2009 for new LORDEVO installer
                        InstallFolderHelpDesk("Upgrade");
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        private bool IsUpgradeItemsRequired()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("IsUpgradeItemsRequired", "LORDEVOInstallerLoader.cMain", "", ""))
            { return false; }

            #endregion

            try
            {
                #region "Checking if Items present and if item is of IPM.POST.HELPDESK.TICKET.8 Type"
                bool IsUpgradeRequired = false;
                string strMessageClass;
                Outlook.PostItem objPostItem = null;

                if (cCommonVariables.oufRoot.Items.Count > 0)
                {
                    try
                    {
                        objPostItem = cCommonVariables.oufRoot.Items[1] as Outlook.PostItem;
                    }
                    catch
                    {
                    }

                    if (objPostItem != null)
                    {
                        strMessageClass = objPostItem.MessageClass.ToUpper();

                        //If Older type
                        if (strMessageClass == "IPM.POST.HELPDESK.TICKET.8")
                        {
                            IsUpgradeRequired = true;
                        }
                    }

                    if (objPostItem != null)
                    {
                        Marshal.ReleaseComObject(objPostItem);
                        objPostItem = null;
                    }
                }
                #endregion

                return IsUpgradeRequired;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return false;
            }
        }
        private void UpgradeOldTickets()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("UpgradeOldTickets", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strMessageClass = "IPM.Post";
                string strMsg = "";

                Outlook.MAPIFolder objMapiFolder;
                Outlook.PostItem obNewPostItem = null;
                Outlook.UserProperty objUpNew = null;
                Outlook.MAPIFolder oufParent;
                string strSafeHTMLBody = "";

                #region "Code to build CopyMapiFolder"
                int intItemsCount = 0;

                oufParent = cCommonVariables.oufRoot.Parent;

                objMapiFolder = oufParent.Folders["NEW_" + cCommonVariables.oufRoot.Name];

                if (objMapiFolder == null)
                {
                    objMapiFolder = oufParent.Folders.Add("NEW_" + cCommonVariables.oufRoot.Name);
                }

                if (objMapiFolder == null)
                {
                    strMsg = "You need to be the owner of the Folder HelpDesk public folder to be able to upgrade successfully!";
                    bs365.cCommonFunctions.ShowMessageBox(strMsg, MessageBoxButtons.OK);
                    return;
                }
                #endregion

                #region "Code to create NEW_ images of old points"
                if (objMapiFolder != null)
                {
                    cCommonVariables.oufRoot.WebViewURL = "";
                    cCommonVariables.oufRoot.WebViewOn = false;

                    objMapiFolder.WebViewURL = "";
                    objMapiFolder.WebViewOn = false;

                    GetLanguageSettingFile();
                    AddLORDEVOFieldsToFolder(objMapiFolder, cInstaller.strSelectedNetworkFolderPath);
                    LoadLORDEVOViews(objMapiFolder);

                    bs365.cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = objMapiFolder;
                }
                #endregion

                #region "Code to copy from Older Point to New Point"
                if (cCommonVariables.oufRoot.Items.Count > 0)
                {
                    intItemsCount = cCommonVariables.oufRoot.Items.Count + cCommonVariables.oufRoot.Folders.Count;

                    Outlook.PostItem objOldPostItem;
                    foreach (Outlook.PostItem objPost in cCommonVariables.oufRoot.Items)
                    {
                        objOldPostItem = objPost as Outlook.PostItem;

                        obNewPostItem = objMapiFolder.Items.Add(strMessageClass);

                        obNewPostItem.Subject = objOldPostItem.Subject;

                        #region "User Properties"
                        foreach (Outlook.UserProperty objUP in objOldPostItem.UserProperties)
                        {
                            if (objUP.Name == "Subject")
                            {
                                obNewPostItem.Subject = objOldPostItem.Subject;
                                continue;
                            }
                            else if (objUP.Name == "Custom Status")
                            {
                                objUpNew = obNewPostItem.UserProperties.Find("Ticket Status");
                                if (objUpNew == null)
                                {
                                    objUpNew = obNewPostItem.UserProperties.Add("Ticket Status", objUP.Type);
                                    objUpNew.Value = objUP.Value;
                                }
                                else
                                {
                                    objUpNew.Value = objUP.Value;
                                }
                                continue;
                            }
                            else
                            {
                                objUpNew = obNewPostItem.UserProperties.Find(objUP.Name);
                                if (objUpNew == null)
                                {
                                    objUpNew = obNewPostItem.UserProperties.Add(objUP.Name, objUP.Type);
                                    objUpNew.Value = objUP.Value;
                                }
                                else
                                {
                                    objUpNew.Value = objUP.Value;
                                }
                                continue;
                            }
                        }
                        #endregion

                        #region "Safe HTML Start"
                        bs365.cRedemption objSafeItem = new bs365.cRedemption();
                        strSafeHTMLBody = objSafeItem.GetSafeItem(objOldPostItem.HTMLBody);
                        if (string.IsNullOrEmpty(strSafeHTMLBody))
                        {
                            strSafeHTMLBody = objOldPostItem.HTMLBody;
                        }
                        obNewPostItem.HTMLBody = strSafeHTMLBody;
                        #endregion

                        #region "Code To Copy Attachments"
                        objSafeItem.CopyAttachments(objOldPostItem, obNewPostItem, false);
                        #endregion

                        obNewPostItem.Save();
                    }
                }
                #endregion

                #region "Code to copy sub folders"
                foreach (Outlook.MAPIFolder objChildMapiFolder in cCommonVariables.oufRoot.Folders)
                {
                    objChildMapiFolder.CopyTo(objMapiFolder);
                }
                #endregion

                #region "Code to change folder name"
                cCommonVariables.oufRoot.Name = "Backup_PFHD10";
                objMapiFolder.Name = objMapiFolder.Name.Replace("NEW_", "");
                #endregion
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// For a new install, stores the network folder on the picked Outlook folder as a UNC path,
        /// writes the language file, adds the ticket properties and loads the language views.
        /// Settings(false) must have set cCommonVariables.oufRoot, and the network path and
        /// language must already be chosen.
        /// </summary>
        public void SetOlFolderWhileNewInstallation()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("SetOlFolderWhileNewInstallation", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                // A mapped drive path such as Z:\Desk is resolved to its UNC form, and that form
                // is what the folder description records.
                string strUNCPath = bs365.Management.MappedDriveResolver.ResolveToUNC(cInstaller.strSelectedNetworkFolderPath);
                cCommonVariables.AddPathInFolderDescription(cCommonVariables.oufRoot, strUNCPath);
                // The language file is written under the path as the user selected it, not under
                // the UNC form.
                SetLanguageSettingFile();
                // AddLORDEVOFieldsToFolder also writes the same UNC path into the folder
                // description, so it is written twice in this sequence.
                AddLORDEVOFieldsToFolder(cCommonVariables.oufRoot, strUNCPath);
                // The views follow the properties, so the properties exist on the folder before
                // its views are built.
                LoadLORDEVOViews(cCommonVariables.oufRoot);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// kills outlook objects if running
        /// </summary>
        public void KillOLObjects()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("KillOLObjects", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            // Releases the picked folder first and then the Outlook session, quitting Outlook
            // before releasing it. Both shared references end as null. After this, the next
            // UpgradeRepair sees OutlookApp as null and reopens the picker through Settings(true).
            try
            {
                if (cCommonVariables.oufRoot != null)
                {
                    // The folder is released before Outlook quits, so this installer holds no
                    // folder reference at the time Outlook shuts down.
                    Marshal.ReleaseComObject(cCommonVariables.oufRoot);
                    cCommonVariables.oufRoot = null;
                }

                if (bs365.cCommonFunctions.OutlookApp != null)
                {
                    // Quit closes Outlook itself, not just this installer's link to it, so a
                    // user's open Outlook window closes too.
                    bs365.cCommonFunctions.OutlookApp.Quit();
                    Marshal.ReleaseComObject(bs365.cCommonFunctions.OutlookApp);
                    // If Outlook object is not removed properly from memory that will cause outlook is forcibly shutdown message.
                    bs365.cCommonFunctions.OutlookApp = null;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Renames the old extensionless settings file in the network folder to the current
        /// language file name. Any file already using that name is deleted first, so the old
        /// settings file wins. Nothing happens when there is no old file.
        /// </summary>
        private void RenameFiles()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("RenameFiles", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                string strOldSettingsFile = cInstaller.strSelectedNetworkFolderPath + "\\PFHelpdeskSettings";
                string strNewSettingsFile = cInstaller.strSelectedNetworkFolderPath + "\\" + cCommonVariables.LANGUAGEFILE;

                // The old file name has no extension, so only a file named exactly
                // PFHelpdeskSettings is matched.
                if (System.IO.File.Exists(strOldSettingsFile))
                {
                    if (System.IO.File.Exists(strNewSettingsFile))
                    {
                        System.IO.File.Delete(strNewSettingsFile);
                    }

                    // File.Move needs the target name to be free, which is why the delete above
                    // has to come first.
                    System.IO.File.Move(strOldSettingsFile, strNewSettingsFile);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Stores the picked folder's EntryID, full Outlook path and StoreID, and the network path,
        /// through cCommonVariables.SetValuesToReg, each under a fixed value name. Any failure is
        /// logged and ends the process.
        /// </summary>
        public void WriteValuesToRegistry()
        {
            #region "Deceleration"

            if (!bs365.cCommonFunctions.LogAndCheck("WriteValuesToRegistry", "LORDEVOInstallerLoader.cMain", "", ""))
            { return; }

            #endregion

            try
            {
                bs365.cOutlookCode objOutlookCode = new bs365.cOutlookCode();

                // The folder values are written only while cCommonVariables.oufRoot is set. After
                // KillOLObjects it is null, and only the network path can be written.
                if (cCommonVariables.oufRoot != null)
                {
                    cCommonVariables.SetValuesToReg("Folder EntryID", cCommonVariables.oufRoot.EntryID);
                    cCommonVariables.SetValuesToReg("Folder Path", objOutlookCode.GetFullOLFolderPath(cCommonVariables.oufRoot));
                    cCommonVariables.SetValuesToReg("Folder StoreID", cCommonVariables.oufRoot.StoreID);
                }

                // An empty network path is skipped, so an existing stored path is left as it is
                // rather than overwritten with an empty value.
                if (!string.IsNullOrEmpty(cInstaller.strSelectedNetworkFolderPath))
                {
                    cCommonVariables.SetValuesToReg("NetworkPath", cInstaller.strSelectedNetworkFolderPath);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrHandle = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                Environment.Exit(0);
            }
        }
    }
}
