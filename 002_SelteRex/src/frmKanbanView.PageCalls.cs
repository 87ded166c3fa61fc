/*
 * Connects the Kanban board page in the webKanban browser control with the ticket post items in
 * the current Outlook folder. The page pulls settings and task lists as JSON through the public
 * methods. It sends user actions back through OLPostChanges, which picks a handler by ChangeType
 * to create, open, delete or move a ticket. Moves and deletions write to the post item, save it,
 * send a sync callback and then update the cached dicTasks dictionary. UpdateBoardTask works in
 * the other direction, turning one changed ticket into a task and pushing it into the page through
 * inCommandChange. timStartup has to fire first, because it makes this form the page's script
 * object and starts the load; each task fetch then re-arms timDelay so the captions follow.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using AddinExpress.OL;
using AddinExpress.MSO;
using bs365;
using System.Collections.Generic;
using SyvaNia;
using LORDEVOCommonCodes;
using System.Web;
using System.Runtime.Serialization.Json;
using Microsoft.Office.Interop.Outlook;
using System.Diagnostics;
using System.Web.Script.Serialization;
using System.Linq;

namespace SelteRex
{
    public partial class frmKanbanView : ADXOlForm
    {
        #region "Events"
        #region GetSettingsJsonFromJS

        /// <summary>
        /// Called from the page script. It returns whatever getSettingJson produces, but turns any
        /// exception into an empty string rather than "[]", so the page can get "" or "[]"
        /// depending on where the call stopped.
        /// </summary>
        public string GetSettingsJsonFromJS()
        {
            // When LogAndCheck returns false, nothing is serialized and the page gets an empty
            // string.
            if (!cCommonFunctions.LogAndCheck("getSettingsJson", "SelteRex.frmKanbanView")) return "";
            try
            {
                var json = getSettingJson();
                return json;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }

        }

        /// <summary>
        /// Serializes the shared objRENTERASettings object to JSON, or returns "[]" when the common
        /// settings are not loaded or anything throws.
        /// </summary>
        private string getSettingJson()
        {
            if (!cCommonFunctions.LogAndCheck("getSettingJson", "SelteRex.frmKanbanView")) return "[]";
            try
            {
                string settingsJson = "";
                if (cCommonVariables.objCommonSettings != null)
                {
                    // Records the EntryID of the folder the active explorer is showing, so the
                    // settings refer to the folder the board was opened on. This call throws if
                    // there is no active explorer, and the catch below then returns "[]".
                    SyvaNia.RENTERAStatic.objOLSettings.strfolderEntryId = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder.EntryID;

                    var JSS = new JavaScriptSerializer();
                    // Raising MaxJsonLength to Int32.MaxValue lets large settings serialize; at
                    // the serializer's smaller default length they would throw.
                    JSS.MaxJsonLength = Int32.MaxValue;
                    // IsSingleUser is forced to false on the shared settings object itself just
                    // before it is serialized, so the page always receives false. Other readers of
                    // objRENTERASettings see the change too.
                    SyvaNia.RENTERAStatic.objRENTERASettings.IsSingleUser = false;
                    settingsJson = JSS.Serialize(SyvaNia.RENTERAStatic.objRENTERASettings);
                }
                else
                {
                    settingsJson = "[]";
                }

                return settingsJson;

            }
            catch
            {
                // The bare catch hides the exception and gives the page an empty JSON array, so
                // the page still gets text it can parse.
                return "[]";
            }
        }

        #endregion
        #region GetTaskJsonFromJS


        /// <summary>
        /// Called from the page script to get the task list. It returns "[]" when the registration
        /// status counts as expired and an empty string when LogAndCheck fails or an exception
        /// occurs.
        /// </summary>
        public String GetTaskJsonFromJS()
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskJsonFromJS", "SelteRex.frmKanbanView")) return "";
            try
            {


                if (!CheckIsExpired())
                {
                    return getTasksJSON();
                }
                return "[]";

            }
            catch (System.Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }

        }

        /// <summary>
        /// Returns true only for the two registration states RegExpiredorNotValid and
        /// ExperationPeriodended; every other RegOLS value counts as valid. If reading the status
        /// throws, it returns false, so a failure here does not block the board.
        /// </summary>
        private bool CheckIsExpired()
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskJsonFromJS", "SelteRex.frmKanbanView")) return false;
            try
            {
                cCommonFunctions.RegStatus RS = RENTERAStatic.objRENTERASettings.RegOLS;
                if (RS == cCommonFunctions.RegStatus.RegExpiredorNotValid || RS == cCommonFunctions.RegStatus.ExperationPeriodended)
                {
                    return true;
                }
                return false;

            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Serializes the values of dicTasks as a JSON array. A null or empty dictionary gives
        /// "[]".
        /// </summary>
        private string getTasksJSON()
        {
            if (!cCommonFunctions.LogAndCheck("getTasksJSON", "SelteRex.frmKanbanView")) return "[]";
            try
            {
                string tasksJSON = ("");
                var JSS = new JavaScriptSerializer();
                // Same length limit as in getSettingJson, needed because a board can hold many
                // tasks with long bodies.
                JSS.MaxJsonLength = Int32.MaxValue;

                if (this.dicTasks != null)
                {

                    if (this.dicTasks.Values.Count > 0)
                    {
                        tasksJSON = JSS.Serialize(this.dicTasks.Values);
                        // Angle brackets in the serialized tasks are replaced with HTML entities
                        // before the string reaches the page script, so ticket text is shown as
                        // text rather than read as markup. For example, a subject "a<b>" reaches
                        // the page as "a&lt;b&gt;".
                        tasksJSON = tasksJSON.Replace("<", "&lt;").Replace(">", "&gt;");
                    }
                    else
                    {
                        tasksJSON = "[]";
                    }

                }
                else
                {
                    tasksJSON = "[]";
                }
                // Every task fetch, including the "[]" cases above, re-arms timDelay. With the
                // designer's 1000 ms interval, timDelay_Tick sends the captions about one second
                // after the page receives its tasks.
                timDelay.Enabled = true;
                return tasksJSON;
            }
            catch
            {
                // Serialization errors are swallowed and the page is given an empty board.
                return "[]";
            }
        }
        #endregion
        #region UpdateBoardTask

        /// <summary>
        /// Turns one ticket into a cTaskProperties card, stores it in dicTasks and pushes it to the
        /// page as a one-element array. When IsDeleted is true, the card is removed from dicTasks
        /// instead of replaced. A ticket without an ID is ignored.
        /// </summary>
        public void UpdateBoardTask(cTicket objticket, bool IsDeleted)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateBoardTask", "KanbanTaskManager.frmHtml")) return;

            try
            {
                if (string.IsNullOrEmpty(objticket.TicketID))
                {
                    return;
                }
                SyvaNia.cTaskProperties newTask = new SyvaNia.cTaskProperties();
                cHTMLProcessor objcHTMLProcessor = new cHTMLProcessor();
                newTask.IsDeleted = IsDeleted;
                // Lanes come from the custom property named by FieldName. An option-type extra
                // field is mapped as it stands. For any other field, an empty value becomes the
                // default responsible caption, so unassigned tickets land in that lane.
                if (this.IsLaneEnabled)
                {
                    string fldVal = "";
                    // TryGetValue leaves fldVal null when the property is missing, which the
                    // IsNullOrEmpty check below treats the same as an empty value.
                    objticket.CustomProperties.TryGetValue(FieldName, out fldVal);
                    if (IsOptionTypeExtraField)
                    {
                        newTask.LaneID = RENTERAStatic.GetLaneID(fldVal);
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(fldVal))
                        {
                            fldVal = LORDEVOCommonCodes.cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                        }
                        newTask.LaneID = RENTERAStatic.GetLaneID(fldVal);
                    }
                }
                newTask.DueDate = objticket.DueDate;
                newTask.StartDate = objticket.DateCreated;
                newTask.ExtraValue = RENTERAStatic.GetExtraValue(RENTERAStatic.GetExtraValueIDByName(objticket.Caller.FullName));
                newTask.Project = RENTERAStatic.GetProjectNameByID(objticket.ProblemType.ID);
                newTask.objResponsible = RENTERAStatic.GetResponsibleObj(objticket.Responsible.ID);
                newTask.PhaseId = RENTERAStatic.GetPhaseByName(objticket.TicketStatus).ID;
                newTask.Priority = RENTERAStatic.GetKTMHTMLPeriortyID(objticket.TicketPriority);
                // The ticket's HTML description is converted to plain text for the card body.
                newTask.Task_Body = objcHTMLProcessor.HTMLtoTextUsingDoc(objticket.HTMLDescription);
                string nName = "";
                if (!string.IsNullOrEmpty(objticket.Subject))
                {
                    nName = objticket.Subject;
                }
                // Convert.ToInt32 throws on a non-numeric ticket ID. The catch below then logs the
                // error, and neither the board nor dicTasks changes.
                newTask.TaskId = Convert.ToInt32(objticket.TicketID);
                // The card title is the ID, a spaced colon, then the subject. Ticket 42 with
                // subject "Printer" becomes "42 : Printer"; an empty subject gives "42 : ".
                nName = newTask.TaskId.ToString() + " : " + nName;
                newTask.Task_Name = nName;
                newTask.Sequence = objticket.KanbanSequence;
                // When phases or lanes have changed, a single-card update could point at columns
                // the page no longer has. The whole board is reloaded instead, and this method
                // returns before dicTasks is touched.
                if (SyvaNia.RENTERAStatic.IsPhaseOrLaneChanged)
                {
                    LoadSettingsandTasks(this._viewType);
                    return;
                }
                // Upsert by task ID: an existing entry is replaced, or removed when deleted. A new
                // ID is added even when IsDeleted is true, but the card still goes to the page
                // with IsDeleted set.
                if (dicTasks.ContainsKey(newTask.TaskId))
                {
                    if (!newTask.IsDeleted)
                    {
                        dicTasks[newTask.TaskId] = newTask;
                    }
                    else
                    {
                        dicTasks.Remove(newTask.TaskId);
                    }
                }
                else
                {
                    dicTasks.Add(newTask.TaskId, newTask);
                }

                var JSS = new JavaScriptSerializer();
                JSS.MaxJsonLength = Int32.MaxValue;
                string TaskJSONModified = JSS.Serialize(newTask);
                // The page function expects an array, so the single serialized task is wrapped in
                // brackets. For example, {"TaskId":42,...} becomes [{"TaskId":42,...}].
                TaskJSONModified = "[" + TaskJSONModified + "]";
                NewEditDeleteTasks(TaskJSONModified);
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Passes the task JSON to the page's inCommandChange function. Nothing is sent when the
        /// JSON is empty or the browser has no document loaded yet.
        /// </summary>
        private void NewEditDeleteTasks(string TaskJSON)
        {
            if (!cCommonFunctions.LogAndCheck("NewEditDeleteTasks", "KanbanTaskManager.frmHtml")) return;

            try
            {
                    if (!string.IsNullOrEmpty(TaskJSON) && (webKanban.Document != null))
                    {
                        HtmlDocument doc = webKanban.Document;
                        doc.InvokeScript("inCommandChange", new Object[] { TaskJSON });

                    }
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }
        #endregion

        /// <summary>
        /// Entry point for changes made on the board. The page sends a flat JSON object of string
        /// values, such as
        /// {"ChangeType":"Change","ID":"42","ChangeDetails":"3","SequenceDetails":"1.5","Lane":"2"}.
        /// Nothing is applied while the registration counts as expired, and an unknown ChangeType
        /// is ignored.
        /// </summary>
        public void OLPostChanges(string jsonText)
        {
            if (!cCommonFunctions.LogAndCheck("OLPostChanges", "SelteRex.frmKanbanView")) return;
            try
            {
                if (CheckIsExpired())
                {
                   return;
                }
                if (!string.IsNullOrEmpty(jsonText))
                {
                    JavaScriptSerializer js = new JavaScriptSerializer();
                    // Every value is read as a string. A key that a case needs but the page did
                    // not send throws KeyNotFoundException, which the outer catch logs.
                    Dictionary<string, string> objDicActionInfo = js.Deserialize<Dictionary<string, string>>(jsonText);
                    switch (objDicActionInfo["ChangeType"])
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
                            // SequenceDetails is optional for a move; without it the card's
                            // sequence becomes 0.
                            string SeqVal = "0";
                            if (objDicActionInfo.ContainsKey("SequenceDetails")) {
                                SeqVal = objDicActionInfo["SequenceDetails"].ToString();
                            }
                            TicketPhaseChange(objDicActionInfo["ID"].ToString(), Convert.ToInt32(objDicActionInfo["ChangeDetails"]), Convert.ToDouble(cCommonFunctions.GetSafeDouble(SeqVal)), Convert.ToInt32(objDicActionInfo["Lane"]));
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }
        /// <summary>
        /// Writes a card move back to the ticket's post item: the phase name goes into "Ticket
        /// Status", the lane name into the FieldName property, and the position into
        /// "FHDKTMSequence". It then saves the item, updates the cached card and sends the save
        /// through the sync callback.
        /// </summary>
        private void TicketPhaseChange(string TicketID, int PhaseId, double Sequence, int LaneID)
        {
            if (!cCommonFunctions.LogAndCheck("TaskPhaseChange", "KanbanTaskManager.frmHtml")) return;
            try
            {
                // The current folder is only checked for null here and released at the end. The
                // ticket's item is found by ID through GetPostItem.
                MAPIFolder currFolder = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                if (currFolder != null)
                {
                    cTicket ticket = new cTicket();
                    ticket.TicketID = TicketID;
                    _PostItem pItem = ticket.GetPostItem();

                    if (pItem != null)
                    {
                        cOutlookCode objcOutlookCode = new cOutlookCode();
                        objcOutlookCode.setOutlookItemUserPrperty(pItem, "Ticket Status", SyvaNia.RENTERAStatic.GetPhaseByID(PhaseId), OlUserPropertyType.olText);


                        // The lane is written only when the board has more than one lane and the
                        // ID maps to a non-empty name.
                        if (SyvaNia.RENTERAStatic.objRENTERASettings.Lanes.Count() > 1)
                        {
                            if (SyvaNia.RENTERAStatic.GetLaneNameByID(LaneID).Count() > 0)
                            {
                                string laneNameS = SyvaNia.RENTERAStatic.GetLaneNameByID(LaneID);
                                // The default responsible caption is stored as an empty string.
                                // This mirrors UpdateBoardTask, which maps an empty value back to
                                // that caption, so an unassigned ticket stays unassigned after a
                                // move.
                                if (laneNameS == LORDEVOCommonCodes.cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE)
                                {
                                    laneNameS = "";
                                }
                                objcOutlookCode.setOutlookItemUserPrperty(pItem, this.FieldName, laneNameS, OlUserPropertyType.olText);
                            }
                        }
                        objcOutlookCode.setOutlookItemUserPrperty(pItem, "FHDKTMSequence", Sequence, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                        // The item is saved before the cache update and the sync callback, so the
                        // callback receives the item with the new values.
                        pItem.Save();

                        int intTicketId = Convert.ToInt32(TicketID);
                        // The cached card is changed in place and is not sent back to the page,
                        // because the page already shows the card in its new place.
                        if (dicTasks.ContainsKey(intTicketId))
                        {
                            cTaskProperties existTask = dicTasks[intTicketId];
                            existTask.PhaseId = PhaseId;
                            existTask.Sequence = Sequence;
                            existTask.LaneID = LaneID;
                        }

                        cCommonVariables.CreateTicketSyncSaveCallBack(LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.SaveTicketFromRENTERABoard, ref pItem, false, true);
                        // The COM references are released explicitly so that Outlook does not keep
                        // the item and folder alive until garbage collection.
                        Marshal.ReleaseComObject(pItem);
                    }
                    Marshal.ReleaseComObject(currFolder);
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Deletes the ticket's post item after reading it, clearing its subfolder and sending a
        /// delete sync message, then drops the card from dicTasks. Tickets whose ID does not read
        /// as a positive number are left alone.
        /// </summary>
        private void DeleteTicket(string TicketID)
        {

            if (!cCommonFunctions.LogAndCheck("DeleteTask", "KanbanTaskManager.frmHtml")) return;
            try
            {
                MAPIFolder currFolder = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                if (currFolder != null)
                {
                    cTicket ticket = new cTicket();
                    ticket.TicketID = TicketID;
                    _PostItem pItem = ticket.GetPostItem();

                    if (pItem != null)
                    {
                        // The ticket is loaded from the item so that its ID and data come from
                        // Outlook, not only from the string the page sent.
                        ticket.ReadFromOutlook(pItem, false, "deleteing from Kanban Board");
                        int intTicketId = Convert.ToInt32(ticket.TicketID);
                        if (intTicketId > 0)
                        {
                            cOutput.ClearSubFolder(ticket.TicketID);
                            // The sync callback runs while the item still exists, because the item
                            // is passed by ref and deleted only afterwards.
                            cCommonVariables.CreateTicketSyncSaveCallBack(LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage.DeleteTicket, ref pItem, false, false);
                            // IgnoreDeleteEvent is set on the add-in right before Delete, so the
                            // flag is already raised when the item is removed.
                            this.objAddin.IgnoreDeleteEvent = true;
                            pItem.Delete();
                            if (dicTasks.ContainsKey(intTicketId))
                            {
                                dicTasks.Remove(intTicketId);
                            }
                        }
                        Marshal.ReleaseComObject(pItem);
                    }
                    Marshal.ReleaseComObject(currFolder);
                }

            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Opens the ticket's post item in its own window. If the item can no longer be found, the
        /// user is told it was moved or deleted, and the card is passed to UpdateBoardTask as
        /// deleted. The empty catch swallows any failure without logging it.
        /// </summary>
        private void OpenTicket(string TicketID)
        {
            if (!cCommonFunctions.LogAndCheck("OpenTask", "SelteRex.frmKanbanView")) return;

            try
            {
                MAPIFolder currFolder = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                if (currFolder != null)
                {
                    cTicket ticket = new cTicket();
                    ticket.TicketID = TicketID;
                    _PostItem pItem = ticket.GetPostItem();
                    if (pItem != null)
                    {
                       pItem.Display(System.Type.Missing);
                        Marshal.ReleaseComObject(pItem);
                    } else
                    {
                        // "[PRODUCT]" in the localized message is a placeholder, replaced before
                        // the message box is shown.
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGITEMMOVEDORDELETE.Replace("[PRODUCT]", "Folder HelpDesk"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        UpdateBoardTask(ticket, true);
                    }
                    Marshal.ReleaseComObject(currFolder);
                }
 

            }
            catch { }
        }
        /// <summary>
        /// Reads the values the page sent for a new card, converts them to numbers and passes them
        /// to NewTicketOutlook. Empty values keep their defaults: 0 for the IDs and sequence,
        /// normal importance for the priority.
        /// </summary>
        private void NewTicket(Dictionary<string, string> objDicActionInfo)
        {
            if (!cCommonFunctions.LogAndCheck("NewTaskSplit", "SelteRex.frmKanbanView")) return;

            try
            {
                // New tickets are only created while the browser is showing the Kanban task
                // manager page. The path is lowercased first, so the match ignores case.
                if (!webKanban.Url.AbsolutePath.ToLower().Contains("kanbantaskmanager.html"))
                {
                    return;
                }
                int intResponsible = 0;
                int intPhase = 0;
                int intProject = 0;

                string intLane = "0";


                // The value under the "ID" key is passed as the first argument of
                // NewTicketOutlook, which uses that argument as the phase ID. The "Project" value
                // becomes its IncidentId argument.
                string intTicketId = "0";
                double intSeq = 0;

                OlImportance Imp = OlImportance.olImportanceNormal;

                if (!string.IsNullOrEmpty(objDicActionInfo["Project"]))
                {
                    intProject = Convert.ToInt32(objDicActionInfo["Project"]);
                }

                if (!string.IsNullOrEmpty(objDicActionInfo["Lane"]))
                {
                    intLane = objDicActionInfo["Lane"];
                }
                if (!string.IsNullOrEmpty(objDicActionInfo["ID"]))
                {
                    intTicketId = objDicActionInfo["ID"];
                }

                int intCallerId = 0;
                if (!string.IsNullOrEmpty(objDicActionInfo["ExtraValue"]))
                {
                    intCallerId = Convert.ToInt32(objDicActionInfo["ExtraValue"]);
                }
                if (!string.IsNullOrEmpty(objDicActionInfo["Responsible"]))
                {
                    intResponsible = Convert.ToInt32(objDicActionInfo["Responsible"]);
                }
                if (!string.IsNullOrEmpty(objDicActionInfo["SequenceDetails"]))
                {
                    intSeq = Convert.ToDouble(cCommonFunctions.GetSafeDouble(objDicActionInfo["SequenceDetails"]));
                }
                // A missing or non-numeric Priority only falls back to normal importance here; it
                // does not stop the whole call the way other bad values do.
                try
                {
                    Imp = SyvaNia.RENTERAStatic.GetOutlookPriority(Convert.ToInt32(objDicActionInfo["Priority"]));

                }
                catch
                {
                    Imp = OlImportance.olImportanceNormal;
                }

                NewTicketOutlook(Convert.ToInt32(intTicketId), intProject, intResponsible, intCallerId, Imp, Convert.ToInt32(intLane), intSeq);
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Creates a new post item in the current folder and fills in status, problem type,
        /// responsible person, caller details, lane and sequence. It then shows the item in an
        /// inspector. The item is not saved here, so it is up to the user to save it.
        /// </summary>
        private void NewTicketOutlook(int phaseID, int IncidentId, int ResponsibleID, int CallerId, OlImportance priority, int LaneID, double intSeq)
        {
            if (!cCommonFunctions.LogAndCheck("NewTaskOutlook", "SelteRex.frmKanbanView")) return;
            try
            {
                MAPIFolder currFolder = cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder;
                if (currFolder != null)
                {
                    _PostItem PostItem = (_PostItem)(object)currFolder.Items.Add(OlItemType.olPostItem);
                    if (PostItem != null)
                    {

                        cOutlookCode objcOutlookCode = new cOutlookCode();
                        PostItem.Importance = priority;
                        objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Ticket Status", SyvaNia.RENTERAStatic.GetPhaseByID(phaseID), OlUserPropertyType.olText);
                        // An ID of 0 means the page sent no value, so that property is left unset.
                        if (IncidentId != 0)
                        {
                            objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Problem Type", SyvaNia.RENTERAStatic.GetProjectNameByID(IncidentId), OlUserPropertyType.olText);
                        }
                        if (ResponsibleID != 0)
                        {
                            objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Responsible", SyvaNia.RENTERAStatic.GetResponsibleObj(ResponsibleID).Name, OlUserPropertyType.olText);
                        }
                        if (CallerId != 0)
                        {
                            string CallerName = SyvaNia.RENTERAStatic.GetExtraValue(CallerId);
                            objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Caller name", CallerName, OlUserPropertyType.olText);
                            // Caller email, phone and category are copied only when the caller
                            // name matches a key in the common settings' caller list. An unknown
                            // name sets only "Caller name".
                            if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(CallerName))
                            {
                                cCaller newCaller = cCommonVariables.objCommonSettings.Callers.DicList[CallerName];
                                objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Caller email", newCaller.Email, OlUserPropertyType.olText);
                                objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Caller phone", newCaller.Telephone, OlUserPropertyType.olText);
                                objcOutlookCode.setOutlookItemUserPrperty(PostItem, "Caller category", newCaller.Category, OlUserPropertyType.olText);
                            }

                        }
                        // The lane is written only when a lane ID was given and the board has more
                        // than one lane.
                        if (LaneID != 0)
                        {
                            if (SyvaNia.RENTERAStatic.objRENTERASettings.Lanes.Count() > 1)
                            {
                                objcOutlookCode.setOutlookItemUserPrperty(PostItem, this.FieldName, SyvaNia.RENTERAStatic.GetLaneNameByID(LaneID), OlUserPropertyType.olText);
                            }
                        }
                        objcOutlookCode.setOutlookItemUserPrperty(PostItem, "FHDKTMSequence", intSeq, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                        // The inspector is displayed before the reference is released, so the open
                        // window keeps the item in use.
                        PostItem.GetInspector.Display(System.Type.Missing);
                        Marshal.ReleaseComObject(PostItem);
                    }
                    Marshal.ReleaseComObject(currFolder);
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        #region UpdateSequenceOfTasks

        /// <summary>
        /// Called from the page to store a card's sequence on its post item. Calls are counted in
        /// MaxTaskUpdateCounter; this method only ever increments it, so once it reaches 100 later
        /// calls do nothing until it is lowered.
        /// </summary>
        public void UpdateSequenceOfTasks(string TicketID, string Sequence)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateSequenceOfTasks", "SelteRex.frmKanbanView")) return;
            try
            {

                if (MaxTaskUpdateCounter < 100)
                {
                    MaxTaskUpdateCounter++;
                    // The sequence is parsed with the invariant culture, so "1.5" means one and a
                    // half on any system locale. A bad string throws, and the empty catch below
                    // ignores it.
                    double seqVal = Convert.ToDouble(Sequence, System.Globalization.CultureInfo.InvariantCulture);
                    cTicket ticket = new cTicket();
                    ticket.TicketID = TicketID;
                    _PostItem PostItem = ticket.GetPostItem();
                    if (PostItem != null)
                    {
                        cOutlookCode objcOutlookCode = new cOutlookCode();
                        double qwer = objcOutlookCode.getOutlookItemUserPropety(PostItem, "FHDKTMSequence", seqVal, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                        // The item is saved only when the stored value differs from the new one,
                        // which avoids a Save when nothing changed.
                        if (qwer != seqVal)
                        {
                            objcOutlookCode.setOutlookItemUserPrperty(PostItem, "FHDKTMSequence", seqVal, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                            PostItem.Save();
                        }
                        Marshal.ReleaseComObject(PostItem);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #endregion


        #region SetupLORDEVOCaptions
        /// <summary>
        /// Sends four localized strings, in a fixed order, to the page's SetupCaptions function. If
        /// the document is not loaded yet, the resulting exception is logged.
        /// </summary>
        public void SetupLORDEVOCaptions()
        {
            if (!cCommonFunctions.LogAndCheck("SetupLORDEVOCaptions", "KanbanTaskManager.frmHtml")) return;
            try
            {
                webKanban.Document.InvokeScript("SetupCaptions", new Object[] { LORDEVOCommonCodes.cCommonVariables.objLang.LNGPROBLEM, LORDEVOCommonCodes.cCommonVariables.objLang.LNGSEARCH, LORDEVOCommonCodes.cCommonVariables.objLang.LNGSTATUS, LORDEVOCommonCodes.cCommonVariables.objLang.LNGINCIDENTVIEW });
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        #endregion
        #region Events
        #region timers

        /// <summary>
        /// Fires once after each task fetch. It stops itself first so the captions are sent a
        /// single time, then hands them to the page.
        /// </summary>
        private void timDelay_Tick(object sender, System.EventArgs e)
        {
            timDelay.Enabled = false;
            SetupLORDEVOCaptions();

        }
        /// <summary>
        /// Runs the startup sequence once. It checks the current view and stops its own timer, then
        /// makes this form the page's script object (window.external) so the page can call the
        /// public methods. Finally it shows the loader and loads settings and tasks for the current
        /// view type.
        /// </summary>
        private void timStartup_Tick(object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("timStartup_Tick", "KanbanTaskManager.frmHtml")) return;
            try
            {
                this.CheckCurrentVeiw();
                timStartup.Enabled = false;

                // Script errors on the page are suppressed, so they do not appear as browser error
                // dialogs over the board.
                webKanban.ScriptErrorsSuppressed = true;

                webKanban.ObjectForScripting = this;
                objLoader = new cAddLoader(this, 12F);
                objLoader.ShowLoader((LORDEVOCommonCodes.cCommonVariables.objLang.LNGPLEASEWAIT), "Folder HelpDesk");

                LoadSettingsandTasks(this._viewType);

            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void MovetoKanbanView()
        {
            if (!cCommonFunctions.LogAndCheck("MovetoKanbanView", "KanbanTaskManager.frmHtml")) return;
            try
            {
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only during an explicit dispose, not from a finalizer. The
            // base form is disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.webKanban = new System.Windows.Forms.WebBrowser();
            this.timDelay = new System.Windows.Forms.Timer(this.components);
            this.timStartup = new System.Windows.Forms.Timer(this.components);
            this.webTicketForm = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            //webKanban
            //
            this.webKanban.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webKanban.IsWebBrowserContextMenuEnabled = false;
            this.webKanban.Location = new System.Drawing.Point(0, 0);
            this.webKanban.MinimumSize = new System.Drawing.Size(20, 20);
            this.webKanban.Name = "webKanban";
            this.webKanban.Size = new System.Drawing.Size(1282, 780);
            this.webKanban.TabIndex = 0;
            this.webKanban.WebBrowserShortcutsEnabled = false;
            // 
            // timDelay
            // 
            this.timDelay.Interval = 1000;
            this.timDelay.Tick += new System.EventHandler(this.timDelay_Tick);
            // 
            // timStartup
            // 
            this.timStartup.Tick += new System.EventHandler(this.timStartup_Tick);
            // 
            // webTicketForm
            // 
            this.webTicketForm.IsWebBrowserContextMenuEnabled = false;
            this.webTicketForm.Location = new System.Drawing.Point(8, 8);
            this.webTicketForm.MinimumSize = new System.Drawing.Size(20, 20);
            this.webTicketForm.Name = "webTicketForm";
            this.webTicketForm.Size = new System.Drawing.Size(62, 75);
            this.webTicketForm.TabIndex = 1;
            this.webTicketForm.Visible = false;
            this.webTicketForm.WebBrowserShortcutsEnabled = false;
            // 
            // frmKanbanView
            // 
            this.ClientSize = new System.Drawing.Size(1282, 780);
            this.Controls.Add(this.webTicketForm);
            this.Controls.Add(this.webKanban);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmKanbanView";
            this.Text = "Kanban View";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmKanbanView_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
