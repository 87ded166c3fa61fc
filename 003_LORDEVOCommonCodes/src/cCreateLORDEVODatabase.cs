/*
 * Creates an empty help-desk database either as an Access file or on SQL Server, using the folder
 * given to the constructor. The Access path creates FolderHelpDesk.mdb and then adds eleven tables
 * through one shared cCreateAccessDataBase object. In each helper, CreateTable comes first and the
 * columns follow, with no table name passed to CreateColumn, so each helper relies on the table it
 * just created being the current one. The SQL path reads FHDDB.sql from the same folder, puts the
 * requested database name into the script, splits it at "GO" and hands the pieces to the data
 * layer. Each method logs its exceptions through cErrorHandling and does not rethrow them.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using bs365;
using bs365.Properties;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace LORDEVOCommonCodes
{
   public class cCreateLORDEVODatabase
    {
       /// <summary>
       /// This is the folder that holds the database or the SQL script. Both create methods strip
       /// its trailing slash and write the result back into this field.
       /// </summary>
       String strDatabasePath;
       public cCreateLORDEVODatabase(string _strDatabasePath)
       {
           strDatabasePath = _strDatabasePath;
       }

        #region Create Access Database

       /// <summary>
       /// Returns true once every step has run without throwing out of this method. The table
       /// helpers catch and log their own exceptions, so one failed table does not change the
       /// result.
       /// </summary>
       public bool CreateAccessDatabase()
       {
           if (!cCommonFunctions.LogAndCheck("CreateAccessDatabase", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
           {
               return false;
           }
           try
           {
               //Statuses
               //Persons
               //Types
               //OtherSettings
               //Work
               //TicketMsgs
               //Tickets
               //Templates
               //Callers
               //CallerCategories
               bs365.cCreateAccessDataBase objCreateDB = new bs365.cCreateAccessDataBase();
              
               // For example, "C:\Data\" becomes "C:\Data", and the file is created at
               // "C:\Data\FolderHelpDesk.mdb".
               strDatabasePath = cCommonFunctions.ClearEndSlash(strDatabasePath);
               objCreateDB.CreateAccessDataBase(Path.Combine(strDatabasePath, "FolderHelpDesk.mdb"));

               // Each helper adds its own table and its columns before the next helper starts,
               // because the column calls name no table. The boolean returned by
               // CreatetblAttachment is not checked.
               CreatetblCallerCategories(objCreateDB);
               CreatetblCallers(objCreateDB);
               CreatetblOtherSettings(objCreateDB);
               CreatetblPersons(objCreateDB);
               CreatetblStatuses(objCreateDB);
               CreatetblTemplateMessages(objCreateDB);
               CreatetblTicketMsgs(objCreateDB);
               CreatetblTickets(objCreateDB);
               CreatetblTypes(objCreateDB);
               CreatetblWork(objCreateDB);
               CreatetblAttachment(objCreateDB);
               // After DestroyDBObject the shared object is dropped and a collection is forced, so
               // nothing after this point may use objCreateDB.
               objCreateDB.DestroyDBObject();
               objCreateDB = null;
               GC.Collect();
               return true;
           }
           catch (Exception ex)
           {
               cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
               return false;
           }
       }

       /// <summary>
       /// The attachment table's layout is left to cAttachment. It is given "intTicketID", the same
       /// column name that tblTickets uses for its key. The method returns false only when
       /// LogAndCheck refuses or an exception is caught.
       /// </summary>
       private bool CreatetblAttachment(bs365.cCreateAccessDataBase objCreateDB)
       {
           if (!cCommonFunctions.LogAndCheck("CreatetblAttachment", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
           { return false; }
           try
           {
               bs365.cAttachment objAttachment = new cAttachment();

               objAttachment.CreateAccessAttachmentTable(objCreateDB, "intTicketID");
               return true;
           }
           catch (Exception ex)
           {
               cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
               return false;
           }
       }

        /// <summary>
        /// tblWork holds one row per piece of work: a person name, minutes, a date and a
        /// description, tied to a ticket through intTicketID. Text columns are created with size
        /// 255, and every other type is created with size 0.
        /// </summary>
        private void CreatetblWork(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblWork", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblWork");
              
                objCreateDB.CreatePrimaryAutoIncrementKey("intWorkItemID", "Work ID", "intWorkItemID");
                objCreateDB.CreateColumn("strPersonName", "Name", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intMinutesWorked", "Minutes worked", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("dteWorkedDate", "Date", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("strWorkDescription", "Description", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intTicketID", "Ticket ID", cCommonFunctions.MSAccessDatabaseType.dbInteger, 0, true);

                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                // The Boolean columns are the ones given false as the last argument; the other
                // columns in this table are given true.
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);

            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }
        /// <summary>
        /// tblTypes stores the category as text in strCategory rather than as a category ID.
        /// intDefMin is captioned "Minutes worked" and is created as a long.
        /// </summary>
        private void CreatetblTypes(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblTypes", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblTypes");
              
                objCreateDB.CreatePrimaryAutoIncrementKey("intTicketType", "Incident Type ID", "intTicketType");
                objCreateDB.CreateColumn("strTypeDescription", "Incident Type", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strCategory", "Incident Category", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intDefMin", "Minutes worked", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("ColorCode", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);


            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }
        /// <summary>
        /// tblTickets refers to a type through intTicketType and to a person through intAssignedTo,
        /// both as integers. Caller details (name, e-mail, phone, category) are copied in as text
        /// instead of being linked by caller ID.
        /// </summary>
        private void CreatetblTickets(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblTickets", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblTickets");
                
                objCreateDB.CreatePrimaryAutoIncrementKey("intTicketID", "Ticket ID", "intTicketID");
                objCreateDB.CreateColumn("strTicketSubject", "Subject", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                // strDescription is the only non-Boolean column in these tables that gets false as
                // its last argument; the HTML description further down gets true.
                objCreateDB.CreateColumn("strDescription", "Description", cCommonFunctions.MSAccessDatabaseType.dbMemo, 0, false);
                objCreateDB.CreateColumn("intTicketType", "Incident Type ID", cCommonFunctions.MSAccessDatabaseType.dbInteger, 0, true);
                objCreateDB.CreateColumn("strCustomerName", "Caller", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strCustomerEmail", "E-mail", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intPriority", "Priority", cCommonFunctions.MSAccessDatabaseType.dbInteger, 0, true);
                objCreateDB.CreateColumn("dteCreated", "Created", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("dteDueDate", "Due date", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("dteClosed", "Closed Date", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("intAssignedTo", "Responsible ID", cCommonFunctions.MSAccessDatabaseType.dbInteger, 0, true);
                
                objCreateDB.CreateColumn("blnClosed", "Closed", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
                objCreateDB.CreateColumn("intMinutesWorked", "Minutes worked", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("strCustomerPhone", "Caller Phone", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strCustomerCategory", "Caller Category", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                // curRate uses the same currency type as the rate column in tblPersons.
                objCreateDB.CreateColumn("curRate", "Rate", cCommonFunctions.MSAccessDatabaseType.dbCurrency, 0, true);
                objCreateDB.CreateColumn("IsReopen", "IsReopen", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
                // Month and weekday names are stored as text next to the dates, and open time and
                // first-response time are stored as minutes in long columns.
                objCreateDB.CreateColumn("strMonthName", "Month", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strWeekdayName", "Day", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intMinutesOpen", "Minutes Open", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("intFirstResponseTime", "First Response Time", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("strDescriptionHTML", "Description HTML", cCommonFunctions.MSAccessDatabaseType.dbMemo, 0, true);
                objCreateDB.CreateColumn("strTicketStatus", "Status", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strCustomerComment", "Comment", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                // strTicketID is a 255-character text column that sits beside the auto-increment
                // intTicketID key.
                objCreateDB.CreateColumn("strTicketID", "Ticket ID", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);


            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }
        /// <summary>
        /// tblTicketMsgs has one row per message on a ticket, linked by intTicketID as a long. Its
        /// captions repeat the column names, apart from the last two shared columns.
        /// </summary>
        private void CreatetblTicketMsgs(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblTicketMsgs", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblTicketMsgs");
               
                objCreateDB.CreatePrimaryAutoIncrementKey("intTicketMsgID", "intTicketMsgID", "intTicketMsgID");
                objCreateDB.CreateColumn("intTicketID", "intTicketID", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("strSubject", "strSubject", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("dteMsgDate", "dteMsgDate", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("strFrom", "strFrom", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strTo", "strTo", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("intMailType", "intMailType", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                
                // The HTML body is a memo column, so it is not held to the 255-character limit of
                // the text columns.
                objCreateDB.CreateColumn("strHTMLBody", "strHTMLBody", cCommonFunctions.MSAccessDatabaseType.dbMemo, 0, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);

            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }

        }
        /// <summary>
        /// tblTemplateMessages stores a title and a memo body for each template, plus the shared
        /// modified-date and deleted-flag columns.
        /// </summary>
        private void CreatetblTemplateMessages(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblTemplateMessages", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblTemplateMessages");
                
                objCreateDB.CreatePrimaryAutoIncrementKey("intTemplateID", "TemplateID", "intTemplateID");
                objCreateDB.CreateColumn("strTemplateTitle", "TemplateTitle", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strTemplateBody", "TemplateBody", cCommonFunctions.MSAccessDatabaseType.dbMemo, 0, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }

        }
        /// <summary>
        /// tblStatuses keeps a status name with a long Sequence column, a color code and a long
        /// KColCount.
        /// </summary>
        private void CreatetblStatuses(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblStatuses", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblStatuses");
               
                objCreateDB.CreatePrimaryAutoIncrementKey("intStatusID", "Status ID", "intStatusID");
                objCreateDB.CreateColumn("strStatus", "Status", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("Sequence", "Sequence", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("ColorCode", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("KColCount", "KColCount", cCommonFunctions.MSAccessDatabaseType.dbLong, 0, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);

            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }

        /// <summary>
        /// The key's caption "Responsible ID" is the same caption tblTickets uses for
        /// intAssignedTo.
        /// </summary>
        private void CreatetblPersons(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblPersons", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblPersons");
                
                objCreateDB.CreatePrimaryAutoIncrementKey("intPersonID", "Responsible ID", "intPersonID");
                objCreateDB.CreateColumn("strPersonName", "Name", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("curRate", "Rate", cCommonFunctions.MSAccessDatabaseType.dbCurrency, 0, true);
                objCreateDB.CreateColumn("strEmail", "E-mail", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("ColorCode", "ColorCode", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);

            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }

        /// <summary>
        /// tblOtherSettings stores settings as name/value rows. The value is a memo column, so long
        /// setting values fit.
        /// </summary>
        private void CreatetblOtherSettings(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblOtherSettings", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {

                objCreateDB.CreateTable("tblOtherSettings");
                
                // Unlike the other tables, the third argument here is not the key column name
                // ("intCallerID" rather than "intSettingID").
                objCreateDB.CreatePrimaryAutoIncrementKey("intSettingID", "Configure ID", "intCallerID");
                objCreateDB.CreateColumn("strPropName", "Name", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
               
                objCreateDB.CreateColumn("strPropValue", "Value", cCommonFunctions.MSAccessDatabaseType.dbMemo, 0, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }
        /// <summary>
        /// tblCallers keeps caller contact details, a category name and a responsible name as text,
        /// and an auto-email switch as a long.
        /// </summary>
        private void CreatetblCallers(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblCallers", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            { return; }
            try
            {
                objCreateDB.CreateTable("tblCallers");
               
                objCreateDB.CreatePrimaryAutoIncrementKey("intCallerID", "Caller ID", "intCallerID");
                objCreateDB.CreateColumn("strFullName", "Caller", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strTelephone", "Phone", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strEmail", "E-mail", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strComment", "Comment", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strCategory", "Caller Category", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("strResponsible", "Responsible", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("nuAutoEmail", "Enable Auto Email", cCommonFunctions.MSAccessDatabaseType.dbLong,0, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);

            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }

        /// <summary>
        /// tblCallerCategories holds only the category name and the shared columns; caller rows
        /// refer to a category by name through strCategory.
        /// </summary>
        private void CreatetblCallerCategories(cCreateAccessDataBase objCreateDB)
        {
            if (!cCommonFunctions.LogAndCheck("CreatetblCallerCategories", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            {
                return;
            }

            try
            {
                objCreateDB.CreateTable("tblCallerCategories");

                objCreateDB.CreatePrimaryAutoIncrementKey("intCallerCategoryID", "Caller Category ID", "intCallerCategoryID");
                objCreateDB.CreateColumn("strCallerCategory", "Caller Category", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("dteDateModified", "Date Modified", cCommonFunctions.MSAccessDatabaseType.dbDate, 0, true);
                objCreateDB.CreateColumn("IsDeleted", "Is Deleted", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
            }
            catch (Exception ex)
            {
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
        }

        #endregion

        #region Create SQL Database

        /// <summary>
        /// Returns true only when the script file exists, is not empty, and excuteSQLCommands
        /// reports success on all the pieces. A missing file, an empty script, a failed execution
        /// or an exception all give false.
        /// </summary>
        public bool CreateSQLDatabase(String strDatabaseName, cDataLayer objDataLayer)
        {
            if (!cCommonFunctions.LogAndCheck("CreateSQLDatabase", "LORDEVOCommonCodes.cCreateLORDEVODatabase", "", ""))
            {
                return false;
            }

            String strSQLFilePath = "";
            String strSQLScript = "";
            String[] arrstrSplit;

            bool blnReturnValue = false;

            try
            {
                strDatabasePath = cCommonFunctions.ClearEndSlash(strDatabasePath);
                // The script must sit in the database folder under the fixed name FHDDB.sql.
                strSQLFilePath = strDatabasePath + "\\FHDDB.sql";

                if (File.Exists(strSQLFilePath))
                {
                    //reading the sql from text to variable
                    FileInfo objSQL = new FileInfo(strSQLFilePath);
                    strSQLScript = objSQL.OpenText().ReadToEnd();

                    // split to sql command in strSQLScript
                    if (!String.IsNullOrEmpty(strSQLScript))
                    {
                        // Only one placeholder is replaced. If "FolderHelpDeskSQL" appears
                        // anywhere, every "FHDSQL" is left as it is; otherwise every "FHDSQL" is
                        // replaced. For example, "CREATE DATABASE FHDSQL" with name "Desk1"
                        // becomes "CREATE DATABASE Desk1".
                        if (strSQLScript.Contains("FolderHelpDeskSQL"))
                        {
                            strSQLScript = strSQLScript.Replace("FolderHelpDeskSQL", strDatabaseName);
                        }
                        else
                        {
                            strSQLScript = strSQLScript.Replace("FHDSQL", strDatabaseName);
                        }

                        // The split is a case-sensitive match on the literal "GO" wherever it
                        // occurs, and the "GO" text is removed. For example, "A\nGO\nB" gives the
                        // two pieces "A\n" and "\nB".
                        arrstrSplit = Regex.Split(strSQLScript, "GO");
                        //execute every command one by one
                        if (objDataLayer.excuteSQLCommands(arrstrSplit))
                        {
                            blnReturnValue = true;
                        }
                        else
                        {
                            blnReturnValue = false;
                        }
                    }
                    else
                    {
                        blnReturnValue = false;
                    }
                }
                else
                {
                    blnReturnValue = false;
                }
            }
            catch (Exception ex)
            {
                // An exception while reading or running the script is logged and reported to the
                // caller as false.
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
                return false;
            }

            return blnReturnValue;
        } 

        #endregion

    }
}
