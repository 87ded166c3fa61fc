/*
 * Shows an Outlook folder's tickets on a Kanban board rendered in an embedded web browser, and
 * keeps the board in step with changes in that folder. On load it takes the active explorer's
 * current folder, attaches a cRootMonitor to it, sizes the form and arms a one-second startup
 * timer. LoadSettingsandTasks rebuilds the shared RENTERAStatic settings (color association, extra
 * values, lanes, phases, projects, responsibles), reads the tickets and then points the board
 * browser at the HTML page path. Lane names come from the options of a SELECT element in the
 * ticket-form browser, so that document must already be loaded when the lanes are built. Folder
 * add and change events turn post items into cTicket objects and pass them to UpdateBoardTask.
 * Each method opens with a LogAndCheck gate that can skip it, and sends exceptions to
 * cErrorHandling instead of rethrowing them.
 */
using bs365;
using bs365.Management;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

using SyvaNia;
using LORDEVOCommonCodes;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using System.IO;
using Exception = System.Exception;

namespace SelteRex.Forms
{
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust"), PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Docking(DockingBehavior.AutoDock)]
    public partial class frmHTMLViews : Form
    {
        private AddinModule objAddin;
        /// <summary>
        /// When true, getRENTERAWebPagesPath returns a fixed path on the local host instead of one
        /// built from the add-in's network path.
        /// </summary>
        private bool IsDebugMode = false;
        private cAddLoader objLoader;
        /// <summary>
        /// Set only by CheckLaneSettings; CreateLanes builds lanes only while it is true, and
        /// CheckandUpdateLane copies the existing lanes into a working list only while it is true.
        /// </summary>
        private bool IsLaneEnabled = false;
        /// <summary>
        /// Becomes true when CreateLanes finds that the lane field in the ticket form is a SELECT
        /// element.
        /// </summary>
        private bool IsOptionTypeExtraField = false;
        /// <summary>
        /// Lane field name read from settings; CreateLanes also uses it as the element id to look
        /// up in the ticket form.
        /// </summary>
        private string FieldName = "";
        public string strNetworkPath = "";
        private bool IsExpired = false;
        /// <summary>
        /// Board tasks keyed by integer ticket ID; the change handler looks a ticket up here to
        /// decide whether the current user's own edit still has to reach the board.
        /// </summary>
        public Dictionary<int, cTaskProperties> dicTasks;
        private bool NewTaskFromHTMLPage = false;
        /// <summary>
        /// Folder taken from the active explorer at load; when it is null no monitor is attached
        /// and folder changes go unseen.
        /// </summary>
        private MAPIFolder LORDEVOFolder;
        private cRootMonitor objRootMonitor;
        private int MaxTaskUpdateCounter = 0;
        private System.Windows.Forms.Timer timDelay;
        /// <summary>
        /// Its interval and enabled state are set in Startup, so loading is deferred rather than
        /// done inside the Load event.
        /// </summary>
        private System.Windows.Forms.Timer timStartup;
        private WebBrowser webKanban;
        /// <summary>
        /// The document in this browser supplies the lane options that CreateLanes reads.
        /// </summary>
        private WebBrowser webTicketForm;
        private IContainer components = null;
        public frmHTMLViews(AddinModule _objAddinModule)
        {
            objAddin = _objAddinModule;
            // The task dictionary is created here, at construction, so it already exists when the
            // change handler looks tickets up in it.
            InitializeComponent();
            dicTasks = new Dictionary<int, cTaskProperties>();
        }

