using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client;
using SP = Microsoft.SharePoint.Client;
using bs365;

namespace KBaseCommonCodes
{
    /// <summary>
    /// SharePoint functions for the knowledge base lists: reading an article item.
    /// </summary>
    public partial class cSharePointFunctions
    {
        #region Article
        /// <summary>
        /// Returns the article object of an item of the articles list: ID, subject, description,
        /// category and type lookups, author, dates and the custom fields known to the settings.
        /// Attachments are not read here.
        /// </summary>
        /// <param name="item">SP article item</param>
        /// <returns>returns article</returns>
        private cArticle GetArticleProperties(SP.ListItem item)
        {
            cArticle objArticleCls = new cArticle();

            if (!cCommonFunctions.LogAndCheck("GetArticleProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {
                objArticleCls.ArticleID = Convert.ToInt32(item["ID"]);
                objArticleCls.Subject = Convert.ToString(item["Title"]);
                try
                {
                    objArticleCls.Description = item[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGDESCRIPTION]].ToString();
                }
                catch { objArticleCls.Description = ""; }

                // The category and type columns are lookups; their ids are the article's ids.
                FieldLookupValue objCategoryLookup = (FieldLookupValue)item[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGKBCATEGORY]];
                if (objCategoryLookup != null)
                {
                    objArticleCls.CategoryID = objCategoryLookup.LookupId;
                }
                FieldLookupValue objTypeLookup = (FieldLookupValue)item[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGKBTYPE]];
                if (objTypeLookup != null)
                {
                    objArticleCls.TypeID = objTypeLookup.LookupId;
                }

                FieldUserValue objAuthor = item["Author"] as FieldUserValue;
                if (objAuthor != null && objAuthor.LookupValue != null)
                {
                    objArticleCls.CreatedBy = objAuthor.LookupValue;
                }
                if (item["Created"] != null)
                {
                    objArticleCls.CreatedDate = DateTime.Parse(item["Created"].ToString()).ToLocalTime();
                }
                if (item["Modified"] != null)
                {
                    objArticleCls.ModifiedDate = DateTime.Parse(item["Modified"].ToString()).ToLocalTime();
                }

                // Custom fields are read by the internal name of their column; Yes/No columns give
                // the localized yes or no text, as SetArticleProperties expects them back.
                if (cCommonVariables.objDicCustomsUserProperties != null)
                {
                    foreach (KeyValuePair<string, string> kvp in cCommonVariables.objDicCustomsUserProperties)
                    {
                        string strValue = "";
                        object objValue = null;
                        // A missing column or an empty value reads as no, or as an empty text.
                        try
                        {
                            objValue = item[cCommonVariables.objCommonSettings.objDicInternalArticleName[kvp.Key]];
                        }
                        catch { objValue = null; }

                        if (kvp.Value == "Yes/No")
                        {
                            bool blnValue = false;
                            try
                            {
                                if (objValue != null)
                                {
                                    blnValue = Convert.ToBoolean(objValue);
                                }
                            }
                            catch { blnValue = false; }
                            strValue = blnValue ? cCommonVariables.objLang.LNGYES : cCommonVariables.objLang.LNGNO;
                        }
                        else if (objValue != null)
                        {
                            strValue = objValue.ToString();
                        }
                        objArticleCls.objDicCustomsUserProperties[kvp.Key] = strValue;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objArticleCls;
        }
        #endregion
    }
}
