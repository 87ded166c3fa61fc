/*
 * Builds Microsoft Access database files with fixed table layouts through the
 * cCreateAccessDataBase helper. Both public methods follow the same sequence: they check
 * cCommonFunctions.LogAndCheck, create the file, then create tables and add keys and columns, and
 * finally call DestroyDBObject. The CreateColumn and key calls carry no table name, so the order
 * of calls decides which table each one lands in. CreateDatabase writes a settings table and a
 * tasks table at the given path and reports success as a bool. CreateDatabaseReport rebuilds a
 * single flat table in a file under a folder and returns an Access connection string for it, with
 * failures passed to cErrorHandling.
 */
#region NameSpaces

using System;

using System.IO;
using System.Diagnostics;
using bs365;
#endregion

namespace SyvaNia
{
    /// <summary>
    /// This Class is used to create the required database tables
    /// </summary>
    public class cCreateRENTERAAccessDatabase
    {

        #region "Member Variables"
        /// <summary>
        /// File name of the database; CreateDatabaseReport appends this same name to its folder
        /// argument.
        /// </summary>
        public const string DBName = "KanbanTaskManager.mdb";
        private bool _Is64Bit;
        #endregion

        /// <summary>
        /// Keeps the caller's bitness flag in _Is64Bit; neither method here reads it.
        /// </summary>
        public cCreateRENTERAAccessDatabase(bool Is64Bit)
        {
            _Is64Bit = Is64Bit;
        }