        private void frmHTMLViews_Load(object sender, EventArgs e)
        {
            // When LogAndCheck returns false the method ends silently; the same gate opens every
            // method of this form.
            if (!cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "SelteRex.frmHTMLView"))
                return;
            try
            {
                // The "as" cast yields null when the current folder is not a MAPIFolder, which
                // skips the monitor setup below.
                LORDEVOFolder = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder as MAPIFolder;
                if (LORDEVOFolder != null)
                {
                    objRootMonitor = new cRootMonitor(LORDEVOFolder);
                    objRootMonitor.Item_Added_Changed += ObjRootMonitor_Item_Added_Changed;
                }
                SetFormSizeOnLoad();
                // Startup only arms the timer; none of the board data is loaded in this call.
                Startup();
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips this frame and keeps file information, so the report
                // points at the caller.
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Runs for each item the folder monitor reports as added or changed, and updates the board
        /// only for post items that carry a ticket ID.
        /// </summary>
        private void ObjRootMonitor_Item_Added_Changed(object Item, bool IsNewItem)
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "FolderHelpDeskClientTool.frmHTMLViews"))
                return;
            try
            {
                if (Item != null)
                {
                    // Items other than post items are not read; they fall through to the release
                    // below.
                    if (Item is _PostItem)
                    {
                        _PostItem objPost = Item as _PostItem;
                        cTicket objTicket = new cTicket();
                        // A post that yields no ticket ID is ignored.
                        objTicket.ReadFromOutlook(objPost, false, "objRootMonitor_Item_Added_Changed");
                        if (!string.IsNullOrEmpty(objTicket.TicketID))
                        {
                            // While the add-in's IgnoreChangeEvent flag is set, the item is read
                            // but neither its properties nor the board are updated.
                            if (!objAddin.IgnoreChangeEvent)
                            {
                                string LastModifyby = "";
                                cRedemption RCurrentItem = new cRedemption();
                                LastModifyby = RCurrentItem.ItemLastModifiedby(objPost);
                                // Edits by someone else always update the board. Edits by the
                                // current user update it only for a ticket not yet in dicTasks;
                                // for example, if the current user changes ticket "42" and key 42
                                // is already present, nothing happens.
                                if (LastModifyby != cCommonFunctions.CurrentUser)
                                {
                                    objAddin.UpdateUserProperties(objPost, objTicket);
                                    UpdateBoardTask(objTicket, false);
                                }
                                else
                                {
                                    // Convert.ToInt32 throws on a non-numeric ticket ID; that
                                    // exception lands in the catch below.
                                    int TicketID = Convert.ToInt32(objTicket.TicketID);
                                    if (!dicTasks.ContainsKey(TicketID))
                                    {
                                        objAddin.UpdateUserProperties(objPost, objTicket);
                                        UpdateBoardTask(objTicket, false);
                                    }
                                }
                            }
                        }
                    }
                    // The COM reference is released for every non-null item that gets this far,
                    // whether or not it was used.
                    Marshal.ReleaseComObject(Item);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        public void Startup()
        {
            if (!cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                // One second, in milliseconds; enabling the timer starts the countdown at once.
                timStartup.Interval = 1000;
                timStartup.Enabled = true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Builds the URL the Kanban browser navigates to; the form of the result depends on debug
        /// mode and on whether the network path is a mapped network drive.
        /// </summary>
        private string getRENTERAWebPagesPath()
        {
            // This default is returned unchanged when the gate fails, so in that case it keeps its
            // backslashes and has no page file name.
            string path = Path.Combine(objAddin.LORDEVONetworkPAth, @"KTMHTMLPages\html\");
            if (!cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return path;
            {
                if (IsDebugMode == true)
                {
                    path = "file://127.0.0.1" + @"/e$/VS Code/RENTERA/KTMOLJS/KTMOLJS/html/";
                }
                else
                {
                    // A mapped network drive is turned into a file URI that points straight at
                    // KanbanBoard.html.
                    bool IsValidDrive = MappedDriveResolver.isNetworkDrive(objAddin.LORDEVONetworkPAth);
                    if (IsValidDrive == true)
                    {
                        string val = MappedDriveResolver.ResolveToUNC(objAddin.LORDEVONetworkPAth);
                        val = Path.Combine(objAddin.LORDEVONetworkPAth, @"KTMHTMLPages\html\");
                        val = Path.Combine(val, "KanbanBoard.html");
                        // Uri requires an absolute path here; a relative LORDEVONetworkPAth would
                        // throw and escape this method, which has no catch of its own.
                        Uri KanbanUri = new Uri(val);
                        val = KanbanUri.AbsoluteUri;
                        path = val;
                    }
                    else
                    {
                        path = Path.Combine(objAddin.LORDEVONetworkPAth, @"KTMHTMLPages\html\");
                        Uri KanbanUri = new Uri(path);
                        path = KanbanUri.AbsoluteUri;
                        path = path.Replace(@":", "$").Replace(@"$///", @"://127.0.0.1/");
                        // Because the path already ends in "/", Path.Combine appends the file name
                        // without adding a separator.
                        path = Path.Combine(path, "KanbanBoard.html");
                    }
                }
                // Any remaining backslashes become forward slashes so the result reads as a URL.
                return path.Replace("\\", "/");
            }
        }
        /// <summary>
        /// Lanes are enabled only when three things hold: a lane field name is set, "RENTERA View Lane"
        /// is true, and the custom field string contains that name. The last check is a substring
        /// match, not an exact field match.
        /// </summary>
        private void CheckLaneSettings()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                // Reset first so that a failed settings read, for example a null custom field
                // string that makes Contains throw, leaves lanes disabled.
                IsLaneEnabled = false;
                FieldName = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Kanban Lane Field Name", cCommonVariables.PropertyDataType.String);
                bool RENTERAViewLane = cCommonVariables.objCommonSettings.OtherSettings.GetValue("RENTERA View Lane", cCommonVariables.PropertyDataType.Boolean);
                string extraFieldString = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.String);
                if (!String.IsNullOrEmpty(FieldName) && RENTERAViewLane && extraFieldString.Contains(FieldName))
                {
                    IsLaneEnabled = true;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Each call replaces the shared settings objects with new ones and fills them again before
        /// the page is loaded.
        /// </summary>
        public void LoadSettingsandTasks()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                // Without common settings nothing is built and the board browser is neither shown
                // nor navigated.
                if (cCommonVariables.objCommonSettings != null)
                {
                    // Must come before CreateLanes, which depends on the IsLaneEnabled and
                    // FieldName values set here.
                    CheckLaneSettings();
                    RENTERAStatic.objRENTERASettings = new cRENTERASettings();
                    RENTERAStatic.objOLSettings = new cOutlookSettings();
                    string ColorAssociationKey = cCommonVariables.objCommonSettings.OtherSettings.GetValue("Color Association", cCommonVariables.PropertyDataType.String);
                    // Any value other than exactly "Responsible", including null or a different
                    // casing, selects "Project".
                    if (ColorAssociationKey != "Responsible")
                    {
                        RENTERAStatic.objRENTERASettings.ColorAssociation = "Project";
                    }
                    else
                    {
                        RENTERAStatic.objRENTERASettings.ColorAssociation = "Responsible";
                    }
                    RENTERAStatic.objRENTERASettings.ExtraFieldName = cCommonVariables.objLang.LNGCALLERS;
                    RENTERAStatic.objOLSettings.objDicInternalRegistrationName = new Dictionary<string, string>();
                    JavaScriptSerializer json_serializer = new JavaScriptSerializer();
                    // The Outlook settings are serialized while their dictionary is still empty;
                    // the JSON is then stored in that same dictionary, and the ColorAssociation
                    // entry added afterwards is not part of it.
                    string json_settings = json_serializer.Serialize(RENTERAStatic.objOLSettings);
                    RENTERAStatic.objOLSettings.objDicInternalRegistrationName["OtherSettings"] = json_settings;
                    RENTERAStatic.objOLSettings.objDicInternalRegistrationName["ColorAssociation"] = RENTERAStatic.objRENTERASettings.ColorAssociation;

                    RENTERAStatic.objRENTERASettings.ExtraFieldName = cCommonVariables.objLang.LNGCALLERS;
                    RENTERAStatic.objRENTERASettings.RegOLS = cCommonVariables.objCommonSettings.RegistgrationStatus;
                    // Each Create method fills one array of the shared settings; tickets are read
                    // only after all of them exist.
                    CreateExtraValue();
                    CreateLanes();
                    CreatePhases();
                    CreateProjects();
                    CreateResponsibles();
                    ReadTickets();
                    webKanban.Visible = true;
                    // Navigation comes last, after the settings arrays and tickets have been
                    // prepared.
                    webKanban.Navigate(getRENTERAWebPagesPath());

                    // The phase-or-lane-changed flag is cleared once this reload has run.
                    if (RENTERAStatic.IsPhaseOrLaneChanged == true)
                    {
                        RENTERAStatic.IsPhaseOrLaneChanged = false;
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Turns every caller into one extra-value entry, casting the caller ID to int and using
        /// the full name.
        /// </summary>
        private void CreateExtraValue()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                List<cExtraFieldPropertiesSP> lstExtraValue = new List<cExtraFieldPropertiesSP>();
                foreach(cCaller objCaller   in cCommonVariables.objCommonSettings.Callers.DicList.Values)
                {
                    cExtraFieldPropertiesSP objExtraProp = new cExtraFieldPropertiesSP();
                    objExtraProp.ID = (int)objCaller.ID;
                    objExtraProp.Name = objCaller.FullName;
                    lstExtraValue.Add(objExtraProp);
                }
                // With no callers this stores an empty array, not null.
                RENTERAStatic.objRENTERASettings.ExtraValues = lstExtraValue.ToArray();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Creates one visible phase per status, copying ID, name, sequence and Kanban column
        /// count, with WIP fixed at 0.
        /// </summary>
        private void CreatePhases()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                cColorCode objColorCode = new cColorCode();
                List<cPhaseProps> lstPhases = new List<cPhaseProps>();
                foreach (cStatus objStatus in cCommonVariables.objCommonSettings.objStatuses.DicList.Values)
                {
                    cPhaseProps objPhase = new cPhaseProps();
                    objPhase.Hide = false;
                    objPhase.ID = objStatus.ID;
                    objPhase.Name = objStatus.Status;
                    objPhase.Sequence = objStatus.Sequence;
                    objPhase.NumberOfTaskColumns = objStatus.KanbanColumnCount;
                    objPhase.WIP = 0;
                    // Only the status whose ID is 5 gets PhaseDeletein set; every other phase gets
                    // false.
                    if (objPhase.ID == 5)
                    {
                        objPhase.PhaseDeletein = true;
                    }
                    else
                    {
                        objPhase.PhaseDeletein = false;
                    }
                    lstPhases.Add(objPhase);
                }
                
                RENTERAStatic.objRENTERASettings.Phases = lstPhases.ToArray();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Builds lanes from the option elements of the SELECT whose id is FieldName; when lanes
        /// are off, the document is not loaded, the element is missing or it is not a SELECT, the
        /// Lanes array is left untouched.
        /// </summary>
        private void CreateLanes()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                List<cLanePropertiesSP> lstLanes = new List<cLanePropertiesSP>();
                int LoopCount = 1;
                if(IsLaneEnabled)
                {
                    // The ticket-form document must already be loaded here, or no lanes are
                    // produced.
                    if (webTicketForm.Document != null)
                    {
                        IsOptionTypeExtraField = false;
                        HtmlElement objInput = webTicketForm.Document.GetElementById(FieldName);
                        if (objInput != null)
                        {
                            if (objInput.TagName == "SELECT")
                            {
                                IsOptionTypeExtraField = true;
                                // IDs and sequences are 1-based in option order; options "High"
                                // and "Low" become lanes 1 and 2, named after each option's inner
                                // text.
                                foreach (HtmlElement objLane in objInput.Children)
                                {
                                    cLanePropertiesSP objTempProp = new cLanePropertiesSP();
                                    objTempProp.Name = objLane.InnerText;
                                    objTempProp.WIP = 0;
                                    objTempProp.ID = LoopCount;
                                    objTempProp.Sequence = LoopCount;
                                    lstLanes.Add(objTempProp);
                                    LoopCount++;
                                }
                                RENTERAStatic.objRENTERASettings.Lanes = lstLanes.ToArray();
                            }
                        }
                    }
                }          
               

            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Adds LaneCaption as a new lane when no lane has that name yet, comparing names without
        /// regard to case, and reports through IsValueAdded whether it added one.
        /// </summary>
        private void CheckandUpdateLane(string LaneCaption, out bool IsValueAdded)
        {
            // Set before the gate so the caller gets false on every early return.
            IsValueAdded = false;
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                List<cLanePropertiesSP> lstLanes = null;
                if (String.IsNullOrEmpty(LaneCaption))
                {
                    return;
                }
                if (IsLaneEnabled == true)
                {
                    // A null Lanes array is first replaced with an empty one, so the count and
                    // search below start from zero lanes.
                    if (RENTERAStatic.objRENTERASettings.Lanes == null)
                    {
                        lstLanes = new List<cLanePropertiesSP>();
                        RENTERAStatic.objRENTERASettings.Lanes = lstLanes.ToArray();
                    }
                    else
                    {
                        lstLanes = RENTERAStatic.objRENTERASettings.Lanes.ToList();
                    }
                }
                int LaneCount = RENTERAStatic.objRENTERASettings.Lanes.Count();
                bool IsFound = false;
                foreach (cLanePropertiesSP objLane in RENTERAStatic.objRENTERASettings.Lanes)
                {
                    if (objLane.Name.ToLower() == LaneCaption.ToLower())
                    {
                        IsFound = true;
                        break;
                    }
                }
                if (IsFound == false)
                {
                    IsValueAdded = true;
                    cLanePropertiesSP objTempProp = new cLanePropertiesSP();
                    // The new lane takes the next number after the current count; with 3 lanes it
                    // gets ID 4 and Sequence 4.
                    objTempProp.ID = (LaneCount + 1);
                    objTempProp.Name = LaneCaption;
                    objTempProp.WIP = 0;
                    objTempProp.Sequence = LaneCount + 1;
                    lstLanes.Add(objTempProp);
                    RENTERAStatic.objRENTERASettings.Lanes = lstLanes.ToArray();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Creates one visible project per problem type, using the type's trimmed color code, or a
        /// color from GetRGBofTopColors when the type has none.
        /// </summary>
        private void CreateProjects()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                cColorCode objColorCode = new cColorCode();
                List<cProjectProps> lstProject = new List<cProjectProps>();
                Dictionary<string, string> DicProjectColor = new Dictionary<string, string>();
                foreach (cProblemType objType in cCommonVariables.objCommonSettings.objProblemTypes.DicList.Values)
                {
                    cProjectProps objProps = new cProjectProps();
                    string Fetchcolor = objType.ColorCode;
                    if (String.IsNullOrEmpty(Fetchcolor) == true)
                    {
                        objProps.Color = objColorCode.GetRGBofTopColors();
                    }
                    else
                    {
                        objProps.Color = Fetchcolor.Trim();
                    }
                    objProps.Hide = false;
                    objProps.ID = objType.ID;
                    objProps.Name = objType.ProblemDescription;
                    lstProject.Add(objProps);
                }
                RENTERAStatic.objRENTERASettings.Projects = lstProject.ToArray();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Creates one visible responsible entry per responsible; a color set on the responsible is
        /// kept and a missing one is generated by the color helper.
        /// </summary>
        private void CreateResponsibles()
        {
            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView")) return;
            try
            {
                cColorCode objColorCode = new cColorCode();
                List<cResponsibleProps> lstResponsible = new List<cResponsibleProps>();
                List<string> ColorList = new List<string>();
                foreach (cResponsible objResponsibl in cCommonVariables.objCommonSettings.Responsibles.DicList.Values)
                {
                    if (!string.IsNullOrEmpty(objResponsibl.ColorCode))
                    {
                        ColorList.Add(objResponsibl.ColorCode);
                    }
                }
                // Colors already assigned are passed to RemoveExistingColorsFromDictionary before
                // any fallback color is generated, which is why there are two loops over the same
                // responsibles.
                if (ColorList.Count > 0)
                {
                    objColorCode.RemoveExistingColorsFromDictionary(ColorList);

                }
                foreach (cResponsible objResponsible in cCommonVariables.objCommonSettings.Responsibles.DicList.Values)
                {
                    cResponsibleProps objprops = new cResponsibleProps();
                    string colorcode = objResponsible.ColorCode;
                    if (!string.IsNullOrEmpty(colorcode))
                    {
                        objprops.Color = colorcode;
                    }
                    else
                    {
                        // Only responsibles with no color code reach this branch, after the
                        // removal step above has run.
                        objprops.Color = objColorCode.GetRGBFromColor(objColorCode.GetColorFromRGB(""));                        
                    }
                    objprops.Hide = false;
                    objprops.ID = objResponsible.ID;
                    objprops.Name = objResponsible.FullName;
                    lstResponsible.Add(objprops);
                }
                RENTERAStatic.objRENTERASettings.Responsibles = lstResponsible.ToArray();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Closes the form when cCommonVariables reports that fixing the folder's user properties
        /// failed.
        /// </summary>
        private void FixLORDEVOFolderUserProperties(MAPIFolder objLORDEVOFolder)
        {
            if (!cCommonFunctions.LogAndCheck(System.Reflection.MethodInfo.GetCurrentMethod().Name, "SelteRex.frmHTMLView"))
                return;
            try
            {
                if (!cCommonVariables.FixLORDEVOFolderUserProperties(objLORDEVOFolder))
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only reported through cErrorHandling; the form stays open in that
                // case.
                cErrorHandling objEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
    }
}
