/*
 * Reads all items of an Outlook folder in a single SQL-style query through a Redemption MAPI
 * table, and turns each result row into a cTaskProperties entry keyed by its task id. The query
 * lists built-in task columns first, then named custom properties prefixed by strQueryConst, then
 * the columns added by BuldQueryForChecklistAndTimeLogging and an optional extra field. Most
 * values are read back by column position, so the order of the query text and the field indexes
 * must stay in step. On any exception the error goes to cErrorHandling and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using bs365;

namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        /// <summary>
        /// Returns null when LogAndCheck refuses or an exception is thrown. Returns an empty
        /// dictionary when the query yields nothing or no rows.
        /// </summary>
        public Dictionary<int, cTaskProperties> getTasksfromKanBanFolder(Microsoft.Office.Interop.Outlook.MAPIFolder objKanbanFolder)
        {
            if (!cCommonFunctions.LogAndCheck("getTasksfromKanBanFolder", "SyvaNia.cKanBanOutlook", "", "")) return null;
            try
            {
                Dictionary<int, cTaskProperties> objCol = new Dictionary<int, cTaskProperties>();
                // FixUserPropertyIssue is applied to the folder before its Items are handed to the
                // table below.
                FixUserPropertyIssue(objKanbanFolder);

                cTaskProperties taskProp = null;
                // Both loader DLL paths are built from the application base folder, with any
                // trailing slash removed by ClearEndSlash. They are set before new_MAPITable
                // creates the table.
                string dlpath = cCommonFunctions.ClearEndSlash(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                Redemption.RedemptionLoader.DllLocation64Bit = dlpath + "\\AlvaNex64.dll";
                Redemption.RedemptionLoader.DllLocation32Bit = dlpath + "\\AlvaNex.dll";

                Redemption.MAPITable Table = Redemption.RedemptionLoader.new_MAPITable();
                // Binding the folder's Items means ExecSQL below runs against that item
                // collection.
                Table.Item = objKanbanFolder.Items;

                const string entryidSchema = "\"http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81020005\"";
                // These twelve columns are read back as fields(0) through fields(11), in this
                // order.
                string sqlquery = "Select ActualWork," + entryidSchema + " ,Complete, Owner, DateCompleted, DueDate, Importance, StartDate, Subject, Body, Status, TotalWork,  ";
                // The five custom columns starting here are read as fields(12) to fields(16): task
                // id, responsible, phase, lane and project.
                sqlquery += strQueryConst + "KanbanTaskItemId\" ,";
                sqlquery += strQueryConst + "KanbanAssignTO\" ,";
                sqlquery += strQueryConst + "KanbanPhaseId\" ,";
                sqlquery += strQueryConst + "KanbanLaneId\" ,";
                sqlquery += strQueryConst + "KanbanProjectId\" ,";
                // Read back as fields(17), the Sequence value.
                sqlquery += "KanbanTaskSequence, ";
                // Adds checklist and time-log columns through the ref string. They are later read
                // by name, not by position.
                BuldQueryForChecklistAndTimeLogging(ref sqlquery);
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    // The extra field is read back by position as fields(28), so the columns
                    // before it must keep their count.
                    sqlquery += strQueryConst + RENTERAStatic.GetExtraFieldConst() + "\",";
                }
                // These trailing columns are read by name, so their position does not matter.
                sqlquery += "EntryID,KanbanDateCreated,KanbanDateModified,KanbanCreatedBy,CreationTime from Folder ";

                dynamic VarTaskArray = null;
                VarTaskArray = Table.ExecSQL(sqlquery);
                cValidationClient objValidateClient = new cValidationClient();
                if (VarTaskArray != null && (VarTaskArray.RecordCount > 0))
                {
                    while (!VarTaskArray.EOF)
                    {
                        taskProp = new cTaskProperties();
                        taskProp.ActualworkInHrs = GetOutlookItemValue(VarTaskArray.fields(0).Value, ItemDataType.Integer);
                        taskProp.CompletedInpercent = GetOutlookItemValue(VarTaskArray.fields(1).Value, ItemDataType.Percentage);
                        // Completed stays 0 when the value is DBNull or false, and becomes 1 only
                        // when it is true.
                        taskProp.Completed = 0;
                        if (Convert.IsDBNull(VarTaskArray.fields(2).Value) == false)
                        {
                            if (VarTaskArray.fields(2).Value)
                            {
                                taskProp.Completed = 1;
                            }
                        }
                        taskProp.Createdby = GetOutlookItemValue(VarTaskArray.fields(3).Value, ItemDataType.Person);
                        taskProp.DateCompleted = GetOutlookItemValue(VarTaskArray.fields(4).Value, ItemDataType.DateTime);
                        taskProp.DueDate = GetOutlookItemValue(VarTaskArray.fields(5).Value, ItemDataType.DateTime);
                        // When importance is DBNull, Priority keeps its default value.
                        if (Convert.IsDBNull(VarTaskArray.fields(6).Value) == false)
                        {
                            taskProp.Priority = RENTERAStatic.setintPriority(VarTaskArray.fields(6).Value);
                        }

                        taskProp.StartDate = GetOutlookItemValue(VarTaskArray.fields(7).Value, ItemDataType.DateTime);
                        taskProp.Task_Name = GetOutlookItemValue(VarTaskArray.fields(8).Value);
                        taskProp.Task_Body = GetOutlookItemValue(VarTaskArray.fields(9).Value);
                        taskProp.TaskStatus = GetOutlookItemValue(VarTaskArray.fields(10).Value, ItemDataType.Integer);
                        taskProp.TotalworkInHrs = GetOutlookItemValue(VarTaskArray.fields(11).Value, ItemDataType.Integer);
                        taskProp.TaskId = GetOutlookItemValue(VarTaskArray.fields(12).Value, ItemDataType.Integer);
                        taskProp.objResponsible = RENTERAStatic.GetResponsibleObj(GetOutlookItemValue(VarTaskArray.fields(13).Value, ItemDataType.Integer));

                        int stPhase = 0;
                        // Without a cloud connection the phase is derived from status plus one, so
                        // status 2 gives phase 3. A cloud connection takes the KanbanPhaseId
                        // column from fields(14) instead.
                        if (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType != cConnectionInfo.DBConnectionType.CloudData)
                        {
                            stPhase = Convert.ToInt32(taskProp.TaskStatus);
                            stPhase++;
                        }
                        else
                        {
                            stPhase = GetOutlookItemValue(VarTaskArray.fields(14).Value, ItemDataType.Integer);
                        }
                        taskProp.PhaseId = stPhase;

                        taskProp.LaneID = GetOutlookItemValue(VarTaskArray.fields(15).Value, ItemDataType.Integer);

                        taskProp.Project = RENTERAStatic.GetProjectNameByID(GetOutlookItemValue(VarTaskArray.fields(16).Value, ItemDataType.Integer));
                        taskProp.Sequence = GetOutlookItemValue(VarTaskArray.fields(17).Value, ItemDataType.Double);

                        string strChecklist = "";
                        string strTimeLog = "";
                        string schemaCon = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/"; // custom named property       
                        
                        // The loop runs only for counter 0, so only KanbanCheckList0 and
                        // KanbanTimeList0 are read. Each value is appended only when it is
                        // non-empty.
                        for(int CheckListCtr = 0; CheckListCtr < 1; CheckListCtr++)
                        {
                            string tempval = GetOutlookItemValue(VarTaskArray.fields(schemaCon + "KanbanCheckList" + CheckListCtr.ToString()).Value, ItemDataType.String);
                            if (!string.IsNullOrEmpty(tempval))
                            {
                                strChecklist += tempval;
                            }
                            string tempval1 = GetOutlookItemValue(VarTaskArray.fields(schemaCon + "KanbanTimeList" + CheckListCtr.ToString()).Value, ItemDataType.String);
                            if (!string.IsNullOrEmpty(tempval1))
                            {
                                strTimeLog += tempval1;
                            }
                            if (string.IsNullOrEmpty(tempval) && string.IsNullOrEmpty(tempval1))
                            {
                                break;
                            }
                        }
                        taskProp.CheckList = strChecklist;
                        taskProp.TimeList = strTimeLog;

                        // Uses the same condition as query building, so fields(28) is read only
                        // when that column was added.
                        if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                        {
                            taskProp.ExtraValue = RENTERAStatic.GetExtraValue(GetOutlookItemValue(VarTaskArray.fields(28).Value, ItemDataType.Integer));
                        }

                        taskProp.IsDeleted = false;
                        // Rows whose task id is zero or less are not stored. A repeated id
                        // overwrites the earlier entry. The dictionary holds the object reference,
                        // so values set after this point still appear in the stored entry.
                        if (System.Convert.ToInt32(taskProp.TaskId) > 0)
                        {
                            objCol[taskProp.TaskId] = taskProp;
                        }

                        int nIndex = 29; 
                        if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                        {
                            nIndex++;
                        }
                        taskProp.DateCreated = GetOutlookItemValue(VarTaskArray.fields("CreationTime").Value, ItemDataType.DateTime);
                        nIndex++;
                        DateTime dtmCreated = GetOutlookItemValue(VarTaskArray.fields("KanbanDateCreated").Value, ItemDataType.DateTime);
                        DateTime dtm = GetOutlookItemValue(VarTaskArray.fields("KanbanDateModified").Value, ItemDataType.DateTime);

                        // Createdby is set again here from KanbanCreatedBy as a string, replacing
                        // the Owner value read earlier.
                        taskProp.Createdby = GetOutlookItemValue(VarTaskArray.fields("KanbanCreatedBy").Value, ItemDataType.String);
                        taskProp.DateCreated = GetOutlookItemValue(VarTaskArray.fields("CreationTime").Value, ItemDataType.DateTime);

                        // ModifiedDate comes from the KanbanDateModified column read above.
                        taskProp.ModifiedDate = Convert.ToDateTime(dtm);
                        // Advances the recordset. The loop stops when EOF becomes true.
                        VarTaskArray.MoveNext();
                    }
                }
                if (Table != null)
                {
                    // Releases the table's COM object before the collected tasks are returned.
                    Marshal.ReleaseComObject(Table);
                }
                return objCol;
            }
            catch (Exception Ex)
            {
                // StackTrace(1, true) skips this method's own frame and includes file and line
                // information where it is available.
                cErrorHandling objerror = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex, false);
                return null;
            }
        }
    }
}
