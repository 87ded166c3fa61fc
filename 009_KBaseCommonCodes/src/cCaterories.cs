/*
 * Keeps the category cache in the shared cCommonVariables.objDicCategory dictionary, keyed by
 * CategoryID, in step with the data layer and with the objCategoryProp array. FromDatabase
 * replaces the cache wholesale. AddEditCategory and DeleteCategory change one entry, and only
 * after the data layer call returns. The lookup methods read the cache by ID or by
 * case-insensitive name. ToArray and FromArray copy between the dictionary and the array, which is
 * the only public property and so the form the class takes when serialized. Every public method
 * except the constructor first calls cCommonFunctions.LogAndCheck and returns early with a default
 * result when it answers false; exceptions go to cErrorHandling and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using bs365;



namespace KBaseCommonCodes
{
    public   class cCaterories
    {
        public cCategory[] objCategoryProp { get; set; }
        /// <summary>
        /// Constructing an instance discards whatever the shared cache held and leaves an empty
        /// dictionary, so a new instance needs FromDatabase or FromArray before lookups find
        /// anything.
        /// </summary>
        public cCaterories()
        {
            cCommonVariables.objDicCategory = new Dictionary<int, cCategory>();
        }
        /// <summary>
        /// When ObjDataLayer is null the cache is left as it is; otherwise it is replaced by the
        /// returned dictionary, not merged with it.
        /// </summary>
        public void FromDatabase()
        {
            if (cCommonFunctions.LogAndCheck("FromDatabase", "KBaseCommonCodes.cCaterories", "", "") == false)
                return;


            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                    cCommonVariables.objDicCategory = cCommonVariables.ObjDataLayer.GetCategories();
                }
                
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
       }
        public void AddEditCategory(cCategory objCategory)
        {
            if (cCommonFunctions.LogAndCheck("AddEditCategory", "KBaseCommonCodes.cCaterories", "", "") == false)
                return;

            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                   // The cache is keyed by the ID on the returned category, not on the argument,
                   // so the data layer's result decides which entry is added or replaced; the
                   // indexer adds a new key or overwrites an existing one.
                   cCategory UpdatedCategory= cCommonVariables.ObjDataLayer.AddEditCategory(objCategory);
                   cCommonVariables.objDicCategory[UpdatedCategory.CategoryID] = UpdatedCategory;
                }
             
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }
        public void DeleteCategory(cCategory objCategory)
        {
            if (cCommonFunctions.LogAndCheck("DeleteCategory", "KBaseCommonCodes.cCaterories", "", "") == false)
                return;

            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                    // The cached entry is removed only when the data layer reports success; a
                    // false result or an exception leaves the cache unchanged, and removing an
                    // absent ID does nothing.
                    if (cCommonVariables.ObjDataLayer.DeleteCategory(objCategory.CategoryID,objCategory.Category) == true)
                    {
                        cCommonVariables.objDicCategory.Remove(objCategory.CategoryID);
                    }
                                   
                }

            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }

        /// <summary>
        /// Snapshots the cache values into objCategoryProp in the dictionary's enumeration order;
        /// later cache changes are not reflected in the array until this runs again.
        /// </summary>
        public void ToArray()
        {
            if (cCommonFunctions.LogAndCheck("ToArray", "KBaseCommonCodes.cCaterories", "", "") == false)
                return;

            try
            {
                objCategoryProp = cCommonVariables.objDicCategory.Values.ToArray();
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        public void FromArray()
        {
            if (cCommonFunctions.LogAndCheck("FromArray", "KBaseCommonCodes.cCaterories", "", "") == false)
                return;
            try
            {
                if (objCategoryProp != null)
                {
                    // ToDictionary throws on a duplicate CategoryID, for example two entries with
                    // ID 5; the catch then reports it and the previous cache stays in place.
                    cCommonVariables.objDicCategory = objCategoryProp.ToDictionary(v => v.CategoryID, v => v);
                }
                else
                {
                    // With no array to load, the direction reverses and the array is filled from
                    // the cache.
                    objCategoryProp = cCommonVariables.objDicCategory.Values.ToArray();
                }

            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }
        public  bool IsCategoryExists(string Category)
        {
            bool IsExists = false;
            if (cCommonFunctions.LogAndCheck("IsCategoryExists", "KBaseCommonCodes.cCaterories", "", "") == false)
                return IsExists;

            try
            {
                foreach (KeyValuePair<int,cCategory> KeyValue in cCommonVariables.objDicCategory )
                {
                    // The per-entry catch skips an entry whose Category is null; a null argument
                    // makes every comparison throw, so the method returns false.
                    try
                    {
                        // Both sides are lowercased with the current culture before comparing, so
                        // "News" and "NEWS" match.
                        if (KeyValue.Value.Category.ToLower() == Category.ToLower())
                        {
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

            return IsExists;
        }
        public cCategory GetCategoryPropertyByName(string Category)
        {
            cCategory objCategory = null;
            if (cCommonFunctions.LogAndCheck("GetCategoryByName", "KBaseCommonCodes.cCaterories", "", "") == false)
                return objCategory;

            try
            {
                foreach (KeyValuePair<int, cCategory> KeyValue in cCommonVariables.objDicCategory)
                {
                    // A null or empty name never matches, so the loop ends and null is returned.
                    // Unlike IsCategoryExists, an entry with a null Category throws to the outer
                    // catch, which ends the search with null.
                    if (string.IsNullOrEmpty(Category) == false)
                    {
                        if (KeyValue.Value.Category.ToLower() == Category.ToLower())
                        {
                            return KeyValue.Value;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

            return objCategory;
        }

        public string FindCategoryNamefromID(int ID)
        {
            if (cCommonFunctions.LogAndCheck("FindCategoryNamefromID", "KBaseCommonCodes.cCaterories", "", "") == false)
                return "";

            try
            {
                // An empty string, not null, comes back when the cache is missing, when it has no
                // entry for ID, and on an exception.
                if (cCommonVariables.objDicCategory != null && cCommonVariables.objDicCategory.ContainsKey(ID) == true)
                {
                    return cCommonVariables.objDicCategory[ID].Category;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
                return "";
            }
        }

    }
}
