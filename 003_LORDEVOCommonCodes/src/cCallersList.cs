/*
 * Holds a set of callers keyed by full name and loads it from newline-separated text, from the
 * shared data layer, or from a six-column string array. ToDatabase writes the set back by
 * comparing it with a fresh copy read from the database: it updates changed callers, adds new ones
 * and deletes database callers that are no longer in the set. The lookup methods answer either by
 * exact key on the dictionary or by a case-insensitive scan over every caller's Email, taking the
 * first match in enumeration order. Every public method first passes the LogAndCheck gate and
 * returns its default value when that gate fails. Caught exceptions go to cErrorHandling and are
 * not rethrown, so callers get an empty string, false or a partly filled list instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using bs365;
using System.Web.Script.Serialization;

namespace LORDEVOCommonCodes
{
    public class cCallersList
    {
        //Property To Dictionary
        public Dictionary<string, cCaller> DicList
        {
            get;
            set;
        }
        //Default Constructor
        public cCallersList()
        {
            // The constructor creates the dictionary with the default comparer, so lookups by key
            // are case-sensitive unless DicList is replaced through its public setter.
            DicList = new Dictionary<string, cCaller>();
        }
        //It Parses The Records From String To Dictionary
        public void FromString(string StringToParse)
        {
            // If LogAndCheck returns false the method does nothing and the current DicList is kept
            // as it is.
            if (!cCommonFunctions.LogAndCheck("FromString", "PFHDCommonCodes.cCallerList", "", "")) return;
            // The earlier contents are discarded before parsing begins, so an exception part way
            // through leaves only the callers parsed up to that point.
            DicList = new Dictionary<string, cCaller>();
            try
            {
                cCaller objCaller;
                // Splitting on the characters of Environment.NewLine rather than the whole string
                // turns "a\r\nb" into "a", "" and "b" on Windows, and the empty middle entry is
                // skipped below.
                string[] arrCallers = StringToParse.Split(Environment.NewLine.ToCharArray());
                // The loop runs to the upper bound, so the last split entry is parsed too; an
                // empty tail left by a closing newline is skipped below.
                for (int i = 0; i <= arrCallers.GetUpperBound(0); i++)
                {
                    if (!string.IsNullOrEmpty(arrCallers[i]))
                    {
                        objCaller = new cCaller();
                        // Each non-empty line is handed to cCaller.FromString, which fills the
                        // caller object from that one line.
                        objCaller.FromString(arrCallers[i]);
                        // When a FullName repeats, the first line keeps its entry and later lines
                        // with that name are dropped.
                        if (!DicList.ContainsKey(objCaller.FullName))
                        {
                            DicList.Add(objCaller.FullName, objCaller);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips this method's own frame and records file and line
                // information for the error report; the exception is swallowed here.
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
         }
        //It Fetches All Callers From DataBase & Add To Dictionary 
        public void FromDatabase()
        {
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "PFHDCommonCodes.cCallerList", "", "")) return;
            try
            {                
                // This instance is passed to the shared data layer's GetCallers to be filled.
                // DicList is not reset here first.
                cCommonVariables.objDataLayer.GetCallers(this);                
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }  
        }
        //It Fills Dictionary With Values From Array
        public void FromArray(string[,] varArray)
        {
            // Unlike FromString, FromArray adds to the existing dictionary rather than replacing
            // it.
            if (!cCommonFunctions.LogAndCheck("FromArray", "PFHDCommonCodes.cCallerList", "", "")) return;
            try
            {
                cCaller objCaller;
                string varKey;
                for (int i = 0; i < varArray.GetUpperBound(0); i++)
                {
                    // Column 0 holds the name and the dictionary key, followed by email,
                    // telephone, category, responsible and comment in columns 1 to 5. A row with
                    // an empty or null name is skipped.
                    varKey = varArray[i, 0];
                    if (!string.IsNullOrEmpty(varKey))
                    {
                        objCaller = new cCaller();
                        objCaller.FullName = varKey;
                        objCaller.Email = varArray[i, 1];
                        objCaller.Telephone = varArray[i, 2];
                        objCaller.Category = varArray[i, 3];
                        // The literal "..." in the responsible column is treated as no responsible
                        // and stored as an empty string.
                        if (varArray[i, 4] != "...")
                        {
                            objCaller.Responsible = varArray[i, 4];
                        }
                        else
                        {                            
                            objCaller.Responsible = "";
                        }
                        objCaller.Comment = varArray[i, 5];
                        // Callers loaded from an array always start with AutoEmail switched off.
                        objCaller.AutoEmail = false;
                        // A repeated name keeps the first row; later duplicates are skipped and
                        // the load goes on past them.
                        if (!DicList.ContainsKey(varKey))
                        {
                            DicList.Add(varKey, objCaller);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
        //It Clear Callers From Callers Database & Update/Add/Delete Callers To  Database
        public void ToDatabase()
        {
            // The comparison copy, the serializer and the working references are created before
            // the LogAndCheck gate, so they exist even when the method returns early.
            cCallersList objDataCallers = new cCallersList();
            cCaller objDataCaller = null;
            cCaller objLclCaller = null;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (!cCommonFunctions.LogAndCheck("ToDatabase", "PFHDCommonCodes.cCallerList", "", "")) return;
            try
            {
                // This fresh list is read from the database and is the baseline for deciding what
                // to add, update and delete. For example, with local {A, B} and database {B, C}, A
                // is added, B is written only if it differs, and C is deleted.
                objDataCallers.FromDatabase();
                //Statements To Check If Dictionary Contain Items
                if (DicList != null)
                {

                    foreach (KeyValuePair<string, cCaller> lclCaller in DicList)
                    {
                        // Looks the caller up again by its FullName. This gives the same entry as
                        // the loop value when the key equals FullName, as FromString and FromArray
                        // ensure.
                        objDataCaller = DicList[lclCaller.Value.FullName];
                        //Check If Callers Exit In DataBse
                        if (objDataCallers.DicList.ContainsKey(objDataCaller.FullName))
                        { 
                            //To Check For Difference Between Updated Value & Local Caller                            
                            if (cCommonVariables.objDataLayer != null)
                            {
                                // The database and local versions of the caller are compared as
                                // JSON strings, so a difference in any serialized property
                                // triggers a write and identical JSON skips it.
                                string json = serializer.Serialize(objDataCallers.DicList[objDataCaller.FullName]);
                                string json1 = serializer.Serialize(objDataCaller);
                                //To Updates Callers In Database From Updated Local Callers
                                if (json != json1)
                                {
                                    // Updates are sent only when the shared data layer exists. If
                                    // it is null, nothing is written and no error is raised.
                                    cCommonVariables.objDataLayer.AddEditCaller(objDataCaller);
                                }
                            }
                        }
                        //otherwise Add New Item In Database From Dictionary
                        else
                        {
                            
                            // A new caller is sent as a copy with ID set to 0 rather than as the
                            // local object, so the local entry's own ID is left unchanged.
                            objLclCaller = new cCaller();
                            objLclCaller.ID = 0;
                            objLclCaller.FullName = objDataCaller.FullName;
                            objLclCaller.Telephone = objDataCaller.Telephone;
                            objLclCaller.Email = objDataCaller.Email;
                            objLclCaller.Comment = objDataCaller.Comment;
                            objLclCaller.Category = objDataCaller.Category;
                            objLclCaller.Responsible = objDataCaller.Responsible;
                            objLclCaller.AutoEmail = objDataCaller.AutoEmail;
                            
                            if (cCommonVariables.objDataLayer != null)
                            {
                                cCommonVariables.objDataLayer.AddEditCaller(objLclCaller);
                            }
                        } 
                    }
                    //To Check Items Exit In Database & Delete If The Are No Longer Exit In Dictionary
                    if (objDataCallers.DicList != null)
                    {
                        // Second pass: every database caller whose FullName has no local key is
                        // deleted by its database ID.
                        foreach (string varKey in objDataCallers.DicList.Keys)
                        {
                            objDataCaller = objDataCallers.DicList[varKey];
                            if (!DicList.ContainsKey(objDataCaller.FullName))
                            {
                                //To Delete Callers Which No Longer Exits In Local Dictionary
                                if (cCommonVariables.objDataLayer != null)
                                {
                                    cCommonVariables.objDataLayer.DeleteCaller(objDataCaller.ID);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
            }
        }
        public string GetCommentFromCallerEmail(string CallerEmail)
        {
            // The email lookups scan DicList in order and return a field of the first caller whose
            // Email matches when both sides are lowercased. A null or empty email, no match, or an
            // empty list all give an empty string.
            if (!cCommonFunctions.LogAndCheck("GetCommentFromCallerEmail", "PFHDCommonCodes.cCallerList", "", ""))  return "";
            try
            {
                if (string.IsNullOrEmpty(CallerEmail))
                {
                    return "";
                }
                else
                {
                    string strcomment = "";
                    if (DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cCaller> obj in DicList)
                        {
                            // ToLower is called on each entry's Email, so a null Email on an entry
                            // reached before the match raises an exception, which the catch turns
                            // into an empty string.
                            if (obj.Value.Email.ToLower() == CallerEmail.ToLower())
                            {
                                strcomment = obj.Value.Comment;
                                break;
                            }
                        }
                    }
                    return strcomment;
                }
            }
            catch(Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }

        }

        public string GetDefaultCategoryFromCallerEmail(string CallerEmail)
        {
            // Same case-insensitive email scan, returning the first matching caller's Category.
            if (!cCommonFunctions.LogAndCheck("GetDefaultCategoryFromCallerEmail", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (string.IsNullOrEmpty(CallerEmail))
                {
                    return "";
                }
                else
                {
                    string category = "";
                    if (DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cCaller> obj in DicList)
                        {
                            if (obj.Value.Email.ToLower() == CallerEmail.ToLower())
                            {
                                category = obj.Value.Category;
                                break;
                            }
                        }
                    }
                    return category;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }

        public string GetDefaultPhoneFromCallerEmail(string CallerEmail)
        {
            // Same case-insensitive email scan, returning the first matching caller's Telephone.
            if (!cCommonFunctions.LogAndCheck("GetDefaultPhoneFromCallerEmail", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (string.IsNullOrEmpty(CallerEmail))
                {
                    return "";
                }
                else
                {
                    string phone = "";
                    if (DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cCaller> obj in DicList)
                        {
                            if (obj.Value.Email.ToLower() == CallerEmail.ToLower())
                            {
                                phone = obj.Value.Telephone;
                                break;
                            }
                        }
                    }
                    return phone;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }



        public string GetCallerFullNameFromCallerEmail(string CallerEmail)
        {
            // Same case-insensitive email scan, returning the first matching caller's FullName, so
            // it maps an email address back to the key used by the name-based lookups.
            if (!cCommonFunctions.LogAndCheck("GetCallerFullNameFromCallerEmail", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (string.IsNullOrEmpty(CallerEmail))
                {
                    return "";
                }
                else
                {
                    string Caller = "";
                    if (DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cCaller> obj in DicList)
                        {
                            if (obj.Value.Email.ToLower() == CallerEmail.ToLower())
                            {
                                Caller = obj.Value.FullName;
                                break;
                            }
                        }
                    }
                    return Caller;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }

        public string GetDefaultTechnicianNameFromCallerEmail(string CallerEmail)
        {
            // Same case-insensitive email scan, returning the first matching caller's Responsible.
            if (!cCommonFunctions.LogAndCheck("GetDefaultTechnicianNameFromCallerEmail", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (string.IsNullOrEmpty(CallerEmail))
                {
                    return "";
                }
                else
                {
                    string def_technician = "";
                    if (DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cCaller> obj in DicList)
                        {
                            if (obj.Value.Email.ToLower() == CallerEmail.ToLower())
                            {
                                def_technician = obj.Value.Responsible;
                                break;
                            }
                        }
                    }
                    return def_technician;
                }
            }
            catch
            {
                // This catch returns an empty string without creating a cErrorHandling report.
                return "";
            }
        }
        //It Returns Responsible For Selected Caller Name
        public string GetDefaultTechnicianName(string strCallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetDefaultTechnicianName", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (!string.IsNullOrEmpty(strCallerName))
                {
                    // The name-based lookups use the dictionary's own comparer, so case must match
                    // exactly, unlike IsCallerExist, which lowercases both sides.
                    if (DicList.ContainsKey(strCallerName))
                    {
                        // A null Responsible makes ToString throw, and the catch returns an empty
                        // string without an error report.
                        return DicList[strCallerName].Responsible.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }
        //It Returns Random Callers 
        public cCaller RandomCaller()
        {
            // A caller object is made even before the gate. The gate failure path returns null
            // instead, unlike the other fallbacks here, which return an object.
            cCaller objCaller = new cCaller();
            if (!cCommonFunctions.LogAndCheck("RandomCaller", "PFHDCommonCodes.cCallerList", "", "")) return null;
            int x;
            Random r = new Random();
            try
            {
                if (DicList.Count > 0)
                {
                    //It Will Return A Random Integer That Is Greater Than Or Equal To minValue 
                    //And Strictly Less Than maxValue
                    x = r.Next(0, DicList.Count);

                    if (x < 0)
                    {
                        x = 0;
                    }
                    // The index counts positions in the dictionary's enumeration order. For
                    // example, with Count 3, Next(0, 3) gives 0, 1 or 2, and ElementAtOrDefault
                    // picks that entry.
                    objCaller = DicList.ElementAtOrDefault(x).Value;
                }
                else
                {
                    // With an empty list, a placeholder caller with fixed sample values is
                    // returned, so the result is not null on this path.
                    objCaller.Category = "Test category";
                    objCaller.Comment = "No comment";
                    objCaller.Email = "test@helpdesk.example";
                    objCaller.Telephone = "+1 555 0100";
                    objCaller.FullName = "Sample Caller";
                    objCaller.Responsible = "";                              
                }
                return objCaller;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                // On an exception, a new empty cCaller is returned in place of any partly chosen
                // one.
                objCaller = new cCaller();
                return objCaller;
            }
        }
        //It Returns Default Category OF Selected Callers 
        public string GetDefaultCategory(string strCallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetDefaultCategory", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                if (!string.IsNullOrEmpty(strCallerName))
                {
                    // Exact-key lookup of Category. A null Category throws in ToString, and the
                    // catch returns an empty string.
                    if (DicList.ContainsKey(strCallerName))
                    {
                        return DicList[strCallerName].Category.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }
        //IT Returns Comments Of Selected Callers
        public string GetDefaultComment(string strCallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetDefaultComment", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                //If Passed Param Is Not Null Or Empty
                if (!string.IsNullOrEmpty(strCallerName))
                {
                    //If Dictionary Contains Key
                    if (DicList.ContainsKey(strCallerName))
                    {
                        //Statements To Check For Null Value
                        if (string.IsNullOrEmpty(DicList[strCallerName].Comment))
                        {
                           return "";
                        }
                        else
                        {
                            return DicList[strCallerName].Comment.ToString();
                        }
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }
        //It Returns Default Telephone No OF Selected Callers 
        public string GetDefaultTelephone(string strCallerName)
        {
            if (!cCommonFunctions.LogAndCheck("GetDefaultTelephone", "PFHDCommonCodes.cCallerList", "", "")) return "";
            try
            {
                //Statements To Check Param Is Not Empty
                if (!string.IsNullOrEmpty(strCallerName))
                {
                    //Statements To Check For Containing Key
                    if (DicList.ContainsKey(strCallerName))
                    {
                        // Exact-key lookup of Telephone. As with the other name lookups, a missing
                        // name or an empty argument gives an empty string.
                        return DicList[strCallerName].Telephone.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return "";
            }
        }
        /// <summary>
        /// Checks the keys without regard to case, so "ABC" matches a stored key "abc" even though
        /// DicList.ContainsKey would not.
        /// </summary>
        public bool IsCallerExist(string CallerName)
        {
            if (!cCommonFunctions.LogAndCheck("IsCallerExist", "LORDEVOCommonCodes.cCallerList", "", "")) return false;
            try
            {
                foreach (string varKey in DicList.Keys)
                {
                    // A null CallerName throws on ToLower, and the catch turns that into false.
                    if (CallerName.ToLower() == varKey.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true),ex,false);
                return false;
            }
        }
    }
}
