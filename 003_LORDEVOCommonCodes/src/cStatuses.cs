/*
 * Keeps a dictionary of statuses keyed by status name, loads it through the shared data layer and
 * writes it back by comparing against a fresh database load. FromDatabase fills DicList, numbers
 * the statuses in turn when none has a sequence above zero, then rebuilds the dictionary ordered
 * by sequence. ToDatabase loads a second copy of the stored statuses, adds or updates entries that
 * are missing or differ, and deletes stored statuses whose names are absent from DicList.
 * RandomStatus picks one name at random and IsStatusExist does a case-insensitive name lookup.
 * Each of these four methods returns early when cCommonFunctions.LogAndCheck returns false, and
 * passes exceptions to cErrorHandling instead of rethrowing them.
 */
using bs365;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web.Script.Serialization;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Collection of all statuses
    /// </summary>
    public class cStatuses
    {
        /// <summary>
        /// Getting or Setting all statuses keyed by status name
        /// </summary>
        public Dictionary<string, cStatus> DicList { get; set; }

        /// <summary>
        /// Constructor MultiObjectList intialization
        /// </summary>
        public cStatuses()
        {
            // Starting with an empty dictionary lets lookups and ToDatabase run before any load.
            this.DicList = new Dictionary<string, cStatus>();
        }

        /// <summary>
        /// Getting all statuses from the database
        /// </summary>
        public void FromDatabase()
        {
            // Log
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "LORDEVOCommonCode.cStatuses"))
                return;
            try
            {
                cCommonVariables.objDataLayer.GetStatus(this);

                // back fill sequence
                int seq = 0;
                // Finds the highest sequence; seq stays 0 when the dictionary is empty or every
                // sequence is zero or negative.
                foreach (cStatus o in this.DicList.Values)
                {
                    if (o.Sequence > seq)
                    {
                        seq = o.Sequence;
                    }
                }

                // Back fill only when no status has a positive sequence, e.g. three statuses all
                // at 0 become 1, 2 and 3 in dictionary enumeration order.
                if (seq == 0)
                {
                    foreach (cStatus o in this.DicList.Values)
                    {
                        seq = seq + 1;
                        o.Sequence = seq;
                    }
                }

                // reorder DicList
                this.DicList = (from k in this.DicList orderby k.Value.Sequence select k).ToDictionary(k => k.Key, k => k.Value);

            }
            catch (Exception ex)
            {
                // The exception goes to cErrorHandling with a trace that skips this method's own
                // frame; the method then returns normally, so DicList keeps whatever state it
                // reached.
                cErrorHandling objErrorHnadling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public void ToDatabase()
        {
            // Separate instance holding the database's current statuses for comparison; loading it
            // through FromDatabase also applies the sequence back fill and ordering to that copy.
            cStatuses objDBStatuses = new cStatuses();
            cStatus objStatus = null;
            cStatus objAddStatus = null;
            JavaScriptSerializer objsr = new JavaScriptSerializer();
            // Log
            if (!cCommonFunctions.LogAndCheck("ToDatabase", "LORDEVOCommonCode.cStatuses"))
                return;
            try
            {
                objDBStatuses.FromDatabase();

                if (this.DicList != null)
                {
                    // Add or Edit those in this.DicList
                    foreach (KeyValuePair<string, cStatus> k in this.DicList)
                    {
                        objStatus = this.DicList[k.Value.Status];
                        // Statuses are matched by name, not by ID, so a renamed status counts as a
                        // new one plus a deletion of the old name.
                        if (objDBStatuses.DicList.ContainsKey(objStatus.Status))
                        {
                            if (cCommonVariables.objDataLayer != null)
                            {
                                // Comparing the JSON forms means a change to any public property,
                                // including ID, Sequence, ColorCode or KanbanColumnCount, triggers
                                // AddEditStatus; identical ones cause no write.
                                string strDBObject = objsr.Serialize(objDBStatuses.DicList[objStatus.Status]);
                                string strObject = objsr.Serialize(objStatus);
                                if (strDBObject != strObject)
                                {
                                    cCommonVariables.objDataLayer.AddEditStatus(objStatus);
                                }
                            }
                        }
                        else
                        {
                            // A new status is sent as a copy with ID reset to 0, leaving the
                            // caller's object and its ID unchanged.
                            objAddStatus = new cStatus();
                            objAddStatus.Status = objStatus.Status;
                            objAddStatus.Sequence = objStatus.Sequence;
                            objAddStatus.ColorCode = objStatus.ColorCode;
                            objAddStatus.KanbanColumnCount = objStatus.KanbanColumnCount;
                            objAddStatus.ID = 0;

                            if (cCommonVariables.objDataLayer != null)
                            {
                                cCommonVariables.objDataLayer.AddEditStatus(objAddStatus);
                            }
                        }
                    }

                    // Delete those in the database but not in this.DicList
                    if (objDBStatuses.DicList != null)
                    {
                        // Stored statuses whose name key is not in DicList are deleted by their
                        // database ID; this key lookup is case-sensitive, unlike IsStatusExist.
                        foreach (string strstatus in objDBStatuses.DicList.Keys)
                        {
                            objStatus = objDBStatuses.DicList[strstatus];
                            if (!this.DicList.ContainsKey(objStatus.Status))
                            {
                                if (cCommonVariables.objDataLayer != null)
                                {
                                    cCommonVariables.objDataLayer.DeleteStatus(objStatus.ID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHnadling = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        public string RandomStatus()
        {
            // Log
            if (!cCommonFunctions.LogAndCheck("RandomStatus", "LORDEVOCommonCode.cStatuses"))
                return "";
            try
            {
                string strstatus = "";
                int intRandomPos = 0;
                // generate random number proporation to total count
                Random rnd = new Random();
                cStatus objStatus = new cStatus();

                if (this.DicList != null)
                {
                    if (this.DicList.Count > 0)
                    {
                        // Next with an exclusive upper bound yields 0 to Count-1, e.g. Count 4
                        // gives a position from 0 to 3.
                        intRandomPos = rnd.Next(0, this.DicList.Count);
                        if (intRandomPos < 0)
                        {
                            intRandomPos = 0;
                        }
                        // Position is taken in dictionary enumeration order, which after
                        // FromDatabase follows Sequence.
                        objStatus = this.DicList.ElementAtOrDefault(intRandomPos).Value;
                    }
                }

                if (objStatus != null)
                {
                    strstatus = objStatus.Status;

                }
                else
                {
                    // If table is empty return "" back
                    strstatus = "";
                }

                // return result back
                return strstatus;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHnadling = new cErrorHandling(new StackTrace(1, true), ex);
                // Any failure yields an empty string after the error is passed on.
                return "";
            }
        }

        /// <summary>
        /// Scans every key and lowercases both sides, so "Done" matches a key "DONE"; a null Status
        /// throws inside the try, and the method returns false.
        /// </summary>
        public Boolean IsStatusExist(string Status)
        {
            if (!cCommonFunctions.LogAndCheck("IsStatusExist", "LORDEVOCommonCodes.cStatuses"))
                return false;
            try
            {
                foreach (KeyValuePair<string, cStatus> kvp in this.DicList)
                {
                    if (Status.ToLower() == kvp.Key.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHnadling = new cErrorHandling(new StackTrace(1, true), ex);
                return false;
            }
        }

    }
}
