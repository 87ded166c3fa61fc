/*
 * Models one knowledge-base article and moves it between an Outlook post item and the shared data
 * layer. ReadFromOutlook fills the fields from the post's subject, HTML body and named user
 * properties, turning category and type names into IDs through the shared settings. SaveToOutlook
 * writes the fields back, turning the IDs into names again, and saves the post. SaveToDB hands the
 * article to the data layer and copies back its ID, creator and attachments. GetPostItem finds the
 * post in the shared KBase folder by its KBaseArticleID property, and DeletefromOutlook relies on
 * that lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.SharePoint.Client;
using Microsoft.Office.Interop.Outlook;
using System.Diagnostics;

namespace KBaseCommonCodes
{
    public class cArticle
    {
        /// <summary>
        /// Starts false, so a new article is not marked deleted until a caller sets the flag.
        /// </summary>
        private bool blnDeleted = false;
        private int intArticleID;
        private string strSubject;
        private int intCatID;
        private int intTypeID;
        /// <summary>
        /// Holds the post's HTML body. ReadFromOutlook fills it and SaveToOutlook trims it before
        /// writing it back.
        /// </summary>
        private string strHTMLBody;
        private string strCreatedBY;
        private DateTime dtCreatedDate;
        private DateTime dtModifiedDate;

        public int ArticleID
        {
            get { return intArticleID; }
            set { intArticleID = value; }
        }

        /// <summary>
        /// The getter replaces a null subject with an empty string and stores it, so callers and
        /// the Trim in SaveToOutlook never receive null.
        /// </summary>
        public string Subject
        {
            get
            {
                if (string.IsNullOrEmpty(strSubject))
                {
                    strSubject = "";
                }
                return strSubject;
            }
            set { strSubject = value; }
        }

        public int CategoryID
        {
            get { return intCatID; }
            set { intCatID = value; }
        }

        public int TypeID
        {
            get { return intTypeID; }
            set { intTypeID = value; }
        }

        /// <summary>
        /// Exposes the HTML body field. As with Subject, a null value is replaced and stored as an
        /// empty string on first read.
        /// </summary>
        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(strHTMLBody))
                {
                    strHTMLBody = "";
                }
                return strHTMLBody;
            }
            set { strHTMLBody = value; }
        }

        /// <summary>
        /// An empty creator is filled with the current user and kept on first read. SaveToOutlook
        /// writes the field directly, so this fallback applies only if something reads the property
        /// first.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                if (string.IsNullOrEmpty(strCreatedBY))
                {
                    strCreatedBY = bs365.cCommonFunctions.CurrentUser;
                }
                return strCreatedBY;
            }
            set { strCreatedBY = value; }
        }

        public DateTime CreatedDate
        {
            get { return dtCreatedDate; }
            set { dtCreatedDate = value; }
        }

        public DateTime ModifiedDate
        {
            get { return dtModifiedDate; }
            set { dtModifiedDate = value; }
        }

        public bool Deleted
        {
            get { return blnDeleted; }
            set { blnDeleted = value; }
        }

        /// <summary>
        /// Keyed by string. SaveToDB and GetAttachments replace the whole dictionary rather than
        /// merging into it.
        /// </summary>
        public Dictionary<string, bs365.cAttachment> Attachments { get; set; }

        /// <summary>
        /// Maps each custom property name to its display text. Yes/No properties are kept as the
        /// localized yes or no word, not as a bool.
        /// </summary>
        public Dictionary<string, string> objDicCustomsUserProperties { get; set; }

        /// <summary>
        /// Both dictionaries start empty so the loops and indexer writes in ReadFromOutlook and
        /// SaveToOutlook never see null on a new article.
        /// </summary>
        public cArticle()
        {
            Attachments = new Dictionary<string, bs365.cAttachment>();
            objDicCustomsUserProperties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Finds the post through GetPostItem using the current ArticleID. If no post matches, or
        /// the folder is not set, nothing is deleted.
        /// </summary>
        public void DeletefromOutlook()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("DeletefromOutlook", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                _PostItem objOLPostDelete;
                objOLPostDelete = GetPostItem();
                if (objOLPostDelete != null)
                {
                    objOLPostDelete.Delete();
                    // Releases the COM reference once the post is deleted, because the wrapper is
                    // not used again.
                    Marshal.ReleaseComObject(objOLPostDelete);
                }
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Overwrites the subject, body, IDs, creator, created date and custom values from the
        /// given post. Category and type become 0 when their names are unknown.
        /// </summary>
        public void ReadFromOutlook(_PostItem objOLPost)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("ReadFromOutlook", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                strSubject = objOLPost.Subject;

                var repdemption = new bs365.cRedemption();

                if (String.IsNullOrEmpty(strSubject))
                {
                    strSubject = "";
                }

                // Reads the body through the Redemption safe wrapper when one is returned, and
                // falls back to the post's own HTMLBody when it is null.
                dynamic safeObject = repdemption.GetSafeItem(objOLPost);

                string htmlbody = "";

                if (safeObject != null)
                {
                    htmlbody = safeObject.HTMLBody;
                }
                else
                {
                    htmlbody = objOLPost.HTMLBody;
                }

                // Cleanup runs only on a non-empty body. A null or empty body is stored as an
                // empty string.
                if (!(string.IsNullOrEmpty(htmlbody)))
                {
                    htmlbody = bs365.cCommonFunctions.RemoveTempVectorInlineCode(htmlbody);
                }
                else
                {
                    htmlbody = "";
                }

                strHTMLBody = htmlbody;

                var objOutlookCode = new bs365.cOutlookCode();
                // Read as a number with default 0, so a post that lacks the property gives ID 0,
                // which CreateUniqueAndgetAttachments treats as a new article.
                intArticleID = Convert.ToInt32(objOutlookCode.getOutlookItemUserPropety(objOLPost, "KBaseArticleID", 0, OlUserPropertyType.olNumber));
                string categoryname = objOutlookCode.getOutlookItemUserPropety(objOLPost, "KBaseCategory", "", OlUserPropertyType.olText);
                // Reset before the lookup so a missing or unknown category name leaves 0 rather
                // than a value from an earlier read.
                intCatID = 0;
                cCategory objCategory = cCommonVariables.objCommonSettings.objCategories.GetCategoryPropertyByName(categoryname);
                if (objCategory != null)
                {
                    intCatID = objCategory.CategoryID;
                }

                string typename = objOutlookCode.getOutlookItemUserPropety(objOLPost, "KBaseType", "", OlUserPropertyType.olText);
                intTypeID = 0;
                // The type lookup also takes the category name, so the same type name can resolve
                // differently under different categories.
                cType objType = cCommonVariables.objCommonSettings.objTypes.GetTypePropertyByName(typename, categoryname);
                if (objType != null)
                {
                    intTypeID = objType.TypeID;
                }

                strCreatedBY = objOutlookCode.getOutlookItemUserPropety(objOLPost, "KBaseCreatedBy", "", OlUserPropertyType.olText);
                // A post with no created-date property gets the current time.
                dtCreatedDate = objOutlookCode.getOutlookItemUserPropety(objOLPost, "KBaseCreatedDate", DateTime.Now, OlUserPropertyType.olDateTime);

                // Walks the global definitions, which map each property name to its kind. Example:
                // a "Reviewed" entry of kind "Yes/No" whose post value is true stores LNGYES under
                // "Reviewed". A kind other than "Yes/No" or "Text" stores an empty string.
                if (cCommonVariables.objDicCustomsUserProperties != null)
                {
                    foreach (var customuserproperty in cCommonVariables.objDicCustomsUserProperties)
                    {
                        string value = "";
                        if (customuserproperty.Value == "Yes/No")
                        {
                            var customuservalue = false;
                            customuservalue = objOutlookCode.getOutlookItemUserPropety(objOLPost, customuserproperty.Key, false, OlUserPropertyType.olYesNo);
                            if (customuservalue)
                            {
                                value = cCommonVariables.objLang.LNGYES;
                            }
                            else
                            {
                                value = cCommonVariables.objLang.LNGNO;
                            }
                        }
                        else if (customuserproperty.Value == "Text")
                        {
                            value = objOutlookCode.getOutlookItemUserPropety(objOLPost, customuserproperty.Key, "", OlUserPropertyType.olText);
                        }

                        objDicCustomsUserProperties[customuserproperty.Key] = value;  //adds new key or override existing key, never crash
                    }
                }
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// With a null post, a new IPM.Post is created in the shared KBase folder. If that fails,
        /// the user sees a permission message and nothing is saved.
        /// </summary>
        public void SaveToOutlook(_PostItem objOLPost)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SaveToOutlook", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                if (objOLPost == null)
                {
                    try
                    {
                        objOLPost = cCommonVariables.KBaseMAPIFolder.Items.Add("IPM.Post");
                    }
                    catch
                    {
                        bs365.cCommonFunctions.ShowMessageBox("You don't seem to have permission to save the ticket." + Environment.NewLine + "Please ask the folder owner to give you at least editor permission.", MessageBoxButtons.OK);
                        return;
                    }
                }

                // Goes through the Subject property so a null subject becomes an empty string
                // before Trim.
                objOLPost.Subject = Subject.Trim();
                // The body is written only when non-empty, so an empty body leaves the post's
                // existing HTML in place.
                if (!(string.IsNullOrEmpty(strHTMLBody)))
                {
                    strHTMLBody = strHTMLBody.Trim();
                    objOLPost.HTMLBody = strHTMLBody;
                }

                var objOutlookCode = new bs365.cOutlookCode();
                // Writes the ID, creator and created date, then stores category and type as names,
                // which ReadFromOutlook turns back into IDs.
                objOutlookCode.setOutlookItemUserPrperty(objOLPost, "KBaseArticleID", intArticleID, OlUserPropertyType.olNumber);
                objOutlookCode.setOutlookItemUserPrperty(objOLPost, "KBaseCreatedBy", strCreatedBY, OlUserPropertyType.olText);
                objOutlookCode.setOutlookItemUserPrperty(objOLPost, "KBaseCreatedDate", dtCreatedDate, OlUserPropertyType.olDateTime);
                SetSettingsValuesinUserProperty(objOutlookCode, objOLPost, intCatID, intTypeID);

                if (objDicCustomsUserProperties != null)
                {
                    // Each stored value takes its kind from the global definitions. A key with no
                    // definition gets an empty kind and is not written.
                    foreach (string key in objDicCustomsUserProperties.Keys)
                    {
                        string type = "";
                        if (cCommonVariables.objDicCustomsUserProperties.ContainsKey(key))
                        {
                            type = cCommonVariables.objDicCustomsUserProperties[key];
                        }

                        if (type == "Yes/No")
                        {
                            bool uservalue = false;
                            // Only an exact match with the localized yes word saves true. Any
                            // other text, including an empty string, saves false.
                            if (objDicCustomsUserProperties[key] == cCommonVariables.objLang.LNGYES)
                            {
                                uservalue = true;
                            }
                            objOutlookCode.setOutlookItemUserPrperty(objOLPost, key, uservalue, OlUserPropertyType.olYesNo);
                        }
                        else if (type == "Text")
                        {
                            objOutlookCode.setOutlookItemUserPrperty(objOLPost, key, objDicCustomsUserProperties[key], OlUserPropertyType.olText);
                        }
                    }
                }

                // A failed save is reported through the error handler, so the unsaved post is not
                // passed over silently.
                try
                {
                    objOLPost.Save();
                }
                catch (System.Exception ex)
                {
                    var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
                }
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Does nothing when no data layer is set. Otherwise it copies back only the ID, creator
        /// and attachments from the returned article and keeps the other fields as they are here.
        /// </summary>
        public void SaveToDB(string strTempPath, bool ReturnBlankBody)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SaveToDB", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                if (cCommonVariables.ObjDataLayer != null)
                {
                    var objArticle = cCommonVariables.ObjDataLayer.AddEditArticle(this, strTempPath, ReturnBlankBody);
                    intArticleID = objArticle.ArticleID;
                    strCreatedBY = objArticle.CreatedBy;
                    Attachments = objArticle.Attachments;
                }
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Returns null when the folder is not set, when no post matches, or when the search
        /// throws.
        /// </summary>
        public _PostItem GetPostItem()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetPostItem", "KBaseCommonCodes.cArticle", "", "")) return null;
            try
            {
                _PostItem objOLPost = null;
                if (cCommonVariables.KBaseMAPIFolder != null)
                {
                    // For ID 42 the filter reads [KBaseArticleID] ='42'. The Outlook Items.Find
                    // call returns only the first matching post.
                    objOLPost = cCommonVariables.KBaseMAPIFolder.Items.Find("[KBaseArticleID] ='" + intArticleID + "'");
                }
                return objOLPost;
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Takes the IDs as arguments rather than reading the fields, turns each into its name
        /// through the shared settings, and writes both names as text properties.
        /// </summary>
        public void SetSettingsValuesinUserProperty(bs365.cOutlookCode objOLUserPro, _PostItem objOLPost, int CategoryID, int TypeID)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetSettingsValuesinUserProperty", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                objOLUserPro.setOutlookItemUserPrperty(objOLPost, "KBaseCategory", cCommonVariables.objCommonSettings.objCategories.FindCategoryNamefromID(CategoryID), OlUserPropertyType.olText);
                objOLUserPro.setOutlookItemUserPrperty(objOLPost, "KBaseType", cCommonVariables.objCommonSettings.objTypes.FindTypeNamefromID(TypeID), OlUserPropertyType.olText);
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Reads the post's attachments into a folder named after the given ID and replaces
        /// Attachments with the result.
        /// </summary>
        public void GetAttachments(_PostItem objPost, string ID)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetAttachments", "KBaseCommonCodes.cArticle", "", "")) return;
            try
            {
                var objRedem = new bs365.cRedemption();
                string strFolder;
                // Network connections use the path that NetworkPath returns for "KBase.mdb"; any
                // other connection type uses the local KBase application folder.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.Network)
                {
                    strFolder = cCommonVariables.objCommonSettings.objConnectionInfo.NetworkPath("KBase.mdb");
                }
                else
                {
                    strFolder = bs365.cCommonFunctions.getAppFolderPath("KBase");
                }

                string strFilePath = "";
                // Example: an ID of "KBase123456" gives the KBase123456 folder under the chosen
                // base path.
                strFilePath = System.IO.Path.Combine(strFolder, ID.ToString());

                Attachments = objRedem.getAttachments(objPost, strFilePath);
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Saves the post first, then loads its attachments. Returns the new random ID for a new
        /// article, or an empty string for an existing one or on error.
        /// </summary>
        public string CreateUniqueAndgetAttachments(_PostItem objPostItem)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CreateUniqueAndgetAttachments", "KBaseCommonCodes.cArticle", "", "")) return "";
            try
            {
                string strNewRandomID = "";
                SaveToOutlook(objPostItem);
                if (intArticleID == 0)
                {
                    // Add random number so that user can add multiple attachments
                    var objOUserPro = new bs365.cOutlookCode();
                    // Produces "KBase" followed by the six-digit random value. This text also
                    // names the attachment folder below.
                    strNewRandomID = "KBase" + bs365.cCommonFunctions.GetNew6DigitRandom();
                    objOUserPro.setOutlookItemUserPrperty(objPostItem, "KBaseNewItem", strNewRandomID, OlUserPropertyType.olText, true);
                    objPostItem.Save();
                }

                // A new article has no database ID yet, so the random ID names its attachment
                // folder and the current user is recorded as the creator.
                if (intArticleID == 0)
                {
                    strCreatedBY = bs365.cCommonFunctions.CurrentUser;
                    GetAttachments(objPostItem, strNewRandomID);
                }
                else
                {
                    GetAttachments(objPostItem, intArticleID.ToString());
                }
                // Saves again so any post changes made while loading the attachments are stored.
                objPostItem.Save();
                return strNewRandomID;
            }
            catch (System.Exception ex)
            {
                var objError = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }
    }
}
