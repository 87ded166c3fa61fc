/*
 * Moves settings from an old JSON settings file into the shared settings objects held in
 * RENTERAStatic. CheckUpdate copies connection, folder, registration and list data into fresh
 * cOutlookSettings and cRENTERASettings objects, saves both and then deletes the old file. When
 * the file has no content, a single user whose settings are already loaded gets AddFields instead,
 * which checks tblTasks for a CheckList column and adds columns if that check fails. Both methods
 * report success as a bool and return false when LogAndCheck refuses.
 */
using System;
using System.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.IO;
using OutSpro = Microsoft.SharePoint.Client;
using Microsoft.Office.Interop.Outlook;
using System.Web.Script.Serialization;
using bs365;
using System.Reflection;
using System.Diagnostics;
using System.Data.OleDb;
using Microsoft.SharePoint.Client;
using SyvaNia.Properties;
using System.Data;
namespace SyvaNia
{
    public class cUpgrade
    {
        /// <summary>
        /// Returns true only when a migration runs to completion, or when the empty-file path hands
        /// off to AddFields and that succeeds.
        /// </summary>
        public bool CheckUpdate(string strVersion)
        {
            bool bReturn = false;

            if (!cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, this.GetType().FullName, "", ""))
                return false;

            try
            {
                string fileName = cCommonFunctions.GetFilePath("RENTERA", "KanbanTaskManagerSettings.txt");
                string strContent = "";

                if (System.IO.File.Exists(fileName))
                {
                    strContent = System.IO.File.ReadAllText(fileName);
                }
                // A missing file and an empty one are treated alike, because strContent stays
                // empty in both cases.
                if (string.IsNullOrEmpty(strContent))
                {
                    if (RENTERAStatic.IsSingleUser && RENTERAStatic.objOLSettings != null)
                        return AddFields();
                    else
                        return false;
                }

                // Fresh settings objects replace whatever was loaded before, so any value not
                // copied from the old file keeps the new objects' defaults.
                RENTERAStatic.objOLSettings = new cOutlookSettings();
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                cOldSettings objSettings = serializer.Deserialize<cOldSettings>(strContent);

                cConnectionInfo objConnectionInfo = objSettings.objConnectionInfo;

                RENTERAStatic.objOLSettings.objConnectionInfo = objConnectionInfo;
                RENTERAStatic.objOLSettings.strfolderStoreId = objSettings.strfolderStoreId;
                RENTERAStatic.objOLSettings.strfolderEntryId = objSettings.strfolderEntryId;
                RENTERAStatic.objOLSettings.strfolderPath = objSettings.strfolderPath;

                RENTERAStatic.objRENTERASettings = new cRENTERASettings();

                bool bUseBuildInPhases = false;
                if (objSettings.objDicRegistration != null && objSettings.objDicRegistration.ContainsKey("OtherSettings"))
                {
                    // The OtherSettings entry is itself a JSON string and is deserialized a second
                    // time. An empty ExtraField leaves the extra field name at its default.
                    dynamic objser = serializer.Deserialize<dynamic>(objSettings.objDicRegistration["OtherSettings"]);

                    string strSetName = objser["ExtraField"];
                    bUseBuildInPhases = objser["BuiltInPhases"];
                    if (!string.IsNullOrEmpty(strSetName))
                    {
                        RENTERAStatic.objRENTERASettings.ExtraFieldName = strSetName;
                    }
                }

                if (objSettings.objDicRegistration != null && objSettings.objDicRegistration.ContainsKey("Idtt"))
                {
                    RENTERAStatic.objRENTERASettings.RegDOL = objSettings.objDicRegistration["Idtt"];
                    RENTERAStatic.objRENTERASettings.RegOLS = cCommonFunctions.RegStatus.NoSetting;
                }

                // The old file stores the database password encrypted, so it is decrypted here
                // before the connection info is handed to the second settings object below.
                cCryptographer crypt = new cCryptographer(RENTERAConst.ToolbarName());
                if (RENTERAStatic.objOLSettings.objConnectionInfo != null)
                {
                    RENTERAStatic.objOLSettings.objConnectionInfo.DBPassword = crypt.Decrypt(RENTERAStatic.objOLSettings.objConnectionInfo.DBPassword);
                }

                RENTERAStatic.objRENTERASettings.objConnectionInfo = RENTERAStatic.objOLSettings.objConnectionInfo;

                // Each list is copied only when it has entries, so an absent or empty list leaves
                // the new settings as they were constructed.
                if (objSettings.objProjectProp != null && objSettings.objProjectProp.Count() > 0)
                {
                    RENTERAStatic.FillProjectFromOldSettings(objSettings.objProjectProp);
                }

                if (objSettings.objLaneProp != null && objSettings.objLaneProp.Count() > 0)
                {
                    RENTERAStatic.FillLanesFromOldSettings(objSettings.objLaneProp);
                }

                if (objSettings.objExtravalues != null && objSettings.objExtravalues.Count() > 0)
                {
                    RENTERAStatic.FillExtraValuesFromOldSettings(objSettings.objExtravalues);
                }

                if (objSettings.objResponsibleProp != null && objSettings.objResponsibleProp.Count() > 0)
                {
                    RENTERAStatic.FillResponsibleFromOldSettings(objSettings.objResponsibleProp);
                }

                // Phases come from the old file only when the BuiltInPhases flag was set and
                // phases exist; in every other case the default statuses are loaded.
                if (bUseBuildInPhases && objSettings.objPhaseProp != null && objSettings.objPhaseProp.Count() > 0)
                {
                    RENTERAStatic.FillPhaseFromOldSettings(objSettings.objPhaseProp);
                }
                else
                {
                    RENTERAStatic.LoadDefaultStatus(false);
                }

                // These saves here.
                RENTERAStatic.objRENTERASettings.SaveJSonSettings(false);
                RENTERAStatic.objOLSettings.SaveJSonSettings();

                // The delete comes after both saves. An exception anywhere above therefore leaves
                // the old file in place, and the next call repeats the migration. Once the file is
                // deleted, later calls take the empty-content path.
                System.IO.File.Delete(fileName);

                bReturn = true;
            }
            catch (System.Exception exp)
            {
                // Errors go to cErrorHandling with the caller's stack trace, and the method then
                // returns false.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), exp, false);
            }

