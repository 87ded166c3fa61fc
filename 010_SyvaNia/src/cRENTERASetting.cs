using System;
using System.Diagnostics;
using System.Linq;
using System.Web.Script.Serialization;
using bs365;
using System.IO;
using DataType = bs365.cCommonFunctions.DataType;
using MessageBox = System.Windows.Forms.MessageBox;


namespace SyvaNia
{
    /// <summary>
    /// this is class for settings other than the default settings.
    /// this is keep on changing based on new settings.
    /// </summary>
    public class cRENTERASettings
    {

        /// <summary>
        /// These properties are read back from the JSON written by SaveJSonSettings; renaming one
        /// drops its saved value on the next load.
        /// </summary>
        public  cProjectProps[] Projects { get; set; }
        public  cResponsibleProps[] Responsibles { get; set; }
        public  cPhaseProps[] Phases { get; set; }
        public  cLanePropertiesSP[] Lanes { get; set; }
        public  RENTERAFieldPros LanePros { get; set; }
        public  RENTERAFieldPros ProjectPros { get; set; }
        public  cPriorities[] Priorities { get; set; }

        public  cExtraFieldPropertiesSP[] ExtraValues { get; set; }

        private string _ExtraField = "";
        /// <summary>
        /// The getter turns a null backing value into an empty string, so readers never see null
        /// even after null is assigned.
        /// </summary>
        public  string ExtraFieldName { get { if (string.IsNullOrEmpty(_ExtraField)) { _ExtraField = ""; } return _ExtraField; } set { _ExtraField = value; } }

        /// <summary>
        /// Colour association starts as "Project" until a saved value replaces it.
        /// </summary>
        private string _ColorAssociation = "Project";
        public  string ColorAssociation { get { return _ColorAssociation; } set { _ColorAssociation = value; } }

        private string _PhaseToDeleteTo = "0";
        /// <summary>
        /// Assigning null stores "0" instead, so the property always holds a string.
        /// </summary>
        public  string PhaseToDeleteTo { get { return _PhaseToDeleteTo; } set { if (value != null) { _PhaseToDeleteTo = value; } else { _PhaseToDeleteTo = "0"; } } }

        public  bool IsSingleUser { get; set; }
        public  cCommonFunctions.RegStatus RegOLS;
        public  cCommonFunctions.RegStatus RegS;

        /// <summary>
        /// The default body length of 110 applies until a saved value replaces it.
        /// </summary>
        private  int _BodyLength = 110;
        public  int BodyLength { get { return _BodyLength; } set { _BodyLength = value; } }
        public  bool LookupsUpdated = true;
        public  int CacheVersion = 0;
        public  bool HasDesignPermission = true;
        public  bool IsCustomTaskList { get; set; }
        public  string CustomTaskListName { get; set; }
        public  string CustomTaskListGUID { get; set; }
        public  string AttachedListGUID { get; set; }
        public  cTaskListProperties[] TasksLists { get; set; } // all the Task Lists in this site
        public  int OpenConvertedTask = 0;
        public  bool IsLORDEVO = false;
        public  cConnectionInfo objConnectionInfo;
        public  bool IsCheckList = false;
        public  bool IsTimeLogging = false;
        public  cDefaultValues DefaultValues;

        public  string RegDOL { get; set; }
        public  int myTasksSiteMode { get; set; }
        public  string RegID { get; set; }
        public  int myTasksFilterOption { get; set; }
        public  string Category2Usage { get; set; }
        public  string Regd { get; set; }
        public  string LastUpdatedVersion = "";
        public  int JSLinkCSRVersion { get; set; }
        private  bool _JSLinkCSRAdded = false;

        public  bool JSLinkCSRAdded { get { return _JSLinkCSRAdded; } set { _JSLinkCSRAdded = value; } }

        public  bool AllowEmptyResponsible = true;

