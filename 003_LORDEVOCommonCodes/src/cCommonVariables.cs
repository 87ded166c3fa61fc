using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using LORDEVOCommonCodes.Properties;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;
using System.IO;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using System.Collections.Generic;
using bs365;
using mshtml;
using System.Text;
using System.Linq;
using System.Web.Script.Serialization;
using KBaseCommonCodes;
using System.Xml.Serialization;
using System.Reflection;

namespace LORDEVOCommonCodes
{
    public static class cCommonVariables
    {    
       

        #region Global Variables
        public static bool IsPrimiumMember = false;

        /// <summary>
        /// Keys are ticket IDs whose lock files FlushLockFiles deletes before emptying the
        /// dictionary; the values are never read here. It starts null, and FlushLockFiles does
        /// nothing while it is null.
        /// </summary>
        public static Dictionary<string,string> ReadOnlyTikcetsList;

        /// <summary>
        /// Created by setLangObject; LoadCommonVariables and the view-removal method build it on
        /// demand when it is null. Prompts, lock-file labels and localized view names all read from
        /// it, so those paths need it loaded.
        /// </summary>
        public static cLangConstants objLang;

        /// <summary>
        /// Created lazily by ReadRegSettings. Most members here use it and its
        /// objLORDEVOOutlookFolder or OtherSettings directly, so a loader must have filled it
        /// first. In most of them a null becomes an exception that the member's own catch turns
        /// into its default result, but BuildHistory reads it outside any try block, so there the
        /// exception reaches the caller.
        /// </summary>
        public static cSettings objCommonSettings;
       
        /// <summary>
        /// Root Outlook folder of the ticket store. BuildHistory searches its Items by the Ticket
        /// ID property, and ApplicationEnd releases it before the process exits.
        /// </summary>
        public static MAPIFolder oufRoot;

        public static cDataLayer objDataLayer;

        public static cRootExplorer objExplorer;

        /// <summary>
        /// Rebuilt from scratch by each GetControlsfromHTMLDoc call. Keys are element ids, and the
        /// first element found with a given id wins.
        /// </summary>
        public static Dictionary<string, cHTMLElement> objdicControls;

        public static Dictionary<string, string> objDicInlineImageForRTF;

        public static SearchDataType objSearchDataType;

        /// <summary>
        /// View name that is looked up and deleted on ticket folders; unlike the month and pie
        /// views, it is a fixed name and not taken from objLang.
        /// </summary>
        public static string FHDKTMView = "Kanban";

        public static string ExcelReportName = "PFHD_ExcelReport.xlsx";

        /// <summary>
        /// File name, with no extension, that Getlanguage looks for directly under the network
        /// path. It differs from LORDEVOSettingsFileName, which ends in .txt.
        /// </summary>
        public static string LANGUAGEFILE = "FolderHelpDeskSettings";
       
        /// <summary>
        /// Names separated by "||"; splitting gives 25 entries. Both "Caller name" and "Caller
        /// Name" are listed, so a case-sensitive match accepts either spelling.
        /// </summary>
        public static string PREDEFINEDDROPDOWNIDS = "Add to KB||Caller Category||Caller Comment||Caller Email||Caller name||Caller Name||Caller phone||closed Date||Created at||Created By||Custom Status||Ticket Status||Date due||Minutes worked||Problem Category||Problem Type||Responsible||Subject||Ticket||Ticket ID||Work Description||Work descriptions||Workdescriptions0||Workdescriptions1||WorkdescriptionsCount";

        public static DataTable dtExampleData;
        public static DataTable dtExampleDataWork;



        #endregion
               
        #region Utility Functions

