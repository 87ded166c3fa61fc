/*
 * Routes the application's data requests to a database back end chosen by the ConnectionType of a
 * stored cConnectionInfo. The constructor stores that connection info. Connect builds a
 * cDBOperations for MSAccess or SQLServer and keeps it in the public objDatabase field, which the
 * forwarding methods use. Most methods follow one shape: call LogAndCheck and return a default if
 * it fails, test for MSAccess or SQLServer, call Connect if objDatabase is still null, forward to
 * the matching cDBOperations member, and on an exception hand it to cErrorHandling and return
 * false, null or nothing. WebFAQ and any other type get false, null or no action, and
 * excuteSQLCommands and IsPrimaryKey act only for SQLServer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using bs365;
using System.Data;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// One instance serves one connection setting. objConnetionInfo is fixed by the constructor,
    /// while objDatabase starts null and is created on first need, either by an explicit Connect or
    /// by the lazy null check inside each forwarding method.
    /// </summary>
    public class cDataLayer
    {
        /// <summary>
        /// Held by reference, not copied; getConnctionInfo hands this same object back. Every
        /// method re-reads ConnectionType on each call instead of caching which branch to take.
        /// </summary>
        private cConnectionInfo objConnetionInfo;
        /// <summary>
        /// Public, so code outside this class can read or replace it. The forwarding methods only
        /// test it for null, so an instance whose own Connect returned false still counts as ready
        /// and is used as it is.
        /// </summary>
        public cDBOperations objDatabase;
 
        /// <summary>
        /// No connection is opened here. The first call to Connect, or to any forwarding method
        /// while objDatabase is null, creates the cDBOperations instance.
        /// </summary>
        public cDataLayer(cConnectionInfo _objConnetionInfo)
        {
            objConnetionInfo = _objConnetionInfo;
        }

        /// <summary>
        /// Connect to DB and set all structors
        /// </summary>
        public bool Connect()
        {
            // When LogAndCheck returns false, Connect reports false without building anything, so
            // objDatabase keeps whatever value it had, including null.
            if (!cCommonFunctions.LogAndCheck("Connect", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            { 
                // Starts false so that WebFAQ, and any connection type not tested below, ends up
                // reporting failure.
                bool BlnResult = false;
                // MSAccess and SQLServer share one path. The type itself is passed to
                // cDBOperations together with StrConnectionDBPath, so any difference between the
                // two is handled there.
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    // A new cDBOperations is built on every call and replaces any earlier one in
                    // objDatabase. Calling Connect a second time therefore swaps the instance that
                    // all the other methods use, instead of reusing the first one.
                    objDatabase = new cDBOperations(objConnetionInfo.ConnectionType, objConnetionInfo.StrConnectionDBPath);
                    // The field is assigned before its Connect runs. A false result here still
                    // leaves objDatabase non-null, so the null checks in the other methods will
                    // not trigger a second attempt.
                    BlnResult = objDatabase.Connect();
                }              
                else if (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.WebFAQ)
                {
                    // under development
                    BlnResult = false;
                }
                
                return BlnResult;
            }
            catch (Exception x)
            {
                // StackTrace(1, true) skips this method's own frame and asks for file and line
                // information. The trace and the exception go to cErrorHandling, and the caller
                // only sees false.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// This function makes excuting sql commands
        /// </summary>
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                // Only SQLServer passes this test. An MSAccess connection gets false without
                // touching the database, unlike nearly all other forwarding methods, which accept
                // both types.
                if (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                {
                    if (objDatabase == null)
                    {
                        // Connect's result is not checked. If Connect stops before assigning
                        // objDatabase, the call below throws NullReferenceException and the catch
                        // block returns false. If Connect assigns objDatabase but its connection
                        // fails, the commands are still sent to that instance.
                        Connect();
                    }
                    // The array is handed over whole. How many commands are run, and in what
                    // order, is decided by cDBOperations.excuteSQLCommands.
                    return objDatabase.excuteSQLCommands(SQLCommand);
                }
                return false;
            }
            catch (Exception x)
            {
                // Any exception, including one caused by a null objDatabase, ends in false. That
                // is the same value returned for a non-SQLServer type, so the two cases cannot be
                // told apart from the result.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// This function returns our Connection info
        /// </summary>
        public cConnectionInfo getConnctionInfo()
        {
            if (!cCommonFunctions.LogAndCheck("getConnctionInfo", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                // Returns the same cConnectionInfo reference given to the constructor, so changes
                // a caller makes to it are seen by this instance too.
                return objConnetionInfo;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Gives false for WebFAQ and for any unknown type. For MSAccess and SQLServer the answer
        /// is whatever cDBOperations.VerifyDataBase returns after a lazy Connect.
        /// </summary>
        public bool VerifyDataBase()
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool BlnResult = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // For the two database types this call is the only source of the result. An
                    // exception here is caught below and also yields false.
                    BlnResult = objDatabase.VerifyDataBase();
                }
                else if (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.WebFAQ)
                {
                    // under development
                    BlnResult = false;
                }
                else
                {
                    BlnResult = false;
                }

                return BlnResult;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// To get all callers of all call types; filled the class objCallers
        /// </summary>
        public void GetCallers(cCallersList objCallers)
        {
            // Fills the caller-supplied list through GetAllCallersEntries instead of returning
            // one. After a false LogAndCheck or an unsupported type the list is not touched, and
            // because the method is void the caller cannot tell those cases from an empty result.
            if (!cCommonFunctions.LogAndCheck("GetCallers", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllCallersEntries(objCallers);
                }
            }
            catch (Exception x)
            {
                // The exception is handed to cErrorHandling and swallowed. Nothing is rethrown, so
                // the caller gets objCallers in whatever state the failed call left it.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }
        /// <summary>
        /// Returns the bool from cDBOperations.GetCallerByNameAndEmail for MSAccess and SQLServer.
        /// False also stands for an unsupported type, a failed guard or an exception, so false
        /// alone does not prove that no caller matches.
        /// </summary>
        public bool GetCallerByNameAndEmail(string strName, string strEmail)
        {
            if (!cCommonFunctions.LogAndCheck("GetCallerByNameAndEmail", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetCallerByNameAndEmail(strName, strEmail);
                }
                return false;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// To get all Responsibles; filled the class objResponsibles
        /// </summary>
        /// <param name="objResponsibles"></param>
        public void GetResponsibles(cResponsibles objResponsibles)
        {
            // Uses the same fill-in-place approach as GetCallers: the cResponsibles container goes
            // to GetAllResponsiblesEntries, and failures are reported only through cErrorHandling.
            if (!cCommonFunctions.LogAndCheck("GetResponsibles", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllResponsiblesEntries(objResponsibles);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Passes the ticket ID string unchanged to GetTicketById and returns its DataRow. Null
        /// comes back for an unsupported type, a failed guard or an exception, so callers need a
        /// null check before reading fields.
        /// </summary>
        public DataRow GetTicketsById(string TicketID)
        {
            // Logs under the name "GetResponsibles" rather than its own, so whatever LogAndCheck
            // does with that name also applies to this method.
            if (!cCommonFunctions.LogAndCheck("GetResponsibles", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetTicketById(TicketID);
                }
                return null;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Takes no ticket argument, so what is checked is decided entirely by
        /// cDBOperations.CheckTikcetExist. False is also returned for unsupported types and
        /// exceptions, as well as for its own negative answer.
        /// </summary>
        public bool CheckTicketExist()
        {
            if (!cCommonFunctions.LogAndCheck("CheckTicketExist", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.CheckTikcetExist();
                }
                return false;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Returns the DataTable built by cDBOperations for the given caller name. For an
        /// unsupported type, a failed guard or an exception it returns null, so callers must test
        /// for null before using rows.
        /// </summary>
        public DataTable GetTicketsByCallerName(string CallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetTicketsByCallerName", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging
            
                try
                {
                    if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                    {
                        if (objDatabase == null)
                        {
                            Connect();
                        }
                        return objDatabase.GetTicketsByCallerName(CallerName);
                    }
                    return null;
                }
                catch (Exception x)
                {
                    cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                    return null;
                }
        }
        /// <summary>
        /// Mirrors GetTicketsByCallerName but filters on a caller category string. It uses the same
        /// null return on every non-database or failing path.
        /// </summary>
        public DataTable GetTicketsByCallerCategory(string CallerCategory)
        {
            if (!cCommonFunctions.LogAndCheck("GetTicketsByCallerCategory", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetTicketsByCallerCategory(CallerCategory);
                }
                return null;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// To get all Problem Types of a specify call; filled the class objProblemTypes
        /// </summary>
        /// <param name="objProblemTypes"></param>
        public void GetProblemType(cProblemTypes objProblemTypes)
        {
            // Fills the cProblemTypes container in place through GetAllProblemTypeEntries. Like
            // the other void getters it reports nothing, so a failure shows only through
            // cErrorHandling.
            if (!cCommonFunctions.LogAndCheck("GetProblemType", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllProblemTypeEntries(objProblemTypes);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }
        /// <summary>
        /// Fills objCallerCategories in place through GetAllCallersCategoryEntries. An unsupported
        /// connection type leaves the container untouched, with no error raised or logged beyond
        /// LogAndCheck.
        /// </summary>
        public void GetCallersCategory(cCallerCategories objCallerCategories)
        {
            if (!cCommonFunctions.LogAndCheck("GetCallersCategory", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllCallersCategoryEntries(objCallerCategories);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }


        /// <summary>
        /// Fills the cOtherSettings container in place. The caller keeps its own reference and
        /// reads the results from it after the call, since nothing is returned.
        /// </summary>
        public void GetOtherSettings(cOtherSettings objOtherSettings)
        {
            if (!cCommonFunctions.LogAndCheck("GetOtherSettings", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllOtherSettingsEntries(objOtherSettings);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// To get all Status of a specify call; filled the class objStatuses
        /// </summary>
        /// <param name="objStatuses"></param>
        public void GetStatus(cStatuses objStatuses)
        {
            // Fills the cStatuses container through GetAllStatusEntries. Exceptions are logged and
            // swallowed, as in the other void getters.
            if (!cCommonFunctions.LogAndCheck("GetStatus", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllStatusEntries(objStatuses);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// To get all FAQ entries
        /// </summary>
        public void GetAllFAQ()
        {
            // Unlike the other getters it takes no container and returns nothing. Nothing produced
            // by GetAllFAQEntries is passed back through this method.
            if (!cCommonFunctions.LogAndCheck("GetAllFAQ", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.GetAllFAQEntries();
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Takes the ticket ID as an int, while the ticket getters take strings and most delete
        /// methods take longs. The value is forwarded unchanged, and no success flag comes back.
        /// </summary>
        public void UpdateFirstResponseTime(int TicketID)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateFirstResponseTime", "LORDEVOCommonCodes.cDataLayer")) { return; };
            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.UpdateFirstResponseTime(TicketID);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }
        
        // Used for E-Mail Transmission
        public cStoredMail AddEditStoredMail(cStoredMail objmail)
        {
            // Returns whatever cStoredMail cDBOperations.AddEditStoredMail gives back. Null means
            // an unsupported type, a failed guard or an exception.
            if (!cCommonFunctions.LogAndCheck("AddEditStoredMail", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cStoredMail objStoredMailReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // The result is held in a local so the single return below serves both the
                    // success path and the default null.
                    objStoredMailReturned = objDatabase.AddEditStoredMail(objmail);
                }
                else
                {
                    // objStoredMailReturned is still null here, so this return and the final one
                    // give the same null for unsupported types. The later AddEdit methods repeat
                    // this pattern.
                    return objStoredMailReturned;
                }

                return objStoredMailReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }


        /// <summary>
        /// Add or Edit a caller in a Database; Returns the objCaller with its ID
        /// </summary>
        /// <param name="objCaller"></param>
        public cCaller AddEditCaller(cCaller objCaller)
        {
            // The result comes from AddEditCallerEntries. Every failure path returns null, so
            // assigning the result back over objCaller without a null check loses the caller
            // object when the save does not happen.
            if (!cCommonFunctions.LogAndCheck("AddEditCaller", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cCaller objCallerReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objCallerReturned = objDatabase.AddEditCallerEntries(objCaller);
                }
                else
                {
                    return objCallerReturned;
                }
                
                return objCallerReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Add or Edit a Responsible in a Database; Returns the objResponsible with its ID
        /// </summary>
        /// <param name="objResponsible"></param>
        public cResponsible AddEditResponsible(cResponsible objResponsible)
        {
            // Forwards to AddEditResponsibleEntries and uses the same null-on-failure rule as
            // AddEditCaller.
            if (!cCommonFunctions.LogAndCheck("AddEditResponsible", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cResponsible objResponsibleReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objResponsibleReturned = objDatabase.AddEditResponsibleEntries(objResponsible);
                }
                else
                {
                    return objResponsibleReturned;
                }

                return objResponsibleReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Add or Edit a Ticket in a Database; sets the ID of objTicket and returns true on success
        /// </summary>
        /// <param name="objTicket"></param>
        /// <param name="GoingForEx"></param>
        /// <param name="FinalSave"></param>
        public bool AddEditTicket(cTicket objTicket, bool GoingForEx=false, bool FinalSave = false)
        {
            // The two flags pick one of three paths, checked in order: GoingForEx first, then
            // FinalSave, then the normal save. If both flags are true, only the GoingForEx path
            // runs.
            if (!cCommonFunctions.LogAndCheck("AddEditTicket", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                // Starts at 0, the value treated as failure below. It stays 0 for unsupported
                // types and for the FinalSave path.
                Int64 ReturnedTicketID = 0;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    if (GoingForEx) 
                    {
                       // This mode uses a separate cDBOperations entry point, but its returned ID
                       // is handled exactly like the one from a normal save.
                       ReturnedTicketID = objDatabase.AddEditTicketEntriesForEx(objTicket);
                    }
                    else if (FinalSave)
                    {
                        // SaveExampleData gets no ticket and gives no ID back. With FinalSave the
                        // method therefore returns false and leaves objTicket.TicketID unchanged,
                        // whatever SaveExampleData did.
                        objDatabase.SaveExampleData();
                    }
                    else { ReturnedTicketID = objDatabase.AddEditTicketEntries(objTicket);}
                }


                // A non-zero ID is written back as a string: a returned 1057 becomes TicketID
                // "1057" and the method returns true. A 0 leaves TicketID alone and returns false.
                if (ReturnedTicketID != 0)
                {
                    objTicket.TicketID = ReturnedTicketID.ToString();
                    return true;
                }
                return false;

            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Add or Edit a ProblemType in a Database; Returns the objProblemType with its ID
        /// </summary>
        /// <param name="objProblemType"></param>
        public cProblemType AddEditProblemType(cProblemType objProblemType)
        {
            // Forwards to AddEditProblemTypeEntries. Null marks an unsupported type, a failed
            // guard or an exception.
            if (!cCommonFunctions.LogAndCheck("AddEditProblemType", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cProblemType objProblemTypeReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objProblemTypeReturned = objDatabase.AddEditProblemTypeEntries(objProblemType);
                }
                else
                {
                    return objProblemTypeReturned;
                }

                return objProblemTypeReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Forwards the category to AddEditCallerCategoryEntries and returns its result, or null on
        /// any non-database or failing path.
        /// </summary>
        public cCallerCategory AddEditCallerCategory(cCallerCategory objCallerCategory)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCallerCategory", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cCallerCategory objCallerCategoryReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objCallerCategoryReturned = objDatabase.AddEditCallerCategoryEntries(objCallerCategory);
                }
                else
                {
                    return objCallerCategoryReturned;
                }

                return objCallerCategoryReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Add or Edit a Status in a Database; Returns the objStatus with its ID
        /// </summary>
        /// <param name="objStatus"></param>
        public cStatus AddEditStatus(cStatus objStatus)
        {
            // Forwards to AddEditStatusEntries. The same null rule applies, so callers should
            // check the result before replacing their own objStatus with it.
            if (!cCommonFunctions.LogAndCheck("AddEditStatus", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cStatus objStatusReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objStatusReturned = objDatabase.AddEditStatusEntries(objStatus);
                }
                else
                {
                    return objStatusReturned;
                }

                return objStatusReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Forwards to the cDBOperations member of the same name rather than an ...Entries variant.
        /// Null signals failure or an unsupported type.
        /// </summary>
        public cOtherSetting AddEditOtherSetting(cOtherSetting objOtherSetting)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditOtherSetting", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cOtherSetting objOtehrSettingReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objOtehrSettingReturned = objDatabase.AddEditOtherSetting(objOtherSetting);
                }
                else
                {
                    return objOtehrSettingReturned;
                }

                return objOtehrSettingReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// Add or Edit a FAQ in a Database; Returns the objFAQ
        /// </summary>
        /// <param name="objFAQ"></param>
        public cFAQ AddEditFAQ(cFAQ objFAQ)
        {
            // FAQ saving goes through cDBOperations' AddEditTemplateMessagesEntries. DeleteFAQ
            // likewise uses DeleteTemplateMessagesEntry, so the two methods go through the same
            // pair of members.
            if (!cCommonFunctions.LogAndCheck("AddEditFAQ", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                cFAQ objTemplateMessageReturned = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objTemplateMessageReturned = objDatabase.AddEditTemplateMessagesEntries(objFAQ);
                }
                else
                {
                    return objTemplateMessageReturned;
                }

                return objTemplateMessageReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }
        /// <summary>
        /// Takes a single string value instead of an object and returns only success. The bool
        /// comes straight from cDBOperations.AddEditFAQSubject.
        /// </summary>
        public bool AddEditFAQSubject(string PropValue)
        {
            // Logs under "AddEditFAQ", so its log entries cannot be told apart from calls to
            // AddEditFAQ.
            if (!cCommonFunctions.LogAndCheck("AddEditFAQ", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objTicketReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objTicketReturned = objDatabase.AddEditFAQSubject(PropValue);
                }
                else
                {
                    return false;
                }

                return objTicketReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Links the work description to a ticket by the ticket's string ID and returns the bool
        /// from AddWorkDescriptionEntries. False covers unsupported types and exceptions too.
        /// </summary>
        public bool AddEditWorkDescription(cWorkDescription objWorkDescription, string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditWorkDescription", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objTicketReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objTicketReturned = objDatabase.AddWorkDescriptionEntries(objWorkDescription, strTicketID);
                }
                else
                {
                    return objTicketReturned;
                }

                return objTicketReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Delete a caller in a Database
        /// </summary>
        /// <param name="CallerID"></param>
        public bool DeleteCaller(long CallerID)
        {
            // There is no else branch here. For an unsupported type the initial false is returned,
            // the same outcome as in the delete methods that do have one.
            if (!cCommonFunctions.LogAndCheck("DeleteCaller", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objCallerReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objCallerReturned = objDatabase.DeleteCallerEntry(CallerID);
                }
               

                return objCallerReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        public bool DeleteResponsible(long PersonID)
        {
            // The ID is forwarded unchanged as a long. False covers both a failed delete and every
            // non-database path.
            if (!cCommonFunctions.LogAndCheck("DeleteResponsible", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objResponsiblesReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objResponsiblesReturned = objDatabase.DeleteResponsibleEntry(PersonID);
                }
                else
                {
                    return objResponsiblesReturned;
                }

                return objResponsiblesReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Delete a ProblemType in a Database
        /// </summary>
        /// <param name="ProblemID"></param>
        public bool DeleteProblemType(long ProblemID)
        {
            // Forwards the long ID to DeleteProblemTypeEntry and returns its bool, or false on any
            // other path.
            if (!cCommonFunctions.LogAndCheck("DeleteProblemType", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objProblemTypeReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objProblemTypeReturned = objDatabase.DeleteProblemTypeEntry(ProblemID);
                }
                else
                {
                    return objProblemTypeReturned;
                }

                return objProblemTypeReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Forwards the category ID to DeleteCallerCategoryEntry. Exceptions are logged and turned
        /// into false.
        /// </summary>
        public bool DeleteCallerCategory(long CallerCategoryID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteCallerCategory", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objCallerCategoryReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objCallerCategoryReturned = objDatabase.DeleteCallerCategoryEntry(CallerCategoryID);
                }
                else
                {
                    return objCallerCategoryReturned;
                }

                return objCallerCategoryReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }


        /// <summary>
        /// Delete a Status in a Database
        /// </summary>
        /// <param name="strStatus"></param>
        public bool DeleteStatus(long strStatus)
        {
            // strStatus is a long here and is passed unchanged to DeleteStatusEntry.
            if (!cCommonFunctions.LogAndCheck("DeleteStatus", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objStatusReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objStatusReturned = objDatabase.DeleteStatusEntry(strStatus);
                }
                else
                {
                    return objStatusReturned;
                }

                return objStatusReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Delete a FAQ in a Database
        /// </summary>
        /// <param name="strFAQ"></param>
        public bool DeleteFAQ(string strFAQ)
        {
            // Identifies the FAQ by a string and deletes it through DeleteTemplateMessagesEntry,
            // the counterpart of the member AddEditFAQ uses.
            if (!cCommonFunctions.LogAndCheck("DeleteFAQ", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool objFAQReturned = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objFAQReturned = objDatabase.DeleteTemplateMessagesEntry(strFAQ);
                }
                else
                {
                    return objFAQReturned;
                }

                return objFAQReturned;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// strCommand is forwarded as given to GetLORDEVODataTableEntries, with no change in this
        /// class. The returned DataTable, or null on any failing path, goes straight back.
        /// </summary>
        public DataTable GetLORDEVODataTable(string strCommand)
        {
            if (!cCommonFunctions.LogAndCheck("GetLORDEVODataTable", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetLORDEVODataTableEntries(strCommand);
                }
                return null;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// BlnResult is returned only for unsupported types. For MSAccess and SQLServer the result
        /// comes directly from the call below.
        /// </summary>
        public bool ExecuteLORDEVOCommand(string strCommand)
        {
            if (!cCommonFunctions.LogAndCheck("ExecuteLORDEVOCommand", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try 
            {
                bool BlnResult = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // Uses cDBOperations' "WithoutCon" variant. LORDEVOCloseCon is the counterpart
                    // that closes the connection.
                    return objDatabase.ExecuteLORDEVOCommandWithoutCon(strCommand);
                }
                return BlnResult;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Pairs with ExecuteLORDEVOCommand. If objDatabase is still null it first calls Connect,
        /// creating an instance only to close it.
        /// </summary>
        public void LORDEVOCloseCon()
        {
            // Logs under the name "ExecuteLORDEVOCommand", so closes appear in the log as command
            // executions.
            if (!cCommonFunctions.LogAndCheck("ExecuteLORDEVOCommand", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // Runs even when objDatabase was created a moment earlier by the Connect
                    // above. Any exception is swallowed, so a failed close is not reported to the
                    // caller.
                    objDatabase.LORDEVOCloseCon();
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Takes the ticket ID as a string, while DeleteTicketHistory and DeleteWork take longs.
        /// Each forwards to the cDBOperations member of the same name and returns its bool.
        /// </summary>
        public bool DeleteTicket(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicket", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try 
            {
                bool BlnResult = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    BlnResult = objDatabase.DeleteTicket(strTicketID);
                }
                else
                {
                    return BlnResult;
                }

                return BlnResult;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// Calls only cDBOperations.DeleteTicketHistory and makes no call to DeleteTicket or
        /// DeleteWork. Each of the three has to be called separately.
        /// </summary>
        public bool DeleteTicketHistory(long strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicketHistory", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool BlnResult = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    BlnResult = objDatabase.DeleteTicketHistory(strTicketID);
                }
                else
                {
                    return BlnResult;
                }

                return BlnResult;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// strTicketID is a long here. It goes unchanged to cDBOperations.DeleteWork, and that
        /// call's bool is returned.
        /// </summary>
        public bool DeleteWork(long strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteWork", "LORDEVOCommonCodes.cDataLayer")) { return false; }; //Function Logging

            try
            {
                bool BlnResult = false;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    BlnResult = objDatabase.DeleteWork(strTicketID);
                }
                else
                {
                    return BlnResult;
                }

                return BlnResult;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return false;
            }
        }

        /// <summary>
        /// The column passed on is "Custom" followed by the filtered field name. DeleteField builds
        /// the name the same way, so both methods must be given the same raw name to refer to the
        /// same column.
        /// </summary>
        public void AddNewField(string strTableName, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("AddNewField", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging
            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // If FilterInvalidCharacters returns "Priority" for the input, the column
                    // becomes "CustomPriority". The table name is neither filtered nor prefixed.
                    strFieldName = "Custom" + cCommonFunctions.FilterInvalidCharacters(strFieldName);
                    objDatabase.AddNewFieldInDB(strTableName, strFieldName);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Removes a column created by AddNewField. It is void, so a missing column or a failed
        /// delete shows only through cErrorHandling.
        /// </summary>
        public void DeleteField(string strTableName, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteField", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging
            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // Must match the construction in AddNewField exactly; otherwise
                    // DeleteFieldFromDB is given a name that was never created.
                    strFieldName = "Custom" + cCommonFunctions.FilterInvalidCharacters(strFieldName);
                    objDatabase.DeleteFieldFromDB(strTableName, strFieldName);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        // Attachmentsupport in Database
        public void AddAttachment(cLORDEVOAttachment objAttachment, string strTicketId)
        {
            // Stores the attachment against strTicketId through AddTicketAttachment. Nothing is
            // returned, so a skipped or failed save is visible only through cErrorHandling, or not
            // at all for unsupported types.
            if (!cCommonFunctions.LogAndCheck("AddAttachment", "LORDEVOCommonCodes.cDataLayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.AddTicketAttachment(objAttachment, strTicketId);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Returns the dictionary from cDBOperations.GetDBAttachments, or null for unsupported
        /// types and errors. CreateFile is passed through unchanged, and its effect is decided
        /// there.
        /// </summary>
        public Dictionary<string, cLORDEVOAttachment> GetDBAttachments(string TicketId, bool CreateFile)
        {
            if (!cCommonFunctions.LogAndCheck("GetDBAttachments", "LORDEVOCommonCodes.cDataLayer")) { return null; }; //Function Logging

            try
            {
                Dictionary<string, cLORDEVOAttachment> objAttachments = null;
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objAttachments = objDatabase.GetDBAttachments(TicketId, CreateFile);
                }
                return objAttachments;
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
                return null;
            }
        }

        /// <summary>
        /// All three arguments go unchanged to cDBOperations.DeleteAttachment, which decides how
        /// deleteAll relates to AttachmentName.
        /// </summary>
        public void DeleteAttachment(string AttachmentName, string TicketId, bool deleteAll)
        {
            // Passes "cDatalayer" with a lower-case l as the class name, as do the methods after
            // it, so text matching on the logged class name must allow both spellings.
            if (!cCommonFunctions.LogAndCheck("DeleteAttachment", "LORDEVOCommonCodes.cDatalayer")) { return; };

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.DeleteAttachment(AttachmentName, TicketId, deleteAll);
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// Calls cDBOperations.CreateTableAttachment. Nothing in this method checks whether the
        /// table already exists, and no result is passed back.
        /// </summary>
        public void CreateAttachmentTable()
        {
            if (!cCommonFunctions.LogAndCheck("CreateAttachmentTable", "LORDEVOCommonCodes.cDatalayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.CreateTableAttachment();
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        // Support other databases (if they don't have the Primary key the replication won't be working)
        public void IsPrimaryKey()
        {
            // Acts only for SQLServer; MSAccess and other types do nothing. Whatever HasPrimaryKey
            // returns is not passed back, because this method is void.
            if (!cCommonFunctions.LogAndCheck("IsPrimaryKey", "LORDEVOCommonCodes.cDatalayer")) { return; }; //Function Logging

            try
            {
                if (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.HasPrimaryKey();
                }
            }
            catch (Exception x)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }

        /// <summary>
        /// ColumnName, strOldValue and strNewValue are forwarded unchanged, in that order, to
        /// cDBOperations.UpdateSettingsInTickets, and nothing is returned.
        /// </summary>
        public void UpdateSettingsInTickets(string ColumnName, string strOldValue, string strNewValue)
        {
            // Logs under "UpdateSettingsInTasks", a name that differs from the method's own.
            if (!cCommonFunctions.LogAndCheck("UpdateSettingsInTasks", "LORDEVOCommonCodes.cDatalayer")) { return; }; //Function Logging

            try
            {
                if ((objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.MSAccess) || (objConnetionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    objDatabase.UpdateSettingsInTickets(ColumnName, strOldValue, strNewValue);
                }
            }
            catch (Exception x)
            {
                // As in the other void methods, the exception ends here, and callers are not told
                // that the update did not run.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), x);
            }
        }
        
    }
}
