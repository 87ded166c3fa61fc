/*
 * Loads up to 500 of the newest items from the Outlook folder currently shown in the active
 * explorer, using a Redemption MAPITable SQL query. Each result row becomes a task-properties
 * object, and rows with a positive ticket ID are stored in dicTasks under that ID. Columns are
 * read back by position, so the select list and the fields(n) indexes must stay in step. When
 * IsLaneEnabled adds the FieldName column at index 12, "Created at" moves from index 12 to 13. Any
 * exception is handed to bs365.cErrorHandling and is not rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Web;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using System.Web.Script.Serialization;
using AddinExpress.OL;

namespace SelteRex
{
    public partial class frmKanbanView : ADXOlForm
    {
        private void ReadTickets()
        {
            // If the log-and-check call returns false, the method exits before touching Outlook,
            // and dicTasks is left as it was.
            if (!bs365.cCommonFunctions.LogAndCheck("CreateResponsibles", "SelteRex.ReadTickets", "", ""))
            {
                return;
            }
            try
            {
                // The folder comes from the active explorer's current view. If it is null, nothing
                // is read.
                Microsoft.Office.Interop.Outlook.MAPIFolder g_FolderObject = ((Microsoft.Office.Interop.Outlook._Explorer)bs365.cCommonFunctions.OutlookApp.ActiveExplorer()).CurrentFolder;
                if (g_FolderObject != null)
                {
                    // Runs on the folder before the query is built, so it acts on the same folder
                    // the rows come from.
                    FixLORDEVOFolderUserProperties(g_FolderObject);
                    SyvaNia.cTaskProperties objTaskProp = null;
                    // ApplicationBase is stripped of its trailing slash so each appended
                    // "\\name.dll" path has exactly one separator.
                    string strDirFullName = bs365.cCommonFunctions.ClearEndSlash(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                    Redemption.RedemptionLoader.DllLocation64Bit = strDirFullName + "\\SafeTaltadex64.dll";
                    Redemption.RedemptionLoader.DllLocation32Bit = strDirFullName + "\\SafeTaltadex.dll";
                    // Both DLL locations must be set before new_MAPITable, because that call loads
                    // the library from one of these paths.
                    Redemption.MAPITable t = Redemption.RedemptionLoader.new_MAPITable();
                    t.Item = g_FolderObject.Items;
                    // The select list fixes each column index: 0 Owner, 1 Importance, 2 Subject, 3
                    // Body, 4 Date due, 5 Ticket ID, 6 Responsible, 7 Ticket Status, 8 Problem
                    // Category, 9 Problem Type, 10 FHDKTMSequence, 11 Caller name. Named
                    // properties are addressed by their full schema string under one shared
                    // property-set GUID.
                    string strSQLWhereText = "Select TOP 500 Owner, Importance, Subject, Body, ";
                    strSQLWhereText += "\"Date due\" ,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Ticket ID\" ,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Responsible\" ,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Ticket Status\" ,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Problem Category\" ,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Problem Type\" ,";
                    strSQLWhereText += "FHDKTMSequence,";
                    strSQLWhereText += "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/Caller name\"";
                    if (IsLaneEnabled)
                    {
                        // Adds the lane column at index 12 only when lanes are enabled, which
                        // shifts "Created at" to 13.
                        strSQLWhereText += ",\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/" + FieldName + "\"";
                    }
                    strSQLWhereText += ",\"Created at\"";
                    // Rows come newest first by CreationTime, and TOP 500 limits how many are
                    // read.
                    strSQLWhereText += ",EntryID from Folder order by CreationTime desc";
                    object itmsLORDEVO = null;
                    itmsLORDEVO = t.ExecSQL(strSQLWhereText);
                    bs365.cValidationClient cLib = new bs365.cValidationClient();
                    // A null result or an empty recordset skips the loop entirely. The recordset
                    // is used through dynamic, so member names are resolved at run time.
                    if (itmsLORDEVO != null && ((dynamic)itmsLORDEVO).RecordCount > 0)
                    {
                        while (!((dynamic)itmsLORDEVO).EOF)
                        {
                            // A fresh object is made for every row, and its work and completion
                            // counters start at zero.
                            objTaskProp = new SyvaNia.cTaskProperties();
                            objTaskProp.ActualworkInHrs = 0;
                            objTaskProp.CompletedInpercent = 0;
                            objTaskProp.Completed = 0;
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(0).Value))
                            {
                                objTaskProp.Createdby = Convert.ToString(((dynamic)itmsLORDEVO).fields(0).Value);
                            }
                            else
                            {
                                // A missing Owner is stored as the literal "UNKNOWN".
                                objTaskProp.Createdby = "UNKNOWN";
                            }
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(1).Value))
                            {
                                // Importance is cast to OlImportance and mapped to a priority ID.
                                // If it is missing, Priority keeps its default.
                                objTaskProp.Priority = SyvaNia.RENTERAStatic.GetKTMHTMLPeriortyID((OlImportance)((dynamic)itmsLORDEVO).fields(1).Value);
                            }

                            // A non-numeric or missing Ticket ID becomes 0, which later keeps the
                            // row out of dicTasks.
                            if (cLib.IsNumeric(((dynamic)itmsLORDEVO).fields(5).Value))
                            {
                                objTaskProp.TaskId = Convert.ToInt32(((dynamic)itmsLORDEVO).fields(5).Value);
                            }
                            else
                            {
                                objTaskProp.TaskId = 0;
                            }
                            string strSubject = "";
                            // Builds the card title. For example, TaskId 42 and subject "Printer
                            // down" give "42 : Printer down". With TaskId 0, only the subject is
                            // used.
                            if (objTaskProp.TaskId != 0)
                            {
                                strSubject = objTaskProp.TaskId + " : ";
                            }

                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(2).Value))
                            {
                                strSubject += Convert.ToString(((dynamic)itmsLORDEVO).fields(2).Value);
                            }
                            objTaskProp.Task_Name = strSubject;
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(3).Value))
                            {
                                objTaskProp.Task_Body = Convert.ToString(((dynamic)itmsLORDEVO).fields(3).Value);
                            }
                            else
                            {
                                objTaskProp.Task_Body = "";
                            }
                            objTaskProp.TaskStatus = 0;
                            objTaskProp.TotalworkInHrs = 0;

                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(6).Value))
                            {
                                // The responsible person is looked up by name. A missing value
                                // falls back to GetResponsibleObj(0).
                                objTaskProp.objResponsible = SyvaNia.RENTERAStatic.GetResponsibleObjByName(Convert.ToString(((dynamic)itmsLORDEVO).fields(6).Value));
                            }
                            else
                            {
                                objTaskProp.objResponsible = SyvaNia.RENTERAStatic.GetResponsibleObj(0);
                            }


                            // An empty or missing Ticket Status is assigned to the first phase.
                            // Otherwise the phase is found by name and its ID is taken.
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(7).Value) && Convert.ToString(((dynamic)itmsLORDEVO).fields(7).Value) != "" && Convert.ToString(((dynamic)itmsLORDEVO).fields(7).Value) != null)
                            {
                                objTaskProp.PhaseId = SyvaNia.RENTERAStatic.GetPhaseByName(Convert.ToString(((dynamic)itmsLORDEVO).fields(7).Value)).ID;
                            }
                            else
                            {
                                objTaskProp.PhaseId = SyvaNia.RENTERAStatic.GetFirstPhaseID();
                            }
                            if (IsLaneEnabled)
                            {
                                string strValue = "";
                                if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(12).Value))
                                {
                                    strValue = Convert.ToString(((dynamic)itmsLORDEVO).fields(12).Value);
                                }

                                // When lanes come from an option-type extra field, an empty value
                                // is passed on as is. Otherwise an empty value is replaced by the
                                // language's default responsible text before the lane lookup.
                                if (IsOptionTypeExtraField)
                                {
                                    objTaskProp.LaneID = SyvaNia.RENTERAStatic.GetLaneID(strValue);
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(strValue))
                                    {
                                        strValue = LORDEVOCommonCodes.cCommonVariables.objLang.LNGRESPONSIBLEDEFAUTLVALUE;
                                    }
                                    objTaskProp.LaneID = SyvaNia.RENTERAStatic.GetLaneID(strValue);
                                }
                                // With lanes enabled, "Created at" sits at index 13.
                                if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(13).Value))
                                {
                                    objTaskProp.StartDate = Convert.ToDateTime(((dynamic)itmsLORDEVO).fields(13).Value);
                                }
                            }
                            else
                            {
                                // Without lanes, "Created at" is the column at index 12.
                                if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(12).Value))
                                {
                                    objTaskProp.StartDate = Convert.ToDateTime(((dynamic)itmsLORDEVO).fields(12).Value);
                                }
                            }
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(4).Value))
                            {
                                // The stored due date is converted to local time. For example, a
                                // stored 08:00 UTC value becomes 10:00 on a UTC+2 machine.
                                objTaskProp.DueDate = Convert.ToDateTime(((dynamic)itmsLORDEVO).fields(4).Value);
                                objTaskProp.DueDate = objTaskProp.DueDate.ToLocalTime();
                            }
                            else
                            {
                                // A missing due date defaults to one day after the moment of
                                // reading.
                                objTaskProp.DueDate = DateTime.Now.AddDays(1);
                            }
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(9).Value))
                            {
                                // Project is filled from the Problem Type column (index 9). A
                                // missing value falls back to the first known project name.
                                objTaskProp.Project = Convert.ToString(((dynamic)itmsLORDEVO).fields(9).Value);
                            }
                            else
                            {
                                objTaskProp.Project = SyvaNia.RENTERAStatic.GetFirstProjectName();
                            }
                            // This column is tested against null rather than DBNull, and it is
                            // assigned only when IsNumeric accepts the value. Otherwise Sequence
                            // keeps its default.
                            if (((dynamic)itmsLORDEVO).fields(10).Value != null)
                            {
                                if (cLib.IsNumeric(((dynamic)itmsLORDEVO).fields(10).Value))
                                {
                                    objTaskProp.Sequence = Convert.ToDouble(((dynamic)itmsLORDEVO).fields(10).Value);
                                }
                            }
                            if (!Convert.IsDBNull(((dynamic)itmsLORDEVO).fields(11).Value))
                            {
                                // The Caller name column (index 11) is resolved first to an
                                // extra-value ID by name and then to the extra-value object.
                                objTaskProp.ExtraValue = SyvaNia.RENTERAStatic.GetExtraValue(SyvaNia.RENTERAStatic.GetExtraValueIDByName(Convert.ToString(((dynamic)itmsLORDEVO).fields(11).Value)));
                            }
                            objTaskProp.IsDeleted = false;
                            // Only positive IDs are stored. Because rows run newest to oldest and
                            // assignment overwrites, the oldest row with a given ticket ID ends up
                            // in dicTasks.
                            if (Convert.ToInt32(objTaskProp.TaskId) > 0)
                            {
                                dicTasks[objTaskProp.TaskId] = objTaskProp;
                            }
                            ((dynamic)itmsLORDEVO).MoveNext();
                        }

                    }

                    // The table and folder COM wrappers are released after all rows have been
                    // read.
                    if (t != null)
                    {
                        Marshal.ReleaseComObject(t);
                    }
                    Marshal.ReleaseComObject(g_FolderObject);
                }
            }
            catch (System.Exception ex)
            {
                // Builds the error handler with a stack trace that starts at the caller and
                // includes file information. The exception is consumed here, so the method returns
                // normally.
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }

    }




}
