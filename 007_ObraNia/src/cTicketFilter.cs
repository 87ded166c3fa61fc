/*
 * Builds a SQL SELECT text for tickets from filter values that callers set through write-only
 * properties and the two time-range methods. GetFilterSQL reads that state when it is called. It
 * first picks an open/closed clause, then either returns an exact ticket-id lookup or builds a
 * chain of AND conditions, optional joins to tblPersons and tblTypes, date and skip-list
 * conditions, and one bracketed OR group for the search-everywhere text. AddAndFilter and
 * AddOrFilter each append one LIKE or equality condition, and all of them switch literal syntax on
 * the connection type reported by the shared data layer. Any caught exception is passed to the
 * bs365 error handler and the method returns an empty string.
 */
using System;
using System.Linq;

namespace ObraNia
{
    public class cTicketFilter
    {
        private string strSubject;
        private string strCallerName;
        private string strCallerEmail;
        private string strCallerCategory;
        private string strDescription;
        private string strSqlOrder;
        private string strProblemCategory;
        private string strProblemType;
        private string strResponsibleName;
        private string strResponsibleEmail;
        /// <summary>
        /// Free text matched with LIKE against ten columns in one OR group, or nine when
        /// IncludeBody is false.
        /// </summary>
        private string strSearchEverywhere;
        /// <summary>
        /// When non-empty, GetFilterSQL ignores every other text filter and returns an exact-match
        /// lookup on this id.
        /// </summary>
        private string strTicketId;
        /// <summary>
        /// Set only by the two time-range methods; nothing in this class clears them, so a range
        /// once set stays in force for later GetFilterSQL calls.
        /// </summary>
        private bool bFindByTimeRange;
        private bool bFindByClosedTimeRange;
        /// <summary>
        /// When true (the default), strDescription takes part both in the Description AND filter
        /// and in the search-everywhere OR group.
        /// </summary>
        public bool IncludeBody = true;
        private bool bFindClosed;
        private bool bFindOpened;
        private bool bLimitResultsCount;
        private DateTime dteDateCreatedFrom;
        private DateTime dteDateCreatedTo;
        private DateTime dteDateClosedFrom;
        private DateTime dteDateClosedTo;
        private DateTime _PreviousDate;
        /// <summary>
        /// Upper bound for the closed-date condition that IncludeNext switches on.
        /// </summary>
        private DateTime _NextDate;
        public bool _IncludePrevious = false;
        public bool _IncludeNext = false;
        private int lLimitResultsCount;
        /// <summary>
        /// Comma-separated ticket numbers to leave out; GetFilterSQL keeps only digits, commas,
        /// spaces and hyphens from it before using it.
        /// </summary>
        private string _strTicketsToBeSkipped = "";

        /// <summary>
        /// By default only open tickets are returned and no row cap applies; FindClosed starts
        /// false, so both flags must be true to get every ticket.
        /// </summary>
        public cTicketFilter()
        {
            bFindOpened = true;
            bLimitResultsCount = false;
        }

