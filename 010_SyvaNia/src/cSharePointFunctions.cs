/*
 * Creates, upgrades and reads the SharePoint lists an add-in keeps its data in: a hidden key/value
 * settings list and a task list with its own content type, site columns and choice columns. Task
 * items are read through GetTaskProperties and written through SetTaskProperties, and both map
 * localized column titles to internal names through the dictionaries held on RENTERAStatic. Sync
 * reads every task on the first run and afterwards only the changes since a change token that is
 * stored between runs. Every ExecuteQuery here goes through one shared ClientContext, so an Update
 * or DeleteObject that is only queued is sent by whichever query runs next. Many methods check
 * cCommonFunctions.LogAndCheck first, pass exceptions to cErrorHandling and return a default value
 * instead of throwing.
 */
using bs365;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SharePoint.Client;
using System.Diagnostics;
using System.Drawing;
using View = Microsoft.SharePoint.Client.View;

namespace SyvaNia
{
    /// <summary>
    /// Apart from the constructor, the only instance state its methods change is SPTaskList, set by
    /// LoadTaskList, and the IsTaskEdited flag, which SetDates sets and GetSPTaskItems resets.
    /// </summary>
    public class cSharePointFunctions
    {
        /// <summary>
        /// Every ExecuteQuery in the class runs on this context, so updates queued on items, fields
        /// or views fetched through objSPHelper are sent only when one of these calls runs.
        /// </summary>
        ClientContext context;
        /// <summary>
        /// Supplies the localized column titles, such as LNGSUBJECT and LNGCOMPLETEDDATE, that
        /// serve as display names when columns are created and as keys into objDicInternalTaskName
        /// when items are read or written.
        /// </summary>
        cLangConstants objSPLang;
        cSharePointHelper objSPHelper;
        cSPAttachment ObjSPAttachment;
        /// <summary>
        /// Passed to objSPHelper.GetFieldChoices by the Get...Choices methods; it stays null until
        /// LoadTaskList has run.
        /// </summary>
        List SPTaskList;
        /// <summary>
        /// Reset to false before each item in GetSPTaskItems and set to true by SetDates whenever
        /// it moves a date or sets the completion value of a task.
        /// </summary>
        bool IsTaskEdited = false;
        /// <summary>
        /// The language constants are built from the embedded resource text together with the
        /// language objSPHelper reports for the site, so every localized column title used later
        /// depends on that site setting.
        /// </summary>
        public cSharePointFunctions(ClientContext _context, cSharePointHelper _objSpHelper, cSPAttachment _ObjSPAttachment)
        {
            objSPHelper = _objSpHelper;
            context = _context;
            ObjSPAttachment = _ObjSPAttachment;
            string LangPack = global::SyvaNia.Properties.Resources.RENTERA.ToString();
            objSPLang = new cLangConstants(LangPack, _objSpHelper.GetSharePointLanguage());
        }

