using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Globalization;

using bs365;

using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Outlook;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Reads and literal commands go through objDatabase. Adapter-based writes and schema changes
    /// instead open a separate OleDbConnection from _connectionString on each call, so the string
    /// given to the constructor serves both paths and must name one database.
    /// </summary>
    public class cDBOperations
    {
        //============================================================================================
        // Declare variables
        //============================================================================================

        /// <summary>
        /// ConnectionType of Db
        /// </summary> 
        private cConnectionInfo.DBConnectionType objConnectionType;

        /// <summary>
        /// Connection Database commands object
        /// </summary>    
        public cDataBaseCommands objDatabase;

        /// <summary>
        /// Kept alongside objDatabase because the AddEdit…, Save…, AddNewFieldInDB and
        /// DeleteFieldFromDB methods build their own OleDbConnection from it on every call instead
        /// of using a shared one.
        /// </summary>
        private string _connectionString;

        //============================================================================================
        // Constructor to create new Database or open existing Database
        //============================================================================================		

        public cDBOperations(cConnectionInfo.DBConnectionType _objConnectionType, string connectionString)
        {           
            // Picks the Access or SQL Server branch in the attachment, table-creation and field
            // methods. AddWorkDescriptionEntries, UpdateSettingsInTickets and parts of
            // GetDBAttachments read cCommonVariables.objCommonSettings.objConInfo.ConnectionType
            // instead, so the two settings must agree for the generated SQL to match one dialect.
            objConnectionType = _objConnectionType;           
            _connectionString = connectionString;
            // Only the connection string is passed on. Every dialect choice (N'' literals, date
            // formats, binary versus path attachments) is made in this class from the stored
            // connection type.
            objDatabase = new cDataBaseCommands(connectionString);
        }

        //====================================================================================================
        // Try to check Database connection.
        ///<returns>True/False, Returns true if connection is ok else returns false.</returns>                   
        //==================================================================================================== 
        public bool Connect()
        {
            bool blnDatabaseCon = false;

            // When cCommonFunctions.LogAndCheck returns false, the method reports no connection
            // without touching the database. The same guard, with a default return value that fits
            // each method, opens most methods below.
            if (!cCommonFunctions.LogAndCheck("Connect", "LORDEVOCommonCodes.cDBOperations", "", "")) return false;

            try
            {
                try
                {
                    // Any exception from CheckConnection is swallowed by the inner catch and
                    // turned into false. A failed connection therefore reaches the caller only as
                    // the return value and is never passed to cErrorHandling.
                    blnDatabaseCon = objDatabase.CheckConnection(); //Errors will thrown by the function if not successfull
                }
                catch
                {
                    blnDatabaseCon = false;
                }

                return (blnDatabaseCon);             
            }
            catch (System.Exception ex)
            {
                // StackTrace(1, true) skips this frame and captures file and line information, so
                // the trace starts at the caller. The same three-argument construction with false
                // is used in every catch block of the class.
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (false);
            }
        }

        //====================================================================================================
        // Excuted Given SQL Commands .
        ///<returns>True/False, Returns true if sql comands excute success else returns false.</returns>  
        //====================================================================================================
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", "LORDEVOCommonCodes.cDBOperations", "", "")) return false;
           
            try
            {                
                // The whole array is handed over in one call. How each command is run, and what
                // makes the overall result true, is decided inside cDataBaseCommands.
                return (objDatabase.excuteSQLCommands(SQLCommand));
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (false);
            }
        }

        //==================================================================================================== 
        // Verifies the Database
        ///<returns>True/False,True if verified successfully else false</returns>                        
        //==================================================================================================== 

        public bool VerifyDataBase()
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", "LORDEVOCommonCodes.cDBOperations", "", "")) return false;

            try
            {
                // The ten tables the verification covers. A table added to the schema must also be
                // listed here, or VerifyDataBase will not check it.
                List<string> Tables = new List<string>();
                Tables.Add("tblCallerCategories");
                Tables.Add("tblCallers");
                Tables.Add("tblOtherSettings");
                Tables.Add("tblPersons");
                Tables.Add("tblStatuses");
                Tables.Add("tblTemplateMessages");
                Tables.Add("tblTicketMsgs");
                Tables.Add("tblTickets");
                Tables.Add("tblTypes");
                Tables.Add("tblWork");

                // Only OleDbException is caught in this method, so other exception types raised
                // while verifying propagate to the caller.
                return (objDatabase.VerifyDataBase(Tables));
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (false);
            }
        }

        //====================================================================================================
        // Try to Get Data by Command.
        ///<returns>Datatable/Null, datatable returned based on the query.</returns>                   
        //==================================================================================================== 
        public DataTable GetLORDEVODataTableEntries(string strCommand)
        {
            if (!cCommonFunctions.LogAndCheck("GetLORDEVODataTableEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
           
            try
            {              
                // The query text is passed through unchanged, so the caller must build and escape
                // it. A null table and a caught exception both come back as null, so the two cases
                // cannot be told apart here.
                DataTable dtData = objDatabase.GetDataTable(strCommand);
                if (dtData != null)
                {
                    return (dtData);
                }
                return null;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (null);
            }
        }

        //====================================================================================================
        // Try to Get Data by Command.
        ///<returns>True/False, True if command sucess else false.</returns>                   
        //==================================================================================================== 
        public Boolean ExecuteLORDEVOCommand(string strCommand)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteLORDEVOCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                // Exactly 0 from ExecuteCommand counts as success; any other value, positive or
                // negative, returns false. Every Delete… method below returns this verdict
                // unchanged.
                int ires =  objDatabase.ExecuteCommand(strCommand);
                if (ires == 0) return (true);
                
                return (false);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (false);
            }
        }

        //====================================================================================================
        // Try to Get Data by Command Without connection closing.
        ///<returns>True/False, True if command sucess else false.</returns> 
        //==================================================================================================== 
        public Boolean ExecuteLORDEVOCommandWithoutCon(string strCommand)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteLORDEVOCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
            
            try
            {
                // Same 0-means-success rule as ExecuteLORDEVOCommand, but routed through
                // ExecuteCommandWithoutConClose on objDatabase.
                int ires = objDatabase.ExecuteCommandWithoutConClose(strCommand);
                if (ires == 0) return (true);

                return (false);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (false);
            }
        }
        //==================================================================================================== 
        // Try to Close the Database     
        //==================================================================================================== 
        public void LORDEVOCloseCon()
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteLORDEVOCommand", "LORDEVOCommonCodes.cDBOperations", "", ""))return;

            try
            {
                // A failure while closing is reported but not rethrown, so callers cannot tell a
                // failed close from a successful one.
                objDatabase.CloseConnection();                 
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Adds entries to objCallers.DicList in place and returns nothing. Entries already in the
        /// list under other names stay, and a failure part-way leaves the rows processed so far.
        /// </summary>
        public void GetAllCallersEntries(cCallersList objCallers)
        {
            if (!cCommonFunctions.LogAndCheck("GetallProjectEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            
            try
            {
                string strCommand = "";

                // false drops TOP 1 and orders every caller by strFullName, so rows are visited
                // alphabetically by name.
                strCommand = SelectCallersCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cCaller objCaller = new cCaller();
                            // A fresh cCaller for each row, so every list entry is a separate
                            // object rather than one instance overwritten on each pass.
                            SetDataRowtoCallerObject(dtData.Rows[i], objCaller);

                            // The name is the list key. A DBNull name becomes "" in the mapper,
                            // and such rows are skipped here rather than stored under an empty
                            // key.
                            if (!String.IsNullOrEmpty(objCaller.FullName))
                            {
                                objCallers.DicList[objCaller.FullName] = objCaller;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);  
            }
        }

        public void GetAllResponsiblesEntries(cResponsibles objResponsibles)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllResponsiblesEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                string strCommand = "";

                // All persons ordered by strPersonName, in the column order
                // SetDataRowtoResponsibleObject reads by index.
                strCommand = SelectResponsibleCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cResponsible objResponsible = new cResponsible();
                            SetDataRowtoResponsibleObject(dtData.Rows[i], objResponsible);
                            // No empty-name check here, unlike the caller loop. A person whose
                            // name column is null is stored under the key "".
                            objResponsibles.DicList[objResponsible.FullName] = objResponsible;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void GetAllProblemTypeEntries(cProblemTypes objProblemTypes)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllWorkDescriptionEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                string strCommand = "";

                // Every type, ordered by strTypeDescription, in the column layout
                // SetDataRowtoProblemTypeObject expects.
                strCommand = SelectProblemTypeCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cProblemType objProblemType = new cProblemType();
                            SetDataRowtoProblemTypeObject(dtData.Rows[i], objProblemType);
                            // Keyed by ProblemDescription, so types sharing a description share
                            // one key.
                            objProblemTypes.DicList[objProblemType.ProblemDescription] = objProblemType;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void GetAllCallersCategoryEntries(cCallerCategories objCallerCategories)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllCallersCategoryEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
          
            try
            {
                string strCommand = "";

                // Both category columns, ordered by name; the mapper reads the ID at index 0 and
                // the name at index 1.
                strCommand = SelectCallersCategoryCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cCallerCategory objCallerCategory = new cCallerCategory();
                            SetDataRowtoCallerCategoryObject(dtData.Rows[i], objCallerCategory);
                            // Keyed by the category text, which the mapper sets to "" when the
                            // column is null.
                            objCallerCategories.DicList[objCallerCategory.CallerCategory] = objCallerCategory;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void GetAllOtherSettingsEntries(cOtherSettings objOtherSettings)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllOtherSettingsEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            
            try
            {
                string strCommand = "";

                strCommand = SelectOtherSettingsCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cOtherSetting objOtherSetting = new cOtherSetting();
                            SetDataRowtoOtherSettingsObject(dtData.Rows[i], objOtherSetting);
                            // The key is the raw, untrimmed text of column 1, while the mapper
                            // stores PropName trimmed. A stored name " Theme " is keyed " Theme "
                            // but has PropName "Theme". A DBNull name gives the key "", because
                            // DBNull.ToString returns an empty string.
                            objOtherSettings.DicList[dtData.Rows[i][1].ToString()] = objOtherSetting;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void GetAllStatusEntries(cStatuses objStatuses)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllStatusEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                string strCommand = "";

                // SelectStatusCommand orders by strStatus, so rows arrive sorted by name, not by
                // the Sequence column that is also loaded.
                strCommand = SelectStatusCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cStatus objStatus = new cStatus();
                            SetDataRowtoStatusObject(dtData.Rows[i], objStatus);
                            objStatuses.DicList[objStatus.Status] = objStatus;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Takes no target, unlike the other loaders, and writes straight into
        /// cCommonVariables.objCommonSettings.objFAQs.DicList. That object must already exist, or
        /// the NullReferenceException is caught and nothing is loaded.
        /// </summary>
        public void GetAllFAQEntries()
        {
            if (!cCommonFunctions.LogAndCheck("GetAllFAQEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                string strCommand = "";

                // Both branches of SelectFAQCommand order by intTemplateID, so templates are
                // visited in ID order rather than by title.
                strCommand = SelectFAQCommand(false);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            cFAQ objFAQ = new cFAQ();
                            SetDataRowtoFAQObject(dtData.Rows[i], objFAQ);
                            // Keyed by the trimmed title the mapper produces.
                            cCommonVariables.objCommonSettings.objFAQs.DicList[objFAQ.TemplateTitle] = objFAQ;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private cCaller GetCallerByID(int CallerID)
        {
            if (!cCommonFunctions.LogAndCheck("GetCallerByID", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
           
            try
            {
                cCaller objCaller = new cCaller();

                // SelectCallersCommand(true) yields the single row with the highest intCallerID:
                // "select  top 1   intCallerID, … from tblCallers  order by intCallerID desc".
                string strCommand = SelectCallersCommand(true);

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        // Every returned row is mapped onto the same object, so with several rows
                        // the last one's values win. Zero rows return an empty cCaller; only a
                        // null table returns null.
                        for (int i = 0; i < dtData.Rows.Count; i++)
                        {
                            SetDataRowtoCallerObject(dtData.Rows[i], objCaller);
                        }
                    }

                    return (objCaller);
                }

                return (null);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (null);
            }
        }


        private string SelectStoredEmailCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectCallersCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";


            try
            {
                string strCommand = "";

                // Every Select…Command builder starts the same way, so TOP 1 can be spliced in
                // straight after SELECT, a position both Access and SQL Server accept.
                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // The leading spaces pile up with those after SELECT; the repeated whitespace does
                // not change the statement.
                strCommand = strCommand + "  intTicketMsgID, intTicketID, strSubject,dteMsgDate,strFrom,strTo,intMailType,strHTMLBody ";
                strCommand = strCommand + "from tblTicketMsgs";

                // Only the top-1 form adds an ORDER BY, newest intTicketMsgID first. The full list
                // comes back in whatever order the database returns.
                if (IsTopone)
                {
                    strCommand = strCommand + " order by intTicketMsgID desc";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }


        private string SelectCallersCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectCallersCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
      

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // This column order is a contract: SetDataRowtoCallerObject reads indices 0 to 7
                // in exactly this sequence. Inserting or reordering a column must be mirrored in
                // the mapper.
                strCommand = strCommand + "  intCallerID, strFullName, strTelephone,strEmail,strComment,strCategory,strResponsible,nuAutoEmail ";
                strCommand = strCommand + "from tblCallers ";

                if (IsTopone)
                {
                    // Top-1 form picks the highest ID; the full list is sorted by name. Example
                    // for false: "select    intCallerID, … nuAutoEmail from tblCallers  order by
                    // strFullName".
                    strCommand = strCommand + " order by intCallerID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strFullName";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectResponsibleCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectResponsibleCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
           

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Positions read by SetDataRowtoResponsibleObject: 0 ID, 1 name, 2 rate, 3 email,
                // 4 colour code.
                strCommand = strCommand + "  intPersonID, strPersonName, curRate,strEmail,ColorCode ";
                strCommand = strCommand + "from tblPersons ";

                if (IsTopone)
                {
                    // The top-1 form takes the highest person ID; the full list is alphabetical by
                    // person name.
                    strCommand = strCommand + " order by intPersonID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strPersonName";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        public string SelectTicketCommand(bool IsTopone, bool IsTicketClosed)
        {
            if (!cCommonFunctions.LogAndCheck("SelectTicketCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";

            try
            {
                string strCommand = "";

                // Public, unlike the other builders, so callers outside this class can fetch rows
                // in the layout GetDataRowtoTicketObject expects.
                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // The 24 columns listed across these three lines fix the indices
                // GetDataRowtoTicketObject reads: 0 intTicketID, 1 subject, 2 description, 3 type,
                // 4 customer name, 5 customer email, 6 priority.
                strCommand = strCommand + "  intTicketID, strTicketSubject, strDescription,intTicketType,strCustomerName,strCustomerEmail,intPriority,";
                // Indices 7 to 14: created, due and closed dates, assignee, blnClosed at 11,
                // intMinutesWorked at 12, phone at 13 and customer category at 14.
                strCommand = strCommand + "dteCreated,dteDueDate,dteClosed,intAssignedTo,blnClosed,intMinutesWorked,strCustomerPhone,strCustomerCategory,";
                // Indices 15 to 23: curRate, month name, weekday name, intMinutesOpen at 18, HTML
                // description at 19, status at 20, customer comment at 21, strTicketID at 22 and
                // IsReopen at 23.
                strCommand = strCommand + "curRate,strMonthName,strWeekdayName,intMinutesOpen,strDescriptionHTML,strTicketStatus,strCustomerComment,strTicketID,IsReopen ";
                strCommand = strCommand + "from tblTickets ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intTicketID desc";
                }
                else
                {
                    // Without TOP the tickets come back in ascending ID order.
                    strCommand = strCommand + " order by intTicketID";
                }               
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectWorkDescriptionCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectWorkDescriptionCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Positions 0 to 3 feed SetDataRowtoWorkDescriptionObject (person, minutes, date,
                // description). intTicketID at index 4 is not read by that mapper.
                strCommand = strCommand + "  strPersonName, intMinutesWorked, dteWorkedDate,strWorkDescription,intTicketID ";
                strCommand = strCommand + "from tblPersons ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intWorkItemID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strPersonName";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectProblemTypeCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectProblemTypeCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
          

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Index order read by SetDataRowtoProblemTypeObject: 0 type ID, 1 description, 2
                // category, 3 default minutes, 4 colour code.
                strCommand = strCommand + "  intTicketType,strTypeDescription, strCategory, intDefMin, ColorCode ";
                strCommand = strCommand + "from tblTypes ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intTicketType desc";
                }
                else
                {
                    strCommand = strCommand + " order by strTypeDescription";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectCallersCategoryCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectCallersCategoryCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
            
            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Two columns only: the ID at index 0 and the category text at index 1, as
                // SetDataRowtoCallerCategoryObject reads them.
                strCommand = strCommand + "  intCallerCategoryID,strCallerCategory ";
                strCommand = strCommand + "from tblCallerCategories ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intCallerCategoryID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strCallerCategory";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectStatusesCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectStatusesCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
          

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Same column list and ordering as SelectStatusCommand, which is the builder
                // GetAllStatusEntries uses.
                strCommand = strCommand + "  intStatusID,strStatus,Sequence,ColorCode,KColCount ";
                strCommand = strCommand + "from tblStatuses ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intStatusID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strStatus";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectOtherSettingsCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectOtherSettingsCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
          

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Index 0 ID, 1 property name, 2 property value, in the order
                // SetDataRowtoOtherSettingsObject reads them.
                strCommand = strCommand + "  intSettingID,strPropName,strPropValue ";
                strCommand = strCommand + "from tblOtherSettings ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intSettingID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strPropName";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectStatusCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectStatusCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
           

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Read by SetDataRowtoStatusObject by position; KColCount at index 4 becomes
                // KanbanColumnCount.
                strCommand = strCommand + "  intStatusID,strStatus,Sequence,ColorCode,KColCount ";
                strCommand = strCommand + "from tblStatuses ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intStatusID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strStatus";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectOtherSettingCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectOtherSettingCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
           

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // The spaces sit before "from" here instead of after the column list, giving the
                // same statement as SelectOtherSettingsCommand apart from whitespace.
                strCommand = strCommand + "  intSettingID,strPropName,strPropValue";
                strCommand = strCommand + " from tblOtherSettings";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intSettingID desc";
                }
                else
                {
                    strCommand = strCommand + " order by strPropName";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        private string SelectFAQCommand(bool IsTopone)
        {
            if (!cCommonFunctions.LogAndCheck("SelectFAQCommand", "LORDEVOCommonCodes.cDBOperations", "", "")) return "";
           

            try
            {
                string strCommand = "";

                strCommand = "select  ";

                if (IsTopone) // Gets Top one recod If true
                {
                    strCommand = strCommand + "top 1 ";
                }

                // Index 0 template ID, 1 title, 2 body, in the order SetDataRowtoFAQObject reads
                // them.
                strCommand = strCommand + "  intTemplateID,strTemplateTitle,strTemplateBody ";
                strCommand = strCommand + "from tblTemplateMessages ";

                if (IsTopone)
                {
                    strCommand = strCommand + " order by intTemplateID desc";
                }
                else
                {
                    // Both branches sort by ID, so the full list keeps ID order rather than
                    // alphabetical title order.
                    strCommand = strCommand + " order by intTemplateID asc";
                }
                return strCommand;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Fills objCallerPro in place from a row shaped like SelectCallersCommand's output and
        /// returns nothing. On a caught exception the object is left half filled.
        /// </summary>
        private void SetDataRowtoCallerObject(DataRow objDataRow, cCaller objCallerPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoCallerObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           

            try
            {
                // The ID is converted without a DBNull check. A null ID throws
                // InvalidCastException, the catch reports it, and every later field keeps whatever
                // the object already held.
                objCallerPro.ID = Convert.ToInt64(objDataRow[0]);

                // Each text column maps DBNull to "", so later code can use the values as
                // dictionary keys and call string methods without null checks.
                if (objDataRow[1] != DBNull.Value)
                {
                    objCallerPro.FullName = objDataRow[1].ToString();
                }
                else
                {
                    objCallerPro.FullName = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objCallerPro.Telephone = objDataRow[2].ToString();
                }
                else
                {
                    objCallerPro.Telephone = "";
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    objCallerPro.Email = objDataRow[3].ToString();
                }
                else
                {
                    objCallerPro.Email = "";
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objCallerPro.Comment = objDataRow[4].ToString();
                }
                else
                {
                    objCallerPro.Comment = "";
                }

                if (objDataRow[5] != DBNull.Value)
                {
                    objCallerPro.Category = objDataRow[5].ToString();
                }
                else
                {
                    objCallerPro.Category = "";
                }

                if (objDataRow[6] != DBNull.Value)
                {
                    objCallerPro.Responsible = objDataRow[6].ToString();
                }
                else
                {
                    objCallerPro.Responsible = "";
                }

                // nuAutoEmail is inverted: 0 means AutoEmail true and any other number false, so
                // "1" gives false. The value is parsed from its ToString text, so a non-numeric
                // entry throws FormatException into the catch.
                if (objDataRow[7] != DBNull.Value)
                {
                    int InvFlag = Convert.ToInt32(objDataRow[7].ToString());
                    if (InvFlag == 0)
                    {
                        objCallerPro.AutoEmail = true;
                    }
                    else
                    {
                        objCallerPro.AutoEmail = false;
                    }
                }
                else
                {
                    // A missing flag counts as no auto email, the same as any non-zero value.
                    objCallerPro.AutoEmail = false;
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoResponsibleObject(DataRow objDataRow, cResponsible objResponsiblePro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoResponsibleObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                // Convert.ToInt32 here, where the caller mapper uses Convert.ToInt64. An ID
                // outside the Int32 range throws OverflowException into the catch and leaves the
                // remaining fields unset.
                objResponsiblePro.ID = Convert.ToInt32(objDataRow[0]);
                if (objDataRow[1] != DBNull.Value )
                {
                    objResponsiblePro.FullName = objDataRow[1].ToString() ;
                }
                else
                {
                    objResponsiblePro.FullName = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {                  
                    // curRate is converted straight from the column object, so a numeric column
                    // keeps its exact decimal value. DBNull becomes decimal.Zero below.
                    objResponsiblePro.Rate = Convert.ToDecimal(objDataRow[2]);
                }
                else
                {
                    objResponsiblePro.Rate = decimal.Zero;
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    objResponsiblePro.Email = objDataRow[3].ToString();
                }
                else
                {
                    objResponsiblePro.Email = "";
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objResponsiblePro.ColorCode = objDataRow[4].ToString();
                }
                else
                {
                    objResponsiblePro.ColorCode = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetTicketObjectToDataRow(DataRow objDataRow, cTicket objTicketPro)
        {

            objDataRow["strTicketSubject"] = objTicketPro.Subject;
            objDataRow["strDescription"] = objTicketPro.Subject;     
            objDataRow["strTicketSubject"] = objTicketPro.Subject;     
            objDataRow["strTicketSubject"] = objTicketPro.Subject;     
            objDataRow["strTicketSubject"] = objTicketPro.Subject;
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject;
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject; 
            objDataRow["strTicketSubject"] = objTicketPro.Subject;
        }

        /// <summary>
        /// Unlike the private mappers, this builds and returns a new cTicket. It returns null when
        /// the ID column is empty or any step throws.
        /// </summary>
        public cTicket GetDataRowtoTicketObject (DataRow objDataRow)
        {
            // Created before the guard, so the cTicket constructor runs even when LogAndCheck
            // stops the call. Its Caller, ProblemType, Responsible and WorkDescs members must
            // already be non-null, or the assignments below throw into the catch and the method
            // returns null.
            cTicket objTicketPro = new cTicket();

            if (!cCommonFunctions.LogAndCheck("SetDataRowtoResponsibleObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
            try
            {
                // Index positions follow SelectTicketCommand's column list; a row from any other
                // query must have the same column order.
                if (objDataRow[0] != DBNull.Value)
                {
                    // The numeric intTicketID at index 0 becomes the text TicketID; strTicketID at
                    // index 22 is copied to EntryID further down.
                    objTicketPro.TicketID = objDataRow[0].ToString();
                }
                else
                {
                    return null;
                }

                if (objDataRow[1] != DBNull.Value )
                {
                    objTicketPro.Subject = objDataRow[1].ToString();
                }
                else
                {
                    objTicketPro.Subject = "";
                }

                if (objDataRow[2] != DBNull.Value )
                {
                    objTicketPro.Description = objDataRow[2].ToString();
                }
                else
                {
                    objTicketPro.Description = "";
                }

                if (objDataRow[3] != DBNull.Value )
                {
                    // Only the type's ID is set; no description or category is looked up here.
                    objTicketPro.ProblemType.ID = Convert.ToInt32(objDataRow[3]);
                }
                else
                {
                    objTicketPro.ProblemType.ID = 0;
                }

                if (objDataRow[4] != DBNull.Value )
                {
                    // Only the caller fields stored on the ticket row are filled; nothing is read
                    // from tblCallers.
                    objTicketPro.Caller.FullName = objDataRow[4].ToString();
                }
                else
                {
                    objTicketPro.Caller.FullName = "";
                }

                if (objDataRow[5] != DBNull.Value )
                {
                    objTicketPro.Caller.Email = objDataRow[5].ToString();
                }
                else
                {
                    objTicketPro.Caller.Email = "";
                }

                if (objDataRow[6] != DBNull.Value)
                {
                    // An unboxing cast, not a conversion. It succeeds only when the column comes
                    // back as a boxed Int32 or the enum type; any other numeric type throws
                    // InvalidCastException and the whole ticket becomes null.
                    objTicketPro.TicketPriority = (OlImportance)objDataRow[6] ;
                }
                else
                {
                    objTicketPro.TicketPriority = OlImportance.olImportanceNormal ;
                }

                if (objDataRow[7] != DBNull.Value)
                {
                    // Direct unboxing to DateTime. Missing dates fall back to the current UTC
                    // time, so a ticket with no stored close date still gets a DateClosed value.
                    objTicketPro.DateCreated = (DateTime)objDataRow[7];
                }
                else
                {
                    objTicketPro.DateCreated = DateTime.UtcNow;
                }

                if (objDataRow[8] != DBNull.Value)
                {
                    objTicketPro.DueDate = (DateTime)objDataRow[8];
                }
                else
                {
                    objTicketPro.DueDate = DateTime.UtcNow;
                }

                if (objDataRow[9] != DBNull.Value )
                {
                    objTicketPro.DateClosed = (DateTime)objDataRow[9];
                }
                else
                {
                    objTicketPro.DateClosed = DateTime.UtcNow ;
                }

                if (objDataRow[10] != DBNull.Value)
                {
                    // Only the assignee's ID is set, from intAssignedTo; the other responsible
                    // fields keep their defaults.
                    objTicketPro.Responsible.ID = Convert.ToInt32 (objDataRow[10]);
                }
                else
                {
                    objTicketPro.Responsible.ID = 0;
                }

                if (objDataRow[11] != DBNull.Value)
                {
                    // Column 11 is blnClosed in SelectTicketCommand's list. TicketStatus is
                    // assigned again from column 20 further down, and that later value is the one
                    // returned.
                    objTicketPro.TicketStatus = objDataRow[11].ToString();
                }
                else
                {
                    objTicketPro.TicketStatus = "";
                }

                if (objDataRow[12] != DBNull.Value )
                {
                    // Requires an entry keyed "0" in WorkDescs.dicWorkDesc. Without it, the
                    // KeyNotFoundException is caught and the method returns null. The ticket's
                    // total worked minutes all go onto that single entry.
                    objTicketPro.WorkDescs.dicWorkDesc["0"].Minutes = Convert.ToInt32(objDataRow[12]);
                }
                else
                {
                    objTicketPro.WorkDescs.dicWorkDesc["0"].Minutes = 0;
                }

                if (objDataRow[13] != DBNull.Value)
                {
                    objTicketPro.Caller.Telephone = objDataRow[13].ToString();
                }
                else
                {
                    objTicketPro.Caller.Telephone = "";
                }

                if (objDataRow[14] != DBNull.Value)
                {
                    objTicketPro.Caller.Category = objDataRow[14].ToString() ;
                }
                else
                {
                    objTicketPro.Caller.Category = "";
                }

                if (objDataRow[15] != DBNull.Value)
                {                  
                    // Rate comes from curRate through Convert.ToDecimal, so integer or floating
                    // columns are accepted as well as decimal ones.
                    objTicketPro.Rate = Convert.ToDecimal(objDataRow[15]);
                }
                else
                {
                    objTicketPro.Rate = decimal.Zero;
                }

                // Column 19 is the HTML description. Columns 16 to 18 (month name, weekday name,
                // minutes open) and 21 and 23 are not read into the ticket.
                if (objDataRow[19] != DBNull.Value)
                {
                    objTicketPro.HTMLDescription = objDataRow[19].ToString();
                }
                else
                {
                    objTicketPro.HTMLDescription = "";
                }

                if (objDataRow[20] != DBNull.Value)
                {
                    // This assignment from strTicketStatus comes after the one from column 11, so
                    // this is the value that survives.
                    objTicketPro.TicketStatus = objDataRow[20].ToString();
                }
                else
                {
                    objTicketPro.TicketStatus = "";
                }

                if (objDataRow[22] != DBNull.Value)
                {
                    // strTicketID at index 22 goes to EntryID, kept separate from the numeric
                    // TicketID read at index 0.
                    objTicketPro.EntryID = objDataRow[22].ToString();
                }
                else
                {
                    objTicketPro.EntryID = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                // Any exception, including a missing work entry or a failed cast, discards the
                // partly filled ticket and returns null.
                return null;
            }

            return objTicketPro;
        }

        private void SetDataRowtoWorkDescriptionObject(DataRow objDataRow, cWorkDescription objWorkDescriptionPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoWorkDescriptionObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
         

            try
            {
                // Reads the person name, minutes, date and description by position in
                // SelectWorkDescriptionCommand's column order.
                if (objDataRow[0] != DBNull.Value)
                {
                    objWorkDescriptionPro.User = objDataRow[0].ToString();
                }
                else
                {
                    objWorkDescriptionPro.User = "";
                }

                if (objDataRow[1] != DBNull.Value)
                {
                    objWorkDescriptionPro.Minutes = Convert.ToInt32(objDataRow[1]);
                }
                else
                {
                    objWorkDescriptionPro.Minutes = 0;
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    // Convert.ToDateTime, unlike the unboxing casts in the ticket mapper, also
                    // accepts a date stored as text that the current culture can parse.
                    objWorkDescriptionPro.WorkDate = Convert.ToDateTime(objDataRow[2]);
                }
                else
                {
                    // A null work date falls back to the current UTC time rather than
                    // DateTime.MinValue.
                    objWorkDescriptionPro.WorkDate = DateTime.UtcNow; ;
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    objWorkDescriptionPro.Description = objDataRow[3].ToString();
                }
                else
                {
                    objWorkDescriptionPro.Description = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoProblemTypeObject(DataRow objDataRow, cProblemType objProblemTypePro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoProblemTypeObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                // The ID goes through ToString and then Convert.ToInt32, so a DBNull ID becomes ""
                // and throws FormatException into the catch. The description, category, minutes
                // and colour are then left untouched.
                objProblemTypePro.ID = Convert.ToInt32(objDataRow[0].ToString());
                if (objDataRow[1] != DBNull.Value)
                {
                    objProblemTypePro.ProblemDescription = objDataRow[1].ToString();
                }
                else
                {
                    objProblemTypePro.ProblemDescription = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objProblemTypePro.ProblemCategory = objDataRow[2].ToString();
                }
                else
                {
                    objProblemTypePro.ProblemCategory = "";
                }

                if (objDataRow[3] != DBNull.Value)
                {                  
                    // A null default is stored as 0 minutes.
                    objProblemTypePro.DefaultMinutes = Convert.ToInt32(objDataRow[3]);
                }
                else
                {
                    objProblemTypePro.DefaultMinutes = 0;
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objProblemTypePro.ColorCode = objDataRow[4].ToString();
                }
                else
                {
                    objProblemTypePro.ColorCode = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoCallerCategoryObject(DataRow objDataRow, cCallerCategory objCallerCategoryPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoCallerCategoryObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            
            try
            {
                // Same ToString-then-parse ID handling as the problem-type mapper, so a null ID
                // leaves CallerCategory unset.
                objCallerCategoryPro.ID = Convert.ToInt32(objDataRow[0].ToString());
                if (objDataRow[1] != DBNull.Value)
                {
                    objCallerCategoryPro.CallerCategory = objDataRow[1].ToString();
                }
                else
                {
                    objCallerCategoryPro.CallerCategory = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoStatusObject(DataRow objDataRow, cStatus objStatusPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoStatusObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                objStatusPro.ID = Convert.ToInt32(objDataRow[0].ToString());
                if (objDataRow[1] != DBNull.Value)
                {
                    objStatusPro.Status = objDataRow[1].ToString();
                }
                else
                {
                    objStatusPro.Status = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    // A null Sequence becomes 0.
                    objStatusPro.Sequence = Convert.ToInt32(objDataRow[2]);
                }
                else
                {
                    objStatusPro.Sequence = 0;
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    objStatusPro.ColorCode = objDataRow[3].ToString();
                }
                else
                {
                    objStatusPro.ColorCode = "";
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objStatusPro.KanbanColumnCount = Convert.ToInt32(objDataRow[4]);
                }
                else
                {
                    // A null KColCount means one Kanban column, not zero, unlike the 0 default
                    // used for Sequence.
                    objStatusPro.KanbanColumnCount = 1;
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoOtherSettingsObject(DataRow objDataRow, cOtherSetting objOtherSettingPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoOtherSettingsObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            

            try
            {
                // A null or non-numeric ID throws FormatException here, and neither name nor value
                // is set.
                objOtherSettingPro.ID = Convert.ToInt32(objDataRow[0].ToString());

                if (objDataRow[1] != DBNull.Value)
                {
                    // Both name and value are trimmed. The single space AddEditOtherSetting writes
                    // for an empty value therefore reads back as "".
                    objOtherSettingPro.PropName = objDataRow[1].ToString().Trim();
                }
                else
                {
                    objOtherSettingPro.PropName = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objOtherSettingPro.PropValue = objDataRow[2].ToString().Trim();
                }
                else
                {
                    objOtherSettingPro.PropValue = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void SetDataRowtoFAQObject(DataRow objDataRow, cFAQ objFAQPro)
        {
            if (!cCommonFunctions.LogAndCheck("SetDataRowtoFAQObject", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           

            try
            {
                objFAQPro.TemplateID = Convert.ToInt32(objDataRow[0].ToString());

                if (objDataRow[1] != DBNull.Value)
                {
                    // The trimmed title is the key GetAllFAQEntries files the template under; the
                    // body is trimmed the same way.
                    objFAQPro.TemplateTitle = objDataRow[1].ToString().Trim();
                }
                else
                {
                    objFAQPro.TemplateTitle = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objFAQPro.TemplateBody = objDataRow[2].ToString().Trim();
                }
                else
                {
                    objFAQPro.TemplateBody = "";
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Inserts or updates one tblTicketMsgs row from obj and returns the same object, with ID
        /// set on insert, or null on a caught OleDbException or a failed guard.
        /// </summary>
        public cStoredMail AddEditStoredMail(cStoredMail obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditStoredMail", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
            
            try
            {
                // A private connection per call. The using block disposes it even when the method
                // exits through an exception, besides the explicit Close below.
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;

                    // obj.ID is appended as a number. An ID that matches no message row turns the
                    // call into an insert.
                    string strSQL = "Select * from tblTicketMsgs where intTicketMsgID = " + obj.ID;

                    // GetAddUpdateDataTable fills the table and hands back, through ref, the
                    // adapter whose Update writes the changes. The row count of the result then
                    // decides between insert and edit.
                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        // NewRow only shapes a detached row from the table's columns. The row does
                        // not belong to the table until Rows.Add below, and only then does Update
                        // treat it as an insert.
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["intTicketID"] = obj.TicketID;
                    objDataRow["dteMsgDate"] = obj.Created;
                    // From, To and Subject pass through cCommonFunctions.TrimtoFirst255; the HTML
                    // body is written unchanged.
                    objDataRow["strFrom"] = cCommonFunctions.TrimtoFirst255(obj.MailFrom);
                    objDataRow["strTo"] = cCommonFunctions.TrimtoFirst255(obj.MailTo);
                    objDataRow["strSubject"] = cCommonFunctions.TrimtoFirst255(obj.Subject);
                    objDataRow["strHTMLBody"] = obj.HTML;
                    // MailType is stored as its integer value. 3 is the same value
                    // UpdateFirstResponseTime filters on.
                    objDataRow["intMailType"] = Convert.ToInt32(obj.MailType);
                    // This normalises the object, not a column: DateTime.MinValue or any year
                    // before 1900, such as 1899, is replaced by Created. No column is written from
                    // EmailReceived in this method.
                    if (obj.EmailReceived == DateTime.MinValue || obj.EmailReceived.Year < 1900)
                    {
                        obj.EmailReceived = obj.Created; ;
                    }

                    if (blnIsNew)
                    {
                        // Only new rows are added. An edited row is already part of the table, and
                        // its modified state makes Update issue an update for it.
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        // The new auto ID is read over the same connection straight after Update.
                        // An edit keeps the ID it was looked up with.
                        obj.ID = objDatabase.GetNewAutoId(objConnection);

                        // Only newly inserted messages of type 3 trigger the response-time update;
                        // editing an existing message never does.
                        if (Convert.ToInt32(obj.MailType) == 3)
                        {
                            UpdateFirstResponseTime(Convert.ToInt32(obj.TicketID));
                        }

                    }
                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                // Only OleDbException is caught, so other exception types from this method reach
                // the caller.
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        /// <summary>
        /// Has no LogAndCheck guard. AddEditStoredMail calls it after inserting a type-3 message,
        /// and it can also be called directly with any ticket ID.
        /// </summary>
        public void UpdateFirstResponseTime(int TicketID)
        {
            try
            {
                string CheckCommand = "select intFirstResponseTime,dteCreated from tbltickets where intTicketID = " + TicketID;
                DataTable dtdata = objDatabase.GetDataTable(CheckCommand);
                if (dtdata != null && dtdata.Rows.Count>0)
                {
                    // Runs only while intFirstResponseTime is null or 0, so once a non-zero time
                    // is stored later messages leave it alone. The DBNull test comes first, so the
                    // || short-circuit keeps Convert.ToInt16 away from a null. A stored value
                    // beyond the Int16 range throws OverflowException into the catch.
                    if (dtdata.Rows[0][0] == DBNull.Value || Convert.ToInt16(dtdata.Rows[0][0]) == 0)
                    {
                        DateTime dtticketjobstart = Convert.ToDateTime(dtdata.Rows[0][1]);

                        // The earliest type-3 message by dtemsgdate. After AddEditStoredMail's
                        // insert this set includes the message just saved.
                        DataTable dtFirstSentMail = objDatabase.GetDataTable("Select top 1 dtemsgdate from tblTicketMsgs where intticketid= " + TicketID + " and intMailType = 3 order by dtemsgdate");
                        if (dtFirstSentMail.Rows.Count > 0)
                        {
                            DateTime dtfirstsentmail = Convert.ToDateTime(dtFirstSentMail.Rows[0][0]);
                            // Example: a ticket created at 09:00 whose first type-3 message is at
                            // 10:30 gives 90 minutes. Convert.ToInt64 rounds fractional
                            // TotalMinutes to the nearest whole number with ties to even, so 90.5
                            // becomes 90 and 91.5 becomes 92. A message dated before creation
                            // gives a negative value.
                            TimeSpan ts = dtfirstsentmail.Subtract(dtticketjobstart);
                            long MinutesDifference = Convert.ToInt64(ts.TotalMinutes);
                            objDatabase.ExecuteCommand("update tbltickets set intFirstResponseTime= " + MinutesDifference + " where intTicketID= " + TicketID);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public cCaller AddEditCallerEntries(cCaller obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCallerEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
            
            try
            {
                // An empty or null name returns null before any database work. Caller lists are
                // keyed by this name.
                if (String.IsNullOrEmpty(obj.FullName))
                {                 
                    return null;
                }

                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString ;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // Looked up by intCallerID. When no row has obj.ID, a new caller row is
                    // inserted and the generated ID is written back.
                    string strSQL = "Select * from tblCallers where intCallerID = " + obj.ID;

                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["strFullName"] = obj.FullName;
                    objDataRow["strTelephone"] = obj.Telephone;
                    objDataRow["strEmail"] = obj.Email;
                    objDataRow["strComment"] = obj.Comment;
                    objDataRow["strCategory"] = obj.Category ;
                    objDataRow["strResponsible"] = obj.Responsible;

                    // Stored inverted to match SetDataRowtoCallerObject: AutoEmail true writes 0,
                    // false writes 1.
                    if (obj.AutoEmail)
                    {
                        objDataRow["nuAutoEmail"] = 0;
                    }
                    else
                    {
                        objDataRow["nuAutoEmail"] = 1;
                    }

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        // GetNewAutoId's result is cast to long for cCaller.ID.
                        obj.ID = (long)objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                }
                return obj;
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public bool GetCallerByNameAndEmail(string strName, string strEmail)
        {
            if (!cCommonFunctions.LogAndCheck("GetCallerByNameAndEmail", "LORDEVOCommonCodes.cDBOperations", "", "")) return false;
           

            try
            {
                bool retval = false;
                // Exact match on both columns after GetSafeDBInsertCommand. A caller with the same
                // name but a different email is not found.
                string strCommand = "select * from tblCallers where strFullName = '" + cCommonFunctions.GetSafeDBInsertCommand(strName) + "' and strEmail = '" + cCommonFunctions.GetSafeDBInsertCommand(strEmail) + "'";

                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    // True for one or more matches; a null table counts as no match.
                    if (dtData.Rows.Count > 0)
                    {
                        retval = true;
                    }
                    else
                    {
                        retval = false;
                    }
                }
                else
                {
                    retval = false;
                }

                return (retval);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (false);
            }
        }

        public cResponsible AddEditResponsibleEntries(cResponsible obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditResponsibleEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return null;
            
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString ;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // Looked up by intPersonID. When nothing matches, a new person row is inserted
                    // and obj.ID is replaced with the generated ID.
                    string strSQL = "Select * from tblPersons where intPersonID = " + obj.ID;


                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["strPersonName"] = obj.FullName;
                    objDataRow["strEmail"] = obj.Email;
                 
                    // The raw decimal is tried first, and only on an exception is the value from
                    // GetCorrectDecimalValueForDB written. AddEditTicketEntries tries the two in
                    // the opposite order.
                    try
                    {
                        objDataRow["curRate"] = obj.Rate;                      
                    }
                    catch
                    {
                        objDataRow["curRate"] = cCommonFunctions.GetCorrectDecimalValueForDB(obj.Rate);;
                    }

                    objDataRow["ColorCode"] = obj.ColorCode ;

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        obj.ID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        /// <summary>
        /// Saves a ticket matched by its text strTicketID. It returns the ticket's numeric ID, or 0
        /// on a caught OleDbException or a failed guard.
        /// </summary>
        public long AddEditTicketEntries(cTicket obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditTicketEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (0);
            
            try
            {
                // Calucate Open Minutes
                long MinOpen = 0;

                // Open minutes are calculated only for a closed ticket that is not flagged as
                // reopened. For any other ticket MinOpen stays 0, and the intMinutesOpen column is
                // not written below.
                if (obj.Closed && !obj.IsReopen)
                {
                    cCalculateOpenTime objCal = new cCalculateOpenTime();
                    MinOpen = objCal.CalcOpenTime(obj.DateCreated, obj.DateClosed);
                }

                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString ;

                    OleDbDataAdapter objAdapter = null;

                    // Looked up by the text key strTicketID, not intTicketID. When no row carries
                    // this strTicketID, the ticket is inserted.
                    string strSQL = "Select * from tblTickets where strTicketID = '" + cCommonFunctions.GetSafeDBInsertCommand(obj.TicketID) + "'";
                    DataTable objTickets = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);
                    DataRow objDataRow;
                    bool blnIsNew = false;

                    if (objTickets.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objTickets.NewRow();
                    }
                    else
                    {
                        objDataRow = objTickets.Rows[0];
                    }

                    objDataRow["strTicketSubject"] = obj.Subject;              
                    objDataRow["strDescription"] = obj.Description ;
                    objDataRow["intTicketType"] = obj.ProblemType.ID  ;
                    objDataRow["strCustomerName"] = obj.Caller.FullName ;
                    objDataRow["strCustomerEmail"] = obj.Caller.Email ;
                    objDataRow["intPriority"] = Convert.ToInt32(obj.TicketPriority);
                    objDataRow["dteCreated"] = obj.DateCreated;
                    // Fills DateEmailReceived on the object only; no column is written from it in
                    // this method.
                    if (obj.DateEmailReceived == DateTime.MinValue)
                    {
                        obj.DateEmailReceived = obj.DateCreated;
                    }

                    objDataRow["dteDueDate"] = obj.DueDate;

                    // dteClosed and intMinutesOpen are written only on the closed-and-not-reopened
                    // path. Saving an open or reopened existing ticket therefore keeps whatever
                    // close date and open time the row already holds.
                    if (obj.Closed && !obj.IsReopen  )
                    {
                        objDataRow["dteClosed"] = obj.DateClosed;
                    }

                    objDataRow["intAssignedTo"] = obj.Responsible.ID;             
                    objDataRow["blnClosed"] = obj.Closed ;
                    // The total across all work entries on the ticket, recomputed and stored on
                    // every save.
                    objDataRow["intMinutesWorked"] = obj.WorkDescs.MinutesTotal() ;
                    objDataRow["strCustomerPhone"] = obj.Caller.Telephone ;
                    objDataRow["strCustomerCategory"] = obj.Caller.Category;
                    // The converted value is tried first, and the raw decimal only if that
                    // conversion throws.
                    try
                    {
                        objDataRow["curRate"] = cCommonFunctions.GetCorrectDecimalValueForDB(obj.Rate);
                    }
                    catch
                    {
                        objDataRow["curRate"] = obj.Rate;
                    }
                    // Month and weekday names come from the current thread culture. A ticket
                    // created in March stores "March" under an English culture and "März" under a
                    // German one.
                    objDataRow["strMonthName"] = DateTimeFormatInfo.CurrentInfo.GetMonthName(obj.DateCreated.Month).ToString();
                    objDataRow["strWeekdayName"] = DateTimeFormatInfo.CurrentInfo.GetDayName(obj.DateCreated.DayOfWeek);

                    if (obj.Closed && !obj.IsReopen )
                    {
                        objDataRow["intMinutesOpen"] = MinOpen;
                    }

                    objDataRow["strDescriptionHTML"] = obj.HTMLDescription;
                    objDataRow["strTicketStatus"] = obj.TicketStatus ;
                    objDataRow["strCustomerComment"] = obj.Caller.Comment ;
                    objDataRow["IsReopen"] = obj.IsReopen;

                    // Each custom property goes to a column named "Custom" plus its key, so key
                    // "Region" writes CustomRegion. A key with no matching column makes the
                    // DataRow indexer throw ArgumentException, which this method does not catch.
                    if (obj.CustomProperties.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kv in obj.CustomProperties)
                        {
                            objDataRow["Custom" + kv.Key] = kv.Value;
                        }
                    }

                    if (blnIsNew)
                    {
                        objTickets.Rows.Add(objDataRow);
                    }

                    // One Update call writes either the new row or the edited one.
                    objAdapter.Update(objTickets);

                    if (blnIsNew)
                    {
                        // For an insert the new auto ID becomes TicketID and the connection is
                        // closed first. UpdateTicketID then copies the ID into strTicketID, the
                        // column the lookup above matches on.
                        obj.TicketID = (Convert.ToString(objDatabase.GetNewAutoId(objConnection)));
                        objConnection.Close();
                        UpdateTicketID(obj.TicketID);
                    }
                    else
                    {
                        objConnection.Close();
                    }


                    // TicketID is converted to a number for the return value, so an existing
                    // ticket whose TicketID is not numeric throws FormatException, which is not
                    // caught here.
                    return Convert.ToInt64(obj.TicketID);
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (0);
            }
        }

        /// <summary>
        /// Stages a ticket row in the shared cCommonVariables.dtExampleData without saving it;
        /// SaveExampleData writes all staged rows later.
        /// </summary>
        public long AddEditTicketEntriesForEx(cTicket obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditTicketEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (0);
           
            try
            {
                // Calucate Open Minutes
                long MinOpen = 0;

                if (obj.Closed && !obj.IsReopen)
                {
                    cCalculateOpenTime objCal = new cCalculateOpenTime();
                    MinOpen = objCal.CalcOpenTime(obj.DateCreated, obj.DateClosed);
                }

                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    string strSQL = "Select * from tblTickets where strTicketID = '" + cCommonFunctions.GetSafeDBInsertCommand(obj.TicketID) + "'";

                    // The query runs only on the first call, to give the cached table its columns.
                    // Later calls reuse that table, and the adapter obtained here is not the one
                    // that saves it.
                    if (cCommonVariables.dtExampleData == null)
                    {
                        cCommonVariables.dtExampleData = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);
                    }


                    // Every call adds a new row with no lookup of an existing ticket, so staging
                    // the same ticket twice stages two rows.
                    DataRow objDataRow = cCommonVariables.dtExampleData.NewRow();

                    objDataRow["strTicketSubject"] = obj.Subject;
                    objDataRow["strDescription"] = obj.Description;
                    objDataRow["intTicketType"] = obj.ProblemType.ID;
                    objDataRow["strCustomerName"] = obj.Caller.FullName;
                    objDataRow["strCustomerEmail"] = obj.Caller.Email;
                    objDataRow["intPriority"] = Convert.ToInt32(obj.TicketPriority);
                    objDataRow["dteCreated"] = obj.DateCreated;
                    if (obj.DateEmailReceived == DateTime.MinValue)
                    {
                        obj.DateEmailReceived = obj.DateCreated;
                    }

                    objDataRow["dteDueDate"] = obj.DueDate;

                    if (obj.Closed && !obj.IsReopen)
                    {
                        objDataRow["dteClosed"] = obj.DateClosed;
                    }

                    objDataRow["intAssignedTo"] = obj.Responsible.ID;
                    objDataRow["blnClosed"] = obj.Closed;
                    objDataRow["intMinutesWorked"] = obj.WorkDescs.MinutesTotal();
                    objDataRow["strCustomerPhone"] = obj.Caller.Telephone;
                    objDataRow["strCustomerCategory"] = obj.Caller.Category;
                    try
                    {
                        objDataRow["curRate"] = (cCommonFunctions.GetCorrectDecimalValueForDB(obj.Rate));
                    }
                    catch
                    {
                        objDataRow["curRate"] = obj.Rate;
                    }
                    objDataRow["strMonthName"] = DateTimeFormatInfo.CurrentInfo.GetMonthName(obj.DateCreated.Month).ToString();
                    objDataRow["strWeekdayName"] = DateTimeFormatInfo.CurrentInfo.GetDayName(obj.DateCreated.DayOfWeek);

                    if (obj.Closed && !obj.IsReopen)
                    {
                        objDataRow["intMinutesOpen"] = MinOpen;
                    }

                    objDataRow["strDescriptionHTML"] = obj.HTMLDescription;
                    objDataRow["strTicketStatus"] = obj.TicketStatus;
                    objDataRow["strCustomerComment"] = obj.Caller.Comment;
                    objDataRow["IsReopen"] = obj.IsReopen;

                    if (obj.CustomProperties.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kv in obj.CustomProperties)
                        {
                            objDataRow["Custom" + kv.Key] = kv.Value;
                        }
                    }

                    // The row stays in the shared table, in Added state, until SaveExampleData
                    // sends it to the database.
                    cCommonVariables.dtExampleData.Rows.Add(objDataRow);

                    // No ID is generated here, so the return value is the incoming TicketID
                    // converted to a number.
                    return Convert.ToInt64(obj.TicketID);
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (0);
            }
        }

        public void SaveExampleData()
        {
            if (!cCommonFunctions.LogAndCheck("UpdateTicketID", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
          
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    // A fresh adapter over tblTickets. OleDbCommandBuilder derives the INSERT from
                    // this select, and calling GetInsertCommand forces that generation before
                    // Update runs.
                    OleDbDataAdapter objAdapter = new OleDbDataAdapter("select * from tblTickets", objConnection);             
               
                       OleDbCommandBuilder cb = new OleDbCommandBuilder(objAdapter);
                        cb.GetInsertCommand();                   
               
                        // Sends every Added row of the staged table as an insert. Update accepts
                        // the changes on success, so calling it again does not insert the same
                        // rows twice.
                        objAdapter.Update(cCommonVariables.dtExampleData);

                        objConnection.Close();
                        // Runs after the batch and sets strTicketID from intTicketID for every row
                        // in tblTickets, not just the staged ones, the same copy UpdateTicketID
                        // makes for one ticket.
                        objDatabase.ExecuteCommand("update tbltickets set strTicketID=intTicketID");
                    }            
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        public void SaveExampleDataWork()
        {
            if (!cCommonFunctions.LogAndCheck("SaveExampleDataWork", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString ;

                    // Same builder-generated INSERT approach as SaveExampleData, here for the work
                    // rows staged by AddWorkForEx.
                    OleDbDataAdapter objAdapter = new OleDbDataAdapter("select * from tblWork", objConnection);
                
                        OleDbCommandBuilder cb = new OleDbCommandBuilder(objAdapter);
                        cb.GetInsertCommand();
                    
                        // Added rows are inserted and then accepted; unlike the ticket batch, no
                        // follow-up command runs.
                        objAdapter.Update(cCommonVariables.dtExampleDataWork );

                        objConnection.Close();                    
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
            }
        }

        public void AddWorkForEx(cWorkDescription objwork, long TicketId)
        {
            if (!cCommonFunctions.LogAndCheck("AddWorkForEx", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    // Runs only on the first call; its columns shape every work row staged
                    // afterwards in cCommonVariables.dtExampleDataWork.
                    string strSQL = "select * from tblWork where intWorkItemID =0";

                    OleDbDataAdapter objAdapter = null;
            
                    if (cCommonVariables.dtExampleDataWork == null)
                    {
                        cCommonVariables.dtExampleDataWork = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);
                    }

                    // Each call stages a new row; nothing is written to the database until
                    // SaveExampleDataWork.
                    DataRow objDataRow = cCommonVariables.dtExampleDataWork.NewRow();
                  
                    objDataRow["strPersonName"] = objwork.User;
                    objDataRow["intMinutesWorked"] = objwork.Minutes;
                    objDataRow["dteWorkedDate"] = objwork.WorkDate;
                    objDataRow["strWorkDescription"] = objwork.Description;
                    // The ticket link is the TicketId argument as given; nothing here checks that
                    // such a ticket exists.
                    objDataRow["intTicketID"] = TicketId;
                    cCommonVariables.dtExampleDataWork.Rows.Add(objDataRow);
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Matches the OleDbDataAdapter.RowUpdated handler signature. It prints the executed
        /// command text and each parameter's name and value through Debug.Print, which compiles
        /// only into builds with DEBUG defined.
        /// </summary>
        void da_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            Debug.Print("Command text: {0}\n", e.Command.CommandText);
            Debug.Print("\nParameters:");
            foreach (OleDbParameter p in e.Command.Parameters)
            {
                Debug.Print("\t{0} - {1}", p.ParameterName, p.Value);
            }
        }

        public long UpdateTicketID(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateTicketID", "LORDEVOCommonCodes.cDBOperations", "", "")) return (0);
   

            try
            {
                string strSQL = "";

                strSQL = "update tblTickets set strTicketID=";

                // For "57" this builds "update tblTickets set strTicketID='57' where intTicketID =
                // 57". A non-numeric string throws FormatException at Convert.ToInt64, which the
                // OleDbException catch does not handle.
                strSQL = strSQL + "'" + cCommonFunctions.GetSafeDBInsertCommand(strTicketID) + "'";
                strSQL = strSQL + " where intTicketID = " + Convert.ToInt64(strTicketID);

                long lngresult = 0;

                if (!string.IsNullOrEmpty(strSQL))
                {
                    // The command is only run here; ExecuteCommand's result is not used to decide
                    // the return value.
                    int result = objDatabase.ExecuteCommand(strSQL);

                    return (lngresult);
                }
                else
                {
                    return (0);
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (0);
            }
        }

        /// <summary>
        /// Returns the highest intTicketID, or 0 when the table is empty or the query gives null.
        /// It has no guard and no catch, so database errors reach the caller.
        /// </summary>
        private long GetNewTicketId()
        {
            string strCommand = "select  top 1 intTicketID from tblTickets order by intTicketID desc";
            long lngTicketID = 0;

            DataTable dtData = objDatabase.GetDataTable(strCommand);

            if (dtData != null)
            {
                if (dtData.Rows.Count > 0)
                {
                    lngTicketID = Convert.ToInt64(dtData.Rows[0][0]);
                }
            }

            return (lngTicketID);
        }

        public DataTable GetTicketsByCallerName(string CallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetTicketsByCallerName", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
      

            try
            {
                // Only the strTicketID column is selected, matched exactly on strCustomerName.
                string strSQL = "Select strTicketID from tblTickets where strCustomerName = '" + cCommonFunctions.GetSafeDBInsertCommand(CallerName) + "'";

                DataTable dtData = objDatabase.GetDataTable(strSQL);

                if (dtData != null)
                {
                    return dtData;
                }
                else
                {
                    // A null result becomes an empty DataTable with no columns, so callers can
                    // read Rows.Count without a null check. Null comes back only from the guard or
                    // a caught OleDbException.
                    return dtData = new DataTable();
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (null);
            }
        }

        public DataTable GetTicketsByCallerCategory(string CallerCategory)
        {
            if (!cCommonFunctions.LogAndCheck("GetTicketsByCallerCategory", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           

            try
            {
                // Same shape as GetTicketsByCallerName, but matching strCustomerCategory exactly.
                string strSQL = "Select strTicketID from tblTickets where strCustomerCategory = '" + cCommonFunctions.GetSafeDBInsertCommand(CallerCategory) + "'";

                DataTable dtData = objDatabase.GetDataTable(strSQL);

                if (dtData != null)
                {
                    return dtData;
                }
                else
                {
                    return dtData = new DataTable();
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (null);
            }
        }

        public DataRow GetTicketById(string strTicketId)
        {
            if (!cCommonFunctions.LogAndCheck("GetTicketById", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           

            try
            {
                // The ID string is inserted as an unquoted numeric literal, so it must hold a
                // number. SELECT * returns the table's own column order, which need not match
                // SelectTicketCommand's.
                string strCommand = "Select * from tblTickets where intTicketID = " + strTicketId;
                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        // Only the first matching row is returned; null covers no match, a null
                        // table and a caught OleDbException alike.
                        return dtData.Rows[0];
                    }
                    else
                    {
                        return (null);
                    }
                }
                else
                {
                    return (null);
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (null);
            }
        }

        public bool CheckTikcetExist()
        {
            if (!cCommonFunctions.LogAndCheck("CheckTikcetExist", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                // TOP 1 limits the check to at most one row; true means tblTickets holds at least
                // one ticket.
                String strCommand = "Select top 1 * from tblTickets";
                DataTable dtData = objDatabase.GetDataTable(strCommand);

                if (dtData != null)
                {
                    if (dtData.Rows.Count > 0)
                    {
                        return true ;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (false);
            }
        }

        public bool AddWorkDescriptionEntries(cWorkDescription obj, string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCallerEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
          
            try
            {
                string strCommand = "";
                bool blnResult = false;

                // The INSERT text is built only for a non-empty ticket ID.
                if (!string.IsNullOrEmpty(strTicketID))
                {
                    strCommand = "Insert into tblWork (strPersonName,strWorkDescription,dteWorkedDate,intMinutesWorked,intTicketID) values (";

                    // Uses the global connection type, not this instance's objConnectionType.
                    // Access gets plain quoted text and GetAccessDateFormat; SQL Server gets N''
                    // Unicode literals and GetSQLDateFormat.
                    if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.Access) //Access
                    {
                        strCommand = strCommand + "'" + cCommonFunctions.GetSafeDBInsertCommand(obj.User) + "'," +
                                        "'" + cCommonFunctions.GetSafeDBInsertCommand(obj.Description) + "'," + cCommonFunctions.GetAccessDateFormat(obj.WorkDate) + ",";
                    }
                    else if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLServer) //Sql Server
                    {
                        strCommand = strCommand + "N'" + cCommonFunctions.GetSafeDBInsertCommand(obj.User) + "'," +
                                       "N'" + cCommonFunctions.GetSafeDBInsertCommand(obj.Description) + "'," + cCommonFunctions.GetSQLDateFormat(obj.WorkDate) + ",";
                    }

                    // Example: 30 minutes on ticket "42" appends "30,42)". The ticket ID must be
                    // numeric, or Convert.ToInt64 throws FormatException, which the OleDbException
                    // catch does not handle.
                    strCommand = strCommand + obj.Minutes + "," + Convert.ToInt64(strTicketID) + ")";
                }

                int res = objDatabase.ExecuteCommand(strCommand);

                // Success means a 0 result from ExecuteCommand, the same rule as
                // ExecuteLORDEVOCommand.
                if (res == 0)
                {
                    blnResult = true;
                }

                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return (false);
            }
        }

        public cProblemType AddEditProblemTypeEntries(cProblemType obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditProblemTypeEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // Types are keyed by intTicketType. When nothing matches obj.ID, a new type
                    // row is inserted and obj.ID becomes the generated number.
                    string strSQL = "Select * from tblTypes where intTicketType = " + obj.ID;

                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["strTypeDescription"] = obj.ProblemDescription;
                    objDataRow["strCategory"] = obj.ProblemCategory;
                    objDataRow["intDefMin"] = obj.DefaultMinutes;
                    // Four editable columns; the ID column itself is never assigned, so an edit
                    // cannot change it.
                    objDataRow["ColorCode"] = obj.ColorCode;

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        obj.ID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public cCallerCategory AddEditCallerCategoryEntries(cCallerCategory obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCallerCategoryEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    // Matched by intCallerCategoryID. Only the category text is written, on insert
                    // and on edit.
                    string strSQL = "Select * from tblCallerCategories where intCallerCategoryID = " + obj.ID;
                    DataTable objExportProcs = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);
                    DataRow objDataRow;
                    bool blnIsNew = false;

                    if (objExportProcs.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objExportProcs.NewRow();
                    }
                    else
                    {
                        objDataRow = objExportProcs.Rows[0];
                    }

                    objDataRow["strCallerCategory"] = obj.CallerCategory;

                    if (blnIsNew)
                    {
                        objExportProcs.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objExportProcs);

                    if (blnIsNew)
                    {
                        obj.ID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public cStatus AddEditStatusEntries(cStatus obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditStatusEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // Looked up by intStatusID; when no row matches, the status is inserted and
                    // its new ID written back.
                    string strSQL = "Select * from tblStatuses where intStatusID = " + obj.ID;

                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["strStatus"] = obj.Status;
                    objDataRow["Sequence"] = obj.Sequence;
                    objDataRow["ColorCode"] = obj.ColorCode;
                    // KanbanColumnCount goes to KColCount, the column SetDataRowtoStatusObject
                    // reads back at index 4.
                    objDataRow["KColCount"] = obj.KanbanColumnCount;

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        obj.ID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public cOtherSetting AddEditOtherSetting(cOtherSetting obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditOtherSetting", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    // Matched by name, not ID. Saving a setting whose name already exists updates
                    // that row whatever obj.ID holds, and on insert obj.ID is replaced by the new
                    // auto ID.
                    string strSQL = "Select * from tblOtherSettings where strPropName = '" + cCommonFunctions.GetSafeDBInsertCommand(obj.PropName) + "'";

                    DataTable objSettings = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);
                    DataRow objDataRow;
                    bool blnIsNew = false;

                    if (objSettings.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objSettings.NewRow();
                    }
                    else
                    {
                        objDataRow = objSettings.Rows[0];
                    }

                    objDataRow["strPropName"] = obj.PropName;

                    // An empty or null value is stored as one space. The reader trims it back to
                    // "", so the round trip returns an empty value.
                    if (!string.IsNullOrEmpty(obj.PropValue))
                    {
                        objDataRow["strPropValue"] = obj.PropValue;
                    }
                    else
                    {
                        objDataRow["strPropValue"] = " ";
                    }

                    if (blnIsNew)
                    {
                        objSettings.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objSettings);

                    if (blnIsNew)
                    {
                        obj.ID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public bool AddEditFAQSubject(string PropValue)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditFAQSubject", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // A single fixed-name row in tblOtherSettings holds the FAQ subject. The name
                    // is set only when the row is created.
                    string strSQL = "Select * from tblOtherSettings where strPropName='FAQSubject'";

                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                        objDataRow["strPropName"] = "FAQSubject";
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    // Unlike AddEditOtherSetting, the value is written as given, without the
                    // one-space substitute for an empty value.
                    objDataRow["strPropValue"] = PropValue;

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);
                    objConnection.Close();

                    return true;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public cFAQ AddEditTemplateMessagesEntries(cFAQ obj)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditTemplateMessagesEntries", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
          
            try
            {
                using (OleDbConnection objConnection = new OleDbConnection())
                {
                    objConnection.ConnectionString = _connectionString;

                    OleDbDataAdapter objAdapter = null;

                    DataRow objDataRow;
                    bool blnIsNew = false;
                    // Matched by TemplateID, and the new auto ID is written to TemplateID on
                    // insert, while DeleteTemplateMessagesEntry removes templates by title.
                    string strSQL = "Select * from tblTemplateMessages where intTemplateID = " + obj.TemplateID;

                    DataTable objProperties = objDatabase.GetAddUpdateDataTable(strSQL, ref objAdapter, objConnection);

                    if (objProperties.Rows.Count == 0)
                    {
                        blnIsNew = true;
                        objDataRow = objProperties.NewRow();
                    }
                    else
                    {
                        objDataRow = objProperties.Rows[0];
                    }

                    objDataRow["strTemplateTitle"] = obj.TemplateTitle;
                    objDataRow["strTemplateBody"] = obj.TemplateBody;

                    if (blnIsNew)
                    {
                        objProperties.Rows.Add(objDataRow);
                    }

                    objAdapter.Update(objProperties);

                    if (blnIsNew)
                    {
                        obj.TemplateID = objDatabase.GetNewAutoId(objConnection);
                    }

                    objConnection.Close();
                    return obj;
                }
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return null;
            }
        }

        public bool DeleteResponsibleEntry(long ResponsibleID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteResponsibleEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                bool blnResult = false;
                // Returns ExecuteLORDEVOCommand's verdict, so true only when ExecuteCommand yields
                // 0. This statement touches only tblPersons; tickets keep their intAssignedTo
                // values and callers their strResponsible text.
                string strCommand = "delete from tblPersons where intPersonID = " + ResponsibleID;
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteProblemTypeEntry(long ProblemID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteProblemTypeEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                bool blnResult = false;
                // Removes the type row only; tickets keep their intTicketType value.
                string strCommand = "delete from tblTypes where intTicketType = " + ProblemID;
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteTicket(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicket", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                bool blnResult = false;
                // Removes by strTicketID, and only from tblTickets. Messages, work rows and
                // attachments have their own deletes in DeleteTicketHistory, DeleteWork and
                // DeleteAttachment.
                string strCommand = "delete from tblTickets where strTicketID = '" + cCommonFunctions.GetSafeDBInsertCommand(strTicketID) + "'";
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteTicketHistory(long strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicketHistory", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
          
            try
            {
                bool blnResult = false;
                // The parameter is already a long, so Convert.ToInt64 leaves it unchanged and the
                // trailing empty string adds nothing. Every message row of the ticket goes at
                // once.
                string strCommand = "delete from tblTicketMsgs where intTicketID = " + Convert.ToInt64(strTicketID) + "";
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteWork(long strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteWork", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
            
            try
            {
                bool blnResult = false;
                // Removes every work row linked to the ticket in one statement.
                string strCommand = "delete from tblWork where intTicketID = " + Convert.ToInt64(strTicketID) + "";
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteCallerEntry(long CallerID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteCallerEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
         
            try
            {
                bool blnResult = false;
                // Deletes by intCallerID. Tickets store the caller's name and details as text, so
                // they are not affected by this statement.
                string strCommand = "delete from tblCallers where intCallerID = " + CallerID;
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteCallerCategoryEntry(long CallerCategoryID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteCallerCategoryEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
           
            try
            {
                bool blnResult = false;
                // Tickets and callers store the category as text, so their category values stay
                // after this delete.
                string strCommand = "delete from tblCallerCategories where intCallerCategoryID = " + CallerCategoryID;
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteStatusEntry(long StatusID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteStatusEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
          
            try
            {
                bool blnResult = false;
                // Tickets store their status as text, so their strTicketStatus values stay after
                // this delete.
                string strCommand = "delete from tblStatuses where intStatusID = " + StatusID;
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public bool DeleteTemplateMessagesEntry(string strFAQ)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTemplateMessagesEntry", "LORDEVOCommonCodes.cDBOperations", "", "")) return (false);
          
            try
            {
                bool blnResult = false;
                // Deletes by the exact stored title, so every template sharing it goes at once.
                // GetAllFAQEntries trims the titles it reads, so a stored title with stray spaces
                // will not match its trimmed form.
                string strCommand = "delete from tblTemplateMessages where strTemplateTitle = '" + cCommonFunctions.GetSafeDBInsertCommand(strFAQ) + "'";
                blnResult = ExecuteLORDEVOCommand(strCommand);
                return (blnResult);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
                return false;
            }
        }

        public void AddNewFieldInDB(string strTableName, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("AddNewFieldInDB", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
          
            try
            {
                // Opens its own connection and passes it to AddNewFields, together with the DAO
                // 3.6 database type and this instance's connection type.
                OleDbConnection objConnection = new OleDbConnection(_connectionString );
                objConnection.Open();
                objDatabase.AddNewFields(strTableName, strFieldName, cCommonFunctions.MSAccessDatabaseType.DatabaseDAO36 , objConnection, objConnectionType);
            }
            catch (OleDbException ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), (System.Exception)ex, false);
            }
        }

        public void DeleteFieldFromDB(string strTableName, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteFieldFromDB", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
          
            try
            {
                // Same pattern as AddNewFieldInDB, calling DeleteColumn, but this catch takes
                // every exception type where AddNewFieldInDB catches only OleDbException.
                OleDbConnection objConnection = new OleDbConnection(_connectionString);
                objConnection.Open();
                objDatabase.DeleteColumn(strTableName, strFieldName, cCommonFunctions.MSAccessDatabaseType.DatabaseDAO36, objConnection, objConnectionType);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void AddTicketAttachment(cLORDEVOAttachment objAttachment, string strTicketId)
        {
            if (!cCommonFunctions.LogAndCheck("AddTicketAttachment", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
         
            try
            {
                // Nothing happens for an empty path or a file that is not on disk, and no error is
                // reported in either case.
                if (!String.IsNullOrEmpty(objAttachment.AttachmentPath))
                {
                    if (File.Exists(objAttachment.AttachmentPath))
                    {
                        if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                        {
                            // For Access, a folder named after the ticket is created under the
                            // network path's Attachments folder. The INSERT below still records
                            // the attachment's current path, not this folder.
                            string AttachmentPath = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath + @"\Attachments\" + strTicketId;
                            if (!Directory.Exists(AttachmentPath))
                            {
                                Directory.CreateDirectory(AttachmentPath);
                            }
                        }

                        // Access stores the file location in AttachmentPath, and SQL Server stores
                        // the file bytes in AttachmentData, matching the two layouts
                        // CreateTableAttachment creates.
                        string strCommand = "Insert into tblAttachments (AttachmentFileName,intTicketID,AttachmentType,InlineId,IsInline,";

                        if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                        {
                            strCommand = strCommand + "AttachmentPath";
                        }
                        else
                        {
                            strCommand = strCommand + "AttachmentData";
                        }

                        // Ticket ID and attachment type are inserted as numbers. Convert.ToInt64
                        // needs a numeric ticket ID, and Convert.ToInt16 needs the type's value to
                        // fit in Int16.
                        strCommand = strCommand + ") values ('" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.AttachmentName) + "', "
                            + Convert.ToInt64(strTicketId) + ", " + Convert.ToInt16(objAttachment.LORDEVOAttachmentType) + ",'" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.InlineImageId) + "',";

                        if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                        {
                            // bool.ToString gives True or False, written as an unquoted literal
                            // for Access.
                            strCommand = strCommand + objAttachment.Isinline.ToString() + ",'" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.AttachmentPath) + @"')";
                            objDatabase.ExecuteCommand(strCommand);
                        }
                        else
                        {
                            // For SQL Server the flag is quoted, as 'True' or 'False', which SQL
                            // Server converts to bit 1 or 0. The bytes go in through the
                            // @Attachment parameter instead of the statement text.
                            strCommand = strCommand + "'" + objAttachment.Isinline.ToString() + "',@Attachment)";

                            byte[] data = File.ReadAllBytes(objAttachment.AttachmentPath);
                            SqlParameter sqlparam = new SqlParameter("@Attachment", SqlDbType.VarBinary);
                            sqlparam.Value = data;


                            // The source file is deleted after its bytes are read and before the
                            // insert runs, so from here on the parameter value holds the only
                            // copy.
                            File.Delete(objAttachment.AttachmentPath);

                            objDatabase.InsertBinaryDatainSQLServer(strCommand, sqlparam);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void DeleteAttachment(string AttachmentName, string TicketId, bool deleteAll)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteAttachment", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           
            try
            {
                // Starts as a delete of every attachment on the ticket. The name filter is
                // appended only when deleteAll is false and a name is given.
                string SQLComm = "delete from tblAttachments where intTicketID = " + Convert.ToInt64(TicketId);

                if (!deleteAll && !String.IsNullOrEmpty(AttachmentName))
                {
                    if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                    {
                        SQLComm += " and AttachmentFileName = '" + cCommonFunctions.GetSafeDBInsertCommand(AttachmentName) + "'";
                    }
                    else if (objConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                    {
                        // The N prefix makes the file name a Unicode literal for SQL Server; the
                        // rest of the filter matches the Access form.
                        SQLComm += " and AttachmentFileName = N'" + cCommonFunctions.GetSafeDBInsertCommand(AttachmentName) + "'";
                    }
                }

                objDatabase.ExecuteCommand(SQLComm);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Returns the ticket's attachments keyed by file name. It returns an empty dictionary for
        /// no rows, and null for a failed guard or any caught exception.
        /// </summary>
        public Dictionary<string, cLORDEVOAttachment> GetDBAttachments(string TicketId, bool CreateFile)
        {
            if (!cCommonFunctions.LogAndCheck("GetDBAttachments", "LORDEVOCommonCodes.cDBOperations", "", "")) return (null);
           

            try
            {
                Dictionary<string, cLORDEVOAttachment> dicAttachments = new Dictionary<string, cLORDEVOAttachment>();
                cLORDEVOAttachment objAttachment = new cLORDEVOAttachment();

                string tempFolder = "";
                string strCommTicketAttachment = "";
                string Appdta = "";
                string SelectCommand = "";

                // This instance's connection type picks the query, while the folder creation and
                // the per-row branch below read the global connection type.
                if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                {
                    SelectCommand = "Select AttachmentID, AttachmentFileName,AttachmentType, IsInline, InlineId, AttachmentPath from tblAttachments where intTicketID = " + TicketId;
                }
                else if (objConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                {
                    // SQL Server attachments are written to a per-ticket subfolder of the folder
                    // getAppFolderPath returns.
                    Appdta = cCommonFunctions.getAppFolderPath("LORDEVO");
                    tempFolder = (Appdta + @"\" + TicketId);

                    // Without CreateFile the binary column is left out, so rows carry only names
                    // and flags and AttachmentPath stays unset.
                    if (CreateFile)
                    {
                        SelectCommand = "Select AttachmentID, AttachmentFileName,AttachmentType, IsInline, InlineId, AttachmentData  from tblAttachments where intTicketID = " + TicketId;
                    }
                    else
                    {
                        SelectCommand = "Select AttachmentID, AttachmentFileName, AttachmentType, IsInline, InlineId from tblAttachments where intTicketID = " + TicketId;
                    }
                }

                // An empty TicketId skips the query and returns an empty dictionary.
                if (!string.IsNullOrEmpty(TicketId))
                {
                    DataTable exammples = objDatabase.GetDataTable(SelectCommand);

                    if (exammples != null)
                    {
                        if (exammples.Rows.Count > 0)
                        {
                            if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                            {
                                if (!String.IsNullOrEmpty(tempFolder))
                                {
                                    // The temp folder is created only when at least one attachment
                                    // row exists.
                                    if (!Directory.Exists(tempFolder)) Directory.CreateDirectory(tempFolder);
                                }
                            }

                            for (int a = 0; a < exammples.Rows.Count; a++)
                            {
                                objAttachment = new cLORDEVOAttachment();
                                objAttachment.AttachmentID = exammples.Rows[a][0].ToString();
                                objAttachment.AttachmentName = exammples.Rows[a][1].ToString();

                                if (exammples.Rows[a][2] != DBNull.Value)
                                {
                                    // The type is read as Int16 and mapped by
                                    // AttachmentTypefromInt; a null type means TicketAttachment.
                                    objAttachment.LORDEVOAttachmentType = cCommonVariables.AttachmentTypefromInt(Convert.ToInt16(exammples.Rows[a][2]));
                                }
                                else
                                {
                                    objAttachment.LORDEVOAttachmentType = cCommonVariables.AttachmentType.TicketAttachment;
                                }

                                // Convert.ToBoolean on a DBNull IsInline throws
                                // InvalidCastException. That ends the whole call with null rather
                                // than skipping the row.
                                objAttachment.Isinline = Convert.ToBoolean(exammples.Rows[a][3]);
                                objAttachment.InlineImageId = exammples.Rows[a][4].ToString();

                                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.Access)
                                {
                                    objAttachment.AttachmentPath = exammples.Rows[a][5].ToString();
                                }
                                else
                                {
                                    if (CreateFile)
                                    {
                                        strCommTicketAttachment = tempFolder + @"\" + objAttachment.AttachmentName;
                                        // A DBNull AttachmentData fails this byte[] cast, which
                                        // also ends the whole call with null.
                                        byte[] objbyte = (byte[])exammples.Rows[a][5];

                                        // An existing file of the same name in the temp folder is
                                        // deleted and recreated, so repeated calls overwrite
                                        // earlier copies.
                                        if (File.Exists(strCommTicketAttachment))
                                        {
                                            File.Delete(strCommTicketAttachment);
                                        }

                                        BinaryWriter Writer = null;
                                        // FileMode.Create truncates any file still present; the
                                        // writer is flushed and closed before the path is
                                        // recorded.
                                        Writer = new BinaryWriter(File.Open(strCommTicketAttachment, FileMode.Create));
                                        Writer.Write(objbyte);
                                        Writer.Flush();
                                        Writer.Close();
                                        Writer = null;

                                        objAttachment.AttachmentPath = strCommTicketAttachment;
                                    }
                                }

                                // The first attachment with a given name is kept and later rows
                                // with that name are dropped. On SQL Server with CreateFile, their
                                // bytes have already replaced the file on disk by this point.
                                if (!dicAttachments.ContainsKey(objAttachment.AttachmentName))
                                {
                                    dicAttachments.Add(objAttachment.AttachmentName, objAttachment);
                                }
                            }
                        }
                    }
                }
                return (dicAttachments);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return (null);
            }
        }

        public void CreateTableAttachment()
        {
            if (!cCommonFunctions.LogAndCheck("CreateTableAttachment", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           

            try
            {
                string sqlcommand = "";

                // Access uses AUTOINCREMENT, Number and Text columns with a path column. SQL
                // Server uses an IDENTITY(1,1) key, nvarchar(255) names and a varbinary(max) data
                // column. For any other connection type the command stays empty.
                if (objConnectionType == cConnectionInfo.DBConnectionType.Access)
                {
                    sqlcommand = "Create table tblAttachments (AttachmentID AUTOINCREMENT Primary Key,intTicketID Number,";
                    sqlcommand = sqlcommand + "AttachmentFileName Text,IsInline BIT,InlineId Text,AttachmentPath Text,AttachmentType Number)";

                }
                else if (objConnectionType == cConnectionInfo.DBConnectionType.SQLServer)
                {
                    sqlcommand = "CREATE TABLE [dbo].[tblAttachments]([AttachmentID] [int] IDENTITY(1,1) Primary key,";
                    sqlcommand = sqlcommand + "[intTicketID] [int] NOT NULL,[AttachmentFileName] [nvarchar](255) NOT NULL,";
                    sqlcommand = sqlcommand + "[AttachmentData] [varbinary](max) NULL,[IsInline] [bit] NULL,[InlineId] [nvarchar](255) NULL,[AttachmentType] [int] NULL)";
                }
                
                // No existence check is made before the CREATE TABLE statement runs.
                objDatabase.ExecuteCommand(sqlcommand);
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void HasPrimaryKey()
        {
            if (!cCommonFunctions.LogAndCheck("HasPrimaryKey", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
           

            try
            {
                // Only tblTickets is tested. When it lacks a primary key, all ten tables are
                // passed to AlterPrimaryKey, each with its own ID column.
                bool hasprimarykey = objDatabase.HasPrimarykey("tblTickets");

                if (!hasprimarykey)
                {
                    // The localized LNGSQLUPGRADEDBPERMISSION text, with <BR> turned into line
                    // breaks and [APP] filled with a fixed application name, is handed to every
                    // AlterPrimaryKey call below.
                    string sqlupgradecommand = cCommonVariables.objLang.LNGSQLUPGRADEDBPERMISSION.Replace("<BR>", Environment.NewLine).Replace("[APP]", "Folder HelpDesk");

                    objDatabase.AlterPrimaryKey("tblCallers", "intCallerID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblCallerCategories", "intCallerCategoryID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblOtherSettings", "intSettingID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblPersons", "intPersonID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblStatuses", "intStatusID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblTemplateMessages", "intTemplateID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblTicketMsgs", "intTicketMsgID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblTickets", "intTicketID", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblTypes", "intTicketType", sqlupgradecommand);
                    objDatabase.AlterPrimaryKey("tblWork", "intWorkItemID", sqlupgradecommand);
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        public void  UpdateSettingsInTickets (string ColumnName,string strOldValue,string strNewValue )
        {
            if (!cCommonFunctions.LogAndCheck("UpdateSettingsInTasks", "LORDEVOCommonCodes.cDBOperations", "", "")) return;
            
            try
            {
                string strSQL = "";
                                
                // ColumnName goes into the statement as is, so it must be a real tblTickets
                // column; only the old and new values pass through GetSafeDBInsertCommand.
                strSQL = "update tblTickets set " + ColumnName + "=";

                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.Access) //Access
                {
                    // With ColumnName strTicketStatus, old "Open" and new "Done", the Access form
                    // is "update tblTickets set strTicketStatus='Done' where strTicketStatus =
                    // 'Open'". That renames the value on every ticket that holds it.
                    strSQL = strSQL + "'" + cCommonFunctions.GetSafeDBInsertCommand(strNewValue) + "'";
                    strSQL = strSQL + " where " + ColumnName + " = '" + cCommonFunctions.GetSafeDBInsertCommand(strOldValue) + "'";
                }
                else //Sql Server
                {

                    // Any connection type other than Access takes this N'' Unicode form, for both
                    // the new value and the match.
                    strSQL = strSQL + "N'" + cCommonFunctions.GetSafeDBInsertCommand(strNewValue) + "'";
                    strSQL = strSQL + " where " + ColumnName + " = N'" + cCommonFunctions.GetSafeDBInsertCommand(strOldValue) + "'";
                }

                                
                if (!string.IsNullOrEmpty(strSQL))
                {
                    objDatabase.ExecuteCommand(strSQL);
                }                
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