            return bReturn;
        }
        private bool AddFields()
        {
            bool bRet = false;
            if (cCommonFunctions.LogAndCheck(MethodInfo.GetCurrentMethod().Name, this.GetType().FullName, "", ""))
            {
                // Success is assumed up front, and bRet turns false only when adding a column
                // fails.
                bRet = true;

                OleDbConnection conn = new OleDbConnection();
                DataTable tbl;
                // The connection string comes from the Outlook settings already loaded. If Open
                // throws, the exception reaches the catch in CheckUpdate, which returns false.
                conn.ConnectionString = RENTERAStatic.objOLSettings.objConnectionInfo.StrConnectionDBPath;
                conn.Open();

                try
                {
                    // check fields
                    String strSQL = "select CheckList from tblTasks";
                    // A successful query means the CheckList column exists, and nothing is
                    // changed; a failing query is taken to mean the column is missing.
                    OleDbDataAdapter adp = new OleDbDataAdapter(strSQL, conn);
                    tbl = new DataTable();
                    adp.Fill(tbl);
                }
                catch (System.Exception)
                {
                    try
                    {
                        cDataBaseCommands Cmds = new cDataBaseCommands(conn.ConnectionString);
                        // Columns are added in order: TimeLogging is attempted only after
                        // CheckList was added, so if CheckList fails, TimeLogging is not tried.
                        if (!Cmds.AddNewFields("tblTasks", "CheckList", cCommonFunctions.MSAccessDatabaseType.Text, cConnectionInfo.DBConnectionType.OleDb))
                        {
                            bRet = false;
                        }
                        else if (!Cmds.AddNewFields("tblTasks", "TimeLogging", cCommonFunctions.MSAccessDatabaseType.Text, cConnectionInfo.DBConnectionType.OleDb))
                        {
                            bRet = false;
                        }
                    }
                    catch
                    {
                        // An exception while adding columns closes the connection and reports
                        // failure.
                        conn.Close();
                        bRet = false;
                    }

                }
            }
            return bRet; 
        }

    }
}
