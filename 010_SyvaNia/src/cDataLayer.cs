/*
 * Routes task, settings and attachment operations either to a local database (Access or SQL
 * Server, through cDBOperations) or to SharePoint lists (through cSharePointHelper and
 * cSharePointFunctions). The ConnectionType of the held connection info selects the back end.
 * Connect builds the back-end objects, and most data methods check whether the needed object is
 * still null and call Connect first, so callers need not connect explicitly. Most methods first
 * call cCommonFunctions.LogAndCheck and return a fallback value when it fails. They pass
 * exceptions to cErrorHandling and return false, null or an empty result instead of throwing. A
 * successful SharePoint connect writes the connection info back into RENTERAStatic.objOLSettings,
 * where the attachment helper and later parameterless instances read it.
 */
namespace SyvaNia
{


    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Web.Script.Serialization;
    using bs365;
    using Microsoft.SharePoint.Client;

    #endregion

    /// <summary>
    /// Class that contain all functions that are used to manage Database and SharePoint.
    /// </summary>
    public class cDataLayer
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor. Its ConnectionType decides which branch every dispatching
        /// method takes, and a successful SharePoint Connect publishes this same reference to the
        /// global settings.
        /// </summary>
        public cConnectionInfo _objConnetionInfo;
        public cSharePointProxy _objSPProxy;
        /// <summary>
        /// Created only by Connect, and only for Access or SQL Server connections, so it stays null
        /// on SharePoint connections. A new Connect call replaces it with a fresh instance.
        /// </summary>
        cDBOperations objDatabase;
        public cPhaseProps objInComingPhase;
        /// <summary>
        /// Built only after a SharePoint login succeeds. Methods test it for null to decide whether
        /// Connect must run first, and when Connect fails it stays null.
        /// </summary>
        public cSharePointFunctions objSPFunc;
        /// <summary>
        /// Created in Connect before any login attempt, so it is non-null even when every
        /// SharePoint login failed. The internal-name lookups read its context.
        /// </summary>
        public cSharePointHelper objSPHelper;
        /// <summary>
        /// Built from the global connection info right after that info is replaced with this
        /// instance's. ProcessSPAttachments uses it to upload files to task items.
        /// </summary>
        cSPAttachment ObjSPAttachment;

        #region Constructor


        /// <summary>
        /// With no argument the instance uses the global connection info from RENTERAStatic, so it
        /// follows whatever Connect last stored there.
        /// </summary>
        public cDataLayer(cConnectionInfo objCon = null)
        {
            if (objCon != null)
            {
                _objConnetionInfo = objCon;
            }
            else
            {
                // The reference is read once here. Replacing
                // RENTERAStatic.objOLSettings.objConnectionInfo later does not change this
                // instance's field.
                _objConnetionInfo = RENTERAStatic.objOLSettings.objConnectionInfo;
            }
        }
        #endregion

        #region "Public And Internal Methods"