        /// <summary>
        /// Logic for saving a JSON Object
        /// </summary>
        /// <param name="SaveToDB">Also store the JSON in the database</param>
        public  void SaveJSonSettings(bool SaveToDB = false)
        {
            // When the check fails the method returns without writing anything.
            if (!cCommonFunctions.LogAndCheck("SaveJSonSettings", "SyvaNia.cCommonSettings")) return;

            try
            {
                string sSettingsPath = cCommonFunctions.GetFilePath("RENTERA", "RENTERASettings.txt");
                // Copy the live single user flag into this object before serializing, so the saved
                // JSON reflects the current mode rather than whatever was last loaded.
                IsSingleUser = RENTERAStatic.IsSingleUser;
                JavaScriptSerializer js = new JavaScriptSerializer();

                // JavaScriptSerializer caps output at 2,097,152 characters by default and throws
                // beyond it; lifting the cap keeps large project, lane and task list arrays from
                // failing the save.
                js.MaxJsonLength = int.MaxValue;

                // Serializes every public property and public field of this object, including the
                // registration, connection and default value members, so adding a public member
                // changes the stored JSON.
                string x = js.Serialize(this);

                // The database copy is written before the local file, so if the database call
                // throws, the file is not updated either.
                if (SaveToDB)
                    RENTERAStatic.ObjDataLayer.AddKey("OtherSettings", x);

                cCommonFunctions.WriteJSON(sSettingsPath, x);
            }
            catch (Exception ex)
            {
                // Errors are handed to the error handler and swallowed; callers get no signal that
                // the save failed.
                cErrorHandling OBJError = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Get JSON Text from the settings file
        /// </summary>       
        /// <returns>JSON String</returns>
        public string GetJSonSettings()
        {
            // An empty string is returned both when the check fails and when no settings file
            // exists, so callers cannot tell these cases apart.
            if (!cCommonFunctions.LogAndCheck("GetJSonSettings", "SyvaNia.cCommonSettings")) return "";
            try
            {
                string sSettingsPath = cCommonFunctions.GetFilePath("RENTERA", "RENTERASettings.txt");

                // A missing file is treated as no saved settings rather than as an error.
                if (File.Exists(sSettingsPath))
                    return File.ReadAllText(sSettingsPath);
                else
                    return "";
            }
            catch (Exception ex)
            {
                cErrorHandling OBJError = new cErrorHandling(new StackTrace(1, true), ex);
                // Read failures also yield an empty string, the same as a missing file.
                return "";
            }
        }

    }

    /// <summary>
    /// Each default starts as the language text for a default value, so that text marks a field
    /// with no chosen default.
    /// </summary>
    public class cDefaultValues
    {
        public string Responsible { get; set; }
        public string StartDate { get; set; }
        public string DueDate { get; set; }
        public string Project { get; set; }
        public string Priority { get; set; }

        public cDefaultValues()
        {
            // RENTERAStatic.objLang must be set before any instance is created, or the constructor
            // throws.
            Responsible = RENTERAStatic.objLang.LNGDEFAULTVALUE;
            StartDate = RENTERAStatic.objLang.LNGDEFAULTVALUE;
            DueDate = RENTERAStatic.objLang.LNGDEFAULTVALUE;
            Project = RENTERAStatic.objLang.LNGDEFAULTVALUE;
            Priority = RENTERAStatic.objLang.LNGDEFAULTVALUE;
        }
    }

    public class RENTERAFieldPros
    {
        public string Name { get; set; }
        public string InternalName { get; set; }
    }

    public class cReportTaskProperties
    {
        public int ID { get; set; }
        public string Subject { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string TaskStatus { get; set; }
        public string Priority { get; set; }
        public int CompletedInPercent { get; set; }
        public DateTime DateCompleted { get; set; }
        public int TotalworkInHrs { get; set; }
        public int ActualworkInHrs { get; set; }
        public string Completed { get; set; }
        public string TaskDescription { get; set; }
        public bool IsDeleted { get; set; }
        public string Createdby { get; set; }
        public string PhaseCaption { get; set; }
        public string ProjectName { get; set; }
        public string LaneCaption { get; set; }
        public string ExtraField { get; set; }
    }

    /// <summary>
    /// This is class for Callback Values for Settings from KB360 side
    /// </summary>
    public class cSettingsCallBack
    {
        /// <summary>
        /// Settings is Changed from RENTERA360 side
        /// </summary>
        public bool IsSettingsChanged { get; set; }

        /// <summary>
        /// Status IS Changed from the RENTERA360 Side
        /// </summary>
        public bool IsStatusChanged { get; set; }

        /// <summary>
        /// RENTERA Whole Settings Are to Be Upgraded
        /// if true, then all the settings will be done
        /// else only defaultstatus will be done
        /// </summary>
        public bool IsUpgradeDone { get; set; }

        /// <summary>
        /// Connection should be made later
        /// </summary>
        public bool IsConnectedToDB { get; set; }

        /// <summary>
        /// All Tasks need Synchronization
        /// </summary>
        public bool SyncAllTasks { get; set; }

        /// <summary>
        /// Database Has been Newly Changed
        /// so move to other web
        /// </summary>
        public bool NewConnection { get; set; }
    }
}
