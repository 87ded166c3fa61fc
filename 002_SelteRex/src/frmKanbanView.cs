/*
 * Builds the settings model that a hosted HTML board reads and then points the webKanban browser
 * at the page for the chosen view: Kanban, timeline (Month) or project (Pie). LoadSettingsandTasks
 * is the entry point. It stores the view type, replaces the shared static settings objects in
 * SyvaNia.RENTERAStatic, fills them from LORDEVOCommonCodes.cCommonVariables.objCommonSettings,
 * hides the loader and navigates. Because those settings objects are static, each call discards
 * what the previous call built. Most methods first call LogAndCheck and return quietly when it
 * fails. Exceptions are passed to cErrorHandling and swallowed, so a failing step leaves its part
 * of the settings as it was and the caller carries on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using AddinExpress.OL;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Web.Script.Serialization;

namespace SelteRex
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Docking(DockingBehavior.AutoDock)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public partial class frmKanbanView : ADXOlForm
    {
        /// <summary>
        /// Chooses which HTML page getRENTERAWebPagesPath loads. It is set by CheckCurrentVeiw from
        /// the Outlook view name or by LoadSettingsandTasks from its argument.
        /// </summary>
        private ViewType _viewType;
        private AddinModule objAddin;
        private bs365.cAddLoader objLoader;
        /// <summary>
        /// The constructor creates this empty, so it is never null once the form exists.
        /// </summary>
        private Dictionary<int, SyvaNia.cTaskProperties> dicTasks;
        private int MaxTaskUpdateCounter;
        private System.Windows.Forms.WebBrowser webKanban;
        private System.Windows.Forms.Timer timDelay;
        /// <summary>
        /// Startup arms this timer. The delayed start-up work runs from its Tick handler, not from
        /// Startup itself.
        /// </summary>
        private System.Windows.Forms.Timer timStartup;
        /// <summary>
        /// CreateLanes reads the document loaded here and looks for an element whose id equals
        /// FieldName to take lane names from its children.
        /// </summary>
        private System.Windows.Forms.WebBrowser webTicketForm;

        /// <summary>
        /// Makes sure the folder has a numeric "FHDKTMSequence" and a date-time "Created at"
        /// user-defined property. Each one is added only when Find returns null, so calling this
        /// again does not add duplicates.
        /// </summary>
        private void FixLORDEVOFolderUserProperties(Microsoft.Office.Interop.Outlook.MAPIFolder objLORDEVOFolder)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateResponsibles", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                Outlook.UserDefinedProperty objUserDefinedProperty = objLORDEVOFolder.UserDefinedProperties.Find("FHDKTMSequence");
                if (objUserDefinedProperty == null)
                {
                    objLORDEVOFolder.UserDefinedProperties.Add("FHDKTMSequence", Outlook.OlUserPropertyType.olNumber);
                }
                objUserDefinedProperty = objLORDEVOFolder.UserDefinedProperties.Find("Created at");
                if (objUserDefinedProperty == null)
                {
                    objLORDEVOFolder.UserDefinedProperties.Add("Created at", Outlook.OlUserPropertyType.olDateTime);
                }

                // Only the wrapper from the second Find can still be held here; it is non-null
                // only when "Created at" already existed, and then it is released.
                if (objUserDefinedProperty != null)
                {
                    Marshal.ReleaseComObject(objUserDefinedProperty);
                    objUserDefinedProperty = null;
                }
            }
            catch (Exception ex)
            {
                // The exception is reported through cErrorHandling and not rethrown, so the method
                // returns normally.
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// CheckLaneSettings sets IsLaneEnabled and FieldName, the configured lane field name.
        /// CreateLanes sets IsOptionTypeExtraField when lane names come from a SELECT element.
        /// LoadSettingsandTasks then uses IsOptionTypeExtraField to decide whether to renumber
        /// lanes.
        /// </summary>
        private bool IsDebugMode, IsLaneEnabled, IsOptionTypeExtraField;
        private string FieldName;
        public string strNetworkPath = "";
        private System.ComponentModel.IContainer components = null;

        public frmKanbanView()
        {
            InitializeComponent();
            this.IsDebugMode = false;
            this.IsLaneEnabled = false;
            this.IsOptionTypeExtraField = false;
            this.FieldName = "";
            dicTasks = new Dictionary<int, SyvaNia.cTaskProperties>();
        }

        /// <summary>
        /// The load handler only runs the LogAndCheck gate; it sets nothing up.
        /// </summary>
        private void frmKanbanView_Load(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("frmKanbanView_Load", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Maps the active folder's view name to a view type and window caption. The default is
        /// Kanban. If the name equals the localized LNGPIE text, the view becomes Pie and the
        /// caption becomes that text. If it equals LNGMONTH, the view becomes Month. With no
        /// current folder, the view stays Kanban and the caption is left unchanged.
        /// </summary>
        private void CheckCurrentVeiw()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CheckCurrentVeiw", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                _viewType = ViewType.Kanban;

                Outlook.MAPIFolder objCurrentFolder = bs365.cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                if (objCurrentFolder != null)
                {
                    string strView = objCurrentFolder.CurrentView.Name;
                    Text = "Kanban";
                    if (strView == LORDEVOCommonCodes.cCommonVariables.objLang.LNGPIE)
                    {
                        Text = LORDEVOCommonCodes.cCommonVariables.objLang.LNGPIE;
                        _viewType = ViewType.Pie;
                    }
                    else if (strView == LORDEVOCommonCodes.cCommonVariables.objLang.LNGMONTH)
                    {
                        Text = LORDEVOCommonCodes.cCommonVariables.objLang.LNGMONTH;
                        _viewType = ViewType.Month;
                    }
                    // Releases the folder's COM reference after the view name has been read.
                    Marshal.ReleaseComObject(objCurrentFolder);
                }
            }

            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Only arms a one-second timer, so Startup returns at once and the real work happens on
        /// the first tick.
        /// </summary>
        public void Startup()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("Startup", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                timStartup.Interval = 1000;
                timStartup.Enabled = true;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Builds the full path of the page for _viewType. The base folder is combined before the
        /// LogAndCheck gate, so a failed check or an exception still returns the folder path, just
        /// without a page name.
        /// </summary>
        private string getRENTERAWebPagesPath()
        {
            // The trailing backslash matters because the page name is appended with += rather than
            // Path.Combine. For a network path N the Kanban result is
            // N\KTMHTMLPages\Views\KanbanTaskManager.html.
            string strRENTERAWebPagesPath = System.IO.Path.Combine(this.objAddin.LORDEVONetworkPAth, "KTMHTMLPages\\Views\\");
            if (!bs365.cCommonFunctions.LogAndCheck("getRENTERAWebPagesPath", "SelteRex.frmKanbanView", "", ""))
                return strRENTERAWebPagesPath;
            try
            {
                if (IsDebugMode)
                {
                    strRENTERAWebPagesPath = @"E:\VS Code\RENTERA\SL\KTMHTMLPages\KTMHTMLPages\bin\KTMHTMLPages\Views\";
                }

                // Kanban's page is also the fallback for any other view value.
                string strHTMLPageName = "KanbanTaskManager.html";
                if (this._viewType == ViewType.Kanban)
                {
                    strHTMLPageName = "KanbanTaskManager.html";
                }
                else if (this._viewType == ViewType.Month)
                {
                    strHTMLPageName = "kTimelineView.html";
                }
                else if (this._viewType == ViewType.Pie)
                {
                    strHTMLPageName = "kProjectView.html";
                }
              strRENTERAWebPagesPath += strHTMLPageName;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return strRENTERAWebPagesPath;
        }

        /// <summary>
        /// Lanes are switched on only when three conditions hold: a lane field name is configured,
        /// the "RENTERA View Lane" setting is true, and the CustomFieldsStringSet text contains
        /// that name. In that case a lane captioned with the field name itself is added to the
        /// shared Lanes array.
        /// </summary>
        private void CheckLaneSettings()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CheckLaneSettings", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                IsLaneEnabled = false;
                FieldName = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("Kanban Lane Field Name", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.String);
                var IsRENTERALaneFieldEnabled = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("RENTERA View Lane", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.Boolean);
                var strCustomFields = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.String);              

                // Contains is a plain substring test on the stored custom-field string; no list is
                // parsed.
                if (!string.IsNullOrEmpty(FieldName) && IsRENTERALaneFieldEnabled && strCustomFields.Contains(FieldName))
                {
                    IsLaneEnabled = true;
                    bool IsValueAdded = false;
                    CheckandUpdateLane(FieldName, out IsValueAdded);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Each value selects one HTML page in getRENTERAWebPagesPath.
        /// </summary>
        public enum ViewType
        {
            Kanban,
            Month,
            Pie
        }

        /// <summary>
        /// Nothing happens when the common settings are null. Otherwise the settings are rebuilt in
        /// a fixed order: first the lane check, then extra values, lanes, phases, projects,
        /// responsibles and tickets, then lane renumbering, and only after all that the navigation.
        /// </summary>
        public void LoadSettingsandTasks(ViewType HTMLViewType)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadSettingsandTasks", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                // The view type is stored before anything else, because getRENTERAWebPagesPath picks
                // the HTML page from it.
                this._viewType = HTMLViewType;
                if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings != null)
                {
                    // Fresh settings objects are created on every call. CheckLaneSettings must
                    // come after this line, because it writes its lane into the new object.
                    SyvaNia.RENTERAStatic.objRENTERASettings = new SyvaNia.cRENTERASettings();
                    SyvaNia.RENTERAStatic.objOLSettings = new SyvaNia.cOutlookSettings();
                    CheckLaneSettings();
                    // Any value other than exactly "Responsible", including null or empty, colours
                    // cards by project.
                    var strColorAssociation = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("Color Association", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.String);
                    if (strColorAssociation != "Responsible")
                    {
                        SyvaNia.RENTERAStatic.objRENTERASettings.ColorAssociation = "Project";
                    }
                    else
                    {
                        SyvaNia.RENTERAStatic.objRENTERASettings.ColorAssociation = "Responsible";
                    }
                    SyvaNia.RENTERAStatic.objRENTERASettings.ExtraFieldName = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCALLERS;
                    SyvaNia.RENTERAStatic.objOLSettings.objDicInternalRegistrationName = new Dictionary<string, string>();
                    // objOLSettings is serialized right after its dictionary is replaced by an
                    // empty one. The JSON stored under "OtherSettings" therefore holds the object
                    // as it was at that moment.
                    JavaScriptSerializer objJSS = new JavaScriptSerializer();
                    string strOLSettings = objJSS.Serialize(SyvaNia.RENTERAStatic.objOLSettings);
                    SyvaNia.RENTERAStatic.objOLSettings.objDicInternalRegistrationName["OtherSettings"] = strOLSettings;
                    SyvaNia.RENTERAStatic.objOLSettings.objDicInternalRegistrationName["ColorAssociation"] = SyvaNia.RENTERAStatic.objRENTERASettings.ColorAssociation;
                    SyvaNia.RENTERAStatic.objRENTERASettings.ExtraFieldName = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCALLERS;
                    SyvaNia.RENTERAStatic.objRENTERASettings.RegOLS = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.RegistgrationStatus;
                    CreateExtraValue();
                    // CreateLanes runs after CheckLaneSettings. When it finds a SELECT element it
                    // replaces the whole Lanes array, which drops the lane CheckandUpdateLane
                    // added. Otherwise that lane stays.
                    CreateLanes();
                    CreatePhases();
                    CreateProjects();
                    CreateResponsibles();
                    ReadTickets();
                    // Lanes that did not come from a SELECT get sequences 1, 2, 3… in array order,
                    // whatever values they held before.
                    if (!IsOptionTypeExtraField)
                    {
                        int intSequence = 1;
                        foreach (SyvaNia.cLanePropertiesSP objLaneTemp in SyvaNia.RENTERAStatic.objRENTERASettings.Lanes)
                        {
                            objLaneTemp.Sequence = intSequence;
                            intSequence++;

                        }
                    }
                    // The loader is hidden before navigation starts, not when the page finishes
                    // loading.
                    objLoader.HideLoader();
                    // The page is loaded only after every settings list has been built, so it sees
                    // the complete model.
                    this.webKanban.Navigate(getRENTERAWebPagesPath());
                    // Clears the shared change flag after the board has been reloaded.
                    if (SyvaNia.RENTERAStatic.IsPhaseOrLaneChanged)
                    {
                        SyvaNia.RENTERAStatic.IsPhaseOrLaneChanged = false;
                    }

                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Produces one extra-field value per caller. Each takes the caller's ID cast to int and
        /// its full name, and the array is replaced as a whole.
        /// </summary>
        private void CreateExtraValue()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateExtraValue", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                List<SyvaNia.cExtraFieldPropertiesSP> lstLanes = new List<SyvaNia.cExtraFieldPropertiesSP>();
                foreach (LORDEVOCommonCodes.cCaller objCallerTemp in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList.Values)
                {
                    SyvaNia.cExtraFieldPropertiesSP objLanesTemp = new SyvaNia.cExtraFieldPropertiesSP();
                    objLanesTemp.ID = (int)objCallerTemp.ID;
                    objLanesTemp.Name = objCallerTemp.FullName;
                    lstLanes.Add(objLanesTemp);
                }
                SyvaNia.RENTERAStatic.objRENTERASettings.ExtraValues = lstLanes.ToArray();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Produces one phase per status. ID, name, sequence and Kanban column count are copied
        /// from the status; every phase starts visible and not being deleted, with a WIP limit of
        /// 0.
        /// </summary>
        private void CreatePhases()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreatePhases", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {

                bs365.cColorCode objCC = new bs365.cColorCode();
                List<SyvaNia.cPhaseProps> lstPhases = new List<SyvaNia.cPhaseProps>();
                foreach (LORDEVOCommonCodes.cStatus objStatus in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objStatuses.DicList.Values)
                {

                    SyvaNia.cPhaseProps objTemp = new SyvaNia.cPhaseProps();
                    objTemp.Hide = false;
                    objTemp.PhaseDeletein = false;
                    objTemp.ID = objStatus.ID;
                    objTemp.Name = objStatus.Status;
                    objTemp.Sequence = objStatus.Sequence;
                    objTemp.NumberOfTaskColumns = objStatus.KanbanColumnCount;
                    objTemp.WIP = 0;
                    lstPhases.Add(objTemp);
                }

                SyvaNia.RENTERAStatic.objRENTERASettings.Phases = lstPhases.ToArray();

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Builds lanes from the option children of the ticket form's SELECT element whose id is
        /// FieldName. IDs and sequences follow child order, so options Low, Mid and High become
        /// lanes 1, 2 and 3. If lanes are disabled, the form has no document, or the element is
        /// missing or not a SELECT, Lanes is left as it was.
        /// </summary>
        private void CreateLanes()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateLanes", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {

                List<SyvaNia.cLanePropertiesSP> lstLanes = new List<SyvaNia.cLanePropertiesSP>();
                int intLaneID = 1;
                if (IsLaneEnabled)
                {
                    if (webTicketForm.Document != null)
                    {
                        // The flag is reset only when the ticket form has a document. Otherwise it
                        // keeps its previous value.
                        IsOptionTypeExtraField = false;
                        HtmlElement objHTMLElement = webTicketForm.Document.GetElementById(FieldName);
                        if (objHTMLElement != null)
                        {
                            if (objHTMLElement.TagName == "SELECT")
                            {
                                IsOptionTypeExtraField = true;
                                foreach (HtmlElement objHTMLSubElement in objHTMLElement.Children)
                                {
                                    SyvaNia.cLanePropertiesSP objLaneTemp = new SyvaNia.cLanePropertiesSP();
                                    objLaneTemp.Name = objHTMLSubElement.InnerText;
                                    objLaneTemp.WIP = 0;
                                    objLaneTemp.ID = intLaneID;
                                    objLaneTemp.Sequence = intLaneID;
                                    lstLanes.Add(objLaneTemp);
                                    intLaneID += 1;
                                }

                                SyvaNia.RENTERAStatic.objRENTERASettings.Lanes = lstLanes.ToArray();
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Adds a lane named LaneCaption unless a lane with the same name already exists, compared
        /// case-insensitively. IsValueAdded reports whether a lane was added. A null Lanes array is
        /// first turned into an empty one. Example: with two lanes and no match, the new lane gets
        /// ID 3 and Sequence 3.
        /// </summary>
        private void CheckandUpdateLane(string LaneCaption, out bool IsValueAdded)
        {
            IsValueAdded = false;
            if (!bs365.cCommonFunctions.LogAndCheck("CheckandUpdateLane", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                // An empty caption returns with IsValueAdded false and Lanes untouched.
                if (string.IsNullOrEmpty(LaneCaption))
                {
                    return;
                }
                if (SyvaNia.RENTERAStatic.objRENTERASettings.Lanes == null)
                {
                    SyvaNia.RENTERAStatic.objRENTERASettings.Lanes = new SyvaNia.cLanePropertiesSP[0];
                }
                int LaneCount = SyvaNia.RENTERAStatic.objRENTERASettings.Lanes.Count();
                bool IsExists = false;
                foreach (SyvaNia.cLanePropertiesSP objLaneTemp in SyvaNia.RENTERAStatic.objRENTERASettings.Lanes)
                {
                    if (objLaneTemp.Name.ToLower() == LaneCaption.ToLower())
                    {
                        IsExists = true;
                        break;
                    }
                }
                if (!IsExists)
                {
                    IsValueAdded = true;
                    SyvaNia.cLanePropertiesSP objNewLane = new SyvaNia.cLanePropertiesSP();
                    objNewLane.ID = LaneCount + 1;
                    objNewLane.Name = LaneCaption;
                    objNewLane.WIP = 0;
                    objNewLane.Sequence = LaneCount + 1;
                    // Arrays cannot grow, so the array is copied into a list, extended, and
                    // written back as a new array.
                    List<SyvaNia.cLanePropertiesSP> lstLanes = new List<SyvaNia.cLanePropertiesSP>(SyvaNia.RENTERAStatic.objRENTERASettings.Lanes);
                    lstLanes.Add(objNewLane);
                    SyvaNia.RENTERAStatic.objRENTERASettings.Lanes = lstLanes.ToArray();
                }

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Produces one project per problem type. A blank colour code takes the next colour from
        /// GetRGBofTopColors; any other code is trimmed and used. The array is replaced as a whole.
        /// </summary>
        private void CreateProjects()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateProjects", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                bs365.cColorCode objCC = new bs365.cColorCode();
                List<SyvaNia.cProjectProps> lstProjects = new List<SyvaNia.cProjectProps>();
                Dictionary<string, string> dicColorCodes = new Dictionary<string, string>();
                foreach (LORDEVOCommonCodes.cProblemType objPT in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objProblemTypes.DicList.Values)
                {

                    SyvaNia.cProjectProps objTemp = new SyvaNia.cProjectProps();
                    string strColorCode = objPT.ColorCode;
                    if (string.IsNullOrEmpty(strColorCode))
                    {
                        objTemp.Color = objCC.GetRGBofTopColors();
                    }
                    else
                    {
                        objTemp.Color = strColorCode.Trim();
                    }
                    objTemp.Hide = false;
                    objTemp.ID = objPT.ID;
                    objTemp.Name = objPT.ProblemDescription;
                    lstProjects.Add(objTemp);
                }
                SyvaNia.RENTERAStatic.objRENTERASettings.Projects = lstProjects.ToArray();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Appends one entry per configured responsible to whatever Responsibles array already
        /// exists, keeping the existing entries. First, every explicit colour code is gathered and
        /// handed to objCCTemp through RemoveExistingColorsFromDictionary. Fallback colours for
        /// responsibles without a code are then drawn from that same instance, so the two loops
        /// must run in this order.
        /// </summary>
        private void CreateResponsibles()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateResponsibles", "SelteRex.frmKanbanView", "", ""))
                return;
            try
            {
                bs365.cColorCode objCC = new bs365.cColorCode();
                List<SyvaNia.cResponsibleProps> lstResponsibles = new List<SyvaNia.cResponsibleProps>(SyvaNia.RENTERAStatic.objRENTERASettings.Responsibles);
                bs365.cColorCode objCCTemp = new bs365.cColorCode();
                List<string> lstRGB = new List<string>();
                foreach (LORDEVOCommonCodes.cResponsible objRT in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles.DicList.Values)
                {
                    if (!string.IsNullOrEmpty(objRT.ColorCode))
                    {
                        lstRGB.Add(objRT.ColorCode);
                    }
                }
                objCCTemp.RemoveExistingColorsFromDictionary(lstRGB);
                foreach (LORDEVOCommonCodes.cResponsible objRT in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Responsibles.DicList.Values)
                {
                    SyvaNia.cResponsibleProps objTemp = new SyvaNia.cResponsibleProps();
                    string strColorCode = objRT.ColorCode;
                    if (string.IsNullOrEmpty(strColorCode))
                    {
                        // A responsible with no colour gets the next colour from objCCTemp,
                        // converted from RGB to a colour and back to RGB before it is stored.
                        strColorCode = objCCTemp.GetRGBFromColor( objCCTemp.GetColorFromRGB( objCCTemp.GetRGBofTopColors()));
                    }
                    objTemp.Color = strColorCode;
                    objTemp.Hide = false;
                    objTemp.ID = objRT.ID;
                    objTemp.Name = objRT.FullName;
                    lstResponsibles.Add(objTemp);
                }
                SyvaNia.RENTERAStatic.objRENTERASettings.Responsibles = lstResponsibles.ToArray();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
