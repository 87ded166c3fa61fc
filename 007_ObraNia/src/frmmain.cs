using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Web.Script.Serialization;
using System.Runtime.InteropServices;

using LORDEVOCommonCodes;
using bs365;

namespace ObraNia
{
    public class frmMain : System.Windows.Forms.Form
    {

        /// <summary>
        /// The raw command-line string that selects the start mode in StartUP. It is compared
        /// exactly with "Ticket" and searched for "OpenTicket" and "LORDEVOSingleRequest.txt", so
        /// the match is case-sensitive.
        /// </summary>
        private string CommandParameter;
        /// <summary>
        /// Folder that timCallBack_Tick scans for request files and where
        /// CreateSingleRequestCallBackFile writes its reply. It stays null until frmMain_Load sets
        /// it.
        /// </summary>
        private string appFolder;
        /// <summary>
        /// Created in frmMain_Load with ExitOnOutlookClose set to true. Keeping it in a field means
        /// the object stays reachable for as long as the form exists.
        /// </summary>
        private cOutlookCloseEventHandler  objOlEvent;
        /// <summary>
        /// Filled by GetChangedJSonSettings and read by UpdateUserProperties. Once
        /// GetChangedJSonSettings gets past its LogAndCheck gate, every path through it leaves this
        /// field holding a non-null dictionaries object.
        /// </summary>
        private cChangedSettingDictionaries objChangedSettingsDic;
        /// <summary>
        /// Re-entry guard for timOnlineTickets_Tick. It is set to true while an online fetch runs,
        /// and any tick that sees true returns at once. Both the normal path and the catch block
        /// set it back to false.
        /// </summary>
        private bool blnNotSuccessful = false;
        /// <summary>
        /// Holds the named mutex that StartUP creates in normal mode. The field keeps a reference
        /// to the mutex for the life of the form, which is as long as the instance keeps its claim.
        /// </summary>
        private System.Threading.Mutex objInstanceMutex = null;
        /// <summary>
        /// Counts one-minute ticks between online fetches. timOnlineTickets_Tick resets it to 0
        /// after each fetch and treats 0 as 1 at the start of a cycle.
        /// </summary>
        private long nTimes = 0;
        /// <summary>
        /// Created the first time a timed online fetch is due and reused by later timed fetches.
        /// The GetOnlineTickets message does not use it and creates its own object each time.
        /// </summary>
        private cLORDEVOOnline objOnline = null;
        /// <summary>
        /// Polls appFolder for request files. InitializeComponent never sets its Interval, so it
        /// keeps the WinForms default of 100 ms. It is enabled only at the end of frmMain_Load.
        /// </summary>
        private System.Windows.Forms.Timer timCallBack;
        /// <summary>
        /// Drives the online-ticket fetch. It is enabled only by the first instance in a normal
        /// start, and its tick handler turns it off again when AutoTrackingTickets is 0.
        /// </summary>
        private System.Windows.Forms.Timer timOnlineTickets;
        #region constructors


        /// <summary>
        /// Only stores the command line. All mode handling waits until the Load event runs, once
        /// the form is being shown.
        /// </summary>
        public frmMain(string commandLine)
        {
            InitializeComponent();
            // Kept for StartUP, ProcessSingleRequest and the "OpenTicket" branch, which all read
            // it later.
            CommandParameter = commandLine;
        }

        #endregion

        #region private methods