        public string SqlOrder
        {
            set { strSqlOrder = value; }
        }
        public string SearchEverywhere
        {
            set { strSearchEverywhere = value; }
        }
        public string Subject
        {
            set { strSubject = value;}
        }
        public string CallerName
        {
            set { strCallerName=value;}
        }
        public string CallerEmail
        {
            set { strCallerEmail = value;}
        }
        public string CallerCategory
        {
            set { strCallerCategory=value;}
        }
        public string Description
        {
            set { strDescription = value; }
        }
        public string ProblemCategory
        {
            set { strProblemCategory = value; }
        }
        public string ProblemType
        {
            set { strProblemType = value; }
        }
        public bool FindOpened
        {
            set { bFindOpened = value; }
        }
        public bool FindClosed
        {
            set { bFindClosed = value; }
        }
        public string ResponsibleName
        {
            set { strResponsibleName = value; }
        }
        public string ResponsibleEmail
        {
            set { strResponsibleEmail = value; }
        }
        public string TicketId
        {
            set { strTicketId = value; }
        }
        /// <summary>
        /// A positive value adds a 'top N' clause; zero or a negative value turns the cap off and
        /// leaves the earlier count stored but unused.
        /// </summary>
        public int LimitCount
        {
            set
            {
                if (value > 0)
                {
                    bLimitResultsCount = true;
                    lLimitResultsCount = value;
                }
                else {
                    bLimitResultsCount = false;
                }
            }
        }
        public DateTime PreviousDate
        {
            set { _PreviousDate = value; }
        }
        public DateTime NextDate
        {
            set { _NextDate = value; }
        }
        public bool IncludeNext
        {
            set { _IncludeNext = value; }
        }
        public bool IncludePrevious
        {
            set { _IncludePrevious = value; }
        }
        public string strTicketsToBeSkipped
        {
            set { _strTicketsToBeSkipped = value; }
        }
        /// <summary>
        /// Stores a creation-date window by whole days: the start is cut to midnight and the end
        /// moved to 23:59:59 of its day, so a start at 14:30 still covers that morning.
        /// GetFilterSQL compares with strict &gt; and &lt;, so a ticket created at exactly midnight
        /// on the start day, or at 23:59:59 on the end day, falls outside the window.
        /// </summary>
        public void SetOpenedTimeRange(DateTime dateStart, DateTime dateEnd)
        {
            // When the LogAndCheck call returns false, the method returns without touching any
            // state.
            if (!bs365.cCommonFunctions.LogAndCheck("SetOpenedTimeRange", "LORDEVOSyncLoader.cTicketfilter")) return;
            try
            {
                bFindByTimeRange = true;
                dteDateCreatedFrom = dateStart.Date;
                dteDateCreatedTo = dateEnd.Date.Add(new TimeSpan(23, 59, 59));
            }
            catch (Exception e) { bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false); }
        }