        /// <summary>
        /// Creates or reuses the settings list, hides it, renames its Title column to Key and adds
        /// a KeyValue note column when that column is missing. IsListExists is filled by
        /// CreateSPlist. Returns true when the steps after the LogAndCheck gate finish and false
        /// when any of them throws.
        /// </summary>
        public bool CreateSettingsSPList(ref bool IsListExists)
        {
            if (!cCommonFunctions.LogAndCheck("CreateSettingsSPList", "SyvaNia.cSharePointFunctions", "", "")) return false;
            bool success = false;
            try
            {
                List lst = objSPHelper.CreateSPlist("RENTERA Settings", objSPLang.LNGSPLISTDESC, 100, false, ref IsListExists);
                // Hiding is best effort: a failure here is swallowed, so the column setup below
                // still runs on a list that stays visible.
                try
                {
                    lst.Hidden = true;
                    lst.Update();
                    context.ExecuteQuery();
                }
                catch
                {
                }
                // The field collection is loaded and fetched here so that fieldCol holds the
                // list's columns when ChangeField renames Title.
                FieldCollection fieldCol = lst.Fields;
                context.Load(fieldCol);
                context.ExecuteQuery();
                string[] groupPropertiesArr = new string[] { "KeyValue" };
                Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                // CheckExistingFieldArray returns the names that already exist on the list, and
                // CheckIfFieldExist matches only the dictionary values, so the integer keys play
                // no part in the test.
                ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(lst, groupPropertiesArr);
                Field setTitle = objSPHelper.ChangeField(fieldCol, "Title", "Key", true, true);
                if (!CheckIfFieldExist(ExistingFieldsArr, "KeyValue"))
                {
                    // Added to the default view only when KeyValue is absent, so running this on a
                    // list that already has the column leaves it untouched.
                    Field taskSeqFld = objSPHelper.AddNoteField(lst, false, false, "KeyValue", "KeyValue", false, true, true, AddFieldOptions.AddFieldToDefaultView);
                    if (taskSeqFld != null)
                    {
                        taskSeqFld.Update();
                        context.ExecuteQuery();
                    }
                }

                success = true;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Creates or reuses the task list, attaches the task content type, turns the description
        /// column into rich text, renames Title to the localized subject, removes a Predecessors
        /// column and adds the project and lane choice columns when they are missing. Returns false
        /// when any step throws.
        /// </summary>
        public bool CreateTaskSPList(ref bool IsListExists)
        {
            if (!cCommonFunctions.LogAndCheck("CreateTaskSPList", "SyvaNia.cSharePointFunctions", "", "")) return false;
            bool success = false;
            try
            {
                FieldLinkCreationInformation fieldLinkInfo = new FieldLinkCreationInformation();
                List lst = objSPHelper.CreateSPlist(RENTERAStatic.TaskListName, objSPLang.LNGSPLISTDESC, 107, true, ref IsListExists);
                // The content type is created and linked before the list's fields and content
                // types are loaded, so the load below sees it.
                CreateRENTERAContentType(lst);
                FieldCollection fieldCol = lst.Fields;
                context.Load(lst.Fields);
                context.Load(lst.ContentTypes);
                context.ExecuteQuery();
                UpdateDescriptionField();
                Field title = objSPHelper.ChangeField(fieldCol, "Title", objSPLang.LNGSUBJECT, false, true);
                // Only the names listed here are checked against the list; the later tests use
                // just three of them: Predecessors, the project column and the lane column.
                string[] groupPropertiesArr = new string[] { RENTERAStatic.objRENTERASettings.ProjectPros.Name, objSPLang.LNGPHASE, RENTERAStatic.objRENTERASettings.LanePros.Name, objSPLang.LNGASSIGNTO, objSPLang.LNGCOMPLETEDDATE, objSPLang.LNGTOTALWORKINHR, objSPLang.LNGACTUALWORKINHR, "Assigned To", "Predecessors", objSPLang.LNGSEQUENCE };
                Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(lst, groupPropertiesArr);
                if (CheckIfFieldExist(ExistingFieldsArr, "Predecessors"))
                {
                    // DeleteObject only queues the removal on the shared context; it is sent with
                    // the next ExecuteQuery that runs on that context.
                    lst.Fields.GetByInternalNameOrTitle("Predecessors").DeleteObject();
                }

                // lanes holds whichever choice field was added last, so when both the project and
                // the lane columns are added, only the lane field gets the Update and ExecuteQuery
                // below.
                Field lanes = null;
                if (!CheckIfFieldExist(ExistingFieldsArr, RENTERAStatic.objRENTERASettings.ProjectPros.Name))
                {
                    lanes = objSPHelper.AddChoiceField(lst, RENTERAStatic.objRENTERASettings.ProjectPros.Name, true, AddFieldOptions.AddToAllContentTypes, "Project", "Project");

                }
                if (!CheckIfFieldExist(ExistingFieldsArr, RENTERAStatic.objRENTERASettings.LanePros.Name))
                {
                    lanes = objSPHelper.AddChoiceField(lst, RENTERAStatic.objRENTERASettings.LanePros.Name, true, AddFieldOptions.AddToAllContentTypes, "Lane", "Lane");
                }
                if (lanes != null)
                {
                    lanes.Update();
                    context.ExecuteQuery();
                }
                success = true;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                success = false;
            }
            return success;

        }
        /// <summary>
        /// Reads every task of the task list in pages of up to 1000 items ordered by ID, keyed by
        /// task ID. Example: with 2500 items the queries return 1000, 1000 and 500 rows, and the
        /// short last page ends the loop. An exception is logged and the tasks gathered so far are
        /// returned; the method returns null only when LogAndCheck fails.
        /// </summary>
        public Dictionary<int, cTaskProperties> GetSPTaskItems()
        {
            if (!cCommonFunctions.LogAndCheck("GetSPTaskItems", "SyvaNia.cSharePointFunctions", "", "")) return null;
            Dictionary<int, cTaskProperties> dictTasks = new Dictionary<int, cTaskProperties>();

            try
            {
                ListItemCollection collList;
                string lastId = string.Empty;
                // Ordering by ID ascending makes the last row of each page the highest ID, which
                // the next query uses as its lower bound.
                string CamlQuery = "<View><Query><OrderBy><FieldRef Name='ID' Ascending='True'/></OrderBy></Query><RowLimit>1000</RowLimit></View>";
                collList = GetListItemCollection(CamlQuery);
                while (true)
                {
                    if (collList.Count == 0)
                    {
                        break;
                    }
                    else
                    {
                        // lastId is taken before the items are processed; the Gt filter below then
                        // starts the next page just past it, so no item is read twice across
                        // pages.
                        lastId = collList[collList.Count - 1].Id.ToString();
                    }
                    foreach (ListItem olitm in collList)
                    {
                        IsTaskEdited = false;
                        cTaskProperties innerObj = new cTaskProperties();
                        // GetTaskProperties may also download attachments and write to the
                        // responsibles in settings, so reading a large list can touch local files
                        // and settings as well as the server.
                        innerObj = GetTaskProperties(olitm);

                        // An ID seen twice keeps its first task; later duplicates are dropped
                        // without notice.
                        if (!dictTasks.ContainsKey(innerObj.TaskId))
                        {
                            dictTasks.Add(innerObj.TaskId, innerObj);
                        }

                    }
                    // A page of exactly 1000 rows means more may follow; a shorter page is the
                    // last. Example: with exactly 2000 items the third query returns no rows and
                    // the Count check ends the loop.
                    if (collList.Count == 1000)
                    {
                        // The Counter value type compares IDs numerically, so an ID of 1000 is
                        // correctly below 1001 rather than compared as text.
                        CamlQuery = "<View><Query><OrderBy><FieldRef Name='ID' Ascending='True'/></OrderBy><Where><Gt><FieldRef Name='ID' /><Value Type='Counter'>" + lastId + "</Value></Gt></Where></Query><RowLimit>1000</RowLimit></View>";
                        collList = GetListItemCollection(CamlQuery);
                    }
                    else
                    {
                        break;
                    }


                }
            }
            catch (Exception ex)
            {
                // When GetListItemCollection returns null, the Count access above throws into this
                // catch and the caller receives the tasks collected before it.
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

            return dictTasks;
        }

        /// <summary>
        /// Runs a CAML query against the task list by name. Returns null when LogAndCheck fails or
        /// the helper throws, which callers must handle.
        /// </summary>
        private ListItemCollection GetListItemCollection(string strquery)
        {
            if (!cCommonFunctions.LogAndCheck("GetListItemCollection", "SyvaNia.cSharePointFunctions", "", "")) return null;
            ListItemCollection listItems=null;
            try
            {
                listItems = objSPHelper.GetListItems(RENTERAStatic.TaskListName, strquery);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return listItems;

        }

        /// <summary>
        /// Deletes the item whose ID is obj.TaskId; no other property of obj is used. The helper's
        /// result is returned unchanged, and an exception gives false.
        /// </summary>
        public bool DeleteSPTask(cTaskProperties obj)
        {
            if(!cCommonFunctions.LogAndCheck("DeleteSPTask", "SyvaNia.cSharePointFunctions", "", "")) return false;
            bool success = false;
            try
            {

                success = objSPHelper.DeleteSPItem(RENTERAStatic.TaskListName, obj.TaskId);


            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                success = false;
            }
            return success;
        }



        /// <summary>
        /// Forwards to the attachment helper with the task list name and this context, without
        /// LogAndCheck or a catch, so exceptions from the helper reach the caller.
        /// </summary>
        public Dictionary<string, cAttachment> GetTaskAttachments(int TaskId, bool downloadAttachment, string DowbloadPath)
        {
            return ObjSPAttachment.GetAllAttachmentsFromList(RENTERAStatic.TaskListName, TaskId, downloadAttachment, DowbloadPath, context);
        }
        /// <summary>
        /// Adds a new task when TaskId is 0 and edits the item with that ID otherwise. Either way
        /// SetTaskProperties writes the fields, and server values such as the created and modified
        /// dates, author, status and percent complete are then read back into obj, which is
        /// returned. On an exception obj is returned with whatever changes were made before it.
        /// </summary>
        public cTaskProperties AddEditTaskToSPList(cTaskProperties obj, bool LoadAttachments, bool ExampleData)
        {
            if(!cCommonFunctions.LogAndCheck("AddEditTaskToSPList", "SyvaNia.cSharePointFunctions", "", "")) return obj;
            try
            {
                List taskLst = objSPHelper.GetList(RENTERAStatic.TaskListName);
                ListItem listItem = null;
                bool IsFldMissing = false;

                cHTMLProcessor objHTML=new cHTMLProcessor();
                cXMLHelper objXML = new cXMLHelper();
                // Convert.ToInt32 makes the test independent of the declared type of TaskId; only
                // exactly 0 takes the create path.
                if (Convert.ToInt32(obj.TaskId) == 0)
                {
                    ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                    listItem = taskLst.AddItem(itemCreateInfo);
                    // Only on create: example data carries its own created and modified dates,
                    // which are written in place of the values the server would set.
                    if (ExampleData)
                    {
                        listItem["Created"] = cCommonFunctions.ConvertToSharePointFriendlyDate(obj.DateCreated);
                        listItem["Modified"] = cCommonFunctions.ConvertToSharePointFriendlyDate(obj.ModifiedDate);

                    }


                    // SetTaskProperties sets the ref flag to true after a successful ExecuteQuery
                    // and to false when it throws, so this block repeats the write once, only when
                    // the first attempt failed.
                    listItem = SetTaskProperties(listItem, obj, ref IsFldMissing);
                    if (!IsFldMissing)
                    {

                        listItem = SetTaskProperties(listItem, obj, ref IsFldMissing);

                    }
                    // listItem.Id is known only after the ExecuteQuery inside SetTaskProperties
                    // has created the item; fetching the item again by that ID gives Created,
                    // Author, Status and the other server values.
                    obj.TaskId = listItem.Id;
                    listItem = taskLst.GetItemById(obj.TaskId);
                    context.Load(listItem);

                    context.ExecuteQuery();
                    if (listItem["Created"] != null)
                    {
                        obj.DateCreated = DateTime.Parse(listItem["Created"].ToString()).ToLocalTime();
                    }

                    // LookupValue is null when the author cannot be resolved, and Createdby then
                    // keeps the value it had on obj.
                    FieldUserValue createdUser = (FieldUserValue)listItem["Author"];
                    if (createdUser.LookupValue != null)
                    {
                        obj.Createdby = createdUser.LookupValue;
                    }

                    // A new task starts with an empty attachment dictionary instead of a query for
                    // attachments.
                    obj.Attachments = new Dictionary<string, cAttachment>();

                    // Task_Body is turned into plain text: XML entities are decoded first, then
                    // the HTML is converted to text and trimmed.
                    obj.Task_Body = objHTML.HTMLtoTextUsingDoc(objXML.XMLDecode(obj.Task_Body)).Trim();





                    if (listItem["Status"] != null)
                    {
                        // The Status column holds the phase name, and GetPhaseIdByName maps it
                        // back to the phase ID.
                        obj.PhaseId = RENTERAStatic.GetPhaseIdByName(listItem["Status"].ToString());

                    }

                    try
                    {
                        // PercentComplete holds a fraction, so 0.25 becomes 25 below. A null cell
                        // makes ToString throw, and the catch then sets 0.
                        string CompletePercent = ((listItem["PercentComplete"])).ToString();
                        obj.CompletedInpercent = Convert.ToInt16(Convert.ToDecimal(CompletePercent) * 100);
                    }
                    catch
                    {
                        obj.CompletedInpercent = 0;
                    }
                    if (listItem["Modified"] != null)
                    {
                        obj.ModifiedDate = DateTime.Parse(listItem["Modified"].ToString()).ToLocalTime();
                    }

                }
                else
                {
                    // The item is loaded before writing; when the first write fails it is fetched
                    // again, so the retry works on a fresh item instead of the one whose update
                    // failed.
                    listItem = taskLst.GetItemById(obj.TaskId);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem = SetTaskProperties(listItem, obj, ref IsFldMissing);
                    if (!IsFldMissing)
                    {
                        listItem = taskLst.GetItemById(obj.TaskId);
                        context.Load(listItem);
                        context.ExecuteQuery();
                        listItem = SetTaskProperties(listItem, obj, ref IsFldMissing);

                    }
                    // With LoadAttachments true the attachments are fetched with the download flag
                    // off and an empty path. With false they are fetched with the flag on and the
                    // app folder as target path, and the HTML body is rewritten against them.
                    if (LoadAttachments)
                    {
                        obj.Attachments = GetTaskAttachments(obj.TaskId, false, "");
                    }
                    else
                    {
                        string atthachfolderPath = cCommonFunctions.getAppFolderPath("RENTERA");
                        obj.Attachments = GetTaskAttachments(obj.TaskId, true, atthachfolderPath);
                        obj.HTMLBody = SetAttachmentsLocalPathinBody(obj.HTMLBody, obj.TaskId, obj.Attachments);
                    }

                    if (listItem["Created"] != null)
                    {
                        obj.DateCreated = DateTime.Parse(listItem["Created"].ToString()).ToLocalTime();
                    }
                    if (listItem["Modified"] != null)
                    {
                        obj.ModifiedDate = DateTime.Parse(listItem["Modified"].ToString()).ToLocalTime();

                    }
                    FieldUserValue AuthorUser = (FieldUserValue)listItem["Author"];
                    if (AuthorUser.LookupValue != null)
                    {
                        obj.Createdby = AuthorUser.LookupValue;
                    }


                    if (listItem["Status"] != null)
                    {
                        obj.PhaseId = RENTERAStatic.GetPhaseIdByName(listItem["Status"].ToString());

                    }
                    try
                    {
                        string CompletePercent = ((listItem["PercentComplete"])).ToString();
                        obj.CompletedInpercent = Convert.ToInt16(Convert.ToDecimal(CompletePercent) * 100);
                    }
                    catch
                    {
                        obj.CompletedInpercent = 0;
                    }

                    obj.Task_Body = objHTML.HTMLtoTextUsingDoc(objXML.XMLDecode(obj.Task_Body)).Trim();


                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return obj;
        }

        /// <summary>
        /// Reads every settings item into a dictionary keyed by Title. The value column is found
        /// through objDicInternalRegistrationName: KeyValue is read first; when it is empty and an
        /// older Value column is mapped, that value is read, copied into KeyValue and cleared in
        /// Value on the server. Without a KeyValue mapping the Value column is read directly.
        /// Returns null only when LogAndCheck fails.
        /// </summary>
        public Dictionary<string, string> GetSPSettingsItems()
        {
            if(!cCommonFunctions.LogAndCheck("GetSPSettingsItems", "SyvaNia.cSharePointFunctions", "", "")) return null;
            Dictionary<string, string> setDictionary = new Dictionary<string, string>();


            try
            {
                ListItemCollection settingsItems = objSPHelper.GetListItems("RENTERA Settings", "");
                foreach (ListItem listItem in settingsItems)
                {
                    string value = "";
                    // A failure while reading one item still adds its Title with the value read so
                    // far; a duplicate Title makes both Add calls throw, and the outer catch then
                    // ends the loop with the items gathered before it.
                    try
                    {
                        cXMLHelper xmlHelper = new cXMLHelper();
                        if (RENTERAStatic.objOLSettings.objDicInternalRegistrationName.ContainsKey("KeyValue"))
                        {
                            if (listItem[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"]] != null)
                            {
                                value = xmlHelper.XMLDecode(listItem[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"]].ToString());
                            }

                            //while transferring the data to new fieldname, simultaneously deleting the old value by settings it as ""
                            if (string.IsNullOrEmpty(value) && RENTERAStatic.objOLSettings.objDicInternalRegistrationName.ContainsKey("Value"))
                            {
                                // A null Value cell makes ToString throw here, and the inner catch
                                // then stores an empty value for this Title.
                                value = xmlHelper.XMLDecode(listItem[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["Value"]].ToString());
                                if (!string.IsNullOrEmpty(value))
                                {
                                    string ID = listItem["Title"].ToString();
                                    objSPHelper.SaveitembyTitle("RENTERA Settings", ID, RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"], value);
                                    objSPHelper.SaveitembyTitle("RENTERA Settings", ID, RENTERAStatic.objOLSettings.objDicInternalRegistrationName["Value"], "");


                                }
                            }




                        }
                        else if (RENTERAStatic.objOLSettings.objDicInternalRegistrationName.ContainsKey("Value"))
                        {
                            value = xmlHelper.XMLDecode(listItem[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["Value"]].ToString());
                        }

                        setDictionary.Add(listItem["Title"].ToString(), value);
                    }

                    catch
                    {
                        setDictionary.Add(listItem["Title"].ToString(), value);
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

            return setDictionary;
        }

        /// <summary>
        /// Copies obj onto listItem and sends it with one Update and ExecuteQuery. Success is true
        /// only when that round trip finishes; on an exception it is false and the item is returned
        /// with whatever fields were set. Localized columns are resolved through
        /// objDicInternalTaskName, so a title missing from that dictionary throws
        /// KeyNotFoundException and leaves Success false.
        /// </summary>
        private ListItem SetTaskProperties(ListItem listItem, cTaskProperties obj, ref bool Success)
        {
            if(!cCommonFunctions.LogAndCheck("SetTaskProperties", "SyvaNia.cSharePointFunctions", "", "")) return listItem;
            try
            {
                User user = null;
                if (obj.objResponsible != null)
                {
                    // The user is resolved before any field is set, but it is only used when a
                    // Responsibles list is configured.
                    user = objSPHelper.GetUserById(obj.objResponsible.ID);
                }
                cXMLHelper xmlHelper = new cXMLHelper();
                // Any status other than 2 resets the completed date to year 1, which the date
                // block below writes as null.
                if (obj.TaskStatus != 2)
                {
                    obj.DateCompleted = new DateTime(1, 1, 1);
                }

                // Priority and status are translated into choice keys: Priority is reduced by one
                // before GetSPPriority, and both results are looked up as strings in the choice
                // dictionaries, so a value without a matching key throws.
                string Priority = RENTERAStatic.objOLSettings.objDicPriorityChoices[RENTERAStatic.GetSPPriority(obj.Priority - 1).ToString()];
                string Status = RENTERAStatic.objOLSettings.objDicStatusChoices[RENTERAStatic.setintStatus(obj.TaskStatus).ToString()];
                double tempPercent = obj.CompletedInpercent; //as we need the value 50 for decimal 0.5
                // The division is done in double, so 33 gives 0.33 rather than the 0 an integer
                // division would give; GetTaskProperties multiplies by 100 on the way back.
                double PercentValue = (double)(tempPercent / 100);
                string taskSubject = obj.Task_Name;

                listItem["Title"] = taskSubject;
                // When UpdateTaskWithoutHTMLBody is set, Body is not assigned, so the column keeps
                // what the item already holds.
                if (!RENTERAStatic.UpdateTaskWithoutHTMLBody)
                {
                    listItem["Body"] = obj.HTMLBody;
                }

                // The work values are divided by 60 before storage and multiplied by 60 by
                // GetTaskProperties, so 90 is stored as 1.5 and read back as 90. A value that
                // cannot be converted stores 0.
                double ActualHrs = 0;
                try
                {
                    ActualHrs = Convert.ToDouble(obj.ActualworkInHrs) / 60;
                }
                catch
                {
                }
                double TotalHrs = 0;
                try
                {
                    TotalHrs = Convert.ToDouble(obj.TotalworkInHrs) / 60;
                }
                catch
                {
                }

                listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGACTUALWORKINHR]] = ActualHrs;
                listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGTOTALWORKINHR]] = TotalHrs;
                listItem["Priority"] = Priority;
                listItem["PercentComplete"] = PercentValue;
                listItem["Status"] = RENTERAStatic.GetPhaseByID(obj.PhaseId);


                // A year of 1 or 4501 counts as no date and clears the column; any other date is
                // converted with ConvertToSharePointFriendlyDate. The due date and completed date
                // below follow the same rule.
                if ((obj.StartDate.Year != 4501) && (obj.StartDate.Year != 1))
                {
                    listItem["StartDate"] = cCommonFunctions.ConvertToSharePointFriendlyDate(obj.StartDate);

                }
                else
                {
                    listItem["StartDate"] = null;
                }
                if ((obj.DueDate.Year != 4501) && (obj.DueDate.Year != 1))
                {
                    listItem["DueDate"] = cCommonFunctions.ConvertToSharePointFriendlyDate(obj.DueDate);
                }
                else
                {
                    listItem["DueDate"] = null;
                }
                if ((obj.DateCompleted.Year != 4501) && (obj.DateCompleted.Year != 1))
                {
                    listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGCOMPLETEDDATE]] = cCommonFunctions.ConvertToSharePointFriendlyDate(obj.DateCompleted);

                }
                else
                {
                    listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGCOMPLETEDDATE]] = null;
                }

                // The lane is written only when lanes are configured; otherwise the lane column
                // keeps its value.
                if (RENTERAStatic.objRENTERASettings.Lanes != null)
                {
                    if (RENTERAStatic.objRENTERASettings.Lanes.Count() > 0)
                    {
                        listItem[RENTERAStatic.objRENTERASettings.LanePros.InternalName] = RENTERAStatic.GetLaneNameByID(obj.LaneID);
                    }
                }

                // A null Project leaves the project column as it is, while an empty string clears
                // it.
                if (obj.Project != null)
                {
                    listItem[RENTERAStatic.objRENTERASettings.ProjectPros.InternalName] = obj.Project;
                }

                // When a responsibles list exists, the AssignedTo user field is written, or
                // cleared when the user could not be resolved. Otherwise the ID goes into the
                // localized assign-to column, or null when the task has no responsible.
                if (RENTERAStatic.objRENTERASettings.Responsibles != null)
                {
                    if (user != null)
                    {
                        listItem["AssignedTo"] = user;
                    }
                    else
                    {
                        listItem["AssignedTo"] = "";
                    }

                }
                else
                {
                    listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGASSIGNTO]] = obj.objResponsible != null ? (object)obj.objResponsible.ID : null;
                }

                // The sequence column uses the fixed internal name of the site column created by
                // CreateRENTERAContentType, not the localized dictionary.
                listItem["RENTERATaskSequence"] = obj.Sequence;

                // ContentTypeRENTERATaskID is filled by GetLstCT; while it is empty, the item
                // keeps its current content type.
                if (!string.IsNullOrEmpty(RENTERAStatic.ContentTypeRENTERATaskID))
                {
                    listItem["ContentTypeId"] = RENTERAStatic.ContentTypeRENTERATaskID;
                }
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objRENTERASettings.ExtraFieldName]] = obj.ExtraValue;
                }
                // The checklist and time log texts are written only when their settings are on;
                // otherwise those columns keep their values.
                if (RENTERAStatic.objRENTERASettings.IsCheckList)
                {
                    listItem["RENTERACheckList"] = obj.CheckList;
                }
                if (RENTERAStatic.objRENTERASettings.IsTimeLogging)
                {
                    listItem["RENTERATimeLogging"] = obj.TimeList;
                }

                listItem.Update();
                context.ExecuteQuery();
                Success = true;

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                Success = false;
            }
            return listItem;
        }

        /// <summary>
        /// Rewrites only the responsible of an existing task, retrying once when the first write
        /// fails, then refreshes the attachments and the plain-text body in the same way as the
        /// edit path of AddEditTaskToSPList. A TaskId of 0 or below returns obj unchanged.
        /// </summary>
        public cTaskProperties EditTaskToResolveResponsible(cTaskProperties obj, bool LoadAttachments)
        {
            if(!cCommonFunctions.LogAndCheck("AddEditTaskToSPList", "SyvaNia.cSharePointFunctions", "", "")) return obj;
            try
            {
                List taskLst = objSPHelper.GetList(RENTERAStatic.TaskListName);
                ListItem listItem = null;
                bool IsFldMissing = false;

                cHTMLProcessor objHTML = new cHTMLProcessor();
                cXMLHelper objXML = new cXMLHelper();
                if (Convert.ToInt32(obj.TaskId) > 0)
                {
                    listItem = taskLst.GetItemById(obj.TaskId);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem = SetTaskPropertiesResolveResponsible(listItem, obj, ref IsFldMissing);
                    if (!IsFldMissing)
                    {
                        listItem = taskLst.GetItemById(obj.TaskId);
                        context.Load(listItem);
                        context.ExecuteQuery();
                        listItem = SetTaskPropertiesResolveResponsible(listItem, obj, ref IsFldMissing);

                    }
                    if (LoadAttachments)
                    {
                        obj.Attachments = GetTaskAttachments(obj.TaskId, false, "");
                    }
                    else
                    {
                        string atthachfolderPath = cCommonFunctions.getAppFolderPath("RENTERA");
                        obj.Attachments = GetTaskAttachments(obj.TaskId, true, atthachfolderPath);
                        obj.HTMLBody = SetAttachmentsLocalPathinBody(obj.HTMLBody, obj.TaskId, obj.Attachments);
                    }

                    obj.Task_Body = objHTML.HTMLtoTextUsingDoc(objXML.XMLDecode(obj.Task_Body)).Trim();


                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return obj;
        }

        /// <summary>
        /// Unlike SetTaskProperties, AssignedTo is left as it is when the user cannot be resolved.
        /// A null objResponsible throws into the catch, and Success is then false.
        /// </summary>
        private ListItem SetTaskPropertiesResolveResponsible(ListItem listItem, cTaskProperties obj, ref bool Success)
        {
            if (!cCommonFunctions.LogAndCheck("SetTaskProperties", "SyvaNia.cSharePointFunctions", "", "")) return listItem;
            try
            {
                User user = null;
                if (RENTERAStatic.objRENTERASettings.Responsibles != null)
                {
                    user = objSPHelper.GetUserById(obj.objResponsible.ID);
                }
                if (RENTERAStatic.objRENTERASettings.Responsibles != null)
                {
                    if (user != null) listItem["AssignedTo"] = user;


                }
                else
                {
                    listItem[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGASSIGNTO]] = obj.objResponsible.ID;
                }

                listItem.Update();
                context.ExecuteQuery();
                Success = true;

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                Success = false;
            }
            return listItem;
        }

        /// <summary>
        /// Compares FieldName with the dictionary values using case-sensitive ordinal string
        /// equality. A null dictionary throws into the catch and gives false.
        /// </summary>
        public bool CheckIfFieldExist(Dictionary<int, string> ExistingFieldsArr, string FieldName)
        {
            bool isFieldExists = false;
            if (!cCommonFunctions.LogAndCheck("CheckIfFieldExist", "SyvaNia.cSharePointFunctions", "", "")) return isFieldExists;
            try
            {

                if (ExistingFieldsArr.ContainsValue(FieldName))
                {


                    return isFieldExists = true;

                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                isFieldExists = false;
            }
            return isFieldExists;
        }

        /// <summary>
        /// Finds a settings item by Title and returns its KeyValue text. SecurityElement.Escape
        /// encodes XML special characters in ID, so a title containing &lt; or &amp; cannot break
        /// the CAML. No match, a null KeyValue cell or a missing mapping gives an empty string.
        /// </summary>
        public string GetSettingsInfo(string ID)
        {
            string regSettingID = "";
            if(!cCommonFunctions.LogAndCheck("GetSettingsInfo", "SyvaNia.cSharePointFunctions", "", "")) return "";


            try
            {
                string CamlQuery = "<View><Query><Where><Eq><FieldRef Name='Title'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(ID) + "</Value></Eq></Where></Query></View>";
                ListItemCollection collList = objSPHelper.GetListItems("RENTERA Settings", CamlQuery);
                foreach (ListItem olitm in collList)
                {
                    regSettingID = ((olitm[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"]])).ToString();
                    break;
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return regSettingID;
        }

        /// <summary>
        /// Writes key into the KeyValue column of the settings item whose Title is ID, through
        /// SaveitembyTitle. Unlike the other settings methods it skips LogAndCheck; it returns true
        /// once the call returns without throwing.
        /// </summary>
        public bool AddEditSettingsToSPList(string ID, string key)
        {

            bool success = false;

            try
            {
                objSPHelper.SaveitembyTitle("RENTERA Settings", ID, RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"], key);
                success = true;

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return success;
        }

        /// <summary>
        /// Returns the ID of the settings item with this Title. Each matching row overwrites the
        /// result, so with several rows the last one decides, and a last row whose Title differs in
        /// case gives an empty string.
        /// </summary>
        private string CheckSettingsInfo(string ID)
        {
            string regSettingID = "";
            if(!cCommonFunctions.LogAndCheck("CheckSettingsInfo", "SyvaNia.cSharePointFunctions", "", "")) return "";


            try
            {
                string CamlQuery = "<View><Query><Where><Eq><FieldRef Name='Title'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(ID) + "</Value></Eq></Where></Query></View>";
                ListItemCollection collList = objSPHelper.GetListItems("RENTERA Settings", CamlQuery);
                foreach (ListItem olitm in collList)
                {
                    // This ordinal comparison is stricter than the CAML filter, so a row the query
                    // matches can still be rejected here.
                    if (olitm["Title"].ToString() == ID)
                    {
                        regSettingID = (olitm["ID"]).ToString();
                    }
                    else
                    {
                        regSettingID = "";
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return regSettingID;
        }

        /// <summary>
        /// Asks cSyncSP for every change to the list since startToken, stores the returned token
        /// under TokenName and returns the changes keyed by item ID. When the token has not moved
        /// the dictionary is emptied, so no change is reported. An exception is logged and the
        /// token is not stored, so the next call reads the same changes again.
        /// </summary>
        public Dictionary<int, cSharePointChangeItem> GetChangedItemINDictionaryWhenSync(string strListname, string startToken, string TokenName)
        {
            Dictionary<int, cSharePointChangeItem> DicTaskChangedItems = new Dictionary<int, cSharePointChangeItem>();
            if(!cCommonFunctions.LogAndCheck("GetChangedItemINDictionaryWhenSync", "SyvaNia.cSharePointFunctions", "", "")) return null;
            try
            {
                string nextToken = "";
                cSyncSP objSyncSp = new cSyncSP();
                List objlist = objSPHelper.GetList(strListname);
                context.Load(objlist);
                context.ExecuteQuery();
                DicTaskChangedItems = objSyncSp.GetChangedItemDic(context, objlist, startToken, out nextToken);
                // A null result from cSyncSP is replaced by an empty dictionary, so callers can
                // iterate the result without a null check.
                if (DicTaskChangedItems == null)
                {
                    DicTaskChangedItems = new Dictionary<int, cSharePointChangeItem>();

                }
                if (startToken == nextToken)
                {
                    DicTaskChangedItems.Clear();
                }
                RENTERAStatic.SetValuesToReg(TokenName, nextToken);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return DicTaskChangedItems;
        }

        /// <summary>
        /// With no stored token, or on a first sync, every task is read and a fresh token is saved.
        /// Otherwise only changed items are returned: deletions become placeholder tasks with
        /// IsDeleted set, and other changes are read again from the list. The dictionary passed in
        /// is replaced by the fetched changes, so its contents are never read.
        /// </summary>
        public Dictionary<int, cTaskProperties> GetSyncTaskItem(Dictionary<int, cSharePointChangeItem> DicTaskChangedItems, bool IsFirstTimeSync)
        {
            Dictionary<int, cTaskProperties> dictTasks = new Dictionary<int, cTaskProperties>();
            if(!cCommonFunctions.LogAndCheck("GetSyncTaskItem", "SyvaNia.cSharePointFunctions", "", "")) return null;
            try
            {

                string nextToken = RENTERAStatic.GetValuesFromReg(RENTERAStatic.Tokennames.TaskToken.ToString());
                // The single | evaluates both operands; both are plain reads, so the outcome
                // matches ||.
                if (string.IsNullOrEmpty(nextToken) | IsFirstTimeSync)
                {

                    dictTasks = GetSPTaskItems();
                    // Called with an empty start token only to store a current token, so the next
                    // sync starts from this point; the changes it returns are discarded.
                    GetChangedItemINDictionaryWhenSync(RENTERAStatic.TaskListName, "", RENTERAStatic.Tokennames.TaskToken.ToString());

                }
                else
                {
                    DicTaskChangedItems = GetChangedItemINDictionaryWhenSync(RENTERAStatic.TaskListName, nextToken, RENTERAStatic.Tokennames.TaskToken.ToString());
                    foreach (var item in DicTaskChangedItems)
                    {
                        cTaskProperties task = new cTaskProperties();
                        if (item.Value.ActionType == cSharePointChangeItem.SharePointAction.DELETE)
                        {
                            task.TaskId = item.Value.ItemID;
                            task.Task_Name = "";
                            task.Task_Body = "";
                            task.Createdby = "";
                            task.Project = RENTERAStatic.GetFirstProjectName();
                            task.objResponsible = RENTERAStatic.GetFirstResponsibleObject();
                            if (RENTERAStatic.objRENTERASettings.Lanes.Count() > 0)
                            {
                                task.LaneID = RENTERAStatic.GetFirstLaneID();
                            }
                            task.PhaseId = RENTERAStatic.GetFirstPhaseID();

                            task.IsDeleted = true;
                        }
                        else
                        {
                            ListItem olitm = objSPHelper.GetItemById(RENTERAStatic.TaskListName, item.Value.ItemID);
                            // An item that cannot be read puts the old token back, so its change is read
                            // again on the next sync.
                            if (olitm == null)
                            {
                                RENTERAStatic.SetValuesToReg(RENTERAStatic.Tokennames.TaskToken.ToString(), nextToken);
                                continue;
                            }
                            task = GetTaskProperties(olitm);
                        }

                        dictTasks.Add(task.TaskId, task);

                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

            return dictTasks;
        }

        /// <summary>
        /// Adds a responsible for a user who has none yet. Name and ID come from the user value,
        /// the colour comes from cColorCode after the colours already in use are removed from it,
        /// and the extended array is written back to settings with IsNewResponsible set. Returns
        /// null on any exception.
        /// </summary>
        private cResponsibleProps NewResponsible(FieldUserValue AssignTo)
        {
            try
            {
                // A null Responsibles gives a null list, which the check below replaces with an
                // empty one.
                List<cResponsibleProps> lstRes = RENTERAStatic.objRENTERASettings.Responsibles != null ? RENTERAStatic.objRENTERASettings.Responsibles.ToList() : null;
                if (lstRes == null)
                {
                    lstRes = new List<cResponsibleProps>();
                }
                cColorCode objColor = new cColorCode();
                objColor.RemoveExistingColorsFromDictionary(RENTERAStatic.GetExistingResponsiblesColors());
                cResponsibleProps obj = new cResponsibleProps();
                obj.Name = AssignTo.LookupValue;
                obj.ID = AssignTo.LookupId;
                obj.Color = objColor.GetHexFromRGB(objColor.GetRGBFromColor(objColor.GetColorFromRGB("")));

                obj.PicPath = "";
                obj.NonKTMSPUser = true;
                lstRes.Add(obj);
                RENTERAStatic.objRENTERASettings.Responsibles = lstRes.ToArray();
                RENTERAStatic.IsNewResponsible = true;
                return obj;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Returns the responsible whose ID equals the user's LookupId and creates one through
        /// NewResponsible when none matches or no responsibles are configured. An exception gives
        /// null.
        /// </summary>
        private cResponsibleProps GetResponsible(FieldUserValue AssignTo)
        {
            cResponsibleProps resnew;
            try
            {
                if (RENTERAStatic.objRENTERASettings != null && RENTERAStatic.objRENTERASettings.Responsibles != null)
                {
                    cResponsibleProps res = RENTERAStatic.objRENTERASettings.Responsibles.Where(a => (a.ID == AssignTo.LookupId)).FirstOrDefault();

                    if (res == null)
                    {
                        resnew = this.NewResponsible(AssignTo);
                    }
                    else
                    {
                        resnew = res;

                    }
                }
                else
                {
                    resnew = this.NewResponsible(AssignTo);
                }


            }
            catch
            {
                resnew = null;
            }


            return resnew;


        }
        /// <summary>
        /// Turns one task item into a cTaskProperties, reversing the conversions of
        /// SetTaskProperties: work values are multiplied by 60, priority gets one added and the
        /// percent fraction is multiplied by 100. Dates are parsed to local time, then SetDates
        /// fills the gaps. An exception is logged and the partly filled task is returned; null
        /// comes back only when LogAndCheck fails.
        /// </summary>
        private cTaskProperties GetTaskProperties(ListItem lst)
        {
            cTaskProperties tempTask = new cTaskProperties();
            if(!cCommonFunctions.LogAndCheck("GetTaskProperties", "SyvaNia.cSharePointFunctions", "", "")) return null;

            try
            {

                tempTask.TaskId = Convert.ToInt32(lst["ID"]);
                if (lst["Title"] != null)
                {
                    tempTask.Task_Name = lst["Title"].ToString();
                }
                else
                {
                    tempTask.Task_Name = "";
                }

                if (lst["Body"] != null)
                {
                    // The body is kept twice: converted to plain text for Task_Body and as the raw
                    // HTML for HTMLBody.
                    tempTask.Task_Body = cCommonFunctions.ConvertHTMLToPlainText(lst["Body"].ToString());

                    tempTask.HTMLBody = lst["Body"].ToString();
                }
                else
                {
                    tempTask.Task_Body = "";
                    tempTask.HTMLBody = "";
                }

                if (lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGACTUALWORKINHR]] != null)
                {
                    tempTask.ActualworkInHrs = Convert.ToInt32(Convert.ToDecimal(lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGACTUALWORKINHR]]) * 60);
                }


                if (lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGTOTALWORKINHR]] != null)
                {
                    tempTask.TotalworkInHrs = Convert.ToInt32(Convert.ToDecimal(lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGTOTALWORKINHR]]) * 60);
                }

                if (lst["Priority"] != null)
                {
                    string Priority = lst["Priority"].ToString();
                    // Adding one undoes the minus one applied in SetTaskProperties, so the
                    // priority round-trips unchanged.
                    tempTask.Priority = RENTERAStatic.getPriority(Priority) + 1;
                }

                try
                {
                    string CompletePercent = ((lst["PercentComplete"])).ToString();
                    tempTask.CompletedInpercent = Convert.ToInt16(Convert.ToDecimal(CompletePercent) * 100);
                }
                catch
                {
                    tempTask.CompletedInpercent = 0;
                }

                if (lst["StartDate"] != null)
                {
                    DateTime due = DateTime.Parse(lst["StartDate"].ToString()).ToLocalTime();

                    tempTask.StartDate = due;
                }
                if (lst["DueDate"] != null)
                {
                    DateTime due = DateTime.Parse(lst["DueDate"].ToString()).ToLocalTime();

                    tempTask.DueDate = due;
                }


                if (lst["Created"] != null)
                {
                    DateTime Created = DateTime.Parse(lst["Created"].ToString()).ToLocalTime();

                    tempTask.DateCreated = Created;
                }

                if (lst["Modified"] != null)
                {
                    DateTime Modified = DateTime.Parse(lst["Modified"].ToString()).ToLocalTime();

                    tempTask.ModifiedDate = Modified;
                }


                if (lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGCOMPLETEDDATE]] != null)
                {
                    tempTask.DateCompleted = Convert.ToDateTime(lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[objSPLang.LNGCOMPLETEDDATE]]).ToLocalTime();
                }

                // The completed date is kept only at exactly 100 percent; any other value resets
                // it to year 1, which SetDates and SetTaskProperties treat as no date.
                if (tempTask.CompletedInpercent != 100)
                {
                    tempTask.DateCompleted = new DateTime(1, 1, 1);
                }

                try
                {
                    tempTask.Sequence = Convert.ToDouble(lst["RENTERATaskSequence"]);

                }
                catch
                {
                    tempTask.Sequence = 0;

                }




                // SetDates runs after every date is read and before the phase, project and
                // responsible, so it sees only the date and percent fields.
                tempTask = SetDates(tempTask);


                // An unknown phase name falls back to the first phase; a null Status leaves
                // PhaseId at its default.
                if (lst["Status"] != null)
                {
                    cPhaseProps phase = RENTERAStatic.GetPhaseByName(lst["Status"].ToString());
                    int id = 0;
                    if (phase != null)
                    {
                        id = phase.ID;
                    }
                    else
                    {
                        id = RENTERAStatic.GetFirstPhaseID();
                    }
                    tempTask.PhaseId = id;
                }


                // A null project cell becomes an empty string, so Project is never null after a
                // read.
                object property = lst[RENTERAStatic.objRENTERASettings.ProjectPros.InternalName];
                if (property == null)
                {
                    tempTask.Project = "";
                }
                else
                {
                    tempTask.Project = property.ToString();
                }

                // Without configured lanes LaneID keeps its default; with lanes, an empty lane
                // cell maps to the first lane.
                if (RENTERAStatic.objRENTERASettings.Lanes != null && RENTERAStatic.objRENTERASettings.Lanes.Count() > 0)
                {
                    object Lanes_properties = lst[RENTERAStatic.objRENTERASettings.LanePros.InternalName];
                    if (Lanes_properties == null)
                    {
                        tempTask.LaneID = RENTERAStatic.GetFirstLaneID();
                    }
                    else
                    {
                        tempTask.LaneID = RENTERAStatic.GetLaneID(Lanes_properties.ToString());
                    }
                }

                if (lst["AssignedTo"] != null)
                {
                    // The cell holds either an array of user values or a single one. Only the
                    // first user of an array is used, and an empty array leaves the responsible
                    // unset.
                    Type var = lst["AssignedTo"].GetType();
                    if (var.IsArray)
                    {
                        FieldUserValue[] AssignedToArr = (FieldUserValue[])lst["AssignedTo"];
                        if (AssignedToArr != null)
                        {
                            if (AssignedToArr.Count() > 0)
                            {
                                tempTask.objResponsible = GetResponsible(AssignedToArr[0]);
                            }
                        }
                    }
                    else
                    {
                        //If AssignedTo user is not
                        //in SP User Information list
                        //to overcome the exception
                        FieldUserValue AssignTo = (FieldUserValue)lst["AssignedTo"];
                        if (AssignTo.LookupValue == null)
                        {
                            tempTask.objResponsible = RENTERAStatic.GetDefaultResponsible();
                        }
                        else
                        {
                            tempTask.objResponsible = GetResponsible(AssignTo);
                        }

                    }

                }
                else
                {
                    // A task without an AssignedTo value gets the default responsible.
                    tempTask.objResponsible = RENTERAStatic.GetDefaultResponsible();
                }


                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    try
                    {
                        if (lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objRENTERASettings.ExtraFieldName]] != null)
                        {

                            string fieldvalue = lst[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objRENTERASettings.ExtraFieldName]].ToString();

                            tempTask.ExtraValue = fieldvalue;
                        }
                    }
                    catch
                    {
                    }
                }
                if (lst["RENTERACheckList"] != null)
                {
                    tempTask.CheckList = lst["RENTERACheckList"].ToString();
                }
                if (lst["RENTERATimeLogging"] != null)
                {
                    tempTask.TimeList = lst["RENTERATimeLogging"].ToString();
                }


                // Createdby starts empty. For an array the name comes from the matching
                // responsible, so an author who is not a responsible leaves it empty; a single
                // value uses its lookup text.
                tempTask.Createdby = "";
                if (lst["Author"] != null)
                {

                    Type var = lst["Author"].GetType();
                    if (var.IsArray)
                    {
                        FieldUserValue[] CreatedByArr = (FieldUserValue[])lst["Author"];
                        if (CreatedByArr != null)
                        {
                            if (CreatedByArr.Count() > 0)
                            {
                                cResponsibleProps res = RENTERAStatic.GetResponsibleObj(CreatedByArr[0].LookupId);
                                if (res != null)
                                {
                                    tempTask.Createdby = res.Name;
                                }
                            }
                        }
                    }
                    else
                    {

                        FieldUserValue createdUser = (FieldUserValue)lst["Author"];
                        if (createdUser.LookupValue != null)
                        {
                            tempTask.Createdby = createdUser.LookupValue;
                        }
                    }
                }
                string AuthenticationString = cCommonFunctions.getAppFolderPath("RENTERA");
                // When the Attachments cell reads True, the attachments are fetched into the app
                // folder and the HTML body is rewritten against them. A null cell throws into the
                // catch, after all the other fields are already filled.
                if (lst["Attachments"].ToString() == "True") // Attachments
                {
                    tempTask.Attachments = GetTaskAttachments(tempTask.TaskId, true, AuthenticationString);
                    tempTask.HTMLBody = SetAttachmentsLocalPathinBody(tempTask.HTMLBody, tempTask.TaskId, tempTask.Attachments);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return tempTask;


        }

        /// <summary>
        /// Takes the same arguments as GetTaskAttachments but calls GetAllAttachments instead of
        /// GetAllAttachmentsFromList; there is no LogAndCheck or catch here.
        /// </summary>
        public Dictionary<string, cAttachment> GetArticlesAttachments(int TaskId, bool downloadAttachment, string DowbloadPath)
        {
            return ObjSPAttachment.GetAllAttachments(RENTERAStatic.TaskListName, TaskId, downloadAttachment, DowbloadPath, context);
        }

        /// <summary>
        /// Returns TaskBody unchanged when UpdateSPAttachmentBody throws, so a failed rewrite still
        /// leaves the original body in place.
        /// </summary>
        public string SetAttachmentsLocalPathinBody(string TaskBody, int TaskId, Dictionary<string, cAttachment> Attachments)
        {
            string newHTML = TaskBody;
            try
            {
                newHTML = ObjSPAttachment.UpdateSPAttachmentBody(context, TaskBody, TaskId, cCommonFunctions.getAppFolderPath("RENTERA"), Attachments);
            }
            catch
            {
            }
            return newHTML;
        }

        /// <summary>
        /// Fills missing task dates from the dates present. The unset tests accept year 1 or any
        /// year from 4500 up, while the set tests exclude only 1, 4500 and 4501. An unset start
        /// takes the completed date; an unset due takes the completed date, else the start; a due
        /// before the start is moved to the start. For tasks at 100 percent, missing dates are then
        /// filled from the due date, the start or the current time, and each change sets
        /// IsTaskEdited.
        /// </summary>
        private cTaskProperties SetDates(cTaskProperties objtaskprop)
        {
            if(!cCommonFunctions.LogAndCheck("SetDates", "SyvaNia.cSharePointFunctions", "", "")) return null;
            try
            {
                if ((objtaskprop.StartDate.Year >= 4500) || (objtaskprop.StartDate.Year == 1))
                {
                    if (objtaskprop.DateCompleted.Year != 4501 && objtaskprop.DateCompleted.Year != 1 && objtaskprop.DateCompleted.Year != 4500)
                    {
                        objtaskprop.StartDate = objtaskprop.DateCompleted;
                        IsTaskEdited = true;
                    }
                }

                // Example: no due date, no completed date and a start on day 3: the due date
                // becomes day 3.
                if (objtaskprop.DueDate.Year >= 4500 || objtaskprop.DueDate.Year == 1)
                {
                    if (objtaskprop.DateCompleted.Year != 4501 && objtaskprop.DateCompleted.Year != 1 && objtaskprop.DateCompleted.Year != 4500)
                    {
                        objtaskprop.DueDate = objtaskprop.DateCompleted;
                        IsTaskEdited = true;
                    }
                    else if (objtaskprop.StartDate.Year != 4501 && objtaskprop.StartDate.Year != 1 && objtaskprop.StartDate.Year != 4500)
                    {
                        objtaskprop.DueDate = objtaskprop.StartDate;
                        IsTaskEdited = true;
                    }
                }
                else
                {
                    // Both dates are set here only when the start is set too; an unset start in
                    // year 1 is earlier than any due date, so this comparison never fires for it.
                    if (objtaskprop.DueDate < objtaskprop.StartDate)
                    {
                        objtaskprop.DueDate = objtaskprop.StartDate;
                        IsTaskEdited = true;
                    }
                }

                // Example: a finished task with no start, no due and no completed date has all
                // three set to the current time by the branch below.
                if (objtaskprop.CompletedInpercent == 100)
                {
                    if (objtaskprop.StartDate.Year != 4501 && objtaskprop.StartDate.Year != 1 && objtaskprop.StartDate.Year != 4500)
                    {
                        // Example: start day 10, completed day 8 and due day 12 give a completed
                        // date of day 12; with no due date it becomes day 10.
                        if (objtaskprop.DateCompleted < objtaskprop.StartDate)
                        {
                            if (objtaskprop.DueDate.Year != 4501 && objtaskprop.DueDate.Year != 1 && objtaskprop.DueDate.Year != 4500)
                            {
                                objtaskprop.CompletedInpercent = 100;
                                objtaskprop.DateCompleted = objtaskprop.DueDate;
                                IsTaskEdited = true;
                            }
                            else
                            {
                                objtaskprop.DateCompleted = objtaskprop.StartDate;
                            }
                            objtaskprop.CompletedInpercent = 100;
                            IsTaskEdited = true;
                        }
                    }
                    else if (objtaskprop.StartDate.Year >= 4500 || objtaskprop.StartDate.Year == 1)
                    {
                        if (objtaskprop.DueDate.Year != 4501 && objtaskprop.DueDate.Year != 1 && objtaskprop.DueDate.Year != 4500)
                        {
                            objtaskprop.CompletedInpercent = 100;
                            objtaskprop.StartDate = objtaskprop.DueDate;
                            objtaskprop.DateCompleted = objtaskprop.DueDate;
                            IsTaskEdited = true;
                        }
                        else
                        {
                            objtaskprop.CompletedInpercent = 100;
                            objtaskprop.StartDate = DateTime.Now;
                            objtaskprop.DueDate = DateTime.Now;
                            objtaskprop.DateCompleted = DateTime.Now;
                            IsTaskEdited = true;
                        }
                    }

                    // After the adjustments above, a set due date fills a missing completed date;
                    // otherwise a due before the start is moved up to it, or a missing start takes
                    // the due date.
                    if (objtaskprop.DueDate.Year != 4501 && objtaskprop.DueDate.Year != 1 && objtaskprop.DueDate.Year != 4500)
                    {
                        if (objtaskprop.DateCompleted.Year >= 4500 || objtaskprop.DateCompleted.Year == 1)
                        {
                            objtaskprop.CompletedInpercent = 100;
                            objtaskprop.DateCompleted = objtaskprop.DueDate;
                            IsTaskEdited = true;
                        }
                        else
                            if (objtaskprop.StartDate.Year != 4501 && objtaskprop.StartDate.Year != 1 && objtaskprop.StartDate.Year != 4500)
                            {
                                if (objtaskprop.DueDate < objtaskprop.StartDate)
                                {
                                    objtaskprop.DueDate = objtaskprop.StartDate;
                                    IsTaskEdited = true;
                                }
                            }
                            else if (objtaskprop.StartDate.Year >= 4500 || objtaskprop.StartDate.Year == 1)
                            {
                                objtaskprop.StartDate = objtaskprop.DueDate;
                                IsTaskEdited = true;
                            }
                    }

                    // The last fallback: a finished task still without a completed date gets the
                    // current time.
                    if (objtaskprop.DateCompleted.Year >= 4500 || objtaskprop.DateCompleted.Year == 1)
                    {
                        objtaskprop.CompletedInpercent = 100;
                        objtaskprop.DateCompleted = DateTime.Now;
                        IsTaskEdited = true;

                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return objtaskprop;
        }

        /// <summary>
        /// True only when GetList returns a non-null list without throwing; any exception gives
        /// false.
        /// </summary>
        public bool CheckOldSPList(string listname)
        {
            bool success = false;
            if(!cCommonFunctions.LogAndCheck("CheckOldSPList", "SyvaNia.cSharePointFunctions", "", "")) return false;
            try
            {
                List tmpList = objSPHelper.GetList(listname);
                if (tmpList != null)
                {
                    success = true;
                }
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Turns off unique values on the project column, found by its display name in
        /// ProjectPros.Name. Any failure returns false without logging.
        /// </summary>
        public bool RemoveEnforceUniqueForProject()
        {
            bool success = false;
            if(!cCommonFunctions.LogAndCheck("RemoveEnforceUniqueForProject", "SyvaNia.cSharePointFunctions", "", "")) return false;
            try
            {
                List lst = objSPHelper.GetList(RENTERAStatic.TaskListName);
                Field phase = lst.Fields.GetByInternalNameOrTitle(RENTERAStatic.objRENTERASettings.ProjectPros.Name);
                phase.EnforceUniqueValues = false;
                phase.Update();
                context.ExecuteQuery();
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Moves one column to a localized one during an upgrade. For "Phase Description" a new
        /// note column is added to the phases list, and for "Completed Date" a new date column is
        /// added to the projects list. Each case copies the old values across, drops the old column
        /// from the default view and hides it. Any other fieldName returns false.
        /// </summary>
        public bool ChangeFieldNameWhileUpgrade(string fieldName)
        {
            bool success = false;
            if(!cCommonFunctions.LogAndCheck("ChangeFieldNameWhileUpgrade", "SyvaNia.cSharePointFunctions", "", "")) return false;
            try
            {
                if (fieldName == "Phase Description")
                {
                    List lstPhases = objSPHelper.GetList("RENTERA Phases");
                    string[] phasesfldexists = new string[] { objSPLang.LNGPHASEDESCRIPTION };
                    Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                    ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(lstPhases, phasesfldexists);
                    Field phasedesc = null;
                    if (!CheckIfFieldExist(ExistingFieldsArr, objSPLang.LNGPHASEDESCRIPTION))
                    {

                        phasedesc = objSPHelper.AddNoteField(lstPhases, false, false, "Phase Description", objSPLang.LNGPHASEDESCRIPTION, true, true, true, AddFieldOptions.AddToAllContentTypes);
                        phasedesc.Update();
                        context.ExecuteQuery();
                        Dictionary<string, string> dicphasesproperties = new Dictionary<string, string>();
                        dicphasesproperties = objSPHelper.GetInternalname("RENTERA Phases");
                        ListItemCollection lstphases = objSPHelper.GetListItems("RENTERA Phases", "");
                        // Item updates are only queued in this loop; the ExecuteQuery that loads
                        // the views sends them together.
                        foreach (ListItem olitem in lstphases)
                        {
                            if ((olitem[dicphasesproperties["PhaseDescription"]]) != null)
                            {
                                string phaseDesc = (olitem[dicphasesproperties["PhaseDescription"]]).ToString();
                                olitem[dicphasesproperties[objSPLang.LNGPHASEDESCRIPTION]] = phaseDesc;
                                olitem.Update();
                            }
                        }

                        ViewCollection vwPhaseCol = lstPhases.Views;
                        context.Load(vwPhaseCol);
                        context.ExecuteQuery();
                        foreach (View view in vwPhaseCol)
                        {
                            if (view.DefaultView)
                            {
                                ViewFieldCollection viewFields = view.ViewFields;
                                // Only the first default view found is changed; the break leaves
                                // any other view as it is.
                                viewFields.Remove(dicphasesproperties["PhaseDescription"]);
                                view.Update();
                                break;
                            }
                        }
                        context.ExecuteQuery();
                        objSPHelper.HideSPColumn(lstPhases, "PhaseDescription");
                        success = true;
                    }
                    // success is true also when the new column already existed, so a repeated
                    // upgrade reports success without changing anything.
                    success = true;
                }
                else if (fieldName == "Completed Date")
                {
                    List lstProjects = objSPHelper.GetList("RENTERA Projects");
                    string[] projectsfldexists = new string[] { objSPLang.LNGCOMPLETEDDATE };
                    Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                    ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(lstProjects, projectsfldexists);
                    Field CompletedDate = null;
                    if (!CheckIfFieldExist(ExistingFieldsArr, objSPLang.LNGCOMPLETEDDATE))
                    {

                        CompletedDate = objSPHelper.AddDateTimeField(lstProjects, false, false, "CompletedDate", objSPLang.LNGCOMPLETEDDATE, true, cSharePointHelper.DateTimeFormats.DateOnly, true, AddFieldOptions.AddToAllContentTypes);
                        CompletedDate.Update();
                        context.ExecuteQuery();

                        Dictionary<string, string> dicprojectsproperties = new Dictionary<string, string>();
                        dicprojectsproperties = objSPHelper.GetInternalname("RENTERA Projects");
                        ListItemCollection lstprojects = objSPHelper.GetListItems("RENTERA Projects", "");
                        foreach (ListItem olitem in lstprojects)
                        {
                            // A null End Date is skipped, so the completed date stays empty.
                            if (olitem[dicprojectsproperties["End Date"]] != null)
                            {
                                DateTime completeDate = Convert.ToDateTime(olitem[dicprojectsproperties["End Date"]]);
                                olitem[dicprojectsproperties[objSPLang.LNGCOMPLETEDDATE]] = completeDate;
                                olitem.Update();
                            }
                        }

                        ViewCollection vwProjCol = lstProjects.Views;
                        context.Load(vwProjCol);
                        context.ExecuteQuery();
                        foreach (View view in vwProjCol)
                        {
                            if (view.DefaultView)
                            {
                                ViewFieldCollection viewFields = view.ViewFields;
                                viewFields.Remove(dicprojectsproperties["End Date"]);
                                view.Update();
                                break;
                            }
                        }
                        context.ExecuteQuery();
                        objSPHelper.HideSPColumn(lstProjects, "End Date");
                        success = true;
                    }
                    success = true;
                }
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// When the settings list has no Value column, adds it, renames Title to Key, copies each
        /// Registration Info value into the KeyValue column, drops Registration Info from the
        /// default view and hides it. Returns true when Value already existed or the steps finish,
        /// and false on an exception outside the view loop.
        /// </summary>
        public bool HideSettingsField()
        {
            if(!cCommonFunctions.LogAndCheck("HideSettingsField", "SyvaNia.cSharePointFunctions", "", "")) return false;
            bool success = false;

            try
            {

                List lstSettings = objSPHelper.GetList("RENTERA Settings");
                string[] lstSettingsFlds = new string[] { "Registration Info", "Registration Serial No", "Value" };
                Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(lstSettings, lstSettingsFlds);
                Field value = null;
                if (!CheckIfFieldExist(ExistingFieldsArr, "Value"))
                {

                    value = objSPHelper.AddTextField(lstSettings, true, true, false, "Value", "Value", true, true, AddFieldOptions.AddToAllContentTypes);
                    value.Update();
                    context.ExecuteQuery();
                    FieldCollection fieldCol = lstSettings.Fields;
                    context.Load(fieldCol);
                    Field key = objSPHelper.ChangeField(fieldCol, "Title", "Key", true, true);
                    ListItemCollection collListItem = objSPHelper.GetListItems("RENTERA Settings", "");
                    foreach (ListItem olitm in collListItem)
                    {
                        string regInfo = "";
                        try
                        {
                            // Registration_x0020_Info is the internal name of the Registration
                            // Info column with its space encoded; a missing or null cell leaves
                            // regInfo empty, and the item is skipped.
                            regInfo = (olitm["Registration_x0020_Info"]).ToString();
                        }
                        catch
                        {
                        }
                        if (!string.IsNullOrEmpty(regInfo))
                        {
                            olitm[RENTERAStatic.objOLSettings.objDicInternalRegistrationName["KeyValue"]] = regInfo;
                            olitm.Update();
                        }
                    }

                    ViewCollection vwOnlySettings = lstSettings.Views;
                    context.Load(vwOnlySettings);
                    // This query also sends the item updates queued in the loop above.
                    context.ExecuteQuery();

                    try
                    {
                        // The break skips the ExecuteQuery inside the loop, so the default view
                        // change stays queued on the context until its next query. Errors in this
                        // loop show a message box instead of being logged.
                        foreach (View view in vwOnlySettings)
                        {
                            if (view.DefaultView)
                            {
                                if (view.DefaultView)
                                {
                                    ViewFieldCollection viewFields = view.ViewFields;

                                    viewFields.Remove("Registration_x0020_Info");
                                    view.Update();
                                    break;
                                }
                            }
                            context.ExecuteQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    objSPHelper.HideSPColumn(lstSettings, "Registration Info");

                    success = true;
                }
                success = true;
            }
            catch
            {
                return false;
            }
            return success;
        }

        /// <summary>
        /// Returns true at once when a list with the new name can be loaded. Otherwise loads the
        /// list under the old name and renames it; false when neither works.
        /// </summary>
        public bool ChangeListNamesWhileUpgrade(string oldListName, string NewListName)
        {
            bool success;
            if(!cCommonFunctions.LogAndCheck("ChangeListNamesWhileUpgrade", "SyvaNia.cSharePointFunctions", "", "")) return false;
            success = false;
            List objNewLst = null;
            try
            {
                objNewLst = objSPHelper.GetList(NewListName);
                context.Load(objNewLst);
                context.ExecuteQuery();
                return true;
            }
            catch
            {
                //List with new name doesn't exist
            }

            try
            {

                objNewLst = objSPHelper.GetList(oldListName);
                context.Load(objNewLst);
                context.ExecuteQuery();
                objNewLst.Title = NewListName;
                objNewLst.Update();
                context.ExecuteQuery();
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Replaces the whole choice set of a task list column, found by internal name or title,
        /// with ChoiceValues. Example: choices {A, B} and ChoiceValues {B, C} leave {B, C}. Errors
        /// are logged, not thrown.
        /// </summary>
        public void AddValuesChoiceField(List<string> ChoiceValues, string strFieldName)
        {
            try
            {
                Web web = context.Web;
                List tasksList = web.Lists.GetByTitle(RENTERAStatic.TaskListName);
                FieldCollection fieldColl = tasksList.Fields;
                Field field = tasksList.Fields.GetByInternalNameOrTitle(strFieldName);
                context.Load(field);
                context.ExecuteQuery();
                // CastTo gives a typed FieldChoice view of the same field, which must be loaded
                // again before Choices can be assigned and updated.
                FieldChoice choiceField = context.CastTo<FieldChoice>(field);
                context.Load(choiceField);
                context.ExecuteQuery();
                choiceField.Choices = ChoiceValues.ToArray();
                choiceField.Update();
                context.ExecuteQuery();

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// The Get...Choices methods differ only in the column they ask for; SPTaskList is passed
        /// as it stands and is null until LoadTaskList has run. Any exception is logged and gives
        /// null.
        /// </summary>
        public Dictionary<string, string> GetProjectChoices()
        {
            try
            {
                return objSPHelper.GetFieldChoices(RENTERAStatic.objRENTERASettings.ProjectPros.InternalName, RENTERAStatic.TaskListName, SPTaskList);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        public Dictionary<string, string> GetLanesChoices()
        {
            try
            {
                return objSPHelper.GetFieldChoices(RENTERAStatic.objRENTERASettings.LanePros.InternalName, RENTERAStatic.TaskListName, SPTaskList);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        public Dictionary<string, string> GetStatusChoices()
        {
            try
            {
                return objSPHelper.GetFieldChoices("Status", RENTERAStatic.TaskListName, SPTaskList);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        public Dictionary<string, string> GetPriorityChoices()
        {
            try
            {
                return objSPHelper.GetFieldChoices("Priority", RENTERAStatic.TaskListName, SPTaskList);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        public Dictionary<string, string> GetExtraFieldChoices()
        {
            try
            {
                return objSPHelper.GetFieldChoices(RENTERAStatic.objRENTERASettings.ExtraFieldName, RENTERAStatic.TaskListName, SPTaskList);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Forwards to the attachment helper with the task list name, without LogAndCheck or a
        /// catch, so exceptions reach the caller.
        /// </summary>
        public void DeleteAttachment(int ItemId, string AttachmentPath)
        {
            ObjSPAttachment.DeleteAttachedFileFromListItem(context, "", ItemId, AttachmentPath, RENTERAStatic.TaskListName);

        }
        /// <summary>
        /// Converts the localized description column of the task list to rich text, by list name
        /// through objSPHelper.
        /// </summary>
        public void UpdateDescriptionField()
        {
            objSPHelper.UpdateFieldToRichText(RENTERAStatic.TaskListName, objSPLang.LNGDESCRIPTION);
        }
        /// <summary>
        /// Returns every list of the web, not only the task list. An exception is logged and gives
        /// null.
        /// </summary>
        public ListCollection GetTaskList()
        {
            if(!cCommonFunctions.LogAndCheck("GetTaskList", "KBaseCommonCodes.cDataLayer", "", "")) return null;

            try
            {
                ListCollection oSPList = objSPHelper.GetLists();
                return oSPList;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Creates or finds the task content type, creates six site columns (sequence, completed
        /// date, total and actual work, checklist and time log), links them to it while removing
        /// Predecessors and TaskGroup, links the content type to taskLst and caches its ID through
        /// GetLstCT. IsCTCreated from CreateContentType is handed to each CreateSiteColumn call.
        /// </summary>
        public void CreateRENTERAContentType(List taskLst)
        {
            if (!cCommonFunctions.LogAndCheck("CreateRENTERAContentType", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {
                bool IsCTCreated = false;
                ContentType KTMCT;
                bool IsListCTAlreadyLinked = false;
                KTMCT = objSPHelper.CreateContentType("RENTERA Task", "0x0108", out IsCTCreated, out IsListCTAlreadyLinked);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERATaskSequence", objSPLang.LNGSEQUENCE, "Number", false, false, true, cSharePointHelper.DateTimeFormats.NaN, false);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERACompletedDate", objSPLang.LNGCOMPLETEDDATE, "DateTime", false, false, false, cSharePointHelper.DateTimeFormats.DateOnly, false);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERATotalWorkInHrs", objSPLang.LNGTOTALWORKINHR, "Number", false, false, false, cSharePointHelper.DateTimeFormats.NaN, false);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERAActualWorkInHrs", objSPLang.LNGACTUALWORKINHR, "Number", false, false, false, cSharePointHelper.DateTimeFormats.NaN, false);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERACheckList", objSPLang.LNGCHECKLIST, "Note", false, false, false, cSharePointHelper.DateTimeFormats.NaN, true);
                objSPHelper.CreateSiteColumn(IsCTCreated, "RENTERATimeLogging", objSPLang.LNGTIMELOGGING, "Note", false, false, false, cSharePointHelper.DateTimeFormats.NaN, true);
                string[] colNames = new string[] { "RENTERATaskSequence", "RENTERACompletedDate", "RENTERATotalWorkInHrs", "RENTERAActualWorkInHrs", "RENTERACheckList", "RENTERATimeLogging" };
                string[] colToRemove = new string[] { "Predecessors", "TaskGroup" };
                if (!objSPHelper.LinkSiteColumnToCT(KTMCT, colNames, colToRemove))
                {
                    //couldn't attach the CT to CT collection. quit now.
                    return;
                }
                Boolean hideCT = true;
                hideCT = !RENTERAStatic.objRENTERASettings.IsCustomTaskList; //show the RENTERA Task CT when *our* task list is not in use
                objSPHelper.LinkCTToLst(KTMCT, taskLst, hideCT);
                // Calling GetLstCT with null loads the task list by name and stores the content
                // type ID in ContentTypeRENTERATaskID, which SetTaskProperties writes onto every
                // item.
                GetLstCT(null);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Links the AssignedTo site column into the task list by name; errors are logged, not
        /// thrown.
        /// </summary>
        public void CreateAssignToSiteColumn()
        {
            if(!cCommonFunctions.LogAndCheck("CreateAssignToSiteColumn", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {
                objSPHelper.LinkSiteColumnInList("AssignedTo", RENTERAStatic.TaskListName);

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);

            }
        }
        /// <summary>
        /// Moves every task item from the older localized columns into the content type's site
        /// columns and assigns the content type. All item updates go out in one ExecuteQuery after
        /// the loop, so an error there throws before the old columns are deleted. Deletion runs
        /// only when the sequence title is mapped, and a missing mapping for one of the other three
        /// titles throws into the catch.
        /// </summary>
        public void UpdateTaskSequenceValue(ContentType CT, List taskList)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateTaskSequence", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {

                if (taskList != null)
                {
                    ListItemCollection collListItem = objSPHelper.GetListItems(taskList, "");
                    // The array keeps each updated item so it can be loaded, letting the single
                    // query below send the updates and refresh the items together.
                    ListItem[] arrListitm = new ListItem[collListItem.Count];
                    int itemnum = 0;
                    foreach (ListItem olitm1 in collListItem)
                    {
                        if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objLang.LNGSEQUENCE))
                        {
                            if (olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGSEQUENCE]] != null)
                            {
                                olitm1["RENTERATaskSequence"] = olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGSEQUENCE]];
                            }
                        }

                        if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objLang.LNGCOMPLETEDDATE))
                        {
                            if (olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGCOMPLETEDDATE]] != null)
                            {
                                olitm1["RENTERACompletedDate"] = olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGCOMPLETEDDATE]];
                            }
                        }
                        if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objLang.LNGTOTALWORKINHR))
                        {
                            if (olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGTOTALWORKINHR]] != null)
                            {
                                olitm1["RENTERATotalWorkInHrs"] = olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGTOTALWORKINHR]];
                            }
                        }
                        if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objLang.LNGACTUALWORKINHR))
                        {
                            if (olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGACTUALWORKINHR]] != null)
                            {
                                olitm1["RENTERAActualWorkInHrs"] = olitm1[RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGACTUALWORKINHR]];
                            }
                        }
                        olitm1["ContentTypeId"] = CT.Id;
                        olitm1.Update();
                        arrListitm[itemnum] = olitm1;
                        context.Load(arrListitm[itemnum]);
                        itemnum = itemnum + 1;
                    }
                    context.ExecuteQuery();
                    if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objLang.LNGSEQUENCE))
                    {
                        FieldCollection flds = taskList.Fields;
                        objSPHelper.DeleteField(flds, RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGSEQUENCE]);
                        objSPHelper.DeleteField(flds, RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGCOMPLETEDDATE]);
                        objSPHelper.DeleteField(flds, RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGTOTALWORKINHR]);
                        objSPHelper.DeleteField(flds, RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objLang.LNGACTUALWORKINHR]);

                        taskList.Update();
                        context.ExecuteQuery();
                    }
                }

            }

            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// Links the project, phase, lane, assign-to, completed-date and work columns, plus the
        /// extra field when one is mapped, to the content type by name or title. Any failure is
        /// swallowed without logging.
        /// </summary>
        public void LinkAllFieldsToCT(ContentType CT, List taskList)
        {
            if (!cCommonFunctions.LogAndCheck("LinkAllFieldsToCT", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {

                if (taskList != null)
                {
                    string[] lnkFields = new string[] { RENTERAStatic.objRENTERASettings.ProjectPros.Name, objSPLang.LNGPHASE, RENTERAStatic.objRENTERASettings.LanePros.Name, objSPLang.LNGASSIGNTO, objSPLang.LNGCOMPLETEDDATE, objSPLang.LNGTOTALWORKINHR, objSPLang.LNGACTUALWORKINHR };
                    foreach (string str in lnkFields)
                    {
                        objSPHelper.LinkCTToListField(CT, taskList.Fields.GetByInternalNameOrTitle(str));
                    }
                    if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                    {
                        if (RENTERAStatic.objOLSettings.objDicInternalTaskName.ContainsKey(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                        {
                            objSPHelper.LinkCTToListField(CT, taskList.Fields.GetByInternalNameOrTitle(RENTERAStatic.objOLSettings.objDicInternalTaskName[RENTERAStatic.objRENTERASettings.ExtraFieldName]));
                        }
                    }
                }

            }

            catch
            {
            }
        }

        /// <summary>
        /// Returns the task content type of taskList, loading the task list by name when null is
        /// passed, and stores its ID for SetTaskProperties. An exception is logged and gives null.
        /// </summary>
        public ContentType GetLstCT(List taskList)
        {
            if(!cCommonFunctions.LogAndCheck("GetLstCT", "SyvaNia.cSharePointFunctions", "", "")) return null;
            try
            {
                ContentType CT = null;
                if (taskList == null)
                {
                    taskList = objSPHelper.GetList(RENTERAStatic.TaskListName);
                }
                if (taskList != null)
                {
                    CT = objSPHelper.GetLstCT(taskList, "RENTERA Task");

                    if (CT != null)
                    {
                        RENTERAStatic.ContentTypeRENTERATaskID = (CT.Id).ToString();
                    }
                }
                return CT;

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Any failure is swallowed, leaving SPTaskList as it was.
        /// </summary>
        public void LoadTaskList()
        {
            try
            {
                this.SPTaskList = objSPHelper.GetList(RENTERAStatic.TaskListName);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Upgrades the task list in a fixed order: the AssignedTo column is linked first, then the
        /// content type is created and read, the old column values are moved into the site columns,
        /// and the remaining fields are linked to it. The calls go through
        /// RENTERAStatic.ObjDataLayer.objSPFunc instead of this instance, and any failure is
        /// swallowed.
        /// </summary>
        public void updateTaskListWhileUpgrade()
        {
            if (!cCommonFunctions.LogAndCheck("updateTaskListWhileUpgrade", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {

                RENTERAStatic.ObjDataLayer.objSPFunc.CreateAssignToSiteColumn();
                List taskLst = RENTERAStatic.ObjDataLayer.objSPHelper.GetList(RENTERAStatic.TaskListName);
                RENTERAStatic.ObjDataLayer.objSPFunc.CreateRENTERAContentType(taskLst);
                ContentType CT = RENTERAStatic.ObjDataLayer.objSPFunc.GetLstCT(taskLst);
                RENTERAStatic.ObjDataLayer.objSPFunc.UpdateTaskSequenceValue(CT, taskLst);
                RENTERAStatic.ObjDataLayer.objSPFunc.LinkAllFieldsToCT(CT, taskLst);
                if (taskLst.Title == "RENTERA Tasks")
                {
                    // Only on the list with the default title, every content type whose name
                    // differs from the task content type is deleted; other lists keep theirs.
                    for (int i = 0; i < taskLst.ContentTypes.Count; i++)
                    {
                        if (taskLst.ContentTypes[i].Name != CT.Name)
                        {
                            taskLst.ContentTypes[i].DeleteObject();
                        }

                    }
                    taskLst.Update();
                    context.ExecuteQuery();
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a permission set of four kinds and asks the server whether the current user holds
        /// them; DoesUserHavePermissions reports true only when the user holds every one. The
        /// result is only a pending value until ExecuteQuery runs, and a failed query gives false.
        /// </summary>
        public bool CheckDesignPermission()
        {
            bool AllowKTMtoRun = false;
            Web web = context.Web;
            context.Load(web);
            BasePermissions permissions = new BasePermissions();
            permissions.Set(PermissionKind.ApplyStyleSheets);
            permissions.Set(PermissionKind.ManageLists);
            permissions.Set(PermissionKind.AddAndCustomizePages);
            permissions.Set(PermissionKind.ApplyThemeAndBorder);
            ClientResult<bool> hasPermissions = web.DoesUserHavePermissions(permissions);
            try
            {
                context.ExecuteQuery();
                if (hasPermissions.Value)
                {
                    AllowKTMtoRun = true;
                }
                else
                {
                    AllowKTMtoRun = false;
                }
            }
            catch
            {
            }
            return AllowKTMtoRun;
        }

        /// <summary>
        /// Moves the add-in to the current TaskListName. A list other than the default one loses
        /// the task content type, the sync token is removed, the lists are recreated through the
        /// data layer, the extra choice column is added when missing, the internal-name dictionary
        /// is rebuilt and the configured choice values are written. Errors are logged.
        /// </summary>
        public void SwitchTaskList()
        {
            if (!cCommonFunctions.LogAndCheck("SwitchTaskList", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {
                List tasklistwithext = objSPHelper.GetList(RENTERAStatic.TaskListName);
                if (tasklistwithext != null)
                {
                    if (RENTERAStatic.TaskListName != "RENTERA Tasks")
                    {
                        objSPHelper.DeleteContentTypeFromList(tasklistwithext, "RENTERA Task");

                    }
                    // Without a stored token, the next GetSyncTaskItem reads every task of the new
                    // list instead of changes since a token from the old one.
                    RENTERAStatic.RemoveToken(RENTERAStatic.Tokennames.TaskToken);
                    bool IsListExists = false;
                    RENTERAStatic.ObjDataLayer.CreateSPList(true, out IsListExists, true);
                    tasklistwithext = objSPHelper.GetList(RENTERAStatic.TaskListName);
                    if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                    {

                        Field extrafield = null;
                        if (!objSPHelper.ListFieldExists(tasklistwithext, RENTERAStatic.objRENTERASettings.ExtraFieldName))
                        {
                            extrafield = objSPHelper.AddChoiceField(tasklistwithext, RENTERAStatic.objRENTERASettings.ExtraFieldName, true, AddFieldOptions.AddToAllContentTypes, RENTERAStatic.objRENTERASettings.ExtraFieldName, RENTERAStatic.objRENTERASettings.ExtraFieldName);
                        }
                        if (extrafield != null)
                        {
                            extrafield.Update();
                            context.ExecuteQuery();
                        }

                    }
                    // The dictionary is rebuilt from the new list, so SetTaskProperties and
                    // GetTaskProperties resolve localized titles to that list's internal names.
                    RENTERAStatic.objOLSettings.objDicInternalTaskName = RENTERAStatic.ObjDataLayer.FillTaskFiledsInterNameDictionaries();
                    if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName) && RENTERAStatic.objRENTERASettings.ExtraValues != null && RENTERAStatic.objRENTERASettings.ExtraValues.Count() > 0)
                    {
                        AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.ExtraValues), RENTERAStatic.objRENTERASettings.ExtraFieldName);
                    }
                    if (RENTERAStatic.objRENTERASettings.Lanes != null && RENTERAStatic.objRENTERASettings.Lanes.Count() > 0)
                    {
                        AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Lanes), RENTERAStatic.objRENTERASettings.LanePros.Name);
                    }
                    if (RENTERAStatic.objRENTERASettings.Phases != null && RENTERAStatic.objRENTERASettings.Phases.Count() > 0)
                    {
                        AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Phases), "Status");
                    }
                    if (RENTERAStatic.objRENTERASettings.Projects != null && RENTERAStatic.objRENTERASettings.Projects.Count() > 0)
                    {
                        AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Projects), RENTERAStatic.objRENTERASettings.ProjectPros.Name);
                    }
                    if (RENTERAStatic.objRENTERASettings.Lanes != null && RENTERAStatic.objRENTERASettings.Lanes.Count() > 0)
                    {
                        AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Lanes), RENTERAStatic.objRENTERASettings.LanePros.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Renames the task list column found as oldname to newname through ChangeField on the
        /// loaded field collection. Errors are logged.
        /// </summary>
        public void RenameExtraValueinTasklist(string oldname, string newname)
        {
            if (!cCommonFunctions.LogAndCheck("RenameExtraValueinTasklist", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {
                List tasklistwithext = objSPHelper.GetList(RENTERAStatic.TaskListName);
                FieldCollection fldcol = tasklistwithext.Fields;
                context.Load(fldcol);
                Field flduser = objSPHelper.ChangeField(fldcol, oldname, newname, false, false);



            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Adds the extra choice column to the task list when no column has that name; nothing is
        /// written when it exists. Errors are logged.
        /// </summary>
        public void CreateExtraFiledLoockup()
        {
            if (!cCommonFunctions.LogAndCheck("CreateExtraFiledLoockup", "SyvaNia.cSharePointFunctions", "", "")) return;
            try
            {
                List tasklistwithext = objSPHelper.GetList(RENTERAStatic.TaskListName);
                string[] lnkFields = new string[] { RENTERAStatic.objRENTERASettings.ExtraFieldName };
                Dictionary<int, string> ExistingFieldsArr = new Dictionary<int, string>();
                ExistingFieldsArr = objSPHelper.CheckExistingFieldArray(tasklistwithext, lnkFields);
                Field extrafield = null;
                if (!CheckIfFieldExist(ExistingFieldsArr, RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    extrafield = objSPHelper.AddChoiceField(tasklistwithext, RENTERAStatic.objRENTERASettings.ExtraFieldName, true, AddFieldOptions.AddToAllContentTypes, RENTERAStatic.objRENTERASettings.ExtraFieldName, RENTERAStatic.objRENTERASettings.ExtraFieldName);
                }
                if (extrafield != null)
                {
                    extrafield.Update();
                    context.ExecuteQuery();


                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Writes choice values to the task list only for the collections that changed between
        /// objOldSettings and the current settings. Null ExtraValues on either side, and null old
        /// lanes, are first replaced by empty arrays, which changes both settings objects. Errors
        /// are logged.
        /// </summary>
        public void UpdateChoices(cRENTERASettings objOldSettings)
        {
            try
            {
                // A null old project list always rewrites the choices; otherwise they are
                // rewritten only when the arrays differ element by element.
                if (objOldSettings.Projects == null || !objOldSettings.Projects.SequenceEqual(RENTERAStatic.objRENTERASettings.Projects))
                {
                    AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Projects), RENTERAStatic.objRENTERASettings.ProjectPros.InternalName);
                }
                if (objOldSettings.Lanes == null)
                {
                    objOldSettings.Lanes = new cLanePropertiesSP[] { };
                }
                // The lanes are compared only when the current lanes are set, because
                // SequenceEqual throws on null.
                if ((objOldSettings.Lanes == null && RENTERAStatic.objRENTERASettings.Lanes != null && RENTERAStatic.objRENTERASettings.Lanes.Count() > 0) || (RENTERAStatic.objRENTERASettings.Lanes != null && !objOldSettings.Lanes.SequenceEqual(RENTERAStatic.objRENTERASettings.Lanes)))
                {
                    AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.Lanes), RENTERAStatic.objRENTERASettings.LanePros.InternalName);
                }
                List<cExtraFieldPropertiesSP> lstExtra = new List<cExtraFieldPropertiesSP>();
                if (objOldSettings.ExtraValues == null)
                {
                    objOldSettings.ExtraValues = lstExtra.ToArray();
                }
                if (RENTERAStatic.objRENTERASettings.ExtraValues == null)
                {
                    RENTERAStatic.objRENTERASettings.ExtraValues = lstExtra.ToArray();
                }
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName) && !objOldSettings.ExtraValues.SequenceEqual(RENTERAStatic.objRENTERASettings.ExtraValues))
                {
                    AddValuesChoiceField(RENTERAStatic.MyChoiceFieldValues(RENTERAStatic.objRENTERASettings.ExtraValues), RENTERAStatic.objRENTERASettings.ExtraFieldName);
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Merges every site user into the responsibles: a user with no matching ID gets a new
        /// entry with a colour not yet in use, and a matching one has its stored entry renamed to
        /// the user's current full name. The settings array is replaced only when the loop
        /// finishes, so an error leaves the old array. Errors are logged.
        /// </summary>
        public void LoadAllSPResponsibles()
        {
            try
            {
                cColorCode objColor = new cColorCode();
                objColor.RemoveExistingColorsFromDictionary(RENTERAStatic.GetExistingResponsiblesColors());

                List<cUser> SPusers = objSPHelper.GetAllSPUsers();
                List<cResponsibleProps> lstres = new List<cResponsibleProps>();
                if (RENTERAStatic.objRENTERASettings.Responsibles != null)
                {
                    lstres = RENTERAStatic.objRENTERASettings.Responsibles.ToList();
                }
                if (SPusers != null)
                {
                    foreach (cUser spuser in SPusers)
                    {
                        long UID = spuser.ID;
                        cResponsibleProps objRes = null;
                        if (RENTERAStatic.objRENTERASettings.Responsibles != null && RENTERAStatic.objRENTERASettings.Responsibles.Count() > 0)
                        {
                            objRes = RENTERAStatic.objRENTERASettings.Responsibles.Where(x => x.ID == UID).FirstOrDefault();
                        }
                        if (objRes == null)
                        {
                            cResponsibleProps objNewRes = new cResponsibleProps();
                            // UID is a long; Convert.ToInt32 throws OverflowException above
                            // int.MaxValue, which ends the merge in the catch.
                            objNewRes.ID = Convert.ToInt32(spuser.ID);
                            objNewRes.Name = spuser.FullName;
                            objNewRes.Color = objColor.GetHexFromRGB(objColor.GetRGBFromColor(objColor.GetColorFromRGB(""))).ToLower();
                            objNewRes.NonKTMSPUser = true;
                            objNewRes.PicPath = "";
                            lstres.Add(objNewRes);
                        }
                        else
                        {
                            // The entry is found by name in the working copy; First throws when
                            // none has that name, which ends the merge in the catch without
                            // saving.
                            cResponsibleProps objExRes = lstres.Where(lst => lst.Name == objRes.Name).First();
                            objExRes.Name = spuser.FullName;
                        }

                    }
                    RENTERAStatic.objRENTERASettings.Responsibles = lstres.ToArray();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

        }

        /// <summary>
        /// Stores the running application version under a fixed key through objSPHelper;
        /// GetWebProperty reads the same key back.
        /// </summary>
        public void AddWebProperty()
        {
            objSPHelper.AddWebProperty("KTMOLSettingVersion", cCommonFunctions.ApplicationVersion);
        }
        public string GetWebProperty()
        {
            return objSPHelper.GetWebProperty("KTMOLSettingVersion");
            
        }

        /// <summary>
        /// Reads the project and lane columns from the task list, by internal name or by display
        /// name when ByName is true, and copies their current title and internal name into settings
        /// when either differs. Returns true when settings changed and false otherwise or on an
        /// exception.
        /// </summary>
        public bool UpdateDisplayName(bool ByName = false)
        {
            bool blnUpdated = false;
            if (!cCommonFunctions.LogAndCheck("updatedisplayname", "SyvaNia.cSharePointFunctions", "", "")) return false;

            try
            {
                string projectproperty = RENTERAStatic.objRENTERASettings.ProjectPros.InternalName;
                string laneproperty = RENTERAStatic.objRENTERASettings.LanePros.InternalName;
                if (ByName)
                {
                    projectproperty = RENTERAStatic.objRENTERASettings.ProjectPros.Name;
                    laneproperty = RENTERAStatic.objRENTERASettings.LanePros.Name;
                }
                List slist = objSPHelper.GetList(RENTERAStatic.TaskListName);
                Field pros = slist.Fields.GetByInternalNameOrTitle(projectproperty);
                Field lanes = slist.Fields.GetByInternalNameOrTitle(laneproperty);
                context.Load(pros);
                context.Load(lanes);
                context.ExecuteQuery();
                if (pros.Title != RENTERAStatic.objRENTERASettings.ProjectPros.Name || pros.InternalName != RENTERAStatic.objRENTERASettings.ProjectPros.InternalName)
                {
                    // A new RENTERAFieldPros object replaces the old one instead of updating it,
                    // so code holding the previous object keeps the old names.
                    RENTERAStatic.objRENTERASettings.ProjectPros = new RENTERAFieldPros();
                    RENTERAStatic.objRENTERASettings.ProjectPros.Name = pros.Title;
                    RENTERAStatic.objRENTERASettings.ProjectPros.InternalName = pros.InternalName;
                    blnUpdated = true;
                }

                if (lanes.Title != RENTERAStatic.objRENTERASettings.LanePros.Name || lanes.InternalName != RENTERAStatic.objRENTERASettings.LanePros.InternalName)
                {
                    RENTERAStatic.objRENTERASettings.LanePros = new RENTERAFieldPros();
                    RENTERAStatic.objRENTERASettings.LanePros.Name = lanes.Title;
                    RENTERAStatic.objRENTERASettings.LanePros.InternalName = lanes.InternalName;
                    blnUpdated = true;
                }

                return blnUpdated;
            }
            catch (Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }
    }
}