        /// <summary>
        /// Builds objLang from the PFHD text resource and the LCID picked by GetLCID. GetLCID reads
        /// the language file through objCommonSettings, so calling this before ReadRegSettings
        /// yields LCID 0. If anything throws, the error is reported and objLang keeps whatever it
        /// held, which is null on a first call.
        /// </summary>
        public static void setLangObject()
        {
            try
            {
                string strLngData = LORDEVOCommonCodes.Properties.Resources.PFHD.ToString();
                objLang = new cLangConstants(strLngData, GetLCID());
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Hands the path to cLORDEVOOutlookCode.AddLORDEVONwPathinHiddenField. This method has
        /// neither the LogAndCheck call nor a catch, so any exception from the folder call reaches
        /// the caller.
        /// </summary>
        public static void AddPathInFolderDescription(MAPIFolder CurrentFolder, string strNWPath)
        {
            cLORDEVOOutlookCode objCode = new cLORDEVOOutlookCode();
            objCode.AddLORDEVONwPathinHiddenField(CurrentFolder, strNWPath);
        }
        /// <summary>
        /// Only for LORDEVO Outlook Folders
        /// </summary>
        /// <param name="CurrentFolder"></param>
        /// <returns></returns>
        public static string GetPathFromFolderDescription(MAPIFolder CurrentFolder)
        {
            string strKB = "";
            try
            {
                // GetNetworkPath receives the folder together with the LORDEVOFolder constant. Any
                // exception leaves strKB as "", so callers see an empty path rather than an error.
                strKB = cCommonFunctions.GetNetworkPath(CurrentFolder, LORDEVOFolder);
            }
            catch (Exception ex)
            {  
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);   
            }           
            return strKB;
        }
        /// <summary>
        /// Reads one named value below LORDEVORegistryPath. It returns "" both when LogAndCheck
        /// refuses and when the read throws, so by the result alone a caller cannot tell a refused
        /// or failed read from an empty stored value.
        /// </summary>
        public static string GetValuesFromReg(string RegistryKey)
        {
            if (!cCommonFunctions.LogAndCheck("GetValuesFromReg", "CBCommonCodes.cCommonVariables")) return "";
            try
            {
                return cCommonFunctions.GetValuesFromReg(RegistryKey, LORDEVORegistryPath);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
        }
        /// <summary>
        /// Writes one named value below LORDEVORegistryPath. Errors are reported and swallowed, so
        /// the caller is never told that a write failed.
        /// </summary>
        public static void SetValuesToReg(string RegistryKey, object RegistryValue)
        {
            if (!cCommonFunctions.LogAndCheck("SetValuesToReg", "CBCommonCodes.cCommonVariables")) return;
            try
            {
                cCommonFunctions.SetValuesToReg(RegistryKey, RegistryValue, LORDEVORegistryPath);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Loads the four folder settings that SaveRegSettings writes, using the same registry
        /// names. objCommonSettings is created only if it is missing, but objLORDEVOOutlookFolder
        /// is replaced by a new cOutlookFolder on every call, so any other value held on the old
        /// folder object is dropped.
        /// </summary>
        public static void ReadRegSettings()
        {
            if (!cCommonFunctions.LogAndCheck("ReadSettings", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objCommonSettings == null)
                {
                    objCommonSettings = new cSettings();
                }
                objCommonSettings.objLORDEVOOutlookFolder = new cOutlookFolder();
                objCommonSettings.objLORDEVOOutlookFolder.EntrryID = GetValuesFromReg("Folder EntryID");
                objCommonSettings.objLORDEVOOutlookFolder.StoreID = GetValuesFromReg("Folder StoreID");
                objCommonSettings.objLORDEVOOutlookFolder.FolderPath = GetValuesFromReg("Folder Path");
                objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = GetValuesFromReg("NetworkPath");

            }
            catch (Exception ex)
            {
                 cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Writes back the four values ReadRegSettings loads. Each SetValuesToReg call catches its
        /// own errors, so one failed value does not stop the others. A null objCommonSettings or
        /// folder object throws while the first argument is evaluated, so nothing is written and
        /// the outer catch reports it.
        /// </summary>
        public static void SaveRegSettings()
        {
            if (!cCommonFunctions.LogAndCheck("SaveRegSettings", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                SetValuesToReg("Folder EntryID", objCommonSettings.objLORDEVOOutlookFolder.EntrryID);
                SetValuesToReg("Folder StoreID", objCommonSettings.objLORDEVOOutlookFolder.StoreID);
                SetValuesToReg("Folder Path", objCommonSettings.objLORDEVOOutlookFolder.FolderPath);
                SetValuesToReg("NetworkPath", objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);


            }
            catch (Exception ex)
            {
                 cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }        
        /// <summary>
        /// Releases the two long-lived COM references and then ends the whole process with exit
        /// code 0 through Environment.Exit, so nothing after a call to this method runs. The
        /// releases come first because there is no later point at which the Outlook objects could
        /// be let go.
        /// </summary>
        public static void ApplicationEnd()
        {            
            //Release objects.
                //used for cCreateKB,OutputItem,OutputItem
            if (bs365.cCommonFunctions.OutlookApp != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(bs365.cCommonFunctions.OutlookApp);
            }

            //used for all
            if (oufRoot != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(oufRoot);
            }
            Environment.Exit(0);
        }
        /// <summary>
        /// Makes sure the application folder exists and returns its path either way. If creation
        /// throws, the permission text is shown with [FOLDERPATH] replaced by the path and
        /// &lt;BR&gt; turned into a line break. The path is still returned even though the folder
        /// may not exist. getAppFolderPath runs outside the try, so an exception from it reaches
        /// the caller instead of the message.
        /// </summary>
        public static string SetAppFolder()
        {
            string AppFolder = bs365.cCommonFunctions.getAppFolderPath(AppFolderName);
            try
            {                
                if (!Directory.Exists(AppFolder))
                {
                    Directory.CreateDirectory(AppFolder);
                }

            }
            catch
            {
                cCommonFunctions.ShowMessageBox(strFolderPermissionMsg.Replace("[FOLDERPATH]", AppFolder).Replace("<BR>", Environment.NewLine), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);            
            }
            return AppFolder;
        }

        //get default old LORDEVO Default Properties
        public static Dictionary<string,string> GetLORDEVODefaultProperties()
        {
            if (!cCommonFunctions.LogAndCheck("GetLORDEVODefaultProperties", "LORDEVOCommonCodes.cCommonVariables")) return null;
            try
            {
                Dictionary<string, string> objDicDefaultProperty = new Dictionary<string, string>();
                objDicDefaultProperty.Add("ID", "Ticket ID");
                objDicDefaultProperty.Add("CallerName", "Caller name");
                objDicDefaultProperty.Add("CallerEmail", "Caller email");
                objDicDefaultProperty.Add("CallerPhone", "Caller phone");
                objDicDefaultProperty.Add("Subject", "Subject");
                objDicDefaultProperty.Add("Body", "Body");
                objDicDefaultProperty.Add("DATE", "DATE");
                objDicDefaultProperty.Add("Attachment", "Attachment");
                objDicDefaultProperty.Add("ProblemType", "Problem Category");
                return objDicDefaultProperty;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }

        }

        /// <summary>
        /// Prepares shared state for a process. It loads objLang if it is missing. When SetOutlook
        /// is true it also marks the process as an executable, connects to Outlook with the
        /// localized messages and, if asked, records the current user name through cRedemption.
        /// SetRedemptionUserName has no effect when SetOutlook is false.
        /// </summary>
        public static void LoadCommonVariables(bool SetOutlook, bool SetRedemptionUserName)
        {
            if (!cCommonFunctions.LogAndCheck("LoadCommonVariables", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objLang == null)
                {
                  setLangObject();
                }

                if (SetOutlook)
                { 
                  // IsExe is set before GetOutlook runs, so that call already sees the process as
                  // an executable.
                  cCommonFunctions.IsExe = true;
                  string strO2KNEEDED = objLang.LNGO2KNEEDED;
                  // The shutdown text gets ProductName in place of its <APP> placeholder. objLang
                  // must be set here: if setLangObject failed, the dereference above throws and
                  // the outer catch stops the rest of the setup, so neither GetOutlook nor the
                  // user-name step runs.
                  string strO2KMsg = "Folder HelpDesk  " + objLang.LNGSHUTDOWN.Replace("<APP>", ProductName);
                  cCommonFunctions.GetOutlook(strO2KNEEDED, strO2KMsg);
                  if (SetRedemptionUserName)
                  {
                      cRedemption objRedemption = new cRedemption();
                      // The name stored here in cCommonFunctions.CurrentUser is what WriteLockFile
                      // records as the user holding a ticket lock.
                      cCommonFunctions.CurrentUser = objRedemption.GetCurrectUserName();
                  }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Builds the install folder from the x86 Program Files path plus a fixed two-level
        /// subfolder ending in "LORDEVO Client Tool". Returns "" when LogAndCheck refuses or
        /// getProgramFilesx86 throws.
        /// </summary>
        public static string GetLORDEVOProgramFilesFolder()
        {
            string strPath = "";
            if (!cCommonFunctions.LogAndCheck("GetLORDEVOProgramFilesFolder", "LORDEVOCommonCodes.cCommonVariables")) return "";
            try
            {
                strPath = cCommonFunctions.getProgramFilesx86();
                strPath = strPath + "\\valvino.com\\LORDEVO Client Tool";
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
            return strPath;
        }

        /// <summary>
        /// Same construction as GetLORDEVOProgramFilesFolder, but the path ends in a different last
        /// folder name. It passes that method's name to LogAndCheck as well.
        /// </summary>
        public static string GetLORDEVOProgramFilesFolderv12()
        {
            string strPath = "";
            if (!cCommonFunctions.LogAndCheck("GetLORDEVOProgramFilesFolder", "LORDEVOCommonCodes.cCommonVariables")) return "";
            try
            {
                strPath = cCommonFunctions.getProgramFilesx86();
                strPath = strPath + "\\valvino.com\\Folder HelpDesk Client Tool";
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
            return strPath;
        }

        /// <summary>
        /// Commands written as numbers into the client callback file by
        /// CreateLORDEVOClientCallBack. Aliases share a number, so the file carries 4 whether a
        /// caller passes ReloadTicket or RefereshReadingPane; only cfcSelectedItem uses 6.
        /// </summary>
        public enum LORDEVOClientCallBack
        {
            HideAll = 0,
            ShowAll = 1,
            HideWeb = 2,
            ShowWeb = 3,
            ReloadTicket = 4,
            ReloadSettings = 5,
            // Other names the parts use for the same callbacks.
            HideButton = 0,
            ShowButton = 1,
            DisableOnlineTicketButton = 2,
            RegistrationUpdateNotNeeded = 2,
            EnableOnlineTicketButton = 3,
            RegistrationUpdateNeeded = 3,
            RefereshReadingPane = 4,
            ReloadLoadSettings = 5,
            cfcSelectedItem = 6,
        }
        public static void CreateLORDEVOClientCallBack(LORDEVOClientCallBack ClientCommand, string strEntryID = "")
        {
            if (!cCommonFunctions.LogAndCheck("CreateLORDEVOClientCallBack", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = strFilePath + "\\" + LORDEVOClientCallBackFile;
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }

                using (StreamWriter writer = File.CreateText(strCallBackClientFile))
                {
                    string strFileData = "";
                    if (!string.IsNullOrEmpty(strEntryID))
                    {
                        strFileData = Convert.ToInt32(ClientCommand).ToString() + "@bz365@" + strEntryID;
                    }
                    else
                    {
                        strFileData = Convert.ToInt32(ClientCommand).ToString();
                    }
                    writer.Write(strFileData);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

     
        /// <summary>
        /// Removes every file whose name starts with LORDEVOClientCallBackFile. This includes the main
        /// callback file and all per-ticket marker files, which use the same name with the ticket
        /// ID appended.
        /// </summary>
        public static void DeleteLORDEVOClientAvoidInsprcotreWriteFiles()
        {
            if (!cCommonFunctions.LogAndCheck("DeleteLORDEVOClientAvoidInsprcotreWriteFiles", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                string _folder = cCommonFunctions.getAppFolderPath(AppFolderName);
                DirectoryInfo folder = new DirectoryInfo(_folder);
                // With the "*" wildcard the search pattern becomes
                // "LORDEVOClientCallBackFile.txt*". A failure deleting one file throws out of the
                // loop and leaves the remaining files in place.
                foreach(var file in folder.GetFiles(LORDEVOCommonCodes.cCommonVariables.LORDEVOClientCallBackFile + "*"))
                {
                    file.Delete();
                }
                
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }
        /// <summary>
        /// Creates an empty marker file named LORDEVOClientCallBackFile plus the ticket ID. Only the
        /// file's existence carries meaning. An empty TicketId writes nothing.
        /// </summary>
        public static void CreateLORDEVOClientAvoidInsprcotreWriteEvent(string TicketId)
        {
            if (!cCommonFunctions.LogAndCheck("CreateLORDEVOClientAvoidInsprcotreWriteEvent", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (string.IsNullOrEmpty(TicketId))
                    return;

                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                // The ticket ID is appended after the constant's .txt extension, so ticket 1234
                // gives "LORDEVOClientCallBackFile.txt1234". The delete and exists methods below
                // build the same name, and the name must stay identical in all three.
                string strCallBackClientFile = strFilePath + "\\" + LORDEVOClientCallBackFile + TicketId;
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }

                
                    StreamWriter writer = File.CreateText(strCallBackClientFile);
                    string strFileData = "";
                    writer.Write(strFileData);
                    writer.Flush();
                    writer.Close();
                    writer = null;
                
               
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }
        /// <summary>
        /// Removes one ticket's marker file if it is present; an empty ID does nothing.
        /// </summary>
        public static void DeleteLORDEVOClientAvoidInsprcotreWriteEvent(string TicketId)
        {
            if (!cCommonFunctions.LogAndCheck("CreateLORDEVOClientAvoidInsprcotreWriteEvent", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (string.IsNullOrEmpty(TicketId))
                    return;

                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = strFilePath + "\\" + LORDEVOClientCallBackFile + TicketId;
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Tests for a ticket's marker and consumes it: when the file exists it is deleted and true
        /// is returned, so a second call for the same ticket returns false until the marker is
        /// created again. SaveTicket creates the marker just before saving the Outlook item, so the
        /// first check after that save sees it once.
        /// </summary>
        public static bool IsLORDEVOClientAvoidInsprcotreWriteEventExists(string TicketId)
        {
            if (!cCommonFunctions.LogAndCheck("CreateLORDEVOClientAvoidInsprcotreWriteEvent", "LORDEVOCommonCodes.cCommonVariables")) return false;
            try
            {
                if (string.IsNullOrEmpty(TicketId))
                    return false;

                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = strFilePath + "\\" + LORDEVOClientCallBackFile + TicketId;
                if (File.Exists(strCallBackClientFile))
                {
                    DeleteLORDEVOClientAvoidInsprcotreWriteEvent(TicketId);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return false;
            }

        }

        /// <summary>
        /// Rebuilds objdicControls from the document's text inputs, select lists and text areas, in
        /// that order. Only elements with a non-empty id are kept, and an id already present is
        /// skipped. If an input and a textarea share the id "Subject", the entry keeps type
        /// InputText. An exception part-way leaves the dictionary holding whatever was added before
        /// it.
        /// </summary>
        public static void GetControlsfromHTMLDoc(HTMLDocument HTMLDoc)
        {
            if (!cCommonFunctions.LogAndCheck("GetControlsfromHTMLDoc", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                objdicControls = new Dictionary<string, cHTMLElement>();
                IHTMLElementCollection objhtmlelementcoll = HTMLDoc.getElementsByTagName("input");
                if(objhtmlelementcoll!=null)
                {
                    if (objhtmlelementcoll.length > 0)
                    {
                        for (int intCounter = 0; intCounter <= objhtmlelementcoll.length - 1; intCounter++)
                        {
                            IHTMLElement objIHTMLElement = objhtmlelementcoll.item(intCounter);

                            // Only inputs whose Type attribute reads "text" in any letter case are
                            // taken; checkboxes, buttons and other input types are left out.
                            if (!string.IsNullOrEmpty(objIHTMLElement.id) && objIHTMLElement.getAttribute("Type").ToLower() == "text")
                            {
                                if (!objdicControls.ContainsKey(objIHTMLElement.id))
                                {
                                    cHTMLElement objHTMLControl = new cHTMLElement();
                                    objHTMLControl.Id = objIHTMLElement.id;
                                    objHTMLControl.Type = cHTMLElement.HTMLTagType.InputText;
                                    objdicControls.Add(objIHTMLElement.id, objHTMLControl);
                                }
                            }
                        }
                    }
                }

                // Select lists are taken whatever their attributes, as long as they carry an id
                // not seen before.
                objhtmlelementcoll = HTMLDoc.getElementsByTagName("select");
                if (objhtmlelementcoll != null)
                {
                    if (objhtmlelementcoll.length > 0)
                    {
                        for (int intCounter = 0; intCounter <= objhtmlelementcoll.length - 1; intCounter++)
                        {
                            IHTMLElement objIHTMLElement = objhtmlelementcoll.item(intCounter);

                            if (!string.IsNullOrEmpty(objIHTMLElement.id))
                            {
                                if (!objdicControls.ContainsKey(objIHTMLElement.id))
                                {
                                    cHTMLElement objHTMLControl = new cHTMLElement();
                                    objHTMLControl.Id = objIHTMLElement.id;
                                    objHTMLControl.Type = cHTMLElement.HTMLTagType.Select;
                                    objdicControls.Add(objIHTMLElement.id, objHTMLControl);
                                }

                            }
                        }
                    }
                }

                objhtmlelementcoll = HTMLDoc.getElementsByTagName("textarea");
                if (objhtmlelementcoll != null)
                {
                    if (objhtmlelementcoll.length > 0)
                    {
                        for (int intCounter = 0; intCounter <= objhtmlelementcoll.length - 1; intCounter++)
                        {
                            IHTMLElement objIHTMLElement = objhtmlelementcoll.item(intCounter);

                            if (!string.IsNullOrEmpty(objIHTMLElement.id))
                            {
                                if (!objdicControls.ContainsKey(objIHTMLElement.id))
                                {
                                    cHTMLElement objHTMLControl = new cHTMLElement();
                                    objHTMLControl.Id = objIHTMLElement.id;
                                    objHTMLControl.Type = cHTMLElement.HTMLTagType.TextArea;
                                    objdicControls.Add(objIHTMLElement.id, objHTMLControl);
                                }

                            }
                        }
                    }
                }

            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Reads the language code from the language file under the network path. The first two
        /// characters are dropped. The rest is kept if cValidationClient.IsNumeric accepts it and
        /// is replaced by "1" otherwise. For file text "0105" it returns "05"; for "01xx" it
        /// returns "1". Text of two characters or fewer is returned unchanged. A missing network
        /// path, a missing file or any exception gives "".
        /// </summary>
        private static string Getlanguage()
        {
            if (!cCommonFunctions.LogAndCheck("Getlanguage", "LORDEVOCommonCodes.cSettings")) return "";
            try
            {
                string strLanguage = "";
                // Without a network path there is no folder to look in, so "" is returned and
                // GetLCID falls back to 0.
                if (string.IsNullOrEmpty(objCommonSettings.objLORDEVOOutlookFolder.NetworkPath))
                {
                    return "";
                }
                string strLangFilePath = objCommonSettings.objLORDEVOOutlookFolder.NetworkPath + "\\" + LANGUAGEFILE;
                if (File.Exists(strLangFilePath))
                {
                    strLanguage = File.ReadAllText(strLangFilePath);

                    if (strLanguage.Length > 2) // first 2 chars is file version
                    {
                        strLanguage = strLanguage.Substring(2);
                        cValidationClient objValid = new cValidationClient();
                        if (!objValid.IsNumeric(strLanguage) || strLanguage == "")
                        {
                            strLanguage = "1";
                        }
                    }
                    return strLanguage;
                }
                return "";
            }
            catch 
            {
                return "";
            }
        }
        /// <summary>
        /// Turns the language file's code into an LCID. An empty code becomes 0, which
        /// GetLCIDfromlocalLanguage maps to 0 through its default case. A code Convert.ToInt32
        /// cannot parse, such as the two-character text "ab", throws and also yields 0. The code
        /// "05" parses to 5 and gives 1043.
        /// </summary>
        private static int GetLCID()
        {
            if (!cCommonFunctions.LogAndCheck("GetLCID", "LORDEVOCommonCodes.cSettings")) return 0;
            try
            {
                int intLanguageCode;
                string strLanguage = "";
                strLanguage = Getlanguage();
                if (string.IsNullOrEmpty(strLanguage))
                {
                    intLanguageCode = 0;
                }
                else
                {
                    intLanguageCode = Convert.ToInt32(strLanguage);
                }
                int intLCID = GetLCIDfromlocalLanguage(intLanguageCode);
                return intLCID;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return 0;
            }
        }

        /// <summary>
        /// Selects which remembered answer WriteRegNoRemainder and ReadRegNoRemainder use.
        /// TicketOpenConfirmation and NewFreshDeskPlus both hold 4, so they reach the same case as
        /// OpenTicket.
        /// </summary>
        public enum DisplayMessageType
        {
            PROBLEMTYPE = 0,
            STATUS = 1,
            CALLERCATEGORY = 2,
            RESPONSIBLE = 3,
            OpenTicket = 4,
            // Other names the parts use for the same messages.
            IncidentType = 0,
            TicketCloseConfirmation = 1,
            Category = 2,
            AssignResponsibility = 3,
            TicketOpenConfirmation = 4,
            NewFreshDeskPlus = 4
        }

        /// <summary>
        /// Stores a remembered answer under a registry name chosen by type: 0 goes to
        /// "ProblemTypeRemember", 1 to "StatusRemember", 2 to "CallerCategoryRemember", 3 to
        /// "ResponsibleRemember" and 4 to "OpenTicket". A value outside 0 to 4 leaves the name
        /// empty, and nothing is written. ReadRegNoRemainder uses the same table, so a change must
        /// be made in both.
        /// </summary>
        public static void WriteRegNoRemainder(DisplayMessageType iType, string iValue)
        {
            if (!cCommonFunctions.LogAndCheck("WriteRegNoRemainder", "FolderHelpDeskClientTool.frmFHDHTML")) return;
            try
            {
                string Regkey = "";
                switch (iType)
                {
                    case DisplayMessageType.PROBLEMTYPE:
                        {
                            Regkey = "ProblemTypeRemember";
                            break;
                        }
                    case DisplayMessageType.STATUS:
                        {
                            Regkey = "StatusRemember";
                            break;
                        }
                    case DisplayMessageType.CALLERCATEGORY:
                        {
                            Regkey = "CallerCategoryRemember";
                            break;
                        }
                    case DisplayMessageType.RESPONSIBLE:
                        {
                            Regkey = "ResponsibleRemember";
                            break;
                        }
                    case DisplayMessageType.OpenTicket:
                        {
                            Regkey = "OpenTicket";
                            break;
                        }
                }

                if (Regkey != "")
                {
                    SetValuesToReg(Regkey, iValue);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }
        /// <summary>
        /// Reads the answer stored by WriteRegNoRemainder, using the same type-to-name table. An
        /// unknown type, a refused LogAndCheck or an error all give "", which
        /// DisplayReminderMessage treats as no remembered answer.
        /// </summary>
        public static string ReadRegNoRemainder(DisplayMessageType iType)
        {
            if (!cCommonFunctions.LogAndCheck("ReadRegNoRemainder", "LORDEVOCommonCodes.cCommonVariables")) return "";
            try
            {
                string Regkey = "";
                switch (iType)
                {
                    case DisplayMessageType.PROBLEMTYPE:
                        {
                            Regkey = "ProblemTypeRemember";
                            break;
                        }
                    case DisplayMessageType.STATUS:
                        {
                            Regkey = "StatusRemember";
                            break;
                        }
                    case DisplayMessageType.CALLERCATEGORY:
                        {
                            Regkey = "CallerCategoryRemember";
                            break;
                        }
                    case DisplayMessageType.RESPONSIBLE:
                        {
                            Regkey = "ResponsibleRemember";
                            break;
                        }
                    case DisplayMessageType.OpenTicket:
                        {
                            Regkey = "OpenTicket";
                            break;
                        }
                }

                if (Regkey != "")
                {
                    return GetValuesFromReg(Regkey);
                }
                return "";
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
        }

        /// <summary>
        /// Asks a yes/no question unless an answer was remembered earlier. With nothing stored, it
        /// shows frmMessageBox with the remember option and returns its BoxResult. With a stored
        /// answer, it returns that number without showing anything, and text that does not parse
        /// returns 0. For example, after a call where CheckStatus was true and the answer was 1,
        /// the registry holds "1" and later calls return 1 at once.
        /// </summary>
        public static int DisplayReminderMessage(DisplayMessageType iType, string Msg)
        {
            if (!cCommonFunctions.LogAndCheck("DisplayReminderMessage", "LORDEVOCommonCodes.cCommonVariables")) return 0;
            try
            {
                string iValue;
                string strBoxResult = "";
                iValue = ReadRegNoRemainder(iType);
                if (string.IsNullOrEmpty(iValue))
                {
                    bs365.Forms.frmMessageBox frmMsgBox = new bs365.Forms.frmMessageBox(objLang.LNGREMEMBEROPTION,objLang.LNGYES,objLang.LNGNO, Msg, Resources.LORDEVO_32bit);    
                    frmMsgBox.ShowDialog();
                    if (frmMsgBox.CheckStatus)
                    {
                        if (frmMsgBox.BoxResult == 1)
                        {
                            strBoxResult = "1";
                        }
                        else if (frmMsgBox.BoxResult == 0)
                        {
                            strBoxResult = "0";
                        }
                        else
                        {
                            strBoxResult = "";
                        }
                        // Results other than 1 and 0 are stored as "", and an empty stored value
                        // is read as no remembered answer, so the question is asked again next
                        // time.
                        WriteRegNoRemainder(iType, strBoxResult);
                    }
                    return frmMsgBox.BoxResult;
                }
                else
                {
                    int intResult = 0;
                    try
                    {
                        intResult = Convert.ToInt32(iValue);
                    }
                    catch
                    {
                    }
                    return intResult;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return 0;
            }

        }

        #endregion

        #region Sync

        public const string ClientToolVersionFileName = "ClientToolVersionFile.txt";
        public const string CheckClienttoolVersion = "CheckClienttoolVersion";

        public const string LORDEVOKbaseEntries = "LORDEVOKbaseEntries.txt";
        /// <summary>
        /// Base name of the result file that CallLORDEVOSingleRequest waits for. The request passed
        /// to the sync program is this name with the message number appended.
        /// </summary>
        public const string LORDEVOSingleRequest = "LORDEVOSingleRequest.txt";

        /// <summary>
        /// The members start at 1, so the default value 0, which objSearchDataType holds until it
        /// is assigned, is not one of the named members.
        /// </summary>
        public enum SearchDataType
        {
            FHString = 1,
            FHInt = 2,
            FHDate = 3,
        }


        public const string ErrorMessageToolbar = "LORDEVO Common Codes";

        #endregion

        #region Application

        public const string strOldAccessDBName = "PFHelpDesk.mdb";
        public const string strAccessDBName = "FolderHelpDesk.mdb";
        public const string strSQLScriptName = "FHDDB.sql";
        public const string strSQLDBName = "FolderHelpDeskSQL";
        public const string CallerSeparator = "@~@";
        
        public const string BaseKey = @"Software\Taltadex.nu";
        public const string ProductName = "Folder HelpDesk";
        public const string LORDEVOFolder = "LORDEVOFolder";

        public const string OSKBASESTOREID = "KBaseStoreID";
        public const string OSKBASEENTRYID = "KBaseEntryID";
        public const string CheckKey = "LORDEVO";

        //Received folder
        public const string LORDEVO_RECEIVED_FOLDER_NAME = "Received";
        //Sent Folder
        public const string LORDEVO_SENT_FOLDER_NAME = "Sent";

        //outlook ticket class
        public const string HDTICKETCLASS = "IPM.Post";
        public const string FLAGMESSAGE = "Folder is being monitored by Folder HelpDesk";
        public const string OLDFLAGMESSAGE = "Folder is being monitored by Folder HelpDesk for Outlook";
        public const string QUEUED_FLAG = "Queued...";
        public const string KBTICKETCLASS = "IPM.Post.HelpdeskKBArticle";
        public const string AppFolderName = "LORDEVO";
        public const string LORDEVOSettingsExe = "LORDEVOSettings.exe";        
        public const string SelteRexUpdater = "SelteRexUpdater.exe";
        public const string LORDEVOSyncCallBack = "LORDEVOSyncCallBack.txt";
        public const string LORDEVOCallbackAddProblemType = "LORDEVOCallbackAddProblemType.txt";
        public const string LORDEVOCallbackAddStatus = "LORDEVOCallbackAddStatus.txt";
        public const string LORDEVOCallbackAddCallerCategory = "LORDEVOCallbackCallerCategory.txt";
        public const string LORDEVOCallbackAddResponsible = "LORDEVOCallbackAddResponsible.txt";
        public const string LORDEVOCallbackAddCaller = "LORDEVOCallbackAddCaller.txt";
        public const string LORDEVOCallbackSaveTicket = "LORDEVOCallbackSaveTicket.txt";
        public const string LORDEVOClientCallBackFile = "LORDEVOClientCallBackFile.txt";
        /// <summary>
        /// Every registry read and write made by the helpers in this class goes under this subkey.
        /// </summary>
        public const string LORDEVORegistryPath = @"Software\taltadex.nu\PFHelpDesk";
        public const string strSQLConnectionText = "DBConnection.txt";

        public const string strUnInstallOldClientTool = "UnInstallOldClientTool";
        public const string strInstallNewClientTool = "InstallNewClientTool";
        public const string LORDEVOSettingsFileName = "FolderHelpDeskSettings.txt";
        public const string LORDEVOChangedSettingsFileName = "FolderHelpDeskChangedSettings.txt";
        public const string LORDEVOClientAvoidInspectorWrite = "LORDEVOClientAvoidInspectorWrite";
        /// <summary>
        /// Same folder name that GetLockFolder appends as a literal.
        /// </summary>
        private const string LockFolder = "LockedTickets";
        public const string ClientHTMLBOdyCallBack = "ClientHTMLBOdyCallBack.txt";
        public const string AvoidChangeEvent = "AvoidChangeEvent.txt";
        public const string StopAvoidingChangeEvent = "StopAvoidingChangeEvent.txt";

        public const string ClientMovetoConverted = "ClientemailConvertedmove.txt";
        #endregion

        #region Constant string
        public const string SharingFromLable1Para1 = "With Folder HelpDesk a team can organize and share incident tickets. The tickets are shown in Outlook for all users and can be managed there.";

        public const string SharingFromLable2Para1 = "Please select how you want to share tickets and settings. Folder HelpDesk supports all versions of Access and SQL Server. When you select the Access alternative Folder HelpDesk will create the database for you in the Folder HelpDesk server folder. If you prefer the SQL Server option you need to have your own SQL Server, in-house or hosted.";
        public const string SharingOptionsAccessTextPara1 = "The data will be stored in an Access database in the Folder HelpDesk network folder.";
        public const string SharingOptionsSQLTextPara1 = "The data will be stored in an SQL Server database. You may either configure an existing SQL Server database or let Folder HelpDesk create a new one.";

        public const string strDuplicateNameSuffix = "@--@";

        public const string strAttachmentFolder = "Attachments";
        /// <summary>
        /// Contains the [FOLDERPATH] placeholder and the &lt;BR&gt; marker. SetAppFolder and
        /// GetLockFolder replace them with the path and a line break before showing the text.
        /// </summary>
        public const string strFolderPermissionMsg = "You do not have write permission at [FOLDERPATH].<BR>Please get write permission from your network admin and try again.";

        #endregion

        #region Get Set Variables
        /// <summary>
        /// Reorders the FAQ templates by TemplateTitle. It builds a new dictionary from the sorted
        /// pairs and replaces DicList with it; keys and values are kept. With a null settings
        /// object or a null FAQ list nothing happens.
        /// </summary>
        public static void sortFAQbyTitle()
        {
            if (!cCommonFunctions.LogAndCheck("sortFAQbyTitle", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objCommonSettings != null)
                {
                    if (objCommonSettings.objFAQs != null)
                    {
                        //Sort in alphabetical order
                        objCommonSettings.objFAQs.DicList = objCommonSettings.objFAQs.DicList.OrderBy(F => F.Value.TemplateTitle).ToDictionary(F => F.Key, F => F.Value);
                    }
                }            
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }
    

        /// <summary>
        /// Deletes any old result file and runs the sync executable with the file name followed by
        /// the numeric message code, for example "LORDEVOSingleRequest.txt" + 136 for
        /// CheckRegistration. It then reads and removes whatever file the executable left behind.
        /// Returns "" when no file was produced or it could not be read.
        /// </summary>
        public static string CallLORDEVOSingleRequest(LORDEVOSynchSendMessage MessageType)
        {
            if (!cCommonFunctions.LogAndCheck("CallLORDEVOSingleRequest", "LORDEVOCommonCodes.cCommonVariables")) return "";
            string FileResult = "";
            string strAppFolder = cCommonFunctions.getAppFolderPath(AppFolderName);
            string strRequestPath = strAppFolder + "\\" + LORDEVOSingleRequest;
            // Clearing the old result before the call means a file found afterwards was left by
            // this request, not by an earlier one.
            if (File.Exists(strRequestPath))
            {
                File.Delete(strRequestPath);
            }

            cLORDEVO13 objLORDEVO13 = new cLORDEVO13();
            objLORDEVO13.CallLORDEVOSyncexe(LORDEVOSingleRequest + Convert.ToInt32(MessageType),true);

            if (File.Exists(strRequestPath))
            {
                // A failed read leaves the result "". A file whose delete fails is removed by the
                // opening delete of the next call.
                try
                {
                    FileResult = File.ReadAllText(strRequestPath);
                    File.Delete(strRequestPath);
                }
                catch
                {
                }
            }
            return FileResult;
        }
        #endregion Get Set Variables

        #region General


        /// <summary>
        /// Remove bad script from HTML
        /// </summary>
        /// <param name="HTMLBody"></param>
        /// <returns></returns>
        public static string RemoveBadScript(
            string HTMLBody)
        {
            try
            {
                string strStyle1 = "<style type='text/css'>p{margin: 0px; padding: 0px;}</style>";
                string strStyle2 = "<style type=text/css>p{margin: 0px; padding: 0px;}</style>";
                string strStyle3 = "<style type=\"text/css\">p{margin: 0px; padding: 0px;}</style>";
                string strRemoveStyle7 = "<STYLE type='text/css'>p{ margin-bottom: -20 }.style3 {font-family: Verdana;font-size: x-small;}</STYLE>";
                string strRemoveStyle8 = "<style type='text/css'>p{ margin-bottom: -20 }.style3 {font-family: Verdana;font-size: x-small;}</style>";
                string strRemoveStyle9 = "<STYLE type=text/css>p{ margin-bottom: -20 }.style3 {font-family: Verdana;font-size: x-small;}</STYLE>";
                string strRemoveStyle10 = "<style type=text/css>p{ margin-bottom: -20 }.style3 {font-family: Verdana;font-size: x-small;}</style>";
                string strRemoveStyle11 = "<STYLE>p{ margin-bottom: -20 }</STYLE>";
                string strRemoveStyle12 = "<style>p{ margin-bottom: -20 }</style>";

                string strRemoveStyle14 = "margin-bottom: -20";

                // Replace is case-sensitive, hence the upper- and lower-case copies of each block.
                // The whole blocks are removed before the bare margin text is rewritten. Every
                // block contains "margin-bottom: -20", so rewriting first would change the blocks
                // and these exact matches would no longer find them.
                HTMLBody = HTMLBody.Replace(strRemoveStyle7, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle8, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle9, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle10, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle11, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle12, "");
                HTMLBody = HTMLBody.Replace(strRemoveStyle14, "margin-bottom: 0");

                // The body is lower-cased before the search, and all three styles are already
                // lower case, so an existing copy in any letter case is found. Running the method
                // again does not add the style twice.
                if (HTMLBody.ToLower().IndexOf(strStyle1) < 0 && HTMLBody.ToLower().IndexOf(strStyle2) < 0 && HTMLBody.ToLower().IndexOf(strStyle3) < 0)
                {
                    HTMLBody = strStyle1 + HTMLBody;
                }
            }
            catch
            {
            }
            return HTMLBody;
        }

        /// <summary>
        /// Text written into the "SavingTicket" user property by SaveTicket while a ticket without
        /// an ID is being saved.
        /// </summary>
        private const string strTicketInProcess = "Saving Ticket";

        #endregion

            /// <summary>
            /// Rewrites a ticket's post item body with the mail history built from stored mails. It
            /// does nothing when the SaveMailHistoryInTicketBody setting is 0, when the item's
            /// Subject cannot be read or gives no ticket ID through cOutput.TicketIDOfMessage, when
            /// the history is empty, or when no item in oufRoot matches. The setting lookup sits
            /// outside any try block, so an exception there reaches the caller.
            /// </summary>
            public static void BuildHistory(object item)
            {
                if (objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) == 0)
                    return;

                string strOriginalTicketID = "";
                try
                {
                    // dynamic lets any Outlook item type supply Subject. An item that has none
                    // throws here, and the empty ID then ends the method.
                    strOriginalTicketID = ((dynamic)item).Subject;
                }
                catch
                {
                }
                strOriginalTicketID = cOutput.TicketIDOfMessage(strOriginalTicketID);

                if (string.IsNullOrEmpty(strOriginalTicketID))
                {
                    return;
                }

                cStoredMails objcStoredMails = new cStoredMails();

                string strHistory = objcStoredMails.BuildTicketMailHistory(strOriginalTicketID);
                if (!string.IsNullOrEmpty(strHistory))
                {
                    Outlook._PostItem PostItem = null;
                    try
                    {
                        // Items.Find with a [Ticket ID] filter returns the first matching item. A
                        // failing search, or a match that is not a post item, leaves PostItem
                        // null, and the history is not written.
                        PostItem = oufRoot.Items.Find("[Ticket ID] ='" + strOriginalTicketID + "'") as Outlook._PostItem;
                    }
                    catch
                    {
                    }
                    if (PostItem != null)
                    {
                        PostItem.HTMLBody = strHistory;
                        PostItem.Save();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PostItem);
                    }
                }

            }

        /// <summary>
        /// Returns the LockedTickets folder under the network path, after passing that path through
        /// cCommonFunctions.ClearEndSlash, and creates the folder if needed. It returns "" when the
        /// folder cannot be created, after showing the permission message, and when any other error
        /// occurs.
        /// </summary>
        public static string GetLockFolder()
        {
            try
            {
                string strLockFolder = cCommonFunctions.ClearEndSlash(objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);
                strLockFolder += "\\LockedTickets";

                if (!Directory.Exists(strLockFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(strLockFolder);
                    }
                    catch
                    {
                        cCommonFunctions.ShowMessageBox(strFolderPermissionMsg.Replace("[FOLDERPATH]", strLockFolder).Replace("<BR>", Environment.NewLine), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return "";
                    }
                }

                DirectoryInfo infosub = new DirectoryInfo(strLockFolder);
                infosub.Refresh();
                return strLockFolder;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
        }
        /// <summary>
        /// Claims a ticket by writing &lt;TicketId&gt;.txt into the lock folder, replacing any
        /// earlier lock file for that ticket. When the lock folder is unavailable, GetLockFolder
        /// gives "", Directory.Exists("") is false, and the method returns without writing.
        /// </summary>
        public static void WriteLockFile(string TicketId, string Subject)
        {
            try
            {
                string strLockFolder = GetLockFolder();
                if (!Directory.Exists(strLockFolder))
                {
                   return;
                }

                strLockFolder = strLockFolder +"\\" + TicketId + ".txt";
                if (File.Exists(strLockFolder))
                {
                    File.Delete(strLockFolder);
                }

                StringBuilder objLock = new StringBuilder();
              

                // Encoding.Unicode writes UTF-16, so anything that displays the lock text has to
                // decode it that way. The four lines are labelled with objLang texts: locking
                // user, ticket ID, subject and time.
                StreamWriter writer = new StreamWriter(strLockFolder, false, Encoding.Unicode);
                objLock.Append(objLang.LNGLOCKEDBY + ": " + cCommonFunctions.CurrentUser + Environment.NewLine);
                objLock.Append(objLang.LNGTICKETID + ": " + TicketId + Environment.NewLine);
                objLock.Append(objLang.LNGSUBJECT + ": " + Subject + Environment.NewLine);
                // DateTime.Now.ToString() uses the current culture, so the format of the date line
                // depends on the machine that wrote the lock.
                objLock.Append(objLang.LNGDATE + ": " + DateTime.Now.ToString());

                writer.Write(objLock.ToString());
                writer.Flush();
                writer.Close();
                writer = null;
      
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Reports a lock purely by whether the file exists, so it returns true for a lock written
        /// by the same user too. The file's content is never read here.
        /// </summary>
        public static bool IsTicketLocked(string TicketId)
        {
            try
            {
                string strLockFile = GetLockFolder() + "\\"+ TicketId +".txt";
                
                if (System.IO.File.Exists(strLockFile))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                
                return false;  
            }
        }

        /// <summary>
        /// Deletes the lock file of every ticket in ReadOnlyTikcetsList and then empties the list.
        /// The clear comes after the loop because changing a dictionary while enumerating its Keys
        /// throws; DeleteLockFile does not touch the dictionary.
        /// </summary>
        public static void FlushLockFiles()
        {
            if (!cCommonFunctions.LogAndCheck("FlushLockFiles", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (ReadOnlyTikcetsList != null)
                {
                    var TicketsList = ReadOnlyTikcetsList.Keys;
                    foreach (string TicketId in TicketsList)
                    {
                        
                           DeleteLockFile(TicketId);
                    }
                    ReadOnlyTikcetsList.Clear();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }      
        }
        /// <summary>
        /// Removes &lt;TicketId&gt;.txt from the lock folder if it exists; a missing file is not an
        /// error.
        /// </summary>
        public static void DeleteLockFile(string TicketId)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteLockFile", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {

                string strLockFile = GetLockFolder() + "\\" + TicketId + ".txt";
                if (System.IO.File.Exists(strLockFile))
                {
                   
                    System.IO.File.Delete(strLockFile);
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Builds the starting HTML for a new ticket from the NewHTML setting, or from
        /// cHTMLCreator.DefaultNewHTML when the trimmed setting is empty. [BODY] and [BLANK] become
        /// line breaks, and the subject and caller placeholders are removed, so
        /// "&lt;p&gt;[SUBJECT]&lt;/p&gt;[BODY]" becomes "&lt;p&gt;&lt;/p&gt;&lt;br&gt;". Any error
        /// returns "".
        /// </summary>
        public static string GetNewTicketHTML()
        {
            try
            {
                string strTicketSettings = objCommonSettings.OtherSettings.GetValue("NewHTML", cCommonVariables.PropertyDataType.dtString);

                // Trim runs before the empty test, so a setting that holds only spaces also falls
                // back to the default template.
                strTicketSettings = strTicketSettings.Trim();
                if (string.IsNullOrEmpty(strTicketSettings))
                {
                    strTicketSettings = cHTMLCreator.DefaultNewHTML();
                }

                strTicketSettings = strTicketSettings.Replace("[BODY]", "<br>");
                strTicketSettings = strTicketSettings.Replace("[BLANK]", "<br>");
                strTicketSettings = strTicketSettings.Replace("[SUBJECT]", "");
                strTicketSettings = strTicketSettings.Replace("[CALLERNAME]", "");
                strTicketSettings = strTicketSettings.Replace("[CALLEREMAIL]", "");
                strTicketSettings = strTicketSettings.Replace("[CALLERCATEGORY]", "");

                return strTicketSettings;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// When Client tool is running it will save data to file and then the file is monitore,
        /// if once file data is read and saved in the item, file is destroyed
        /// </summary>
        /// <param name="entryID"></param>
        /// <param name="HTMLBody"></param>

        public static void LORDEVOClientBodyUpdateCallBack(string entryID, string HTMLBody)
        {
            if (!cCommonFunctions.LogAndCheck("CreateLORDEVOClientAvoidInsprcotreWriteEvent", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (string.IsNullOrEmpty(entryID))
                    return;

                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = Path.Combine(strFilePath, ClientHTMLBOdyCallBack);
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }

                StreamWriter writer = File.CreateText(strCallBackClientFile);
                // The file holds the entry ID, then "@bz365@", then the whole HTML body. There is
                // a single shared file, so a newer call replaces a body that has not yet been
                // picked up.
                string strFileData = entryID + "@bz365@" + HTMLBody;
                writer.Write(strFileData);
                writer.Flush();
                writer.Close();
                writer = null;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        public static void LORDEVOClientMoveemailtoConverted(string entryID, MAPIFolder RootFolder)
        {
            if (!cCommonFunctions.LogAndCheck("LORDEVOClientMoveemailtoConverted", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (string.IsNullOrEmpty(entryID))
                    return;

                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = Path.Combine(strFilePath, ClientMovetoConverted);
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }

                StreamWriter writer = File.CreateText(strCallBackClientFile);
                string strFileData = entryID + "@bz365@" + RootFolder.EntryID + "@bz365@" + RootFolder.StoreID;
                writer.Write(strFileData);
                writer.Flush();
                writer.Close();
                writer = null;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Writes "Start" into AvoidChangeEvent.txt when StopIgnoringChangeEvent is false, or
        /// "Stop" into StopAvoidingChangeEvent.txt when it is true. Start and stop use separate
        /// files, so writing one leaves a pending file of the other kind untouched.
        /// </summary>
        public static void AvoidChangeEventinClientTool(bool StopIgnoringChangeEvent)
        {
            if (!cCommonFunctions.LogAndCheck("AvoidChangeEventinClientTool", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                string strPath = "Start";
                string strFileName = AvoidChangeEvent;
                if (StopIgnoringChangeEvent)
                {
                    strFileName = StopAvoidingChangeEvent;
                    strPath = "Stop";
                }
                string strFilePath = cCommonFunctions.getAppFolderPath(AppFolderName);
                string strCallBackClientFile = Path.Combine(strFilePath, strFileName);
                if (File.Exists(strCallBackClientFile))
                {
                    File.Delete(strCallBackClientFile);
                }

                StreamWriter writer = File.CreateText(strCallBackClientFile);
                
                writer.Write(strPath);
                writer.Flush();
                writer.Close();
                writer = null;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Serializes a cLORDEVOTicketAction to JSON and hands it to the sync process through the
        /// LORDEVOCallbackSaveTicket callback file. Returns true when ObjPost is null and nothing is
        /// queued, and false only when the item's ID cannot be read or an exception occurs.
        /// </summary>
        public static bool CreateTicketSyncSaveCallBack(LORDEVOSynchSendMessage Action, ref Outlook._PostItem ObjPost
            , bool blnNewTicket = false, bool isKanbanBoardUpdate = false)
        {
            if (!cCommonFunctions.LogAndCheck("CreateTicketSyncSaveCallBack", "LORDEVOCommonCodes.cCommonVariables")) return false;
            try
            {
                if (ObjPost == null)
                {
                    return true;
                }
                cSendMessagetoLORDEVOSynch objAddinsync = new cSendMessagetoLORDEVOSynch();
                cLORDEVOTicketAction objAction = new cLORDEVOTicketAction();
                objAction.ActionType = Action;
                if (ObjPost != null)
                {
                    try
                    {
                        // For DeleteTicket, the EntryID field carries the item's "Ticket ID" user
                        // property instead of the Outlook entry ID; every other action sends
                        // ObjPost.EntryID. Reading either one can throw, and then false is
                        // returned with nothing queued.
                        if (objAction.ActionType == cCommonVariables.LORDEVOSynchSendMessage.DeleteTicket)
                        {
                            cOutlookCode ObjOutlook = new cOutlookCode();
                            objAction.EntryID = (string)ObjOutlook.getOutlookItemUserPropety(ObjPost, "Ticket ID", 0, OlUserPropertyType.olText);
                        }
                        else
                        {
                            objAction.EntryID = ObjPost.EntryID;
                        }
                        
                    }
                    catch
                    {
                        return false;
                    }
                }

                // SaveTicket reads these same two flags: IsNewTicket can trigger the new-ticket
                // notification, and IsKanbanBoardUpdate suppresses the client reload request.
                objAction.IsKanbanBoardUpdate = isKanbanBoardUpdate;
                objAction.IsNewTicket = blnNewTicket;
              
                // JavaScriptSerializer writes the action's public properties, which SaveTicket
                // later reads as EntryID, ActionType, IsNewTicket and IsKanbanBoardUpdate. true is
                // returned once CreateLORDEVOSynchCallBack returns.
                JavaScriptSerializer serializer = new JavaScriptSerializer();                
                string json = serializer.Serialize(objAction);
                
                objAddinsync.CreateLORDEVOSynchCallBack(LORDEVOCallbackSaveTicket, json);
               
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return false;
            }
        }

        /// <summary>
        /// Message numbers exchanged with the sync program; CallLORDEVOSingleRequest appends the
        /// number to its request file name. The primary names run from 110 to 140, one per number,
        /// and 141 to 149 each have a single name.
        /// </summary>
        public enum LORDEVOSynchSendMessage
        {
            Settings = 110,
            Statistics = 111,
            SearchClosed = 112,
            DeleteTicket = 113,
            CopyTicket = 114,
            PrintMutiple = 115,
            RetrieveOnlineTickets = 116,
            MassEmail = 117,
            RTFTickets = 118,
            LORDEVOSearch = 119,
            SaveTicket = 120,
            EditTicket = 121,
            CloseTicket = 122,
            ReLoadSettingfromJSon = 123,
            SaveJsonSettings = 124,
            PickKBase = 125,
            PickCaller = 126,
            PickEmailMonitor = 127,
            CallMaintenance = 128,
            UpdateUserProperties = 129,
            GetKBaseFolderPath = 130,
            ManaulEmailToCaller = 131,
            ManaulEmailToResponsible = 132,
            FAQReplay = 133,
            ForwardTicket = 134,
            PrintSingleTicket = 135,
            CheckRegistration = 136,
            ShowRegistration = 137,
            CreateTicket = 138,
            OpenTicket = 139,
            StopLORDEVOSync = 140,
            // Other names the add-in, the settings program and the sync program use for the same
            // messages (the number is what travels between them).
            ShowConfiguration = 110,
            LORDEVOSettings = 110,
            ShowStatisitics = 111,
            CallExcelReport = 111,
            ShowSearchClosedTickesScreen = 112,
            SearchClosedTickets = 112,
            delete = 113,
            DeleteLORDEVOTicketOutlookItem = 113,
            CopySelectedTicket = 114,
            ShowPrintMutipleTicketForm = 115,
            PrintMultiplieTickets = 115,
            ShowGetOnlineTicketForm = 116,
            GetOnlineTickets = 116,
            ShowMassEmailForm = 117,
            ShowSearchTicketForm = 119,
            GetOpenTickets = 119,
            SAVE = 120,
            save = 120,
            SaveTicketFromRENTERABoard = 120,
            LORDEVOSynchCloseTicket = 122,
            LORDEVOSaveJSOnSettings = 124,
            StartCompareFilesintoLORDEVORoot = 124,
            GetKbaseFolder = 125,
            GetRecipientEmailAddress = 126,
            PickLiveMonitorFolders = 127,
            SynchSendMessageClient = 127,
            ShowMaintenance = 128,
            Maintenance = 128,
            UpdateChangedSettings = 129,
            ChangedSetting = 129,
            ReturnGetKBaseFolderPath = 130,
            LORDEVOSynchSENDMAILCALLER = 131,
            LORDEVOSynchSENDMAILRESPONSIBLE = 132,
            LORDEVOSynchFAQREPLY = 133,
            LORDEVOSynchFORWARD = 134,
            LORDEVOSynchPRINTTICKET = 135,
            Registration = 136,
            SettingsLoad = 136,
            RegistrationShareForm = 137,
            SettingsLoad_True = 137,
            CreateTicketFromSelected = 138,
            SaveOpenTicketsAndClose = 140,
            // Messages of their own.
            SAVECLOSE = 141,
            LORDEVOMoveItemBackandForth = 142,
            SearchTicket = 143,
            ReturnSearchTicket = 144,
            ParkTicket = 145,
            ReminderMessageDissmissed = 146,
            ReminderMessageNew = 147,
            ReminderMessageParked = 148,
            ReminderMessageReminder = 149
        }

        /// <summary>
        /// Type hint passed to OtherSettings.GetValue; every alias falls on one of the values 0 to
        /// 3.
        /// </summary>
        public enum PropertyDataType
        {
            dtString = 0,
            dtInteger = 1,
            dtBoolean = 2,
            dtDate = 3,
            // Other names the parts use for the same types (pdtText: its callers read whole
            // numbers through it; EncryptedBinary: its caller reads the ticket template text).
            String = 0,
            Str = 0,
            StringType = 0,
            Text = 0,
            pdtString = 0,
            EncryptedBinary = 0,
            Integer = 1,
            Int = 1,
            IntType = 1,
            IntegerType = 1,
            Number = 1,
            Num = 1,
            pdtInteger = 1,
            pdtText = 1,
            Boolean = 2,
            pdtBoolean = 2,
            DateTime = 3
        }

        public static bool MakeTicketUnRead = false;

        /// <summary>
        /// Maps a stored number to AttachmentType: 1 gives SentEmail, 2 gives ReceivedEmail, and
        /// every other value, including 0, negatives and anything above 2, gives TicketAttachment.
        /// For 0 to 2 this matches the enum's own numbers.
        /// </summary>
        public static AttachmentType AttachmentTypefromInt(int intvalue)
        {
            if (intvalue == 1)
            {
                return AttachmentType.SentEmail;
            }
            else if (intvalue == 2)
            {
                return AttachmentType.ReceivedEmail;
            }
            else
            {
                return AttachmentType.TicketAttachment;
            }
        }
      
        /// <summary>
        /// Pending notification mail shared across calls. When SaveTicket closes a ticket, it
        /// passes this field by ref to cRedemption.SendSafeEmail, then releases and clears it.
        /// </summary>
        public static Microsoft.Office.Interop.Outlook._MailItem ouiMailNotification = null;
      
        /// <summary>
        /// Saves the ticket behind the Outlook post item named by objAction.EntryID. It reads the
        /// item into a cTicket and saves it to the database. A close then adds an optional KB
        /// article, deletes the item and sends the pending notification. Any other action writes
        /// the Ticket ID, stored mails, optional history body and Ticket property, saves, may
        /// notify, and asks the client to reload. A null action, an empty entry ID, an unreadable
        /// item or a failed ReadFromOutlook ends it early with nothing saved.
        /// </summary>
        public static void SaveTicket(cLORDEVOTicketAction objAction)
        {
            if (!cCommonFunctions.LogAndCheck("SaveTicket", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                frmCommonSplash showFrm = null;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                if (objAction != null)
                {
                    string strTicketID;
                    string strEntryID = objAction.EntryID;
                    cOutlookCode objout = new cOutlookCode();
                    if (!String.IsNullOrEmpty(strEntryID))
                    {
                        Outlook._PostItem OutlookItem = null;
                        try
                        {
                            // A failed lookup leaves OutlookItem null, and the method ends without
                            // saving.
                            OutlookItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID) as Outlook._PostItem;
                        }
                        catch
                        {
                        }
                        if (OutlookItem != null)
                        {
                            cTicket objTicket = new cTicket();
                            if (!objTicket.ReadFromOutlook(OutlookItem, false, "SaveTicket"))
                            {
                                return;
                            }
                            bool blnUpdateIsSavingTicketFlag = false;
                            // An empty TicketID marks a ticket that is not yet in the database.
                            // The first save that finds no "SavingTicket" property sets it and
                            // records that in blnUpdateIsSavingTicketFlag. A later save that finds
                            // it already set does not, so only that first save counts as the
                            // ticket's creation for stored mails and the notification.
                            if (string.IsNullOrEmpty(objTicket.TicketID))
                            {
                                string strIsSavingFlag = "";
                                try
                                {
                                    strIsSavingFlag = (string)objout.getOutlookItemUserPropety(OutlookItem, "SavingTicket", "", OlUserPropertyType.olText);
                                }
                                catch
                                {
                                    strIsSavingFlag = "";
                                }
                                if (string.IsNullOrEmpty(strIsSavingFlag))
                                {
                                    objout.setOutlookItemUserPrperty(OutlookItem, "SavingTicket", strTicketInProcess, OlUserPropertyType.olText);
                                    blnUpdateIsSavingTicketFlag = true;
                                }
                            }

                            if (objAction.ActionType == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CloseTicket)
                            {
                                // Closed is set before SaveToDB so the database copy is stored as
                                // closed. The topmost wait splash shown here is closed again in
                                // the close branch below.
                                objTicket.Closed = true;

                                showFrm = new bs365.frmCommonSplash(ProductName, objLang.LNGPLEASEWAIT);
                                showFrm.Show();
                                showFrm.TopMost = true;
                            }

                            // The item is released and collected before SaveToDB and fetched again
                            // by the same entry ID afterwards, so the steps below work on a fresh
                            // instance instead of the one read before the database save.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(OutlookItem);
                            OutlookItem = null;
                            GC.Collect();
                            
                            strTicketID = objTicket.SaveToDB(false,false);
                            OutlookItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID) as Outlook._PostItem;

                            // Every action except CloseTicket updates the item and keeps it. The
                            // ID returned by SaveToDB is written to the item's "Ticket ID"
                            // property, and a failure there is ignored.
                            if (objAction.ActionType != LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CloseTicket)
                            {
                                try
                                {
                                    objout.setOutlookItemUserPrperty(OutlookItem, "Ticket ID", strTicketID, OlUserPropertyType.olText, true);
                                }
                                catch
                                {
                                }
                                //Add to Stored Email
                                cStoredMails objStoredMails = new cStoredMails();
                                // A ticket that already has an original message stores this item
                                // as a user-added mail; otherwise the item itself becomes the
                                // original message.
                                if (objStoredMails.HasOriginalMessage(objTicket.TicketID))
                                {
                                    objStoredMails.AddReplyMail(OutlookItem, objTicket.TicketID, cCommonVariables.StoredMailType.smtUserAdded, false, blnUpdateIsSavingTicketFlag);
                                }
                                else
                                {
                                    objStoredMails.AddReplyMail(OutlookItem, objTicket.TicketID, cCommonVariables.StoredMailType.smtOriginalMessage, false, blnUpdateIsSavingTicketFlag);
                                }

                                string strHistory = "";
                                // The history replaces the body only when
                                // SaveMailHistoryInTicketBody is nonzero,
                                // CreateOriginalMessageIfNeeded returns true and the built history
                                // is not empty.
                                if (objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) != 0)
                                {
                                    //Build History
                                    if (objStoredMails.CreateOriginalMessageIfNeeded(OutlookItem, objTicket.TicketID) == true)
                                    {
                                        
                                        strHistory = objStoredMails.BuildTicketMailHistory(objTicket.TicketID);
                                        if (!string.IsNullOrEmpty(strHistory))
                                        {
                                            cRedemption objcRedemption = new cRedemption();
                                            try
                                            {
                                                // A body that cannot be set is skipped, and the save
                                                // continues with the existing body.
                                                OutlookItem.HTMLBody = strHistory;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                // The ticket's string form is stored in the item's "Ticket"
                                // property through SetOLLongProperty before the Save below.
                                objout.SetOLLongProperty(OutlookItem, "Ticket", objTicket.ToString());


                                // The marker is created just before Save, so the next
                                // IsLORDEVOClientAvoidInsprcotreWriteEventExists check for this
                                // ticket returns true once and consumes it. A failing Save is
                                // ignored.
                                CreateLORDEVOClientAvoidInsprcotreWriteEvent(strTicketID);
                                try
                                {                                    
                                        OutlookItem.Save();
                                  
                                }
                                catch
                                {
                                }
                                // A notification goes out when this save set the SavingTicket flag
                                // or the action says the ticket is new; either one is enough.
                                if (blnUpdateIsSavingTicketFlag || objAction.IsNewTicket)
                                {
                                  
                                 
                                    cOutput.NewTicketNotificationEmail(OutlookItem, objTicket);
                                }           
                            }

                        
                            if (objAction.ActionType == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CloseTicket)
                            {
                                // On close, a KB article is made through cCreateKB.CreateKB3 only
                                // when the KBaseArticles setting is on and the item's "Add to KB"
                                // yes/no property is true. The splash is then closed and the
                                // Outlook item deleted before the pending notification mail is
                                // sent.
                                bool blnKB = objCommonSettings.OtherSettings.GetValue("KBaseArticles", cCommonVariables.PropertyDataType.dtBoolean);
  
                                if (blnKB)
                                {                                   
                                    bool blnConvertTicketKBase = (bool)objout.getOutlookItemUserPropety(OutlookItem, "Add to KB", false, Outlook.OlUserPropertyType.olYesNo);
                                    if (blnConvertTicketKBase)
                                    {                                       
                                        cCreateKB ObjcKCreate = new cCreateKB();
                                        ObjcKCreate.CreateKB3(OutlookItem, objTicket);
                                    }
                                }
                              
                                
                                showFrm.Close();
                                // Deleting the item is its last use in the close branch. The
                                // reload step below runs only for other actions, so it never reads
                                // the deleted item's EntryID.
                                OutlookItem.Delete();

                                cRedemption ObjRedemption = new cRedemption();

                                ObjRedemption.SendSafeEmail(ref ouiMailNotification);
                                if (ouiMailNotification != null)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ouiMailNotification);
                                    ouiMailNotification = null;
                                }
                                GC.Collect();
                            }

                            if (objAction.ActionType != LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CloseTicket)
                            {
                                // After a normal save, the client is told to reload this item: the
                                // callback file gets "4@bz365@" plus the entry ID. Kanban board
                                // updates skip this request.
                                string strReload = OutlookItem.EntryID;
                                if (!objAction.IsKanbanBoardUpdate)
                                {
                                    cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.ReloadTicket, strReload);
                                }
                            }
                            // Both branches end by releasing the item fetched after SaveToDB.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(OutlookItem);
                            OutlookItem = null;

                        }
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                    }
                }
            }
            catch (Exception ex)
            {
                // The action type is passed to cErrorHandling as extra context for the report.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false, objAction.ActionType.ToString());
            }
            finally
            {
                // GC.Collect runs on every exit path, including the early returns inside the try.
                GC.Collect();
            }
        }

        /// <summary>
        /// Output kinds passed to cOutput.OutputItem and cTicket.ToHTML.
        /// </summary>
        public enum enOutput
        {
            EmailToCaller = 1,
            EmailToResponsible = 2,
            PrintOut = 3,
            NewTicketNotificationEmail = 4,
            CloseTicketNotificationEmail = 5,
            NewReplyEmailNotification = 6,
            FAQToCaller = 7
        }

        /// <summary>
        /// Routes a manual output request to its handler by message number; any number other than
        /// the six cases does nothing. ForwardTicket goes straight to cOutput.OutputItem with
        /// "Forward" in the recipient position and EmailToCaller. PrintSingleTicket uses PrintOut
        /// with an empty recipient.
        /// </summary>
        public static void ManualOutPut(LORDEVOSynchSendMessage ObjMessage,cTicket objTicket, ref Outlook._PostItem ObjPostTicket)
        {
            if (!cCommonFunctions.LogAndCheck("ManualOutPut", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                switch (ObjMessage)
                {
                    case cCommonVariables.LORDEVOSynchSendMessage.ManaulEmailToCaller:
                        ManualEmailToCaller(objTicket, ObjPostTicket);
                        break;
                    case cCommonVariables.LORDEVOSynchSendMessage.ManaulEmailToResponsible:
                        ManaulEmailToResponsible(objTicket, ObjPostTicket);
                        break;
                    case cCommonVariables.LORDEVOSynchSendMessage.FAQReplay:
                        ShowFAQReplayForm(ObjPostTicket, objTicket);
                        break;
                    case cCommonVariables.LORDEVOSynchSendMessage.ForwardTicket:
                            cOutput.OutputItem(objTicket, "Forward", enOutput.EmailToCaller, ObjPostTicket, false, "", "",false, true);
                        break;
                    case cCommonVariables.LORDEVOSynchSendMessage.PrintSingleTicket:
                        cOutput.OutputItem(objTicket, "", enOutput.PrintOut, ObjPostTicket,false,"","",false, false);
                        break;
                    case cCommonVariables.LORDEVOSynchSendMessage.CloseTicket:
                        CloseTicketNotification(objTicket, ObjPostTicket);
                        break;
                }
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }


        }
        /// <summary>
        /// Sends the ticket to the responsible person only when a responsible is set and has an
        /// email address; otherwise it does nothing and shows nothing.
        /// </summary>
        public static void ManaulEmailToResponsible(cTicket objTicket, Outlook._PostItem ObjPostTicket)
        {
            if (!cCommonFunctions.LogAndCheck("ManaulEmailToResponsible", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objTicket.Responsible != null)
                {
                    if (!string.IsNullOrEmpty(objTicket.Responsible.Email))
                    {
                        cOutput.OutputItem(objTicket, objTicket.Responsible.Email, enOutput.EmailToResponsible, ObjPostTicket,false,"","",false,true);
                    }
                }
            }
            catch (Exception ex)
            {
                 cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends the ticket to the caller when the caller has an email address. The last OutputItem
        /// argument is false exactly when NoAttachmentManualCallerEmail equals 1, and true for any
        /// other value.
        /// </summary>
        public static void ManualEmailToCaller(cTicket objTicket, Outlook._PostItem ObjPostTicket)
        {
            if (!cCommonFunctions.LogAndCheck("ManualEmailToCaller", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objTicket.Caller != null)
                {
                    if (!string.IsNullOrEmpty(objTicket.Caller.Email))
                    {
                        if (objCommonSettings.OtherSettings.GetValue("NoAttachmentManualCallerEmail", cCommonVariables.PropertyDataType.dtInteger) != 1)
                        {
                            cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.EmailToCaller, ObjPostTicket,false,"","",false,true);
                        }
                        else
                        {
                            cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.EmailToCaller, ObjPostTicket,false,"","",false,false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                 cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Sends the close notification to the caller only when EnableCloseTicketNotify is on, the
        /// ticket is not a reopen and the caller has an email address. A caller found in the
        /// Callers list by FullName uses that entry's AutoEmail flag; a caller not in the list is
        /// treated as opted in. The last argument follows NoAttachmentCallerEmail, a separate
        /// setting from the one used for manual mail.
        /// </summary>
        public static void CloseTicketNotification(cTicket objTicket, Outlook._PostItem ObjPostTicket)
        {
            if (!cCommonFunctions.LogAndCheck("CloseTicket", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                if (objCommonSettings.OtherSettings.GetValue("EnableCloseTicketNotify", cCommonVariables.PropertyDataType.dtBoolean))
                {
                    if (objTicket.IsReopen == false)
                    {
                        if (objTicket.Caller != null)
                        {
                            if (!string.IsNullOrEmpty(objTicket.Caller.Email))
                            {
                                bool blnAutGenerateEmail = true;
                                if (objCommonSettings.Callers.DicList.ContainsKey(objTicket.Caller.FullName))
                                {
                                    blnAutGenerateEmail = objCommonSettings.Callers.DicList[objTicket.Caller.FullName].AutoEmail;
                                }

                                if (blnAutGenerateEmail)
                                {
                                    //for specific Caller
                                    if (objCommonSettings.OtherSettings.GetValue("NoAttachmentCallerEmail", PropertyDataType.dtInteger) != 1)
                                    {
                                        cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.CloseTicketNotificationEmail, ObjPostTicket,true,"","",false,true);
                                    }
                                    else
                                    {
                                        cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.CloseTicketNotificationEmail, ObjPostTicket,true,"","",false,false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }


        }

        /// <summary>
        /// Shows frmMessageTemplate for the item. When OK was clicked and the caller email is not
        /// "", it wraps frmMessage.HTMLBody with cTicket.ToHTML and sends it as FAQToCaller, using
        /// the same NoAttachmentManualCallerEmail rule as manual caller mail. Otherwise nothing is
        /// sent.
        /// </summary>
        public static void ShowFAQReplayForm(Outlook._PostItem ObjPostTicket, cTicket objTicket)
        {
            if (!cCommonFunctions.LogAndCheck("ShowFAQReplayForm", "LORDEVOCommonCodes.cCommonVariables")) return;
            try
            {
                frmMessageTemplate frmMessage = new frmMessageTemplate(ObjPostTicket);
                frmMessage.ShowDialog();
                if (frmMessage.IsOKCLicked)
                {
                    // A ticket with no caller throws at this test, the catch reports it and
                    // nothing is sent.
                    if (objTicket.Caller.Email != "")
                    {
                        string strHTMLBody = objTicket.ToHTML(enOutput.EmailToCaller,frmMessage.HTMLBody);                        
                        if (objCommonSettings.OtherSettings.GetValue("NoAttachmentManualCallerEmail", cCommonVariables.PropertyDataType.dtInteger) != 1)
                        {
                            cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.FAQToCaller, ObjPostTicket, false, "", strHTMLBody,false,true);
                        }
                        else
                        {
                            cOutput.OutputItem(objTicket, objTicket.Caller.Email, enOutput.FAQToCaller, ObjPostTicket, false, "", strHTMLBody,false,false);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Answers true unless OtherSettings holds a SaveEMailsAndAttachmentsInDB entry whose value
        /// is false. A refused LogAndCheck, a null list and any exception also give true.
        /// </summary>
        public static bool IsAllowToSaveEmailsAndAttachmentsInDB()
        {
            if (!cCommonFunctions.LogAndCheck("IsAllowToSaveEmailsAndAttachmentsInDB", "LORDEVOCommonCodes.cCommonVariables")) return true;
            try
            {
                bool blnReturnValue = true;
                //Allow to override database settings
                if (objCommonSettings.OtherSettings.DicList != null)
                {
                    if (objCommonSettings.OtherSettings.DicList.ContainsKey("SaveEMailsAndAttachmentsInDB".Trim()))
                    {
                        blnReturnValue = objCommonSettings.OtherSettings.GetValue("SaveEMailsAndAttachmentsInDB", cCommonVariables.PropertyDataType.dtBoolean);
                    }
                }

               
                return blnReturnValue;
            }
            catch
            {
                return true; //not to stop sending Email
            }
        }
      
        #region Outlook Functions

        /// <summary>
        /// Returns the LCID for an internal numeric language code.
        /// </summary>
        /// <param name="LanguageCode">Numeric Language Code</param>
        /// <returns>LCID, 0 when no LCID is defined for the code</returns>
        public static int GetLCIDfromlocalLanguage(int LanguageCode)
        {
            // When LogAndCheck refuses, 4 is returned instead of a value from the table below.
            if (!cCommonFunctions.LogAndCheck("GetLCIDfromlocalLanguage", "taltadex.MultiLang.clsMultiLang")) return 4;
            try
            {

                int intLCID;
                switch (LanguageCode)
                {
                    // Codes 10, 14 and any code not listed map to 0; for example 5 gives 1043 and
                    // 17 gives 1061. Case order does not matter to a switch, so 17 sitting between
                    // 12 and 13 changes nothing.
                    case 1:
                        intLCID = 1033;
                        break;
                    case 2:
                        intLCID = 1053;
                        break;
                    case 3:
                        intLCID = 1031;
                        break;
                    case 4:
                        intLCID = 1040;
                        break;
                    case 5:
                        intLCID = 1043;
                        break;
                    case 6:
                        intLCID = 1034;
                        break;
                    case 7:
                        intLCID = 1036;
                        break;
                    case 8:
                        intLCID = 2070;
                        break;
                    case 9:
                        intLCID = 1044;
                        break;
                    case 10:
                        intLCID = 0;
                        break;
                    case 11:
                        intLCID = 1035;
                        break;
                    case 12:
                        intLCID = 1030;
                        break;
                    case 17:
                        intLCID = 1061;
                        break;
                    case 13:
                        intLCID = 1029;
                        break;
                    case 14:
                        intLCID = 0;
                        break;
                    case 15:
                        intLCID = 1060;
                        break;
                    case 16:
                        intLCID = 1049;
                        break;
                    case 18:
                        intLCID = 1038;
                        break;
                    default:
                        intLCID = 0;
                        break;
                }
                return intLCID;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex);
                return 0;
            }
        }
        /// <summary>
        /// Saves an Outlook item passed as object, using dynamic so any item type with EntryID and
        /// Save works. If the first Save throws and the entry ID is known, the item is released,
        /// collected, fetched again by ID and saved once more, and the caller's reference is
        /// replaced through ref. An item with no entry ID, or a second failure, is ignored
        /// silently. If the refetch itself throws, the caller's variable comes back null.
        /// </summary>
        public static void SafeSaveOutlookItem(ref object OLItem)
        {
            try
            {
                // EntryID is read before the first Save so that a refetch is still possible after
                // the save fails.
                string strEntryID = ((dynamic)OLItem).EntryID;
                try
                {
                    ((dynamic)OLItem).Save();
                }
                catch
                {
                    //Cached mode issue release COmObject and then resave
                    if (!string.IsNullOrEmpty(strEntryID))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(OLItem);
                        OLItem = null;
                        GC.Collect();
                        OLItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID);
                        ((dynamic)OLItem).Save();
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Deletes the Kanban, month and pie views on LORDEVO folders. The last two are found by their
        /// localized names, so objLang is loaded first.
        /// </summary>
        public static void FixLORDEVOFolderKanbanView(MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("FixLORDEVOFolderKanbanView", "FolderHelpDeskClientTool.AddinModule")) return;
            try
            {
                if (objLang == null)
                {
                   setLangObject();
                }

                if (oufFolder != null)
                {
                    cLORDEVOOutlookCode ObjCode = new cLORDEVOOutlookCode();
                    string strFolderPath = "";
                    // Only folders that IsLORDEVOOutlookFolder accepts are touched. Any exception
                    // from any of the three views is swallowed and ends the method, so later views
                    // stay in place.
                    if (ObjCode.IsLORDEVOOutlookFolder(oufFolder, out strFolderPath, false, false))
                    {

                        Microsoft.Office.Interop.Outlook.View objView = oufFolder.Views[cCommonVariables.FHDKTMView];

                        if (objView != null)
                        {
                            objView.Delete();
                        }

                        // Each view object is released after its delete, before the variable is
                        // reused for the next lookup.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objView);

                        objView = oufFolder.Views[objLang.LNGMONTH];

                        if (objView != null)
                        {
                            objView.Delete();
                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objView);

                        objView = oufFolder.Views[objLang.LNGPIE];

                        if (objView != null)
                        {
                            objView.Delete();
                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objView);
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Adds the folder-level user properties "FHDKTMSequence" (number) and "Created at" (date
        /// and time) when Find does not return them, and returns true if nothing threw. On an error
        /// the message is shown, prefixed by LNGHTMLVIEWOWNERFIRST when objLang is loaded, and
        /// false is returned. A refused LogAndCheck also returns false.
        /// </summary>
        public static bool FixLORDEVOFolderUserProperties(MAPIFolder objLORDEVOFolder)
        {
            bool IsfixedSuccessfuly = false;
            if (!cCommonFunctions.LogAndCheck("FixLORDEVOFolderUserProperties", "SelteRex.frmHTMLView")) return IsfixedSuccessfuly;
            try
            {
                // Find looks the property up by name on the folder; passing Type.Missing to Add
                // leaves the optional arguments at Outlook's defaults.
                Microsoft.Office.Interop.Outlook.UserDefinedProperty formRegion = (Microsoft.Office.Interop.Outlook.UserDefinedProperty)objLORDEVOFolder.UserDefinedProperties.Find("FHDKTMSequence");

                if (formRegion == null)
                {
                    objLORDEVOFolder.UserDefinedProperties.Add("FHDKTMSequence", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber, System.Type.Missing, System.Type.Missing);
                }

                formRegion = (Microsoft.Office.Interop.Outlook.UserDefinedProperty)objLORDEVOFolder.UserDefinedProperties.Find("Created at");

                if (formRegion == null)
                {
                    objLORDEVOFolder.UserDefinedProperties.Add("Created at", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime, System.Type.Missing, System.Type.Missing);
                   
                }

                if(formRegion != null)
                {
                     System.Runtime.InteropServices.Marshal.ReleaseComObject(formRegion);
                    formRegion = null;
                }

                IsfixedSuccessfuly = true;
            }
            catch (Exception exError)
            {
                if (objLang != null)
                {
                    cCommonFunctions.ShowMessageBox(objLang.LNGHTMLVIEWOWNERFIRST + Environment.NewLine + exError.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else 
                {
                    cCommonFunctions.ShowMessageBox(exError.Message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                IsfixedSuccessfuly = false;
            }
                        
            return IsfixedSuccessfuly;
        }

        #endregion

        #region -= Enums =-

        /// <summary>
        /// SaveTicket stores an item as smtUserAdded when the ticket already has an original
        /// message, and as smtOriginalMessage otherwise.
        /// </summary>
        public enum StoredMailType
        {
            smtIncoming = 0,
            smtUserAdded = 1,
            smtOriginalMessage = 2,
            smtOutgoing = 3,
            // Other names the sync program uses for the same types.
            incomingMail = 0,
            ReceivedFromCustomer = 0,
            OriginalEmail = 2,
            SentToCustomer = 3
        }
        /// <summary>
        /// The numbers match AttachmentTypefromInt's mapping for 0 to 2.
        /// </summary>
        public enum AttachmentType
        {
            TicketAttachment = 0,
            SentEmail = 1,
            ReceivedEmail = 2
        }

        #endregion
    }
}