        /// <summary>
        /// Same whole-day window as SetOpenedTimeRange, but for dteClosed; GetFilterSQL applies it
        /// only while FindClosed is also true.
        /// </summary>
        public void SetClosedTimeRange(DateTime dateStart, DateTime dateEnd)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetClosedTimeRange", "LORDEVOSyncLoader.cTicketfilter")) return;
            try
            {
                bFindByClosedTimeRange = true;
                dteDateClosedFrom = dateStart.Date;
                dteDateClosedTo = dateEnd.Date.Add(new TimeSpan(23, 59, 59));
            }
            catch (Exception e) { bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false); }
        }

        /// <summary>
        /// Returns the finished query, or an empty string when neither open nor closed tickets are
        /// wanted, when the LogAndCheck call returns false, or when an exception is caught.
        /// </summary>
        public string GetFilterSQL()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetFilterSQL", "LORDEVOSyncLoader.cTicketfilter")) return "";
            try
            {
                string strWHERE = "";
                string strFROM = "tblTickets";
                string strQuery;
                // Index 0 joins the assigned person and index 1 the ticket type; each join is
                // added only when a filter reads columns from that table.
                string[] strJOIN = { "left join tblPersons on tblTickets.intAssignedTo=tblPersons.intPersonID", "left join tblTypes on tblTickets.intTicketType=tblTypes.intTicketType" };
                if ((!bFindOpened) && (!bFindClosed))
                {
                    strQuery = "";
                    return strQuery;
                }
                // Exactly one flag is false here. When both are true, no blnClosed clause is
                // written and every ticket passes. SQL Server gets numeric comparisons; other
                // connections get boolean literals.
                if ((!bFindOpened) || (!bFindClosed))
                {
                    if (!bFindOpened)
                    {
                        if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                        {
                            strWHERE += " blnClosed <> 0 ";
                        }
                        else
                        {
                            strWHERE += " blnClosed = true ";
                        }
                    }
                    else if (!bFindClosed)
                    {
                        if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                        {
                            strWHERE += " blnClosed = 0 ";
                        }
                        else
                        {
                            strWHERE += " blnClosed = false ";
                        }
                    }
                }

                // A ticket id short-circuits everything else. Only the open/closed clause and an
                // exact equality match on strTicketID are kept; the join, date, skip-list, search
                // and order settings are ignored.
                if (!String.IsNullOrEmpty(strTicketId))
                {
                    strQuery = "Select ";
                    if (!bLimitResultsCount)
                    {
                        strQuery = "select tblTickets.* from tblTickets ";
                    }
                    else
                    {
                        // With a limit of 50 this yields 'select top 50 tblTickets.* from
                        // tblTickets', and any where part is appended after a space.
                        strQuery = "select top " + lLimitResultsCount + " tblTickets.* from tblTickets";
                    }

                    strWHERE = AddAndFilter(strWHERE, "tblTickets.strTicketID", strTicketId, false);
                    if (!String.IsNullOrEmpty(strWHERE))
                    {
                        strQuery += " where " + strWHERE;
                    }
                    return strQuery;
                }
                //AND filters
                strWHERE = AddAndFilter(strWHERE, "tblTickets.strTicketSubject", strSubject, true);
                strWHERE = AddAndFilter(strWHERE, "tblTickets.strCustomerName", strCallerName, true);
                strWHERE = AddAndFilter(strWHERE, "tblTickets.strCustomerEmail", strCallerEmail, true);
                strWHERE = AddAndFilter(strWHERE, "tblTickets.strCustomerCategory", strCallerCategory, true);
                // The description condition is left out entirely when IncludeBody is false, even
                // if Description was set.
                if (IncludeBody)
                {
                    strWHERE = AddAndFilter(strWHERE, "tblTickets.strDescription", strDescription, true);
                }
                // The persons join is added when either responsible filter is set, before the
                // conditions on tblPersons are appended. Each join wraps the current FROM text in
                // parentheses, so with both joins it becomes ((tblTickets left join tblPersons
                // ...) left join tblTypes ...).
                if ((!String.IsNullOrEmpty(strResponsibleName)) || (!String.IsNullOrEmpty(strResponsibleEmail)))
                {
                    strFROM = "(" + strFROM + " " + strJOIN[0] + ")";
                }
                strWHERE = AddAndFilter(strWHERE, "tblPersons.strPersonName", strResponsibleName, true);
                strWHERE = AddAndFilter(strWHERE, "tblPersons.strEmail", strResponsibleEmail, true);
                if ((!String.IsNullOrEmpty(strProblemType)) || (!String.IsNullOrEmpty(strProblemCategory)))
                {
                    strFROM = "(" + strFROM + " " + strJOIN[1] + ")";
                }
                strWHERE = AddAndFilter(strWHERE, "tblTypes.strTypeDescription", strProblemType, true);
                strWHERE = AddAndFilter(strWHERE, "tblTypes.strCategory", strProblemCategory, true);
                // Created-date window from SetOpenedTimeRange, applied whether or not closed
                // tickets are wanted.
                if (bFindByTimeRange)
                {
                    //timerange filter
                    if (!String.IsNullOrEmpty(strWHERE))
                        strWHERE += " and ";
                    strWHERE += "(dteCreated>" + GetCorrectDateFormat(dteDateCreatedFrom) + ") and (dteCreated<" + GetCorrectDateFormat(dteDateCreatedTo) + ")";
                }
                // Limits results to tickets closed at or before _NextDate. Access2000 compares the
                // date directly. Other connections convert dteClosed with style 20 to 'yyyy-mm-dd
                // hh:mi:ss' text and compare strings, which orders correctly because the fields
                // run from year down to second.
                if (_IncludeNext)
                {
                    //timerange filter
                    if (!String.IsNullOrEmpty(strWHERE)) strWHERE += " and ";
                    if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.Access2000)
                    {
                        strWHERE += "(dteClosed <= " + GetCorrectDateFormat(_NextDate) + ")";
                    }
                    else {
                        strWHERE += "(convert(varchar(120),dteClosed,20) <= '" + _NextDate.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                    }
                }

                // Keeps only digits, commas, spaces and hyphens; for example '12,15;x' becomes
                // '12,15'. A null value gives an empty string, and no clause is added.
                string strSkipped = _strTicketsToBeSkipped == null ? "" : new string(_strTicketsToBeSkipped.Where(c => char.IsDigit(c) || c == ',' || c == ' ' || c == '-').ToArray());
                if (!string.IsNullOrEmpty(strSkipped))
                {
                    if (!String.IsNullOrEmpty(strWHERE)) strWHERE += " and ";
                    strWHERE += "intTicketID not in (" + strSkipped + ")";
                }
                // The closed-date window counts only while FindClosed is true; its condition is
                // wrapped in its own parentheses.
                if (bFindByClosedTimeRange && bFindClosed)
                {
                    //timerange filter
                    if (!String.IsNullOrEmpty(strWHERE))
                        strWHERE += " and ";
                    strWHERE += "(";
                    strWHERE += "(dteClosed>" + GetCorrectDateFormat(dteDateClosedFrom) + ") and (dteClosed<" + GetCorrectDateFormat(dteDateClosedTo) + ")";
                    strWHERE += ")";
                }
                //OR filters
                if (!String.IsNullOrEmpty(strSearchEverywhere))
                {
                    // Search-everywhere replaces FROM with both joins, whatever was built before,
                    // because the OR group reads tblPersons and tblTypes columns.
                    strFROM = " ((tblTickets " + strJOIN[0] + ") " + strJOIN[1] + ")";
                    if (!String.IsNullOrEmpty(strWHERE))
                    {
                        strWHERE += " and ";
                    }
                    strWHERE += "(";
                    // The first term passes false, so no ' or ' follows the opening parenthesis;
                    // each later term adds ' or ' because strWHERE is not empty by then. Unlike
                    // the ticket-id path, the id is matched with LIKE here.
                    strWHERE = AddOrFilter(strWHERE, "tblTickets.strTicketSubject", strSearchEverywhere, false);
                    strWHERE = AddOrFilter(strWHERE, "tblTickets.strTicketID", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblTickets.strCustomerName", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblTickets.strCustomerEmail", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblTickets.strCustomerCategory", strSearchEverywhere, true);
                    if (IncludeBody)
                    {
                        strWHERE = AddOrFilter(strWHERE, "tblTickets.strDescription", strSearchEverywhere, true);
                    }
                    strWHERE = AddOrFilter(strWHERE, "tblPersons.strPersonName", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblPersons.strEmail", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblTypes.strTypeDescription", strSearchEverywhere, true);
                    strWHERE = AddOrFilter(strWHERE, "tblTypes.strCategory", strSearchEverywhere, true);
                    strWHERE += ")";
                }
                // The general path always ends with ' from ' followed by the FROM text built
                // above, which may be nested joins.
                if (!bLimitResultsCount)
                {
                    strQuery = "select tblTickets.* from ";
                }
                else
                {
                    strQuery = "select top " + lLimitResultsCount + " tblTickets.* from ";
                }
                strQuery += strFROM;
                if (!String.IsNullOrEmpty(strWHERE))
                {
                    strQuery += " where " + strWHERE;
                }
                // Appended as given after a space, so the value must carry its own 'order by'
                // keyword.
                if (!String.IsNullOrEmpty(strSqlOrder))
                {
                    strQuery += " " + strSqlOrder;
                }
                return strQuery;
            }
            catch (Exception e)
            {
                bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false);
                return "";
            }
        }

        /// <summary>
        /// Turns a date into the literal form for the current connection by delegating to bs365
        /// helpers for Access2000 or SQL Server; any other type, or an exception, gives an empty
        /// string.
        /// </summary>
        private string GetCorrectDateFormat(DateTime dteDate)
        {
            try
            {
                string strDate = "";
                if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.Access2000)
                {
                    strDate = bs365.cCommonFunctions.GetAccessDateFormat(dteDate);
                }
                else if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                {
                    strDate = bs365.cCommonFunctions.GetSQLDateFormat(dteDate);
                }
                return strDate;
            }
            catch (Exception e)
            {
                bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false);
                return "";
            }
        }

        /// <summary>
        /// Appends one '(column like '%value%')' term, with an N prefix on the literal for every
        /// connection except Access2000. An empty or null value leaves strSQL unchanged. When
        /// bAddCondition is false or strSQL is empty, a single space is used instead of ' or ', so
        /// the first term of a group sits right after its '('.
        /// </summary>
        private string AddOrFilter(string strSQL,string strOption, string strValue,bool bAddCondition)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("AddOrFilter", "LORDEVOSyncLoader.cTicketfilter")) return "";
            try
            {
                if (!String.IsNullOrEmpty(strValue))
                {
                    // A '[' in a value that has no ']' becomes '[]' before the apostrophes are
                    // removed.
                    if (strValue.Contains("[") && !strValue.Contains("]"))
                    {
                        strValue = strValue.Replace("[", "[]");
                    }
                    if (!String.IsNullOrEmpty(strSQL) & bAddCondition)
                    {
                        strSQL += " or ";
                    }
                    else
                    {
                        strSQL += " ";
                    }
                    // Apostrophes are removed rather than doubled, so a search for "it's" matches
                    // "its".
                    strValue = strValue.Replace("'", "");
                    if (strValue.Contains("[") && !strValue.Contains("]"))
                    {
                        strValue = strValue.Replace("[", "");
                    }
                    if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.Access2000)
                    {
                        strSQL += "(" + strOption + " like '%" + strValue + "%')";
                    }
                    else
                    {
                        strSQL += "(" + strOption + " like N'%" + strValue + "%')";
                    }
                }
                return strSQL;
            }
            catch (Exception e)
            {
                bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false);
                return "";
            }
        }
        /// <summary>
        /// Appends one AND condition: LIKE with surrounding % when FindLike is true, otherwise
        /// exact equality. Apostrophes are removed from the value first. An empty or null value
        /// leaves strSQL unchanged, so unset filters add nothing. The first condition gets a
        /// leading space instead of ' and '.
        /// </summary>
        private string AddAndFilter(string strSQL, string strOption, string strValue,bool FindLike)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("AddAndFilter", "LORDEVOSyncLoader.cTicketfilter")) return "";
            try
            {
                if (!String.IsNullOrEmpty(strValue))
                {
                    if (!String.IsNullOrEmpty(strSQL))
                    {
                        strSQL += " and ";
                    }
                    else
                    {
                        strSQL += " ";
                    }
                    strValue = strValue.Replace("'", "");
                    if (FindLike)
                    {
                     // For SQL Server the literal carries an N prefix, so it is treated as Unicode
                     // text.
                     if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.Access2000)
                        {
                            strSQL += "(" + strOption + " like '%" + strValue + "%')";
                        }
                        else if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                        {
                            strSQL += "(" + strOption + " like N'%" + strValue + "%')";
                        }
                    }
                    else
                    {
                        // The equality branch is used by the ticket-id lookup, so the id must
                        // match the stored text exactly.
                        if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.Access2000)
                        {
                            strSQL += "(" + strOption + " = '" + strValue + "')";
                        }
                        else if (LORDEVOCommonCodes.cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == bs365.cConnectionInfo.DBConnectionType.SQLServer)
                        {
                            strSQL += "(" + strOption + " = N'" + strValue + "')";
                        }
                    }
                }
                return strSQL;
            }
            catch (Exception e)
            {
                bs365.cErrorHandling oErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), e, false);
                return "";
            }
        }
    }
}
