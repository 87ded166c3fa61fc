/*
 * Converts between Outlook task items and cTaskProperties objects, keeping the Kanban-specific
 * fields in named user properties on the item. GetTaskPropertyFromOutlookTaskItem reads the
 * built-in task fields and those user properties into a new cTaskProperties.
 * setTaskPropertiesinOutlook writes the other way: first the built-in fields, then the user
 * properties (partly through SetSettingsValuesinUserProperty), then the HTML body through
 * SaveHTMLInTask, and it calls Save last. AddNewTaskinOutlook creates the task in a folder, fills
 * it through setTaskPropertiesinOutlook and returns its EntryID. Several branches depend on the
 * shared connection type in RENTERAStatic.objOLSettings, so the read and write sides must stay in
 * step for each connection type.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Net.Mail;
using System.IO;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;
using OlUserPropertyType = Microsoft.Office.Interop.Outlook.OlUserPropertyType;
using bs365;
using Microsoft.SharePoint.Client;

namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        public cTaskProperties GetTaskPropertyFromOutlookTaskItem(Outlook._TaskItem objOLTask, bool SkipBodyLoad)
        {
              // When LogAndCheck returns false, the item is not read at all and the caller gets
              // null, just as it does when an exception occurs.
              if(!cCommonFunctions.LogAndCheck("GetTaskPropertyFromOutlookTaskItem", "SyvaNia.cKanBanOutlook", "", ""))
                 return null;
            try
            {
                cTaskProperties objTaskProperty = new cTaskProperties();
                objTaskProperty.ActualworkInHrs = objOLTask.ActualWork;
                // The Outlook boolean is stored as the integer 1 or 0.
                if (objOLTask.Complete)
                {
                    objTaskProperty.Completed = 1;
                }
                else
                {
                    objTaskProperty.Completed = 0;
                }
                objTaskProperty.CompletedInpercent = objOLTask.PercentComplete;
                objTaskProperty.Createdby = RENTERAStatic.GetCurrentUser();
                objTaskProperty.DateCompleted = objOLTask.DateCompleted;
                objTaskProperty.IsDeleted = false;
                objTaskProperty.Priority = RENTERAStatic.GetKTMHTMLPeriortyID(objOLTask.Importance);
                objTaskProperty.StartDate = objOLTask.StartDate;
                objTaskProperty.DueDate = objOLTask.DueDate;
                string aSubject = objOLTask.Subject;
                if (string.IsNullOrEmpty(aSubject))
                { aSubject = ""; }
                cRTFtoHTML objCRTFtoHTML = new cRTFtoHTML();
                objTaskProperty.Task_Name = aSubject.Trim();

                cRedemption objRD = new cRedemption();

                string strcheck = "";
                cOutlookCode objOLEmailHandler = new cOutlookCode();
                // The HTML body is loaded only when the item has an EntryID and the caller has not
                // asked to skip it. In every other case HTMLBody ends up as an empty string,
                // because strcheck keeps its initial value.
                if ((!string.IsNullOrEmpty(objOLTask.EntryID)) && !SkipBodyLoad)
                {
                    // For DB2005 and DB2000 the HTML with its base64 images is stored as it is.
                    // Other connection types also pass it through GetImagesFromHTMLBase64 with the
                    // TempInline temp folder and then through ChangeHTMLTOOutlookHTML, which may
                    // rewrite strcheck by ref and whose return value becomes Attachments.
                    if ((RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.DB2005)
                    || (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.DB2000))
                    {
                        strcheck = objCRTFtoHTML.GetHTMLBodyWithBase64fromRTFEmail(objOLTask);
                    }
                    else
                    {
                        string ImagesTempfalderPath = Path.GetTempPath() + "TempInline";
                        // The folder is created before the image step runs so it exists for that
                        // step.
                        if (!Directory.Exists(ImagesTempfalderPath))
                        {
                            Directory.CreateDirectory(ImagesTempfalderPath);
                        }
                        strcheck = objCRTFtoHTML.GetHTMLBodyWithBase64fromRTFEmail(objOLTask);
                        strcheck = cCommonFunctions.GetImagesFromHTMLBase64(strcheck, ImagesTempfalderPath);
                        objTaskProperty.Attachments = objCRTFtoHTML.ChangeHTMLTOOutlookHTML(ref strcheck);
                    }

                }
                objTaskProperty.Task_Body = objOLTask.Body;
                objTaskProperty.HTMLBody = strcheck.Trim();
                objTaskProperty.TaskStatus = (int)objOLTask.Status;
                objTaskProperty.TotalworkInHrs = objOLTask.TotalWork;
                objOLEmailHandler = new cOutlookCode();
                // Each Kanban id is kept as text with a default of "0". Convert.ToInt32 throws on
                // text that is not numeric, and the catch below then turns the whole read into
                // null.
                objTaskProperty.TaskId = Convert.ToInt32( objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanTaskItemId", "0", OlUserPropertyType.olText));
                objTaskProperty.CheckList = objOLEmailHandler.GetOLLongProperty(objOLTask, "KanbanCheckList");
                objTaskProperty.TimeList = objOLEmailHandler.GetOLLongProperty(objOLTask, "KanbanTimeList");
                // The created and modified dates fall back to the item's own CreationTime and
                // LastModificationTime when the user properties are missing.
                objTaskProperty.DateCreated = objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanDateCreated", objOLTask.CreationTime, OlUserPropertyType.olDateTime);
                objTaskProperty.ModifiedDate = objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanDateModified", objOLTask.LastModificationTime, OlUserPropertyType.olDateTime);
                int PRojectId = Convert.ToInt32(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanProjectId", "0", OlUserPropertyType.olText));
                // The project is blank only when the stored id is 0 and the configured default
                // project equals LNGEMPTY. In any other case, id 0 included, the name is looked up
                // by id.
                if (PRojectId == 0 && RENTERAStatic.objRENTERASettings.DefaultValues != null && RENTERAStatic.objRENTERASettings.DefaultValues.Project == RENTERAStatic.objLang.LNGEMPTY)
                {
                    objTaskProperty.Project = "";
                }
                else
                {
                    objTaskProperty.Project = RENTERAStatic.GetProjectNameByID(PRojectId);
                }

                // Only Liteonprem keeps the phase in a user property. Other connection types
                // derive it from the Outlook status: status 2 gives phase 3.
                if (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.Liteonprem)
                {
                    objTaskProperty.PhaseId = Convert.ToInt32(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanPhaseId", "0", OlUserPropertyType.olText));
                }
                else
                {
                    objTaskProperty.PhaseId = Convert.ToInt32(objTaskProperty.TaskStatus) + 1;
                }

                // In single-user mode no responsible person is read and objResponsible is always
                // null.
                if (!RENTERAStatic.IsSingleUser)
                {
                    int ResId = Convert.ToInt32(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanAssignTO", "0", OlUserPropertyType.olText));
                    // A stored id of 0 gives a null responsible only when the default Responsible
                    // setting equals LNGEMPTY. Otherwise GetResponsibleObj is called with 0.
                    if (ResId == 0 && RENTERAStatic.objRENTERASettings.DefaultValues != null && RENTERAStatic.objRENTERASettings.DefaultValues.Responsible == RENTERAStatic.objLang.LNGEMPTY)
                    {
                        objTaskProperty.objResponsible = null;
                    }
                    else
                    {
                        objTaskProperty.objResponsible = RENTERAStatic.GetResponsibleObj(ResId);
                    }
                }
                else
                {
                    objTaskProperty.objResponsible = null;
                }

                // The extra field's property name comes from GetExtraFieldConst. It is read even
                // when no extra field name is configured, and in that case it falls back to "0".
                int ExtraValueID = Convert.ToInt32(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, RENTERAStatic.GetExtraFieldConst(), "0", OlUserPropertyType.olText));
                objTaskProperty.ExtraValue = RENTERAStatic.GetExtraValue(ExtraValueID);
                int LaneId = Convert.ToInt32(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanLaneId", "0", OlUserPropertyType.olText));
                objTaskProperty.LaneID = LaneId;
                // The sequence is stored as a number rather than text, with a default of 0, and is
                // converted to double.
                objTaskProperty.Sequence = Convert.ToDouble(objOLEmailHandler.getOutlookItemUserPropety(objOLTask, "KanbanTaskSequence", 0, OlUserPropertyType.olNumber));

                return objTaskProperty;
            }
            catch (Exception ex)
            {
                // The error handler receives a stack trace that skips the current frame, with file
                // information, and the method returns null.
                cErrorHandling objErrorhandler = new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }

        }

        public void setTaskPropertiesinOutlook(Outlook._TaskItem objOLTask, cTaskProperties objTaskProperty,  bool IsConverted = false)
        {
              // When LogAndCheck returns false, nothing is written and Save is not called.
              if(!cCommonFunctions.LogAndCheck("setTaskPropertiesinOutlook", "SyvaNia.cKanBanOutlook", "", ""))
                 return;
            
            try
            {

                objOLTask.ActualWork = objTaskProperty.ActualworkInHrs;
                objOLTask.PercentComplete = objTaskProperty.CompletedInpercent;
                // The Outlook status is written only when it differs and the connection is not
                // Liteonprem, which matches the read side: there the phase is derived from the
                // status except on Liteonprem.
                if ((int)objOLTask.Status != objTaskProperty.TaskStatus && !(RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.Liteonprem))
                {
                    objOLTask.Status = (Outlook.OlTaskStatus)objTaskProperty.TaskStatus;
                }
                // Complete is set to true at 100 percent, but this method never sets it back to
                // false.
                if (objOLTask.PercentComplete == 100)
                {
                    objOLTask.Complete = true;
                }
                // Each date and the importance are assigned in a separate try with an empty catch,
                // so one rejected value does not stop the rest of the save.
                try
                {
                    // The code treats a year of 4501 or 1 as having no date and writes 4501-01-01
                    // in that case. For example, default(DateTime), whose year is 1, is written as
                    // 4501-01-01.
                    if (objTaskProperty.StartDate.Year != 4501 && objTaskProperty.StartDate.Year != 1)
                    {
                        objOLTask.StartDate = objTaskProperty.StartDate;
                    }
                    else
                    {
                        objOLTask.StartDate = Convert.ToDateTime("4501-01-01");
                    }
                }
                catch { }
                try
                {
                    if (objTaskProperty.DueDate.Year != 4501 && objTaskProperty.DueDate.Year != 1)
                    {
                        objOLTask.DueDate = objTaskProperty.DueDate;
                    }
                    else
                    {
                       
                        objOLTask.DueDate = Convert.ToDateTime("4501-01-01");
                    }
                }
                catch
                { }
                try
                {
                        objOLTask.Importance = RENTERAStatic.GetOutlookPriority(objTaskProperty.Priority);
                }
                catch { }
                // Task_Name must not be null here, or Trim throws and the catch below skips
                // everything after this point, Save included.
                objOLTask.Subject = objTaskProperty.Task_Name.Trim();
                objOLTask.TotalWork = objTaskProperty.TotalworkInHrs;

                cOutlookCode objOLUserPro = new cOutlookCode();
                
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanTaskItemId", objTaskProperty.TaskId, OlUserPropertyType.olText);
                // Dates are converted to local time before they are stored.
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanDateModified", objTaskProperty.ModifiedDate.ToLocalTime(), OlUserPropertyType.olDateTime);
                // Writing an empty RENTERANewItem marker on every save.
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "RENTERANewItem", "", OlUserPropertyType.olText);

                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanDateCreated", objTaskProperty.DateCreated.ToLocalTime(), OlUserPropertyType.olDateTime);
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanDateModified", objTaskProperty.ModifiedDate.ToLocalTime(), OlUserPropertyType.olDateTime);
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanCreatedBy", objTaskProperty.Createdby, OlUserPropertyType.olText);
                // An empty check list or time list is not written, so a value already on the item
                // stays in place.
                if (!string.IsNullOrEmpty(objTaskProperty.CheckList))
                {
                    objOLUserPro.SetOLLongProperty(objOLTask, "KanbanCheckList", objTaskProperty.CheckList);
                }
                if (!string.IsNullOrEmpty(objTaskProperty.TimeList))
                {
                    objOLUserPro.SetOLLongProperty(objOLTask, "KanbanTimeList", objTaskProperty.TimeList);
                }
                // A missing responsible is stored as id 0. On the read side that gives null only
                // when the default Responsible setting equals LNGEMPTY.
                int Responsible = 0;
                if (objTaskProperty.objResponsible != null)
                {
                    Responsible = objTaskProperty.objResponsible.ID;
                }
                // The project name and the extra value are turned back into ids here, which
                // mirrors the lookups by id on the read side.
                this.SetSettingsValuesinUserProperty(objOLUserPro, objOLTask, RENTERAStatic.GetProjectIDByName(objTaskProperty.Project), objTaskProperty.PhaseId, Responsible,
                    objTaskProperty.Sequence, RENTERAStatic.GetExtraValueIDByName(objTaskProperty.ExtraValue), objTaskProperty.LaneID);

                // The HTML body is saved after all the user properties and before the Save call at
                // the end.
                this.SaveHTMLInTask(objOLTask, objTaskProperty, IsConverted);
                // On SharePoint2007 the save time is also stored, as text in the current culture's
                // DateTime format.
                if (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint2007)
                {
                    objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanSaveDateTime", DateTime.Now.ToString(), OlUserPropertyType.olText);
                }
                // Save comes last so that every change above is committed in one save.
                // AddNewTaskinOutlook depends on this Save to give a new item its EntryID.
                objOLTask.Save();

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorhandler = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        public void SetSettingsValuesinUserProperty(cOutlookCode objOLUserPro, Outlook._TaskItem objOLTask, int ProjectId, int PhaseId, int ResponsibleId,
           double Sequence, int ExtraValueID,int LaneId)
        {
              // The caller has already created objOLUserPro, and it is reused here to write the
              // user properties.
              if(!cCommonFunctions.LogAndCheck("SetSettingsValuesinUserProperty", "SyvaNia.cKanBanOutlook", "", ""))
                 return;
            try
            {
                // The ids are stored as olText, which matches the read side's text defaults of
                // "0".
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanProjectId", ProjectId, OlUserPropertyType.olText);
                // The phase is written only for Liteonprem, the same connection type whose phase
                // the read side loads from this property.
                if (RENTERAStatic.objOLSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.Liteonprem)
                {
                    objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanPhaseId", PhaseId, OlUserPropertyType.olText);
                }
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanAssignTO", ResponsibleId, OlUserPropertyType.olText);
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanLaneId", LaneId, OlUserPropertyType.olText);
                // The extra value is written only when an extra field name is configured.
                if (!string.IsNullOrEmpty(RENTERAStatic.objRENTERASettings.ExtraFieldName))
                {
                    objOLUserPro.setOutlookItemUserPrperty(objOLTask,RENTERAStatic.GetExtraFieldConst(),ExtraValueID, OlUserPropertyType.olText);
                }
                // The sequence is stored as olNumber, which matches the numeric default on the
                // read side.
                objOLUserPro.setOutlookItemUserPrperty(objOLTask, "KanbanTaskSequence", Sequence, OlUserPropertyType.olNumber);
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorhandler = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public string AddNewTaskinOutlook(Outlook.MAPIFolder objKanbanFolder,  cTaskProperties objTaskProperty, bool IsConverted = false)
        {
             if(!cCommonFunctions.LogAndCheck("AddNewTaskinOutlook", "SyvaNia.cKanBanOutlook", "", ""))
                return "";
            
            try
            {
                // A null folder skips everything and the method returns an empty string.
                if (objKanbanFolder != null)
                {
                    // The shared IgnoreAdd flag is raised before Items.Add runs, and this method
                    // does not reset it.
                    RENTERAStatic.IgnoreAdd = true;
                    Outlook._TaskItem objOLTask = (Outlook._TaskItem)objKanbanFolder.Items.Add("IPM.Task");
                    if (objOLTask != null)
                    {
                        string EnntyID = "";
                        // Any failure inside setTaskPropertiesinOutlook is caught there, so Save
                        // may never run and the EntryID read next may be empty.
                        setTaskPropertiesinOutlook(objOLTask, objTaskProperty, IsConverted);
                        EnntyID = objOLTask.EntryID;
                        // The COM reference is released and a collection is forced, so the caller
                        // gets back only the EntryID string.
                        Marshal.ReleaseComObject(objOLTask);
                        objOLTask = null;
                        GC.Collect();
                        return EnntyID;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorhandler = new cErrorHandling(new StackTrace(1, true), ex);
            }
            // An empty string means the folder was null, Items.Add returned null, or an exception
            // occurred.
            return "";
        }
    }
}
