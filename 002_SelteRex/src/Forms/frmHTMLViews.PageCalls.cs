/*
 * Hosts a Kanban board page in the form's webKanban browser and passes ticket data between that
 * page and the Outlook post items in LORDEVOFolder. The page calls the public methods through
 * ObjectForScripting, which timStartup_Tick and InitialiseWebRENTERA set to this form. The page
 * fetches settings and tasks as JSON and posts its edits back as JSON, and the host pushes
 * single-task changes and caption texts through InvokeScript. dicTasks, keyed by numeric ticket
 * ID, is the shared cache: UpdateBoardTask, TicketPhaseChange and DeleteTicket keep it in step
 * with Outlook. While CheckIsExpired reports Evaluation or NotAuthenticated, the page gets an
 * empty task list and its edits are dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Web.Script.Serialization;

using Microsoft.Office.Interop.Outlook;

using bs365;
using SyvaNia;
using LORDEVOCommonCodes;

using Exception = System.Exception;

namespace SelteRex.Forms
{
    public partial class frmHTMLViews : Form
    {
        #region Public methods

        /// <summary>
        /// Entry point for page script. If LogAndCheck fails or an error escapes, it returns an
        /// empty string, not the "[]" that getSettingJson returns. Errors are passed to
        /// cErrorHandling.
        /// </summary>
        public string GetSettingsJsonFromJS()
        {
            if (!cCommonFunctions.LogAndCheck("getSettingsJson", "SelteRex.frmHTMLView", "", "")) return "";

            try
            {
                string strResult = getSettingJson();
                return strResult;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// The result is RENTERAStatic.objRENTERASettings, not objCommonSettings; objCommonSettings
        /// being non-null only gates the work. It returns "[]" when that object is null, when
        /// LogAndCheck fails or when anything throws, including reading LORDEVOFolder.EntryID.
        /// </summary>
        private string getSettingJson()
        {
            if (!cCommonFunctions.LogAndCheck("getSettingJson", "SelteRex.frmHTMLView", "", "")) return "[]";

            try
            {
                string strResult = "";

                if (cCommonVariables.objCommonSettings != null)
                {
                    // The folder id and the multi-user LORDEVO flags are set just before serializing,
                    // so the page always gets them with the settings.
                    SyvaNia.RENTERAStatic.objOLSettings.strfolderEntryId = LORDEVOFolder.EntryID;
                    SyvaNia.RENTERAStatic.objRENTERASettings.IsSingleUser = false;
                    SyvaNia.RENTERAStatic.objRENTERASettings.IsLORDEVO = true;
                    JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                    // Raising the limit to int.MaxValue keeps a large settings object from going
                    // over the serializer's default maximum length and throwing.
                    jsonSerializer.MaxJsonLength = int.MaxValue;
                    strResult = jsonSerializer.Serialize(SyvaNia.RENTERAStatic.objRENTERASettings);
                }
                else
                {
                    strResult = "[]";
                }

                return strResult;
            }
            catch
            {
                return "[]";
            }
        }
        /// <summary>
        /// Entry point for the page's task list. When CheckIsExpired is true, the page gets "[]"
        /// and the board stays empty. A failed LogAndCheck or an error gives an empty string
        /// instead.
        /// </summary>
        public string GetTaskJsonFromJS()
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskJsonFromJS", "SelteRex.frmHTMLView", "", "")) return "";

            try
            {
                if (!CheckIsExpired())
                {

                    return getTasksJSON();
                }
                return "[]";
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Returns true only for RegStatus Evaluation or NotAuthenticated, and false for every
        /// other status. A failed LogAndCheck or an exception also returns false. Callers read
        /// false as not expired, so in those cases tasks still load and OLPostChanges still applies
        /// page edits.
        /// </summary>
        private bool CheckIsExpired()
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskJsonFromJS", "SelteRex.frmHTMLView", "", "")) return false;

            try
            {
                cCommonFunctions.RegStatus RegS = RENTERAStatic.objRENTERASettings.RegOLS;

                if (RegS == cCommonFunctions.RegStatus.Evaluation || RegS == cCommonFunctions.RegStatus.NotAuthenticated)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Serializes the values of dicTasks as one JSON array. A null or empty dictionary gives
        /// "[]", and so does any exception.
        /// </summary>
        private string getTasksJSON()
        {
            if (!cCommonFunctions.LogAndCheck("getTasksJSON", "SelteRex.frmHTMLView", "", "")) return "[]";

            try
            {
                string strResult = "";
                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                jsonSerializer.MaxJsonLength = int.MaxValue;

                if (dicTasks != null)
                {
                    if (dicTasks.Values.Count > 0)
                    {
                        strResult = jsonSerializer.Serialize(dicTasks.Values);
                        // Any < or > left in the serialized text is replaced by its HTML entity
                        // before the string reaches the page.
                        strResult = strResult.Replace("<", "&lt;").Replace(">", "&gt;");
                    }
                    else
                    {
                        strResult = "[]";
                    }
                }
                else
                {
                    strResult = "[]";
                }
                // Enabling timDelay schedules timDelay_Tick, which sends the caption texts after
                // the task list has been handed over. This also happens on the empty-list path,
                // but not when an exception is thrown.
                timDelay.Enabled = true;
                return strResult;
            }
            catch
            {
                return "[]";
            }
        }

        /// <summary>
        /// Builds a cTaskProperties from a cTicket and applies it to dicTasks and to the page in
        /// one step. A ticket with an empty TicketID is ignored. When
        /// RENTERAStatic.IsPhaseOrLaneChanged is set, the task is built but not applied;
        /// LoadSettingsandTasks reloads the whole board instead.
        /// </summary>
        public void UpdateBoardTask(cTicket objticket, bool IsDeleted)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateBoardTask", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                if (string.IsNullOrEmpty(objticket.TicketID))
                {
                    return;
                }

                cTaskProperties Task = new cTaskProperties();
                cHTMLProcessor objHTMLProcessor = new cHTMLProcessor();
                Task.IsDeleted = IsDeleted;
                // The lane comes from the ticket custom property named by FieldName. For an
                // option-type extra field, the raw value is mapped as it is. Otherwise an empty
                // value is first replaced by the language's default responsible text, so an unset
                // field maps to the same lane as that text.
                if (IsLaneEnabled)
                {
                    string StrFieldValue = "";
                    // If the key is absent, TryGetValue sets StrFieldValue to null, and the
                    // branches below then receive null or the default text.
                    objticket.CustomProperties.TryGetValue(FieldName, out StrFieldValue);
                    
                    if (IsOptionTypeExtraField)
                    {

                        Task.LaneID = SyvaNia.RENTERAStatic.GetLaneID(StrFieldValue);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(StrFieldValue))
                        {
                            StrFieldValue = LORDEVOCommonCodes.cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                        }
                        Task.LaneID = RENTERAStatic.GetLaneID(StrFieldValue);
                    }
                }

                Task.DueDate = objticket.DueDate;
                Task.StartDate = objticket.DateCreated;
                // ExtraValue is resolved in two steps: the caller's FullName gives an ID, and that
                // ID gives the stored value.
                Task.ExtraValue = RENTERAStatic.GetExtraValue(RENTERAStatic.GetExtraValueIDByName(((cCaller)objticket.Caller).FullName));
                Task.Project = RENTERAStatic.GetProjectNameByID(objticket.ProblemType.ID);
                Task.objResponsible = RENTERAStatic.GetResponsibleObj(objticket.Responsible.ID);
                // When no phase matches TicketStatus, PhaseId keeps the value a new
                // cTaskProperties starts with.
                if (RENTERAStatic.GetPhaseByName(objticket.TicketStatus)!=null)Task.PhaseId = RENTERAStatic.GetPhaseByName(objticket.TicketStatus).ID;
                Task.Priority = RENTERAStatic.GetKTMHTMLPeriortyID(objticket.TicketPriority);
                Task.Task_Body = objHTMLProcessor.HTMLtoTextUsingDoc(objticket.HTMLDescription);
                
                
                string strSubject = "";
                if (!string.IsNullOrEmpty(objticket.Subject))
                {
                    strSubject = objticket.Subject;
                }
                // A non-numeric TicketID makes Convert.ToInt32 throw; the handler below logs it,
                // and neither dicTasks nor the page changes. The name gets the ID as a prefix:
                // ticket "42" with subject "Printer" gives "42 : Printer", and an empty subject
                // gives "42 : ".
                Task.TaskId = Convert.ToInt32(objticket.TicketID);
                strSubject = Task.TaskId.ToString() + " : " + strSubject;
                Task.Task_Name = strSubject;
                Task.Sequence = objticket.KanbanSequence;


                // This check comes after the task is built but before dicTasks is touched, so a
                // full reload replaces the cache rather than patching it.
                if (RENTERAStatic.IsPhaseOrLaneChanged)
                {
                    LoadSettingsandTasks();
                    return;
                }


                // There are three cases. A known ID that is not deleted is replaced, and a known
                // ID that is deleted is removed. An unknown ID is added, whatever IsDeleted holds.
                if (dicTasks.ContainsKey(Task.TaskId))
                {
                    if (!Task.IsDeleted)
                    {
                        dicTasks[Task.TaskId] = Task;
                    }
                    else
                    {
                        dicTasks.Remove(Task.TaskId);
                    }
                }
                else
                {
                    dicTasks.Add(Task.TaskId, Task);
                }


                JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                jsonSerializer.MaxJsonLength = int.MaxValue;

                string jsonString = jsonSerializer.Serialize(Task);
                // The task is wrapped in brackets because AddUpdateTask receives it as an array.
                // IsDeleted goes to the page as part of the serialized task.
                jsonString = "[" + jsonString + "]";
                NewEditDeleteTasks(jsonString);
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Does nothing when the JSON is empty or the browser has no document yet. The loaded page
        /// must define AddUpdateTask.
        /// </summary>
        private void NewEditDeleteTasks(string TaskJSON)
        {
            if (!cCommonFunctions.LogAndCheck("NewEditDeleteTasks", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                if (!string.IsNullOrEmpty(TaskJSON) && webKanban.Document != null)
                {
                    webKanban.Document.InvokeScript("AddUpdateTask", new object[] { TaskJSON });
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Receives board edits as JSON from the page. In the expired state the edits are dropped,
        /// and empty text is ignored.
        /// </summary>
        public void OLPostChanges(string jsonText)
        {
            if (!cCommonFunctions.LogAndCheck("OLPostChanges", "SelteRex.frmHTMLView", "", "")) return;

            try
            {
                if (CheckIsExpired())
                {
                    return;
                }

                if (!string.IsNullOrEmpty(jsonText))
                {
                    JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                    Dictionary<string, object> objDic = jsonSerializer.Deserialize<Dictionary<string, object>>(jsonText);
                    // Every message needs "RENTERATask" and "ChangeType". A ChangeType that is not
                    // listed below is ignored.
                    Dictionary<string, object> objDicActionInfo = (Dictionary<string, object>)objDic["RENTERATask"];

                    string ChangeType = objDic["ChangeType"].ToString();
                    // Open and Remove use only the task's ID. New, Change and PercDoneChange pass
                    // the whole task dictionary on. A missing key throws KeyNotFoundException,
                    // which the handler below logs.
                    switch (objDic["ChangeType"].ToString())
                    {
                        case "New":
                            NewTicket(objDicActionInfo);
                            break;
                        case "Open":
                            OpenTicket(objDicActionInfo["ID"].ToString());
                            break;
                        case "Remove":
                            DeleteTicket(objDicActionInfo["ID"].ToString());
                            break;
                        case "Change":
                            TicketPhaseChange(objDicActionInfo, false);
                            break;
                        case "PercDoneChange":
                            TicketPhaseChange(objDicActionInfo, true);
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Applies a moved or edited card to its Outlook post and to the cached task. The post is
        /// found by ID. If dicTasks has no entry for that ID, the dictionary indexer throws, and
        /// the handler logs it without saving anything.
        /// </summary>
        private void TicketPhaseChange(Dictionary<string, object> objDicActionInfo, bool IsPercentChanged)
        {
            try
            {
                int TicketID = Convert.ToInt32(objDicActionInfo["ID"].ToString());
                cTicket objTicket = new cTicket();

                objTicket.TicketID = TicketID.ToString();
                cOutlookCode objOLCode = new cOutlookCode();
                _PostItem PItem = objTicket.GetPostItem();
                if (PItem != null)
                {
                    cTaskProperties Task = dicTasks[TicketID];
                    if (Task != null)
                    {
                        // The page's fields are copied onto the cached task first, so every step
                        // below works from the page's values.
                        Task.SetTaskFromJSObject(objDicActionInfo, false);

                        if (IsPercentChanged)
                        {

                            // Percent rule: a task in phase 1 with any progress, or a task in
                            // phase 3 below 100 percent, moves to phase 2 with status "1". For
                            // example, phase 3 at 80 percent becomes phase 2, and phase 1 at 0
                            // percent stays where it is.
                            if (Task.PhaseId == 1 && Task.CompletedInpercent > 0)
                            {
                                Task.setPhaseID("2");
                                Task.setTaskStatus("1");
                            }
                            else if (Task.PhaseId == 3 && Task.CompletedInpercent != 100)
                            {
                                Task.setPhaseID("2");
                                Task.setTaskStatus("1");
                            }
                        }

                        if (!string.IsNullOrEmpty(Task.Project))
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "Problem Type", Task.Project);
                        }

                        if (Task.objResponsible != null)
                        {
                            // The name written comes from the payload's _ResponsibleName text.
                            // objResponsible only decides whether it is written.
                            objOLCode.setOutlookItemUserPrperty(PItem, "Responsible", objDicActionInfo["_ResponsibleName"].ToString());
                        }



                        PItem.Importance = RENTERAStatic.GetOutlookPriority(Task.Priority);

                        // Year 4501 is the date NewTicket uses when no date is given, so here it
                        // counts as no date and the stored value is kept.
                        if (Task.StartDate.Year != 4501)
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "Created at", Task.StartDate, OlUserPropertyType.olDateTime);
                        }

                        // The due date is written only when it is a real date and falls after the
                        // item's TaskStartDate, or the item has no start date. Otherwise the stored value stays.
                        if (Task.DueDate.Year != 4501 && (PItem.TaskStartDate.Year == 4501 || Task.DueDate > PItem.TaskStartDate))
                        {
                            //if  its year 4501 dont update the date
                            objOLCode.setOutlookItemUserPrperty(PItem, "Date due", Task.DueDate, OlUserPropertyType.olDateTime);
                        }
                        if (RENTERAStatic.objRENTERASettings.objConnectionInfo != null)
                        {
                            // For a Dynamics connection only, TaskStatus is passed through
                            // setintStatus.
                            if (RENTERAStatic.objRENTERASettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.Dynamics)
                            {
                                Task.TaskStatus = RENTERAStatic.setintStatus(Task.TaskStatus);
                            }
                        }
                        // The status written to Outlook and the PhaseId kept in the dictionary
                        // both come from the payload's PhaseID, unless the percent logic set the phase.
                        if (!IsPercentChanged)
                        {
                            Task.PhaseId = Convert.ToInt32(objDicActionInfo["PhaseID"]);
                        }
                        // The stored Ticket Status is the phase returned by GetPhaseByID for the
                        // final PhaseId.
                        objOLCode.setOutlookItemUserPrperty(PItem, "Ticket Status", RENTERAStatic.GetPhaseByID(Task.PhaseId));
                        // _Sequence is parsed through GetSafeDouble. LaneID is converted directly,
                        // so a missing or non-numeric value throws here, before anything is saved.
                        Task.Sequence = Convert.ToDouble(cCommonFunctions.GetSafeDouble(objDicActionInfo["_Sequence"].ToString()));
                        Task.LaneID = Convert.ToInt32(objDicActionInfo["LaneID"]);

                        // FHDKTMSequence is the same property that UpdateSequenceOfTasks later
                        // compares against.
                        objOLCode.setOutlookItemUserPrperty(PItem, "FHDKTMSequence", Task.Sequence, OlUserPropertyType.olNumber);
                        PItem.Save();
                        // The sync callback is created only after Save, so it gets the item with
                        // all the properties set above.
                        cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.save, ref PItem, false, true);


                    }
                    // The COM reference is released whether or not a task was found in the
                    // dictionary.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false, "");
            }
        }
        /// <summary>
        /// Sets phase, sequence and lane from plain values rather than from a page payload. It
        /// works only while LORDEVOFolder is set.
        /// </summary>
        private void TicketPhaseChange(string TicketID, int PhaseId, double Sequence, int LaneID)
        {
            if (!cCommonFunctions.LogAndCheck("TaskPhaseChange", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                if (LORDEVOFolder != null)
                {
                    cTicket objTicket = new cTicket();
                    objTicket.TicketID = TicketID;
                    _PostItem PItem = objTicket.GetPostItem();
                    if (PItem != null)
                    {
                        cOutlookCode objOLCode = new cOutlookCode();
                        objOLCode.setOutlookItemUserPrperty(PItem, "Ticket Status", RENTERAStatic.GetPhaseByID(PhaseId));
                        // The lane field is written only when more than one lane is configured and
                        // the lane ID has a non-empty name.
                        if (RENTERAStatic.objRENTERASettings.Lanes.Count() > 1 && RENTERAStatic.GetLaneNameByID(LaneID).Count() > 0)
                        {
                            string StrFieldValue = RENTERAStatic.GetLaneNameByID(LaneID);
                            // The default responsible text is stored as an empty value. This is
                            // the reverse of UpdateBoardTask, which turns an empty field into that
                            // text.
                            if (StrFieldValue == LORDEVOCommonCodes.cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE)
                            {
                                StrFieldValue = "";
                            }
                            objOLCode.setOutlookItemUserPrperty(PItem, FieldName, StrFieldValue);
                        }
                        objOLCode.setOutlookItemUserPrperty(PItem, "FHDKTMSequence", Sequence, OlUserPropertyType.olNumber);
                        PItem.Save();



                        // code to load ticket properties in taskdictionary
                        int TaskID = Convert.ToInt32(TicketID);
                        // Only an existing cache entry is updated; an unknown ID is not added to
                        // dicTasks.
                        if (dicTasks.ContainsKey(TaskID))
                        {
                            cTaskProperties Task = dicTasks[TaskID];
                            Task.PhaseId = PhaseId;
                            Task.Sequence = Sequence;
                            Task.LaneID = LaneID;
                        }
                        cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.save, ref PItem, false, true);

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Removes a ticket from Outlook, the sync target and the cache. It works only while
        /// LORDEVOFolder is set.
        /// </summary>
        private void DeleteTicket(string TicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTask", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                if (LORDEVOFolder != null)
                {
                    cTicket objTicket = new cTicket();
                    objTicket.TicketID = TicketID;
                    _PostItem PItem = objTicket.GetPostItem();
                    if (PItem != null)
                    {
                        // ReadFromOutlook reloads TicketID from the item itself, and only a
                        // positive ID goes on to be deleted.
                        objTicket.ReadFromOutlook(PItem, false, "deleteing from Kanban Board");
                        int intID = Convert.ToInt32(objTicket.TicketID);
                        if (intID > 0)
                        {
                            // Order: the ticket's subfolder is cleared, then the delete sync
                            // message is created while the item still exists. After that,
                            // objAddin.IgnoreDeleteEvent is set before Delete runs, and the cache
                            // entry goes last.
                            cOutput.ClearSubFolder(objTicket.TicketID);
                            cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.delete, ref PItem, false, false);
                            objAddin.IgnoreDeleteEvent = true;
                            PItem.Delete();
                            if (dicTasks.ContainsKey(intID))
                            {
                                dicTasks.Remove(intID);
                            }
                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Opens the ticket's post in an Outlook window. It works only while LORDEVOFolder is set.
        /// </summary>
        private void OpenTicket(string TicketID)
        {
            if (!cCommonFunctions.LogAndCheck("OpenTask", "SelteRex.frmHTMLView", "", "")) return;

            try
            {
                if (LORDEVOFolder != null)
                {
                    cTicket objTicket = new cTicket();
                    objTicket.TicketID = TicketID;
                    _PostItem PItem = objTicket.GetPostItem();
                    if (PItem != null)
                    {
                        PItem.Display();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                    }
                    else
                    {
                        // When no post exists, the user is told, and UpdateBoardTask runs with
                        // IsDeleted true. That call is built from a ticket that holds only its ID.
                        // Errors in this method are swallowed without being logged.
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGITEMMOVEDORDELETE.Replace("[PRODUCT]", "Folder HelpDesk"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        UpdateBoardTask(objTicket, true);
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Turns a new card's dictionary into arguments for NewTicketOutlook. Names are mapped to
        /// IDs. A missing _ExtraValue key or an unmatched responsible name leaves the ID at 0.
        /// </summary>
        private void NewTicket(Dictionary<string, object> objDicActionInfo)
        {
            if (!cCommonFunctions.LogAndCheck("NewTaskSplit", "SelteRex.frmHTMLView", "", "")) return;

            try
            {
                int intResponsibleID = 0;
                int intProject = 0;
                int intExtraValue = 0;
                int intPhaseId = 0;
                int intLaneID = 0;
                double intSeq = 0;

                OlImportance importance = OlImportance.olImportanceNormal;
                intProject = SyvaNia.RENTERAStatic.GetProjectIDByName(objDicActionInfo["_Category1"].ToString());
               
                intLaneID = cCommonFunctions.ConvertStringToInteger(objDicActionInfo["LaneID"].ToString());
                intPhaseId = cCommonFunctions.ConvertStringToInteger(objDicActionInfo["PhaseID"].ToString());
                if (objDicActionInfo.ContainsKey("_ExtraValue"))
                {
                    intExtraValue = RENTERAStatic.GetExtraValueIDByName(objDicActionInfo["_ExtraValue"].ToString());
                }
                string responsible = objDicActionInfo["_ResponsibleName"].ToString();

                cResponsibleProps objResponsibleProps = SyvaNia.RENTERAStatic.GetResponsibleByName(objDicActionInfo["_ResponsibleName"].ToString());
                if (objResponsibleProps != null)
                {
                    intResponsibleID = objResponsibleProps.ID;
                }

                intSeq = cCommonFunctions.ConvertStringToDouble(objDicActionInfo["_Sequence"].ToString());

                // The priority lookup has its own try, so a bad _Importance value falls back to
                // normal importance instead of cancelling the new ticket.
                try
                {
                    importance = SyvaNia.RENTERAStatic.GetPriorityByHTMLID(cCommonFunctions.ConvertStringToInteger(objDicActionInfo["_Importance"].ToString()));
                }
                catch
                {
                    importance = OlImportance.olImportanceNormal;
                }
                string startDate = "";
                // The start_date and end_date keys must exist, or the indexer throws. A null value
                // is accepted, and a null or empty value becomes 4501-01-01.
                if (objDicActionInfo["start_date"] != null)
                {
                    startDate = objDicActionInfo["start_date"].ToString();
                }
                string dueDate = "";
                if (objDicActionInfo["end_date"] != null)
                {
                    dueDate = objDicActionInfo["end_date"].ToString();
                }
               // For a null "text", Convert.ToString returns an empty string, which is then passed
               // through IsString.
               string strSubject = cCommonFunctions.IsString(Convert.ToString(objDicActionInfo["text"]));
               NewTicketOutlook(intPhaseId, intProject, intResponsibleID, intExtraValue, importance,
                   intLaneID,  intSeq, responsible, strSubject,
                   string.IsNullOrEmpty(startDate) ? new DateTime(4501, 1, 1) : Convert.ToDateTime(startDate),
                   string.IsNullOrEmpty(dueDate) ? new DateTime(4501, 1, 1) : Convert.ToDateTime(dueDate));

                
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Creates a post in LORDEVOFolder, fills its user properties and opens it in an inspector
        /// window. This method never calls Save on the new item.
        /// </summary>
        private void NewTicketOutlook(int phaseID, int IncidentId, int ResponsibleID, int CallerId,
            OlImportance priority, int LaneID, double intSeq, string responsible, string strSubject,
            DateTime startDate, DateTime dueDate  )
        {
            if (!cCommonFunctions.LogAndCheck("NewTaskOutlook", "SelteRex.frmHTMLView", "", "")) return;

            try
            {
                if (LORDEVOFolder != null)
                {
                    Microsoft.Office.Interop.Outlook.PostItem PItem = LORDEVOFolder.Items.Add(OlItemType.olPostItem) as PostItem;
                    if (PItem != null)
                    {
                        cOutlookCode objOLCode = new cOutlookCode();
                        PItem.Importance = priority;
                        
                        objOLCode.setOutlookItemUserPrperty(PItem, "Ticket Status", RENTERAStatic.GetPhaseByID(phaseID));

                        // An ID of 0 is what NewTicket leaves when nothing matched, and in that
                        // case the property is skipped.
                        if (IncidentId != 0)
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "Problem Type", SyvaNia.RENTERAStatic.GetProjectNameByID(IncidentId));
                        }
                        if (ResponsibleID != 0)
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "Responsible", responsible);
                        }
                        if (CallerId != 0)
                        {
                            string strCallerName = RENTERAStatic.GetExtraValue(CallerId);
                            objOLCode.setOutlookItemUserPrperty(PItem, "Caller name", strCallerName);
                            // Email, phone and category are copied only when the caller's name is
                            // a key in the common settings' Callers list.
                            if ( LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(strCallerName ))
                            {
                                cCaller updatedCaller = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList[strCallerName];
                               objOLCode.setOutlookItemUserPrperty(PItem, "Caller email", updatedCaller.Email);
                               objOLCode.setOutlookItemUserPrperty(PItem, "Caller phone", updatedCaller.Telephone);
                               objOLCode.setOutlookItemUserPrperty(PItem, "Caller category", updatedCaller.Category);
                            }
                        }

                        if (startDate.Year != 4501)
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "Created at", startDate, OlUserPropertyType.olDateTime);
                        }

                        if (dueDate.Year != 4501)
                        {
                            //if  its year 4501 dont update the date
                            objOLCode.setOutlookItemUserPrperty(PItem, "Date due", dueDate, OlUserPropertyType.olDateTime);
                        }
                        if (LaneID != 0)
                        {
                            // As in the other TicketPhaseChange overload, the lane field is
                            // written only when more than one lane is configured.
                            if (RENTERAStatic.objRENTERASettings.Lanes.Count() > 1)
                            {
                                objOLCode.setOutlookItemUserPrperty(PItem, this.FieldName, RENTERAStatic.GetLaneNameByID(LaneID));
                            }
                        }
                        objOLCode.setOutlookItemUserPrperty(PItem, "FHDKTMSequence", intSeq, OlUserPropertyType.olNumber);

                        ((Microsoft.Office.Interop.Outlook._Inspector)PItem.GetInspector).Display();
                        // The subject is set once the window shows: the help desk pane is created
                        // only for a new post whose subject is still empty.
                        PItem.Subject = strSubject;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }



        #endregion
        /// <summary>
        /// Page entry that saves a card's order value. It runs at most 100 times, counted by
        /// MaxTaskUpdateCounter; after that, calls do nothing. Errors are swallowed.
        /// </summary>
        public void UpdateSequenceOfTasks(string TicketID, string Sequence)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateSequenceOfTasks", "SelteRex.frmHTMLView", "", "")) return;

            try
            {
                if (MaxTaskUpdateCounter < 100)
                {
                    MaxTaskUpdateCounter++;
                    // Invariant culture makes "1.5" parse as 1.5 under every system locale.
                    double dblSequence = Convert.ToDouble(Sequence, System.Globalization.CultureInfo.InvariantCulture);
                    cTicket objTicket = new cTicket();

                    objTicket.TicketID = TicketID;
                    _PostItem PItem = objTicket.GetPostItem();
                    if (PItem != null)
                    {
                        cOutlookCode objOLCode = new cOutlookCode();
                        double dblDBSequence = objOLCode.getOutlookItemUserPropety(PItem, "FHDKTMSequence", dblSequence, OlUserPropertyType.olNumber);
                        // The post is saved only when the stored sequence differs, which avoids a
                        // save for a card whose order has not changed.
                        if (dblDBSequence != dblSequence)
                        {
                            objOLCode.setOutlookItemUserPrperty(PItem, "FHDKTMSequence", dblSequence, OlUserPropertyType.olNumber);
                            PItem.Save();
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(PItem);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends four language strings to the page's SetupCaptions. The page reads them by
        /// position, so their order must match the script.
        /// </summary>
        public void SetupLORDEVOCaptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetupLORDEVOCaptions", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                webKanban.Document.InvokeScript("SetupCaptions", new object[] { cCommonVariables.objLang.LNGPROBLEM, cCommonVariables.objLang.LNGSEARCH, cCommonVariables.objLang.LNGSTATUS, cCommonVariables.objLang.LNGINCIDENTVIEW });
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// The timer runs once: it turns itself off before sending the captions.
        /// </summary>
        private void timDelay_Tick(object sender, EventArgs e)
        {
            timDelay.Enabled = false;
            SetupLORDEVOCaptions();
        }

        /// <summary>
        /// Runs once at startup. It suppresses script errors on webKanban and sets this form as its
        /// scripting object, then loads LORDEVOTicketForm.htm from the network path into
        /// webTicketForm.
        /// </summary>
        private void timStartup_Tick(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("timStartup_Tick", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                timStartup.Enabled = false;
                webKanban.ScriptErrorsSuppressed = true;
                webKanban.ObjectForScripting = this;
                // ClearEndSlash removes a trailing slash from the path, so a path that ends in a
                // backslash does not get a doubled separator before the file name.
                string strSrcPath=cCommonFunctions.ClearEndSlash(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);
                webTicketForm.Navigate(strSrcPath + "\\LORDEVOTicketForm.htm");
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Shows the page's loader. A pending RENTERAStatic.strLoaderMsg is shown once and then
        /// cleared. Otherwise the default message about synchronizing all tasks is shown.
        /// </summary>
        private void LoaderShow()
        {
            string loadermsg = RENTERAStatic.objLang.LNGPLEASEWAITSYNCHRONIZINGALLTASKS;
            if (!string.IsNullOrEmpty(RENTERAStatic.strLoaderMsg))
            {
                loadermsg = RENTERAStatic.strLoaderMsg;
                SyvaNia.RENTERAStatic.strLoaderMsg = "";
            }

            webKanban.Document.InvokeScript("ShowLoader", new object[] { loadermsg });
        }

        /// <summary>
        /// If webKanban has been disposed, it is replaced by a new browser with the same two
        /// settings that timStartup_Tick applies.
        /// </summary>
        public void InitialiseWebRENTERA()
        {
            if (!cCommonFunctions.LogAndCheck("InitialiseWebRENTERA", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                if (webKanban.IsDisposed)
                {
                    webKanban = new WebBrowser();
                    webKanban.ScriptErrorsSuppressed = true;
                    webKanban.ObjectForScripting = this;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDDFilter()
        {
            if (!cCommonFunctions.LogAndCheck("SetDDFilter", "KanbanTaskManager.frmHTMLView", "", "")) return;

            try
            {
                string strFilter = "";
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