        /// <summary>
        /// strPath is handed to CreateAccessDataBase as the full file path, with no file name
        /// appended. Returns false if LogAndCheck fails or any step throws; after an exception the
        /// remaining tables and columns are not created.
        /// </summary>
        public bool CreateDatabase(string strPath)
        {
            if (!cCommonFunctions.LogAndCheck("CreateDatabase", "SyvaNia.cCreateRENTERAAccessDatabase", "", ""))
                return false;
            try
            {
                cCreateAccessDataBase objDB = new cCreateAccessDataBase();
                objDB.CreateAccessDataBase(strPath);

                // tblSettings is a key/value table: a string primary key plus one long binary
                // Value column.
                objDB.CreateTable("tblSettings");
                objDB.CreatePrimaryKeyString("Key", "Key", "KeyPrimaryKey");
                objDB.CreateColumn("Value", "Value", cCommonFunctions.MSAccessDatabaseType.dbLongBinary, 0, true);

                // tblTasks is started only after tblSettings is complete, so every column below
                // belongs to tblTasks.
                objDB.CreateTable("tblTasks");
                objDB.CreatePrimaryAutoIncrementKey("ID", "ID", "IDPrimatyKeyTask");
                objDB.CreateColumn("Subject", "Subject", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, false);
                objDB.CreateColumn("Assignto", "Assignto", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, false);
                objDB.CreateColumn("StartDate", "StartDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("DueDate", "DueDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("ModifiedDate", "ModifiedDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("TaskStatus", "TaskStatus", cCommonFunctions.MSAccessDatabaseType.dbSmallInt, 0, true);
                objDB.CreateColumn("Priority", "Priority", cCommonFunctions.MSAccessDatabaseType.dbSmallInt, 0, true);
                objDB.CreateColumn("CompletedInPercent", "CompletedInPercent", cCommonFunctions.MSAccessDatabaseType.dbSmallInt, 0, true);
                objDB.CreateColumn("DateCompleted", "DateCompleted", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("TotalworkInHrs", "TotalworkInHrs", cCommonFunctions.MSAccessDatabaseType.dbNumber1, 0, true);
                objDB.CreateColumn("ActualworkInHrs", "ActualworkInHrs", cCommonFunctions.MSAccessDatabaseType.dbNumber1, 0, true);
                objDB.CreateColumn("Completed", "Completed", cCommonFunctions.MSAccessDatabaseType.dbSmallInt, 0, true);
                objDB.CreateColumn("TaskDescription", "TaskDescription", cCommonFunctions.MSAccessDatabaseType.dbLongBinary, 0, true);
                objDB.CreateColumn("IsDeleted", "IsDeleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
                objDB.CreateColumn("Createdby", "Createdby", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, true);
                objDB.CreateColumn("LastModifiedBy", "LastModifiedBy", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, true);
                // For Project and Lane the two name arguments differ, while most other columns
                // pass the same name twice.
                objDB.CreateColumn("Project", "ProjectID", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, true);
                objDB.CreateColumn("Lane", "LaneID", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, true);
                objDB.CreateColumn("Sequence", "Sequence", cCommonFunctions.MSAccessDatabaseType.dbSingle, 0, false);
                objDB.CreateColumn("DateCreated", "DateCreated", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("CheckList", "RENTERACheckList", cCommonFunctions.MSAccessDatabaseType.dbLongBinary, 0, true);
                objDB.CreateColumn("TimeLogging", "RENTERATimeLogging", cCommonFunctions.MSAccessDatabaseType.dbLongBinary, 0, true);

                // Runs only after the last column is added; nothing further is written to the file
                // by this method.
                objDB.DestroyDBObject();
                objDB = null;

                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling er = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }


        /// <summary>
        /// Here strPath is a folder: for "C:\Data" the file becomes
        /// "C:\Data\KanbanTaskManager.mdb". Returns the connection string for that file, or an
        /// empty string if LogAndCheck fails or any step throws.
        /// </summary>
        public string CreateDatabaseReport(string strPath)
        {
            if (!cCommonFunctions.LogAndCheck("CreateDatabaseReport", "SyvaNia.cCreateRENTERAAccessDatabase", "", ""))
                return "";

            try
            {
                strPath = strPath + "\\" + "KanbanTaskManager.mdb";

                // A file from an earlier call is deleted so the database is always created from an
                // empty file.
                if (File.Exists(strPath))
                {
                    File.Delete(strPath);
                }
                string strAccessConnection = "";

                cCreateAccessDataBase objDB = new cCreateAccessDataBase();
                objDB.CreateAccessDataBase(strPath);

                // tblSPData holds the task fields in flat form: TaskStatus, Priority and Completed
                // are text columns, and ProjectName, PhaseCaption and LaneCaption text columns
                // take the place of the project and lane columns used in tblTasks.
                objDB.CreateTable("tblSPData");
                objDB.CreatePrimaryAutoIncrementKey("ID", "ID", "IDPrimatyKeyTask");
                objDB.CreateColumn("Subject", "Subject", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, false);
                objDB.CreateColumn("Name", "Name", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, false);
                objDB.CreateColumn("StartDate", "StartDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("DueDate", "DueDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("ModifiedDate", "ModifiedDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("TaskStatus", "TaskStatus", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, true);
                objDB.CreateColumn("Priority", "Priority", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, true);
                objDB.CreateColumn("CompletedInPercent", "CompletedInPercent", cCommonFunctions.MSAccessDatabaseType.dbSmallInt, 0, true);
                objDB.CreateColumn("DateCompleted", "DateCompleted", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, false);
                objDB.CreateColumn("TotalworkInHrs", "TotalworkInHrs", cCommonFunctions.MSAccessDatabaseType.dbNumber1, 0, true);
                objDB.CreateColumn("ActualworkInHrs", "ActualworkInHrs", cCommonFunctions.MSAccessDatabaseType.dbNumber1, 0, true);
                objDB.CreateColumn("Completed", "Completed", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, true);
                objDB.CreateColumn("TaskDescription", "TaskDescription", cCommonFunctions.MSAccessDatabaseType.dbLongBinary, 0, true);
                objDB.CreateColumn("IsDeleted", "IsDeleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
                objDB.CreateColumn("Createdby", "Createdby", cCommonFunctions.MSAccessDatabaseType.dbChar, 255, true);
                objDB.CreateColumn("LastModifiedBy", "LastModifiedBy", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, true);
                objDB.CreateColumn("PhaseCaption", "PhaseCaption", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, false);
                objDB.CreateColumn("ProjectName", "ProjectName", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, false);
                objDB.CreateColumn("LaneCaption", "LaneCaption", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, false);

                // ExtraField is added only when the shared settings name an extra field, so the
                // table's columns depend on those settings at the moment of the call.
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    objDB.CreateColumn("ExtraField", "ExtraField", cCommonFunctions.MSAccessDatabaseType.dbChar, 0, false);
                }

                objDB.DestroyDBObject();
                objDB = null;

                // Forces a garbage collection after the helper reference is dropped and before the
                // connection string is built.
                GC.Collect();

                // The connection string is built from the full file path, not the folder that was
                // passed in.
                strAccessConnection = cCommonFunctions.GetAccessConnectionString(strPath);

                return strAccessConnection;
            }
            catch (Exception ex)
            {
                // The empty string returned here is the same value as the LogAndCheck failure, so
                // a caller cannot tell the two cases apart from the result.
                cErrorHandling er = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        
    }
}
