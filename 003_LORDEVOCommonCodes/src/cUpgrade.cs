/*
 * Brings an existing ticket database schema up to date once per program version. CheckUpgrade
 * compares the stored "LastUpdatedVersion" setting with the running version and, when an upgrade
 * is due, shows a splash form and runs UpgradeDataBase. Each schema step probes for a column or
 * table with a "select top 1" query on one shared OleDbConnection, and when that query throws it
 * adds the missing piece through cDataBaseCommands.AddNewFields or the data layer. Each step
 * reopens the connection if it is closed. The version setting is advanced only when
 * UpgradeDataBase returns true, so a failed step makes the whole check run again on the next
 * start.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using LORDEVOCommonCodes;
using bs365;
using Microsoft.Win32;

namespace LORDEVOCommonCodes
{
    public class cUpgrade
    {
        #region METHODS

        /// <summary>
        /// Both outputs are by reference: IsUpgrade ends true only after a successful schema
        /// upgrade, and CurrentUpdateVersion receives the running version once the LogAndCheck gate
        /// passes.
        /// </summary>
        public void CheckUpgrade(ref bool IsUpgrade, ref string CurrentUpdateVersion)
        {
            // Outputs are reset first, so an early return or a caught exception leaves IsUpgrade
            // false.
            IsUpgrade = false;
            CurrentUpdateVersion = "";
            if (!cCommonFunctions.LogAndCheck("CheckUpgrade", "LORDEVOCommoncodes.cUPgrade")) return;
            try
            {
                string strUpdateVersion = cCommonVariables.objCommonSettings.OtherSettings.GetValue("LastUpdatedVersion", cCommonVariables.PropertyDataType.dtString);
                bool blnCheckVersion = false;

                CurrentUpdateVersion = cCommonFunctions.GetCurrentVersion();

                // An empty setting, as on a first run, forces the upgrade without any version
                // comparison.
                if (string.IsNullOrEmpty(strUpdateVersion))
                {
                    blnCheckVersion = true;
                }
                else
                {
                    // Both versions are split on dots before comparison, e.g. "2.1.0" becomes
                    // {"2","1","0"}; the current version is passed first and the stored one
                    // second.
                    string[] strSplitUpdate = strUpdateVersion.Split('.');
                    string[] strSplitCurrent = CurrentUpdateVersion.Split('.');
                    bool blnIsopen = cCommonFunctions.CheckVersionUpgrade(strSplitCurrent, strSplitUpdate);

                    if (blnIsopen)
                    {
                        blnCheckVersion = true;
                    }
                }

                if (blnCheckVersion)
                {
                    // The "[PRODUCT]" placeholder in the language string is replaced with the
                    // product name before display.
                    frmCommonSplash frmSplash = new frmCommonSplash(cCommonFunctions.ProductName, cCommonVariables.objLang.LNGUPGRADEMESSAGE.Replace("[PRODUCT]", cCommonFunctions.ProductName));
                    frmSplash.Show();
                    try
                    {
                        if (UpgradeDataBase())
                        {
                            // The new version is stored only on success, so a partly applied
                            // upgrade is tried again on the next run.
                            cCommonVariables.objCommonSettings.OtherSettings.SetValue("LastUpdatedVersion", CurrentUpdateVersion);
                            IsUpgrade = true;
                        }
                    }
                    finally
                    {
                        // The splash form is closed also when the upgrade throws.
                        frmSplash.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is reported and not rethrown, so the caller just sees IsUpgrade as
                // false.
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Returns true only when both the first-response and the IsReopen column steps succeeded.
        /// </summary>
        private bool UpgradeDataBase()
        {
            // Only the first-response and IsReopen steps feed the return value; the primary-key,
            // attachment and color steps run regardless of their outcome and never change it.
            bool blnIsUpgrade = false;
            bool blnIsReopen = false;

            OleDbConnection con = new OleDbConnection();

            // The connection string comes from the data layer, so the upgrade works on the same
            // database the rest of the program uses.
            con.ConnectionString = cCommonVariables.objDataLayer.getConnctionInfo().StrConnectionDBPath;

            if (!cCommonFunctions.LogAndCheck("UpgradeDataBase", "LORDEVOCommoncodes.cUPgrade")) return false;

            try
            {
                // Probe: any exception from opening or querying is taken as the column being
                // absent and leads to the add step.
                con.Open();
                string sqlStr = "select top 1 intFirstResponseTime from tblTickets";

                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                DataTable data = new DataTable();
                da.Fill(data);
                blnIsUpgrade = true;
            }
            catch
            {
                // Adding the column also back-fills first-response times, and its result becomes
                // the first half of the return value.
                blnIsUpgrade = UpgradeFirstResponse(con);
            }
            try
            {
                // The first probe or the add step may have left the connection closed, so it is
                // reopened before the second probe.
                if (con.State == ConnectionState.Closed)
                {
                    con.Open();
                }

                string sqlStr = "select top 1 IsReopen from tblTickets";

                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                DataTable data = new DataTable();
                da.Fill(data);
                blnIsReopen = true;
            }
            catch
            {
                cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                // IsReopen is added as a boolean column; whatever AddNewFields returns becomes the
                // second half of the return value.
                blnIsReopen = cDataBase.AddNewFields("tblTickets", "IsReopen", cCommonFunctions.MSAccessDatabaseType.dbtBoolean, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
            }

            CheckPrimaryKey();

            // CheckAttachmentTableExist returns false when it had to create the table, so the
            // AttachmentType column check runs only on a table that already existed.
            if (CheckAttachmentTableExist(con))
            {
                CheckAttachmentTypeInAttachmentTable(con);
            }

            CheckColorCodeandStatus(con);

            // E.g. first-response column present (true) but adding IsReopen fails (false): the
            // result is false and CheckUpgrade leaves the stored version unchanged.
            return blnIsUpgrade && blnIsReopen;
        }

        /// <summary>
        /// Adds the intFirstResponseTime long column, then asks the data layer to recompute the
        /// first response time for every distinct ticket ID. The return value reflects only the
        /// add; a failure during the back-fill is logged but does not undo a true result.
        /// </summary>
        private bool UpgradeFirstResponse(OleDbConnection con)
        {
            bool blnIsUpgrade = false;

            try
            {
                cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                blnIsUpgrade = cDataBase.AddNewFields("tblTickets", "intFirstResponseTime", cCommonFunctions.MSAccessDatabaseType.dbtLong, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                DataTable resultData = cDataBase.GetDataTable("select distinct intTicketID from tbltickets");

                if (resultData != null)
                {
                    for (int i = 0; i < resultData.Rows.Count; i++)
                    {
                        // A null ticket ID makes Convert.ToInt32 throw, which ends the loop and
                        // goes to the handler below.
                        int intTicketID = System.Convert.ToInt32(resultData.Rows[i][0]);
                        cCommonVariables.objDataLayer.UpdateFirstResponseTime(intTicketID);                        
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }

            return blnIsUpgrade;
        }

        /// <summary>
        /// Probes only tblTickets for dteEmailReceived; when it is missing, the date column is
        /// added to both tblTickets and tblTicketMsgs. The tblTicketMsgs column is therefore added
        /// only when tblTickets lacked it too.
        /// </summary>
        private void AddEmailReceivedDate(OleDbConnection con)
        {
            if (!cCommonFunctions.LogAndCheck("AddEmailReceivedDate", "LORDEVOCommoncodes.cUPgrade")) return;

            try
            {
                if (con.State == ConnectionState.Closed)
                {
                    con.Open();
                }

                try
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }

                    string sqlStr = "select top 1 dteEmailReceived from tblTickets";

                    OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                    DataTable data = new DataTable();
                    da.Fill(data);
                }
                catch
                {
                    cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                    cDataBase.AddNewFields("tblTickets", "dteEmailReceived", cCommonFunctions.MSAccessDatabaseType.dbtDate, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    cDataBase.AddNewFields("tblTicketMsgs", "dteEmailReceived", cCommonFunctions.MSAccessDatabaseType.dbtDate, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #region CHECK COLORCODE

        /// <summary>
        /// Works in two stages. If tblTypes lacks ColorCode, five fields across tblTypes,
        /// tblPersons and tblStatuses are added together and the second probe is skipped.
        /// Otherwise, tblStatuses is probed on its own for ColorCode, and ColorCode plus KColCount
        /// are added when it is missing. Sequence is added only in the first stage.
        /// </summary>
        private void CheckColorCodeandStatus(OleDbConnection con)
        {
            if (!cCommonFunctions.LogAndCheck("CheckColorCode", "LORDEVOCommoncodes.cUPgrade")) return;
            try
            {
                bool isColorCode = false;

                try
                {
                    if (con.State == ConnectionState.Closed)
                    {
                        con.Open();
                    }

                    string sqlStr = "select top 1 ColorCode from tblTypes";

                    OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                    DataTable data = new DataTable();
                    da.Fill(data);
                }
                catch
                {
                    // The flag marks that the full set was just added, which makes the tblStatuses
                    // probe below unnecessary.
                    isColorCode = true;
                    cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                    cDataBase.AddNewFields("tblTypes", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbtText, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    cDataBase.AddNewFields("tblPersons", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbtText, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    cDataBase.AddNewFields("tblStatuses", "Sequence", cCommonFunctions.MSAccessDatabaseType.dbtInt, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    cDataBase.AddNewFields("tblStatuses", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbtText, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    cDataBase.AddNewFields("tblStatuses", "KColCount", cCommonFunctions.MSAccessDatabaseType.dbtInt, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                }

                if (isColorCode == false)
                {
                    try
                    {
                        if (con.State == ConnectionState.Closed)
                        {
                            con.Open();
                        }

                        string sqlStr = "select top 1 ColorCode from tblStatuses";
                        OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                        DataTable data = new DataTable();
                        da.Fill(data);
                    }
                    catch
                    {
                        cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                        cDataBase.AddNewFields("tblStatuses", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbtText, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                        cDataBase.AddNewFields("tblStatuses", "KColCount", cCommonFunctions.MSAccessDatabaseType.dbtInt, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Adds the integer AttachmentType column when the probe fails. There is no outer handler
        /// here, so an exception from AddNewFields goes up through UpgradeDataBase to
        /// CheckUpgrade's catch.
        /// </summary>
        private void CheckAttachmentTypeInAttachmentTable(OleDbConnection con)
        {
            try
            {
                if (con.State == ConnectionState.Closed)
                {
                    con.Open();
                }

                string sqlStr = "select top 1 AttachmentType from tblAttachments";

                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                DataTable data = new DataTable();
                da.Fill(data);
            }
            catch
            {
                cDataBaseCommands cDataBase = new cDataBaseCommands(con.ConnectionString);
                // The add result is not used.
                bool blnIsUpgrade = cDataBase.AddNewFields("tblAttachments", "AttachmentType", cCommonFunctions.MSAccessDatabaseType.dbtInt, con, cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType);
            }
        }

        /// <summary>
        /// Hands the primary-key handling to the data layer and discards its result; any exception
        /// is logged so later upgrade steps still run.
        /// </summary>
        private void CheckPrimaryKey()
        {            
            if (!cCommonFunctions.LogAndCheck("CheckPrimaryKey", "LORDEVOCommoncodes.cUPgrade")) return;

            try
            {
                cCommonVariables.objDataLayer.IsPrimaryKey();
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        #endregion CHECK COLORCODE

        #region Attachment Table

        /// <summary>
        /// Returns true only when the probe query succeeds. When it fails, the attachment table is
        /// created through the data layer and false is still returned, so the caller skips further
        /// checks on that table.
        /// </summary>
        private bool CheckAttachmentTableExist(OleDbConnection con)
        {
            if (!cCommonFunctions.LogAndCheck("CheckAttachmentTableExist", "LORDEVOCommoncodes.cUPgrade")) return false;

            bool blnIsTable = false;

            // The open happens outside the try, so a failure to open reaches the caller instead of
            // being read as a missing table.
            if (con.State == ConnectionState.Closed)
            {
                con.Open();
            }

            try
            {
                string sqlStr = "select top 1 intTicketID from tblAttachments";

                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, con);
                DataTable data = new DataTable();
                da.Fill(data);
                blnIsTable = true;
            }
            catch
            {
            }

            if (blnIsTable == false)
            {
                AddAttachmentTable();
            }

            return blnIsTable;
        }

        /// <summary>
        /// Delegates table creation to the data layer and logs any exception, so a failure here
        /// does not stop the remaining upgrade steps.
        /// </summary>
        private void AddAttachmentTable()
        {
            if (!cCommonFunctions.LogAndCheck("AddAttachmentTable", "LORDEVOCommoncodes.cUPgrade")) return;

            try
            {
                cCommonVariables.objDataLayer.CreateAttachmentTable();
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        #endregion
        #endregion METHODS
    } // class end
}
