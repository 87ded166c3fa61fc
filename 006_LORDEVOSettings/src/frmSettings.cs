/*
 * Runs the helpdesk settings window. When the form is constructed with a non-empty command, it
 * only records the installed client tool's version in a text file and exits. On a normal start,
 * loading disables the controls behind a progress loader, sets global product data, loads the
 * shared settings, checks registration and then fills the tabs. Pressing OK saves each built grid
 * and the other settings into cCommonVariables.objCommonSettings, sends a sync message when
 * callers, categories, problem types, responsibles or statuses changed, rewrites the matching
 * ticket fields and closes. Most methods first pass cCommonFunctions.LogAndCheck and return early
 * when it fails, and most report exceptions through cErrorHandling.
 */
using bs365;
using LORDEVOCommonCodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
namespace LORDEVOSettings
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Created in frmSettings_Load with ExitOnOutlookClose turned on; keeping it in a field
        /// keeps the handler referenced for as long as the form exists.
        /// </summary>
        private cOutlookCloseEventHandler objOlEvent;

        private string strHTMLBodyText;

        /// <summary>
        /// Startup command from the constructor. Any non-empty text, whatever it says, makes
        /// frmSettings_Load write the client tool version and exit, so no settings are loaded.
        /// </summary>
        private string CommandParameter;

        /// <summary>
        /// Replaced by a new instance at the start of each OK press. After the saves run, its five
        /// change dictionaries decide whether a sync message is sent and which ticket fields are
        /// rewritten.
        /// </summary>
        private cChangedSettingDictionaries objChangedDic;

        private Dictionary<string, cGridColumnsProperties> objDicGridColumn;

        private Dictionary<string, cProblemType> objDicEditedProblemType;

        private cGridColumnsProperties objColumnProperties;

        private DataGridView objIncidentGrid;

        private DataGridView objResponsibleGrid;

        private DataGridView objCallersGrid;

        private DataGridView objCallerCategoryGrid;

        private DataGridView objStatusGrid;

        /// <summary>
        /// Null until the incident grid is built, and btnOk_Click saves incidents only when it is
        /// set. The four grid class fields below follow the same rule for their own Save method.
        /// </summary>
        private clsAddGridToForm objIncidentGridClass;

        private clsAddGridToForm objResponsibleGridClass;

        private clsAddGridToForm objCallerGridClass;

        private clsAddGridToForm objCallerCategoryGridClass;

        private clsAddGridToForm objStatusGridClass;

        private cProblemType objIncomingProblemType;

        private cResponsible objIncomingResponsible;

        private cResponsible objResponsible;

        private cCaller objIncomingCaller;

        private cCaller objCaller;

        private cCallerCategory objIncomingCallerCategory;

        private cCallerCategory objCallerCategory;

        private cStatus objIncomingStatus;

        private cStatus objStatus;

        private string strFAQTitle;

        private string strFAQSubject;

        /// <summary>
        /// Created empty on each normal load, before the settings and tabs are filled.
        /// </summary>
        private Dictionary<string, int> objDicTracking;

        /// <summary>
        /// Progress overlay created on load and again on OK. It is null-checked in the catch blocks
        /// because an exception can occur before it exists.
        /// </summary>
        private cAddLoader objLoader = null;

        private string strEmailToFolder = "";

        private bool IsTemplateSelected = false;

        private string strSignature = "";

        private bool IsSignatureSelected = false;

        private string strFAQSelected = "";

        /// <summary>
        /// When false, btnOk_Click skips SaveFAQ entirely, so nothing from the FAQ editor is
        /// written.
        /// </summary>
        private bool IsFAQSelected = false;

        private Button btnOk;

        private Button btnCancel;

        private LinkLabel lblWebLink;

        private TabControl tbsSettings;

        private TabPage tabIncident;

        private TabPage tabResponsibles;

        private Button btnLicense;

        private CheckBox chkAdvanced;

        private TabPage tabCaller;

        private TabPage tabEmailFolder;

        private TabPage tabTemplates;

        private TabPage tabFAQ;

        private TabPage tabCallerCategory;

        private TabPage tabStatus;

        private TabPage tabTicketFromSettings;

        private TabPage tabSignature;

        private TabPage tabOtherSettings;

        private ListBox lstMailFolders;

        private CheckBox chkNoLive;

        private Button btnRemoveEmail;

        private Button btnAddEmail;

        private TextBox txtSubjectAndID;

        private RichTextBox txtFileds;

        private Label lblSubject;

        private Label lblFAQSubject;

        private Label lblFAQBody;

        private Label lblTitle;

        private Label lblFAQ;

        private TextBox txtFAQSubject;

        private TextBox txtFAQTitle;

        private Button btnUpdate;

        private Button btnNewFAQ;

        private Button btnRemove;

        private ListView lstTamplate;

        private GroupBox gbnonexistentValues;

        private GroupBox gbOtherOptions;

        private GroupBox gbDefaultValue;

        private GroupBox gbCustomFields;

        private Label lblSavecheckedCustomfields;

        private Button btnApply;

        private ListView listcustomfileldsList;

        private Label lblCustomfieldsList;

        private RadioButton rbCallerCategoryNo;

        private RadioButton rbStatusNo;

        private RadioButton rbResponsibleNo;

        private RadioButton rbCallerCategoryYes;

        private RadioButton rbStatusYes;

        private RadioButton rbResponsibleYes;

        private RadioButton rbCallerCategoryAsk;

        private RadioButton rbStatusAsk;

        private RadioButton rbResponsibleAsk;

        private Label lblAutoSavenonExistentValues;

        private Label lblCallerCategory;

        private Label lblStatus;

        private Label lblResponsible;

        private Label lblIncdentType;

        private CheckBox chknotAttachmentinMailtoCallers;

        private CheckBox chkAutoAddNewCaller;

        private TextBox txtValueMinutes;

        private Label lblValue;

        private CheckBox chkDefaultMinutes;

        private Label lblSignatureEmail;

        private TextBox txtsendEmailform;

        private Label lblSendemailform;

        private GroupBox gbLORDEVOOnlineForm;

        private GroupBox gbKBasefoOL;

        private GroupBox gbAutonotification;

        private GroupBox gbEmailhistory;

        private GroupBox gbServicehours;

        private ComboBox cmbToday;

        private ComboBox cmbFormday;

        private Label lblTo;

        private Label label15;

        private Label lblForm;

        private Label lblServiceHours;

        private CheckBox chkLunchBreak;

        private CheckBox chkServicehours;

        private DateTimePicker dtServiceHouresEnd;

        private DateTimePicker dtServiceHouresStart;

        private Label label19;

        private Label label20;

        private DateTimePicker dtLunchHoresEnd;

        private DateTimePicker dtLunchHoresStart;

        private Label lblLunchBreak;

        private CheckBox chkSaveMailinSubfolder;

        private CheckBox chkSavemailinTicketBody;

        private CheckBox chkAutoEmailResponsibleReply;

        private CheckBox chkCreatedTicketCaller;

        private CheckBox chkClosenTicketCaller;

        private CheckBox chksendmailDistributionList;

        private Button btnPickfromAddressBook;

        private LinkLabel lblLink;

        private Button btnbrowse;

        private Button btnReset;

        private TextBox txtKbaseforOl;

        private Label lblEX;

        private TextBox txtLORDEVOOnlineform;

        private ComboBox ddrTracking;

        private CheckBox chkAutoTracking;

        private Panel panel1;

        private PictureBox imgLogo;

        private PictureBox pictureBox2;

        private PictureBox pictureBox3;

        private PictureBox pictureBox4;

        private PictureBox pictureBox5;

        private PictureBox pictureBox6;

        private PictureBox pictureBox7;

        /// <summary>
        /// The three WYSIWYG editors get the language translator attached in LoadSettings, which
        /// needs cCommonVariables.objLang already set by frmSettings_Load.
        /// </summary>
        internal WYSIWYGEditor.WYSIWYGEditor HTMLSignatureEditor;

        internal WYSIWYGEditor.WYSIWYGEditor HTMLFaqEditor;

        internal WYSIWYGEditor.WYSIWYGEditor HTMLTamplateEditor;

        private RichTextBox txtToBeNotifiedAddress;

        private Panel panel2;

        private Panel panel5;

        private Panel panel4;

        private Panel panel3;

        private RadioButton rbIncdentTypeNo;

        private RadioButton rbIncdentTypeYes;

        private RadioButton rbIncdentTypeAsk;

        private ImageList imageList1;

        private ListView lstFAQ;

        private Label lblOpenTicket;

        private Panel panel6;

        private RadioButton rbOpenTicketAsk;

        private RadioButton rbOpenTicketYes;

        private RadioButton rbOpenTicketNo;

        private CheckBox chkManualAttachment;

        private Panel pnlProblem;

        private Panel pnAssignTo;

        private Panel pnlCaller;

        private Panel pnlCallerCategory;

        private Panel pnlStatus;

        private CheckBox chkDeleteSubFolderTicketClosed;

        private CheckBox chbKBase3;

        private CheckBox chkSaveAttachmentsInDB;

        private TabPage tabKanban;

        private CheckBox chkRENTERALane;

        private GroupBox groupBox1;

        private RadioButton rbRENTERAColorResponsible;

        private RadioButton rbRENTERAColorProject;

        private ComboBox cmdLaneCustomFields;

        private CheckBox chkEmailReceivedTimeinTicket;

        private IContainer components = null;

        /// <summary>
        /// Stores the command before InitializeComponent so the Load handler can branch on it; a
        /// null or empty command means a normal interactive start.
        /// </summary>
        public frmSettings(string command)
        {
            CommandParameter = command;
            InitializeComponent();
        }

        private void frmSettings_Load(object sender, EventArgs e)
        {
            // Returning here skips all loading, so none of the settings or tabs are filled.
            if(!cCommonFunctions.LogAndCheck("frmSettings_Load", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                // Command mode: WriteClientToolVersion runs and Environment.Exit(0) ends the
                // process, so the window is never used for editing.
                if(!string.IsNullOrEmpty(CommandParameter))
                {
                    CommandParameter = CommandParameter.Trim();

                    WriteClientToolVersion();
                    Environment.Exit(0);
                }
                else
                {
                    objOlEvent = new cOutlookCloseEventHandler();
                    objOlEvent.ExitOnOutlookClose = true;

                    // The language object must exist before captions are set and before the loader
                    // message and the editor translators read from it.
                    cCommonVariables.setLangObject();

                    cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);

                    // Made visible before the slow steps below, with its controls disabled until
                    // those steps finish.
                    Visible = true;

                    SetControlsEnable(false);

                    objLoader = new cAddLoader(this, 10);
                    // The loader text puts the product name in place of [PRODUCT] and turns <BR>
                    // into a line break. For example, a string 'Loading [PRODUCT]<BR>settings'
                    // shows as two lines.
                    objLoader.ShowLoader(cCommonVariables.objLang.LNGLOADINGPRODUCTSETTINGSPLEASEWAIT.Replace("[PRODUCT]", "Folder HelpDesk").Replace("<BR>", System.Environment.NewLine), cCommonFunctions.ProductName);

                    objDicTracking = new Dictionary<string, int>();

                    // Order matters. SetupForm sets the global version that LoadSettings puts in
                    // the title, and LoadSettings creates and fetches
                    // cCommonVariables.objCommonSettings; only then are the tabs and the incident
                    // grid filled.
                    SetupForm();

                    LoadSettings();

                    SetTabsControlsBySetting();

                    ShowHideAdvanceTabs(false);

                    AddIncident();

                    objLoader.HideLoader();
                    SetControlsEnable(true);

                    tabKanban.Text = "HTML " + cCommonVariables.objLang.LNGVIEWS;
                }

                // Runs after a normal load to raise the window in front of others.
                this.BringToFront();
            }
            catch(Exception ex)
            {
                // Errors are reported by building cErrorHandling from a stack trace taken one
                // frame up. The loader is hidden only if it was already created.
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                if(objLoader != null)
                {
                    objLoader.HideLoader();
                }
            }
        }

        /// <summary>
        /// Looks for the client tool's Version component, first as a registered COM class and then
        /// as a DLL in one of two program folders. It writes the component's GetVersion value to
        /// ClientToolVersionFile.txt, and any failure in the outer block ends the process.
        /// </summary>
        private void WriteClientToolVersion()
        {
            try
            {
                // Holds the version as a 64-bit integer. It keeps 0 only when no component is
                // found, and in that case nothing is written.
                long strVer = 0;

                dynamic objSelteRexVersion_PROD = null;
                Type typeSelteRexVersion_PROD = null;

                //check for COM dll
                //if com not found check in program files

                try //COM
                {
                    string ClientToolGUID = "13FE32AD-4BF8-495f-AB4D-6C61BD463EA4";
                    // Only a registered class is asked for: where it is not registered, the null type
                    // fails at once into the fallback below (without COM, Mono ends the process instead).
                    typeSelteRexVersion_PROD = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\{" + ClientToolGUID + "}") != null ? Type.GetTypeFromCLSID(new Guid(ClientToolGUID)) : null;
                    // With a null type this throws, and control passes to the file fallback;
                    // clearing the type afterwards runs only on success.
                    objSelteRexVersion_PROD = Activator.CreateInstance(typeSelteRexVersion_PROD);
                    typeSelteRexVersion_PROD = null;
                }
                catch
                {
                    // Fallback order is SelteRex.dll in the current program folder, else
                    // FolderHelpDeskClientTool.dll in the v12 folder, and both are asked for the
                    // same type name. Errors here are swallowed, leaving the object null.
                    try //Program files
                    {
                        string objSelteRexVersionPath = cCommonVariables.GetLORDEVOProgramFilesFolder() + @"\SelteRex.dll";

                        if(File.Exists(objSelteRexVersionPath))
                        {
                            objSelteRexVersion_PROD = Activator.CreateComInstanceFrom(objSelteRexVersionPath, "FolderHelpDeskClientTool.Version").Unwrap();
                        }
                        else
                        {
                            objSelteRexVersionPath = cCommonVariables.GetLORDEVOProgramFilesFolderv12() + @"\FolderHelpDeskClientTool.dll";

                            if(File.Exists(objSelteRexVersionPath))
                            {
                                objSelteRexVersion_PROD = Activator.CreateComInstanceFrom(objSelteRexVersionPath, "FolderHelpDeskClientTool.Version").Unwrap();
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // When neither source yields an object, the file is not touched, so a version
                // written by an earlier run stays in place.
                if(objSelteRexVersion_PROD != null)
                {
                    // GetVersion is late-bound through dynamic. A result that does not convert to
                    // Int64 throws, and the outer catch then exits the process.
                    strVer = Convert.ToInt64(objSelteRexVersion_PROD.GetVersion());

                    string vfile = cCommonFunctions.getAppFolderPath("LORDEVO") + @"\ClientToolVersionFile.txt";

                    if(File.Exists(vfile))
                    {
                        // Deleted first so the file holds only the new number; for example, a
                        // version of 1203 leaves exactly the text 1203.
                        File.Delete(vfile);
                    }

                    StreamWriter objStreamWriter =
                           File.CreateText(vfile);
                    objStreamWriter.Write(strVer);
                    objStreamWriter.Flush();
                    objStreamWriter.Close();
                    objStreamWriter = null;

                    // References are dropped and a collection is forced after the file is closed.
                    // The caller exits right after this method returns.
                    typeSelteRexVersion_PROD = null;
                    GC.SuppressFinalize(objSelteRexVersion_PROD);
                    objSelteRexVersion_PROD = null;
                    GC.Collect();
                }
            }
            catch
            {
                // Any unexpected failure ends the process with exit code 0, the same code as a
                // successful run.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Fills the tab pages in a fixed order. Because all the steps share one try block, an
        /// exception stops every step after it.
        /// </summary>
        private void SetTabsControlsBySetting()
        {
            if(!cCommonFunctions.LogAndCheck("SetTabsControlsBySetting", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                AddMailFolders();
                AddTemplate();
                // Set after AddTemplate, so the update button starts disabled whatever the
                // template load left it as.
                btnUpdate.Enabled = false;
                AddFAQ();
                AddTicketFormSettings();
                AddSingnature();
                AddOtherSettings();
                LoadKanbanViewSettings();
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Writes the product name, application name and version into static cCommonFunctions
        /// fields that later steps read, such as the window title built in LoadSettings.
        /// </summary>
        private void SetupForm()
        {
            if(!cCommonFunctions.LogAndCheck("SetupForm", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                cCommonFunctions.ProductName = "Folder HelpDesk";
                // Taken from the executing assembly as four dotted parts, for example 2.1.0.0.
                cCommonFunctions.ApplicationVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                cCommonFunctions.ApplicationName = "Folder HelpDesk Settings";
                cCommonFunctions.Is64Bit = false;

                // Unchecked here; the load then calls ShowHideAdvanceTabs(false) separately.
                chkAdvanced.Checked = false;
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Prepares the shared settings object, connects and fetches the settings, attaches the
        /// editors' translator, sets the title and checks registration.
        /// </summary>
        private void LoadSettings()
        {
            if(!cCommonFunctions.LogAndCheck("LoadSettings", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                // An existing settings object is kept; only a missing one is created.
                if(cCommonVariables.objCommonSettings == null)
                {
                    cCommonVariables.objCommonSettings = new cSettings();
                }

                /* DATABASE SERVER_OUTLOOK_FOLDER NOT NEEDED IN SETTINGS APPLICATION BECAUSE ALWAYS IIS USING TO SAVE SETTINGS, THEREFORE THIS NETWORKPATH SET UP
                 * WHILE GETTING STARTUP PATH */
                cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder = new cOutlookFolder();
                cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = Application.StartupPath;

                // These calls stay in this order: common variables first, then SetupConnection on
                // the settings object, then GetSettings on that same object.
                cCommonVariables.LoadCommonVariables(false, false);

                cCommonVariables.objCommonSettings.SetupConnection(false);

                cCommonVariables.objCommonSettings.GetSettings(false, false, true);

                HTMLTamplateEditor.SetLanguageTranslator(new WYSIWYGEditor.WYSIWYGEditor.LandIDTranslator(cCommonVariables.objLang.objMultiLang.LanguageTranslator));
                HTMLFaqEditor.SetLanguageTranslator(new WYSIWYGEditor.WYSIWYGEditor.LandIDTranslator(cCommonVariables.objLang.objMultiLang.LanguageTranslator));
                HTMLSignatureEditor.SetLanguageTranslator(new WYSIWYGEditor.WYSIWYGEditor.LandIDTranslator(cCommonVariables.objLang.objMultiLang.LanguageTranslator));

                this.Text = "Folder HelpDesk" + " " + cCommonVariables.objLang.LNGSETTINGS + " (" + cCommonFunctions.ApplicationVersion + ")";
                CheckRegistration(false);//Shows error and closes application so no need to send result
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sets the shared registration status. Premium members are marked Premium directly, and
        /// everyone else gets a status from a sync request. It has no try block of its own; both
        /// callers wrap it.
        /// </summary>
        private void CheckRegistration(bool ShowForm)
        {
            if(!cCommonFunctions.LogAndCheck("CheckRegistration", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            if(!cCommonVariables.IsPrimiumMember)
            {
                string strCheck;

                // ShowForm only chooses which message is sent: SettingsLoad on startup,
                // SettingsLoad_True from the license button.
                if(!ShowForm)
                {
                    strCheck = this.callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.SettingsLoad);
                }
                else
                {
                    strCheck = this.callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.SettingsLoad_True);
                }

                // A null or empty reply ends the process outright, so the form never continues
                // without a registration status.
                if(string.IsNullOrEmpty(strCheck))
                {
                    Environment.Exit(0);
                }

                cCommonVariables.objCommonSettings.RegistgrationStatus = cCommonFunctions.RegStatusStringtoObject(strCheck);
            }
            else
            {
                cCommonVariables.objCommonSettings.RegistgrationStatus = cCommonFunctions.RegStatus.Premium;
            }

            // Hidden only for Premium, whether that came from membership or from the reply; for
            // any other status the button stays as it was.
            if(cCommonVariables.objCommonSettings.RegistgrationStatus == cCommonFunctions.RegStatus.Premium)
            {
                btnLicense.Visible = false;
            }
        }

        /// <summary>
        /// Reruns the registration check with the SettingsLoad_True message; an empty reply here
        /// also exits the process.
        /// </summary>
        private void btnLicense_Click(object sender, EventArgs e)
        {
            if(!cCommonFunctions.LogAndCheck("btnLicense_Click", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                CheckRegistration(true);
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Saves every tab into the shared settings and persists them. It then announces changed
        /// lookup entries, updates the affected ticket fields, writes problem types to the web
        /// pages and closes the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if(!cCommonFunctions.LogAndCheck("btnOk_Click", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                //Reset the changedDic while saving
                objChangedDic = new cChangedSettingDictionaries();

                // The wait cursor and disabled controls keep the user from editing while saving;
                // the catch block restores both.
                this.Cursor = Cursors.WaitCursor;
                SetControlsEnable(false);

                objLoader = new cAddLoader(this, 8);
                objLoader.ShowLoader(cCommonVariables.objLang.LNGSAVINGSETTINGSPLEASEWAIT, "Folder HelpDesk");

                //Save Incidents
                if(objIncidentGridClass != null)
                {
                    // A grid whose class field is null is not saved at all.
                    SaveIncident();
                }

                //Save Responsible
                if(objResponsibleGridClass != null)
                {
                    SaveResponsible();
                }

                //Save Caller
                if(objCallerGridClass != null)
                {
                    SaveCaller();
                }

                //Save CallerCategory
                if(objCallerCategoryGridClass != null)
                {
                    SaveCallerCategory();
                }

                //Save Status

                if(objStatusGridClass != null)
                {
                    SaveStatus();
                }

                // All the tab-level saves need OtherSettings. When it is null, none of them run
                // and ToDatabase is not called, though the grid saves above still apply.
                if(cCommonVariables.objCommonSettings.OtherSettings != null)
                {
                    //Save Signature                   
                    SaveSignature();

                    SaveEmailFolder();

                    if(IsFAQSelected)
                    {
                        SaveFAQ();
                    }

                    SaveCurrentTemplate();
                    SaveTicketFormSettings();
                    SaveOtherSettings();

                    //Save Change in mail folder ..Needed to place here just before the ToDatabase()
                    SatEmailFolder();

                    SaveKanbanViewSettings();
                    // Persists the collected other settings in one call, after every tab has
                    // written into them.
                    cCommonVariables.objCommonSettings.OtherSettings.ToDatabase();
                }

                // If any of the five change dictionaries holds an entry, such as one renamed
                // caller, the changes are written to JSON and a ChangedSetting sync message is
                // sent. With no entries, neither happens.
                if(objChangedDic != null && (objChangedDic.objDicCallerCategories != null && objChangedDic.objDicCallerCategories.Count > 0) ||
                                            (objChangedDic.objDicChangedCallers != null && objChangedDic.objDicChangedCallers.Count > 0) ||
                                            (objChangedDic.objDicChangedProblemTypes != null && objChangedDic.objDicChangedProblemTypes.Count > 0) ||
                                            (objChangedDic.objDicChangedResponsibles != null && objChangedDic.objDicChangedResponsibles.Count > 0) ||
                                            (objChangedDic.objDicChangedStatus != null && objChangedDic.objDicChangedStatus.Count > 0)
                   )
                {
                    SaveChangedJsonSetting();
                    this.callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.ChangedSetting);
                }
                // The main JSON settings are written on every OK press, whether or not anything
                // changed.
                cCommonVariables.objCommonSettings.SaveJsonSetting();

                //Update Caller
                UpdateCallerInfoInTickets();

                //Update Caller Category
                UpdateCallerCategoryInfoInTickets();

                //Wrtie Problem Type
                cLORDEVOOnline objcLORDEVOOnline = new cLORDEVOOnline();
                // Problem types are pushed to the web pages on every save, using the full current
                // list rather than only the changed entries.
                objcLORDEVOOnline.WriteProblemTypesToWebPages(cCommonVariables.objCommonSettings.objProblemTypes.GetProblemTypes());

                objLoader.HideLoader();
                this.Cursor = Cursors.Default;
                // Reached only when every step succeeded; the loader has already been hidden.
                Close();
            }
            catch(Exception ex)
            {
                // Only here is cErrorHandling given an extra true argument. The form stays open
                // with its controls re-enabled, so the user can press OK again.
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, true);
                if(objLoader != null)
                {
                    objLoader.HideLoader();
                }
                this.Cursor = Cursors.Default;
                SetControlsEnable(true);
            }
        }

        /// <summary>
        /// For each changed caller, rewrites the ticket field strCustomerName by passing the
        /// dictionary key and the caller's FullName to the data layer. Nothing happens when the
        /// dictionary is null, and it must run after the saves in btnOk_Click because it reads
        /// objChangedDic.
        /// </summary>
        private void UpdateCallerInfoInTickets()
        {
            if(!cCommonFunctions.LogAndCheck("UpdateCallerInfoInTickets", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                cTicket objTicket = new cTicket();

                if(objChangedDic.objDicChangedCallers != null)
                {
                    foreach(KeyValuePair<string, cCaller> pair in objChangedDic.objDicChangedCallers)
                    {
                        cCommonVariables.objDataLayer.UpdateSettingsInTickets("strCustomerName", pair.Key, pair.Value.FullName);
                    }
                }

            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Same pattern for categories: the strCustomerCategory field gets each changed entry's
        /// CallerCategory value, matched by the dictionary key.
        /// </summary>
        private void UpdateCallerCategoryInfoInTickets()
        {
            if(!cCommonFunctions.LogAndCheck("UpdateCallerCategorInfoInTickets", "LORDEVOSettings.frmSettings", "", ""))
            {
                return;
            }
            try
            {
                cTicket objTicket = new cTicket();

                if(objChangedDic.objDicCallerCategories != null)
                {
                    foreach(KeyValuePair<string, cCallerCategory> pair in objChangedDic.objDicCallerCategories)
                    {
                        cCommonVariables.objDataLayer.UpdateSettingsInTickets("strCustomerCategory", pair.Key, pair.Value.CallerCategory);
                    }
                }

            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Closes without calling any Save method, so edits made in the form are not stored. Unlike
        /// the other handlers, it skips LogAndCheck.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch(Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
    }
}
