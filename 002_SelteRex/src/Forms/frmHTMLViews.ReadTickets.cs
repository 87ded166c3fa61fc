/*
 * Fills the form's dicTasks dictionary with help-desk tickets read from the Outlook folder held in
 * LORDEVOFolder, turning each query row into a cTaskProperties for the kanban view. ReadTickets
 * first sets the form caption, using a registry value stored per folder EntryID. It then points
 * the Redemption loader at its DLLs and runs one SQL query over the folder items through a
 * MAPITable. Each record is mapped column by column into responsible, phase, lane, priority and
 * dates through RENTERAStatic lookups, with fallbacks for missing values. The form fields
 * IsLaneEnabled, FieldName and IsOptionTypeExtraField decide the query's columns and how lanes are
 * resolved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using bs365 ;
using System.Web.Script.Serialization;
using Microsoft.Office.Interop.Outlook;
using LORDEVOCommonCodes;
using SyvaNia;
using System.Security.Permissions;
using OutlookApp = Microsoft.Office.Interop.Outlook.Application;
using Redemption;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace SelteRex.Forms
{
    public partial class frmHTMLViews : Form
    {
        /// <summary>
        /// Loads up to 500 tickets from LORDEVOFolder, newest first, into dicTasks keyed by ticket
        /// number; a folder of null does nothing, and any exception goes to cErrorHandling instead
        /// of reaching the caller.
        /// </summary>
        private void ReadTickets()
        {
            // When the logging check fails, the method returns before the try block, so dicTasks
            // is left as it was.
            if (!cCommonFunctions.LogAndCheck("CreateResponsibles", "SelteRex.ReadTickets", "", ""))
                return;
            try
            {
                if (LORDEVOFolder != null)
                {
                    // The key includes the folder's EntryID, so each folder keeps its own last
                    // view URL.
                    string strLastHTMLViewURL = cCommonVariables.GetValuesFromReg("LastHTMLViewURL" + LORDEVOFolder.EntryID);
                    if (!string.IsNullOrEmpty(strLastHTMLViewURL))
                    {
                        SetFormCaptiobyURL(strLastHTMLViewURL);
                    }
                    else
                    {
                        this.Text = "Folder HelpDesk Kanban " + cCommonVariables.objLang.LNGVIEW;
                    }
                    // The folder's user properties are fixed before the query, which reads several
                    // of them as columns.
                    FixLORDEVOFolderUserProperties(LORDEVOFolder);
                    cTaskProperties objTask = null;
                    string strSafeDLLPath = cCommonFunctions.ClearEndSlash(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                    // Both DLL locations are set before new_MAPITable, so the loader can find the
                    // right library for a 32-bit or 64-bit process when it creates the table.
                    RedemptionLoader.DllLocation64Bit = strSafeDLLPath + "\\" + "SafeTaltadex64.dll";
                    RedemptionLoader.DllLocation32Bit = strSafeDLLPath + "\\" + "SafeTaltadex.dll";
                    MAPITable objMAPITable = RedemptionLoader.new_MAPITable();
                    objMAPITable.Item = LORDEVOFolder.Items;
                    // Column order fixes the field indexes used below: 0 Owner, 1 Importance, 2
                    // Subject, 3 Body, 4 Date due, 5 Ticket ID, 6 Responsible, 7 Ticket Status, 8
                    // Problem Category, 9 Problem Type, 10 FHDKTMSequence and 11 Caller name.
                    // These are followed by the optional lane field and Created at, then EntryID.
                    string strSQL = "Select TOP 500 Owner, Importance, Subject, Body, ";
                    strSQL += "\"Date due\" ,";
                    // The user properties are named by their MAPI named-property form, using the
                    // public-strings property set GUID.
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Ticket ID\" ,";
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Responsible\" ,";
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Ticket Status\" ,";
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Problem Category\" ,";
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Problem Type\" ,";
                    strSQL += "FHDKTMSequence,";
                    strSQL += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Caller name\"";
                    // Adding this column shifts Created at from index 12 to index 13, which is why
                    // the lane branch below reads the start date from a different index.
                    if (IsLaneEnabled)
                        strSQL += ",\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + FieldName + "\"";
                    strSQL += ",\"Created at\"";
                    strSQL += ",EntryID from Folder order by CreationTime desc";
                    dynamic objRecordSet = null;
                    objRecordSet = objMAPITable.ExecSQL(strSQL);
                    // Gives the IsNumeric check used for the Ticket ID and sequence columns.
                    cValidationClient objValidationClient = new cValidationClient();
                    if ((objRecordSet != null) && (objRecordSet.RecordCount > 0))
                    {
                        while (!objRecordSet.EOF)
                        {

                            // Each row gets a new object, so no values carry over from the
                            // previous ticket.
                            objTask = new cTaskProperties();
                            objTask.ActualworkInHrs = 0;
                            objTask.CompletedInpercent = 0;
                            objTask.Completed = 0;

                            if (objRecordSet.fields(0).Value is System.DBNull == false)
                                objTask.Createdby = Convert.ToString(objRecordSet.fields(0).Value);
                            else
                                objTask.Createdby = "UNKNOWN";

                            if (objRecordSet.fields(1).Value is System.DBNull == false)
                                objTask.Priority = RENTERAStatic.GetKTMHTMLPeriortyID((OlImportance)objRecordSet.fields(1).Value);

                            // A missing or non-numeric Ticket ID becomes 0, and such tickets are
                            // not added to dicTasks at the end of the loop.
                            if (objValidationClient.IsNumeric(objRecordSet.fields(5).Value))
                                objTask.TaskId = Convert.ToInt32(objRecordSet.fields(5).Value);
                            else
                                objTask.TaskId = 0;

                            // For example, TaskId 42 with subject "Printer down" gives "42 :
                            // Printer down". TaskId 0 gives just the subject.
                            string strTicketId = "";
                            if (objTask.TaskId != 0)
                            {
                                strTicketId = objTask.TaskId.ToString() + " : ";
                            }
                            if (objRecordSet.fields(2).Value is System.DBNull == false)
                            {
                                strTicketId += Convert.ToString(objRecordSet.fields(2).Value);
                            }
                            objTask.Task_Name = strTicketId;

                            if (objRecordSet.fields(3).Value is System.DBNull == false)
                                objTask.Task_Body = Convert.ToString(objRecordSet.fields(3).Value);
                            else
                                objTask.Task_Body = "";

                            objTask.TaskStatus = 0;
                            objTask.TotalworkInHrs = 0;

                            if (objRecordSet.fields(6).Value is System.DBNull == false)
                            {
                                // A ticket with no Responsible value falls back to
                                // GetResponsibleObj(0).
                                objTask.objResponsible = RENTERAStatic.GetResponsibleObjByName(Convert.ToString(objRecordSet.fields(6).Value));
                            }
                            else
                            {
                                objTask.objResponsible = RENTERAStatic.GetResponsibleObj(0);
                            }

                            // Ticket Status is matched by name to a phase. An empty status, or a
                            // name with no matching phase, puts the ticket in the first phase.
                            if ((objRecordSet.fields(7).Value is System.DBNull == false) && (Convert.ToString(objRecordSet.fields(7).Value) != "") && (Convert.ToString(objRecordSet.fields(7).Value) != null))
                            {
                                string strPhase = Convert.ToString(objRecordSet.fields(7).Value);
                                cPhaseProps objPhase = RENTERAStatic.GetPhaseByName(strPhase);
                                if (objPhase == null)
                                {
                                    objTask.PhaseId = RENTERAStatic.GetFirstPhaseID();
                                }
                                else
                                {
                                    objTask.PhaseId = objPhase.ID;
                                }
                            }
                            else
                            {
                                objTask.PhaseId = RENTERAStatic.GetFirstPhaseID();
                            }

                            if (IsLaneEnabled)
                            {
                                string strLaneName = "";
                                if (objRecordSet.fields(12).Value is System.DBNull == false)
                                    strLaneName = Convert.ToString(objRecordSet.fields(12).Value);

                                // With option-type extra fields, the lane is looked up by name as
                                // it stands. Otherwise an empty name becomes the default
                                // responsible text and goes through CheckandUpdateLane before the
                                // lookup.
                                if (IsOptionTypeExtraField)
                                {
                                    objTask.LaneID = RENTERAStatic.GetLaneID(strLaneName);
                                }
                                else
                                {
                                    bool blnRes = false;
                                    if (string.IsNullOrEmpty(strLaneName))
                                        strLaneName = cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                                    // blnRes is not used after this call.
                                    CheckandUpdateLane(strLaneName, out blnRes);
                                    objTask.LaneID = RENTERAStatic.GetLaneID(strLaneName);
                                }

                                if (objRecordSet.fields(13).Value is System.DBNull == false)
                                {
                                    objTask.StartDate = Convert.ToDateTime(objRecordSet.fields(13).Value);
                                }
                            }
                            else
                            {
                                // Without the lane column, Created at sits at index 12.
                                if (objRecordSet.fields(12).Value is System.DBNull == false)
                                {
                                    objTask.StartDate = Convert.ToDateTime(objRecordSet.fields(12).Value);
                                }
                            }

                            if (objRecordSet.fields(4).Value is System.DBNull == false)
                            {
                                // ToLocalTime shifts the stored value into the machine's local
                                // time.
                                objTask.DueDate = Convert.ToDateTime(objRecordSet.fields(4).Value);
                                objTask.DueDate = objTask.DueDate.ToLocalTime();
                            }
                            else
                            {
                                // A ticket with no due date is given one day after the current
                                // moment.
                                objTask.DueDate = DateTime.Now.AddDays(1d);
                            }


                            if ((objRecordSet.fields(10).Value != null) && objValidationClient.IsNumeric(objRecordSet.fields(10).Value))
                                objTask.Sequence = Convert.ToDouble(objRecordSet.fields(10).Value);

                            // The Problem Type column fills Project, and a missing value falls
                            // back to the first project's name.
                            if (objRecordSet.fields(9).Value is System.DBNull == false)
                                objTask.Project = Convert.ToString(objRecordSet.fields(9).Value);
                            else
                                objTask.Project = RENTERAStatic.GetFirstProjectName();

                            // The Caller name column is kept as ExtraValue.
                            if (objRecordSet.fields(11).Value is System.DBNull == false)
                                objTask.ExtraValue = Convert.ToString(objRecordSet.fields(11).Value);

                            objTask.IsDeleted = false;
                            if (Convert.ToInt32(objTask.TaskId) > 0)
                            {
                                // Assigning by index instead of calling Add means a duplicate
                                // Ticket ID overwrites the earlier entry. Because rows come newest
                                // first, the oldest ticket with that ID is the one kept.
                                dicTasks[objTask.TaskId] = objTask;
                            }
                            // Advancing here is the only way the while loop reaches EOF.
                            objRecordSet.MoveNext();
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                // StackTrace(1, true) skips one frame and captures file and line details; the
                // handler object itself records the error.
                cErrorHandling objExpection = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
    }
}
