/*
 * Finds, updates, deletes and fills Outlook task items in a Kanban folder, using either the
 * Outlook object model or Redemption RDO objects. Items are found with a Find filter on the
 * EntryID or on the KanbanTaskItemId user property. DeleteTask and UpdateTaskItem both find their
 * item through GetTaskItemFromID and release the COM reference after use. Each public method first
 * calls cCommonFunctions.LogAndCheck and returns null, or does nothing, when that check fails. The
 * lookups swallow exceptions, while the other methods pass them to cErrorHandling. SaveHTMLInTask
 * writes a body into a task as RTF or as plain text, depending on its content and on the Outlook
 * version.
 */
using bs365;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        private string strQueryConst = "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/";

        public cKanBanOutlook()
        {
        }

        public Redemption.RDOTaskItem GetRDOTaskItemFromEntryID(string ID, Redemption.RDOFolder objKanbanFolder)
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskItemFromID", "SyvaNia.cKanBanOutlook", "", ""))
                return null;
            Redemption.RDOTaskItem objOutlookTask = null;
            try
            {
                // The EntryID is placed between single quotes in the filter. Find returns only the
                // first match. Any failure in Find or in the cast leaves the result null, so a
                // caller can't tell a missing item from an error.
                objOutlookTask = (Redemption.RDOTaskItem)objKanbanFolder.Items.Find("[EntryID] ='" + ID + "'");
            }
            catch
            {
            }
            return objOutlookTask;
        }
        public Microsoft.Office.Interop.Outlook._TaskItem GetTaskItemFromID(int ID, Microsoft.Office.Interop.Outlook.MAPIFolder objKanbanFolder)
        {
            // finds the first 
            if (!cCommonFunctions.LogAndCheck("GetTaskItemFromID", "SyvaNia.cKanBanOutlook", "", ""))
                return null;
            Microsoft.Office.Interop.Outlook.TaskItem objOutlookTask = null;
            try
            {
                // The int ID is compared as text, so ID 42 gives the filter [KanbanTaskItemId]
                // ='42'. This matches the property because UpdateTaskItem writes it as olText.
                objOutlookTask = objKanbanFolder.Items.Find("[KanbanTaskItemId] ='" + ID + "'");
            }
            catch
            {
            }
            return objOutlookTask;
        }

        public Redemption.RDOTaskItem GetRDOTaskItemFromID(int ID, Redemption.RDOFolder objKanbanFolder)
        {
            if (!cCommonFunctions.LogAndCheck("GetTaskItemFromID", "SyvaNia.cKanBanOutlook", "", ""))
                return null;
            Redemption.RDOTaskItem objOutlookTask = null;
            try
            {
                // This is the same KanbanTaskItemId lookup as GetTaskItemFromID, but it uses the
                // RDO item collection and a cast to RDOTaskItem. A failed cast also yields null.
                objOutlookTask = (Redemption.RDOTaskItem)objKanbanFolder.Items.Find("[KanbanTaskItemId] ='" + ID + "'");
            }
            catch
            {
            }
            return objOutlookTask;
        }
        public void DeleteTask(int ID, Microsoft.Office.Interop.Outlook.MAPIFolder objKanbanFolder)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTask", "SyvaNia.cKanBanOutlook", "", ""))
                return;

            try
            {
                // If no item carries this KanbanTaskItemId, nothing is deleted and no error is
                // raised.
                Microsoft.Office.Interop.Outlook._TaskItem objOutlookTask = GetTaskItemFromID(ID, objKanbanFolder);
                if (objOutlookTask != null)
                {
                    objOutlookTask.Delete();
                    // Should be done by application end session handler , but who knows what MS will do!
                    Marshal.ReleaseComObject(objOutlookTask);
                }
            }
            catch (System.Exception ex)
            {
                var obj = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public void UpdateTaskItem(int ID, Microsoft.Office.Interop.Outlook.MAPIFolder objKanbanFolder, cTaskProperties objTaskProperty)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateTaskItem", "SyvaNia.cKanBanOutlook", "", ""))
                return;
            try
            {
                if (objKanbanFolder != null)
                {
                    Microsoft.Office.Interop.Outlook._TaskItem objTask = GetTaskItemFromID(ID, objKanbanFolder);
                    if (objTask != null)
                    {
                        objTask.ActualWork = objTaskProperty.ActualworkInHrs;
                        // Completed is treated as a flag: 0 clears Complete and any other value
                        // sets it.
                        if (objTaskProperty.Completed == 0)
                        {
                            objTask.Complete = false;
                        }
                        else
                        {
                            objTask.Complete = true;
                        }

                        objTask.PercentComplete = objTaskProperty.CompletedInpercent;
                        objTask.DateCompleted = objTaskProperty.DateCompleted;
                        objTask.DueDate = objTaskProperty.DueDate;
                        // Priority and TaskStatus are cast directly to the Outlook enums, so their
                        // integer values must follow the OlImportance and OlTaskStatus numbering.
                        objTask.Importance = (Microsoft.Office.Interop.Outlook.OlImportance)objTaskProperty.Priority;
                        objTask.StartDate = objTaskProperty.StartDate;
                        objTask.Subject = objTaskProperty.Task_Name;
                        objTask.Body = objTaskProperty.Task_Body;
                        objTask.Status = (Microsoft.Office.Interop.Outlook.OlTaskStatus)objTaskProperty.TaskStatus;
                        objTask.TotalWork = objTaskProperty.TotalworkInHrs;
                        var objOutlookCode = new cOutlookCode();
                        // TaskId is written back as text, so later lookups by KanbanTaskItemId
                        // keep finding this item.
                        objOutlookCode.setOutlookItemUserPrperty(objTask, "KanbanTaskItemId", objTaskProperty.TaskId, OlUserPropertyType.olText);
                        // Project and ExtraValue arrive as names and are turned into IDs through
                        // RENTERAStatic before they are stored as settings properties.
                        SetSettingsValuesinUserProperty(objOutlookCode, objTask, RENTERAStatic.GetProjectIDByName(objTaskProperty.Project), objTaskProperty.PhaseId, objTaskProperty.objResponsible.ID, objTaskProperty.Sequence, RENTERAStatic.GetExtraValueIDByName(objTaskProperty.ExtraValue), objTaskProperty.LaneID);
                        // The save time is stored as local time in the current culture's text
                        // format.
                        objOutlookCode.setOutlookItemUserPrperty(objTask, "KanbanSaveDateTime", System.DateTime.Now.ToString(), OlUserPropertyType.olText);
                        // None of the property changes persist until Save. Save therefore has to
                        // come after every setter and before the COM reference is released.
                        objTask.Save();
                        if (objTask != null)
                        { System.Runtime.InteropServices.Marshal.ReleaseComObject(objTask);}
                    }
                }
            }
            catch (System.Exception ex)
            {
                var obj = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public void SaveHTMLInTask(Microsoft.Office.Interop.Outlook._TaskItem objTask, cTaskProperties objTaskProperty, bool IsConverted = false)
        {
            if (!cCommonFunctions.LogAndCheck("SaveHTMLInTask", "SyvaNia.cKanBanOutlook", "", ""))
                return;
            // Note: This dont work for HTML with images inline!!!!
            try
            {
                // In multi-user mode all attachments are removed first. Outlook collections are
                // 1-based, so index 1 is removed until Count reaches 0.
                if (!RENTERAStatic.IsSingleUser)
                {
                    while (objTask.Attachments.Count > 0)
                    {
                        objTask.Attachments.Remove(1);
                    }
                }
                string strConvertedHTML = "";
                // check mysql
                if (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MySQLCloud)
                {
                    strConvertedHTML = objTaskProperty.HTMLBody;
                }
                else
                {
                    string strFilePath = System.IO.Path.GetTempPath() + "TempInline";
                    if (!System.IO.Directory.Exists(strFilePath))
                    {
                        System.IO.Directory.CreateDirectory(strFilePath);
                    }

                    strConvertedHTML = cCommonFunctions.GetImagesFromHTMLBase64(objTaskProperty.HTMLBody, strFilePath);
                }

                // Outlook 2007 receives only the plain Task_Body, and the HTML is not used there.
                // This method never calls Save, so the caller must save the task for the body to
                // persist.
                if (cCommonFunctions.ObjOutlookVersion == cCommonFunctions.OutlookVersion.Ol2007)
                {
                    objTask.Body = objTaskProperty.Task_Body;
                }
                else
                {
                    // The text counts as HTML if it contains any of these markers, in any case.
                    // For example, "<P>hi</P>" matches on "</p>" and is converted to RTF, while
                    // plain "hi" is written to Body unchanged.
                    if (strConvertedHTML.ToLower().Contains("<html") || strConvertedHTML.ToLower().Contains("<head") || strConvertedHTML.ToLower().Contains("<body") || strConvertedHTML.ToLower().Contains("<title") || strConvertedHTML.ToLower().Contains( "</p>"))
                    {
                        // this is slow:
                        objTask.RTFBody = HTMLConverter.HtmlToRtfConverter.ConvertHtmlToRtf(strConvertedHTML);
                    }
                    else
                    {
                        objTask.Body = strConvertedHTML;
                    }
                }
            }
            catch (System.Exception ex)
            { var obj = new cErrorHandling(new StackTrace(1, true), ex); }
        }
    }
}