        /// <summary>
        /// Each tick lists every *.txt file in appFolder and acts only on the seven fixed names
        /// tested below; other text files are left alone. A known file is read whole and deleted
        /// before its content is dispatched, so the same request is not handled again on the next
        /// tick. The files are handled in the order GetFiles returns them.
        /// </summary>
        private void timCallBack_Tick(object sender, EventArgs e)
        {
            string Data;
            string strFileContent;
            try
            {
                // If appFolder is still null, the DirectoryInfo constructor throws and the outer
                // catch handles it, so the tick does nothing.
                DirectoryInfo dirInfo = new DirectoryInfo(this.appFolder);
                FileInfo[] Files = dirInfo.GetFiles("*.txt");
                foreach (FileInfo File in Files)
                {
                    Data = File.Name;
                    strFileContent = "";
                    // The non-short-circuit | operator evaluates every comparison, but the result
                    // is the same as with ||. A file passes this test only if one of the switch
                    // cases below also names it.
                    if (Data == "LORDEVOSyncCallBack.txt" | Data == "LORDEVOCallbackAddCaller.txt" | Data == "LORDEVOCallbackAddProblemType.txt" | Data == "LORDEVOCallbackCallerCategory.txt" | Data == "LORDEVOCallbackAddResponsible.txt" | Data == "LORDEVOCallbackAddStatus.txt" | Data == "LORDEVOCallbackSaveTicket.txt")
                    {
                        //Delete files after read
                        try
                        {
                            // If opening, reading or deleting fails, the empty catch swallows the
                            // error and the switch still runs with whatever strFileContent holds
                            // at that point, which is "" if the read itself failed.
                            StreamReader SR = File.OpenText();
                            strFileContent = SR.ReadToEnd();
                            SR.Close();
                            SR = null;
                            File.Delete();
                        }
                        catch { }
                    }
                    // Every handler called here accepts "" and returns or fails without effect on
                    // it, so a file whose read failed is harmless.
                    switch (Data)
                    {
                        case "LORDEVOSyncCallBack.txt":
                            try
                            {
                                // Convert.ToInt32 allows leading and trailing white space, so a
                                // file that holds "5" followed by a line break still gives 5. That
                                // number is cast to the enum without a range check. Text that is
                                // not a number throws, and the empty catch drops the request.
                                int ReadInt = Convert.ToInt32(strFileContent);
                                ProcessClientCall((LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage)ReadInt);
                            }
                            catch
                            {
                            }
                            break;
                        case "LORDEVOCallbackAddCaller.txt":
                            // Content is a JSON cCaller. AddCaller stores it in the settings, in
                            // the data layer and in the saved JSON settings.
                            AddCaller(strFileContent);
                            break;
                        case "LORDEVOCallbackAddProblemType.txt":
                            AddProblemType(strFileContent);
                            break;
                        case "LORDEVOCallbackCallerCategory.txt":
                            // Content is plain category text, not JSON. AddCallerCategory uses the
                            // raw string as the new category's name.
                            AddCallerCategory(strFileContent);
                            break;
                        case "LORDEVOCallbackAddResponsible.txt":
                            AddResponsible(strFileContent);
                            break;
                        case "LORDEVOCallbackAddStatus.txt":
                            // Content is the plain status text, not JSON.
                            AddStatus(strFileContent);
                            break;
                        case "LORDEVOCallbackSaveTicket.txt":
                            // Content is a JSON cLORDEVOTicketAction. ProcessTicketAction deletes
                            // or saves a ticket depending on its ActionType.
                            ProcessTicketAction(strFileContent);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // new StackTrace(1, true) skips the current frame and captures file and line
                // information. The exception and the trace are handed to cErrorHandling with false
                // as the third argument. The same pattern ends most methods in this class.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Runs once when the form loads. It sets process-wide identity values, the app folder and
        /// the shared settings, runs StartUP, and only then enables timCallBack. The order matters:
        /// StartUP and the timer both read appFolder and cCommonVariables.objCommonSettings, which
        /// must already exist.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // When LogAndCheck returns false, nothing below runs. appFolder stays null and
            // timCallBack is never enabled, so the form stays idle.
            if (!cCommonFunctions.LogAndCheck("frmMain_Load", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                // The form is hidden here. Lines further down also set Opacity to 0 and turn off
                // the taskbar entry, so it never shows at any point.
                this.Hide();
                this.Visible = false;
                objOlEvent = new cOutlookCloseEventHandler();
                objOlEvent.ExitOnOutlookClose = true;
                // The version comes from the running assembly's metadata, in the four-part
                // major.minor.build.revision form.
                cCommonFunctions.ApplicationVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                cCommonFunctions.ApplicationName = "Folder HelpDesk Synch";
                cCommonFunctions.ProductName = "Folder HelpDesk";
                // The same folder is scanned by timCallBack_Tick and receives the single-request
                // reply, so it has to be set before StartUP runs.
                appFolder = cCommonFunctions.getAppFolderPath("LORDEVO");
                // A new cSettings object replaces any shared settings object, and its
                // Outlook-folder helper is given the program's startup directory as NetworkPath.
                // cClientTool in StartUP later reads that path.
                cCommonVariables.objCommonSettings = new LORDEVOCommonCodes.cSettings();
                cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder = new bs365.cOutlookFolder();
                cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = System.Windows.Forms.Application.StartupPath;
                // Loads the shared variables that StartUP depends on, such as
                // cCommonVariables.objLang for the localized texts.
                cCommonVariables.LoadCommonVariables(true, true);
                cCommonFunctions.Is64Bit = cCommonFunctions.Is64BitOutlookInstalled();
                // Exceptions raised inside StartUP's try block are handled there, so they do not
                // stop the timer below from being enabled.
                this.StartUP();

                // The timer is enabled only after StartUP returns, so callback files sitting in
                // appFolder wait until startup work is done.
                this.timCallBack.Enabled = true;
                this.Opacity = 0;
                this.ShowInTaskbar = false;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Chooses the start mode from CommandParameter and runs the matching setup. At the end, in
        /// every mode that reaches that point, it reports through CreateLORDEVOClientCallBack
        /// whether a registration update is needed. The two tests for "Ticket" and "OpenTicket" are
        /// repeated, so the normal branch and the ticket branch below each run as a pair.
        /// </summary>
        private void StartUP()
        {

            if (!cCommonFunctions.LogAndCheck("StartUP", "LORDEVOSyncLoader.frmMain", "", "")) return;
            // This runs before the try block, so an exception here goes up to frmMain_Load's
            // catch, and timCallBack is then left disabled.
            cCommonVariables.DeleteLORDEVOClientAvoidInsprcotreWriteFiles();

            try
            {
                // True for a normal start and for a single-request start. A null CommandParameter
                // passes the first test but throws at IndexOf, and that exception ends in the
                // catch at the bottom of this method.
                if (!(CommandParameter == "Ticket" || CommandParameter.IndexOf("OpenTicket") >= 0))
                {
                    // Resolves the root ticket folder into cCommonVariables.oufRoot. If that
                    // leaves it null, the application is ended; otherwise the active explorer is
                    // switched to show the root folder.
                    cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(false);
                    if (cCommonVariables.oufRoot == null)
                    {
                        cCommonVariables.ApplicationEnd();
                    }
                    else
                    {
                        cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                    }
                }
                // Single-request mode. The command line looks like "<number>LORDEVOSingleRequest.txt",
                // for example "3LORDEVOSingleRequest.txt". ProcessSingleRequest strips the file name
                // and parses what is left. ApplicationEnd is called right after.
                if (CommandParameter.IndexOf("LORDEVOSingleRequest.txt") >= 0)
                {
                    this.ProcessSingleRequest();
                    cCommonVariables.ApplicationEnd();
                }
                // Builds the new-version text from the localized template by filling the [PRODUCT]
                // placeholder and turning each <BR> into a real line break.
                string NewVerMessage = cCommonVariables.objLang.LNGNEWVERSION.Replace("[PRODUCT]", "Folder HelpDesk").Replace("<BR>", Environment.NewLine);
                // NetworkPath is the startup directory set in frmMain_Load, so the client tools
                // are checked against the program's own folder.
                cClientTool objClientTools = new cClientTool(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath, NewVerMessage);
                objClientTools.CheckClientTools();
                //New Ticket, BG Start
                if (!(CommandParameter == "Ticket" || CommandParameter.IndexOf("OpenTicket") >= 0))
                {
                    // A normal start connects before taking the mutex. Every instance connects;
                    // only the first also upgrades and starts monitoring.
                    cCommonVariables.objCommonSettings.SetupConnection(false);
                    //do only once if its ouside of the ExplorerEvents_NewExplorer (due to of permissions missing email folders)
                    bool blnCreatedNew;
                    // The mutex is named after the app-domain friendly name and requested with
                    // initial ownership. blnCreatedNew is true only in the process that created
                    // it, so a second copy started with the same name skips the upgrade, the
                    // folder monitors and the online timer.
                    System.Threading.Mutex objMutex = new System.Threading.Mutex(true, AppDomain.CurrentDomain.FriendlyName, out blnCreatedNew);
                    // Storing the mutex in a field, together with GC.KeepAlive below, keeps it
                    // referenced while the form lives, so the first instance keeps its claim.
                    objInstanceMutex = objMutex;
                    if (blnCreatedNew)
                    {
                        cUpgrade objUpgrade = new cUpgrade();

                        bool UpdateSettings = false;
                        string CurrentVersion = "";
                        // Settings must be loaded before CheckUpgrade runs. When CheckUpgrade sets
                        // UpdateSettings, the version it reports is written to LastUpdatedVersion
                        // and the settings are saved at once.
                        cCommonVariables.objCommonSettings.GetSettings(true, true, false);
                        objUpgrade.CheckUpgrade(ref UpdateSettings, ref CurrentVersion);
                        if (UpdateSettings)
                        {
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue("LastUpdatedVersion", CurrentVersion);
                            cCommonVariables.objCommonSettings.SaveSettings(true);
                        }

                        // The Outlook explorer monitor is set up first. Folder monitoring follows
                        // only when at least one email folder is configured, since a null or empty
                        // DicList skips it.
                        this.SetupOutlookMonitor();
                        if (cCommonVariables.objCommonSettings.EmailFolders.DicList != null)
                        {
                            if (cCommonVariables.objCommonSettings.EmailFolders.DicList.Count > 0)
                            {
                                this.MonitorMailFolders();
                            }
                        }
                        // Sixty thousand milliseconds, one minute per tick. timOnlineTickets_Tick
                        // counts these ticks to space out its fetches.
                        this.timOnlineTickets.Interval = 1000 * 60;
                        this.timOnlineTickets.Enabled = true;
                    }
                    System.GC.KeepAlive(objMutex);
                }
                else
                {
                    // Ticket and OpenTicket starts read the registry settings and try the stored
                    // root folder before falling back to SetLORDEVOOutlookFolder. They skip the
                    // mutex, so they run even while a first instance exists.
                    cCommonVariables.ReadRegSettings();
                    cCommonVariables.oufRoot = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.GetFolder();
                    if (cCommonVariables.oufRoot == null)
                    {
                        cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(false);
                    }
                    bool blnReadJSonSettings = false;
                    // If GetJSonSettings returns false, the full settings load and upgrade check
                    // runs, as in the first instance. If it returns true, only the connection and
                    // current user are set up.
                    if (!cCommonVariables.objCommonSettings.GetJSonSettings(ref blnReadJSonSettings))
                    {
                        cCommonVariables.objCommonSettings.SetupConnection(false);
                        cUpgrade objUpgrade = new cUpgrade();

                        bool UpdateSettings = false;
                        string CurrentVersion = "";
                        cCommonVariables.objCommonSettings.GetSettings(true, true, false);
                        objUpgrade.CheckUpgrade(ref UpdateSettings, ref CurrentVersion);
                        if (UpdateSettings)
                        {
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue("LastUpdatedVersion", CurrentVersion);
                            cCommonVariables.objCommonSettings.SaveSettings(true);
                        }
                    }
                    else
                    {
                        cCommonVariables.objCommonSettings.SetupConnection(false);
                        cCommonVariables.objCommonSettings.GetCurrentUser();
                    }
                }
                // The monitor is set up before the ticket is built, so the explorer hooks exist
                // when CreateTicketFromSelected later shows the root folder.
                if (CommandParameter == "Ticket")
                {
                    this.SetupOutlookMonitor();

                    this.CreateTicketFromSelected();
                }

                //open Tickets from HTMLFile
                if (CommandParameter.IndexOf("OpenTicket") >= 0)
                {

                    // The ticket is only opened when IsLORDEVOExplorer returns false; see the
                    // comment below.
                    cCreateTicket objCreateTicket = new cCreateTicket();

                    // The ticket is opened only when IsLORDEVOExplorer returns false; otherwise this
                    // whole block does nothing.
                    if (!objCreateTicket.IsLORDEVOExplorer())
                    {
                        cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                        cTicket objTicket = new cTicket();
                        // Skips "OpenTicket" and one separator character after it. For
                        // "OpenTicket:1234" the ID is "1234". The IndexOf test above only checks
                        // that the text is present, so this assumes it starts the string. A string
                        // that is exactly "OpenTicket" makes Substring throw, and the catch below
                        // handles it.
                        string TicketID = CommandParameter.Substring("OpenTicket".Length + 1);
                        if (objTicket.LoadByID(TicketID))
                        {
                            Microsoft.Office.Interop.Outlook._PostItem objOlItem = null;
                            // Only an open ticket gets its post item fetched and displayed. For a
                            // closed ticket objOlItem stays null and nothing is shown.
                            if (!objTicket.Closed)
                            {
                                // When the open ticket has no post item, the application is ended
                                // before any monitor is set up.
                                objOlItem = objTicket.GetPostItem();
                                if (objOlItem == null)
                                {
                                    cCommonVariables.ApplicationEnd();
                                }
                                SetupOutlookMonitor();
                            }
                            if (objOlItem != null)
                            {
                                // System.Type.Missing leaves Display's optional modal argument at
                                // its default. The COM reference is released right after the item
                                // is shown.
                                objOlItem.Display(System.Type.Missing);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objOlItem);
                            }
                        }
                    }
                }
                // A non-empty PathToOnlineHelpDesk setting selects RegistrationUpdateNeeded and an
                // empty one selects RegistrationUpdateNotNeeded. Either way a client callback is
                // written with an empty payload.
                string strPathToOnlineHelpDesk = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.StringType);
                if (!string.IsNullOrEmpty(strPathToOnlineHelpDesk))
                {
                    cCommonVariables.CreateLORDEVOClientCallBack(LORDEVOCommonCodes.cCommonVariables.LORDEVOClientCallBack.RegistrationUpdateNeeded, "");
                }
                else
                {
                    cCommonVariables.CreateLORDEVOClientCallBack(LORDEVOCommonCodes.cCommonVariables.LORDEVOClientCallBack.RegistrationUpdateNotNeeded, "");
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Takes the request number from the command line, dispatches it, and lets the chosen
        /// helper write its reply. A command line that is only the file name leaves "", and text
        /// that is not a number makes Convert.ToInt32 throw; both return with no reply.
        /// </summary>
        private void ProcessSingleRequest()
        {
            string strRequest = CommandParameter.Replace("LORDEVOSingleRequest.txt", "");
            cCommonVariables.LORDEVOSynchSendMessage Request;
            try
            {
                int nRequest = System.Convert.ToInt32(strRequest);
                // The cast does no range check. A number that matches none of the tested enum
                // values takes no branch, and no reply is written.
                Request = (LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage)nRequest;
            }
            catch
            {
                return;
            }
            // Each branch answers through LORDEVOSingleRequest.txt when it has something to return;
            // UpdateUserProperties and unmatched values write no reply.
            if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.GetKbaseFolder)
            {
                this.PickKbaseFolder();
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.PickCaller)
            {
                this.PicCaller();
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.PickLiveMonitorFolders)
            {
                this.PickLiveMonitorFolder();
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.UpdateChangedSettings)
            {
                UpdateUserProperties();
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReturnGetKBaseFolderPath)
            {
                this.WriteKBaseFolderPath();
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.Registration)
            {
                // The two registration requests differ only in the ShareForm flag that is passed
                // to SetupRegistration.
                this.CheckRegistration(false);
            }
            else if (Request == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.RegistrationShareForm)
            {
                this.CheckRegistration(true);
            }
        }
        /// <summary>
        /// Makes sure a root folder is set, runs the registration setup, and replies with the
        /// ToString text of RegistgrationStatus as it stands afterwards.
        /// </summary>
        private void CheckRegistration(bool ShareForm)
        {
            if (!cCommonFunctions.LogAndCheck("CheckRegistration", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                // SetupRegistration needs the root folder, so it is resolved first if an earlier
                // step left oufRoot null.
                if (cCommonVariables.oufRoot == null)
                {
                    cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(false);
                }
                cCommonVariables.objCommonSettings.SetupRegistration(ShareForm);
                this.CreateSingleRequestCallBackFile(cCommonVariables.objCommonSettings.RegistgrationStatus.ToString());
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Reads the knowledge-base folder entry file from the app folder, deletes it, resolves the
        /// folder it names, and replies with that folder's path without the user ID. A missing
        /// file, a failed read, an empty file, the wrong line count, an unresolved folder or an
        /// empty path all end without a reply.
        /// </summary>
        private void WriteKBaseFolderPath()
        {
            if (!cCommonFunctions.LogAndCheck("WriteKBaseFolderPath", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                string strKBaseFolderData = "";
                string strFilePath = cCommonFunctions.getAppFolderPath("LORDEVO") + "\\LORDEVOKbaseEntries.txt";
                if (System.IO.File.Exists(strFilePath))
                {
                    //read entryID
                    try
                    {
                        // The file is deleted right after a successful read. If the read fails,
                        // the empty catch leaves strKBaseFolderData empty and the file stays where
                        // it is.
                        strKBaseFolderData = System.IO.File.ReadAllText(strFilePath);
                        System.IO.File.Delete(strFilePath);
                    }
                    catch
                    {
                    }
                    if (!string.IsNullOrEmpty(strKBaseFolderData))
                    {
                        // Splitting on the characters '\r' and '\n' one by one turns each CRLF
                        // into two separators. "X\r\nY" gives ["X", "", "Y"], which is the
                        // three-element form tested next, and elements 0 and 2 hold the two real
                        // lines.
                        string[] strKBaseFolderLines = strKBaseFolderData.Split(Environment.NewLine.ToCharArray());
                        if (strKBaseFolderLines.Length == 3)
                        {
                            cOutlookCode omObj = new cOutlookCode();
                            // The first and second real lines of the file become the first two
                            // arguments of trytoLoadFolderbyIDorPath.
                            Microsoft.Office.Interop.Outlook.MAPIFolder olfolder = omObj.trytoLoadFolderbyIDorPath(strKBaseFolderLines[0], strKBaseFolderLines[2], "");
                            if (olfolder != null)
                            {
                                cRedemption objRedemption = new cRedemption();
                                string olPath = objRedemption.GetOLFolderPathWithoutUserID(olfolder);
                                if (!string.IsNullOrEmpty(olPath))
                                {
                                    this.CreateSingleRequestCallBackFile(olPath);
                                }
                                // The folder's COM reference is released whether or not a reply
                                // was written.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(olfolder);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Shows the add-folder dialog with localized texts and replies with the chosen folder
        /// path. A reply is written only when OK was clicked, the path is not empty, and the path
        /// differs from the root folder's path worked out here.
        /// </summary>
        private void PickLiveMonitorFolder()
        {
            if (!cCommonFunctions.LogAndCheck("PickLiveMonitorFolder", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                bs365.Forms.frmAddFolder objFrmAddfolder = new bs365.Forms.frmAddFolder(ObraNia.Properties.Resources.PFHD_exe, cCommonVariables.objLang.LNGADDEMAILFOLDER, cCommonVariables.objLang.LNGPUBLICFOLDER, cCommonVariables.objLang.LNGMAILBOX, cCommonVariables.objLang.LNGOK, cCommonVariables.objLang.LNGCANCEL, cCommonVariables.objLang.LNGNAME, cCommonVariables.objLang.LNGCHOOSEFOLDERTOMONITOR.Replace("[PRODUCT]", "Folder HelpDesk"), cCommonVariables.objLang.LNGSUBFOLDERISSUE);
                objFrmAddfolder.ShowDialog();
                if (objFrmAddfolder.IsOkClicked)
                {
                    if (!string.IsNullOrEmpty(objFrmAddfolder.strSelectedFolderPath))
                    {
                        string strSelectedFolderPath = "";
                        cRedemption RedemptionHelper = new cRedemption();
                        cOutlookCode omObj = new cOutlookCode();
                        // The root folder's path is built with the same kind of helper as the
                        // picked path, depending on the Outlook version value: cRedemption when
                        // the value is 3 or more, cOutlookCode otherwise. The comparison below is
                        // a plain string equality.
                        if ((int)cCommonFunctions.ObjOutlookVersion >= 3)
                        {
                            strSelectedFolderPath = RedemptionHelper.GetOLFolderPathWithoutUserID(cCommonVariables.oufRoot);
                        }
                        else
                        {
                            strSelectedFolderPath = omObj.GetFullOLFolderPath(cCommonVariables.oufRoot);
                        }
                        if (strSelectedFolderPath != objFrmAddfolder.strSelectedFolderPath)
                        {
                            this.CreateSingleRequestCallBackFile(objFrmAddfolder.strSelectedFolderPath);
                        }
                    }
                }
                objFrmAddfolder = null;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Lets the user pick an address-book entry through cRedemption. Only a non-null user with
        /// a non-empty Email produces a reply, which holds just the email address.
        /// </summary>
        private void PicCaller()
        {
            if (!cCommonFunctions.LogAndCheck("PicCaller", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                cRedemption objRedemption = new cRedemption();
                bs365.cUser objCaller = objRedemption.PickUser();
                if (objCaller != null)
                {
                    if (!string.IsNullOrEmpty(objCaller.Email))
                    {
                        this.CreateSingleRequestCallBackFile(objCaller.Email);
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Each reply replaces LORDEVOSingleRequest.txt in appFolder and is written as UTF-16 with a
        /// byte-order mark. Readers of this file must expect that encoding.
        /// </summary>
        private void CreateSingleRequestCallBackFile(string data)
        {
            if (!cCommonFunctions.LogAndCheck("CreateSingleRequestCallBackFile", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                // Uses the appFolder field, so frmMain_Load must already have set it. A
                // single-request start does this because StartUP runs from frmMain_Load after
                // appFolder is assigned.
                string FilePath = this.appFolder + "\\LORDEVOSingleRequest.txt";
                if (System.IO.File.Exists(FilePath))
                {
                    System.IO.File.Delete(FilePath);
                }
                System.IO.StreamWriter objStreamWriter;
                // append is false, so the file is overwritten. The writer is closed before
                // returning, so the file is complete once this method ends.
                objStreamWriter = new System.IO.StreamWriter(FilePath, false, System.Text.Encoding.Unicode);
                objStreamWriter.Write(data);
                objStreamWriter.Flush();
                objStreamWriter.Close();
                objStreamWriter = null;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Lets the user pick an Outlook folder. If cCreateKB accepts it as a knowledge-base
        /// folder, the reply is the folder path, EntryID and StoreID, each on its own line. If the
        /// user cancels the picker, nothing happens.
        /// </summary>
        private void PickKbaseFolder()
        {
            //callback Changes of Kbase Settings
            if (!cCommonFunctions.LogAndCheck("PickKbaseFolder", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                cOutlookCode omObj = new cOutlookCode();
                cRedemption objRedemption = new cRedemption();
                cCreateKB objCreateKB = new cCreateKB();
                Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = omObj.PickOutlookFolder(this);
                bool blnFolderIsNotValid = true;
                string strfolder;
                if (objFolder != null)
                {
                    // The path is taken before the check so that it can appear in the retry prompt
                    // when the folder is not accepted.
                    strfolder = objRedemption.GetOLFolderPathWithoutUserID(objFolder);
                    if (objCreateKB.CheckKBFolder(objFolder))
                    {
                        string strURL = objFolder.WebViewURL;
                        // The three values are joined with Environment.NewLine, giving a
                        // three-line reply that the requesting side has to split.
                        strfolder += Environment.NewLine + objFolder.EntryID + Environment.NewLine + objFolder.StoreID;
                        this.CreateSingleRequestCallBackFile(strfolder);

                        blnFolderIsNotValid = false;
                    }
                    // A Yes answer calls this method again, and each retry adds one stack frame. A
                    // No answer returns without any reply.
                    if (blnFolderIsNotValid)
                    {
                        if (cCommonFunctions.ShowMessageBox("The selected folder '" + strfolder + "' is not a valid KBase for Outlook folder!" + Environment.NewLine + "Do you want to try again?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            //if not valid, try again
                            this.PickKbaseFolder();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Loads the changed-settings file from the app folder into objChangedSettingsDic and
        /// deletes it. A missing, empty or CRLF-only file leaves an empty dictionaries object. A
        /// file that fails to deserialize makes the catch run before the delete, so the file stays
        /// and the field gets an empty object.
        /// </summary>
        private void GetChangedJSonSettings()
        {
            if (!cCommonFunctions.LogAndCheck("GetChangedJSonSettings", "ObraNia.frmMain", "", "")) return;
            try
            {
                string Data = "";
                objChangedSettingsDic = new LORDEVOCommonCodes.cChangedSettingDictionaries();
                string FilePath = cCommonFunctions.getAppFolderPath("LORDEVO") + "\\FolderHelpDeskChangedSettings.txt";
                if (System.IO.File.Exists(FilePath))
                {
                    try
                    {
                        Data = System.IO.File.ReadAllText(FilePath);
                    }
                    catch
                    {
                    }
                    // Content that is only a single CRLF is treated as empty, so no deserializing
                    // is tried on it.
                    if (!string.IsNullOrEmpty(Data) && Data != "\r\n")
                    {
                        JavaScriptSerializer ser = new JavaScriptSerializer();
                        // Raises JavaScriptSerializer's default length limit so that large change
                        // sets still deserialize.
                        ser.MaxJsonLength = int.MaxValue;
                        objChangedSettingsDic = ser.Deserialize<cChangedSettingDictionaries>(Data);
                    }
                    System.IO.File.Delete(FilePath);
                }
                // Deserializing the literal JSON null returns null, and the field is replaced with
                // an empty object here.
                if (objChangedSettingsDic == null)
                {
                    objChangedSettingsDic = new LORDEVOCommonCodes.cChangedSettingDictionaries();
                }
            }
            catch
            {
                objChangedSettingsDic = new LORDEVOCommonCodes.cChangedSettingDictionaries();
            }
        }
        /// <summary>
        /// Applies renamed or edited settings to existing ticket items. For each changed entry, the
        /// dictionary key is the old value; items under the root folder whose matching property
        /// equals that key are fetched by entry ID, given the new values, and saved. The
        /// client-tool change event is turned off for the whole run and turned back on at the end,
        /// but an exception skips that last call.
        /// </summary>
        private void UpdateUserProperties()
        {
            if (!cCommonFunctions.LogAndCheck("UpdateUserProperties", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                cCommonVariables.AvoidChangeEventinClientTool(false);
                this.GetChangedJSonSettings();
                cRedemption objRedemption = new cRedemption();
                cOutlookCode OUTLOOKHELPER = new cOutlookCode();
                Microsoft.Office.Interop.Outlook._PostItem objItem = null;
                List<string> FoundItems;
                int cnt = 0;
                if (objChangedSettingsDic.objDicChangedCallers != null)
                {
                    foreach (KeyValuePair<string, cCaller> objEntry in objChangedSettingsDic.objDicChangedCallers)
                    {
                        // For example, a caller key "Old Name" whose value has FullName "New Name"
                        // finds every item with Caller name "Old Name" and rewrites all five
                        // caller properties from the new cCaller.
                        FoundItems = OUTLOOKHELPER.SearchItemsbyProperty(cCommonVariables.oufRoot, "Caller name", objEntry.Key);
                        if (FoundItems != null)
                        {
                            for (cnt = 0; cnt < FoundItems.Count; cnt++)
                            {
                                // The as cast turns any item that is not a post item into null,
                                // and such items are skipped.
                                objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(FoundItems[cnt].ToString(), System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                                if (objItem != null)
                                {
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller name", objEntry.Value.FullName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller email", objEntry.Value.Email, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller phone", objEntry.Value.Telephone, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller comment", objEntry.Value.Comment, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller category", objEntry.Value.Category, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    objItem.Save();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                                    objItem = null;
                                    // A full collection runs after each saved item, so the cost
                                    // grows with the number of matching items.
                                    GC.Collect();
                                }
                            }
                        }
                    }
                }
                if (objChangedSettingsDic.objDicChangedProblemTypes != null)
                {
                    foreach (KeyValuePair<string, cProblemType> objEntry in objChangedSettingsDic.objDicChangedProblemTypes)
                    {
                        // Problem types are matched on the old description and get both the
                        // description and the category of the new entry.
                        FoundItems = OUTLOOKHELPER.SearchItemsbyProperty(cCommonVariables.oufRoot, "Problem Type", objEntry.Key);
                        if (FoundItems != null)
                        {
                            for (cnt = 0; cnt < FoundItems.Count; cnt++)
                            {
                                objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(FoundItems[cnt].ToString(), System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                                if (objItem != null)
                                {
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Problem Type", objEntry.Value.ProblemDescription, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Problem Category", objEntry.Value.ProblemCategory, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    objItem.Save();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                                    objItem = null;
                                    GC.Collect();
                                }
                            }
                        }
                    }
                }
                if (objChangedSettingsDic.objDicChangedResponsibles != null)
                {
                    foreach (KeyValuePair<string, cResponsible> objEntry in objChangedSettingsDic.objDicChangedResponsibles)
                    {
                        FoundItems = OUTLOOKHELPER.SearchItemsbyProperty(cCommonVariables.oufRoot, "Responsible", objEntry.Key);
                        if (FoundItems != null)
                        {
                            for (cnt = 0; cnt < FoundItems.Count; cnt++)
                            {
                                objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(FoundItems[cnt].ToString(), System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                                if (objItem != null)
                                {
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Responsible", objEntry.Value.FullName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    objItem.Save();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                                    objItem = null;
                                    GC.Collect();
                                }
                            }
                        }
                    }
                }
                if (objChangedSettingsDic.objDicChangedStatus != null)
                {
                    foreach (KeyValuePair<string, cStatus> objEntry in objChangedSettingsDic.objDicChangedStatus)
                    {
                        // Statuses are matched on the old status text; only Ticket Status is
                        // rewritten.
                        FoundItems = OUTLOOKHELPER.SearchItemsbyProperty(cCommonVariables.oufRoot, "Ticket Status", objEntry.Key);
                        if (FoundItems != null)
                        {
                            for (cnt = 0; cnt < FoundItems.Count; cnt++)
                            {
                                objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(FoundItems[cnt].ToString(), System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                                if (objItem != null)
                                {
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Ticket Status", objEntry.Value.Status, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    objItem.Save();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                                    objItem = null;
                                    GC.Collect();
                                }
                            }
                        }
                    }
                }
                // This pass runs after the caller pass, so it sees the Caller category values that
                // pass has just written.
                if (objChangedSettingsDic.objDicCallerCategories != null)
                {
                    foreach (KeyValuePair<string, cCallerCategory> objEntry in objChangedSettingsDic.objDicCallerCategories)
                    {
                        FoundItems = OUTLOOKHELPER.SearchItemsbyProperty(cCommonVariables.oufRoot, "Caller category", objEntry.Key);
                        if (FoundItems != null)
                        {
                            for (cnt = 0; cnt < FoundItems.Count; cnt++)
                            {
                                objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(FoundItems[cnt].ToString(), System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                                if (objItem != null)
                                {
                                    OUTLOOKHELPER.setOutlookItemUserPrperty(objItem, "Caller category", objEntry.Value.CallerCategory, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                    objItem.Save();
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                                    objItem = null;
                                    GC.Collect();
                                }
                            }
                        }
                    }
                }
                // Runs only when all five passes finish without an exception.
                cCommonVariables.AvoidChangeEventinClientTool(true);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Turns the item selected in Outlook into a ticket with ProcessSingleIncomingEmail. It
        /// offers to open the new ticket, and if the user accepts, it shows the root folder and
        /// displays the ticket's item. Declining, a missing item or message, or an unsupported item
        /// all lead to ApplicationEnd.
        /// </summary>
        private void CreateTicketFromSelected()
        {
            if (!cCommonFunctions.LogAndCheck("CreateTicketFromSelected", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {

                cOutlookCode omObj = new cOutlookCode();
                cRedemption objRedemption = new cRedemption();
                cCreateTicket objCreateTicket = new cCreateTicket();
                object objCurrentItem = omObj.GetCurrentItem();
                if(objCurrentItem == null) cCommonVariables.ApplicationEnd();
                // cRedemption wraps the item. A null result means the item type is not supported,
                // and the user is told so before the application is ended.
                dynamic objSafeItem = objRedemption.GetSafeItem(objCurrentItem) ;
                if ( objSafeItem == null)
                {
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGITEMNOTSUPPORTED.Replace("[PRODUCT]", "Folder HelpDesk"), MessageBoxButtons.OK);
                    cCommonVariables.ApplicationEnd();
                }

                // The true argument marks this as a call for one selected item. MonitorMailFolders
                // passes false and no safe item.
                cCreateTicket.EmailProcessingResult objResult = objCreateTicket.ProcessSingleIncomingEmail(objCurrentItem, objSafeItem, true);

                bool blnOpenedTicket = false;
                if (!string.IsNullOrEmpty(objResult.openMSG))
                {
                    // Only a return value of 1 from the reminder message counts as a choice to
                    // open the ticket.
                    int nResult = cCommonVariables.DisplayReminderMessage(cCommonVariables.DisplayMessageType.NewFreshDeskPlus, objResult.openMSG);
                    if (nResult == 1)
                    {
                        blnOpenedTicket = true;
                    }
                    else
                    {
                        blnOpenedTicket = false;
                    }
                    if (blnOpenedTicket)
                    {
                        // Waits two seconds before looking at the explorers.
                        System.Threading.Thread.Sleep(2000);
                        //search for root folder
                        bool blnRootActivated = false;
                        // Looks for an explorer that already shows the root folder, matched by
                        // EntryID, and activates it. Each explorer's COM reference is released,
                        // including the matched one, before the loop breaks.
                        foreach (Microsoft.Office.Interop.Outlook._Explorer objExplorer in cCommonFunctions.OutlookApp.Explorers)
                        {
                            if (objExplorer != null)
                            {
                                if (objExplorer.CurrentFolder != null)
                                {
                                    if (objExplorer.CurrentFolder.EntryID == cCommonVariables.oufRoot.EntryID)
                                    {
                                        objExplorer.Activate();
                                        blnRootActivated = true;
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objExplorer);
                                        break;
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objExplorer);
                            }
                        }
                        // If no explorer shows the root folder, the active explorer is switched to
                        // it instead.
                        if (!blnRootActivated)
                        {
                            cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                        }
                        this.SetupOutlookMonitor();
                        // Items.Find takes an Outlook filter string. For ID 42 the filter reads
                        // [Ticket ID] = '42', and the first matching item in the root folder is
                        // returned.
                        Microsoft.Office.Interop.Outlook._PostItem objOlItem = cCommonVariables.oufRoot.Items.Find("[Ticket ID] = '" + objResult.strTicketID + "'");
                        if (objOlItem != null)
                        {
                            try
                            {
                                objOlItem.Display(System.Type.Missing);
                            }
                            catch
                            {
                                // If the first Display call throws, an Escape key press is sent to
                                // the foreground window, there is a 100 ms pause, and Display is
                                // tried once more. A second failure goes to the outer catch.
                                SendKeys.Send("{ESC}");
                                System.Threading.Thread.Sleep(100);
                                objOlItem.Display(System.Type.Missing);
                            }
                            objOlItem.GetInspector.Activate();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objOlItem);
                        }
                    }
                    else
                    {
                        cCommonVariables.ApplicationEnd();
                    }
                }
                else
                {
                    cCommonVariables.ApplicationEnd();
                }
                // Both item references are released at the end of the normal path. An exception
                // earlier skips these releases.
                if (objCurrentItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objCurrentItem);
                }
                if (objSafeItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objSafeItem);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Processes items already sitting in each configured email folder and starts a
        /// cIncomingMonitor where the rules below call for one. The monitors are kept in
        /// cMain.lstFolderMonitors, which is replaced with a new list on every call. Nothing
        /// happens when noLiveMonitoring is not 0.
        /// </summary>
        private void MonitorMailFolders()
        {
            if (!cCommonFunctions.LogAndCheck("MonitorMailFolders", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder oufFolder=null;
                object objOlObject;
                int nIdx;
                int Cnt ;
                bool blnFolderIsEmpty = false;
                cOutlookCode OUTLOOKHELPER = new cOutlookCode();
                cMain.lstFolderMonitors = new List<cIncomingMonitor>();
                cIncomingMonitor objMonitor;
                cCreateTicket objCreateTicket = new cCreateTicket();

                if (cCommonVariables.objCommonSettings.noLiveMonitoring == 0)
                {
                    foreach (string strFolderPath in cCommonVariables.objCommonSettings.EmailFolders.DicList.Values)
                    {
                        oufFolder = OUTLOOKHELPER.getFolderFromOutlookPath(strFolderPath);
                        if (oufFolder != null)
                        {
                            blnFolderIsEmpty = false;
                            Cnt = oufFolder.Items.Count;
                            // Outlook item collections are 1-based. Walking from the last index
                            // down to 1 keeps the remaining indexes valid when an item is deleted
                            // inside the loop.
                            for (nIdx = Cnt; nIdx >= 1; nIdx += -1)
                            {
                                objOlObject = oufFolder.Items[nIdx];
                                if (objOlObject != null)
                                {
                                    // Only mail, post, appointment, task and meeting items are
                                    // considered. Other item types are only released.
                                    if (objOlObject is Microsoft.Office.Interop.Outlook._MailItem | objOlObject is Microsoft.Office.Interop.Outlook._PostItem | objOlObject is Microsoft.Office.Interop.Outlook._AppointmentItem | objOlObject is Microsoft.Office.Interop.Outlook._TaskItem | objOlObject is Microsoft.Office.Interop.Outlook._MeetingItem)
                                    {
                                        bool blnProcess = true;
                                        if (objOlObject is Microsoft.Office.Interop.Outlook._PostItem)
                                        {
                                            Microsoft.Office.Interop.Outlook._PostItem objPostItem = objOlObject as Microsoft.Office.Interop.Outlook._PostItem;
                                            // A post item with this fixed marker subject is
                                            // deleted and not processed as an email.
                                            if (objPostItem.Subject == "Folder is being monitored by Folder HelpDesk for Outlook")
                                            {
                                                objPostItem.Delete();
                                                blnProcess = false;
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objPostItem);
                                                objPostItem = null;
                                                GC.Collect();
                                            }
                                        }
                                        if (blnProcess)
                                        {
                                            // Items whose monitored flag is not invalid are turned
                                            // into tickets and get their history built. An item
                                            // whose flag is invalid sets blnFolderIsEmpty, which
                                            // later causes a monitor to be started for the folder.
                                            if (!objCreateTicket.IsMonitoredFlagInValid(objOlObject))
                                            {
                                                objCreateTicket.ProcessSingleIncomingEmail(objOlObject, null, false);
                                                LORDEVOCommonCodes.cCommonVariables.BuildHistory(objOlObject);
                                            }
                                            else
                                            {
                                                blnFolderIsEmpty = true;
                                            }
                                        }
                                    }
                                    if (objOlObject != null)
                                    {
                                        try
                                        {
                                            // The release sits in its own empty try/catch, so a
                                            // failed release does not stop the loop.
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objOlObject);
                                        }
                                        catch
                                        {
                                        }
                                        objOlObject = null;
                                    }
                                }
                            }
                            // The item count is read again after processing, so deleted marker
                            // items are left out. A monitor starts when the folder is now empty or
                            // any item had an invalid flag. A folder that still holds items, none
                            // of them flagged, gets no monitor.
                            if (oufFolder.Items.Count == 0 | blnFolderIsEmpty)
                            {
                                objMonitor = new cIncomingMonitor();
                                objMonitor.StartMonitoring(oufFolder.Items);
                                cMain.lstFolderMonitors.Add(objMonitor);
                            }

                        }
                        // Resets the flag for the next folder, including after a path that did not
                        // resolve.
                        blnFolderIsEmpty = false;
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wraps the active explorer in a new cRootExplorer and stores it in the shared
        /// objExplorer, replacing any earlier one each time this is called. It then checks the two
        /// mail-history settings and, when they change, may convert stored emails.
        /// </summary>
        private void SetupOutlookMonitor()
        {
            if (!cCommonFunctions.LogAndCheck("SetupOutlookMonitor", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                cCommonVariables.objExplorer = new LORDEVOCommonCodes.cRootExplorer(cCommonFunctions.OutlookApp.ActiveExplorer(),false);
                // SetupSentLORDEVO runs when either setting is non-zero.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.IntegerType) != 0
                     || cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.IntegerType) != 0)
                {
                    cCommonVariables.objExplorer.SetupSentLORDEVO();
                }

                // When both settings are non-zero and SaveMailHistoryInTicketBody differs from its
                // recorded last value, the user is asked once. For example, with the setting at 1
                // and the last value at 0, the prompt appears; after either answer, the last value
                // becomes "1" and is saved, so the next start does not ask again.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.IntegerType) != 0
                     && cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.IntegerType) != 0)
                {
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.IntegerType)
                         != cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBodyLastValue", cCommonVariables.PropertyDataType.IntegerType))
                    {
                        if (cCommonFunctions.ShowMessageBox("Do you want to save all of your emails history into their corresponding ticket body?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            //convert emails
                            frmSubFolderConvertor objConvertor = new frmSubFolderConvertor();
                            objConvertor.Show();
                            objConvertor.ConvertEmail();
                            // EmailSubFolders is set to "0" only when the convertor reports that
                            // no mails were deleted. The change is saved together with the last
                            // value below.
                            if (objConvertor.MailsWasDeleted == false)
                            {
                                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailSubFolders", "0");
                            }
                            objConvertor.Close();
                        }
                        cCommonVariables.objCommonSettings.OtherSettings.SetValue("SaveMailHistoryInTicketBodyLastValue", Convert.ToString(cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.IntegerType)));
                        cCommonVariables.objCommonSettings.SaveSettings(true);
                    }
                }
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
 
        /// <summary>
        /// Runs the action for one numeric message read from LORDEVOSyncCallBack.txt. Forms are
        /// opened through IsFormOpen checks, so at most one copy of each named form is opened from
        /// here. Values whose case holds only break, and values not listed, do nothing.
        /// </summary>
        private void ProcessClientCall(LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage clientMessage)
        {
            try
            {
                switch (clientMessage)
                {
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CopyTicket:
                        this.CopyTicket();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.DeleteTicket:
                        this.DeleteTicketToolbar();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.GetOpenTickets:
                        this.SearchOpenTickets();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.MassEmail:
                        if (!cCommonFunctions.IsFormOpen("frmMassEmail"))
                        {
                            // Show is not modal, so the tick handler returns while the form stays
                            // open.
                            frmMassEmail objfrmMail = new frmMassEmail();
                            objfrmMail.Show();
                        }
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.PrintMultiplieTickets:
                        if (!cCommonFunctions.IsFormOpen("frmPrintMultiplieTickets"))
                        {
                            frmPrintMultiplieTickets objForm = new frmPrintMultiplieTickets();
                            objForm.Show();
                        }
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.GetOnlineTickets:
                        // Uses a new cLORDEVOOnline with true. The timed fetch in
                        // timOnlineTickets_Tick passes false and reuses objOnline.
                        LORDEVOCommonCodes.cLORDEVOOnline objOnlineRequest = new LORDEVOCommonCodes.cLORDEVOOnline();
                        objOnlineRequest.GetTicketsFromXMLDocs(true);
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SearchClosedTickets:
                        if (!cCommonFunctions.IsFormOpen("frmSearchClosed"))
                        {
                            frmSearchClosed objForm = new frmSearchClosed();
                            objForm.Show();
                        }
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSettings:
                        // Builds the path from the application base directory, with any trailing
                        // slash removed, plus the settings program's file name.
                        string strPath = cCommonFunctions.ClearEndSlash(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                        strPath += "\\LORDEVOSettings.exe";
                        cCommonFunctions.ExecuteApplication(strPath);
                        // Settings are edited in the separate LORDEVOSettings.exe next to this
                        // program, and this process ends after launching it.
                        cCommonVariables.ApplicationEnd();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CallExcelReport:
                        if (!cCommonFunctions.IsFormOpen("frmExcelReport", true))
                        {
                            LORDEVOCommonCodes.frmExcelReport objForm = new LORDEVOCommonCodes.frmExcelReport();
                            // ShowDialog runs its own message loop until the dialog closes, so
                            // timCallBack keeps ticking and can handle more request files while
                            // the report form is open.
                            objForm.ShowDialog();
                        }
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSaveJSOnSettings:
                        this.SaveJSOnSettings();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.Maintenance:
                        if (!cCommonFunctions.IsFormOpen("frmMaintenance"))
                        {
                            frmMaintenance objForm = new frmMaintenance();
                            objForm.Show();
                        }
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.CreateTicketFromSelected:
                        this.CreateTicketFromSelected();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SaveOpenTicketsAndClose:
                        this.SaveOpenTicketsAndCLose();
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SaveTicket:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SearchTicket:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReturnSearchTicket:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ParkTicket:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReminderMessageDissmissed:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReminderMessageNew:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReminderMessageParked:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.ReminderMessageReminder:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.GetKbaseFolder:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.PickCaller:
                        break;
                    case LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.PickLiveMonitorFolders:
                        break;
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Saves every ticket item open in an inspector whose parent folder is the root folder,
        /// closes those items with their changes discarded, and ends the application. Saving and
        /// closing run in two separate loops, which keeps the Inspectors collection unchanged while
        /// the first loop goes through it.
        /// </summary>
        private void SaveOpenTicketsAndCLose()
        {
            try
            {
                List<string> lstAllowed = new List<string>();
                //save any open ticket in the root folder
                foreach (Microsoft.Office.Interop.Outlook._Inspector objInspector in cCommonFunctions.OutlookApp.Inspectors)
                {
                    if (objInspector != null)
                    {
                        if (objInspector.CurrentItem is Microsoft.Office.Interop.Outlook._PostItem)
                        {
                            Microsoft.Office.Interop.Outlook._PostItem objItem=null;
                            try
                            {
                                objItem = objInspector.CurrentItem as Microsoft.Office.Interop.Outlook._PostItem;
                            }
                            catch { }
                            // An item with an empty EntryID has never been saved, so it is skipped
                            // and not added to the close list.
                            if (objItem != null && !string.IsNullOrEmpty(objItem.EntryID))
                            {
                                if (objItem.Parent.EntryID == cCommonVariables.oufRoot.EntryID)
                                {
                                    cLORDEVOTicketAction objAction = new cLORDEVOTicketAction();
                                    objAction.ActionType = LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SaveTicket;
                                    objAction.EntryID = objItem.EntryID;
                                    objAction.IsNewTicket = false;
                                    // The save action is built the same way as a toolbar save of
                                    // an existing ticket: SaveTicket type, the item's EntryID, and
                                    // IsNewTicket false.
                                    cCommonVariables.SaveTicket(objAction);
                                    lstAllowed.Add(objItem.EntryID);
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                            }
                        }
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objInspector);
                }
                //close the saved ones
                foreach (string strEntryID in lstAllowed)
                {
                    try
                    {
                        Microsoft.Office.Interop.Outlook._PostItem objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID, System.Type.Missing) as Microsoft.Office.Interop.Outlook._PostItem;
                        if (objItem != null)
                        {
                            // olDiscard drops unsaved inspector changes. Each item in this list
                            // was saved just before, so only edits made after that save would be
                            // lost.
                            objItem.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                        }
                    }
                    catch { }
                }
            //close the app
            LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
            }
            catch { }
        }
        /// <summary>
        /// Saves the shared settings as JSON when a settings object exists; with a null object it
        /// does nothing.
        /// </summary>
        private void SaveJSOnSettings()
        {
            if (!cCommonFunctions.LogAndCheck("SaveJSOnSettings", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (cCommonVariables.objCommonSettings != null)
                {
                    cCommonVariables.objCommonSettings.SaveJsonSetting();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Copies the single selected ticket into a new post item in the root folder: attachments
        /// first, then the ticket data under a cleared ID, to the data layer and to the new item.
        /// It then offers to open the copy. Any selection that is not exactly one item does
        /// nothing.
        /// </summary>
        private void CopyTicket()
        {
            Microsoft.Office.Interop.Outlook._PostItem objItem=null;
            if (!cCommonFunctions.LogAndCheck("CopyTicket", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (cCommonFunctions.OutlookApp.ActiveExplorer().Selection.Count == 1)
                {
                    // Outlook selections are 1-based, so index 1 is the only selected item.
                    objItem = cCommonFunctions.OutlookApp.ActiveExplorer().Selection[1];
                    if (objItem != null)
                    {
                        //read ticket from current item
                        LORDEVOCommonCodes.cTicket objTicket = new LORDEVOCommonCodes.cTicket();
                        if (!objTicket.ReadFromOutlook(objItem, false, "CopyTicket(line-1020)"))
                        {
                            return;
                        }
                        Microsoft.Office.Interop.Outlook._PostItem objItemNew;
                        try
                        {
                            // Failing to add a post item to the root folder is reported as missing
                            // permission, and the method returns before the wait cursor is set.
                            objItemNew = cCommonVariables.oufRoot.Items.Add("IPM.Post");
                        }
                        catch
                        {
                            cCommonFunctions.ShowMessageBox("You don't appear to have appropriate permission to save the ticket!" + Environment.NewLine + "Please consult the owner of the folder to grant you permission!", MessageBoxButtons.OK);
                            return;
                        }
                        this.Cursor = Cursors.WaitCursor;

                        //copy attachements
                        cRedemption objRedemption = new cRedemption();
                        objRedemption.CopyAttachments(objItem, objItemNew,false);

                        // The ID is cleared and IsReopen is set to false before both saves, so the
                        // copy is stored without the original's ID.
                        objTicket.TicketID = "";
                        objTicket.IsReopen = false;
                        objTicket.SaveToDB(false, false);
                        objTicket.SaveToOutlook(false, false, objItemNew, "CopyTickets(LineNo-1037)");
                        // The new item's EntryID is kept so that the item can be fetched again
                        // after its COM reference is released.
                        string strEntryID = objItemNew.EntryID;

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objItemNew);
                        this.Cursor = Cursors.Default;
                        if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGTICKETCREATEDOPENNOW.Replace("<BR>", Environment.NewLine), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The copy is looked up again by EntryID, together with the store ID
                            // of the folder the active explorer is showing.
                            objItemNew = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID, cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder.StoreID);
                            if (objItemNew != null)
                            {
                                objItemNew.Display(System.Type.Missing);
                            }
                        }
                    }
                }
                if (objItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Opens one frmHTMLSearch window over open tickets, with the searchable fields from
        /// buildSearchFieldsDic and localized texts. If that method returns null, the form is still
        /// built, with null fields.
        /// </summary>
        private void SearchOpenTickets()
        {
            if (!cCommonFunctions.LogAndCheck("SearchOpenTickets", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (!cCommonFunctions.IsFormOpen("frmHTMLSearch"))
                {
                    Dictionary<string, bs365.cSearchFiled> Fields = this.buildSearchFieldsDic();
                    bs365.frmHTMLSearch objfrmMail = new bs365.frmHTMLSearch(Fields, cCommonVariables.objLang.LNGNOSEARCHTEXT, cCommonVariables.objLang.LNGNOTICKETFOUND, cCommonVariables.objLang.LNGSERACHINGTICKETS, cCommonVariables.objLang.LNGSEARCHCAPTION, cCommonVariables.objLang.LNGSEARCH, ObraNia.Properties.Resources.PFHD_exe, ObraNia.Properties.Resources._1024X768, cCommonVariables.objLang.LNGBODY);
                    objfrmMail.Show();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Builds the search field list, keyed by localized display name. ValueName is the Outlook
        /// property searched. IsCustomField is true for user properties and false for the built-in
        /// Subject and Categories. The first six fields are visible and the rest are hidden.
        /// ContainsKey keeps only the first field when two localized names are the same text.
        /// </summary>
        private Dictionary<string, bs365.cSearchFiled> buildSearchFieldsDic()
        {
            if (!cCommonFunctions.LogAndCheck("buildSearchFieldsDic", "LORDEVOSyncLoader.frmMain", "", "")) return null;
            try
            {
                bs365.cSearchFiled objSearch;
                Dictionary<string, bs365.cSearchFiled> Fields = new Dictionary<string, bs365.cSearchFiled>();

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGTICKETID;
                objSearch.ValueName = "Ticket ID";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = false;
                objSearch.DisplayName = cCommonVariables.objLang.LNGSUBJECT;
                objSearch.ValueName = "Subject";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGPROBLEMTYPE;
                objSearch.ValueName = "Problem Type";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCALLERNAME;
                objSearch.ValueName = "Caller name";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGASSIGNTO;
                objSearch.ValueName = "Responsible";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGTICKETSTATUS;
                objSearch.ValueName = "Ticket Status";
                objSearch.IsHiddenField = false;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);


                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCREATEDBY;
                objSearch.ValueName = "Created by";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGPROBLEMCATEGORY;
                objSearch.ValueName = "Problem Category";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCALLERCATEGORY;
                objSearch.ValueName = "Caller category";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCALLEREMAIL;
                objSearch.ValueName = "Caller email";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCALLERPHONE;
                objSearch.ValueName = "Caller phone";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCALLERCOMMENT;
                objSearch.ValueName = "Caller comment";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = true;
                objSearch.DisplayName = cCommonVariables.objLang.LNGDESCRIPTION;
                // This field searches the user property named Workdescriptions0, shown under the
                // localized description label.
                objSearch.ValueName = "Workdescriptions0";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);

                objSearch = new bs365.cSearchFiled();
                objSearch.FieldDataType = bs365.cSearchFiled.SearchDataType.OLUserPropertyText;
                objSearch.IsCustomField = false;
                objSearch.DisplayName = cCommonVariables.objLang.LNGCATEGORY;
                objSearch.ValueName = "Categories";
                objSearch.IsHiddenField = true;
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);
                if (!Fields.ContainsKey(objSearch.DisplayName)) Fields.Add(objSearch.DisplayName, objSearch);
                return Fields;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Deserializes a ticket action from JSON with the serializer's default length limit. A
        /// DeleteTicket action is routed to DeleteTicketAction; any other ActionType is passed to
        /// SaveTicket.
        /// </summary>
        private void ProcessTicketAction(string Data)
        {
            if (!cCommonFunctions.LogAndCheck("ProcessTicketAction", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Data))
                    return;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                cLORDEVOTicketAction Action = ser.Deserialize<cLORDEVOTicketAction>(Data);
                if ((object)Action != null)
                {
                    if (Action.ActionType == LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.DeleteTicket)
                    {
                        DeleteTicketAction(Action);
                    }
                    else
                    {
                        LORDEVOCommonCodes.cCommonVariables.SaveTicket(Action);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void DeleteTicketToolbar()
        {
        }

        /// <summary>
        /// Deletes a ticket from the data layer and, when an item is given, from Outlook too. With
        /// a null item, the TicketID argument alone identifies the ticket. With an item, the ticket
        /// is read from it, and a failed read stops before anything is deleted.
        /// </summary>
        private void DeleteTicket(Microsoft.Office.Interop.Outlook._PostItem ouiItem, string TicketID="")
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicketAction", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                LORDEVOCommonCodes.cTicket Ticket = new LORDEVOCommonCodes.cTicket();
                if (ouiItem == null)
                {
                    Ticket.TicketID = TicketID;
                }
                else
                {
                    if (!Ticket.ReadFromOutlook(ouiItem, false, "DeleteTicketAction"))
                    {
                        return;
                    }
                }
                Ticket.DeleteFromDB();
                // The item is deleted only when it has an inspector. That inspector is closed with
                // changes discarded first.
                if (ouiItem != null)
                {
                    Microsoft.Office.Interop.Outlook._Inspector objInspector;
                    objInspector = ouiItem.GetInspector;
                    if (objInspector != null)
                    {
                        objInspector.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objInspector);
                        ouiItem.Delete();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(ouiItem);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Looks up the action's EntryID in the Outlook session and passes the item, or null if the
        /// lookup failed, to DeleteTicket. The EntryID string is also passed as the TicketID
        /// argument, which DeleteTicket uses when the item is null. An empty EntryID does nothing.
        /// </summary>
        private void DeleteTicketAction(LORDEVOCommonCodes.cLORDEVOTicketAction objAction)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicketAction", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if ((objAction != null))
                {
                    string strEntryID = objAction.EntryID;
                    cOutlookCode objOutlookCode = new bs365.cOutlookCode();
                    if (!string.IsNullOrEmpty(strEntryID))
                    {
                        Microsoft.Office.Interop.Outlook._PostItem ouiItem = null;
                        try
                        {
                            ouiItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID, System.Type.Missing);
                        }
                        catch
                        {
                        } // error if the ticket is not exist

                        DeleteTicket(ouiItem, strEntryID);

                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Adds or updates a caller from JSON: AutoEmail is set to true, the caller is stored under
        /// its FullName, written to the data layer, and the JSON settings are saved.
        /// </summary>
        private void AddCaller(string Json)
        {
            if (!cCommonFunctions.LogAndCheck("AddCaller", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Json))
                    return;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ser.MaxJsonLength = int.MaxValue;
                cCaller obj = ser.Deserialize<cCaller>(Json);
                if ((object)obj != null)
                {
                    obj.AutoEmail = true;
                    try
                    {
                        // The indexer adds a new key or replaces an existing one, so a repeated
                        // FullName overwrites the earlier caller. A null FullName or a null
                        // DicList throws, the empty catch swallows it, and the data-layer write
                        // and save still run.
                        cCommonVariables.objCommonSettings.Callers.DicList[obj.FullName] = obj;
                    }
                    catch
                    {
                    }
                    cCommonVariables.objDataLayer.AddEditCaller(obj);
                    cCommonVariables.objCommonSettings.SaveJsonSetting();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Adds or updates a problem type from JSON, keyed by ProblemDescription, in the same order
        /// as AddCaller: dictionary, data layer, then JSON settings.
        /// </summary>
        private void AddProblemType(string Json)
        {
            if (!cCommonFunctions.LogAndCheck("AddProblemType", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Json))
                    return;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ser.MaxJsonLength = int.MaxValue;
                cProblemType obj = ser.Deserialize<cProblemType>(Json);
                if ((object)obj != null)
                {
                    try
                    {
                        cCommonVariables.objCommonSettings.objProblemTypes.DicList[obj.ProblemDescription] = obj;
                    }
                    catch
                    {
                    }
                    cCommonVariables.objDataLayer.AddEditProblemType(obj);
                    cCommonVariables.objCommonSettings.SaveJsonSetting();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Creates a caller category from plain text with ID 0, sends it to the data layer, and
        /// stores the returned object under the raw text. The JSON settings are saved even when the
        /// data-layer call fails or returns null.
        /// </summary>
        private void AddCallerCategory(string Json)
        {
            if (!cCommonFunctions.LogAndCheck("AddCallerCategory", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Json))
                    return;
                if ((object)Json != null)
                {
                    cCallerCategory obj = new cCallerCategory();
                    obj.CallerCategory = Json;
                    obj.ID = 0;
                    try
                    {
                        if (!string.IsNullOrEmpty(obj.CallerCategory))
                        {
                            LORDEVOCommonCodes.cCallerCategory newCC = cCommonVariables.objDataLayer.AddEditCallerCategory(obj);
                            if ((object)newCC != null)
                            {
                                cCommonVariables.objCommonSettings.objCallerCategory.DicList[Json] = newCC;
                            }
                        }
                    }
                    catch
                    {
                    }
                    cCommonVariables.objCommonSettings.SaveJsonSetting();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Adds or updates a responsible person from JSON, keyed by FullName. A repeated name
        /// replaces the stored entry.
        /// </summary>
        private void AddResponsible(string Json)
        {
            if (!cCommonFunctions.LogAndCheck("AddResponsible", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Json))
                    return;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                ser.MaxJsonLength = int.MaxValue;
                cResponsible obj = ser.Deserialize<cResponsible>(Json);
                if ((object)obj != null)
                {
                    try
                    {
                        cCommonVariables.objCommonSettings.Responsibles.DicList[obj.FullName] = obj;
                    }
                    catch
                    {
                    }
                    cCommonVariables.objDataLayer.AddEditResponsible(obj);
                    cCommonVariables.objCommonSettings.SaveJsonSetting();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Creates a status from plain text, places it after all existing statuses, stores it under
        /// that text, writes it to the data layer and saves the JSON settings. An existing status
        /// with the same text is replaced in the dictionary.
        /// </summary>
        private void AddStatus(string Json)
        {
            if (!cCommonFunctions.LogAndCheck("AddStatus", "LORDEVOSyncLoader.frmMain", "", "")) return;
            try
            {
                if (string.IsNullOrEmpty(Json))
                    return;
                cStatus obj = new cStatus();
                obj.Status = Json;
                int nDefaultSeq = 0;
                // Finds one more than the highest existing Sequence. For sequences 0, 3 and 1 the
                // running value goes 0 to 1, then 1 to 4, then stays 4, so the new status gets 4.
                // An empty dictionary gives 0.
                foreach (KeyValuePair<string, cStatus> objStatus in cCommonVariables.objCommonSettings.objStatuses.DicList)
                {
                    if ((nDefaultSeq <= objStatus.Value.Sequence))
                    {
                        nDefaultSeq = objStatus.Value.Sequence + 1;
                    }
                }
                obj.Sequence = nDefaultSeq;
                try
                {
                    cCommonVariables.objCommonSettings.objStatuses.DicList[Json] = obj;
                }
                catch
                {
                }
                cCommonVariables.objDataLayer.AddEditStatus(obj);
                cCommonVariables.objCommonSettings.SaveJsonSetting();

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);

            }
        }

        /// <summary>
        /// Runs once a minute and fetches online tickets every OnlineTrackingTimes ticks while
        /// AutoTrackingTickets is not 0. For a setting of 3, ticks one and two count nTimes up to
        /// 3, and tick three fetches and resets it to 0. A setting of 0 or 1 fetches on every tick.
        /// Once AutoTrackingTickets reads 0, the timer turns itself off and this handler does not
        /// turn it back on.
        /// </summary>
        private void timOnlineTickets_Tick(object sender, EventArgs e)
        {
            try
            {
                if (blnNotSuccessful)
                    return;
                if ((int)cCommonVariables.objCommonSettings.OtherSettings.GetValue("AutoTrackingTickets", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.IntegerType) != 0)
                {
                    int nAutoTrackingTickets = Convert.ToInt32(cCommonVariables.objCommonSettings.OtherSettings.GetValue("OnlineTrackingTimes", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.IntegerType));
                    if (nAutoTrackingTickets == 0)
                        nAutoTrackingTickets = 1;
                    if (nTimes == 0)
                        nTimes = 1;
                    if (nTimes == nAutoTrackingTickets)
                    {
                        blnNotSuccessful = true;
                        if ((object)objOnline == null)
                        {
                            objOnline = new LORDEVOCommonCodes.cLORDEVOOnline();
                        }
                        // If the fetch throws, the catch clears blnNotSuccessful but leaves nTimes
                        // unchanged, so the next tick tries the fetch again.
                        objOnline.GetTicketsFromXMLDocs(false);
                        blnNotSuccessful = false;
                        nTimes = 0;
                    }
                    else
                    {
                        nTimes++;
                    }
                }
                else
                {
                    this.timOnlineTickets.Enabled = false;
                }
            }
            catch
            {
                blnNotSuccessful = false;
            }
        }

        #endregion

        #region WinForm Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both timers were created with this components container, so disposing the container
            // also stops and disposes them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Form disposal runs in every case, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timCallBack = new System.Windows.Forms.Timer(this.components);
            this.timOnlineTickets = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            //timCallBack
            //
            this.timCallBack.Tick += new System.EventHandler(timCallBack_Tick);
            //
            //timOnlineTickets
            //
            this.timOnlineTickets.Interval = 60000;
            this.timOnlineTickets.Tick += new System.EventHandler(timOnlineTickets_Tick);
            // 
            //frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Synch Loader";
            this.Load += new System.EventHandler(frmMain_Load);
            this.ResumeLayout(false);

        }

        #endregion







    }
}
