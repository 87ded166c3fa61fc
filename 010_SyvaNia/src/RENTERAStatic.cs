/*
 * Holds the add-in's shared state as static fields: the board settings, the Outlook and connection
 * settings, the language strings and the data layer. Its helpers read and change that state.
 * Lookups turn names, IDs and positions of projects, phases, lanes, responsibles and extra values
 * into each other, often falling back to the first entry. Converters move priorities and statuses
 * between the board, Outlook and SharePoint scales. A per-user registry key stores the last sync
 * time and sync tokens. Most methods first call cCommonFunctions.LogAndCheck and return a fixed
 * fallback value, as their catch blocks do, rather than throwing.
 */
using bs365;
using Microsoft.SharePoint.Client;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using MAPIFolder = Microsoft.Office.Interop.Outlook.MAPIFolder;
using File = System.IO.File;

namespace SyvaNia
{
    /// <summary>
    /// Being static, its fields form one shared copy for the whole process. Every helper reads and
    /// writes them directly instead of taking settings as parameters, so the order in which callers
    /// set them matters.
    /// </summary>
    public static class RENTERAStatic
    {
        public static string ProductVersion = "7.0.24";
        /// <summary>
        /// When true, getRENTERAWebPagesPath resolves pages from the development html folder and
        /// strips the build output segments, instead of using the installed pages folder.
        /// </summary>
        public static bool IsDebugMode = false;
        /// <summary>
        /// Switches between single-user and multi-user behaviour. It affects the licence key format
        /// and product code, the registry product name, the failed-connection path in
        /// CreateConnection, whether AddEditSettings reloads settings, default responsible naming
        /// and SetMoveCloseForSU.
        /// </summary>
        public static bool IsSingleUser = true;

        /// <summary>
        /// When true, SetRegistrationStatus marks the settings ValidRegistered and skips the
        /// registration check entirely.
        /// </summary>
        public static bool IsPremium = false;
        public static bool IgnoreAdd = false;
        /// <summary>
        /// Name of the SharePoint task list in use. It starts as the default list name, and
        /// AddEditSettings recomputes it from CustomTaskListName before SwitchTaskList compares it
        /// with OldTaskListName.
        /// </summary>
        public static string TaskListName = "RENTERA Tasks";
        public static string ContentTypeRENTERATaskID = "";
        public static bool RegChanged = false;

        /// <summary>
        /// Data layer for the task store. CreateConnection and LoadDefaultStatus create it with a
        /// null argument when it is still null; AddEditSettings, SetupExtraField and SwitchTaskList
        /// use it without that check.
        /// </summary>
        public static cDataLayer ObjDataLayer;
        /// <summary>
        /// Language strings, set by setLangObject. Nearly every status, phase and default-name
        /// helper reads them, so this must be set before those helpers run.
        /// </summary>
        public static cLangConstants objLang;
        /// <summary>
        /// Board settings: projects, phases, lanes, responsibles, extra values, default values and
        /// registration data. The lookup helpers read its arrays, and several helpers replace those
        /// arrays with new ones rather than editing them.
        /// </summary>
        public static cRENTERASettings objRENTERASettings;
        /// <summary>
        /// Outlook and connection settings: the priority and status choice dictionaries, the
        /// internal field-name dictionary, the stored folder IDs and the connection info whose
        /// password GetSettingsObject decrypts in place.
        /// </summary>
        public static cOutlookSettings objOLSettings;
        public static string strLoaderMsg;
        /// <summary>
        /// Registration status. ShowLicense writes it after OK, and SetRegistrationStatus writes it
        /// after each non-premium check.
        /// </summary>
        public static bs365.cCommonFunctions.RegStatus objUpdatedStatus;
        public static bool UpdateTaskWithoutHTMLBody = false;

        public static Dictionary<int, cTaskProperties> objDicTasks;

        /// <summary>
        /// This condition checked when status been open as case on new Kaban in new installed RENTERA.
        /// </summary>
        public static bool IsStatusDisturbed = false;
        public static bool IsPhaseOrLaneChanged = false;
        /// <summary>
        /// Task list name from before the last settings change, taken from the old settings by
        /// AddEditSettings. SwitchTaskList acts only when it differs from TaskListName.
        /// </summary>
        public static string OldTaskListName = "";

        /// <summary>
        /// it is not releted to skipping The build in messages
        /// </summary>
        public static bool IsBuildInOld = false;
        public static bool IsNewConnection = false;
        /// <summary>
        /// NewDefaultResponsible sets this to true whenever it appends the placeholder responsible;
        /// nothing in this class resets it.
        /// </summary>
        public static bool IsNewResponsible = false;
        #region Enums

        public enum enRENTERAPageName
        {
            Home,
            ExampleData,
            Welcome,
            /// <summary>
            /// index is an alias of Home, so both resolve to the same board page in
            /// getRENTERAWebPagesPath.
            /// </summary>
            index = Home,
        }

        /// <summary>
        /// Values start at 1, so default(SyncType), which enSynchType holds until something assigns
        /// it, is 0 and matches no named member.
        /// </summary>
        public enum SyncType
        {
            SynLatestTasks = 1,
            SyncAllTasks = 2,
            AddEditDeleteTask = 3,
            EditTaskWithoutBodyUpdate = 4,
            UpgradeAndSync = 5,
            SaveExampleData = 6
        }

        /// <summary>
        /// Member order gives Ask 0, Yes 1, No 2, the same numbers GetOpenConvertedStatus returns
        /// for its text inputs.
        /// </summary>
        public enum AskToOPenTask
        {
            Ask,
            Yes,
            No
        }

        public enum InterNameDicType
        {
            /// <summary>
            /// Values start at 1, so 0 is not a named member here either.
            /// </summary>
            Project = 1,
            Phase = 2,
            Resposible = 3,
            Task = 4,
            Settings = 5,
        }

        /// <summary>
        /// Only member names matter here. RemoveUpdateTime and RemoveToken write the member's
        /// ToString() text as a registry value name, so TaskToken clears the value named TaskToken.
        /// </summary>
        public enum Tokennames
        {
            PhaseToken,
            ProjectToken,
            ResponsibleToken,
            TaskToken,
            ExtraValueToken,
            LaneToken,
        }

        public enum enRENTERASetupType
        {
            General,
            NES
        }


        #endregion Enums
        public static SyncType enSynchType;
        public static enRENTERASetupType SetupType = enRENTERASetupType.General;

        /// <summary>
        /// SwitchTaskList sets this to true after switching SharePoint task lists; nothing in this
        /// class clears it.
        /// </summary>
        public static bool RaiseCacheVersion = false;
        public static bool SkipOtherSettingInSync = false;

        /// <summary>
        /// Returns true only when settings exist, colours follow projects or the install is
        /// single-user, and there are no projects yet. A null objRENTERASettings gives false.
        /// </summary>
        public static bool OpenSettingsPage()
        {
            if (objRENTERASettings != null)
                if ((objRENTERASettings.ColorAssociation == "Project" || IsSingleUser) && (objRENTERASettings.Projects == null || objRENTERASettings.Projects.Count() == 0))
                    return true;
            return false;
        }

        /// <summary>
        /// Builds a URL for one of the html pages from the application base folder. The base folder
        /// is the pages folder for installs, or the development folder when IsDebugMode is true.
        /// </summary>
        public static string getRENTERAWebPagesPath(enRENTERAPageName RENTERAPageName)
        {
            string strHtmlpath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            if (IsDebugMode)
            {
                strHtmlpath = Path.Combine(strHtmlpath, @"KTMHTML\html");
                // Removing a project's bin\Debug segment moves the path out of the build output.
                // For example, X\Kanban\bin\Debug\KTMHTML\html becomes X\KTMHTML\html, so both
                // projects resolve the same folder.
                strHtmlpath = strHtmlpath.Replace("Kanban\\bin\\Debug\\", "");
                strHtmlpath = strHtmlpath.Replace("RENTERASettings\\bin\\Debug\\", "");
            }
            else
            {
                strHtmlpath = Path.Combine(strHtmlpath, @"RENTERAPages\html");
            }

            // An enum value outside the three cases leaves the path pointing at the html folder
            // itself.
            switch (RENTERAPageName)
            {
                case RENTERAStatic.enRENTERAPageName.Home:
                    strHtmlpath = Path.Combine(strHtmlpath, "KanbanBoard.html");
                    break;
                case RENTERAStatic.enRENTERAPageName.ExampleData:
                    strHtmlpath = Path.Combine(strHtmlpath, "KTMOExampleData.html");
                    break;
                case RENTERAStatic.enRENTERAPageName.Welcome:
                    strHtmlpath = Path.Combine(strHtmlpath, "KTMOLWelcome.html");
                    break;
            }
            Uri myUri = new Uri(strHtmlpath);
            strHtmlpath = myUri.AbsoluteUri;
            strHtmlpath = strHtmlpath.Replace(":", "$").Replace("$///", "://127.0.0.1/");

            return strHtmlpath = strHtmlpath.Replace("\\", "/");
        }

