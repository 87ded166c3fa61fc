/*
 * Holds the work log entries of one ticket in a dictionary with string keys, and moves them
 * between a delimited text form and the tblWork table. ToString joins each entry's tab-separated
 * text, followed by ROWDEL, and FromString splits on ROWDEL to rebuild the entries. MinutesTotal
 * sums the minutes. WriteToDB appends only entries beyond the rows already stored for the ticket,
 * and ReadFromDB replaces the entries with the stored rows. Keys from FromString start at "0"
 * while keys from ReadFromDB start at "1".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using bs365;

namespace LORDEVOCommonCodes
{
    public class cWorkDescs
    {
        /// <summary>
        /// Used only as the working entry while FromString parses.
        /// </summary>
        private cWorkDescription objWorkDesc;
        /// <summary>
        /// A newline, four equals signs and a newline. ToString places it after every entry,
        /// including the last, so split text ends with an empty piece that FromString skips.
        /// </summary>
        private string ROWDEL = Environment.NewLine + "====" + Environment.NewLine;

        #region PROPERTIES

        public Dictionary<string, cWorkDescription> dicWorkDesc { get; set; }
        #endregion

        public cWorkDescs()
        {
            dicWorkDesc = new Dictionary<string, cWorkDescription>();
        }

        public override string ToString()
        {
            if (!cCommonFunctions.LogAndCheck("ToString", "LORDEVOCommonCodes.cWorkDescs")) return "";

            try
            {
                string strReturn = "";

                foreach (KeyValuePair<string, cWorkDescription> p in dicWorkDesc)
                {
                    strReturn = strReturn + p.Value.ToString() + ROWDEL;
                }

                return strReturn;
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }
        }

        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "LORDEVOCommonCodes.cWorkDescs")) return;

            try
            {
                // Null or empty input returns before the dictionary is replaced, so existing
                // entries stay.
                if (string.IsNullOrEmpty(StringToParse)) return;

                string[] strWorkDescs;
                Int32 icount = 0;
                dicWorkDesc = new Dictionary<string, cWorkDescription>();
                // ROWDEL is used as a regex pattern; it holds only newline characters and '=',
                // which have no special meaning in a pattern, so it matches literally. E.g. two
                // entries give three pieces, the last one empty.
                strWorkDescs = Regex.Split(StringToParse, ROWDEL);

                foreach (string s in strWorkDescs)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        objWorkDesc = new cWorkDescription();
                        objWorkDesc.FromString(s);

                        // Keys are consecutive counters "0", "1", … in input order, so duplicates
                        // cannot occur.
                        dicWorkDesc.Add(icount.ToString(), objWorkDesc);
                        icount = icount + 1;
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public Int32 MinutesTotal()
        {
            if (!cCommonFunctions.LogAndCheck("MinutesTotal", "LORDEVOCommonCodes.cWorkDescs")) return 0;

            try
            {
                Int32 icount = 0;

                foreach (KeyValuePair<string, cWorkDescription> p in dicWorkDesc)
                {
                    icount = icount + p.Value.Minutes;
                }

                return icount;
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
                return 0;
            }
        }

        /// <summary>
        /// Only appends: if tblWork already holds N rows for the ticket and the dictionary holds M
        /// entries, entries at enumeration positions N to M-1 are written through
        /// AddEditWorkDescription. E.g. 2 stored rows and 5 entries writes positions 2, 3 and 4.
        /// Equal counts, or fewer entries than rows, write nothing, and stored rows are never
        /// updated.
        /// </summary>
        public void WriteToDB(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("WriteToDB", "LORDEVOCommonCodes.cWorkDescs")) return;

            try
            {
                string strQuery = "";
                cWorkDescription objWork = null;

                if (dicWorkDesc.Count > 0)
                {
                    if (cCommonVariables.objDataLayer != null)
                    {

                        // A non-numeric ticket ID makes Convert.ToInt64 throw, which is logged;
                        // nothing is written unless the ticket exists in tblTickets.
                        strQuery = "Select * from tblTickets where intTicketID = " + Convert.ToInt64(strTicketID);
                        DataTable resultData = cCommonVariables.objDataLayer.GetLORDEVODataTable(strQuery);

                        if (resultData.Rows.Count > 0)
                        {
                            strQuery = "Select * from tblWork where intTicketID = " + Convert.ToInt64(strTicketID);
                            DataTable resultData2 = cCommonVariables.objDataLayer.GetLORDEVODataTable(strQuery);

                            if (resultData2.Rows.Count == dicWorkDesc.Count)
                            {

                            }
                            else
                            {
                                // The loop starts at the stored row count, so entries already
                                // matched by position to earlier rows are skipped.
                                for (int i = resultData2.Rows.Count; i < dicWorkDesc.Count; i++)
                                {
                                    try
                                    {
                                        objWork = dicWorkDesc.ElementAtOrDefault(i).Value;
                                    }
                                    catch { }
                                    if (objWork != null)
                                    {
                                        cCommonVariables.objDataLayer.AddEditWorkDescription(objWork, strTicketID);
                                    }
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Loads each tblWork row for the ticket into an entry, keyed "1" to "n" in row order. An
        /// empty or null ticket ID, or a missing data layer, does nothing.
        /// </summary>
        public void ReadFromDB(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("ReadFromDB", "LORDEVOCommonCodes.cWorkDescs")) return;

            try
            {
                string strQuery = "";

                if (cCommonVariables.objDataLayer != null)
                {
                    if (!string.IsNullOrEmpty(strTicketID))
                    {

                        strQuery = "Select * from tblWork where intTicketID = " + Convert.ToInt64(strTicketID);
                        DataTable resultData = cCommonVariables.objDataLayer.GetLORDEVODataTable(strQuery);

                        // The dictionary is replaced only when rows exist, so a ticket with no
                        // stored work keeps whatever entries were already held.
                        if (resultData.Rows.Count > 0)
                        {
                            dicWorkDesc = new Dictionary<string, cWorkDescription>();
                        }

                        for (int i = 0; i < resultData.Rows.Count; i++)
                        {
                            cWorkDescription cwork = new cWorkDescription();
                            cwork.User = resultData.Rows[i]["strPersonName"].ToString();
                            // A null minutes or date value makes the conversion throw; the handler
                            // logs it, and the rows loaded before it stay in the dictionary.
                            cwork.Minutes = Convert.ToInt32(resultData.Rows[i]["intMinutesWorked"]);
                            cwork.WorkDate = Convert.ToDateTime(resultData.Rows[i]["dteWorkedDate"]);
                            cwork.Description = resultData.Rows[i]["strWorkDescription"].ToString();
                            dicWorkDesc[(i + 1).ToString()] = cwork;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
    }
}
