using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using bs365;



namespace KBaseCommonCodes
{
    /// <summary>
    /// Holds the type cache as a shared dictionary keyed by TypeID, with objTypeProp as an array
    /// copy used for JSON; ToArray and FromArray move data between the two. A type is named within
    /// its category, so lookups by name take the type and the category name.
    /// </summary>
    public class cTypes
    {
        public cType[] objTypeProp { get; set; }
        /// <summary>
        /// Constructing any instance replaces the shared dictionary with an empty one, as
        /// cCaterories does for the categories.
        /// </summary>
        public cTypes()
        {
            cCommonVariables.objDicType = new Dictionary<int, cType>();
        }
        /// <summary>
        /// Replaces the shared dictionary with the data layer's result; with no data layer the
        /// current contents stay as they are.
        /// </summary>
        public void FromDatabase()
        {
            if (cCommonFunctions.LogAndCheck("FromDatabase", "KBaseCommonCodes.cTypes", "", "") == false)
                return;

            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                    cCommonVariables.objDicType = cCommonVariables.ObjDataLayer.GetTypes();
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }
        /// <summary>
        /// The data layer's returned type is cached rather than the argument, so an id assigned on
        /// insert becomes the dictionary key.
        /// </summary>
        public void AddEditType(cType objType)
        {
            if (cCommonFunctions.LogAndCheck("AddEditType", "KBaseCommonCodes.cTypes", "", "") == false)
                return;

            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                    cType UpdatedType = cCommonVariables.ObjDataLayer.AddEditType(objType);
                    cCommonVariables.objDicType[UpdatedType.TypeID] = UpdatedType;
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        /// <summary>
        /// Copies the dictionary values into objTypeProp so the serializer writes an array instead
        /// of an int-keyed dictionary.
        /// </summary>
        public void ToArray()
        {
            if (cCommonFunctions.LogAndCheck("ToArray", "KBaseCommonCodes.cTypes", "", "") == false)
                return;

            try
            {
                objTypeProp = cCommonVariables.objDicType.Values.ToArray();
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        /// <summary>
        /// With an array present it rebuilds the dictionary from it; otherwise it fills the array
        /// from the dictionary.
        /// </summary>
        public void FromArray()
        {
            if (cCommonFunctions.LogAndCheck("FromArray", "KBaseCommonCodes.cTypes", "", "") == false)
                return;
            try
            {
                if (objTypeProp != null)
                {
                    cCommonVariables.objDicType = objTypeProp.ToDictionary(v => v.TypeID, v => v);
                }
                else
                {
                    objTypeProp = cCommonVariables.objDicType.Values.ToArray();
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        /// <summary>
        /// Case-insensitive match on the type name and on the name of its category; returns false
        /// when no entry matches or when the check fails.
        /// </summary>
        public bool IsTypeExists(string Type, string Category)
        {
            bool IsExists = false;
            if (cCommonFunctions.LogAndCheck("IsTypeExists", "KBaseCommonCodes.cTypes", "", "") == false)
                return IsExists;

            try
            {
                if (GetTypePropertyByName(Type, Category) != null)
                {
                    IsExists = true;
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

            return IsExists;
        }
        /// <summary>
        /// Returns the first entry whose name and category name match ignoring case, or null when
        /// the type name is null or empty or nothing matches.
        /// </summary>
        public cType GetTypePropertyByName(string Type, string Category)
        {
            cType objType = null;
            if (cCommonFunctions.LogAndCheck("GetTypePropertyByName", "KBaseCommonCodes.cTypes", "", "") == false)
                return objType;

            try
            {
                if (string.IsNullOrEmpty(Type) == false)
                {
                    foreach (KeyValuePair<int, cType> KeyValue in cCommonVariables.objDicType)
                    {
                        // An entry with a null name is passed over instead of ending the search.
                        if (KeyValue.Value.Type != null && KeyValue.Value.Type.ToLower() == Type.ToLower())
                        {
                            string strCategory = cCommonVariables.objCommonSettings.objCategories.FindCategoryNamefromID(KeyValue.Value.CategoryID);
                            if (strCategory.ToLower() == (Category ?? "").ToLower())
                            {
                                return KeyValue.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

            return objType;
        }

        /// <summary>
        /// Returns an empty string for an unknown id or a missing dictionary, never null.
        /// </summary>
        public string FindTypeNamefromID(int ID)
        {
            if (cCommonFunctions.LogAndCheck("FindTypeNamefromID", "KBaseCommonCodes.cTypes", "", "") == false)
                return "";

            try
            {
                if (cCommonVariables.objDicType != null && cCommonVariables.objDicType.ContainsKey(ID) == true)
                {
                    return cCommonVariables.objDicType[ID].Type;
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