        /// <summary>
        /// Set priority according to Outlook Value
        /// </summary>
        /// <param name="intpriority"></param>
        /// <returns></returns>
        public static string setPriority(int intpriority)
        {
            // Maps the 0-based priority to display text in which the highest priority carries the
            // lowest number: 0 gives (3) Low and 2 gives (1) High. Any other input, like a false
            // LogAndCheck, gives an empty string.
            if (!cCommonFunctions.LogAndCheck("setPriority", "SyvaNia.RENTERAStatic")) return "";
            try
            {
                switch (intpriority)
                {
                    case 0:
                        return ("(3) Low");

                    case 1:
                        return ("(2) Normal");

                    case 2:
                        return ("(1) High");

                    default:
                        return ("");
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return ("");
            }
        }

        /// <summary>
        /// Reverses the 0-2 scale into 1-3 with 1 as highest: 0 becomes 3, 1 becomes 2, 2 becomes
        /// 1. Unknown values fall to 2, the middle level. A false LogAndCheck or an exception gives
        /// 1 instead.
        /// </summary>
        public static int GetNewPriorityFromOld(int oldPriority)
        {
            if (!cCommonFunctions.LogAndCheck("GetNewPriority", "SyvaNia.RENTERAStatic")) return 1;
            try
            {
                    switch (oldPriority)
                    {
                        case 0:
                            return 3;

                        case 1:
                            return 2;

                        case 2:
                            return 1;

                        default:
                            return 2;
                    }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 1;
            }
        }

        /// <summary>
        /// Shifts the 0-2 scale up by one without reversing it: 0 becomes 1, 1 becomes 2, 2 becomes
        /// 3. Unknown inputs give 2.
        /// </summary>
        public static int setintPriority(int intpriority)
        {
            if (!cCommonFunctions.LogAndCheck("setintPriority", "SyvaNia.RENTERAStatic")) return 1;
            try
            {
                switch (intpriority)
                {
                    case 0:
                        return 1;

                    case 1:
                        return 2;

                    case 2:
                        return 3;

                    default:
                        return 2;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 1;
            }
        }

        /// <summary>
        /// Swaps 0 and 2 and passes every other value through, so applying it twice returns the
        /// input. 1 stays 1 in both directions.
        /// </summary>
        public static int GetSPPriority(int inPriority)
        {
            try
            {
                if (inPriority == 0)
                {
                    return 2;
                }
                else if (inPriority == 2)
                {
                    return 0;
                }
                else
                {
                    return inPriority;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Finds the first priority choice whose text equals the input exactly, parses its key as a
        /// 16-bit integer and swaps it through GetSPPriority; for example, a matching key 0 gives
        /// 2. No match gives 1. A non-numeric key or a null objOLSettings throws and ends as 0.
        /// </summary>
        public static int getPriority(string priority)
        {
            if (!cCommonFunctions.LogAndCheck("getPriority", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                    foreach (KeyValuePair<string, string> kvp in objOLSettings.objDicPriorityChoices)
                    {
                        if (kvp.Value == priority)
                        {
                            return GetSPPriority(Convert.ToInt16(kvp.Key));
                        }
                    }

                return 1;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        // Backward compatibility for addinin v1.0
        public static int setintStatus(int intStatus)
        {
            // Swaps the WaitOnSPA and Deffered values of enStatus and returns every other status
            // unchanged, so a second call undoes the first.
            if (!cCommonFunctions.LogAndCheck("setintStatus", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                switch (intStatus)
                {
                    case (int)cCommonFunctions.enStatus.WaitOnSPA:
                        return (int)cCommonFunctions.enStatus.Deffered;

                    case (int)cCommonFunctions.enStatus.Deffered:
                        return (int)cCommonFunctions.enStatus.WaitOnSPA;

                    default:
                        return intStatus;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        /// <summary>
        /// Returns, as text, the zero-based position of the first status choice whose text matches
        /// without regard to case; dictionary enumeration order defines the positions. No match
        /// returns 0, the same as a match on the first choice. A null status throws inside the try
        /// and also gives 0.
        /// </summary>
        public static string GetSelectedStatusID(string status)
        {
            if (!cCommonFunctions.LogAndCheck("GetSelectedStatusID", "SyvaNia.RENTERAStatic")) return "0";
            try
            {
                int iStatus = 0;
                foreach (KeyValuePair<string, string> kvp in objOLSettings.objDicStatusChoices)
                {

                    if (status.ToLower() == kvp.Value.ToLower())
                    {
                        return iStatus.ToString();
                    }
                    iStatus++;
                }
                return "0";
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Maps a localized status name to 0-4 in the order not started, in progress, completed,
        /// waiting, deferred. Only the first two comparisons ignore case; the last three need an
        /// exact match, so differently cased completed text gives 0. Unknown text and null also
        /// give 0.
        /// </summary>
        public static int getStatus(string Status)
        {
            if (!cCommonFunctions.LogAndCheck("getStatus", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                if (Status.ToLower() == objLang.LNGNOTSTARTED.ToLower())
                {
                    return 0;
                }
                else if ((Status.ToLower() == objLang.LNGINPROGRESS.ToLower()))
                {
                    return 1;
                }
                else if ((Status == objLang.LNGCOMPLETED))
                {
                    return 2;
                }
                else if ((Status == objLang.LNGWAITINGONSOMEONEELSE))
                {
                    return 3;
                }
                else
                    if ((Status == objLang.LNGDEFERRED))
                    {
                        return 4;
                    }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds the key name of the extra field from its configured name: an ExtraFieldName of
        /// Cost gives RENTERAExFCost, and a null name gives just the prefix. With no settings
        /// loaded, the fixed KanbanExtravalueId name is returned.
        /// </summary>
        public static string GetExtraFieldConst()
        {
            try
            {
                if (objRENTERASettings != null)
                {
                    return "RENTERAExF" + objRENTERASettings.ExtraFieldName;
                }
                else
                {
                    return "KanbanExtravalueId";
                }
            }
            catch
            {
                return "KanbanExtravalueId";
            }
        }

        //Converting To Integer
        public static int getColor(string color)
        {
            // Colour names must be lower case: yellow 0, red 1, blue 2, purple 3, orange 4, green
            // 5. Any other text, including Red or null, gives 0, the same as yellow.
            if (!cCommonFunctions.LogAndCheck("getColor", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                switch (color)
                {
                    case "yellow":
                        return 0;

                    case "red":
                        return 1;

                    case "blue":
                        return 2;

                    case "purple":
                        return 3;

                    case "orange":
                        return 4;

                    case "green":
                        return 5;

                    default:
                        return 0;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }
        /// <summary>
        /// Only 0 maps to False; 1 and every other value, negatives included, map to True.
        /// </summary>
        public static string getCompleted(int Completed)
        {
            if (!cCommonFunctions.LogAndCheck("getCompleted", "SyvaNia.RENTERAStatic")) return "";
            try
            {
                switch (Completed)
                { 
                    case 0:
                            return "False";
                    case 1:
                            return "True";
                    default:
                            return "True";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }

            
        }

        // Function for Resetting the lastmofified time in the registry
        public static void SetLastSyncTimeinReg()
        {
            // Stores the current local time under LastModifiedTime in the sortable s pattern
            // (year-month-day, T, hours:minutes:seconds, with no fraction and no zone). The key is
            // opened for writing and created when absent, so the first run also succeeds;
            // GetLastSyncTime reads this value back.
            if (!cCommonFunctions.LogAndCheck("SetLastSyncTimeinReg", "SyvaNia.RENTERAStatic")) return;
            try
            {
                //Saving the LastModifiedTime in Registry
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);

                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                rk.SetValue("LastModifiedTime", DateTime.Now.ToString("s"));
                rk.Close();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Matches names after trimming and without regard to case, so ' alpha' finds Alpha. Null
        /// or empty names, no projects, no match or unloaded settings give null.
        /// </summary>
        public static cProjectProps GetProjectByName(string strProject)
        {
            try
            {
                if (string.IsNullOrEmpty(strProject)) return null;
                cProjectProps objProject = null;
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    objProject = objRENTERASettings.Projects.Where(a => a.Name.Trim().ToLower() == strProject.Trim().ToLower()).FirstOrDefault();
                    if (objProject == null)
                        return null;
                }
                return objProject;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same trimmed, case-insensitive name match for lanes. No lanes or no match gives null,
        /// and so does an exception, for example when settings are not loaded.
        /// </summary>
        public static cLanePropertiesSP GetLaneByName(string strLane)
        {
            try
            {
                if (string.IsNullOrEmpty(strLane)) return null;
                cLanePropertiesSP objLane = null;
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    objLane = new cLanePropertiesSP();
                    objLane = objRENTERASettings.Lanes.Where(a => a.Name.Trim().ToLower() == strLane.Trim().ToLower()).FirstOrDefault();
                }
                return objLane;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same trimmed, case-insensitive name match for phases, returning null when there are no
        /// phases, no match or no settings.
        /// </summary>
        public static cPhaseProps GetPhaseByName(string strPhase)
        {
            try
            {
                if (string.IsNullOrEmpty(strPhase)) return null;
                cPhaseProps objPhase = null;
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    objPhase = new cPhaseProps();
                    objPhase = objRENTERASettings.Phases.Where(a => a.Name.Trim().ToLower() == strPhase.Trim().ToLower()).FirstOrDefault();
                }
                return objPhase;
            }
            catch
            {
                return null;
            }
        }

       
        // Function for Resetting the lastmofified time in the registry
        public static void RemoveUpdateTime()
        {
            // Blanks LastModifiedTime and the phase, project, responsible, task and extra-value
            // tokens, which makes the next GetLastSyncTime report a first-time sync. LaneToken is
            // not among the values cleared here; RemoveToken clears one token at a time.
            if (!cCommonFunctions.LogAndCheck("RemoveUpdatTime", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string strtempLastSyncTime = string.Empty;
                //Getting the LastModifiedTime from Registry
                Object objtempLastSyncTime = null;
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                objtempLastSyncTime = rk.GetValue("LastModifiedTime");
                if (objtempLastSyncTime != null)
                {
                    strtempLastSyncTime = objtempLastSyncTime.ToString();
                }
                if (string.IsNullOrEmpty(strtempLastSyncTime))
                {
                        DateTime objDateTimeloc = new DateTime();
                        strtempLastSyncTime = objDateTimeloc.ToString();
                }

                // Values are set to empty strings rather than deleted; GetLastSyncTime treats an
                // empty value the same as a missing one.
                rk.SetValue("LastModifiedTime", "");
                rk.SetValue(Tokennames.PhaseToken.ToString(), "");
                rk.SetValue(Tokennames.ProjectToken.ToString(), "");
                rk.SetValue(Tokennames.ResponsibleToken.ToString(), "");
                rk.SetValue(Tokennames.TaskToken.ToString(), "");
                rk.SetValue(Tokennames.ExtraValueToken.ToString(), "");
                rk.Close();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Blanks a single token value named after the enum member. SwitchTaskList uses it with
        /// TaskToken after changing the task list.
        /// </summary>
        public static void RemoveToken(Tokennames TName)
        {
            if (!cCommonFunctions.LogAndCheck("RemoveUpdatTime", "SyvaNia.RENTERAStatic")) return;
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                rk.SetValue(TName.ToString(), "");
                rk.Close();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Both outputs are assigned before LogAndCheck, so callers get DateTime.MinValue and false
        /// when the check fails, and never an unassigned value.
        /// </summary>
        public static void GetLastSyncTime(out DateTime LastSyncDate, out bool IsFirstTimeSync)
        {
            IsFirstTimeSync = false;
            LastSyncDate = DateTime.MinValue;
            if (!cCommonFunctions.LogAndCheck("GetLastSyncTime", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string strtempLastSyncTime = string.Empty;
                //Getting the LastModifiedTime from Registry
                Object objtempLastSyncTime = null;
                RegistryKey rk;
                bool IsNewKey = false;
                rk = Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);
                if (rk == null)
                {
                    // A key that had to be created means no sync has been recorded yet.
                    IsNewKey = true;
                    rk = Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                objtempLastSyncTime = rk.GetValue("LastModifiedTime");

                if (objtempLastSyncTime != null)
                {
                    strtempLastSyncTime = objtempLastSyncTime.ToString();
                }
                // A missing or blank value is replaced by the text of default(DateTime) and
                // flagged as a first sync. Convert.ToDateTime turns that text back into
                // DateTime.MinValue because both conversions use the current culture. Text that
                // fails to parse throws and leaves MinValue and false from the start of the
                // method.
                if (string.IsNullOrEmpty(strtempLastSyncTime))
                {
                    DateTime objDateTimeloc = new DateTime();
                    IsNewKey = true;
                    strtempLastSyncTime = objDateTimeloc.ToString();
                }
                LastSyncDate = Convert.ToDateTime(strtempLastSyncTime);
                IsFirstTimeSync = IsNewKey;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        

        /// <summary>
        /// Matches exactly and with case: Yes gives 1, No gives 2, and anything else, including yes
        /// or null, gives 0. These numbers match the AskToOPenTask members.
        /// </summary>
        public static int GetOpenConvertedStatus(string strStatus)
        {
            if (strStatus == "Yes")
            {
                return 1;
            }
            else if (strStatus == "No")
            {
                return 2;
            }
            else
            {
                return 0;
            }
        }

        // Function : GetValueFromReg.
        public static string GetValuesFromReg(string RegKey)
        {
            // Returns the named value's text, or an empty string when it is absent. The key is
            // opened writable and created if missing, so even a read creates it. Non-string values
            // come back through ToString, so a DWORD 5 is returned as 5.
            if (!cCommonFunctions.LogAndCheck("GetValuesFromReg", "SyvaNia.RENTERAStatic")) return "";
            try
            {
                Microsoft.Win32.RegistryKey rk;
                Object objVal = null;
                String tempvalue = "";
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);
                if (rk == null)
                {
                    rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                objVal = rk.GetValue(RegKey);
                if (objVal != null)
                {
                    tempvalue = objVal.ToString();
                }
                return tempvalue;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// RegistryKey.SetValue picks the registry value kind from the object's type: an int is
        /// stored as a DWORD, a string as a string value, and most other types as their ToString
        /// text.
        /// </summary>
        public static void SetValuesToReg(string RegistryKey, object RegistryValue)
        {
            if (!cCommonFunctions.LogAndCheck("SetValuesToReg", "SyvaNia.RENTERAStatic")) return;
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\nu\\KanbanTaskManager", true);
                if (rk == null)
                {
                    rk = Registry.CurrentUser.CreateSubKey("Software\\nu\\KanbanTaskManager", RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                rk.SetValue(RegistryKey, RegistryValue);
                rk.Close();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        

        /// <summary>
        /// Builds objLang from the text of an embedded resource, with 0 as the second argument. On
        /// failure objLang keeps its previous value, which is null on first start, and later
        /// helpers that read language strings then fail into their own catch blocks.
        /// </summary>
        public static void setLangObject()
        {
            if (!cCommonFunctions.LogAndCheck("setLangObject", "SyvaNia.RENTERAStatic"))return;
            try
            {
                string Base64RENTERAConstant = SyvaNia.Properties.Resources.RENTERA.ToString();
                objLang = new cLangConstants(Base64RENTERAConstant, 0);
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Creates an empty settings object on first use so that JSON text is always produced.
        /// There is no try here, so serialization errors reach the caller.
        /// </summary>
        public static string GetSettings()
        {
            if (objRENTERASettings == null)
            {
                objRENTERASettings = new cRENTERASettings();
                
            }
            return objRENTERASettings.GetJSonSettings();
        }

        /// <summary>
        /// Same lazy creation for the Outlook settings; any error from GetJSonSettings reaches the
        /// caller.
        /// </summary>
        public static string GetOutlookSettings()
        {

            if (objOLSettings == null)
            {
                objOLSettings = new cOutlookSettings();
            }
            return objOLSettings.GetJSonSettings();
        }

        /// <summary>
        /// Serializes the current Outlook settings and deserializes that text into a new object
        /// that replaces objOLSettings. Empty text or a lone newline keeps the old object.
        /// MaxJsonLength is raised to Int32.MaxValue because JavaScriptSerializer otherwise rejects
        /// JSON longer than its default limit.
        /// </summary>
        private static void ReloadOutlookSettings()
        {
            if (!cCommonFunctions.LogAndCheck("ReloadOutlookSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string strOutlookSettings = GetOutlookSettings();
                if (!string.IsNullOrEmpty(strOutlookSettings) && strOutlookSettings != Environment.NewLine)
                {
                    JavaScriptSerializer jss = new JavaScriptSerializer();
                    jss.MaxJsonLength = Int32.MaxValue;
                    objOLSettings = jss.Deserialize<cOutlookSettings>(strOutlookSettings);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Rebuilds Priorities for the settings page. For SharePoint, each priority choice gets its
        /// key plus one as its ID, so keys 0, 1, 2 become IDs 1, 2, 3 in dictionary order. Other
        /// connections get high 1, normal 2, low 3 with localized names.
        /// </summary>
        public static void FillPriorities()
        {
            if (!cCommonFunctions.LogAndCheck("FillPriorities", "SyvaNia.cCommonSettings"))
                return;
            try
            {
                List<cPriorities> objCol = new List<cPriorities>();
                if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    foreach (KeyValuePair<string, string> kvp in objOLSettings.objDicPriorityChoices)
                    {
                        cPriorities objobj = new cPriorities();
                        objobj.ID = Convert.ToInt16(kvp.Key) + 1;
                        objobj.Name = kvp.Value;
                        objCol.Add(objobj);
                    }
                }
                else
                {
                    cPriorities objobj = new cPriorities();
                    objobj.ID = 1;
                    objobj.Name = objLang.LNGHIGH;
                    objCol.Add(objobj);

                    objobj = new cPriorities();
                    objobj.ID = 2;
                    objobj.Name = objLang.LNGNORMAL;
                    objCol.Add(objobj);

                    objobj = new cPriorities();
                    objobj.ID = 3;
                    objobj.Name = objLang.LNGLOW;
                    objCol.Add(objobj);
                }
                objRENTERASettings.Priorities = objCol.ToArray();

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Refreshes both settings objects and prepares them for use, in this order: rebuild the
        /// board settings, fill missing project and lane field descriptions, reload the Outlook
        /// settings, then decrypt the connection password. objLang must already be set, because its
        /// labels name the fields.
        /// </summary>
        public static void GetSettingsObject()
        {
            if (!cCommonFunctions.LogAndCheck("GetSettingsObject", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string strRENTERALocalSettings = GetSettings();
                if (!string.IsNullOrEmpty(strRENTERALocalSettings) && strRENTERALocalSettings != Environment.NewLine)
                {
                    JavaScriptSerializer jss = new JavaScriptSerializer();
                    jss.MaxJsonLength = Int32.MaxValue;
                    objRENTERASettings = jss.Deserialize<cRENTERASettings>(strRENTERALocalSettings);
                    string Text = jss.Serialize(objRENTERASettings);

                    // The project and lane descriptions are filled only when ProjectPros is
                    // missing and connection info exists, and LanePros is then replaced as well.
                    // For SharePoint the internal names come from objDicInternalTaskName keyed by
                    // the localized label. A missing key throws and skips the rest of the method,
                    // including the password step.
                    if (objRENTERASettings.ProjectPros == null && objOLSettings != null && objOLSettings.objConnectionInfo != null)
                    {
                        objRENTERASettings.ProjectPros = new RENTERAFieldPros();
                        objRENTERASettings.ProjectPros.Name = objLang.LNGPROJECT;
                        objRENTERASettings.ProjectPros.InternalName = objLang.LNGPROJECT;
                        if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                        {
                            objRENTERASettings.ProjectPros.InternalName = objOLSettings.objDicInternalTaskName[objLang.LNGPROJECT];
                        }

                        objRENTERASettings.LanePros = new RENTERAFieldPros();
                        objRENTERASettings.LanePros.Name = objLang.LNGLANE;
                        objRENTERASettings.LanePros.InternalName = objLang.LNGLANE;
                        if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                        {
                            objRENTERASettings.LanePros.InternalName = objOLSettings.objDicInternalTaskName[objLang.LNGLANE];
                        }
                    }
                }
                ReloadOutlookSettings();
                // Just decrypt and assign the dbpassword.
                if (objOLSettings.objConnectionInfo != null)
                {
                    // Replaces the password in the shared connection info with its decrypted form,
                    // using a cryptographer created from the toolbar name. After this call,
                    // objOLSettings holds the decrypted text.
                    cCryptographer ObjCry = new cCryptographer(RENTERAConst.ToolbarName());
                    objOLSettings.objConnectionInfo.DBPassword = ObjCry.Decrypt(objOLSettings.objConnectionInfo.DBPassword);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Creates or truncates the file GetFilePath returns for RENTERALoader.txt and writes the
        /// single word ShowLoader into it; nothing in this class reads it back.
        /// </summary>
        public static void ShowLoaderCallBack()
        {
            if (!cCommonFunctions.LogAndCheck("ShowLoaderCallBack", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string filepath = cCommonFunctions.GetFilePath("RENTERA", "RENTERALoader.txt");
                using (StreamWriter sw = File.CreateText(filepath))
                {
                    sw.Write("ShowLoader");
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Same pattern as ShowLoaderCallBack: creates or truncates UpgradeDone.txt and writes the
        /// word UpgradeDone.
        /// </summary>
        public static void UpgradeDoneCallBack()
        {
            if (!cCommonFunctions.LogAndCheck("UpgradeDoneCallBack", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string filepath = cCommonFunctions.GetFilePath("RENTERA", "UpgradeDone.txt");
                using (StreamWriter sw = File.CreateText(filepath))
                {
                    sw.Write("UpgradeDone");
                    sw.Flush();
                    sw.Close();
                }
            }
            catch(Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Resolves the saved Outlook folder from the stored entry ID, store ID and folder path,
        /// and skips the lookup only when all three are empty. A folder found in deleted items or
        /// in another user profile counts as missing, and an exception from Outlook also gives
        /// null. The three reads of objOLSettings happen before the try, so it must be set.
        /// </summary>
        public static MAPIFolder GetRENTERAOutlookFolder()
        {
            if (!cCommonFunctions.LogAndCheck("GetRENTERAOutlookFolder", "SyvaNia.RENTERAStatic")) return null;
            string strEntryId = objOLSettings.strfolderEntryId;
            string strSTOREId = objOLSettings.strfolderStoreId;
            string strfolderPath = objOLSettings.strfolderPath;

            if (string.IsNullOrEmpty(strEntryId) && string.IsNullOrEmpty(strSTOREId) && string.IsNullOrEmpty(strfolderPath))
            {
                return null;
            }
            else
            {
                try
                {
                    cOutlookCode objcc = new cOutlookCode();
                    MAPIFolder objFolder = objcc.trytoLoadFolderbyIDorPath(strEntryId, strSTOREId, strfolderPath);
                    if (objFolder != null)
                    {
                        if (objcc.IsInDeletedFolderorDiffentUserProfile(objFolder))
                        {
                            objFolder = null;
                        }
                    }
                    else
                    {
                        objFolder = null;
                    }
                    return objFolder;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Maps the 1-based default status number to its localized name: 1 not started, 2 in
        /// progress, 3 completed, 4 waiting on someone else, 5 deferred. Other numbers give an
        /// empty string.
        /// </summary>
        private static string GetPhaseNameByStatusID(int intStatus)
        {
            try
            {
                string strStatus = "";
                switch (intStatus)
                {
                    case 1:
                        strStatus = objLang.LNGNOTSTARTED;
                        break;
                    case 2:
                        strStatus = objLang.LNGINPROGRESS;
                        break;
                    case 3:
                        strStatus = objLang.LNGCOMPLETED;
                        break;
                    case 4:
                        strStatus = objLang.LNGWAITINGONSOMEONEELSE;
                        break;
                    case 5:
                        strStatus = objLang.LNGDEFERRED;
                        break;
                }
                return strStatus;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Gives the board position of a default status name so that completed ends up last: in
        /// progress 2, waiting 3, deferred 4, completed 5, anything else 1. Matches are exact and
        /// case-sensitive.
        /// </summary>
        private static int GetPhaseSequenceByName(string strName)
        {
            try
            {
                if (strName == objLang.LNGINPROGRESS)
                {
                    return 2;
                }
                if (strName == objLang.LNGDEFERRED)
                {
                    return 4;
                }
                if (strName == objLang.LNGWAITINGONSOMEONEELSE)
                {
                    return 3;
                }
                if (strName == objLang.LNGCOMPLETED)
                {
                    return 5;
                }
                else
                {
                    return 1;
                }
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// Returns a one-entry list holding the current user, with ID 1 and the colour from
        /// GetRGBofTopColors. It does not touch objRENTERASettings; the caller decides where the
        /// list goes.
        /// </summary>
        public static List<cResponsibleProps> LoadDefaultResponsible()
        {
            if (!cCommonFunctions.LogAndCheck("LoadDefaultResponsible", "SyvaNia.RENTERAStatic"))
                return null;
            try
            {
                cColorCode ObjColor = new cColorCode();
                List<cResponsibleProps> objResList = new List<cResponsibleProps>();
                cResponsibleProps objres = new cResponsibleProps();
                    objres.Name = cCommonFunctions.CurrentUser;
                objres.ID = 1;
                objres.Color = ObjColor.GetRGBofTopColors();
                objResList.Add(objres);
                return objResList;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }

        }

        /// <summary>
        /// NOTE : By passing ChangeSequence=True - will interchange the sequence of InProgress and Completed. While By Passing ChangeSequence=False will not alter the interchange
        /// </summary>
        /// <param name="ChangeSequence"></param>
        public static void LoadDefaultStatus(bool ChangeSequence = true)
        {
            // Rebuilds objRENTERASettings.Phases from scratch and discards existing phases. For
            // SharePoint there is one phase per status choice, in dictionary order, and
            // ChangeSequence is ignored; other connections use the five built-in statuses. Every
            // phase starts with WIP 0 and one task column, and only the completed phase gets
            // PhaseDeletein.
            if (!cCommonFunctions.LogAndCheck("LoadDefaultStatus", "SyvaNia.RENTERAStatic"))return;
            try
            {
                List<cPhaseProps> objStatusList = new List<cPhaseProps>();
                cColorCode ObjColor = new cColorCode();
                    // objOLSettings and its connection info must be set. Otherwise the exception
                    // is logged and Phases keeps its earlier value.
                    if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                    {
                        if (ObjDataLayer == null)
                            ObjDataLayer = new cDataLayer(null);
                        int count = 1;
                        foreach (KeyValuePair<String, String> kvp in objOLSettings.objDicStatusChoices)
                        {
                            cPhaseProps objphase = new cPhaseProps();
                            objphase.ID = count;
                            objphase.Name = kvp.Value;
                            // Sequence trace for five choices: counts 1 and 2 keep sequences 1 and
                            // 2, count 3 jumps to 5, and counts 4 and 5 drop to 3 and 4. The third
                            // choice therefore sorts last and is the one marked PhaseDeletein.
                            int Sequence = count;
                            if (count == 3)
                                Sequence = 5;
                            if (count > 3)
                                Sequence = count-1;
                            objphase.Sequence = Sequence;
                            if(count == 3)
                                objphase.PhaseDeletein = true;
                            else
                                objphase.PhaseDeletein = false;
                            objphase.WIP = 0;
                            objphase.NumberOfTaskColumns = 1;
                            objStatusList.Add(objphase);
                            count += 1;
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            cPhaseProps objphase = new cPhaseProps();
                            objphase.ID = i;
                            objphase.Name = GetPhaseNameByStatusID(i);
                            // With ChangeSequence, IDs 1-5 get sequences 1, 2, 5, 3, 4, so
                            // completed sorts last. Without it, sequences equal the IDs and
                            // completed stays third.
                            if (ChangeSequence)
                            {
                                objphase.Sequence = GetPhaseSequenceByName(objphase.Name);
                            }
                            else
                            {
                                objphase.Sequence = i;
                            }
                            if (objphase.Name == objLang.LNGCOMPLETED)
                                objphase.PhaseDeletein = true;
                            else
                                objphase.PhaseDeletein = false;

                            objphase.WIP = 0;
                            objphase.NumberOfTaskColumns = 1;
                            objStatusList.Add(objphase);
                        }
                    }
                    objRENTERASettings.Phases = objStatusList.ToArray<cPhaseProps>();

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// set the responsible field as current profile name due to SU
        /// </summary>
        private static void AddDefaultResponsibleForSU()
        {
            try
            {
                cResponsibleProps objres = new cResponsibleProps();
                objres.Name = "";
                objres.ID = 1;
                if (string.IsNullOrEmpty(cCommonFunctions.CurrentUser))
                {
                    objres.Name = "Unknown";
                }
                else
                {
                    objres.Name = cCommonFunctions.CurrentUser;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        
        /// <summary>
        /// Connects through the shared data layer and returns the outcome. On failure the user is
        /// told only when IgnoreConnectionFailedMessage is false and connection info exists;
        /// without connection info the method just returns false.
        /// </summary>
        public static bool CreateConnection(bool IgnoreConnectionFailedMessage)
        {
            bool blnResult = false;
            if (!cCommonFunctions.LogAndCheck("CreateConnection", "KanbanTaskManager.AddinModule")) return false;
            try
            {
                if (ObjDataLayer == null)
                {
                    ObjDataLayer = new cDataLayer(null);
                }
                if (ObjDataLayer.Connect())
                {
                    blnResult = true;
                }
                else
                {
                    blnResult = false;
                }
                if (!blnResult)
                {
                    if (!IgnoreConnectionFailedMessage)
                    {
                        if (ObjDataLayer._objConnetionInfo != null)
                        {
                            if (!IsSingleUser)
                            {
                                cCommonFunctions.ShowMessageBox(objLang.LNGERRCONNECTIONFAILED, MessageBoxButtons.OK);
                                blnResult = false;
                            }
                            else
                            {
                                // In single-user mode a failed connection ends the process. After
                                // the message, the local settings file is deleted, the reports
                                // workbook in the documents folder is renamed with a 17-digit
                                // year-to-millisecond suffix, and the process exits with code 0,
                                // so the method never returns on this path.
                                cCommonFunctions.ShowMessageBox("Kanban Task Manager Single cannot find the database." + Environment.NewLine + "Please re-start Outlook and press the Kanban Task Manager Configure button. You will now be asked to create a new Kanban Task Manager folder, and after that a new database will be created automatically. A new settings dialog will open, and you can enter your settings again.", MessageBoxButtons.OK);
                                string strpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "valvino.com");
                                strpath = Path.Combine(strpath, "RENTERA");
                                strpath = Path.Combine(strpath, "KanbanTaskManagerSettings.txt");
                                try
                                {
                                    // Errors from the delete or the rename are swallowed so that
                                    // the exit still happens, for example when no reports workbook
                                    // exists.
                                    File.Delete(strpath);
                                    string excelfilepath = Path.Combine(GetRENTERAMyDocumentsFolder(), "KanbanTaskManagerReports.xlsx");
                                    File.Move(excelfilepath, Path.Combine(GetRENTERAMyDocumentsFolder(), "KanbanTaskManagerReports - " + (DateTime.Now.ToString("yyyyMMddHHmmssfff")) + ".xlsx"));
                                }
                                catch { }
                                Environment.Exit(0);
                            }
                        }
                    }
                }
                return blnResult;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the licence dialog and reports whether OK was pressed. The key format text and
        /// product code depend on IsSingleUser. SetRegistrationProductName runs before the dialog
        /// is built so the dialog uses the matching product name.
        /// </summary>
        public static bool ShowLicense(string strClientDateTime, cCommonFunctions.RegStatus objCurrentStatus,bool SaveToDB)
        {
            bool IsOKClicked = false;
            cCommonFunctions.RegStatus objNewStaus = objCurrentStatus;

            try
            {
                string strkeyFormat = "";
                string strProduct = "";
                if (IsSingleUser)
                {
                    strkeyFormat = "(Format: XXXXX-XXXX-XXXX-XXXX-XXXX-XXXX)";
                    strProduct = "KTMSU";
                }
                else
                {
                    strkeyFormat = "(Format: XXX-XXXX-XXXX-XXXX-XXXX-XXXX)";
                    strProduct = "RENTERA";
                }

                SetRegistrationProductName();
                bs365.frmLicense frm = new bs365.frmLicense(Properties.Resources.key, Properties.Resources._1024X768, Properties.Resources.LICENCELOGO, Properties.Resources.RENTERA_OL_logo_200X50, objLang.LNGENTERBOTHFIELDS, objLang.LNGPROVIDEVALIDEMAILADDRESS, strProduct, objLang.LNGINVALIDKEY, strClientDateTime, cCommonFunctions.RegStatus.Trial, objLang.LNGNOSERVERCONNECTION.Replace("<BR>", Environment.NewLine), objLang.LNGONEYEAROLD, strkeyFormat, objLang.THANKYOUFORBUYING, false);
                frm.strProductForRegistration = cCommonFunctions.strProductRegistryName;
                objLang.objMultiLang.SetFormCaptions(frm);
                frm.lblDescription.Text = objLang.LNGENTEREMAILIDOFORGANIZATION.Replace("<BR>", Environment.NewLine).Replace("[PRODUCT]", RENTERAConst.ToolbarName());
                frm.ShowDialog();

                // Only OK changes state: the new status and client date time go into the settings,
                // which are saved with SaveToDB passed through, and objUpdatedStatus is set.
                // Cancel or an exception leaves everything as it was and returns false.
                if (frm.IsOK)
                {
                    objRENTERASettings.RegOLS = frm.objRegStatus;
                    objRENTERASettings.RegDOL = frm.objRegister.Clientdatetime;
                    objRENTERASettings.SaveJSonSettings(SaveToDB);
                    IsOKClicked = true;
                    objUpdatedStatus = frm.objRegStatus;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return IsOKClicked;
        }

        /// <summary>
        /// Converts four task dates in place. DateTime.ToLocalTime treats an Unspecified kind as
        /// UTC and leaves a Local kind unchanged, so a second call on the same task changes
        /// nothing.
        /// </summary>
        public static void ChangeToLocalTime(cTaskProperties ObjTask)
        {
            if (!cCommonFunctions.LogAndCheck("ChangeToLocalTime", "SyvaNia.RENTERAStatic")) return;
            try
            {
                ObjTask.DateCompleted = ObjTask.DateCompleted.ToLocalTime();
                ObjTask.DueDate = ObjTask.DueDate.ToLocalTime();
                ObjTask.ModifiedDate = ObjTask.ModifiedDate.ToLocalTime();
                ObjTask.StartDate = ObjTask.StartDate.ToLocalTime();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

    

        /// <summary>
        /// Chooses the registry product name from IsSingleUser. ShowLicense and
        /// SetRegistrationStatus call it before creating registration objects so those objects get
        /// the matching product name.
        /// </summary>
        public static void SetRegistrationProductName()
        {
            if (!IsSingleUser)
            {
                cCommonFunctions.strProductRegistryName = "KanbanTaskManager";
            }
            else
            {
                cCommonFunctions.strProductRegistryName = "KanbanTaskManagerSingle";
            }
        }

        /// <summary>
        /// Sets the registry product name and the product display name, both held in
        /// cCommonFunctions.
        /// </summary>
        public static void InitializeGlobalVariblesAndObjects()
        {
            if (!cCommonFunctions.LogAndCheck("InitializeGlobalVariblesAndObjects", "SyvaNia.RENTERAStatic")) return;
            try
            {
                SetRegistrationProductName();

                cCommonFunctions.ProductName = "Kanban Task Manager";
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }


        }

        /// <summary>
        /// Returns the folder under the user's Documents, creating it when absent. An empty string
        /// means the folder could not be made; Path.Combine with it then yields a bare file name
        /// relative to the current directory.
        /// </summary>
        public static string GetRENTERAMyDocumentsFolder()
        {
            if (!cCommonFunctions.LogAndCheck("GetRENTERAMyDocumentsFolder", "SyvaNia.RENTERAStatic")) return "";
            try
            {
                string strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"My RENTERA");
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                }
                return strPath;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Adds the placeholder responsible only for SharePoint connections, only when Responsibles
        /// is non-null, and only when no entry has exactly the placeholder name. Returns true when
        /// it added one. Unlike GetDefaultResponsible, it does nothing when Responsibles is null.
        /// </summary>
        public static bool AddDefaultResponsible()
        {
            if (!cCommonFunctions.LogAndCheck("AddDefaultResponsible", "SyvaNia.RENTERAStatic")) return false;
            try
            {
                if (objRENTERASettings != null && objRENTERASettings.Responsibles != null)
                {
                    if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                    {
                        if (objRENTERASettings.Responsibles.Where(a => a.Name == objLang.LNGRESPONSIBLEDEFAUTLVALUE).FirstOrDefault() == null)
                        {
                            NewDefaultResponsible();
                            return true;
                        }
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }

        }

        /// <summary>
        /// First means first in array order, which is alphabetical only after SortSettingObjects
        /// has run. No projects, a null array or unloaded settings give an empty string.
        /// </summary>
        public static string GetFirstProjectName()
        {
            cProjectProps objProjectProps = new cProjectProps();
            try
            {
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    return objRENTERASettings.Projects[0].Name;
                }
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Returns the first project object in array order, or null when there are none or settings
        /// are not loaded.
        /// </summary>
        public static cProjectProps GetFirstProjectObj()
        {
            try
            {
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    return objRENTERASettings.Projects[0];
                }
            }
            catch
            {
            }
            return null;

        }

        /// <summary>
        /// Returns the first extra value's name in array order; an empty string means none exists.
        /// </summary>
        public static string GetFirstExtraValue()
        {
            cExtraFieldPropertiesSP objExtra = new cExtraFieldPropertiesSP();
            try
            {
                if (objRENTERASettings.ExtraValues != null && objRENTERASettings.ExtraValues.Count() > 0)
                {
                    return objRENTERASettings.ExtraValues[0].Name;
                }
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Returns the first extra value's ID; 0 means no extra values, or settings that are not
        /// loaded.
        /// </summary>
        public static int GetFirstExtraValueID()
        {
            cExtraFieldPropertiesSP objExtra = new cExtraFieldPropertiesSP();
            try
            {
                if (objRENTERASettings.ExtraValues != null && objRENTERASettings.ExtraValues.Count() > 0)
                {
                    return objRENTERASettings.ExtraValues[0].ID;
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Appends the placeholder responsible with the fixed ID 100000, marks it as a
        /// non-SharePoint user and sets IsNewResponsible. It does not check for an existing
        /// placeholder, so two calls would add two entries with the same ID; callers look it up
        /// first.
        /// </summary>
        private static cResponsibleProps NewDefaultResponsible()
        {
            try
            {
                // A null Responsibles gives a null list, which the check below replaces with an
                // empty one.
                List<cResponsibleProps> objResCollection = objRENTERASettings.Responsibles != null ? objRENTERASettings.Responsibles.ToList() : null;

                if (objResCollection == null)
                    objResCollection = new List<cResponsibleProps>();
                cColorCode objColor = new cColorCode();
                // The colours of current responsibles are removed from objColor's dictionary
                // before the pick.
                objColor.RemoveExistingColorsFromDictionary(GetExistingResponsiblesColors());
                cResponsibleProps objRes = new cResponsibleProps();
                objRes.Name = objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                objRes.ID = 100000;
                objRes.Color = objColor.GetHexFromRGB(objColor.GetRGBFromColor(objColor.GetColorFromRGB("")));
                objRes.PicPath = "";
                objRes.NonKTMSPUser = true;
                objResCollection.Add(objRes);
                // A new array replaces the old one, so code still holding the previous
                // Responsibles array does not see the addition.
                objRENTERASettings.Responsibles=objResCollection.ToArray();
                IsNewResponsible = true;
                return objRes;
            }
            catch(Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Returns the entry whose name exactly equals the placeholder name, creating and appending
        /// it when it is absent or when Responsibles is null. With no settings object at all,
        /// NewDefaultResponsible fails, logs and returns null.
        /// </summary>
        public static cResponsibleProps GetDefaultResponsible()
        {
            try
            {
                if (objRENTERASettings != null && objRENTERASettings.Responsibles != null)
                {
                    cResponsibleProps objRes = objRENTERASettings.Responsibles.Where(a => a.Name == objLang.LNGRESPONSIBLEDEFAUTLVALUE).FirstOrDefault();
                    if (objRes == null)
                        return NewDefaultResponsible();
                    else
                        return objRes;
                }
                else
                {
                    return NewDefaultResponsible();
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Unlike the other first-entry getters, this returns a new blank object instead of null
        /// when no responsible exists.
        /// </summary>
        public static cResponsibleProps GetFirstResponsibleObject()
        {
            cResponsibleProps objResponsibleProps = new cResponsibleProps();
            try
            {
                if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                {
                    return objRENTERASettings.Responsibles[0];
                }
            }
            catch
            {
            }
            return objResponsibleProps;
        }

        /// <summary>
        /// Replaces DefaultPhase with the name of the phase whose ID is iDefaultPhaseId; the
        /// incoming DefaultPhase text is never used as input. With no phases or an unknown ID, both
        /// outputs are reset to an empty string and 0.
        /// </summary>
        public static void SetPhaseDefaultVal(ref string DefaultPhase, ref int iDefaultPhaseId)
        {
            try
            {
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    DefaultPhase = GetPhaseByID(iDefaultPhaseId);
                    if (!string.IsNullOrEmpty(DefaultPhase))
                    {
                        return;
                    }
                }
            }
            catch
            {
            }
            DefaultPhase = "";
            iDefaultPhaseId = 0;
        }

        /// <summary>
        /// Same pattern for lanes: the name comes from GetLaneByID, and when no name is found the
        /// name is reset to empty and the ID to 0.
        /// </summary>
        public static void SetLaneDefaultVal(ref string DefaultLane, ref int iDefaultLaneId)
        {
            try
            {
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    DefaultLane = GetLaneByID(iDefaultLaneId);
                    if (!string.IsNullOrEmpty(DefaultLane))
                    {
                        return;
                    }
                }
            }
            catch
            {
            }
            DefaultLane = "";
            iDefaultLaneId = 0;
        }

        /// <summary>
        /// For an unknown ID, FirstOrDefault returns null and reading its Name throws. The catch
        /// turns that into an empty string, the same result as having no phases.
        /// </summary>
        public static string GetPhaseByID(int intPhaseID)
        {
            try
            {
                cPhaseProps objPhase = new cPhaseProps();
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    return objRENTERASettings.Phases.Where(a => a.ID == intPhaseID).FirstOrDefault().Name;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same as GetPhaseByID for lanes: an unknown ID throws on Name and ends as an empty
        /// string.
        /// </summary>
        public static string GetLaneByID(int intLaneID)
        {
            try
            {
                cLanePropertiesSP objLane = new cLanePropertiesSP();
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    return objRENTERASettings.Lanes.Where(a => a.ID == intLaneID).FirstOrDefault().Name;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// An unknown ID falls back to the first phase rather than null; only missing phases or an
        /// exception give null.
        /// </summary>
        public static cPhaseProps GetPhaseObjByID(int intPhaseID)
        {
            try
            {
                cPhaseProps objPhase = null;
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    objPhase = objRENTERASettings.Phases.Where(a => a.ID == intPhaseID).FirstOrDefault();
                    if (objPhase == null)
                    {
                        return GetFirstPhaseObj();
                    }
                }
                return objPhase;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Treats counter as a zero-based position in the Phases array: with phase IDs 4, 7 and 9
        /// in that order, counter 1 gives 7. A negative counter or one past the end gives the first
        /// phase's ID. Null phases throw and give 0.
        /// </summary>
        public static int GetBuiltinPhaseIDFromStatus(int counter)
        {
            try
            {
                int intloc = 0;
                foreach (cPhaseProps phs in objRENTERASettings.Phases)
                {
                    if (intloc == counter)
                    {
                        return phs.ID;
                    }
                    intloc++;
                }

                if (objRENTERASettings.Phases.Count() > 0)
                {
                    return GetFirstPhaseID();
                }
            }
            catch
            {
            }
            return 0;
        }
        /// <summary>
        /// Returns 0 when there are no phases, which callers can read as no phase.
        /// </summary>
        public static int GetFirstPhaseID()
        {
            try
            {
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    return objRENTERASettings.Phases[0].ID;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
        public static cPhaseProps GetFirstPhaseObj()
        {
            try
            {
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    return objRENTERASettings.Phases[0];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The first lane getters follow the phase ones: first by array order, with null, 0 or an
        /// empty string when there are no lanes.
        /// </summary>
        public static cLanePropertiesSP GetFirstLaneObj()
        {
            try
            {
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    return objRENTERASettings.Lanes[0];
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public static int GetFirstLaneID()
        {
            try
            {
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    return objRENTERASettings.Lanes[0].ID;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        public static string GetFirstLaneName()
        {
            try
            {
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    return objRENTERASettings.Lanes[0].Name;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Single-user installs always get the current user, whatever the argument. Otherwise a
        /// non-empty argument is returned as is. An empty one follows the configured default: the
        /// default-value label means the current user, the empty label means the placeholder
        /// responsible name, and any other text is used directly.
        /// </summary>
        public static string GetDefaultResponsibleName(string strResponsible)
        {
            try
            {
                if (IsSingleUser)
                {
                    return GetCurrentUser();
                }

                if (string.IsNullOrEmpty(strResponsible))
                {
                    if (objRENTERASettings.DefaultValues.Responsible == objLang.LNGDEFAULTVALUE)
                    {
                        return GetCurrentUser();
                    }
                    else if (objRENTERASettings.DefaultValues.Responsible == objLang.LNGEMPTY)
                    {
                        return objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                    }
                    else
                    {
                        return objRENTERASettings.DefaultValues.Responsible;
                    }
                }
                else
                {
                    return strResponsible;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// For SharePoint, the user comes from the saved current-user JSON file in the app folder,
        /// and a missing file gives an empty string; other connections use
        /// cCommonFunctions.CurrentUser. There is no try, so a malformed file or null settings
        /// throw to the caller.
        /// </summary>
        public static string GetCurrentUser()
        {
            if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
            {
                string strCurrentuserpath = Path.Combine(cCommonFunctions.getAppFolderPath("RENTERA"), "RENTERACurrentUser.txt");
                if (File.Exists(strCurrentuserpath))
                {
                    string strCurrentUserSettings = File.ReadAllText(strCurrentuserpath);
                    JavaScriptSerializer jss = new JavaScriptSerializer();
                    cResponsibleProps objcResponsibleProps = jss.Deserialize<cResponsibleProps>(strCurrentUserSettings);
                    if (objcResponsibleProps != null)
                    {
                        return objcResponsibleProps.Name;
                    }
                }
                return "";
            }
            else
            {
                return cCommonFunctions.CurrentUser;
            }
        }

        /// <summary>
        /// An ID of 0 or less, or one GetResponsibleObj returns null for, resets both outputs to an
        /// empty string and 0.
        /// </summary>
        public static void SetResponsibleDefaultVal(ref string DefaultResponsible, ref int iDefaultResponsibleId)
        {
            try
            {
                if (iDefaultResponsibleId > 0)
                {
                    cResponsibleProps objResp = GetResponsibleObj(iDefaultResponsibleId);
                    if (objResp != null)
                    {
                        DefaultResponsible = objResp.Name;
                        iDefaultResponsibleId = objResp.ID;
                        return;
                    }
                }
            }
            catch
            {
            }
            DefaultResponsible = "";
            iDefaultResponsibleId = 0;
        }

        /// <summary>
        /// An unknown ID gives null. An empty or null Responsibles array, or an exception, gives a
        /// new blank object instead, which callers that check only for null will accept.
        /// </summary>
        public static cResponsibleProps GetResponsibleObj(int intResponsibleID)
        {
            try
            {
                cResponsibleProps objRes = new cResponsibleProps();
                if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                {
                    objRes = objRENTERASettings.Responsibles.Where(a => a.ID == intResponsibleID).FirstOrDefault();
                    if (objRes == null)
                    {
                        return null;
                    }
                }
                return objRes;
            }
            catch
            {
                return new cResponsibleProps();
            }
        }
        /// <summary>
        /// Matches names after trimming and without regard to case, so ' sales ' finds Sales. Null
        /// or empty input and no match give null, while an exception gives a new blank object.
        /// </summary>
        public static cResponsibleProps GetResponsibleObjByName(string strName)
        {
            try
            {
                if (string.IsNullOrEmpty(strName)) return null;
                cResponsibleProps objRes = null;
                if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                {
                    objRes = new cResponsibleProps();
                    objRes = objRENTERASettings.Responsibles.Where(a => a.Name.Trim().ToLower() == strName.Trim().ToLower()).FirstOrDefault();
                    if (objRes == null)
                    {
                        return null;
                    }
                }
                return objRes;
            }
            catch
            {
                return new cResponsibleProps();
            }
        }

        /// <summary>
        /// Collects each responsible's colour in array order, keeping duplicates and nulls. With no
        /// settings or no responsibles the list is empty, so callers can pass it on without a null
        /// check.
        /// </summary>
        public static List<string> GetExistingResponsiblesColors()
        {
            List<string> LstColor = new List<string>();
            if (objRENTERASettings != null && objRENTERASettings.Responsibles != null)
            {
                foreach (cResponsibleProps ojRes in objRENTERASettings.Responsibles)
                {
                    LstColor.Add(ojRes.Color);
                }
            }
            return LstColor;
        }

        /// <summary>
        /// Same lookup as GetResponsibleObj: null for an unknown ID, and a blank object for an
        /// empty list or an exception.
        /// </summary>
        public static cResponsibleProps GetResponsibleObjByAssignTo(int intResponsibleID)
        {
            try
            {
                cResponsibleProps objRes = new cResponsibleProps();
                if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                {
                    objRes = objRENTERASettings.Responsibles.Where(a => a.ID == intResponsibleID).FirstOrDefault();
                    if (objRes == null)
                    {
                        return null;
                    }
                }
                return objRes;
            }
            catch
            {
                return new cResponsibleProps();
            }
        }

        /// <summary>
        /// Looks up the ID for the given project name with an exact, case-sensitive match; when it
        /// is found, both values stay. When it is not, iDefaultProjectId has already become 0. The
        /// name is then cleared only if the configured default project is the empty label;
        /// otherwise the unknown name is kept with ID 0.
        /// </summary>
        public static void SetProjectDefaultVal(ref string DefaultProject, ref int iDefaultProjectId)
        {
            try
            {
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    iDefaultProjectId = GetProjectIDByName(DefaultProject);
                    if (iDefaultProjectId > 0)
                    {
                        return;
                    }
                }
            }
            catch
            {
            }
            if (objRENTERASettings.DefaultValues != null && objRENTERASettings.DefaultValues.Project == objLang.LNGEMPTY)
            {
                DefaultProject = "";
                iDefaultProjectId = 0;
            }
        }

        /// <summary>
        /// Unknown IDs, and projects with an empty name, give an empty string.
        /// </summary>
        public static string GetProjectNameByID(int intProjectID)
        {
            try
            {
                cProjectProps objProject = new cProjectProps();
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    objProject = objRENTERASettings.Projects.Where(a => a.ID == intProjectID).FirstOrDefault();
                    if (objProject == null || string.IsNullOrEmpty(objProject.Name))
                    {
                        return "";
                    }
                }
                return objProject.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the name of the extra value with the given ID, or an empty string when the ID is
        /// unknown.
        /// </summary>
        public static string GetExtraValue(int intExtraValueID)
        {
            try
            {
                cExtraFieldPropertiesSP objExtra = new cExtraFieldPropertiesSP();
                if (objRENTERASettings.ExtraValues != null && objRENTERASettings.ExtraValues.Count() > 0)
                {
                    objExtra = objRENTERASettings.ExtraValues.Where(a => a.ID == intExtraValueID).FirstOrDefault();
                    if (objExtra == null)
                    {
                        return "";
                    }
                }
                return objExtra.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Matches names after trimming and without regard to case. Unknown names and null input
        /// give 0.
        /// </summary>
        public static int GetExtraValueIDByName(string ExtraValueName)
        {
            try
            {
                cExtraFieldPropertiesSP objExtra = new cExtraFieldPropertiesSP();
                if (objRENTERASettings.ExtraValues != null && objRENTERASettings.ExtraValues.Count() > 0)
                {
                    objExtra = objRENTERASettings.ExtraValues.Where(a => a.Name.Trim().ToLower() == ExtraValueName.Trim().ToLower()).FirstOrDefault();
                    if (objExtra == null)
                    {
                        return 0;
                    }
                }
                return objExtra.ID;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Validates a phase ID: a known ID comes back unchanged, and an unknown one becomes the
        /// first phase's ID. With phases 1, 2, 3, input 9 gives 1.
        /// </summary>
        public static int GetPhase(int intPhaseID)
        {
            try
            {
                cPhaseProps objPhase = new cPhaseProps();
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    objPhase = objRENTERASettings.Phases.Where(a => a.ID == intPhaseID).FirstOrDefault();
                    if (objPhase == null)
                    {
                        return GetFirstPhaseID();
                    }
                }
                return objPhase.ID;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unknown names fall back to the first lane's ID; a null name throws on Trim and gives 0.
        /// </summary>
        public static int GetLaneID(string strLane)
        {
            try
            {
                cLanePropertiesSP objLane = new cLanePropertiesSP();
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    objLane = objRENTERASettings.Lanes.Where(a => a.Name.Trim().ToLower() == strLane.Trim().ToLower()).FirstOrDefault();
                    if (objLane == null)
                    {
                        return GetFirstLaneID();
                    }
                }
                return objLane.ID;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unknown IDs fall back to the first lane's name rather than an empty string.
        /// </summary>
        public static string GetLaneNameByID(int intID)
        {
            try
            {
                cLanePropertiesSP objLane = new cLanePropertiesSP();
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    objLane = objRENTERASettings.Lanes.Where(a => a.ID == intID).FirstOrDefault();
                    if (objLane == null)
                    {
                        return GetFirstLaneName();
                    }
                }
                return objLane.Name;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Unknown IDs fall back to the first lane object; only no lanes or an exception give null.
        /// </summary>
        public static cLanePropertiesSP GetLaneObjByID(int intID)
        {
            try
            {
                cLanePropertiesSP objLane = null;
                if (objRENTERASettings.Lanes != null && objRENTERASettings.Lanes.Count() > 0)
                {
                    objLane = objRENTERASettings.Lanes.Where(a => a.ID == intID).FirstOrDefault();
                    if (objLane == null)
                    {
                        return GetFirstLaneObj();
                    }
                }
                return objLane;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Matches the name exactly, with case and spaces significant, unlike GetProjectByName,
        /// which trims and ignores case. So 'Alpha ' finds no project named Alpha and gives 0.
        /// </summary>
        public static int GetProjectIDByName(string ProjectName)
        {
            try
            {
                cProjectProps objProject = new cProjectProps();
                if (objRENTERASettings.Projects != null && objRENTERASettings.Projects.Count() > 0)
                {
                    objProject = objRENTERASettings.Projects.Where(a => a.Name == ProjectName).FirstOrDefault();
                    if (objProject == null)
                    {
                        return 0;
                    }
                }
                return objProject.ID;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 without a lookup when no name is given and the configured default project is
        /// the empty label; every other case goes through GetProjectIDByName.
        /// </summary>
        public static int GetDefaultProject(string ProjectName)
        {
            try
            {
                if (string.IsNullOrEmpty(ProjectName) && objRENTERASettings.DefaultValues.Project == objLang.LNGEMPTY)
                {
                    return 0;
                }
                else
                {
                    return GetProjectIDByName(ProjectName);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Null or empty names give null. A non-empty name against an empty responsible list gives
        /// a new blank object, while a list with no match gives null.
        /// </summary>
        public static cResponsibleProps GetResponsibleByName(string ResponsibleName)
        {
            try
            {
                cResponsibleProps objRes = null;
                if (!string.IsNullOrEmpty(ResponsibleName))
                {
                    objRes = new cResponsibleProps();
                    if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                    {
                        objRes = objRENTERASettings.Responsibles.Where(a => a.Name.Trim().ToLower() == ResponsibleName.Trim().ToLower()).FirstOrDefault();
                    }
                }
                return objRes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works as an existence check: it returns the status number itself when a phase with that
        /// ID exists, and 0 otherwise.
        /// </summary>
        public static int GetPhaseIDByStatus(int Status)
        {
            try
            {
                cPhaseProps objProject = new cPhaseProps();
                if (objRENTERASettings.Phases != null && objRENTERASettings.Phases.Count() > 0)
                {
                    objProject = objRENTERASettings.Phases.Where(a => a.ID == Status).FirstOrDefault();
                    if (objProject == null)
                    {
                        return 0;
                    }
                }
                return objProject.ID;
            }
            catch
            {
                return 0;
            }
        }

        public static string CheckStringHasValueOrNull(string String)
        {
            if ((String != null))
            {
                return String;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Converts Outlook importance to the board scale where 3 is high: high gives 3, low gives
        /// 1, and normal or anything else gives 2.
        /// </summary>
        public static int GetKTMHTMLPeriortyID(Outlook.OlImportance OLPeriorty)
        {
            int intPeriorty = 2;
            try
            {
                if (OLPeriorty == Outlook.OlImportance.olImportanceHigh)
                {
                    intPeriorty = 3;
                }
                else
                    if (OLPeriorty == Outlook.OlImportance.olImportanceLow)
                    {
                        intPeriorty = 1;
                    }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return intPeriorty;
        }

        /// <summary>
        /// Reads the opposite scale, where 1 is high and 3 is low, and maps any other value to
        /// normal. GetOutlookPriority reads the scale the other way round.
        /// </summary>
        public static Outlook.OlImportance GetPriorityByHTMLID(int inPriority)
        {
            if (!cCommonFunctions.LogAndCheck("GetPriorityByHTMLID", "SyvaNia.RENTERAStatic")) return Outlook.OlImportance.olImportanceNormal;
            try
            {
                if (inPriority == 1)
                {
                    return Outlook.OlImportance.olImportanceHigh;
                }
                else if (inPriority == 3)
                {
                    return Outlook.OlImportance.olImportanceLow;
                }
                else
                {
                    return Outlook.OlImportance.olImportanceNormal;
                }
            }
            catch
            {
                return Outlook.OlImportance.olImportanceNormal;
            }
        }

        /// <summary>
        /// Swaps 1 and 3 and leaves 2 and all other values alone, converting between the two
        /// orientations; applying it twice restores the input.
        /// </summary>
        public static int GetJSPriority(int inPriority)
        {
            if (!cCommonFunctions.LogAndCheck("GetJSPriority", "SyvaNia.RENTERAStatic")) return inPriority;
            try
            {
                if (inPriority == 1)
                {
                    return 3;
                }
                else if (inPriority == 3)
                {
                    return 1;
                }
                else
                {
                    return inPriority;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return inPriority;
            }

        }

        /// <summary>
        /// Inverse of GetKTMHTMLPeriortyID: 3 gives high, 1 gives low, and anything else gives
        /// normal.
        /// </summary>
        public static Outlook.OlImportance GetOutlookPriority(int RENTERABoardPeriorty)
        {
            Outlook.OlImportance OLPeriorty = Outlook.OlImportance.olImportanceNormal;
            try
            {
                if (RENTERABoardPeriorty == 3)
                {
                    OLPeriorty = Outlook.OlImportance.olImportanceHigh;
                }
                else
                    if (RENTERABoardPeriorty == 1)
                    {
                        OLPeriorty = Outlook.OlImportance.olImportanceLow;
                    }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return OLPeriorty;
        }

        /// <summary>
        /// Reads the Name member of each element through dynamic binding, so any enumerable whose
        /// elements have a Name works. Null gives an empty list; an element without Name makes the
        /// binder throw, which gives null.
        /// </summary>
        public static List<String> MyChoiceFieldValues(dynamic SettingObject)
        {
            try
            {
                List<string> lstfieldValue = new List<string>();
                if (SettingObject == null)
                    return lstfieldValue;
                foreach (var fieldValue in SettingObject)
                {
                    lstfieldValue.Add(fieldValue.Name);
                }
                return lstfieldValue;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// An empty or null custom name means the default list, the same name TaskListName starts
        /// with.
        /// </summary>
        public static string GetCurrentTaskList(string CustomTaskListName)
        {
            try
            {
                if (string.IsNullOrEmpty(CustomTaskListName))
                {
                    return "RENTERA Tasks";
                }
                return CustomTaskListName;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Applies a settings JSON text. Text identical to the current settings returns at once
        /// with both outputs false. Otherwise the new text becomes objRENTERASettings and the
        /// previous text is parsed as the old settings, or a blank object when there was none. The
        /// change then flows through a local save, extra field setup, the SharePoint list switch
        /// and field updates, the default responsible, and storage under OtherSettings.
        /// </summary>
        public static void AddEditSettings(string strSettings, out bool SyncAll, out bool IsSettingsChanged)
        {
            SyncAll = false;
            IsSettingsChanged = false;
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                jss.MaxJsonLength = Int32.MaxValue;
                string strRENTERASettings = "";
                strRENTERASettings = RENTERAStatic.GetSettings();
                // The comparison is on raw text, so a difference in property order or spacing also
                // counts as a change.
                if (strRENTERASettings == strSettings)
                {
                    //No need to save anything.
                    return;
                }
                IsSettingsChanged = true;

                objRENTERASettings = jss.Deserialize<cRENTERASettings>(strSettings);

                cRENTERASettings oldSettings = new cRENTERASettings();
                if (!string.IsNullOrEmpty(strRENTERASettings))
                {
                    oldSettings = jss.Deserialize<cRENTERASettings>(strRENTERASettings);
                }

                // OldTaskListName must be set before TaskListName is recomputed, since
                // SwitchTaskList acts only when the two differ.
                OldTaskListName = RENTERAStatic.GetCurrentTaskList(oldSettings.CustomTaskListName);
                // This save runs before SetupExtraField and AddDefaultResponsible change the
                // object, so their changes reach only the JSON stored under OtherSettings at the
                // end.
                objRENTERASettings.SaveJSonSettings(false);

                if (!IsSingleUser)
                {
                    // Multi-user installs rebuild the object through GetSettingsObject, which also
                    // reloads the Outlook settings and runs the password decryption step.
                    GetSettingsObject();
                }

                TaskListName = GetCurrentTaskList(objRENTERASettings.CustomTaskListName);
                if(SetupExtraField(oldSettings.ExtraFieldName, objRENTERASettings.ExtraFieldName))
                {

                }
                // The strRENTERASettings != strSettings test is always true here, since equal texts
                // returned earlier.
                if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint && strRENTERASettings != strSettings)
                {
                    // SyncAll comes only from SwitchTaskList, so it ends true only after a
                    // SharePoint task list switch has been made.
                    SwitchTaskList(out SyncAll);
                    ObjDataLayer.objSPFunc.UpdateDisplayName(true);
                    ObjDataLayer.objSPFunc.UpdateChoices(oldSettings);

                }
                AddDefaultResponsible();

                string strObjectjson = jss.Serialize(objRENTERASettings);

                // The full new settings are written through the data layer under the OtherSettings
                // key. An error anywhere above is logged and leaves the outputs as they were set
                // so far.
                ObjDataLayer.AddKey("OtherSettings", strObjectjson);
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Applies a change of the extra field's name and reports whether the field setup changed.
        /// Both names empty gives false. Empty old and set new enables the field. Set old and empty
        /// new clears ExtraValues without a data-layer call. Set and different after trimming
        /// renames the field. For SharePoint, enabling or renaming refreshes the internal-name
        /// dictionary.
        /// </summary>
        public static bool SetupExtraField(string strOldExtraField, string strNewExtraField)
        {
            if (!cCommonFunctions.LogAndCheck("SetupExtraField", "SyvaNia.RENTERAStatic")) return false;
            try
            {
                if(!string.IsNullOrEmpty( strNewExtraField))
                {
                    strNewExtraField = strNewExtraField.Trim();
                }
                //fill internal name
                objRENTERASettings.ExtraFieldName = strNewExtraField;
                if (string.IsNullOrEmpty(strOldExtraField))
                {
                    if (!string.IsNullOrEmpty(strNewExtraField))
                    {
                        ObjDataLayer.EnableExtraField();
                        if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                        {
                            objOLSettings.objDicInternalTaskName = ObjDataLayer.FillTaskFiledsInterNameDictionaries();
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(strNewExtraField))
                    {
                        objRENTERASettings.ExtraValues = null;
                    }
                    else
                    {
                        // Example: old 'Cost ' and new 'Cost' trim to the same text, so nothing is
                        // renamed and false is returned, though the trimmed new name has already
                        // been stored.
                        if (strOldExtraField.Trim() != strNewExtraField.Trim())
                        {
                            ObjDataLayer.RenameExtraField(strOldExtraField, strNewExtraField);
                            if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                            {
                                objOLSettings.objDicInternalTaskName = ObjDataLayer.FillTaskFiledsInterNameDictionaries();
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }

        }

        /// <summary>
        /// 100 percent forces Completed and 0 forces NotStarted. Any other value, such as 50, keeps
        /// CurrentStatus, as does a false LogAndCheck.
        /// </summary>
        public static int GetOLStatusByPrecentDone(int PrecentDone, int CurrentStatus)
        {
            if (!cCommonFunctions.LogAndCheck("SwitchTaskList", "RENTERASettings.frmSettings")) return CurrentStatus;
            try
            {
                if (PrecentDone == 100)
                {
                    return (int)cCommonFunctions.enStatus.Completed;
                }
                else if (PrecentDone == 0)
                {
                    return (int)cCommonFunctions.enStatus.NotStarted;
                }
                return CurrentStatus;
            }
            catch
            {
                return CurrentStatus;
            }
        }

        /// <summary>
        /// Switches the SharePoint task list when TaskListName differs from OldTaskListName and the
        /// user has design permission. A switch resets JSLinkCSRVersion to 0, sets
        /// RaiseCacheVersion and SyncAll, blanks the stored task token in the registry, and reloads
        /// the internal field names for the new list.
        /// </summary>
        private static void SwitchTaskList(out bool SyncAll)
        {
            SyncAll = false;
            if (!cCommonFunctions.LogAndCheck("SwitchTaskList", "RENTERASettings.frmSettings")) return;
            try
            {
                if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (TaskListName != OldTaskListName)
                    {
                        if (ObjDataLayer.objSPFunc.CheckDesignPermission())
                        {
                            objRENTERASettings.JSLinkCSRVersion = 0;
                            RaiseCacheVersion = true;
                            // The default "RENTERA Tasks" list clears the custom list fields. Any
                            // other name is stored as both the list name and its GUID.
                            if (TaskListName == "RENTERA Tasks")
                            {
                                SyncAll = true;
                                objRENTERASettings.IsCustomTaskList = false;
                                objRENTERASettings.CustomTaskListName = "";
                                objRENTERASettings.CustomTaskListGUID = "";
                                ObjDataLayer.objSPFunc.SwitchTaskList();
                            }
                            else
                            {
                                SyncAll = true;
                                objRENTERASettings.IsCustomTaskList = true;
                                objRENTERASettings.CustomTaskListName = TaskListName;
                                objRENTERASettings.CustomTaskListGUID = TaskListName;
                                ObjDataLayer.objSPFunc.SwitchTaskList();
                            }

                            RemoveToken(Tokennames.TaskToken);
                            objOLSettings.objDicInternalTaskName = ObjDataLayer.FillTaskFiledsInterNameDictionaries();
                        }
                        else
                        {
                            // Without permission only a message is shown. Its button result is not
                            // used, SyncAll stays false, and nothing here reverts the new list
                            // name in the settings.
                            cCommonFunctions.ShowMessageBox(objLang.LNGGETPERMISSIONTOSWITCHTASKSLIST, MessageBoxButtons.OKCancel);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Refills TasksLists for SharePoint with lists whose BaseTemplate is 107 or 171, numbering
        /// them 1, 2, 3 in enumeration order, so the IDs depend on that order. There is no try, so
        /// errors reach the caller. Other connection types leave TasksLists unchanged.
        /// </summary>
        public static void SetTaskListsArray()
        {
            if (!cCommonFunctions.LogAndCheck("SetTaskListsArray", "RENTERAStatic")) return;
            if (objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
            {
                ListCollection objListColl = ObjDataLayer.objSPFunc.GetTaskList();
                List<cTaskListProperties> TaskLists = new List<cTaskListProperties>();
                int Count = 1;
                foreach (List list in objListColl)
                {
                    if (list.BaseTemplate == 107 || list.BaseTemplate == 171)
                    {
                        cTaskListProperties objListprops = new cTaskListProperties();
                        objListprops.ID = Count;
                        objListprops.Name = list.Title;
                        objListprops.GUID = list.Id.ToString();
                        TaskLists.Add(objListprops);
                        Count += 1;
                    }
                }
                objRENTERASettings.TasksLists = TaskLists.ToArray();
            }
        }

        /// <summary>
        /// Assigns sorted copies to the given object's arrays: projects, responsibles, extra values
        /// and task lists by name, phases and lanes by Sequence. OrderBy is stable, so equal keys
        /// keep their order. The first-entry getters return the first item of this order once it
        /// has been applied.
        /// </summary>
        public static void SortSettingObjects(cRENTERASettings objMySettings)
        {
            if (!cCommonFunctions.LogAndCheck("SortSettingObjects", "SyvaNia.cCommonSettings")) return;
            try
            {
                if (objMySettings.Projects != null)
                {
                    objMySettings.Projects = objMySettings.Projects.OrderBy(k => k.Name).ToArray();
                }
                if (objMySettings.Phases != null)
                {
                    objMySettings.Phases = objMySettings.Phases.OrderBy(k => k.Sequence).ToArray();
                }
                if (objMySettings.Responsibles != null)
                {
                    objMySettings.Responsibles = objMySettings.Responsibles.OrderBy(k => k.Name).ToArray();
                }
                if (objMySettings.ExtraValues != null)
                {
                    objMySettings.ExtraValues = objMySettings.ExtraValues.OrderBy(k => k.Name).ToArray();
                }
                if (objMySettings.Lanes != null)
                {
                    objMySettings.Lanes = objMySettings.Lanes.OrderBy(k => k.Sequence).ToArray();
                }
                if (objMySettings.TasksLists != null && objMySettings.TasksLists.Count() > 0)
                {
                    objMySettings.TasksLists = objMySettings.TasksLists.OrderBy(k => k.Name).ToArray();

                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Compares old and new settings field by field and stops at the first difference. The
        /// order is the five entity arrays through ArraysEqual, then extra field name, custom-list
        /// flag, colour association, task lists, custom list name, registration status, checklist
        /// and time-logging flags, and finally the default values.
        /// </summary>
        public static bool IsSettingChanged(cRENTERASettings objOldSetting, cRENTERASettings ObjNewSetting)
        {
            if (!cCommonFunctions.LogAndCheck("IsSettingChanged", "RENTERAStatic")) return false;
            try
            {
                bool IsChanged = false;
                IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.Projects, ObjNewSetting.Projects);
                if (!IsChanged)
                {
                    IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.Phases, ObjNewSetting.Phases);
                }
                if (!IsChanged)
                {
                    IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.Responsibles, ObjNewSetting.Responsibles);
                }

                if (!IsChanged)
                {
                    IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.ExtraValues, ObjNewSetting.ExtraValues);
                }

                if (!IsChanged)
                {
                    IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.Lanes, ObjNewSetting.Lanes);
                }

                if (!IsChanged && objOldSetting.ExtraFieldName != ObjNewSetting.ExtraFieldName)
                {
                    IsChanged = true;
                }

                if (!IsChanged && objOldSetting.IsCustomTaskList != ObjNewSetting.IsCustomTaskList)
                {
                    IsChanged = true;
                }

                if(!IsChanged && objOldSetting.ColorAssociation != ObjNewSetting.ColorAssociation)
                {
                    IsChanged = true;
                }

                if (!IsChanged)
                {
                    IsChanged = !cCommonFunctions.ArraysEqual(objOldSetting.TasksLists, ObjNewSetting.TasksLists);
                }

                if (!IsChanged && objOldSetting.CustomTaskListName != ObjNewSetting.CustomTaskListName)
                {
                    IsChanged = true;
                }

                if (!IsChanged && objOldSetting.RegOLS != ObjNewSetting.RegOLS)
                {
                    IsChanged = true;
                }
                if (!IsChanged && (objOldSetting.IsCheckList != ObjNewSetting.IsCheckList || objOldSetting.IsTimeLogging != ObjNewSetting.IsTimeLogging))
                {
                    IsChanged = true;
                }

                if(!IsChanged)
                {
                    IsChanged = IsDefaultValuesChanged(objOldSetting.DefaultValues, ObjNewSetting.DefaultValues);
                }

                return IsChanged;
            }
            catch
            {
                return true; //if arise any exception, then do save the settings again.
            }
        }
        /// <summary>
        /// Any difference in responsible, project, priority, start date or due date counts as a
        /// change. A null on either side throws when read and is treated as changed, even when both
        /// sides are null.
        /// </summary>
        private static bool IsDefaultValuesChanged(cDefaultValues objOldDef,cDefaultValues objNewDef)
        {
            try
            {
                    if (objOldDef.Responsible != objNewDef.Responsible)
                    {
                        return true;
                    }
                if (objOldDef.Project != objNewDef.Project)
                {
                    return true;
                }
                if(objOldDef.Priority != objNewDef.Priority)
                {
                    return true;
                }
                if(objOldDef.StartDate != objNewDef.StartDate)
                {
                    return true;
                }
                if(objOldDef.DueDate != objNewDef.DueDate)
                {
                    return true;
                }
            }
            catch
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// For single-user installs, sets PhaseDeletein on every phase whose Sequence is 5 and
        /// clears it on the rest; this matches LoadDefaultStatus, where completed gets sequence 5.
        /// If no phase has sequence 5, none is marked.
        /// </summary>
        public static void SetMoveCloseForSU()
        {
            if (!cCommonFunctions.LogAndCheck("SetMoveCloseForSU", "KanbanTaskManager.frmHtml")) return;
            try
            {
                if (IsSingleUser)
                {
                    if (objRENTERASettings.Phases != null)
                    {
                        foreach (cPhaseProps objphase in objRENTERASettings.Phases)
                        {
                            if (objphase.Sequence == 5)
                            {
                                objphase.PhaseDeletein = true;
                            }
                            else
                            {
                                objphase.PhaseDeletein = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Decides whether the upgrade routine must run, and records the version once it succeeds.
        /// Outside the add-in it compares the running version with LastUpdatedVersion; an empty
        /// LastUpdatedVersion always counts as an upgrade. A false CheckUpdate returns false
        /// without recording the version, so the next call tries the upgrade again.
        /// </summary>
        public static bool UpgradeRENTERA(bool CalledFromAddin)
        {
            if (!cCommonFunctions.LogAndCheck("UpgradeRENTERA", "RENTERASettings.frmMain")) return false;
            try
            {
                bool IsUpgradeRENTERA = false;
                string strCurrentVersion = "";
                if (!CalledFromAddin)
                {
                    strCurrentVersion = cCommonFunctions.GetCurrentVersion();
                    string[] strNewVerison = strCurrentVersion.Split(new char[] { '.' });
                    if (string.IsNullOrEmpty(objRENTERASettings.LastUpdatedVersion))
                    {
                        IsUpgradeRENTERA = true;
                    }
                    else
                    {
                        string[] strLastVersion = objRENTERASettings.LastUpdatedVersion.Split(new char[] { '.' });
                        IsUpgradeRENTERA = cCommonFunctions.CheckVersionUpgrade(strNewVerison, strLastVersion);
                    }
                }
                else
                {
                    // From the add-in the upgrade always runs. strCurrentVersion stays empty, so
                    // CheckUpdate gets an empty version and an empty LastUpdatedVersion is
                    // recorded on success.
                    IsUpgradeRENTERA = true;
                }

                if (IsUpgradeRENTERA)
                {
                    cUpgrade objUpdate = new cUpgrade();
                    if (!objUpdate.CheckUpdate(strCurrentVersion))
                    {
                        return false;        
                    }
                    objRENTERASettings.LastUpdatedVersion = strCurrentVersion;
                }
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Refreshes objUpdatedStatus from the registration check and keeps RegDOL in step with it.
        /// Premium installs set ValidRegistered in the settings and return early, leaving
        /// objUpdatedStatus unchanged.
        /// </summary>
        public static void SetRegistrationStatus()
        {

            if (!cCommonFunctions.LogAndCheck("SetRegistrationStatus", "SyvaNia.RENTERAStatic")) return;
            try
            {
                string strClientDateTime = "";
                if (IsPremium)
                {
                    objRENTERASettings.RegOLS = cCommonFunctions.RegStatus.ValidRegistered;
                    return;
                }
                if (objRENTERASettings != null && !string.IsNullOrEmpty(objRENTERASettings.RegDOL))
                {
                    strClientDateTime = objRENTERASettings.RegDOL;
                }
                SetRegistrationProductName();
                cRegistration objCreg = new cRegistration(objLang.LNGONEYEAROLD);
                objCreg.strProductForRegistration = cCommonFunctions.strProductRegistryName;
                string strRegStatus = objCreg.GetRegStatus("", "", strClientDateTime, false);
                bool RegDateupdate = false;
                // When the check says Trial but a client date came back, the check is repeated
                // with no client date and the date is cleared, so RegDOL is later set to an empty
                // string.
                if (strRegStatus == "Trial" && !string.IsNullOrEmpty(objCreg.Clientdatetime))
                {
                    strRegStatus = objCreg.GetRegStatus("", "", "", false);
                    strClientDateTime = "";
                    objCreg.Clientdatetime = "";
                    RegDateupdate = true;
                }

                objUpdatedStatus = cCommonFunctions.RegStatusStringtoObject(strRegStatus);


                // The non-short-circuit | evaluates both sides. RegDOL is written when the
                // registration object returned a different client date or when the trial case
                // above cleared it.
                if ((strClientDateTime != objCreg.Clientdatetime) | RegDateupdate)
                {
                    objRENTERASettings.RegDOL = objCreg.Clientdatetime;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Replaces Lanes with lanes copied from the old format: ID, caption as the name, sequence
        /// and WIP. A null input throws in the foreach, is logged, and leaves Lanes untouched.
        /// </summary>
        public static void FillLanesFromOldSettings(cOldLaneProperties[] objLanes)
        {
            if (!cCommonFunctions.LogAndCheck("FillLanesFromOldSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                List<cLanePropertiesSP> objLane = new List<cLanePropertiesSP>();
                foreach (cOldLaneProperties objOldlaneProps in objLanes)
                {
                    cLanePropertiesSP objobj = new cLanePropertiesSP();
                    objobj.ID = objOldlaneProps.LaneId;
                    objobj.Name = objOldlaneProps.LaneCaption;
                    objobj.Sequence = objOldlaneProps.Sequence;
                    objobj.WIP = objOldlaneProps.WIP;
                    objLane.Add(objobj);
                }
                objRENTERASettings.Lanes = objLane.ToArray<cLanePropertiesSP>();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Replaces ExtraValues with the old entries' IDs and names; a null input is logged and
        /// leaves ExtraValues as it was.
        /// </summary>
        public static void FillExtraValuesFromOldSettings(cExtraValue[] objLanes)
        {
            if (!cCommonFunctions.LogAndCheck("FillExtraValuesFromOldSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                List<cExtraFieldPropertiesSP> objExtra = new List<cExtraFieldPropertiesSP>();
                foreach (cExtraValue objOldExraValue in objLanes)
                {
                    cExtraFieldPropertiesSP objobj = new cExtraFieldPropertiesSP();
                    objobj.ID = objOldExraValue.ID;
                    objobj.Name = objOldExraValue.Name;
                    objExtra.Add(objobj);
                }
                objRENTERASettings.ExtraValues = objExtra.ToArray<cExtraFieldPropertiesSP>();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Replaces Responsibles with the old entries' ID, name and hide flag. Colour and picture
        /// are not copied, so the new entries carry their defaults.
        /// </summary>
        public static void FillResponsibleFromOldSettings(cOldResponsibleProperties[] objLanes)
        {
            if (!cCommonFunctions.LogAndCheck("FillResponsibleFromOldSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                List<cResponsibleProps> objRespos = new List<cResponsibleProps>();
                foreach (cOldResponsibleProperties objOldRes in objLanes)
                {
                    cResponsibleProps objobj = new cResponsibleProps();
                    objobj.ID = objOldRes.ResponsibleId;
                    objobj.Name = objOldRes.ResponsibleName;
                    objobj.Hide = objOldRes.Hide;
                    objRespos.Add(objobj);
                }
                objRENTERASettings.Responsibles = objRespos.ToArray<cResponsibleProps>();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Phase names come from position, not from the old data: the first old phase is named not
        /// started, the second in progress, and so on up to deferred. Copying stops after five
        /// phases, so seven old phases give five. IDs, order, WIP, delete flag, hide flag and
        /// column count are copied.
        /// </summary>
        public static void FillPhaseFromOldSettings(cOldPhaseProperties[] objPhases)
        {
            if (!cCommonFunctions.LogAndCheck("FillPhaseFromOldSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                int Count = 1;
                List<cPhaseProps> objPhase = new List<cPhaseProps>();
                foreach (cOldPhaseProperties objOldPhase in objPhases)
                {
                    cPhaseProps objobj = new cPhaseProps();
                    objobj.ID = objOldPhase.PhaseID;
                    objobj.Name = GetPhaseNameByStatusID(Count);
                    objobj.Sequence = objOldPhase.PhaseOrder;
                    objobj.WIP = objOldPhase.WIP;
                    objobj.PhaseDeletein = objOldPhase.IsDeleted;
                    objobj.Hide = objOldPhase.Hide;
                    objobj.NumberOfTaskColumns=objOldPhase.kanbanColumnCount;
                    objPhase.Add(objobj);
                    Count += 1;
                    // Count reaches 6 after the fifth phase has been added, which ends the loop.
                    if (Count == 6)
                    { 
                        break;
                    }
                }
                objRENTERASettings.Phases = objPhase.ToArray<cPhaseProps>();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Replaces Projects with the old entries' ID, name, hide flag and colour code.
        /// </summary>
        public static void FillProjectFromOldSettings(cOldProjectProperties[] objLanes)
        {
            if (!cCommonFunctions.LogAndCheck("FillProjectFromOldSettings", "SyvaNia.RENTERAStatic")) return;
            try
            {
                List<cProjectProps> objProject = new List<cProjectProps>();
                foreach (cOldProjectProperties objOldPro in objLanes)
                {
                    cProjectProps objobj = new cProjectProps();
                    objobj.ID = objOldPro.ProjectId;
                    objobj.Name = objOldPro.ProjectName;
                    objobj.Hide = objOldPro.Hide;
                    objobj.Color = objOldPro.ColorCode;
                    objProject.Add(objobj);
                }
                objRENTERASettings.Projects = objProject.ToArray<cProjectProps>();
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Fills only the missing descriptions and handles ProjectPros and LanePros separately. The
        /// localized label is used for both the display and internal name; unlike
        /// GetSettingsObject, no SharePoint internal names are looked up.
        /// </summary>
        public static void SetProjectAndLaneDefaultNames()
        {
            if (!cCommonFunctions.LogAndCheck("SetProjectAndLaneDefaultNames", "SyvaNia.RENTERAStatic")) return;
            try
            {
                if (objRENTERASettings.ProjectPros == null)
                {
                    objRENTERASettings.ProjectPros = new RENTERAFieldPros();
                    objRENTERASettings.ProjectPros.Name = objLang.LNGPROJECT;
                    objRENTERASettings.ProjectPros.InternalName = objLang.LNGPROJECT;
                }
                if (objRENTERASettings.LanePros == null)
                {
                    objRENTERASettings.LanePros = new RENTERAFieldPros();
                    objRENTERASettings.LanePros.Name = objLang.LNGLANE;
                    objRENTERASettings.LanePros.InternalName = objLang.LNGLANE;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Matches names after trimming and without regard to case. Null or empty names, no
        /// responsibles and exceptions all give false.
        /// </summary>
        public static bool IsResponsibleExist(string strName)
        {
            bool IsExist = false;
            try
            {
                if (string.IsNullOrEmpty(strName)) return IsExist;
                cResponsibleProps objRes = null;
                if (objRENTERASettings.Responsibles != null && objRENTERASettings.Responsibles.Count() > 0)
                {
                    objRes = new cResponsibleProps();
                    objRes = objRENTERASettings.Responsibles.Where(a => a.Name.Trim().ToLower() == strName.Trim().ToLower()).FirstOrDefault();
                    if (objRes != null)
                    {
                        IsExist = true;
                    }
                }
                return IsExist;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Starts at 1, so an empty list gives 1. Once the placeholder responsible exists, its ID
        /// of 100000 dominates: IDs 1, 2 and 100000 give 100000. There is no try, so a null
        /// Responsibles throws to the caller.
        /// </summary>
        public static int GetMaxResID()
        {
            int intMaxResID = 1;
            foreach (cResponsibleProps obj in objRENTERASettings.Responsibles)
            {
                if (obj.ID > intMaxResID)
                {
                    intMaxResID = obj.ID;
                }
            }
            return intMaxResID;
        }

        /// <summary>
        /// Returns the highest phase Sequence, never less than 1. A null Phases throws to the
        /// caller.
        /// </summary>
        public static int GetMaxPhaseSeq()
        {
            int intMaxResID = 1;
            foreach (cPhaseProps obj in objRENTERASettings.Phases)
            {
                if (obj.Sequence > intMaxResID)
                {
                    intMaxResID = obj.Sequence;
                }
            }
            return intMaxResID;
        }

        /// <summary>
        /// Returns true only when it appended an entry. The new ID is one above GetMaxResID, so 5
        /// when the highest is 4, and the colour is picked after existing colours are removed. Null
        /// or empty input and an existing name give false; a null Responsibles throws on ToList, is
        /// logged and also gives false.
        /// </summary>
        public static bool AddDefaultUser(string strCurrentUser)
        {
            if (!cCommonFunctions.LogAndCheck("AddDefaultUser", "SyvaNia.RENTERAStatic")) return false;
            try
            {
                if (!string.IsNullOrEmpty(strCurrentUser))
                {
                    if (!IsResponsibleExist(strCurrentUser))
                    {
                        cColorCode ObjColor = new cColorCode();
                        ObjColor.RemoveExistingColorsFromDictionary(GetExistingResponsiblesColors());
                        List<cResponsibleProps> objResponsibleCollection = objRENTERASettings.Responsibles.ToList<cResponsibleProps>();

                        int MaxResID = GetMaxResID();
                        cResponsibleProps objRes = new cResponsibleProps();
                        objRes.Name = cCommonFunctions.CurrentUser;
                        objRes.ID = MaxResID + 1;
                        objRes.PicPath = "";
                        objRes.Hide = false;
                        objRes.Color = ObjColor.GetHexFromRGB(ObjColor.GetRGBFromColor(ObjColor.GetColorFromRGB("")));
                        objResponsibleCollection.Add(objRes);
                        objRENTERASettings.Responsibles = objResponsibleCollection.ToArray();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return false;
        }

        /// <summary>
        /// Scans all phases and keeps the last one flagged PhaseDeletein; with none flagged it
        /// returns 0.
        /// </summary>
        public static int GetPhaseIdOfDeleteIn()
        {
            if (!cCommonFunctions.LogAndCheck("GetPhaseIdOfCompleteIn", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                int intPhaseId = 0;
                foreach (cPhaseProps objph in objRENTERASettings.Phases)
                {
                    if (objph.PhaseDeletein)
                    {
                        intPhaseId = objph.ID;
                    }
                }
                return intPhaseId;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }


        }

        /// <summary>
        /// Starts from the first phase's ID and overwrites it with each trimmed, case-insensitive
        /// match, so the last match wins and an unknown name yields the first phase. A null name
        /// throws and gives 0.
        /// </summary>
        public static int GetPhaseIdByName(string strname)
        {
            if (!cCommonFunctions.LogAndCheck("GetPhaseIdByName", "SyvaNia.RENTERAStatic")) return 0;
            try
            {
                int intPhaseId = GetFirstPhaseID();
                foreach (cPhaseProps objph in objRENTERASettings.Phases)
                {
                    if (objph.Name.Trim().ToLower() == strname.Trim().ToLower())
                    {
                        intPhaseId = objph.ID;
                    }
                }
                return intPhaseId;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        /// <summary>
        /// Drops a DefaultValues object whose responsible, project, start date and due date are all
        /// empty strings and whose priority is null, so an all-blank default set is stored as null.
        /// Fields that are null rather than empty keep the object.
        /// </summary>
        public static void ValidateDefValueObject()
        {
            if (!cCommonFunctions.LogAndCheck("ValidateDefObject", "SyvaNia.RENTERAStatic")) return;
            try
            {
                if (objRENTERASettings.DefaultValues != null && objRENTERASettings.DefaultValues.Responsible == "" && objRENTERASettings.DefaultValues.Project == "" && objRENTERASettings.DefaultValues.StartDate == "" && objRENTERASettings.DefaultValues.DueDate == "" && objRENTERASettings.DefaultValues.Priority == null)
                {
                    objRENTERASettings.DefaultValues = null;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
