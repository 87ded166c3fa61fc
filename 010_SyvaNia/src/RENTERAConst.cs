/*
 * Collects fixed values shared across the program: executable and page file names, property key
 * names, settings file names, list names, registry names and user-facing sharing texts. Every
 * member is a constant except ToolbarName, which reads RENTERAStatic.IsSingleUser on each call, so
 * its result follows that flag's current value. In the shown code, cOutlookSettings joins
 * KanbanFolderName with RENTERAOutlookFileName to build its settings path. It also uses
 * ToolbarName as the key name for encrypting the stored database password. These values therefore
 * decide where saved settings are found and whether they can be decrypted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyvaNia;
namespace SyvaNia
{
    public sealed class RENTERAConst
    {
        public const string RENTERANewItemFindUniqueProperty = "RENTERANewItem";
        public const string RENTERASyncApp = "RENTERASynch.exe";
        public const string RENTERASettingsApp = "RENTERASettings.exe";
        public const string RENTERAExampleDataApp = "RENTERAExampleData.exe";

        /// <summary>
        /// Key names for task fields. KanbanResposibleID holds text that differs from the
        /// constant's own name, so a search for the stored key text must use the value, not the
        /// constant name.
        /// </summary>
        public const string KanbanTaskID = "KanbanTaskItemId";
        public const string KanbanProjectID = "KanbanProjectId";
        public const string KanbanExtravlueID = "KanbanExtravalueId";
        public const string KanbanPhaseID = "KanbanPhaseId";
        public const string KanbanLaneID = "KanbanLaneId";
        public const string KanbanColorCode = "KanbanColorCode";
        public const string KanbanCheckList = "KanbanCheckList";
        public const string KanbanTimeList = "KanbanTimeList";
        public const string KanbanDateCreated = "KanbanDateCreated";
        public const string KanbanDateModified = "KanbanDateModified";
        public const string KanbanSaveDateTime = "KanbanSaveDateTime";
        public const string KanbanCreatedBy = "KanbanCreatedBy";
        public const string KanbanResposibleID = "KanbanAssignTO";
        public const string KanbanTaskSequence = "KanbanTaskSequence";

        public const string ExcelReportName = "KanbanTaskManagerReports.xlsx";
        public const string HomePageFileName = "KanbanBoard.html";
        public const string ExampleDataHTMLPage = "KTMOExampleData.html";
        public const string WelcomeHTMLPage = "KTMOLWelcome.html";
        /// <summary>
        /// Folder name passed to cCommonFunctions.GetFilePath, together with a file name, when
        /// cOutlookSettings builds its settings path. After this value changes, settings saved
        /// under the old folder name are no longer found.
        /// </summary>
        public const string KanbanFolderName = "RENTERA";
        public const string RENTERACurrentUser = "RENTERACurrentUser.txt";

        public const string KanbanXmlName = "KanbanTaskManagerSettings.xml";
        public const string KanbanFileName = "RENTERASettings.txt";
        public const string KanbanTempFileName = "TempRENTERASettingsJSON.txt";
        public const string RENTERATempExampleTasks = "RENTERATempExampleTasks.txt";
        public const string RENTERATempExampleSettings = "RENTERATempExampleSettings.txt";
        /// <summary>
        /// The file that SaveJSonSettings replaces with the serialized cOutlookSettings object on
        /// every save.
        /// </summary>
        public const string RENTERAOutlookFileName = "OtherSettings.txt";
        public const string KanbanOldFileName = "KanbanTaskManagerSettings.txt";

        public const string ColorField = "ColorAssociation";

        public const int ForWriting = 2;
        public const int ForReading = 1;


        //List Names
        public const string ProjectListname = "RENTERA Projects";
        public const string PhaseListName = "RENTERA Phases";
        public const string LaneListName = "RENTERA Lanes";
        public const string ResponsibleListname = "RENTERA Responsibles";
        public const string SettingsListName = "RENTERA Settings";

        //internal List names
        public const string OldTaskListName = "Kanban Task Manager Task";
        /// <summary>
        /// The Old* list names sit beside the current list names above, so code can refer to both
        /// the older and the newer lists.
        /// </summary>
        public const string OldProjectListname = "Kanban Task Manager Project";
        public const string OldPhaseListName = "Kanban Task Manager Phase";
        public const string OldResponsibleListname = "Kanban Task Manager Responsible";
        public const string OldRegistrationListName = "Kanban Task Manager Registration";
        

        public const string ProjectColorAssociation = "Project";
        public const string ResponsibleColorAssociation = "Responsible";

        /// <summary>
        /// A relative registry subkey path that names no hive; the @ prefix keeps the backslashes
        /// literal.
        /// </summary>
        public const string strRegistryPath = @"Software\nu\KanbanTaskManager";
        public const string RENTERAVersionKey = "RENTERA";
        public const string KTMSUVersionKey = "KTMSU";
        public const string RENTERAOpenTaskKey = "RENTERAOpenTask";
        public const string DateTimeConst = "Idtt";

        public const string SharingOptionPara1 = "With Kanban Task Manager a team can share information about projects and tasks. The ongoing projects can be seen in Outlook on all PCs, and when one team member creates a new task, changes a task or drags it to another project phase, the other members can see it in their PCs.";
        public const string SharingOptionPara2 = "Please select how you wish to share your data. Kanban Task Manager supports all versions of Access and SQL Server and SharePoint 2010 and above, including Office 365. For SharePoint and SQL you need to have your own SharePoint site or SQL Server, in-house or hosted. If you select the Access database, Kanban Task Manager can create the database for you.";
        public const string SharingOptionAccessText = "The data will be stored in an Access database in a shared network folder. You may either use an existing Access database or let Kanban Task Manager create a new one. In both cases the first user must give the path to the network folder. When subsequent users of Kanban Task Manager connect to the same network folder, Kanban Task Manager will load the settings from the database file.";
        public const string SharingOptionSQLText = "The data will be stored in an SQL Server database. The first user may either configure an existing SQL Server database or use the .sql file provided with Kanban Task Manager. The application creates the database tables on the SQL server, and the settings are also saved to the local PC.  When subsequent users of Kanban Task Manager connect to the same SQL Server database, Kanban Task Manager will load the settings and save the data to the local PCs.";

        public const string ShowPriority = "ShowPriority";
        public const string Showextravalue = "ShowExtraValue";
        public const string Extravaluescaption = "ExtraValuesCaption";
        public const string strOtherSettings = "OtherSettings";
        public const string MyRENTERA = "My RENTERA";
        public const string RENTERAAccessDBName = "KanbanTaskManager.mdb";
        public const string TempInline = "TempInline";
        public const string KTMOLSettingVersion = "KTMOLSettingVersion";
        public const string RENTERASettings = "RENTERASettings";
       
        /// <summary>
        /// Returns one of two fixed names, chosen by RENTERAStatic.IsSingleUser and read fresh on
        /// each call rather than stored. Editing either string also changes the cCryptographer key
        /// name that SaveJSonSettings uses to encrypt the password.
        /// </summary>
        public static string ToolbarName()
        {
            if (RENTERAStatic.IsSingleUser)
            {
                return "Kanban Task Manager Single";
            }
            else
            {
                return "Kanban Task Manager";
            }
        }
    } 
}
