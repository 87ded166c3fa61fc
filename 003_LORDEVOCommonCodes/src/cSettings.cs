/*
 * Holds the help desk's shared configuration: responsibles, callers, caller categories, statuses,
 * problem types, FAQs, mail folders and miscellaneous values. It loads them either from the
 * database or from a JSON settings file in the network folder bound to the chosen Outlook root
 * folder. GetSettings is the entry point: it fills the lists, matches the current user against the
 * responsibles, reads a registry flag, and can trigger root folder selection and the licence
 * check. The root folder and its network path have to be set by SetLORDEVOOutlookFolder before
 * IsDBExists, SetupConnection, SaveJsonSetting or GetJSonSettings run, because each of them builds
 * file paths from objLORDEVOOutlookFolder.NetworkPath. SaveSettings writes the lists back to the
 * database and can re-serialize this object to the settings file, after which other clients are
 * signalled to reload. Licence state is kept in hidden fields of a configuration item on the root
 * folder, read and written through cRedemption.
 */
using bs365;
using bs365.SharingOptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace LORDEVOCommonCodes
{
    public partial class cSettings
    {
        /// <summary>
        /// Registration timestamp exchanged with cRegistration and frmLicense in SetupRegistration;
        /// it starts empty and is refilled from the root folder's hidden field. Being a private
        /// field, it is not included when JavaScriptSerializer serializes this object in
        /// SaveJsonSetting.
        /// </summary>
        string ClientDateTime;
        /// <summary>
        /// Keyed by caller name through DicList; in the JSON settings file this block is cut out
        /// and rebuilt by DivideCallers and BuildCallers rather than by the serializer.
        /// </summary>
        public cCallersList Callers { get; set; }
        public cResponsibles Responsibles { get; set; }
        public cCallerCategories objCallerCategory { get; set; }
        public cStatuses objStatuses { get; set; }
        public cProblemTypes objProblemTypes { get; set; }
        public string ReportToValue { get; set; }

        /// <summary>
        /// Set by GetCurrentUser to either the matching entry of Responsibles.DicList (the same
        /// object, not a copy) or a cResponsible that carries only the user's name.
        /// </summary>
        public cResponsible CurrentResponsible { get; set; }
        /// <summary>
        /// Gives a fresh instance working service hours before any database or file load, which may
        /// overwrite them. The times are anchored to the date of construction: an instance built on
        /// any day gets 08:00 to 17:00 with a break from 12:00 to 13:00 on that same day.
        /// </summary>
        public cSettings()
        {
            ClientDateTime = "";
            objLORDEVOOutlookFolder = new cOutlookFolder();
            OtherSettings = new cOtherSettings();
            OtherSettings.SetValue("ServiceStart", DateTime.Now.Date.Add(new TimeSpan(08, 00, 00)));
            OtherSettings.SetValue("ServiceEnd", DateTime.Now.Date.Add(new TimeSpan(17, 00, 00)));
            OtherSettings.SetValue("BreakStart", DateTime.Now.Date.Add(new TimeSpan(12, 00, 00)));
            OtherSettings.SetValue("BreakEnd", DateTime.Now.Date.Add(new TimeSpan(13, 00, 00)));
            // These two are stored as plain integers, 0 and 4, not as times.
            OtherSettings.SetValue("DayServiceStart", 0);
            OtherSettings.SetValue("DayServiceEnd", 4);
        }
        public cOtherSettings OtherSettings { get; set; }
        public cSimpleList EmailFolders { get; set; }
        public cFAQs objFAQs { get; set; }
        /// <summary>
        /// Mirrors the registry value "NoLiveMonitoring"; getNoLiveMonitorSettings sets it to 0
        /// when that value is absent or empty.
        /// </summary>
        public int noLiveMonitoring { get; set; }
        private const string LANGUAGEFILE = "FHelpDeskSettings";

        /// <summary>
        /// Filled by SetupConnection with either an Access or a SQL Server connection and then
        /// handed to cDataLayer.
        /// </summary>
        public cConnectionInfo objConInfo { get; set; }
        /// <summary>
        /// Matches the name from cCommonFunctions.CurrentUser against the keys of
        /// Responsibles.DicList. On a hit, CurrentResponsible becomes the shared list entry;
        /// otherwise only the FullName of the existing or new CurrentResponsible is overwritten.
        /// Call it after Responsibles is loaded, as GetSettings does.
        /// </summary>
        public void GetCurrentUser()
        {
            // Like most methods here, it does nothing and returns a default when LogAndCheck
            // returns false.
            if (!cCommonFunctions.LogAndCheck("GetCurrentUser", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                string FullName = cCommonFunctions.CurrentUser;
                if (CurrentResponsible == null)
                {
                    CurrentResponsible = new cResponsible();
                }


                // An empty cResponsibles is created when none was loaded. Whether its DicList is
                // null or merely lacks the name, one of the branches below still gives the user a
                // CurrentResponsible carrying their name.
                if (Responsibles == null)
                {
                    Responsibles = new cResponsibles();
                }

                if (Responsibles != null)
                {
                    if (Responsibles.DicList != null)
                    {
                        if (Responsibles.DicList.ContainsKey(FullName))
                        {
                            CurrentResponsible = Responsibles.DicList[FullName];
                        }
                        else
                        {
                            CurrentResponsible.FullName = FullName;
                        }
                    }
                    else
                    {
                        CurrentResponsible.FullName = FullName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Captures the stack from this method's caller, with file information, next to the
                // exception. The method then returns normally, so callers never see the exception.
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Copies the identity of the chosen root folder into objLORDEVOOutlookFolder and saves it to
        /// the registry, so this must run after oufRoot is set.
        /// </summary>
        void SetLORDEVOOutlookFolder(string strNWFolderPath)
        {
            if (!cCommonFunctions.LogAndCheck("SetLORDEVOOutlookFolder", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                // With no root folder bound, nothing is copied and nothing is saved.
                if (cCommonVariables.oufRoot != null)
                {
                    if (objLORDEVOOutlookFolder == null)
                    {
                        objLORDEVOOutlookFolder = new cOutlookFolder();
                    }
                    objLORDEVOOutlookFolder.EntrryID = cCommonVariables.oufRoot.EntryID;
                    objLORDEVOOutlookFolder.NetworkPath = strNWFolderPath;
                    objLORDEVOOutlookFolder.StoreID = cCommonVariables.oufRoot.StoreID;
                    objLORDEVOOutlookFolder.FolderPath = cCommonVariables.oufRoot.FolderPath;
                    objLORDEVOOutlookFolder.Name = cCommonVariables.oufRoot.Name;
                    cCommonVariables.SaveRegSettings();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// blnInstall runs the licence check afterwards, LoadRootFolder allows prompting for a root
        /// folder when none is bound, and LoadFromDB set to false tries the JSON settings file
        /// first.
        /// </summary>
        public void GetSettings(bool blnInstall, bool LoadRootFolder, bool LoadFromDB = true)
        {
            if (!cCommonFunctions.LogAndCheck("GetSettings", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                bool blnAskToReferesh = false; 
                // When not loading from the database, the lists come from the settings file; a
                // settings file that gives none (GetJSonSettings false, as on a new help desk) has
                // them read from the database below.
                if (!LoadFromDB && cCommonVariables.objCommonSettings.GetJSonSettings(ref blnAskToReferesh))
                {
                    // GetJSonSettings has replaced cCommonVariables.objCommonSettings, so the
                    // EmailFolders below are filled on this instance from its own OtherSettings.
                    EmailFolders = new cSimpleList();

                    // The whole folder list is one string setting that cSimpleList.fromString
                    // parses. SaveSettings writes it back with EmailFolders.ToString(), so the two
                    // formats must round-trip.
                    string strEmailFolders = Convert.ToString((OtherSettings.GetValue("EmailFolders", cCommonVariables.PropertyDataType.dtString)));
                    EmailFolders.fromString(strEmailFolders);

                }
                else
                {
                    //Responsibles Setup
                    Responsibles = new cResponsibles();
                    Responsibles.FromDatabase();
                    // Problem Setup
                    objProblemTypes = new cProblemTypes();
                    objProblemTypes.FromDatabase();
                    // Caller Category
                    objCallerCategory = new cCallerCategories();
                    objCallerCategory.FromDatabase();
                    // Status Setup
                    objStatuses = new cStatuses();
                    objStatuses.FromDatabase();
                    // Caller List;
                    Callers = new cCallersList();
                    Callers.FromDatabase();
                    OtherSettings.FromDatabase();

                    EmailFolders = new cSimpleList();
                    string strEmailFolders = Convert.ToString((OtherSettings.GetValue("EmailFolders", cCommonVariables.PropertyDataType.dtString)));
                    EmailFolders.fromString(strEmailFolders);
                    objFAQs = new cFAQs();
                    objFAQs.FromDatabase();
                }
                // GetCurrentUser comes after the lists are loaded because it looks the user up in
                // Responsibles.
                getNoLiveMonitorSettings();
                GetCurrentUser();
                getNoLiveMonitorSettings();

                // The single & evaluates both operands, but the result is the same as &&. The
                // folder prompt runs only when no root folder is bound yet and the caller allowed
                // it.
                if (cCommonVariables.oufRoot == null & LoadRootFolder)
                {
                    // Calls the interactive bool overload, which may show Outlook's folder picker,
                    // not the string overload.
                    SetLORDEVOOutlookFolder(false);
                }
                if (blnInstall)
                {
                    // The licence check runs last, on fully loaded settings, and can end the
                    // process through Environment.Exit.
                    SetupRegistration(false);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// First tries the folder open in the active Outlook explorer. If that is a help desk
        /// folder whose network path exists, it is bound as the root. Otherwise the user picks a
        /// folder, and an invalid pick offers Retry, which calls this method again. IsCallByAddin
        /// is only passed on to that recursive call.
        /// </summary>
        public void SetLORDEVOOutlookFolder(bool IsCallByAddin)
        {
            if (!cCommonFunctions.LogAndCheck("SetLORDEVOOutlookFolder", "LORDEVOCommonCodes.cSettings"))
                return;

            Microsoft.Office.Interop.Outlook.MAPIFolder oufLORDEVO = null;
            bool blnCheckNeededAgain = false;
            bool IsLORDEVOFolder = false;
            try
            {
                cLORDEVOOutlookCode objLORDEVOOcode = new cLORDEVOOutlookCode();
                cOutlookCode objOutCode = new cOutlookCode();
                try
                {
                    // Any failure while reading the active explorer, such as ActiveExplorer
                    // returning null, is swallowed and leaves oufLORDEVO null.
                    oufLORDEVO = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                }
                catch
                {

                }

                // Without a current folder there is no prompt at all, and oufRoot stays as it was.
                if (oufLORDEVO == null)
                {
                    return;
                }


                string networkpath;
                // The network path stored for the folder comes back through the out parameter; the
                // two flags are passed as they stand.
                IsLORDEVOFolder = objLORDEVOOcode.IsLORDEVOOutlookFolder(oufLORDEVO, out networkpath, false, true);

                if (IsLORDEVOFolder)
                {
                    // A valid folder whose path is unreachable asks the user: Retry opens the
                    // picker, and Cancel leaves no folder bound.
                    if (Directory.Exists(networkpath))
                    {
                        cLORDEVO13 Lordevo13 = new cLORDEVO13();
                        // oufRoot has to be set first, because the string overload copies the
                        // folder identity from oufRoot.
                        cCommonVariables.oufRoot = oufLORDEVO;
                        SetLORDEVOOutlookFolder(networkpath);
                    }
                    else
                    {
                        if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGSELECTVALIDFOLDER.Replace("[APP]", "Folder HelpDesk"), MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                        {
                            blnCheckNeededAgain = true;
                        }
                    }
                }
                else
                {
                    // A current folder that is not a help desk folder goes straight to the picker
                    // without a message.
                    blnCheckNeededAgain = true;
                }

                if (blnCheckNeededAgain)
                {
                    // A cancelled picker yields null, which ends the attempt silently.
                    oufLORDEVO = objOutCode.PickOutlookFolder(null);

                    if (oufLORDEVO != null)
                    {
                        // Unlike the first attempt, a picked folder is accepted without checking
                        // that its network path exists.
                        IsLORDEVOFolder = objLORDEVOOcode.IsLORDEVOOutlookFolder(oufLORDEVO, out networkpath, false, true);

                        if (IsLORDEVOFolder)
                        {
                            cCommonVariables.oufRoot = oufLORDEVO;
                            SetLORDEVOOutlookFolder(networkpath);
                        }

                        if (!IsLORDEVOFolder)
                        {
                            if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGSELECTVALIDFOLDER.Replace("[APP]", "Folder HelpDesk"), MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                            {
                                // Retry starts over from the active explorer's current folder.
                                // Every Retry adds a nested call, and Cancel ends the chain.
                                SetLORDEVOOutlookFolder(IsCallByAddin);
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
            finally
            {
                // Runs even after an exception, so whenever the last check accepted the folder,
                // oufRoot ends up pointing at it.
                if (IsLORDEVOFolder)
                {
                    if (oufLORDEVO != null)
                    {
                        cCommonVariables.oufRoot = oufLORDEVO;


                    }
                }

            }
        }

        /// <summary>
        /// Reads the PFHDREGINFO property from the hidden "PFHelpDesk Settings object" item of
        /// class IPM.Note.CB.Config on the root folder. Any failure, including an unbound root
        /// folder, yields "".
        /// </summary>
        string FindOldRegistrationKey()
        {
            if (!cCommonFunctions.LogAndCheck("FindOldRegistrationKey", "LORDEVOCommonCodes.cSettings"))
                return "";

            try
            {
                string strKey;
                cRedemption objRed = new cRedemption();
                strKey = objRed.GetPropertyFromOutlookHiddenField(cCommonVariables.oufRoot.EntryID, "PFHelpDesk Settings object", "IPM.Note.CB.Config", "PFHDREGINFO", cCommonVariables.oufRoot.StoreID);
                return strKey;
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// True only when FindOldRegistrationKey returns a non-empty key; errors leave it false.
        /// </summary>
        bool IsOldVersionRegistered()
        {
            bool blnIsLicensed = false;
            if (!cCommonFunctions.LogAndCheck("IsOldVersionRegistered", "LORDEVOCommonCodes.cSettings"))
                return blnIsLicensed;

            try
            {
                if (!string.IsNullOrEmpty(FindOldRegistrationKey()))
                {
                    blnIsLicensed = true;
                }
                else
                {
                    blnIsLicensed = false;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
            return blnIsLicensed;
        }
        /// <summary>
        /// Premium members are marked licensed with no further checks. Otherwise an old
        /// registration key forces the Expired state and the licence form, and without one the
        /// status comes from cRegistration using the timestamp stored on the root folder. The form
        /// is shown when the status is expired or when ShowForm asks for it, and a status still
        /// expired after the form ends the process.
        /// </summary>
        public void SetupRegistration(bool ShowForm)
        {
            cRedemption objRed = new cRedemption();
            if (!cCommonFunctions.LogAndCheck("SetupRegistration", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                if (cCommonVariables.IsPrimiumMember)
                {
                    RegistgrationStatus = cCommonFunctions.RegStatus.licensed;
                    return;
                }

                bool blnShowConfigWindow = false;

                bool isOldVersionRegistered = false;
                isOldVersionRegistered = IsOldVersionRegistered();

                if (isOldVersionRegistered)
                {
                    RegistgrationStatus = cCommonFunctions.RegStatus.Expired;
                    blnShowConfigWindow = true;
                }
                else
                {
                    try
                    {
                        // When the hidden field is missing or no root folder is bound, the
                        // exception is swallowed and ClientDateTime keeps its previous value,
                        // which is "" on a fresh instance.
                        ClientDateTime = objRed.GetPropertyFromOutlookHiddenField(cCommonVariables.oufRoot.EntryID, "PFHelpDesk Settings object", "IPM.Note.CB.Config", "LORDEVO13ClientDateTime", cCommonVariables.oufRoot.StoreID);

                    }
                    catch
                    {

                    }
                    cRegistration objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);

                    // cRegistration returns the status as a string, which is converted to the
                    // enum. It may also produce a new Clientdatetime, which is written back to the
                    // root folder only when it is non-empty and differs from the stored one.
                    string RegistgrationStatusString = objReg.GetRegStatus("", "", ClientDateTime, false);
                    RegistgrationStatus = cCommonFunctions.RegStatusStringtoObject(RegistgrationStatusString);
                    if (!String.IsNullOrEmpty(objReg.Clientdatetime) && ClientDateTime != objReg.Clientdatetime)
                    {
                        ClientDateTime = objReg.Clientdatetime;
                        objRed.AddPropertyInOutlookHiddenField(cCommonVariables.oufRoot.EntryID, ClientDateTime, "PFHelpDesk Settings object", "IPM.Note.CB.Config", "LORDEVO13ClientDateTime", cCommonVariables.oufRoot.StoreID);
                    }
                    // Both Expired and regExpired force the licence form.
                    if (RegistgrationStatus == cCommonFunctions.RegStatus.Expired || RegistgrationStatus == cCommonFunctions.RegStatus.regExpired)
                    {
                        blnShowConfigWindow = true;
                    }
                }

                if ((blnShowConfigWindow | ShowForm))
                {
                    string KeyformatString = "(Format: XXX-XXXX-XXXX-XXXX-XXXX-XXXX)";
                    frmLicense objLic = new frmLicense(Properties.Resources.LisenceIcon, Properties.Resources._1024X768, Properties.Resources.LICENCELOGO, Properties.Resources.LORDEVOLogo, cCommonVariables.objLang.LNGENTERBOTHFIELDS, cCommonVariables.objLang.LNGPROVIDEVALIDEMAILADDRESS, "LORDEVO", cCommonVariables.objLang.LNGINVALIDKEY, ClientDateTime, cCommonFunctions.RegStatus.trial, cCommonVariables.objLang.LNGNOINTERNETCONNECTION, cCommonVariables.objLang.LNGONEYEAROLD, KeyformatString, cCommonVariables.objLang.THANKYOUFORBUYING, true);

                    // When an old key exists, the JSON settings are saved first, and the form
                    // starts in the Expired state instead of the trial state passed to its
                    // constructor.
                    if (isOldVersionRegistered)
                    {
                        SaveJsonSetting();
                        objLic.objRegStatus = cCommonFunctions.RegStatus.Expired;
                    }
                    cCommonVariables.objLang.objMultiLang.SetFormCaptions(objLic);
                    objLic.lblDescription.Text = cCommonVariables.objLang.LNGENTEREMAILIDOFORGANIZATION.Replace("<BR>", Environment.NewLine).Replace("[PRODUCT]", "Folder HelpDesk");
                    objLic.ShowDialog();
                    // Only a change to licensed is stored: the status text and the timestamp go
                    // into the LORDEVO13RegStatus and LORDEVO13ClientDateTime hidden fields. Any
                    // other status the form ends with is dropped.
                    if (RegistgrationStatus != objLic.objRegStatus)
                    {
                        if (objLic.objRegStatus == cCommonFunctions.RegStatus.licensed)
                        {
                            ClientDateTime = objLic.strClientDateTime;
                            RegistgrationStatus = objLic.objRegStatus;
                            objRed.AddPropertyInOutlookHiddenField(cCommonVariables.oufRoot.EntryID, RegistgrationStatus.ToString(), "PFHelpDesk Settings object", "IPM.Note.CB.Config", "LORDEVO13RegStatus", cCommonVariables.oufRoot.StoreID);
                            objRed.AddPropertyInOutlookHiddenField(cCommonVariables.oufRoot.EntryID, ClientDateTime, "PFHelpDesk Settings object", "IPM.Note.CB.Config", "LORDEVO13ClientDateTime", cCommonVariables.oufRoot.StoreID);


                        }
                    }
                    // A status still expired after the form tells the clients to hide everything
                    // and exits the process with code 0, so nothing after this point runs.
                    if (RegistgrationStatus == cCommonFunctions.RegStatus.Expired || RegistgrationStatus == cCommonFunctions.RegStatus.regExpired)
                    {
                        cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.HideAll, "");
                        Environment.Exit(0);
                    }
                    else
                    {
                        // Once licensed, the old key is overwritten with an empty string, so
                        // IsOldVersionRegistered returns false on later runs.
                        if (isOldVersionRegistered)
                        {
                            objRed.AddPropertyInOutlookHiddenField(cCommonVariables.oufRoot.EntryID, "", "PFHelpDesk Settings object", "IPM.Note.CB.Config", "PFHDREGINFO", cCommonVariables.oufRoot.StoreID);
                        }
                    }
                }

                if (RegistgrationStatus == cCommonFunctions.RegStatus.Expired || RegistgrationStatus == cCommonFunctions.RegStatus.regExpired)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Substitutes the description into every [BODY] placeholder of the default template
        /// without HTML encoding. A null description removes the placeholder, since string.Replace
        /// treats a null replacement as empty. Returns "" on error.
        /// </summary>
        public string NewTicketHTML(string ProblemDescription)
        {
            if (!cCommonFunctions.LogAndCheck("NewTicketHTML", "LORDEVOCommonCodes.cSettings"))
                return "";

            try
            {
                string html = cHTMLCreator.DefaultNewHTML().Replace("[BODY]", ProblemDescription);
                return html;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";
            }
        }
        /// <summary>
        /// Looks for three marker files in the network folder: PFHelpDesk.mdb for OldAccess,
        /// FolderHelpDesk.mdb for Access, and DBConnection.txt for SQL. The flags are only ever set
        /// to true, never reset, so callers must pass them in as false. Returns true if any flag is
        /// set, and false when an exception occurs, for example when no folder is bound.
        /// </summary>
        public bool IsDBExists(ref bool Access, ref bool SQL, ref bool OldAccess)
        {
            try
            {
                bool IsDbExists = false;
                string networkPath = objLORDEVOOutlookFolder.NetworkPath;
                string dbpath = cCommonFunctions.ClearEndSlash(networkPath);
                if (File.Exists(dbpath + "\\PFHelpDesk.mdb"))
                {
                    OldAccess = true;
                }

                if (File.Exists(dbpath + "\\FolderHelpDesk.mdb"))
                {
                    Access = true;
                }

                if (File.Exists(dbpath + "\\DBConnection.txt"))
                {
                    SQL = true;
                }

                if (Access || SQL || OldAccess)
                {
                    IsDbExists = true;
                }

                return IsDbExists;
            }
            catch(Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return false;
            }
          
        }
        /// <summary>
        /// Picks the connection from the files IsDBExists finds, with later checks overwriting
        /// earlier ones: FolderHelpDesk.mdb first, then PFHelpDesk.mdb, then SQL Server. For
        /// example, with FolderHelpDesk.mdb and a reachable SQL Server in DBConnection.txt, SQL
        /// Server wins; if that server cannot be reached, blnCreated is false and the options
        /// dialog opens even though the Access file exists. When nothing usable results, the
        /// application is ended.
        /// </summary>
        public void SetupConnection(bool IsNotInAddin)
        {
            if (!cCommonFunctions.LogAndCheck("SetupConnection", "LORDEVOCommonCodes.cSettings"))
                return;

            var accesspath = "";
            var accdbPath = "";
            var connectionpath = "";
            var strConnDB = "";
            bool blnDBfileExists = false;
            bool blnSQLExists = false;
            bool blnCreated = false;
            bool OldAccess = false;
            // IsSwitching stays false here, so the database-created message below appears whenever
            // the options dialog was used.
            bool IsSwitching = false;
            frmDbOptions objfrmdb = null;
            try
            {
                var networkpath = cCommonFunctions.ClearEndSlash(objLORDEVOOutlookFolder.NetworkPath);

                if (objConInfo == null)
                {
                    objConInfo = new cConnectionInfo();
                }
                // The return value is ignored; only the three flags are used.
                this.IsDBExists(ref blnDBfileExists, ref blnSQLExists, ref OldAccess);

                accesspath = networkpath;
                connectionpath = networkpath + "\\DBConnection.txt";
                if (blnDBfileExists)
                {
                    accdbPath = cCommonFunctions.GetAccessConnectionString(accesspath + "\\FolderHelpDesk.mdb");

                    objConInfo.ConnectionType = cConnectionInfo.DBConnectionType.Access;
                    objConInfo.StrConnectionDBPath = accdbPath;
                    blnCreated = true;
                }

                // When both Access files exist, the older PFHelpDesk.mdb replaces the
                // FolderHelpDesk.mdb connection set just above.
                if (OldAccess)
                {
                    accdbPath = cCommonFunctions.GetAccessConnectionString(accesspath + "\\PFHelpDesk.mdb");

                    objConInfo.ConnectionType = cConnectionInfo.DBConnectionType.Access;
                    objConInfo.StrConnectionDBPath = accdbPath;
                    blnCreated = true;

                }

                // An unreadable or empty DBConnection.txt, or a failed test connection, sets
                // blnCreated to false even if an Access file was found, which leads to the options
                // dialog.
                if (blnSQLExists)
                {
                    try
                    {
                        strConnDB = File.ReadAllText(connectionpath);
                    }
                    catch
                    {

                    }
                    objConInfo.ConnectionType = cConnectionInfo.DBConnectionType.SQLServer;
                    if (!String.IsNullOrEmpty(strConnDB))
                    {
                        objConInfo.StrConnectionDBPath = strConnDB;
                        // The test uses a temporary data layer; the global one is only replaced at
                        // the end.
                        var DataLayer = new cDataLayer(objConInfo);
                        if (DataLayer.Connect())
                        {
                            blnCreated = true;
                        }
                        else
                        {
                            blnCreated = false;
                        }
                    }
                    else
                    {
                        blnCreated = false;
                    }

                }
                if (!blnCreated)
                {

                    objfrmdb = new frmDbOptions(Properties.Resources.LORDEVOLogo, Properties.Resources.LORDEVO_32bit);
                    objfrmdb.strLable1 = "With Folder HelpDesk a team can organize and share incident tickets. The tickets are shown in Outlook for all users and can be managed there.";
                    objfrmdb.strLable2 = "Please select how you want to share tickets and settings. Folder HelpDesk supports all versions of Access and SQL Server. When you select the Access alternative Folder HelpDesk will create the database for you in the Folder HelpDesk server folder. If you prefer the SQL Server option you need to have your own SQL Server, in-house or hosted.";
                    objfrmdb.strSQLTextPara1 = "The data will be stored in an SQL Server database. You may either configure an existing SQL Server database or let Folder HelpDesk create a new one.";
                    objfrmdb.strAccessTextPara1 = "The data will be stored in an Access database in the Folder HelpDesk network folder.";

                    // These cSharingOptionsParameters members are assigned through the type, so
                    // they stay set after this method returns and are shared with anything else
                    // that reads them.
                    cSharingOptionsParameters.strSQLDBName = "FolderHelpDeskSQL";
                    objfrmdb.strAccessName = "FolderHelpDesk.mdb";
                    cSharingOptionsParameters.SharingOptionVisibility = cSharingOptionsParameters.enSharingOption.All;
                    cSharingOptionsParameters.strMessagetoEnterSQLServerName = cCommonVariables.objLang.LNGENTERSERVERNAME;
                    cSharingOptionsParameters.strMessagetoEnterDatabaseName = cCommonVariables.objLang.LNGENTERDATABASENAME;
                    cSharingOptionsParameters.strMessageToEnterUserName = cCommonVariables.objLang.LNGENTERUSERNAME;
                    cSharingOptionsParameters.strMessageTOEnteryPassword = cCommonVariables.objLang.LNGENTERPASSWORD;

                    // Browsing is disabled, so an Access database can only be created in the
                    // network folder.
                    objfrmdb.strDefaultAccessDBPath = accesspath;
                    objfrmdb.IsblnAllowBrowsing = false;
                    objfrmdb.ShowDialog();
                    // A null objCInfo means the dialog was cancelled; blnCreated then stays false
                    // and the application is ended below.
                    if (objfrmdb.objCInfo != null)
                    {
                        frmCommonSplash splash = new frmCommonSplash(cCommonFunctions.ProductName, cCommonVariables.objLang.LNGCREATINGDATABASE.Replace("[PRODUCT]", "Folder HelpDesk"));
                        splash.TopMost = true;
                        splash.Show();
                        objConInfo = objfrmdb.objCInfo;
                        if (objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.Access)
                        {
                            // On success the connection points at FolderHelpDesk.mdb in the
                            // network folder. On failure blnCreated stays false and the
                            // application is ended, and the splash closes in either case.
                            cCreateLORDEVODatabase objCreateFolder = new cCreateLORDEVODatabase(accesspath);
                            blnCreated = objCreateFolder.CreateAccessDatabase();
                            if (blnCreated)
                            {
                                accdbPath = cCommonFunctions.GetAccessConnectionString(accesspath + "\\FolderHelpDesk.mdb");

                                objConInfo.ConnectionType = cConnectionInfo.DBConnectionType.Access;
                                objConInfo.StrConnectionDBPath = accdbPath;

                            }
                            splash.Close();
                        }
                        else if (objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                        {
                            // The global data layer built from the dialog's connection is what
                            // CreateSQLDatabase uses to create a new database.
                            cCommonVariables.objDataLayer = new cDataLayer(objConInfo);
                            cCreateLORDEVODatabase objCreateFolder = new cCreateLORDEVODatabase(networkpath);

                            if (objfrmdb.objCInfo.IsNewDataBase)
                            {
                              if (objCreateFolder.CreateSQLDatabase(objConInfo.DatabaseName, cCommonVariables.objDataLayer))
                                {
                                    // After creating the database, the connection string is
                                    // rewritten to name the new database; that rewritten string is
                                    // what gets stored in DBConnection.txt.
                                    objConInfo.StrConnectionDBPath = cCommonFunctions.ConvertMasterConnectionToDatabaseConnection(objConInfo.StrConnectionDBPath, objConInfo.DatabaseName);
                                    connectionpath = objConInfo.StrConnectionDBPath;

                                }
                                else
                                {
                                    // connectionpath is cleared so that nothing is written to
                                    // DBConnection.txt, and the false blnCreated leads to the
                                    // application being ended.
                                    splash.Close();
                                    cCommonFunctions.ShowMessageBox("Folder HelpDesk is not able to create database, please check your permission on SQL Server and try again.", MessageBoxButtons.OK);
                                    blnCreated = false;
                                    connectionpath = "";
                                }

                            }
                            else
                            {
                                connectionpath = objConInfo.StrConnectionDBPath; 
                            }
                            if(!String.IsNullOrEmpty(connectionpath))
                            {
                                // Overwrites DBConnection.txt with a single line, which the next
                                // SetupConnection reads back through File.ReadAllText.
                                StreamWriter w = new StreamWriter(networkpath + "\\DBConnection.txt");
                                w.WriteLine(connectionpath);
                                w.Flush();
                                w.Close();
                                blnCreated = true;

                                splash.Close();
                            }

                        }
                    }
                    else
                    {
                        blnCreated = false;
                    }
                }
                // After a successful setup through the dialog, the user is told the database was
                // created. If example data was requested, the 32-bit or 64-bit example data
                // program is started from the startup folder and this application is ended.
                if (blnCreated)
                {
                    if (objfrmdb != null)
                    {
                        if (!IsSwitching)
                        {
                            cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGDATABASECREATED.Replace("[PRODUCT]", "Folder HelpDesk"), MessageBoxButtons.OK);
                        }
                        if (objfrmdb.IsblnLoadExampleData)
                        {
                            var applicationpath = cCommonFunctions.ClearEndSlash(Application.StartupPath);
                            if (cCommonFunctions.Is64Bit)
                            {
                                applicationpath = applicationpath + "\\LORDEVOExampleData64.exe";
                            }
                            else
                            {
                                applicationpath = applicationpath + "\\LORDEVOExampleData.exe";
                            }
                            cCommonFunctions.ExecuteApplication(applicationpath, "", false);
                            cCommonVariables.ApplicationEnd();
                        }
                    }

                    // The global data layer is replaced with one built from the final objConInfo.
                    cCommonVariables.objDataLayer = new cDataLayer(objConInfo);
                }
                else
                {
                    // Reached when no existing database worked and the dialog was cancelled or
                    // failed.
                    cCommonVariables.ApplicationEnd();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

        }
        void SaveNoLiveMonitering()
        {
        }
        /// <summary>
        /// Does nothing until objProblemTypes is set, which only happens when GetSettings loads
        /// from the database, and it then assumes every other list is loaded too. The mail folders
        /// are written into OtherSettings before OtherSettings.ToDatabase so that they are saved
        /// with it. The JSON file is rewritten only on request.
        /// </summary>
        public void SaveSettings(bool SaveJsonSettingFile)
        {
            if (!cCommonFunctions.LogAndCheck("SaveSetting", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                if (objProblemTypes != null)
                {
                    SaveNoLiveMonitering();
                    Responsibles.ToDatabase();
                    objProblemTypes.ToDatabase();
                    objCallerCategory.ToDatabase();
                    objStatuses.ToDatabase();
                    Callers.ToDatabase();
                    OtherSettings.SetValue("EmailFolders", EmailFolders.ToString());
                    string strLORDEVOSettings = cCommonVariables.objCommonSettings.OtherSettings.GetValue("LastUpdatedVersion", cCommonVariables.PropertyDataType.dtString);

                  
                    OtherSettings.ToDatabase();
                    if (SaveJsonSettingFile)
                    {
                        SaveJsonSetting();
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Serializes every public property and field of this object to FolderHelpDeskSettings.txt
        /// in the network folder of the global settings instance, not this one. The first exception
        /// triggers one silent retry; a second is logged and the method gives up.
        /// </summary>
        public void SaveJsonSetting()
        {
            int n = 0;
            while (true)
            {
                if (!cCommonFunctions.LogAndCheck("SaveJsonSetting", "LORDEVOCommonCodes.cSettings"))
                    return;

                try
                {
                    string strPath = Path.Combine(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath, "FolderHelpDeskSettings.txt");

                    JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();

                    // Raised from the default limit so that large caller lists still serialize.
                    javaScriptSerializer.MaxJsonLength = Int32.MaxValue;
                    string serializedresult = javaScriptSerializer.Serialize(this);
                    // File.CreateText replaces any existing file.
                    StreamWriter sw = File.CreateText(strPath);
                    sw.Write(serializedresult);
                    sw.Flush();

                    sw.Close();
                    sw = null;

                    // The pauses on either side of the reload signal give the new file time to
                    // settle before and after other clients are told to re-read it.
                    Thread.Sleep(200);
                    cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.ReloadSettings, "");
                    Thread.Sleep(200);
                }
                catch (Exception ex)
                {
                    if (n == 0)
                    {
                        n = n + 1;
                        continue;
                    }
                    new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                }
                break;
            }

        }
        /// <summary>
        /// Reads FolderHelpDeskSettings.txt and, when it holds more than "" or a bare line break,
        /// deserializes it into a new cSettings that replaces cCommonVariables.objCommonSettings
        /// rather than filling this instance. Returns true only when deserialization succeeded. A
        /// missing file returns false, and also sets AskToReferesh when a database file already
        /// exists.
        /// </summary>
        public bool GetJSonSettings(ref bool AskToReferesh)
        {
            try
            {
                string strSettings = "";
                string strPath = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath + "\\" + "FolderHelpDeskSettings.txt";
                if (File.Exists(strPath))
                {
                    try
                    {
                        strSettings = File.ReadAllText(strPath);
                    }
                    catch (Exception ex)
                    {
                        // A read failure is logged and treated like an empty file, so the method
                        // returns false.
                        new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                        strSettings = "";

                    }
                }
                else
                {

                    bool blnAccess = false;
                    bool blnSQL = false;
                    bool blnOldAccess = false;
                    if (IsDBExists(ref blnAccess, ref blnSQL, ref blnOldAccess))
                    {
                        AskToReferesh = true;
                    }
                }
                if (!string.IsNullOrEmpty(strSettings) && strSettings != "\r\n")
                {
                    try
                    {
                        JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                        javaScriptSerializer.MaxJsonLength = Int32.MaxValue;
                        // DivideCallers rewrites strSettings so that Callers is null before the
                        // serializer sees it, and returns the callers it parsed by hand.
                        Dictionary<string, cCaller> _Callers = DivideCallers(ref strSettings);
                        cCommonVariables.objCommonSettings = javaScriptSerializer.Deserialize<cSettings>(strSettings);
                        // Callers is normally null after that rewrite; if the block was not found,
                        // whatever the serializer produced is kept.
                        if (cCommonVariables.objCommonSettings.Callers == null)
                        {
                            cCommonVariables.objCommonSettings.Callers = new cCallersList();
                            cCommonVariables.objCommonSettings.Callers.DicList = _Callers;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A parse failure is shown to the user, returns false and leaves the
                        // global settings unchanged.
                        cCommonFunctions.ShowMessageBox(ex.Message, MessageBoxButtons.OK);
                        return false;
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return false;
            }
        }

        /// <summary>
        /// Cuts the text from "Callers":{ up to and including the comma before "Responsibles" and
        /// replaces it with "Callers":null,. For example {"Callers":{...},"Responsibles":...
        /// becomes {"Callers":null,"Responsibles":... The length intend - intstart + 1 is what
        /// keeps that comma. Any exception, for example when "Responsibles" exists but "Callers"
        /// does not (start index -1), is swallowed and leaves the text unchanged with no callers.
        /// </summary>
        private Dictionary<string, cCaller> DivideCallers(ref string strSettings)
        {
            Dictionary<string, cCaller> _Callers = new Dictionary<string, cCaller>();
            try
            {
                string strCallers = "";
                string strStartText = "\"Callers\":{";
                string strEndText = ",\"Responsibles\"";
                int intstart = strSettings.IndexOf(strStartText);
                int intend = strSettings.IndexOf(strEndText);
                string strnew = "\"Callers\":null,";
                if (intend > intstart)
                {
                    strCallers = strSettings.Substring(intstart, intend - intstart + 1);
                    _Callers = BuildCallers(strCallers);
                }
                if (!String.IsNullOrEmpty(strCallers))
                {
                    strSettings = strSettings.Replace(strCallers, strnew);
                }
            }
            catch
            {

            }
            return _Callers;

        }
        /// <summary>
        /// Parses the callers block piece by piece. For example
        /// "Callers":{"DicList":{"A":{"FullName":"A"},"B":{"FullName":"B"}}}, becomes
        /// "A":{"FullName":"A"},"B":{"FullName":"B"}, and splitting on }, with the brace added back
        /// gives {"FullName":"A"} and {"FullName":"B"}. Entries are keyed by their FullName, not by
        /// the JSON key. Any error, such as a duplicate FullName making Add throw, ends parsing
        /// silently and returns the entries gathered so far.
        /// </summary>
        private Dictionary<string, cCaller> BuildCallers(string Callers)
        {
            string strCallers = Callers;
            Dictionary<string, cCaller> _Callers = new Dictionary<string, cCaller>();
            try
            {
                if (!string.IsNullOrEmpty(Callers))
                {
                    Callers = Callers.Replace("\"Callers\":{\"DicList\":{", "");
                    Callers = Callers.Replace("}}},", "},");

                    var strAssemblies = Regex.Split(Callers, "},");

                    foreach (var strAssembly in strAssemblies)
                    {

                        if (!string.IsNullOrEmpty(strAssembly))
                        {
                            string sstrAssembly = strAssembly + "}";

                            // Splits at the first colon only, so colons inside the caller's fields
                            // stay in the value part.
                            string[] prt = sstrAssembly.Split(":".ToCharArray(), 2);
                            if (prt.Length == 2)
                            {
                                var strAssemblies2 = prt[1];
                                int intstart = strAssemblies2.IndexOf("{");
                                // Skips any characters before the value's first brace; a value
                                // that already starts with the brace is left as is.
                                if (intstart > 0)
                                {
                                    strAssemblies2 = strAssemblies2.Substring(intstart);
                                }


                                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
                                cCaller objCaller = javaScriptSerializer.Deserialize<cCaller>(strAssemblies2);
                                _Callers.Add(objCaller.FullName, objCaller);
                            }

                        }
                    }
                }
            }
            catch
            {

            }
            return _Callers;

        }

        /// <summary>
        /// An empty or missing registry value gives 0. A non-numeric one makes Convert.ToInt32
        /// throw FormatException, which is logged and leaves noLiveMonitoring unchanged.
        /// </summary>
        public void getNoLiveMonitorSettings()
        {
            if (!cCommonFunctions.LogAndCheck("getNoLiveMonitorSettings", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                string keyvalue = cCommonVariables.GetValuesFromReg("NoLiveMonitoring");
                if (!String.IsNullOrEmpty(keyvalue))
                {
                    noLiveMonitoring = Convert.ToInt32(cCommonVariables.GetValuesFromReg("NoLiveMonitoring"));
                }
                else
                {
                    noLiveMonitoring = 0;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Writes the field back under the same registry name that getNoLiveMonitorSettings reads.
        /// </summary>
        public void saveNoLiveMonitorSettings()
        {
            if (!cCommonFunctions.LogAndCheck("saveNoLiveMonitorSettings", "LORDEVOCommonCodes.cSettings"))
                return;

            try
            {
                cCommonVariables.SetValuesToReg("NoLiveMonitoring", noLiveMonitoring);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
    }
}
