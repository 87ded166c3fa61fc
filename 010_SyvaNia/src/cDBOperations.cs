/*
 * Reads and writes tasks and key/value settings in a local database through
 * bs365.cDataBaseCommands. It emits SQL Server or Access-style SQL depending on the connection
 * type given to the constructor. Most methods first pass the bs365.cCommonFunctions.LogAndCheck
 * gate and return a neutral value when it fails. Caught exceptions become a cErrorHandling record
 * plus a false, null or empty result. Tasks are saved through a data-adapter round trip, and read
 * back by building a select in SelectTaskCommand and mapping its rows in SetDataRowtoTaskObject,
 * which relies on that select's column order. Deletion only flags a row and restamps its
 * ModifiedDate, so reads filtered by ModifiedDate still see it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Resources;
namespace SyvaNia
{
    #region rentera Local DataBaseClass
    /// <summary>
    /// Holds no open connection of its own between calls; each method goes through the shared
    /// objDatabase helper, and AddEditTaskEntries also opens a short-lived OleDbConnection.
    /// </summary>
    public class cDBOperations
    {
        /// <summary>
        /// Picks the SQL dialect in every branch. sqlType gets quoted 'True'/'False', N'' string
        /// literals and GetSQLDateFormat; any other value gets bare True/False, plain literals and
        /// GetAccessDateFormat.
        /// </summary>
        private bs365.cConnectionInfo.DBConnectionType objConnType;
        /// <summary>
        /// Shared command helper built from the same connection string; every query and command in
        /// this class goes through it.
        /// </summary>
        private bs365.cDataBaseCommands objDatabase;
        /// <summary>
        /// Kept so AddEditTaskEntries can open its own OleDbConnection for the adapter round trip.
        /// </summary>
        private string _connectionString = "";

        /// <summary>
        /// Opens nothing; call Connect to test that the database is reachable.
        /// </summary>
        public cDBOperations(bs365.cConnectionInfo.DBConnectionType _objConnType, string connectionString)
        {
            objConnType = _objConnType;
            _connectionString = connectionString;
            objDatabase = new bs365.cDataBaseCommands(_connectionString);

        }
        /// <summary>
        /// Result comes straight from CheckConnection; a failed gate or any exception gives false,
        /// so callers cannot tell the two apart.
        /// </summary>
        public bool Connect()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("Connect", "SyvaNia.cDBOperations", "", "")) return false;

            try
            {
                return (objDatabase.CheckConnection());
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objEH = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
        /// <summary>
        /// Has no LogAndCheck gate and swallows every exception without logging, so a failed close
        /// is invisible to the caller.
        /// </summary>
        public void CloseSqlConnection()
        {
            try
            {
                objDatabase.CloseSqlConnection();
            }
            catch { }
        }
        #region Extra value field
        /// <summary>
        /// True only when at least one task row that is not flagged deleted carries this extra
        /// value. A failed gate, a null table or an exception all give false, the same as "not
        /// found".
        /// </summary>
        private bool IsTaskExistForExtraField(int Id)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("IsTaskExistForExtraField", "SyvaNia.cDBOperations", "", "")) return false;

            try
            {
                bool isExist = false;
                // Extravalue is compared unquoted against an integer, although the column holds
                // text. Only rows not marked deleted count.
                string strSQLSelect = "select * from tblTasks where Extravalue = " + Id + "";
                // Same dialect split as elsewhere: SQL Server compares IsDeleted with a quoted
                // literal, the other type with the bare keyword.
                if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                {
                    strSQLSelect += "  and IsDeleted = 'False'";
                }
                else
                {
                    strSQLSelect += "  and IsDeleted = False";
                }
                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        isExist = true;
                    }

                }
                return isExist;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objEH = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
        /// <summary>
        /// Loads all of tblSettings into a key-to-value dictionary. It is empty when the table is
        /// empty or the helper returns no table, and null on a failed gate or error.
        /// </summary>
        public Dictionary<string, string> GetSettings()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetSettings", "SyvaNia.cDBOperations", "", "")) return null;
            try
            {
                Dictionary<string, string> _obj = new Dictionary<string, string>();
                string strSQLSelect = "select [Key],[Value] from tblSettings";
                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        for (int i = 0; i < objDT.Rows.Count; i++)
                        {
                            // Values go through ToString, so a DBNull value becomes an empty
                            // string. A key that appears twice makes Add throw, and the catch then
                            // returns null for the whole call.
                            _obj.Add(objDT.Rows[i][0].ToString(), objDT.Rows[i][1].ToString());
                        }
                    }

                }
                return _obj;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objEH = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return null;
            }
        }
        #endregion
        #region TASK entry
        /// <summary>
        /// Inserts or updates one tblTasks row from obj through a DataAdapter. On insert it writes
        /// the new auto ID back into obj.TaskId, and it returns obj, or null on a failed gate or
        /// any exception. The using block disposes the connection even when an exception escapes.
        /// </summary>
        public cTaskProperties AddEditTaskEntries(cTaskProperties obj)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("AddEditTaskEntries", "SyvaNia.cDBOperations", "", "")) return null;
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;
                    OleDbDataAdapter objCommand = null;
                    // The row is looked up by the task's ID, and whether it is found decides
                    // between insert and update below.
                    String objSQLCommand = "Select * from tblTasks where ID=" + Convert.ToInt64(obj.TaskId) + "";
                    // Fills dt and sets objCommand through the ref parameter. That same adapter
                    // performs the Update below, so both must stay on objConnection.
                    DataTable dt = objDatabase.GetAddUpdateDataTable(objSQLCommand, ref objCommand, objConnection);

                    DataRow row;
                    cRENTERASettings renteraSettings = new cRENTERASettings();
                    bool isNew = false;
                    // No stored row has this ID, so a fresh row is built and the save becomes an
                    // insert.
                    if (dt.Rows.Count == 0)
                    {
                        isNew = true;
                        row = dt.NewRow();
                    }
                    else
                    {
                        row = dt.Rows[0];
                    }

                    if (!string.IsNullOrEmpty(obj.Task_Name))
                    {
                        row["Subject"] = obj.Task_Name;
                    }
                    else { row["Subject"] = ""; }
                    if (obj.objResponsible != null)
                    {
                        row["Assignto"] = obj.objResponsible.Name;
                    }
                    else
                    {
                        // The placeholder written when the task has no responsible person.
                        row["Assignto"] = "kNotAssigned";
                    }

                    row["Lane"] = RENTERAStatic.GetLaneNameByID(obj.LaneID);
                    row["StartDate"] = bs365.cCommonFunctions.GetValidDate((obj.StartDate));
                    row["DueDate"] = bs365.cCommonFunctions.GetValidDate((obj.DueDate));
                    // One timestamp serves both the stored ModifiedDate and obj.ModifiedDate, so
                    // the object and the row carry the same value.
                    DateTime Datetoday = DateTime.Now;
                    row["ModifiedDate"] = Datetoday;
                    row["TimeLogging"] = obj.TimeList;
                    row["TaskStatus"] = obj.TaskStatus;
                    row["Priority"] = obj.Priority;
                    row["CompletedInPercent"] = obj.CompletedInpercent;
                    row["DateCompleted"] = bs365.cCommonFunctions.GetValidDate((obj.DateCompleted));
                    row["TotalworkInHrs"] = obj.TotalworkInHrs;
                    row["ActualworkInHrs"] = obj.ActualworkInHrs;
                    row["Completed"] = obj.Completed;
                    // When UpdateTaskWithoutHTMLBody is set, TaskDescription is not touched, so an
                    // existing row keeps its stored HTML.
                    if (!RENTERAStatic.UpdateTaskWithoutHTMLBody)
                    {
                        if (!string.IsNullOrEmpty(obj.HTMLBody))
                        {
                            row["TaskDescription"] = obj.HTMLBody;
                        }
                        else { row["TaskDescription"] = ""; }
                    }
                    row["IsDeleted"] = Convert.ToBoolean(obj.IsDeleted);


                    if (!string.IsNullOrEmpty(bs365.cCommonFunctions.CurrentUser))
                    {
                        row["LastModifiedBy"] = bs365.cCommonFunctions.CurrentUser;
                    }
                    else { row["LastModifiedBy"] = ""; }

                    row["Project"] = obj.Project;
                    row["Sequence"] = obj.Sequence;
                    // Extravalue is written only when an extra field name is configured, the same
                    // condition under which SelectTaskCommand reads it. A null ExtraValue leaves
                    // the stored value unchanged.
                    if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                    {
                        if (obj.ExtraValue != null)
                        {
                            row["Extravalue"] = obj.ExtraValue.Trim();
                        }
                    }

                    // Createdby and DateCreated are set only on insert; updates keep the original
                    // creator and creation date.
                    if (isNew)
                    {

                        if (!string.IsNullOrEmpty(obj.Createdby))
                        {

                            row["Createdby"] = obj.Createdby;
                        }
                        else { row["Createdby"] = ""; }
                        // Stored as local time, while SetDataRowtoTaskObject converts it back with
                        // ToUniversalTime. For example, 10:00 UTC on a machine at UTC+2 is stored
                        // as 12:00.
                        row["DateCreated"] = obj.DateCreated.ToLocalTime();
                        // Only a new row needs adding; an existing row is already in dt, and its
                        // edits are tracked as a modification.
                        dt.Rows.Add(row);
                    }
                    row["TimeLogging"] = obj.TimeList;
                    row["CheckList"] = obj.CheckList;
                    // The adapter sends an insert or an update according to each row's state.
                    objCommand.Update(dt);

                    if (isNew)
                    {
                        // The new ID is read after Update and before the connection closes, on the
                        // same connection that ran the insert.
                        obj.TaskId = objDatabase.GetNewAutoId(objConnection);

                    }

                    objConnection.Close();
                    obj.ModifiedDate = Datetoday;

                    return obj;
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return null;
            }
        }
        /// <summary>
        /// Soft delete: flags the task deleted and restamps its ModifiedDate instead of removing
        /// the row.
        /// </summary>
        public bool DeleteTaskEntries(cTaskProperties obj)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("DeleteTaskEntries", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                bool retValue = false;
                string strSQL = null;
                if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                {
                    // ModifiedDate is set one minute ahead of now, so a later read filtered by
                    // ModifiedDate >= cutoff still includes this row for any cutoff up to that
                    // minute.
                    strSQL = "update tblTasks set  IsDeleted = 'True', ModifiedDate = " + bs365.cCommonFunctions.GetSQLDateFormat(DateTime.Now.AddMinutes(1)) + " where ID = " + obj.TaskId + "";

                }
                else
                {
                    strSQL = "update tblTasks set  IsDeleted = True, ModifiedDate = " + bs365.cCommonFunctions.GetAccessDateFormat(DateTime.Now.AddMinutes(1)) + " where ID = " + obj.TaskId + "";
                }
                int cmdValue = objDatabase.ExecuteCommand(strSQL);
                // The code treats a return of 0 from ExecuteCommand as success; any other value
                // makes the method return false.
                if (cmdValue == 0)
                {
                    retValue = true;
                }
                else
                {
                    retValue = false;
                }
                return retValue;
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is caught here; any other exception type reaches the caller.
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Returns every task not flagged deleted, keyed by TaskId. It returns null when the helper
        /// returns no table, on a failed gate, or on any error.
        /// </summary>
        public Dictionary<int, cTaskProperties> GetallTasksEntries()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetallTasksEntries", "SyvaNia.cDBOperations", "", "")) return null;
            try
            {
                Dictionary<int, cTaskProperties> objList = new Dictionary<int, cTaskProperties>();
                // Arguments trace as: no date filter, no top-1 limit, and true for the last flag,
                // which adds the IsDeleted = False filter. So only live tasks come back; the date
                // argument is unused on this path.
                string strSQLSelect = SelectTaskCommand(DateTime.Now, true, false, true);

                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        for (int i = 0; i < objDT.Rows.Count; i++)
                        {
                            cTaskProperties objProTask = new cTaskProperties();

                            SetDataRowtoTaskObject(objDT.Rows[i], objProTask);
                            // If two rows share an ID, the first one read is kept and the later
                            // one is skipped.
                            if (!objList.ContainsKey(objProTask.TaskId))
                            {
                                objList.Add(objProTask.TaskId, objProTask);
                            }
                        }
                    }
                }
                else
                {
                    // Unlike GetLatestTaskEntries, a missing table gives null here rather than an
                    // empty dictionary.
                    return null;
                }
                return objList;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return null;
            }

        }
        /// <summary>
        /// Returns the task with the highest ID, whether deleted or not.
        /// </summary>
        private cTaskProperties GetNewTask()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetNewTask", "SyvaNia.cDBOperations", "", "")) return null;
            try
            {
                cTaskProperties objProTask = new cTaskProperties();
                // Top 1 with no filters; SelectTaskCommand orders by id descending in this case,
                // so the single row has the largest ID.
                string strSQLSelect = SelectTaskCommand(DateTime.Now, true, true, false);

                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        for (int i = 0; i < objDT.Rows.Count; i++)
                        {
                            SetDataRowtoTaskObject(objDT.Rows[i], objProTask);
                        }
                    }
                    // With zero rows this is a blank cTaskProperties, not null; null comes only
                    // from a missing table, a failed gate or an error.
                    return objProTask;
                }
                return null;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return null;
            }
        }
        /// <summary>
        /// Returns tasks changed since DateModified, or all tasks when IsNewDownload is true,
        /// including rows flagged deleted, keyed by TaskId.
        /// </summary>
        public Dictionary<int, cTaskProperties> GetLatestTaskEntries(DateTime DateModified, bool IsNewDownload)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetLatestTaskEntries", "SyvaNia.cDBOperations", "", "")) return null;
            try
            {
                Dictionary<int, cTaskProperties> objList = new Dictionary<int, cTaskProperties>();
                // The last argument is false, so deleted rows are not filtered out and the soft
                // deletes from DeleteTaskEntries show up in the result.
                string strSQLSelect = SelectTaskCommand(DateModified, IsNewDownload, false, false);

                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        for (int i = 0; i < objDT.Rows.Count; i++)
                        {
                            cTaskProperties objProTask = new cTaskProperties();
                            SetDataRowtoTaskObject(objDT.Rows[i], objProTask);
                            if (!objList.ContainsKey(objProTask.TaskId))
                            {
                                objList.Add(objProTask.TaskId, objProTask);
                            }
                        }
                    }
                }
                // An empty dictionary covers both "no changes" and "helper returned no table";
                // null means a failed gate or an exception.
                return objList;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return null;
            }
        }

        #endregion
        #region RENTERA Local DataBase operations
        /// <summary>
        /// Upsert for one setting: inserts when the key is absent, otherwise delegates to
        /// EditSettings.
        /// </summary>
        public bool AddSettings(string strKey, string strValue)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("AddSettings", "SyvaNia.cDBOperations", "", "")) return false;
            bool retValue = false;
            // CheckSettingsInfo also returns false on a failed gate or an error, and in that case
            // an insert is attempted.
            bool isValid = CheckSettingsInfo(strKey);
            if (!isValid)
            {

                try
                {
                    string strSQL = "INSERT INTO tblSettings([Key],[Value]) Values";
                    if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                    {
                        // The N prefix makes SQL Server read both literals as Unicode strings.
                        strSQL += "(N'" + EscapeSqlValue(strKey) + "',N'" + EscapeSqlValue(strValue) + "')";
                    }
                    else
                    {
                        strSQL += "('" + EscapeSqlValue(strKey) + "','" + EscapeSqlValue(strValue) + "')";
                    }

                    int Value = objDatabase.ExecuteCommand(strSQL);
                    if (Value == 0)
                    {
                        retValue = true;

                    }

                }
                catch (OleDbException ex)
                {
                    bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                    retValue = false;

                }
            }
            else
            {
                retValue = EditSettings(strKey, strValue);
            }
            return retValue;
        }
        /// <summary>
        /// Updates the value of an existing key only and never inserts; AddSettings handles missing
        /// keys. Success follows the same return-0 rule as the other commands.
        /// </summary>
        public bool EditSettings(string strKey, string strValue)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("EditSettings", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                bool retValue = false;
                string strSQL = "";
                if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                {
                    strSQL = "update tblSettings set [Value]=N'" + EscapeSqlValue(strValue) + "'";
                    strSQL = strSQL + " where [Key] =N'" + EscapeSqlValue(strKey) + "'";
                }
                else
                {
                    strSQL = "update tblSettings set [Value]='" + EscapeSqlValue(strValue) + "'";
                    strSQL = strSQL + " where [Key] ='" + EscapeSqlValue(strKey) + "'";
                }
                int cmdValue = objDatabase.ExecuteCommand(strSQL);
                if (cmdValue == 0)
                {
                    retValue = true;
                }
                return retValue;
            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
        public bool DeleteSettings(string key)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("DeleteSettings", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                bool retValue = false;

                // Both dialects share this statement, with no N prefix.
                string strSQL = "delete from tblSettings where [Key] = '" + EscapeSqlValue(key) + "'";
                int cmdValue = objDatabase.ExecuteCommand(strSQL);
                if (cmdValue == 0)
                {
                    retValue = true;
                }
                return retValue;
            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
        /// <summary>
        /// Returns the value stored for the key ID, or an empty string when the key is absent, on a
        /// failed gate, or on an error.
        /// </summary>
        public string GetSettings(string ID)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetSettings", "SyvaNia.cDBOperations", "", "")) return "";
            try
            {
                string key = "";

                string strSQLSelect = "select [Key], [Value] from tblSettings where [Key] = '" + EscapeSqlValue(ID) + "'";

                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        // Column 1 is the value. A direct cast is used, so a DBNull value throws
                        // and the catch returns an empty string.
                        key = (string)objDT.Rows[0][1];
                    }

                }
                return key;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// True only when a row with exactly this key exists.
        /// </summary>
        public bool CheckSettingsInfo(string ID)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CheckSettingsInfo", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                bool settingsExist = false;

                string strSQLSelect = "select [Key], [Value] from tblSettings where [Key] = '" + EscapeSqlValue(ID) + "'";

                DataTable objDT = objDatabase.GetDataTable(strSQLSelect);
                if (objDT != null)
                {
                    if (objDT.Rows.Count > 0)
                    {
                        settingsExist = true;
                    }

                }
                return settingsExist;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, for example it's
        /// becomes it''s. A null value becomes an empty literal.
        /// </summary>
        private string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }

        #endregion


        /// <summary>
        /// Hands the whole array to the helper and returns its result; a failed gate or an
        /// exception gives false.
        /// </summary>
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("excuteSQLCommands", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                return (objDatabase.excuteSQLCommands(SQLCommand));
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objEH = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
        /// <summary>
        /// Uses the two-argument ExecuteCommand, which returns a bool directly instead of the
        /// numeric code; an exception leaves the result false.
        /// </summary>
        public bool excuteSQLCommand(string SQLCommand)
        {
            bool blnretValue = false;
            if (!bs365.cCommonFunctions.LogAndCheck("excuteSQLCommands", "SyvaNia.cDBOperations", "", "")) return blnretValue;
            try
            {
                blnretValue = objDatabase.ExecuteCommand(SQLCommand, true);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objEH = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);

            }
            return blnretValue;
        }
        #region DataBase Maintenance
        /// <summary>
        /// Asks the helper to verify the two tables this class reads and writes, tblSettings and
        /// tblTasks. Only OleDbException is caught.
        /// </summary>
        public bool VerifyDataBase()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("VerifyDataBase", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                List<string> tableNames = new List<string>();
                tableNames.Add("tblSettings");
                tableNames.Add("tblTasks");
                return (objDatabase.VerifyDataBase(tableNames));

            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;

            }
        }
        #endregion
        #region Helper Function
        /// <summary>
        /// Builds the task select shared by the three read methods. An empty string is returned on
        /// a failed gate or an error.
        /// </summary>
        private string SelectTaskCommand(DateTime DateModified, bool IsNewDownload, bool IsTopone, bool IncludeDeleted)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SelectTaskCommand", "SyvaNia.cDBOperations", "", "")) return "";
            try
            {

                string strSQLSelect = "";

                strSQLSelect = "select  ";
                // TOP 1 is accepted by both dialects, and it is paired with the descending ID
                // order added at the end.
                if (IsTopone)
                {
                    strSQLSelect += "top 1 ";
                }

                // Column order is a contract: SetDataRowtoTaskObject reads ID at 0 through
                // DateCreated at 19 by position, so reordering or inserting columns here shifts
                // every mapping.
                strSQLSelect += "  ID, Subject, Assignto, StartDate, DueDate, ModifiedDate, TaskStatus, Priority, ";
                strSQLSelect += " CompletedInPercent, DateCompleted, TotalworkInHrs, ActualworkInHrs, Completed, TaskDescription, ";
                strSQLSelect += " IsDeleted, Createdby, Project,Sequence,Lane,DateCreated";
                // Extravalue becomes index 20 only when an extra field name is set; CheckList and
                // TimeLogging are read by name, so their shifting position does not matter.
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    strSQLSelect += ",Extravalue";
                }
                strSQLSelect += ",CheckList,TimeLogging from tblTasks ";


                // The date filter and the IsDeleted filter each open their own where clause, so
                // only one may be active per call; the callers in this class enable at most one.
                if (!IsNewDownload)
                {
                    if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                    {
                        strSQLSelect += " where ModifiedDate >= " + bs365.cCommonFunctions.GetSQLDateFormat(DateModified) + "";
                    }
                    else
                    {
                        strSQLSelect += " where ModifiedDate >= " + bs365.cCommonFunctions.GetAccessDateFormat(DateModified) + "";
                    }
                }

                // Despite the flag's name, true adds the IsDeleted = False filter and so leaves
                // deleted rows out.
                if (IncludeDeleted)
                {
                    if (objConnType == bs365.cConnectionInfo.DBConnectionType.sqlType)
                    {
                        strSQLSelect += "  where IsDeleted = 'False'";
                    }
                    else
                    {
                        strSQLSelect += "  where IsDeleted = False";
                    }
                }
                if (IsTopone)
                {
                    strSQLSelect += " order by id desc";

                }
                return strSQLSelect;

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return "";
            }
        }
        /// <summary>
        /// Copies one row from the SelectTaskCommand select into objProTask by column position. If
        /// any step throws, the outer catch logs the error and returns, leaving the object filled
        /// only up to that column.
        /// </summary>
        private void SetDataRowtoTaskObject(DataRow objrow, cTaskProperties objProTask)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetDataRowtoTaskObject", "SyvaNia.cDBOperations", "", "")) return;
            try
            {
                objProTask.TaskId = Convert.ToInt32(objrow[0]);
                objProTask.Task_Name = objrow[1].ToString();
                // Only the exact text Not Assigned maps to no responsible person; any other name
                // is looked up through RENTERAStatic.
                if (objrow[2].ToString() != "Not Assigned")
                {
                    objProTask.objResponsible = RENTERAStatic.GetResponsibleObjByName(objrow[2].ToString());
                }
                else
                {
                    objProTask.objResponsible = null;
                }

                // Direct casts: a DBNull date in any of these columns throws and stops the mapping
                // at this point.
                objProTask.StartDate = (DateTime)objrow[3];
                objProTask.DueDate = (DateTime)objrow[4];
                objProTask.ModifiedDate = (DateTime)objrow[5];
                objProTask.TaskStatus = Convert.ToInt32(objrow[6]);
                objProTask.Priority = Convert.ToInt32(objrow[7]);
                objProTask.CompletedInpercent = Convert.ToInt32(objrow[8]);
                objProTask.DateCompleted = (DateTime)objrow[9];
                objProTask.TotalworkInHrs = Convert.ToInt32(objrow[10]);
                objProTask.ActualworkInHrs = Convert.ToInt32(objrow[11]);
                objProTask.Completed = Convert.ToInt32(objrow[12]);
                bs365.cHTMLProcessor objHTMLProcessor = new bs365.cHTMLProcessor();
                bs365.cXMLHelper objXMLData = new bs365.cXMLHelper();
                // Task_Body is plain text made by XML-decoding the stored description and
                // converting the HTML to text, then trimming; HTMLBody keeps the raw stored value.
                string strText = objHTMLProcessor.HTMLtoTextUsingDoc(objXMLData.XMLDecode(objrow[13].ToString()));
                objProTask.Task_Body = strText.Trim();
                objProTask.HTMLBody = objrow[13].ToString();

                objProTask.IsDeleted = Convert.ToBoolean(objrow[14]);

                objProTask.Createdby = objrow[15].ToString();
                // Converts the stored local DateCreated back to UTC, the reverse of the
                // ToLocalTime applied when saving.
                objProTask.DateCreated = Convert.ToDateTime(objrow[19]).ToUniversalTime();
                // The phase is looked up with the status plus one, so TaskStatus 2 calls
                // GetPhase(3).
                objProTask.PhaseId = RENTERAStatic.GetPhase(objProTask.TaskStatus + 1);
                if (objrow[16] != DBNull.Value)
                {
                    objProTask.Project = objrow[16].ToString();
                }
                else
                {
                    objProTask.Project = "";
                }
                // A Sequence value that setSequence cannot handle sets Sequence to 0, and the rest
                // of the mapping continues; DBNull leaves Sequence as it was.
                try
                {
                    if (objrow[17] != DBNull.Value)
                    {
                        objProTask.setSequence(Convert.ToString(objrow[17]));
                    }
                }
                catch
                {
                    objProTask.Sequence = 0;
                }
                if (objrow[18] != DBNull.Value)
                {

                    objProTask.LaneID = RENTERAStatic.GetLaneID(objrow[18].ToString());
                }
                else
                {
                    objProTask.LaneID = 0;
                }

                // Count() counts the characters of the extra field name, so this block runs under
                // the same non-empty condition that made SelectTaskCommand include column 20.
                if (RENTERAStatic.objRENTERASettings.ExtraFieldName.Count() > 0)
                {
                    try
                    {
                        objProTask.ExtraValue = "";
                        if (objrow[20] != DBNull.Value)
                        {
                            objProTask.ExtraValue = objrow[20].ToString().Trim();
                        }
                    }
                    catch { objProTask.ExtraValue = ""; }
                }
                // Read by name because their position depends on whether Extravalue was selected;
                // DBNull leaves the object's current value in place.
                if (objrow["CheckList"] != DBNull.Value)
                {
                    objProTask.CheckList = objrow["CheckList"].ToString();
                }
                if (objrow["TimeLogging"] != DBNull.Value)
                {
                    objProTask.TimeList = objrow["TimeLogging"].ToString();
                }

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return;
            }
        }
        /// <summary>
        /// Verifies the tblExtraField table through the same helper as VerifyDataBase.
        /// </summary>
        public bool VerifyTable(string tableName)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("VerifyTable", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                List<string> tableNames = new List<string>();
                tableNames.Add("tblExtraField");
                return (objDatabase.VerifyDataBase(tableNames));

            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;

            }
        }
        /// <summary>
        /// Runs the given statement and returns true when ExecuteCommand returns 0; an
        /// OleDbException leaves the result false.
        /// </summary>
        public bool CreateTable(string tableSQL)
        {
            bool blnretValue = false;
            if (!bs365.cCommonFunctions.LogAndCheck("CreateTable", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                if (objDatabase.ExecuteCommand(tableSQL) == 0)
                {
                    blnretValue = true;
                }
            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }

            return blnretValue;
        }
        public bool AddExtraValueField()
        {
            bool blnretValue = false;
            if (!bs365.cCommonFunctions.LogAndCheck("AddExtraValueField", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                // The column is created as ShortText, since a task's extra value is a name.
                if (objDatabase.AddNewFields("tblTasks", "Extravalue", bs365.cCommonFunctions.MSAccessDatabaseType.ShortText, objConnType))
                {
                    blnretValue = true;
                }
            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }

            return blnretValue;
        }
        /// <summary>
        /// Drops the Extravalue column from tblTasks with the same type and dialect used to add it;
        /// true only when the helper reports success.
        /// </summary>
        public bool DeleteExtraValueField()
        {
            bool blnretValue = false;
            if (!bs365.cCommonFunctions.LogAndCheck("DeleteExtraValueField", "SyvaNia.cDBOperations", "", "")) return false;
            try
            {
                if (objDatabase.DeleteColumn("tblTasks", "Extravalue", bs365.cCommonFunctions.MSAccessDatabaseType.ShortText, objConnType))
                {
                    blnretValue = true;
                }

            }
            catch (OleDbException ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }

            return blnretValue;
        }
        #endregion
    }
    #endregion
}
