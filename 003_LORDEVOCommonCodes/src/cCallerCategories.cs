/*
 * Keeps a caller-category list keyed by category name and syncs it with storage through the shared
 * data layer. FromDatabase asks the data layer to fill the list. ToDatabase loads a fresh copy the
 * same way, then makes storage match the in-memory list by updating changed entries, inserting new
 * ones and deleting missing ones. IsCallerCategoryExist looks a name up ignoring case. When the
 * data layer object is null, loading and writing do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using bs365;
using LORDEVOCommonCodes;
using System.Web.Script.Serialization;

namespace LORDEVOCommonCodes
{
    public class cCallerCategories
    {
        /// <summary>
        /// Key is the category name; ToDatabase relies on each key matching its value's
        /// CallerCategory when it stores a new ID.
        /// </summary>
        public Dictionary<string, cCallerCategory> DicList { get; set; }
        public cCallerCategories()
        {
            DicList = new Dictionary<string, cCallerCategory>();
        }

        public void FromDatabase()
        {
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "PFHDCommonCodes.cCallerCategories", "", "")) return;
            try
            {
                if (cCommonVariables.objDataLayer != null)
                {
                    cCommonVariables.objDataLayer.GetCallersCategory(this);
                }
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
            }
        }
        //
        // Merge the list with database
        //
        public void ToDatabase()
        {
            // A separate instance holds the stored state, so DicList is compared against it
            // without being overwritten.
            cCallerCategories dicFromDatabase = new cCallerCategories();
            cCallerCategory objCC = null;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            if (!cCommonFunctions.LogAndCheck("ToDatabase", "PFHDCommonCodes.cCallerCategories", "", "")) return;
            try
            {
                dicFromDatabase.FromDatabase();
                if (DicList != null)
                {
                    foreach (KeyValuePair<string, cCallerCategory> pair in DicList)
                    {
                        if (dicFromDatabase.DicList.ContainsKey(pair.Key))
                        {
                            if (cCommonVariables.objDataLayer != null)
                            {
                                // Entries are compared by their JSON form, so an update is sent
                                // only when the ID or name differs.
                                string strDatabase = serializer.Serialize(dicFromDatabase.DicList[pair.Key]);
                                string strCurrent = serializer.Serialize(pair.Value);
                                if (strDatabase != strCurrent)
                                {
                                    cCommonVariables.objDataLayer.AddEditCallerCategory(pair.Value);
                                }
                            }
                        }
                        else
                        {
                            // A new entry is sent with ID 0, and the returned object's ID is
                            // copied back into the in-memory entry; changing a value's property
                            // does not alter the dictionary, so the loop can continue.
                            objCC = new cCallerCategory();
                            objCC.CallerCategory = pair.Value.CallerCategory;
                            objCC.ID = 0;
                            if (cCommonVariables.objDataLayer != null)
                            {
                                objCC = cCommonVariables.objDataLayer.AddEditCallerCategory(objCC);
                                if (objCC != null)
                                {
                                    DicList[pair.Value.CallerCategory].ID = objCC.ID;
                                }
                            }
                        }
                    }
                    // Stored categories whose key is absent from DicList are deleted by ID, so an
                    // empty DicList deletes every stored category. Keys compare with each
                    // dictionary's own comparer, which is case-sensitive for the one the
                    // constructor creates.
                    foreach (string key in dicFromDatabase.DicList.Keys)
                    {
                        if (!DicList.ContainsKey(key))
                        {
                            if (cCommonVariables.objDataLayer != null)
                            {
                                cCommonVariables.objDataLayer.DeleteCallerCategory(dicFromDatabase.DicList[key].ID);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
            }
        }

        /// <summary>
        /// Case-insensitive lookup by lowercasing both sides in a linear scan; a null name throws,
        /// is logged and gives false.
        /// </summary>
        public bool IsCallerCategoryExist(string CallerCategory)
        {
            if (!cCommonFunctions.LogAndCheck("IsCallerCategoryExist", "LORDEVOCommonCodes.cCallerCategories", "", "")) return false;
            try
            {
                foreach (KeyValuePair<string, cCallerCategory> pair in DicList)
                {
                    if (CallerCategory.ToLower() == pair.Key.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
                return false;
            }
        }
    }
    /// <summary>
    /// One category row: the stored ID, which ToDatabase sends as 0 for a new one, and its name.
    /// </summary>
    public class cCallerCategory
    {
        public int ID { get; set; }
        public string CallerCategory { get; set; }
    }
}