        /// <summary>
        /// Connect To Database
        /// </summary>
        /// <returns>True If Connect Successfully otherwise false</returns>
        public bool Connect()
        {
            // A failed check returns false before any back-end object is created, so the fields
            // keep whatever a previous Connect left.
            if (!cCommonFunctions.LogAndCheck("Connect", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {

                bool Success = false;
                // Without connection info there is nothing to connect to. The method returns false
                // instead of dereferencing null.
                if (_objConnetionInfo == null)
                {
                    return false;
                }

                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    // Each call builds a new cDBOperations, so reconnecting discards the previous
                    // database object. The result of its Connect becomes the return value.
                    objDatabase = new cDBOperations(_objConnetionInfo.ConnectionType, _objConnetionInfo.StrConnectionDBPath);
                    Success = objDatabase.Connect();
                }
                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {

                    // Counts login attempts. With the test Retry <= 2, ConnectToSP runs for Retry
                    // 0, 1 and 2, so there are at most three attempts before the loop breaks with
                    // false.
                    int Retry = 0;
                    // The context is built from the site path alone, and the credentials, domain
                    // and authentication mode go separately to ConnectToSP on each attempt.
                    ClientContext context = new ClientContext(_objConnetionInfo.StrConnectionDBPath);
                    objSPHelper = new cSharePointHelper(context);

                    while (!Success)
                    {
                        if (Retry <= 2)
                        {
                            //Connect to the List
                            Success = objSPHelper.ConnectToSP(_objConnetionInfo.StrConnectionDBPath, _objConnetionInfo.DBUserName, _objConnetionInfo.DBPassword, _objConnetionInfo.SPDomain, _objConnetionInfo.SPAuthentication);
                            Retry++;
                        }
                        else
                        {
                            Success = false;
                            break;
                        }
                    }

                    // On failure none of the follow-up objects are created, so objSPFunc stays
                    // null and later lazy-connect checks will try again.
                    if (Success)
                        {
                            // This must come before the cSPAttachment construction, because that
                            // constructor reads its credentials from the global settings, not from
                            // this instance's field.
                            RENTERAStatic.objOLSettings.objConnectionInfo = this._objConnetionInfo;
                        ObjSPAttachment = new cSPAttachment(RENTERAStatic.objOLSettings.objConnectionInfo.DBUserName, RENTERAStatic.objOLSettings.objConnectionInfo.DBPassword, RENTERAStatic.objOLSettings.objConnectionInfo.SPDomain, RENTERAStatic.objOLSettings.objConnectionInfo.SPAuthentication, RENTERAStatic.objOLSettings.objConnectionInfo.StrConnectionDBPath);
                            objSPFunc = new cSharePointFunctions(objSPHelper.context, objSPHelper, ObjSPAttachment);
                            // SaveCurrentUserInfo needs objSPHelper.context already logged in. An
                            // exception from it reaches the catch below and turns the whole
                            // Connect into false.
                            SaveCurrentUserInfo();
                            objSPFunc.GetLstCT(null);
                        }
                    }
                    // For a connection type that is neither a database nor SharePoint, Success is
                    // still false here.
                    return Success;
            }
            catch (Exception Ex)
            {
                // Any exception, including one from the follow-up steps after a successful login,
                // is logged and reported as a failed connect.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }

        /// <summary>
        /// Writes the SharePoint display name of the signed-in user to RENTERACurrentUser.txt once. A
        /// file that exists and is non-empty is kept as it is, so the name is fetched only while no
        /// cached value is present.
        /// </summary>
        private void SaveCurrentUserInfo()
        {
            // The cache file lives in the RENTERA application folder, so it is shared by every
            // connection made from this profile.
            string filepath = Path.Combine(cCommonFunctions.getAppFolderPath("RENTERA"), "RENTERACurrentUser.txt");
            if (File.Exists(filepath))
            {
                string strJson = File.ReadAllText(filepath);
                // An existing but empty file counts as no cache, and the name is fetched again.
                if (!string.IsNullOrEmpty(strJson))
                {
                    return;
                }
            }
            cResponsibleProps objResponsible = new cResponsibleProps();
            // The CurrentUser object must be loaded and the query executed before Title can be
            // read. This round trip sits outside the try block, so its failure propagates to
            // Connect.
            objSPHelper.context.Load(objSPHelper.context.Web.CurrentUser);
            objSPHelper.context.ExecuteQuery();

            try
            {
                // Only the Name property of cResponsibleProps is filled before serialization.
                // Serialization or write failures are swallowed, leaving the file absent or
                // unchanged.
                objResponsible.Name = objSPHelper.context.Web.CurrentUser.Title;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string jsonCateg = serializer.Serialize(objResponsible);
                cCommonFunctions.WriteJSON(filepath, jsonCateg);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Close SQL Connection if it open
        /// </summary>
        public void CloseSqlConnection()
        {
            // Depends on objDatabase having been created by an Access or SQL Server Connect. This
            // method does not connect on its own.
            objDatabase.CloseSqlConnection();
        }

        /// <summary>
        /// Get Connection Info 
        /// </summary>
        /// <returns></returns>
        public cConnectionInfo getConnctionInfo()
        {
            if (!cCommonFunctions.LogAndCheck("getConnctionInfo", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // Returns the held reference itself, so changes made through it affect this
                // instance and, after a SharePoint connect, the global settings too.
                return _objConnetionInfo;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Remove Project EnforceUnique field value to 'no'
        /// </summary>
        /// <returns></returns>
        public bool RemoveEnforceUniqueForProject()
        {
            {
                bool Status = false;
                // This method does not connect lazily. The call below works only after a
                // successful SharePoint Connect; otherwise the exception is caught and false is
                // returned.
                if (!cCommonFunctions.LogAndCheck("RemoveEnforceUniqueForProjectng", "SyvaNia.cDataLayer", "", "")) return false;
                try
                {
                    Status = objSPFunc.RemoveEnforceUniqueForProject();

                }
                catch
                {
                    Status = false;
                }
                return Status;

            }
        }

        /// <summary>
        /// Change column name from resourece to responsible while upgrade
        /// </summary>
        /// <returns></returns>
        public bool ChangeFieldNameInSPWhileUpgrade(string fieldName)
        {
            {
                if (!cCommonFunctions.LogAndCheck("ChangeFieldNameInSPWhileUpgrade", "SyvaNia.cDataLayer", "", "")) return false;
                bool Status;
                try
                {
                    // Delegates to objSPFunc with the caller's field name. As with the other
                    // upgrade helpers, any exception, including a missing connection, becomes
                    // false.
                    Status = objSPFunc.ChangeFieldNameWhileUpgrade(fieldName);
                }
                catch
                {
                    Status = false;
                }
                return Status;
            }
        }

        /// <summary>
        /// Thin wrapper over objSPFunc.HideSettingsField. It needs a prior SharePoint Connect, and
        /// it returns false on exception or when LogAndCheck fails.
        /// </summary>
        public bool HideSettingsField()
        {
            {
                if (!cCommonFunctions.LogAndCheck("HideSettingsField", "SyvaNia.cDataLayer", "", "")) return false;
                bool Status;
                try
                {
                    Status = objSPFunc.HideSettingsField();
                }
                catch
                {
                    Status = false;
                }
                return Status;
            }
        }
        /// <summary>
        /// Renames a SharePoint list during upgrade through objSPFunc. Both names pass through
        /// unchanged, and any exception becomes false.
        /// </summary>
        public bool ChangeListnameWhileUpgrade(string oldListName, string newListName)
        {
            {
                if (!cCommonFunctions.LogAndCheck("ChangeListnameWhileUpgrade", "SyvaNia.cDataLayer", "", "")) return false;
                bool Status;
                try
                {
                    Status = objSPFunc.ChangeListNamesWhileUpgrade(oldListName, newListName);
                }
                catch
                {
                    Status = false;
                }
                return Status;

            }
        }
        /// <summary>
        /// Check if SharePoint list exist or not
        /// </summary>
        /// <returns></returns>
        public bool CheckOldSPListExist(string listname)
        {
            if (!cCommonFunctions.LogAndCheck("CheckOldSPListExist", "SyvaNia.cDataLayer", "", "")) return false;
            bool Status;
            try
            {
                // Lazy connect. If Connect fails, objSPFunc stays null, the next line throws, and
                // the catch reports false.
                if (objSPFunc == null)
                {
                    Connect();
                }
                Status = objSPFunc.CheckOldSPList(listname);
            }
            catch
            {
                Status = false;
            }
            return Status;
        }

        /// <summary>
        /// Create Setting and Task List In SharePoint While click on Connect
        /// </summary>
        /// <param name="IsCreateSPList"></param>
        /// <param name="IsNewInstallation"></param>
        /// <returns></returns>
        public bool CreateSPList(bool IsCreateSPList, out bool IsNewInstallation, bool IsSwitchTaskList)
        {
            // The out parameter has to be assigned before the early return on a failed
            // LogAndCheck. It therefore starts as false, and only the list-creation path can set
            // it to true.
            IsNewInstallation = false;

            if (!cCommonFunctions.LogAndCheck("CreateSPList", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                bool Success = false;
                // Starts true, so paths that skip the permission check can still reach
                // AddWebProperty. These are switching the task list or IsCreateSPList being false.
                bool hasDesignPermission = true;
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    // When IsCreateSPList is false nothing is created. Success becomes true, and
                    // with hasDesignPermission still true the web property is written anyway.
                    if (IsCreateSPList)
                    {
                        bool TaskSuccess = false, SettingSuccess = false;

                        if (objSPFunc == null)
                        {
                            Connect();
                        }

                        //if SwitchTask==False....
                        if (objSPFunc != null && !IsSwitchTaskList)
                        {
                            if (!objSPFunc.CheckDesignPermission())
                            {
                                hasDesignPermission = false;
                            }

                            //Check the current version from SharePoint
                            string FileVersion = objSPFunc.GetWebProperty();

                            // No stored version and no design permission means the lists cannot be
                            // set up, so the method returns false before trying.
                            if (string.IsNullOrEmpty(FileVersion))
                            {
                                if (!hasDesignPermission)
                                {
                                    return false;
                                }
                            }
                            else if (!string.IsNullOrEmpty(FileVersion) && FileVersion == cCommonFunctions.ApplicationVersion)
                            {
                                return true;
                            }

                        }
                        bool IsTaskListCreated = false, isExisting = false;


                        // Both creation calls run even if the first fails. Each reports through
                        // its ref flag: isExisting from the settings list, IsTaskListCreated from
                        // the task list.
                        SettingSuccess = objSPFunc.CreateSettingsSPList(ref isExisting);
                        TaskSuccess = objSPFunc.CreateTaskSPList(ref IsTaskListCreated);

                        // we are saying new installation if both this lists are not exist in SharePoint
                        if (!IsTaskListCreated && !isExisting)
                        {
                            IsNewInstallation = true;
                        }

                        //Create Setting
                        if (SettingSuccess & TaskSuccess)
                        {
                            Success = true;
                        }
                        else
                        {
                            Success = false;
                        }
                    }
                    else
                    {
                        Success = true;
                    }
                }

                else
                {
                    // Database and other connection types create no SharePoint lists and return
                    // false here.
                    return Success;
                }

                // The version stamp is written only with design permission. Without it, a
                // differing stored version leads through list creation on every call, because the
                // stamp never updates.
                if (Success && hasDesignPermission)
                {
                    objSPFunc.AddWebProperty();
                }

                return Success;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }


        /// <summary>
        /// Fill Task Field Internal Name Dictionaries 
        /// </summary>
        /// <returns>True if Fill Successfully otherwise false</returns>
        public Dictionary<string, string> FillTaskFiledsInterNameDictionaries()
        {
            if (!cCommonFunctions.LogAndCheck("FillTaskFiledsInterNameDictionaries", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // Requires objSPHelper from a SharePoint Connect. A failed LogAndCheck yields
                // null, while an exception yields an empty dictionary, so callers see two
                // different failure values.
                return objSPHelper.GetInternalname(RENTERAStatic.TaskListName);
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Fill Settings Field Internal Name Dictionaries
        /// </summary>
        /// <returns>True if Fill Successfully otherwise false</returns>
        public Dictionary<string, string> FillSettingsFiledsInterNameDictionaries()
        {
            if (!cCommonFunctions.LogAndCheck("FillSettingsFiledsInterNameDictionaries", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // The settings list is looked up by the fixed title "RENTERA Settings", so a renamed
                // list is not found.
                return objSPHelper.GetInternalname("RENTERA Settings");
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Get SharePoint Priority Field Choices
        /// </summary>
        /// <returns>True if Get Successfully otherwise false</returns>
        public Dictionary<string, string> GetSPPriorityFieldChoices()
        {
            if (!cCommonFunctions.LogAndCheck("GetSPPriorityFieldChoices", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // objSPFunc is used without a lazy connect. An exception gives an empty
                // dictionary, and a failed LogAndCheck gives null.
                return objSPFunc.GetPriorityChoices();
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Get SharePoint Status Field Choices
        /// </summary>
        /// <returns>True if Get Successfully otherwise false</returns>
        public Dictionary<string, string> GetSPStatusFieldChoices()
        {
            if (!cCommonFunctions.LogAndCheck("GetSPStatusFieldChoices", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // Same shape as the priority lookup, reading the status choices from objSPFunc
                // instead.
                return objSPFunc.GetStatusChoices();
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return new Dictionary<string, string>();
            }
        }
        /// <summary>
        /// Get Settings As Dictionaries
        /// </summary>
        /// <returns>True if Get Successfully otherwise false</returns>
        public Dictionary<string, string> GetSettingsDic()
        {
            if (!cCommonFunctions.LogAndCheck("GetSettingsDic", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // Database connections read settings through cDBOperations, and SharePoint reads
                // the settings list items. Each path connects first if its object is missing.
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetSettings();
                }
                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    return objSPFunc.GetSPSettingsItems();
                }
                else
                {
                    // An unrecognised connection type yields null, just as an exception does.
                    return null;
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return null;
            }
        }

        /// <summary>
        /// Process Attachments    
        /// </summary>
        /// <param name="OLAttachments"></param>
        /// <param name="DBAttachments"></param>
        /// <param name="TaskId"></param>
        /// <param name="TempFolderName"></param>
        private string ProcessSPAttachments(Dictionary<string, cAttachment> OLAttachments, Dictionary<string, cAttachment> DBAttachments, int TaskId, string TempFolderName, string Body)
        {
            // A failed check returns an empty string, not the incoming Body, so a caller that
            // stores the result gets an empty body.
            if (!cCommonFunctions.LogAndCheck("ProcessSPAttachments", "KBaseCommonCodes.cDataLayer", "", "")) return "";
            try
            {
                string AppPath = cCommonFunctions.getAppFolderPath("RENTERA");


                // OLAttachments is the set the task should have, and DBAttachments is the set on
                // the saved item. Keys are compared between the two; when OLAttachments is null,
                // nothing is added or deleted.
                if (OLAttachments != null)
                {
                    if (DBAttachments != null)
                    {
                        foreach (string AttachmentKey in DBAttachments.Keys)
                        {
                            // A key present only on the stored side means the attachment was
                            // removed. Its local copy is deleted if it exists, then the SharePoint
                            // attachment is deleted.
                            if (!OLAttachments.ContainsKey(AttachmentKey))
                            {
                                if (!string.IsNullOrEmpty(DBAttachments[AttachmentKey].AttachmentPath))
                                {
                                    if (File.Exists(DBAttachments[AttachmentKey].AttachmentPath))
                                    {
                                        File.Delete(DBAttachments[AttachmentKey].AttachmentPath);
                                    }
                                }
                                objSPFunc.DeleteAttachment(TaskId, AttachmentKey);
                            }
                        }
                    }

                    foreach (string AttachmentKey in OLAttachments.Keys)
                    {
                        // A key present only on the wanted side is uploaded to the task list item.
                        // The string returned by AddAttachment becomes the new reference for
                        // inline images.
                        if (!DBAttachments.ContainsKey(AttachmentKey))
                        {
                            string file = ObjSPAttachment.AddAttachment(OLAttachments[AttachmentKey].AttachmentPath, RENTERAStatic.TaskListName, TaskId, true);

                            if (OLAttachments[AttachmentKey].Isinline)
                            {
                                // Inline images are referenced in HTML as "cid:" plus their id.
                                // With InlineImageId "img1", every "cid:img1" in Body is replaced
                                // by the uploaded file's returned string.
                                Body = Body.Replace("cid:" + OLAttachments[AttachmentKey].InlineImageId, file);
                            }
                        }
                        else
                        {
                            if (OLAttachments[AttachmentKey].Isinline)
                            {
                                // Already stored inline attachments get their "cid:" references
                                // replaced by the stored AttachmentPath instead of being uploaded
                                // again.
                                Body = Body.Replace("cid:" + OLAttachments[AttachmentKey].InlineImageId, DBAttachments[AttachmentKey].AttachmentPath);
                            }
                        }
                    }
                }

                // The per-task folder and, when given, the temp folder under the application
                // folder are passed to DeleteDirectoryIfnoFile once attachment handling is done.
                cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(AppPath, TaskId.ToString()));
                if (!string.IsNullOrEmpty(TempFolderName))
                {
                    cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(AppPath, TempFolderName));
                }

                return Body;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                // Body is reassigned as replacements happen, so on an exception the caller gets
                // the body with whatever replacements were made before the failure.
                return Body;
            }
        }




        /// <summary>
        /// Add Edit Task 
        /// </summary>
        /// <param name="objTask"></param>
        /// <returns>True if Add Edit Successfully otherwise false</returns>
        public cTaskProperties AddEditTask(cTaskProperties objTask, string TempFolderPath, bool ExampleData = false)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditTask", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                // The task name is cut with TrimtoFirst255 before either back end sees it.
                objTask.Task_Name = cCommonFunctions.TrimtoFirst255(objTask.Task_Name);
                cTaskProperties addedtask = null;

                // This keeps the caller's original dictionary reference. If it was null, it stays
                // null even after Attachments is replaced below, so ProcessSPAttachments neither
                // uploads nor deletes anything.
                Dictionary<string, cAttachment> NewAttachments = objTask.Attachments;
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {

                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // On database connections the saved task comes straight from cDBOperations; no
                    // attachment or body processing happens on this path.
                    addedtask = objDatabase.AddEditTaskEntries(objTask); ;
                }

                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    addedtask = null;
                    if (objSPFunc == null)
                    {
                        Connect();
                    }

                    // Gives the SharePoint save and the inline-image check a non-null dictionary
                    // to work on.
                    if (objTask.Attachments == null)
                    {
                        objTask.Attachments = new Dictionary<string, cAttachment>();
                    }
                    // Checked before saving, because this flag decides whether the second save
                    // below is needed.
                    bool HTMLContaininlineImage = cCommonFunctions.IsInlineImagePresent(objTask.Attachments);


                    // The first save yields the item's TaskId and its stored attachments, which
                    // the attachment step needs to compare against and upload to.
                    addedtask = objSPFunc.AddEditTaskToSPList(objTask, true, ExampleData);

                    //Process Body
                    string body = objTask.HTMLBody;

                    // The outgoing body is objTask.HTMLBody with its "cid:" references rewritten
                    // to the uploaded or stored attachment locations.
                    body = this.ProcessSPAttachments(NewAttachments, addedtask.Attachments, addedtask.TaskId, TempFolderPath, body);

                    //Update Item Body
                    if (HTMLContaininlineImage)
                    {
                        addedtask.HTMLBody = body;
                        addedtask = objSPFunc.AddEditTaskToSPList(objTask, false, ExampleData);
                    }

                }
                else
                {
                    // Unknown connection types save nothing and return null.
                    addedtask = null;
                }
                return addedtask;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return null;
            }
        }
        /// <summary>
        /// Delete Task to Database
        /// </summary>
        /// <param name="objTask"></param>
        /// <returns>True if Delete Successfully otherwise false</returns>
        public bool DeleteTask(cTaskProperties objTask)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTask", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                bool Success = false;

                // Deletion goes to cDBOperations for database connections and to DeleteSPTask for
                // SharePoint. Each path connects first when its object is missing.
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {

                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    Success = objDatabase.DeleteTaskEntries(objTask);
                }



                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    Success = objSPFunc.DeleteSPTask(objTask);


                }
                else
                {
                    // With an unknown connection type nothing is deleted, and Success is still
                    // false.
                    return Success;
                }
                return Success;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }



        /// <summary>
        /// Execute SQL Commands
        /// </summary>
        /// <param name="SQLCommand"></param>
        /// <returns>True if Execute Successfully otherwise false</returns>
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                // Only SQL Server connections run raw commands. Access and SharePoint return false
                // without executing anything.
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.excuteSQLCommands(SQLCommand);
                }

                else
                    return false;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }



        /// <summary>
        /// Add Key
        /// </summary>
        /// <param name="key"></param>
        /// <param name="strValue"></param>
        /// <returns>True if Add Successfully otherwise false</returns>
        public bool AddKey(string key, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("AddKey", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                // Only the key is trimmed to 255 characters; strValue is stored as given.
                key = cCommonFunctions.TrimtoFirst255(key);
                bool Success = false;

                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    Success = objDatabase.AddSettings(key, strValue);
                }


                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    // SharePoint uses the same AddEditSettingsToSPList call for adding and
                    // editing, so AddKey and EditKey take the same path there.
                    Success = objSPFunc.AddEditSettingsToSPList(key, strValue);
                }
                else
                {
                    return Success;
                }

                return Success;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }

        }

        /// <summary>
        /// Edit Key
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="strValue"></param>
        /// <returns>True if Add Successfully otherwise false</returns>
        public bool EditKey(string ID, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("EditKey", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                // The ID is trimmed like a key. On SharePoint it is passed as the key argument of
                // AddEditSettingsToSPList.
                ID = cCommonFunctions.TrimtoFirst255(ID);
                bool Success = false;

                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // On database connections editing goes to EditSettings, unlike AddKey, which
                    // uses AddSettings.
                    Success = objDatabase.EditSettings(ID, strValue);
                }


                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    Success = objSPFunc.AddEditSettingsToSPList(ID, strValue);
                }
                else
                {
                    return Success;
                }

                return Success;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }

        }

        /// <summary>
        /// Verify DataBase
        /// </summary>
        /// <returns>True if Verify Successfully otherwise false</returns>
        public bool VerifyDataBase()
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", "SyvaNia.cDataLayer", "", "")) return false;
            try
            {
                bool Success = false;

                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    Success = objDatabase.VerifyDataBase();
                }


                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    // Verification exists only for database connections, so SharePoint always
                    // reports false.
                    Success = false;

                }
                else
                {
                    Success = false;
                    return Success;
                }

                return Success;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }

        /// <summary>
        /// Get Latest Task From Database
        /// </summary>
        /// <param name="lastSyncTime"></param>
        /// <returns>Latest Task otherwise null</returns>
        public Dictionary<int, cTaskProperties> GetLatestTasks(DateTime lastSyncTime, bool IsFirstTimeSync)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestTasks", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                Dictionary<int, cTaskProperties> objDicTask = null;

                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // Database connections filter by lastSyncTime and the first-sync flag.
                    objDicTask = objDatabase.GetLatestTaskEntries(lastSyncTime, IsFirstTimeSync);
                }


                else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }

                    // The SharePoint path ignores lastSyncTime. It passes a fresh empty dictionary
                    // along with the first-sync flag to GetSyncTaskItem.
                    Dictionary<int, cSharePointChangeItem> dicChangeItems = new Dictionary<int, cSharePointChangeItem>();
                    objDicTask = objSPFunc.GetSyncTaskItem(dicChangeItems, IsFirstTimeSync);
                }
                else
                {
                    // An unknown connection type returns null, the same value as a failure.
                    return objDicTask;
                }



                return objDicTask;
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return null;
            }
        }

        /// <summary>
        /// Get IsDeteled
        /// </summary>
        /// <param name="objDicOutlooTask"></param>
        /// <returns>Dictionary of Deleted Tasks otherwise null</returns>
        public Dictionary<int, cTaskProperties> GetIsDeleted(Dictionary<int, cTaskProperties> objDicOutlooTask, int FirstProjectId, int FirstReponsibleId, int FirstPhaseID)
        {
            if (!cCommonFunctions.LogAndCheck("GetIsDeleted", "SyvaNia.cDataLayer", "", "")) return null;
            try
            {
                Dictionary<int, cTaskProperties> objDicOutlookTaskSPList = new Dictionary<int, cTaskProperties>();
                Dictionary<int, cTaskProperties> objDicTaskDeletedItem = new Dictionary<int, cTaskProperties>();

                // A null input gives an empty result, not null.
                if (objDicOutlooTask == null)
                {
                    return objDicTaskDeletedItem;
                }


                // The inner try means a failure while fetching or comparing is logged, and the
                // deletions found so far are still returned.
                try
                {


                    if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                    {

                        if (objDatabase == null)
                        {
                            Connect();
                        }
                        objDicOutlookTaskSPList = objDatabase.GetallTasksEntries();


                    }


                    else if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                    {
                        if (objSPFunc == null)
                        {
                            Connect();
                        }
                        // For any connection type other than database or SharePoint,
                        // objDicOutlookTaskSPList stays the empty dictionary created above, so
                        // every passed task is reported as deleted.
                        objDicOutlookTaskSPList = objSPFunc.GetSPTaskItems();

                    }


                    // A null result from the back end flags nothing, while an empty result flags
                    // every task.
                    if (objDicOutlookTaskSPList != null)
                    {
                        foreach (int TaskId in objDicOutlooTask.Keys)
                        {
                            cTaskProperties objTask = objDicOutlooTask[TaskId];
                            // Tasks are matched by id alone. With input ids 1, 2 and 3 and stored
                            // ids 1 and 3, only task 2 is returned.
                            if (!objDicOutlookTaskSPList.ContainsKey(TaskId))
                            {
                                // objTask is the caller's instance, so IsDeleted is also set on
                                // the object inside the caller's dictionary.
                                objTask.IsDeleted = true;
                                objDicTaskDeletedItem.Add(TaskId, objTask);
                            }
                        }
                    }
                    return objDicTaskDeletedItem;
                }
                catch (Exception Ex)
                {
                    cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                }
                return objDicTaskDeletedItem;


            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return null;
            }
        }

        /// <summary>
        /// Enable Extra Field in Sql or Sharepoint
        /// </summary>
        public void EnableExtraField()
        {
            if (!cCommonFunctions.LogAndCheck("EnableExtraField", "SyvaNia.cDataLayer", "", "")) return;
            try
            {
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    // Probes for the Extravalue column with a select. When excuteSQLCommand
                    // reports failure, AddExtraValueField is called; objDatabase must already
                    // exist, since no lazy connect happens here.
                    string query = "Select Extravalue from tblTasks";
                    if (!objDatabase.excuteSQLCommand(query))
                    {
                        objDatabase.AddExtraValueField();
                    }

                }

                else
                {
                    // Every non-database connection type takes this path. After the lookup field
                    // is created, the global internal-name dictionary is rebuilt so later field
                    // lookups include it.
                    objSPFunc.CreateExtraFiledLoockup();
                    RENTERAStatic.objOLSettings.objDicInternalTaskName = this.FillTaskFiledsInterNameDictionaries();
                }

            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);

            }

        }


        /// <summary>
        /// Disable Extra field in Sql Or SharePoint
        /// </summary>
        public void DisableExtraField(string OLdExtrafieldValue)
        {
            if (!cCommonFunctions.LogAndCheck("DisableExtraField", "SyvaNia.cDataLayer", "", "")) return;
            try
            {
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    string query = "Select Extravalue from tblTasks";
                    // The reverse of the enable probe: the field is deleted only when selecting
                    // Extravalue succeeds.
                    if (objDatabase.excuteSQLCommand(query))
                    {
                        objDatabase.DeleteExtraValueField();
                    }

                }

                else
                {
                    // On SharePoint no column is removed here; only the global internal-name
                    // dictionary is rebuilt.
                    RENTERAStatic.objOLSettings.objDicInternalTaskName = this.FillTaskFiledsInterNameDictionaries();

                }

            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);

            }

        }


        /// <summary>
        /// Database connections do nothing. Otherwise the token named by TName is removed from
        /// RENTERAStatic, and the global task internal-name dictionary is rebuilt.
        /// </summary>
        public void DisableLookupField(string strFieldName, string strListName, RENTERAStatic.Tokennames TName)
        {
            if (!cCommonFunctions.LogAndCheck("DisableExtraField", "SyvaNia.cDataLayer", "", "")) return;
            try
            {
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {

                }

                else
                {
                    RENTERAStatic.RemoveToken(TName);
                    RENTERAStatic.objOLSettings.objDicInternalTaskName = this.FillTaskFiledsInterNameDictionaries();

                }

            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);

            }

        }

        /// <summary>
        /// Rename prfiex field name
        /// </summary>
        /// <param name="oldvalue"></param>
        /// <param name="newvalue"></param>
        public void RenameExtraField(string oldvalue, string newvalue)
        {
            if (!cCommonFunctions.LogAndCheck("RenameExtraField", "SyvaNia.cDataLayer", "", "")) return;
            try
            {
                // Only SharePoint connections rename anything. Database connections return without
                // changes.
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSharePoint)
                {
                    objSPFunc.RenameExtraValueinTasklist(oldvalue, newvalue);
                    // Rebuilding the internal-name dictionary after the rename keeps the global
                    // field map in step with the task list.
                    RENTERAStatic.objOLSettings.objDicInternalTaskName = this.FillTaskFiledsInterNameDictionaries();
                }

            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);

            }

        }


        /// <summary>
        /// Returns a CREATE TABLE statement for tblExtraField. SQL Server gets a T-SQL form with an
        /// IDENTITY key, and every other connection type gets the Access form using AUTOINCREMENT.
        /// </summary>
        public string ExtrafiledSQL()
        {
            string builder = "";
            // A failed check returns an empty string, the same as the initial value of builder.
            if (!cCommonFunctions.LogAndCheck("ExtrafiledSQL", "SyvaNia.cDataLayer", "", "")) return "";
            try
            {
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    builder = "CREATE TABLE [dbo].[tblExtraField]([ID] [int] IDENTITY(1,1) NoT NULL,[Name] [nvarchar](255), ModifiedDate DATETIME, IsDeleted bit ,PRIMARY KEY CLUSTERED ([ID] ASC)WITH (PAD_INDEX  = oFF, STATISTICS_NoRECoMPUTE  = oFF, IgNoRE_DUP_KEY = oFF, ALLoW_RoW_LoCKS  = oN, ALLoW_PAgE_LoCKS  = oN) oN [PRIMARY]) oN [PRIMARY]";
                }
                else
                {
                    builder = "CREATE TABLE tblExtraField(ID AUTOINCREMENT PRIMARY KEY ,Name CHAR(255),ModifiedDate DateTime,IsDeleted bit NULL)";
                }
            }
            catch
            {
            }
            return builder.ToString();
        }

        /// <summary>
        /// Process Attachments    
        /// </summary>
        /// <param name="OLAttachments"></param>
        /// <param name="DBAttachments"></param>
        /// <param name="ArticleID"></param>
        /// <param name="TempFolderName"></param>
        private void ProcessDBAttachments(Dictionary<string, cAttachment> OLAttachments, Dictionary<string, cAttachment> DBAttachments, int ArticleID, string TempFolderName)
        {
            if (!cCommonFunctions.LogAndCheck("ProcessDBAttachments", "KBaseCommonCodes.cDataLayer", "", "")) return;
            try
            {
                // Only database connections touch the file system here; other types do nothing.
                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess || _objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSSql)
                {
                    string AppPath;
                    // Access connections with a temp folder work next to the database, at the
                    // NetworkPath for KanbanTaskManager.mdb. All others use the RENTERA
                    // application folder.
                    if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess && !string.IsNullOrEmpty(TempFolderName))
                    {
                        AppPath = _objConnetionInfo.NetworkPath("KanbanTaskManager.mdb");

                        if (!string.IsNullOrEmpty(Path.Combine(AppPath, TempFolderName)))
                        {
                            DirectoryInfo TempdirectoryInfo = new DirectoryInfo(Path.Combine(AppPath, TempFolderName));
                            if (TempdirectoryInfo.Exists)
                            {
                                // The temp folder is renamed to the article id. With
                                // TempFolderName "tmp42" and ArticleID 7, the folder AppPath\tmp42
                                // becomes AppPath\7.
                                TempdirectoryInfo.MoveTo(Path.Combine(AppPath, ArticleID.ToString()));
                            }
                        }
                    }
                    else
                    {
                        AppPath = cCommonFunctions.getAppFolderPath("RENTERA");
                    }

                    if (OLAttachments != null)
                    {
                        foreach (string AttachmentKey in OLAttachments.Keys)
                        {
                            if (!DBAttachments.ContainsKey(AttachmentKey))
                            {
                                if (_objConnetionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccess && !string.IsNullOrEmpty(TempFolderName))
                                {
                                    // New attachment paths are rewritten to match the renamed
                                    // folder. Replace changes every occurrence of TempFolderName
                                    // in the path, not just the folder part.
                                    OLAttachments[AttachmentKey].AttachmentPath = OLAttachments[AttachmentKey].AttachmentPath.Replace(TempFolderName, ArticleID.ToString());
                                }
                            }
                        }
                    }

                    if (DBAttachments != null)
                    {
                        foreach (string AttachmentKey in DBAttachments.Keys)
                        {
                            // Attachments stored but no longer wanted lose their local file; no
                            // database entry is removed here.
                            if (!OLAttachments.ContainsKey(AttachmentKey))
                            {
                                if (!string.IsNullOrEmpty(DBAttachments[AttachmentKey].AttachmentPath))
                                {
                                    if (File.Exists(DBAttachments[AttachmentKey].AttachmentPath))
                                    {
                                        File.Delete(DBAttachments[AttachmentKey].AttachmentPath);
                                    }
                                }
                            }
                        }
                    }
                    // After the move and deletions, the article folder and any temp folder are
                    // passed to DeleteDirectoryIfnoFile.
                    cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(AppPath, ArticleID.ToString()));
                    if (!string.IsNullOrEmpty(TempFolderName))
                    {
                        cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(AppPath, TempFolderName));
                    }
                }
                else
                {
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), Ex, false);

            }
        }


        #endregion


        #endregion
    }
}
