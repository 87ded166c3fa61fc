/*
 * Creates and keeps up four SharePoint lists for a knowledge base (categories, types, articles and
 * a hidden settings list) through the client object model, and converts their items to and from
 * cCategory, cType and cArticle objects. CreateCategorySPList stores the category list in a field
 * and CreateTypeSPList stores the type list; the type list's lookup needs the category list, and
 * the article list's lookups need both, so the three must run in that order on the same instance.
 * Reads and writes resolve field internal names through dictionaries in
 * cCommonVariables.objCommonSettings, keyed by the localized display names held in objSPLang.
 * Add/edit methods treat an ID of 0 as a new item, and the sync methods compare a change token
 * kept in the registry with the list's current changes. Almost every public method first calls
 * cCommonFunctions.LogAndCheck, hands any exception to cErrorHandling and then returns a default
 * value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Client;
using SP = Microsoft.SharePoint.Client;
using System.Diagnostics;
using System.Windows.Forms;
using bs365;

namespace KBaseCommonCodes
{
    /// <summary>
    /// SharePoint functions for the knowledge base lists
    /// </summary>
    public partial class cSharePointFunctions
    {
        #region "Private Variables"
        /// <summary>
        /// Helper that performs list and field creation, item queries, single-item reads and
        /// deletes on behalf of this class.
        /// </summary>
        private cSharePointHelper objSPHelper;
        /// <summary>
        /// Client context shared by every call; queued Load, Update and AddItem operations only
        /// reach the server at the next ExecuteQuery on it.
        /// </summary>
        private ClientContext context;
        /// <summary>
        /// Localized strings built in the constructor; its LNG values serve both as display names
        /// for new fields and as keys into the internal-name dictionaries.
        /// </summary>
        private cLangConstants objSPLang;
        /// <summary>
        /// Set only by CreateTypeSPList; CreateArticleSPList reads its Id for the type lookup, so
        /// it is null until the type list has been created on this instance.
        /// </summary>
        private SP.List TypeList;
        /// <summary>
        /// Set only by CreateCategorySPList; both CreateTypeSPList and CreateArticleSPList read its
        /// Id for their category lookups.
        /// </summary>
        private SP.List CategoryList;
        /// <summary>
        /// Attachment helper passed in by the caller, used for attachment reads, deletes and body
        /// rewriting on the articles list.
        /// </summary>
        private cSPAttachment ObjSPAttachment;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Inits new object of cSharePointFunctions type
        /// </summary>
        /// <param name="_context">SharePoint context</param>
        /// <param name="_objSpHelper">SharePoint helper object</param>
        /// <param name="_ObjSPAttachment">SharePoint attachment object</param>
        public cSharePointFunctions(ClientContext _context, cSharePointHelper _objSpHelper, cSPAttachment _ObjSPAttachment)
        {
            objSPHelper = _objSpHelper;
            context = _context;
            ObjSPAttachment = _ObjSPAttachment;
            // Language constants are chosen from the KB resource and the site's language as
            // reported by the helper, so field names follow the SharePoint site language.
            objSPLang = new cLangConstants(KBaseCommonCodes.Properties.Resources.KB.ToString(), _objSpHelper.GetSharePointLanguage());
        }
        #endregion
        #region CreateSPList
        /// <summary>
        /// This routine is to create category list
        /// </summary>
        /// <returns></returns>
        public bool CreateCategorySPList()
        {
            // When LogAndCheck returns false the method returns false at once and makes no
            // SharePoint call.
            if (!cCommonFunctions.LogAndCheck("CreateCategorySPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            bool blnreturn = false;
            try
            {
                bool blnListAlreadyExist = false;

                // The [PRODUCT] placeholder in the localized description is replaced with the
                // product name; the list is kept in CategoryList for the later lookup fields, and
                // blnListAlreadyExist reports whether it was already there.
                CategoryList = objSPHelper.CreateSPlist("KBase Categories", objSPLang.LNGSPLISTDESC.Replace("[PRODUCT]", cCommonFunctions.ProductName), 100, false, ref blnListAlreadyExist);
                FieldCollection fieldsColl = CategoryList.Fields;
                // Load only queues the field collection; the fields are fetched at the next
                // ExecuteQuery on this context.
                context.Load(fieldsColl);
                string[] strinternalname = { objSPLang.LNGDESCRIPTION };
                Dictionary<int, string> dicExistingField = new Dictionary<int, string>();
                // Gets the subset of the named fields already on the list, so a second run against
                // an existing list does not add the Description column again.
                dicExistingField = objSPHelper.CheckExistingFieldArray(CategoryList, strinternalname);
                // The built-in Title column is renamed to the localized category label.
                Field objFieldTitle = objSPHelper.ChangeField(fieldsColl, "Title", objSPLang.LNGKBCATEGORY, true, true);
                Field objFieldDIn = null;

                // Description is added only when CheckExistingFieldArray did not report it, and is
                // placed in the default view.
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGDESCRIPTION))
                {
                    objFieldDIn = objSPHelper.AddNoteField(CategoryList, false, false, "Description", objSPLang.LNGDESCRIPTION, true, true, true, AddFieldOptions.AddFieldToDefaultView);
                }

                // objFieldDIn stays null when the field already existed, so no extra round trip is
                // made in that case.
                if (objFieldDIn != null)
                {
                    objFieldDIn.Update();
                    context.ExecuteQuery();
                }
                // True whenever no exception was thrown, including the case where the list and its
                // fields already existed.
                blnreturn = true;

            }
            catch (Exception ex)
            {
                // StackTrace(1, true) starts at the caller's frame and includes file and line data
                // for the error handler; the handler object itself is not used further.
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                blnreturn = false;
            }
            return blnreturn;
        }
        /// <summary>
        /// This routine is to create types list
        /// </summary>
        /// <returns></returns>
        public bool CreateTypeSPList()
        {
            // Returns false without touching SharePoint when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("CreateTypeSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            bool blnreturn = false;
            try
            {
                bool blnListAlreadyExist = false;

                // The new or existing list is kept in TypeList so CreateArticleSPList can point
                // its type lookup at it.
                TypeList = objSPHelper.CreateSPlist("KBase Types", objSPLang.LNGSPLISTDESC.Replace("[PRODUCT]", cCommonFunctions.ProductName), 100, false, ref blnListAlreadyExist);
                FieldCollection fieldsColl = TypeList.Fields;
                context.Load(fieldsColl);
                // Both the category lookup and the description are checked, so rerunning skips
                // either column that is already present.
                string[] strinternalname = { objSPLang.LNGKBCATEGORY, objSPLang.LNGDESCRIPTION };
                Dictionary<int, string> dicExistingField = new Dictionary<int, string>();
                dicExistingField = objSPHelper.CheckExistingFieldArray(TypeList, strinternalname);
                // Title is renamed to the localized type label.
                Field objFieldTitle = objSPHelper.ChangeField(fieldsColl, "Title", objSPLang.LNGKBTYPE, false, true);
                Field objFieldDIn = null;

                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGDESCRIPTION))
                {
                    // Description is a note field added to the default view when missing.
                    objFieldDIn = objSPHelper.AddNoteField(TypeList, false, false, "Description", objSPLang.LNGDESCRIPTION, true, true, true, AddFieldOptions.AddFieldToDefaultView);
                }
                // The category lookup reads CategoryList.Id, so CreateCategorySPList must have run
                // first on this instance; otherwise the null field throws and the method returns
                // false.
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGKBCATEGORY))
                {
                    // Lookup shows the category's Title and is created with Restrict as its delete
                    // behaviour.
                    objFieldDIn = objSPHelper.AddLookupField(TypeList, CategoryList.Id.ToString(), objSPLang.LNGKBCATEGORY, true, false, cSharePointHelper.LookDeleteType.Restrict, "Title", "Category", "Category", true, AddFieldOptions.AddFieldToDefaultView);
                }
                // objFieldDIn holds whichever field was added last; one Update and ExecuteQuery is
                // sent when at least one field was added.
                if (objFieldDIn != null)
                {
                    objFieldDIn.Update();
                    context.ExecuteQuery();
                }
                // True on any run that did not throw.
                blnreturn = true;

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                blnreturn = false;
            }
            return blnreturn;
        }
        /// <summary>
        /// This routine is to create articles list
        /// </summary>
        /// <returns></returns>
        public bool CreateArticleSPList()
        {

            // LogAndCheck gate; a refusal returns false with no list created.
            if (!cCommonFunctions.LogAndCheck("CreateArticleSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            bool blnreturn = false;
            try
            {
                bool blnListAlreadyExist = false;

                // Same description text as the other lists; the fourth argument is true here,
                // unlike the category, type and settings lists.
                SP.List objList = objSPHelper.CreateSPlist("KBase Articles", objSPLang.LNGSPLISTDESC.Replace("[PRODUCT]", cCommonFunctions.ProductName), 100, true, ref blnListAlreadyExist);
                FieldCollection fieldsColl = objList.Fields;
                context.Load(fieldsColl);
                // Checks description, category and type together so only missing columns are
                // added.
                string[] strinternalname = { objSPLang.LNGDESCRIPTION, objSPLang.LNGKBCATEGORY, objSPLang.LNGKBTYPE };
                Dictionary<int, string> dicExistingField = new Dictionary<int, string>();
                dicExistingField = objSPHelper.CheckExistingFieldArray(objList, strinternalname);
                // Title becomes the localized subject label.
                Field objFieldTitle = objSPHelper.ChangeField(fieldsColl, "Title", objSPLang.LNGSUBJECT, false, true);
                Field objFieldDIn = null;
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGDESCRIPTION))
                {
                    // Unlike the other two lists, Description uses AddFieldOptions.DefaultValue
                    // and is not put in the default view; the view is rebuilt below without it.
                    objFieldDIn = objSPHelper.AddNoteField(objList, false, false, "Description", objSPLang.LNGDESCRIPTION, true, true, false, AddFieldOptions.DefaultValue);
                }
                // These stay empty when the matching lookup already existed; they are filled only
                // from fields created in this run.
                string strInternCategory = "";
                string strInternType = "";
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGKBCATEGORY))
                {
                    // Category lookup to CategoryList, which must already be set by
                    // CreateCategorySPList.
                    objFieldDIn = objSPHelper.AddLookupField(objList, CategoryList.Id.ToString(), objSPLang.LNGKBCATEGORY, true, false, cSharePointHelper.LookDeleteType.Restrict, "Title", "Category", "Category", true, AddFieldOptions.AddFieldToDefaultView);
                    objFieldDIn.Update();
                    // The internal name is assigned by the server, so the field is loaded and
                    // executed right away before InternalName is read.
                    context.Load(objFieldDIn);
                    context.ExecuteQuery();
                    strInternCategory = objFieldDIn.InternalName;

                }
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGKBTYPE))
                {
                    // Type lookup to TypeList, so CreateTypeSPList must have run first on this
                    // instance.
                    objFieldDIn = objSPHelper.AddLookupField(objList, TypeList.Id.ToString(), objSPLang.LNGKBTYPE, true, false, cSharePointHelper.LookDeleteType.Restrict, "Title", "Type", "Type", true, AddFieldOptions.AddFieldToDefaultView);
                    objFieldDIn.Update();
                    // Executed at once for the same reason as the category field: the next line
                    // reads the server-assigned InternalName.
                    context.Load(objFieldDIn);
                    context.ExecuteQuery();
                    strInternType = objFieldDIn.InternalName;

                }

                // The default view is reshaped only for a list created by this call; an existing
                // list keeps whatever view it has.
                if (!blnListAlreadyExist)
                {
                    context.Load(objList);
                    context.ExecuteQuery();
                    ViewCollection views = objList.Views;
                    context.Load(views);
                    // Views are loaded separately from the list so DefaultView can be tested on
                    // each one.
                    context.ExecuteQuery();
                    foreach (SP.View view in views)
                    {
                        // Only the first view with DefaultView set is changed; the loop stops
                        // after it.
                        if (view.DefaultView)
                        {
                            // Get View Collection
                            context.Load(view);

                            ViewFieldCollection viewFields = view.ViewFields;
                            context.Load(viewFields);
                            // All current columns are removed before adding the fixed set, so the
                            // order below is the order shown.
                            viewFields.RemoveAll();

                            // Columns in order: attachment icon, ID, title with item menu
                            // (LinkTitle), category lookup, type lookup, author and created date.
                            view.ViewFields.Add("Attachments");
                            view.ViewFields.Add("ID");
                            view.ViewFields.Add("LinkTitle");
                            view.ViewFields.Add(strInternCategory);
                            view.ViewFields.Add(strInternType);
                            view.ViewFields.Add("Author");
                            view.ViewFields.Add("Created");
                            // CAML that groups collapsed rows by category and then type, and sorts
                            // newest ID first; for category A with type B holding items 12, 11 and
                            // 7, the view shows A, then B, then 12, 11, 7.
                            view.ViewQuery = "<GroupBy Collapse='TRUE'><FieldRef Name='" + strInternCategory + "'/><FieldRef Name='" + strInternType + "' /></GroupBy><OrderBy><FieldRef Name='ID' Ascending='FALSE' /></OrderBy>";
                            view.Update();
                            // View changes are saved in one round trip before the loop breaks.
                            context.ExecuteQuery();
                            break;
                        }
                    }
                }
                blnreturn = true;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                blnreturn = false;
            }
            return blnreturn;
        }

        /// <summary>
        /// This routine is to create settings list
        /// </summary>
        /// <returns></returns>
        public bool CreateSettingsSPList()
        {

            // Returns false without touching SharePoint when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("CreateSettingsSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            bool blnreturn = false;
            try
            {

                bool blnListAlreadyExist = false;
                // Settings list uses the name KBaseSettings, without a space, which the read and
                // write methods below also use.
                SP.List objList = objSPHelper.CreateSPlist("KBaseSettings", objSPLang.LNGSPLISTDESC.Replace("[PRODUCT]", cCommonFunctions.ProductName), 100, false, ref blnListAlreadyExist);
                try
                {
                    // Hides the list from the site's navigation; any failure in this block is
                    // ignored so field setup still runs.
                    objList.Hidden = true;
                    objList.Update();
                    context.ExecuteQuery();
                }
                catch { }

                SP.FieldCollection fieldsColl = objList.Fields;

                context.Load(fieldsColl);
                // Here the fields are executed immediately, before CheckExistingFieldArray and
                // ChangeField run.
                context.ExecuteQuery();
                string[] strinternalname = { objSPLang.LNGVALUE };
                Dictionary<int, string> dicExistingField = new Dictionary<int, string>();
                dicExistingField = objSPHelper.CheckExistingFieldArray(objList, strinternalname);
                // Title is renamed to the fixed text Key rather than a localized label, and holds
                // each setting's name.
                Field objFieldTitle = objSPHelper.ChangeField(fieldsColl, "Title", "Key", false, true);


                // The Value text column is added only when missing, and its own Update and
                // ExecuteQuery run only in that case.
                if (!objSPHelper.CheckIfFieldExist(dicExistingField, objSPLang.LNGVALUE))
                {
                    Field objFieldDIn = objSPHelper.AddTextField(objList, false, false, false, "Value", objSPLang.LNGVALUE, true, true, AddFieldOptions.AddFieldToDefaultView);
                    if (objFieldDIn != null)
                    {
                        objFieldDIn.Update();
                        context.ExecuteQuery();
                    }
                }

                // True on any run that did not throw, whether or not the column was added.
                blnreturn = true;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                blnreturn = false;
            }
            return blnreturn;
        }
        #endregion
        #region Category
        /// <summary>
        /// This routine is to fill category dictionary when SP connection is established
        /// </summary>
        public Dictionary<int, cCategory> GetSPCategories()
        {
            // Created before the gate, but a LogAndCheck refusal returns null while an exception
            // returns this dictionary with whatever entries were added so far.
            Dictionary<int, cCategory> objDiccat = new Dictionary<int, cCategory>();

            if (!cCommonFunctions.LogAndCheck("GetSPCategories", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                string strFilter = "";

                // Items of KBase Categories are read through the helper with an empty filter
                // string.
                SP.ListItemCollection categorycoll = objSPHelper.GetListItems("KBase Categories", strFilter);
                foreach (SP.ListItem categoryitem in categorycoll)
                {
                    cCategory objCategoryCls = new cCategory();
                    // Each item is mapped by GetCategoryProperties, which fills ID, title and
                    // description.
                    objCategoryCls = GetCategoryProperties(categoryitem);
                    // Keyed by category ID; if the same ID shows up twice, the first entry is kept
                    // and later ones are skipped.
                    if (!objDiccat.ContainsKey(objCategoryCls.CategoryID))
                    {
                        objDiccat.Add(objCategoryCls.CategoryID, objCategoryCls);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDiccat;
        }
        /// <summary>
        /// This routine is to fetech category properties from category item
        /// </summary>
        /// <param name="categoryitem">category item from categories list</param>
        /// <returns>category, categoryID,description</returns>
        private cCategory GetCategoryProperties(SP.ListItem categoryitem)
        {

            // Returns null when LogAndCheck refuses, so the caller then receives no category
            // object.
            if (!cCommonFunctions.LogAndCheck("GetCategoryProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            cCategory objCategoryCls = new cCategory();

            try
            {
                // ID and Title are required; if either read throws, the error is logged and a
                // partly filled category is returned.
                objCategoryCls.CategoryID = Convert.ToInt32(categoryitem["ID"]);
                objCategoryCls.Category = categoryitem["Title"].ToString();
                try
                {
                    // The description column's internal name is looked up by its localized display
                    // name; a missing key or null value lands in the inner catch and gives an
                    // empty description.
                    objCategoryCls.Description = categoryitem[cCommonVariables.objCommonSettings.objDicInternalCategoryName[objSPLang.LNGDESCRIPTION]].ToString();
                }
                catch { objCategoryCls.Description = ""; }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objCategoryCls;

        }
        #endregion
        #region Type
        /// <summary>
        /// This routine is to get dictionary of all types from SharePoint
        /// </summary>
        public Dictionary<int, cType> GetSPTypes()
        {

            // Same pattern as categories: null on a LogAndCheck refusal, partial dictionary on an
            // exception.
            Dictionary<int, cType> objDictype = new Dictionary<int, cType>();

            if (!cCommonFunctions.LogAndCheck("GetSPTypes", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                string strFilter = "";

                // Items of KBase Types are read through the helper with an empty filter string.
                SP.ListItemCollection typecoll = objSPHelper.GetListItems("KBase Types", strFilter);
                foreach (SP.ListItem typeitem in typecoll)
                {

                    cType objTypeCls = new cType();
                    objTypeCls = GetTypeProperties(typeitem);
                    // Duplicate type IDs keep the first mapped object.
                    if (!objDictype.ContainsKey(objTypeCls.TypeID))
                    {
                        objDictype.Add(objTypeCls.TypeID, objTypeCls);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDictype;
        }

        /// <summary>
        /// Returns type object from sp list item
        /// </summary>
        /// <param name="item">SP type item</param>
        /// <returns>returns type</returns>
        private cType GetTypeProperties(SP.ListItem item)
        {

            // A fresh cType is returned even when reading fails midway; only a LogAndCheck refusal
            // returns null.
            cType objTypeCls = new cType();

            if (!cCommonFunctions.LogAndCheck("GetTypeProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                // ID and title are read first, so they are set even if the lookup read below
                // fails.
                objTypeCls.TypeID = Convert.ToInt32(item["ID"]);
                objTypeCls.Type = item["Title"].ToString();
                // The category column is a lookup, so its value is cast to FieldLookupValue and
                // LookupId gives the category item ID; an empty lookup makes the next line throw,
                // and the outer catch then leaves CategoryID and Description unset.
                FieldLookupValue objfldLookup = (FieldLookupValue)item[cCommonVariables.objCommonSettings.objDicInternalTypeName[objSPLang.LNGKBCATEGORY]];
                objTypeCls.CategoryID = objfldLookup.LookupId;

                try
                {
                    // Description is optional: a missing internal name or empty value gives an
                    // empty string instead of failing the whole item.
                    objTypeCls.Description = item[cCommonVariables.objCommonSettings.objDicInternalTypeName[objSPLang.LNGDESCRIPTION]].ToString();
                }
                catch { objTypeCls.Description = ""; }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objTypeCls;
        }
        #endregion

        #region Article
        /// <summary>
        /// This routine is to get all existing articles
        /// </summary>
        public Dictionary<int, cArticle> GetSPArticles()
        {
            // Null on a LogAndCheck refusal, otherwise a dictionary keyed by article ID that keeps
            // any entries read before an exception.
            Dictionary<int, cArticle> objDicArticle = new Dictionary<int, cArticle>();

            if (!cCommonFunctions.LogAndCheck("GetSPArticles", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                string strFilter = "";

                // Items of KBase Articles are read through the helper with an empty filter string.
                SP.ListItemCollection articlecoll = objSPHelper.GetListItems("KBase Articles", strFilter);
                foreach (SP.ListItem articleitem in articlecoll)
                {

                    cArticle objArticleCls = new cArticle();
                    // Each item is mapped by GetArticleProperties.
                    objArticleCls = GetArticleProperties(articleitem);
                    // When two items give the same ArticleID, only the first is kept.
                    if (!objDicArticle.ContainsKey(objArticleCls.ArticleID))
                    {
                        objDicArticle.Add(objArticleCls.ArticleID, objArticleCls);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDicArticle;
        }



        /// <summary>
        /// This routine is to delete attachment files from Sharepoint list
        /// </summary>
        /// <param name="ItemId">A System.Int32 value that specifies the ID of the list item. </param>
        /// <param name="AttachmentPath">A System.String value that specifies the attachment path. </param>
        public void DeleteAttachment(int ItemId, string AttachmentPath)
        {
            // Deletes one attached file of the given article item through the attachment helper,
            // on the KBase Articles list.
            ObjSPAttachment.DeleteAttachedFileFromListItem(context, "", ItemId, AttachmentPath, "KBase Articles");
        }

        /// <summary>
        /// Passes the article body, its ID, the application folder for KBase and the known
        /// attachments to the attachment helper and returns its result; if the helper throws, the
        /// original body is returned unchanged.
        /// </summary>
        public string SetAttachmentsLocalPathinBody(string ArticleBody, int ArticleId, Dictionary<string, bs365.cAttachment> Attachments)
        {

            string strArticleBody = ArticleBody;
            try
            {
               strArticleBody  = ObjSPAttachment.UpdateSPAttachmentBody(context, ArticleBody, ArticleId, cCommonFunctions.getAppFolderPath("KBase"), Attachments);
            }
            catch { }
            return strArticleBody;
        }

        /// <summary>
        /// This routine is to add/ edit article to SharePoint Articles list
        /// </summary>
        /// <param name="obj">object article</param>
        /// <returns></returns>
        public cArticle AddEditArticleToSPList(cArticle obj, bool LoadAttachments )
        {

            // Returns null when LogAndCheck refuses; otherwise the same cArticle instance is
            // always returned.
            if (!cCommonFunctions.LogAndCheck("AddEditArticleToSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {
                SP.List objList = objSPHelper.GetList("KBase Articles");
                ListItem listItem = null;
                // An ArticleID of 0 marks a new article; any other value is taken as an existing
                // item ID.
                if (Convert.ToInt32(obj.ArticleID) == 0)
                {
                    ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                    // AddItem only queues the new item; SetArticleProperties writes the fields and
                    // runs ExecuteQuery, after which the server-assigned Id can be read.
                    listItem = objList.AddItem(itemCreateInfo);
                    listItem = SetArticleProperties(listItem, obj);
                    // The new item's ID is written back onto the caller's object, so a caller can
                    // tell a saved new article by a non-zero ArticleID.
                    obj.ArticleID = listItem.Id;
                    // A newly created article starts with an empty attachment dictionary rather
                    // than a server read.
                    obj.Attachments = new Dictionary<string, bs365.cAttachment>();

                }
                else
                {
                    // The existing item is loaded before its fields are overwritten by
                    // SetArticleProperties.
                    listItem = objList.GetItemById(obj.ArticleID);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem = SetArticleProperties(listItem, obj);
                    // Attachments are re-read from the server only on request, without downloading
                    // files (false and an empty path).
                    if (LoadAttachments)
                    {
                        obj.Attachments = GetArticlesAttachments(obj.ArticleID, false, "");
                    }
                }   
            }
            catch (Exception ex)
            {
                // On failure the error is logged and obj is still returned, with ArticleID left at
                // 0 if the add did not complete.
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return obj;
        }

        /// <summary>
        /// This routine is to fetech attachment item from articles item
        /// </summary>
        /// <param name="ArticleId">ArticleId to fetech the attachment</param>
        /// <param name="downloadAttachment">If attachment download is required</param>
        /// <param name="DowbloadPath">AttachmentDownload path</param>
        /// <returns>A System.Array containing attributes of the type System.String.</returns>
        public Dictionary<string, bs365.cAttachment> GetArticlesAttachments(int ArticleId, bool downloadAttachment, string DowbloadPath)
        {
            // Delegates to the attachment helper for the KBase Articles item; files are downloaded
            // to DowbloadPath only when downloadAttachment is true.
            return ObjSPAttachment.GetAllAttachments("KBase Articles", ArticleId, downloadAttachment, DowbloadPath, context);
        }

        /// <summary>
        /// This routine is to set article properties
        /// </summary>
        /// <param name="listItem">Article item</param>
        /// <param name="obj">Article object</param>
        /// <returns>Returns the new item</returns>
        private ListItem SetArticleProperties(ListItem listItem, cArticle obj)
        {

            // Returns null when LogAndCheck refuses, and the callers then read Id from null inside
            // their own try blocks.
            if (!cCommonFunctions.LogAndCheck("SetArticleProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {
                // The subject is stored in the list's Title column.
                listItem["Title"] = obj.Subject;
                try
                {
                    // Description is written only if its internal name resolves; a failure here is
                    // ignored and the rest of the item is still saved.
                    listItem[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGDESCRIPTION]] = obj.Description;
                }
                catch { }
                // Type and category lookups are written as the numeric item IDs held on the
                // article.
                listItem[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGKBTYPE]] = obj.TypeID;
                listItem[cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGKBCATEGORY]] = obj.CategoryID;

                // Custom properties are optional; a null or empty dictionary skips this block.
                if (obj.objDicCustomsUserProperties != null)
                {
                    if (obj.objDicCustomsUserProperties.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> key in obj.objDicCustomsUserProperties)
                        {
                            string custom = key.Key;
                            // Only keys that map to an internal column name on the articles list
                            // are written; unknown keys are skipped without error.
                            if (cCommonVariables.objCommonSettings.objDicInternalArticleName.ContainsKey(custom))
                            {
                                custom = cCommonVariables.objCommonSettings.objDicInternalArticleName[custom];
                                // Values are trimmed and compared with the localized yes and no
                                // words: a match becomes true or false for a Yes/No column, and
                                // any other text is stored as given.
                                if (key.Value.Trim() == cCommonVariables.objLang.LNGYES)
                                {
                                    listItem[custom] = true;
                                }
                                else if (key.Value.Trim() == cCommonVariables.objLang.LNGNO) { listItem[custom] = false; }
                                else { listItem[custom] = key.Value; }
                            }
                        }
                    }
                }
                // All field assignments above are sent in one Update and one ExecuteQuery.
                listItem.Update();

                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                // Errors are logged and the item is still returned, so callers cannot tell from
                // the result whether the save went through.
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return listItem;
        }

        #endregion
        #region Add/Edit
        /// <summary>
        /// This routine is to add/ edit category in sharepoint list
        /// </summary>
        /// <param name="obj">category object</param>
        /// <returns>category object with its ID</returns>
        public cCategory AddEditCategoryToSPList(cCategory obj)
        {

            // Returns null when LogAndCheck refuses; otherwise the passed object is returned.
            if (!cCommonFunctions.LogAndCheck("AddEditCategoryToSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            SP.ListItem listItem = null;
            try
            {
                // Categories are kept in the KBase Categories list.
                SP.List objList = objSPHelper.GetList("KBase Categories");
                // A CategoryID of 0 means a new category; any other value is used as an existing
                // item ID.
                if (Convert.ToInt32(obj.CategoryID) == 0)
                {
                    ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                    // The queued item gets its Id once SetCategoryProperties runs ExecuteQuery.
                    listItem = objList.AddItem(itemCreateInfo);
                    listItem = SetCategoryProperties(listItem, obj);
                    // The server-assigned ID is copied back onto the caller's object.
                    obj.CategoryID = listItem.Id;
                }
                else
                {
                    // Existing categories are loaded first and then overwritten.
                    listItem = objList.GetItemById(obj.CategoryID);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem = SetCategoryProperties(listItem, obj);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and the object is returned as it stands.
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return obj;
        }
        /// <summary>
        /// This routine is to set category properties
        /// </summary>
        /// <param name="listItem">category item</param>
        /// <param name="obj">category object with new properties</param>
        /// <returns>Returns the new item</returns>
        private SP.ListItem SetCategoryProperties(SP.ListItem listItem, cCategory obj)
        {
            // Returns null when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("SetCategoryProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {
                // The category name goes into the list's Title column.
                listItem["Title"] = obj.Category;
                // Unlike articles, the description write has no inner catch: a missing internal
                // name throws here and the item is not updated.
                listItem[cCommonVariables.objCommonSettings.objDicInternalCategoryName[objSPLang.LNGDESCRIPTION]] = obj.Description;
                listItem.Update();
                 // Title and description are saved in one round trip.
                 context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return listItem;
        }

        /// <summary>
        /// This routine is to add/ edit type in sharepoint list
        /// </summary>
        /// <param name="obj">type object</param>
        /// <returns>type object with its ID</returns>
        public cType AddEditTypeToSPList(cType obj)
        {

            // Returns null when LogAndCheck refuses; otherwise the passed object is returned.
            if (!cCommonFunctions.LogAndCheck("AddEditTypeToSPList", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            SP.ListItem listItem = null;
            try
            {
                // Types are kept in the KBase Types list.
                SP.List objList = objSPHelper.GetList("KBase Types");

                // A TypeID of 0 means a new type; any other value is used as an existing item ID.
                if (Convert.ToInt32(obj.TypeID) == 0)
                {
                    ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                    listItem = objList.AddItem(itemCreateInfo);
                    listItem = SetTypeProperties(listItem, obj);
                    // The new item's server ID is copied back to the caller's object after
                    // SetTypeProperties has executed.
                    obj.TypeID = listItem.Id;
                }
                else
                {
                    // Existing types are loaded first and then overwritten.
                    listItem = objList.GetItemById(obj.TypeID);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem = SetTypeProperties(listItem, obj);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return obj;
        }


        /// <summary>
        /// This routine is to set type properties
        /// </summary>
        /// <param name="listItem">type item</param>
        /// <param name="obj">type object</param>
        /// <returns>Returns the new item</returns>
        private SP.ListItem SetTypeProperties(SP.ListItem listItem, cType obj)
        {
            // Returns null when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("SetTypeProperties", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {
                // The type name goes into the list's Title column.
                listItem["Title"] = obj.Type;
                listItem[cCommonVariables.objCommonSettings.objDicInternalTypeName[objSPLang.LNGDESCRIPTION]] = obj.Description;
                // The category lookup is written as the numeric category item ID.
                listItem[cCommonVariables.objCommonSettings.objDicInternalTypeName[objSPLang.LNGKBCATEGORY]] = obj.CategoryID;
                listItem.Update();
                // All three fields are saved in one round trip; if any internal-name lookup
                // throws, none of them is saved.
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return listItem;
        }

        #endregion

        #region SettingsItem

        /// <summary>
        /// This routine is to fetech all settings items
        /// </summary>
        /// <returns>Gets list of settings items from settings list</returns>
        public Dictionary<string, string> GetSPSettingsItems()
        {
            // Null on a LogAndCheck refusal; otherwise a dictionary from each setting's Title to
            // its value.
            Dictionary<string, string> objstrDic = new Dictionary<string, string>();

            if (!cCommonFunctions.LogAndCheck("GetSPSettingsItems", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;

            try
            {
                // Reads every item of KBaseSettings with an empty filter.
                SP.ListItemCollection settingscoll = objSPHelper.GetListItems("KBaseSettings", "");
                foreach (SP.ListItem settingsitem in settingscoll)
                {
                    try
                    {
                        // The key is the Title and the value is read through the internal name of
                        // the Value column.
                        objstrDic.Add(settingsitem["Title"].ToString(),
                          settingsitem[cCommonVariables.objCommonSettings.objDicInternalSettingsName[objSPLang.LNGVALUE]].ToString());
                    }
                    catch
                    {
                        // A missing or empty value is stored as an empty string; a second item
                        // with an already used Title throws here too, which ends the loop in the
                        // outer catch with the entries read so far.
                        objstrDic.Add(settingsitem["Title"].ToString(), "");
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objstrDic;
        }
        #endregion

        #region IsArticlePresent
        /// <summary>
        /// This routine is to check for article existence
        /// </summary>
        /// <returns>Returns true if article is present</returns>
        public bool IsArticlesPresentforType(cType ObjType)
        {
            // Starts as true and stays true when LogAndCheck refuses or the query throws, so
            // callers see the type as in use in those cases.
            bool blnreturn = true;
            if (!cCommonFunctions.LogAndCheck("IsArticlesPresentforType", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return blnreturn;
            try
            {
                // CAML Eq on the article list's type lookup column, which compares against the
                // type's title; SecurityElement.Escape turns characters such as & and < into
                // entities, so Q&A is sent as Q&amp;A.
                string strquery = "<View><Query><Where><Eq><FieldRef Name='" + cCommonVariables.objCommonSettings.objDicInternalArticleName[objSPLang.LNGKBTYPE]
                    + "' /><Value Type='Lookup'>" + System.Security.SecurityElement.Escape(ObjType.Type) + "</Value></Eq></Where></Query></View>";


                SP.ListItemCollection Articlecoll = objSPHelper.GetListItems("KBase Articles", strquery);
                // Any matching article, even one, makes the result true.
                if (Articlecoll.Count > 0)
                {
                    blnreturn = true;
                }
                else
                {
                    blnreturn = false;
                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return blnreturn;
        }

        #endregion

        #region DeleteFunctions
        /// <summary>
        /// This routine is to delete SP type
        /// </summary>
        /// <param name="intTypeId">TypeId to be deleted</param>
        /// <returns>Returns true if successfully deleted</returns>
        public bool DeleteSPType(int  intTypeId)
        {

            // False on a LogAndCheck refusal or an exception; otherwise whatever the helper
            // reports.
            bool blnIsSuccessfullyDeleted = false;
            if (!cCommonFunctions.LogAndCheck("DeleteSPType", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            try
            {

                // Deletes the KBase Types item with this ID through the helper.
                blnIsSuccessfullyDeleted = objSPHelper.DeleteSPItem("KBase Types", intTypeId);
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                blnIsSuccessfullyDeleted = false;
            }
            return blnIsSuccessfullyDeleted;
        }

        /// <summary>
        /// This routine is to delete SP category
        /// </summary>
        /// <param name="intCategoryId">CategoryId to be deleted</param>
        /// <returns>returns true if successfully deleted</returns>
        public bool DeleteSPCategory(int intCategoryId)
        {

            // Same gate and result rules as DeleteSPType.
            bool blnIsSuccessfullyDeleted = false;
            if (!cCommonFunctions.LogAndCheck("DeleteSPCategory", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            try
            {
                // Deletes the KBase Categories item with this ID through the helper.
                blnIsSuccessfullyDeleted = objSPHelper.DeleteSPItem("KBase Categories", intCategoryId);
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                blnIsSuccessfullyDeleted = false;
            }
            return blnIsSuccessfullyDeleted;
        }

         /// <summary>
        /// This routine is to delete SP Article
        /// </summary>
        /// <param name="intArticleId">ArticleId to be deleted</param>
        /// <returns>returns true if successfully deleted</returns>

        public bool DeleteSPArticle(int intArticleId)

         {
             // Same gate and result rules as DeleteSPType.
             bool blnIsSuccessfullyDeleted = false;

             if (!cCommonFunctions.LogAndCheck("DeleteSPArticle", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                 return false;
             try
             {
                 // Deletes the KBase Articles item with this ID through the helper.
                 blnIsSuccessfullyDeleted = objSPHelper.DeleteSPItem("KBase Articles", intArticleId);
             }
             catch (Exception ex)
             {
                 cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                 blnIsSuccessfullyDeleted = false;
             }
             return blnIsSuccessfullyDeleted;
        }

        /// <summary>
        /// This routine is to delete SP custom user property item
        /// </summary>
        /// <param name="PropertyName">value to be deleted</param>
        /// <returns>returns true if successfully deleted</returns>
        public bool DeleteCustomUserProperty(string PropertyName)
        {
            // Result stays false unless the settings entry is deleted or was never there.
            bool blnIsSuccessfullyDeleted = false;
            if (!cCommonFunctions.LogAndCheck("DeleteSPArticle", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return false;
            try
            {
                // Custom properties are recorded in the settings list under Custom_ followed by
                // the property name, so Priority is looked up as Custom_Priority.
                string strquery = "<View><Query><Where><Eq><FieldRef Name='Title'/><Value Type='Text'>Custom_" + System.Security.SecurityElement.Escape(PropertyName) + "</Value></Eq></Where></Query></View>";
                SP.ListItemCollection settingscoll = objSPHelper.GetListItems("KBaseSettings", strquery);
                // Exactly one match is deleted; no match counts as success; two or more matches
                // leave the result false and nothing is removed.
                if (settingscoll.Count == 1)
                {
                    blnIsSuccessfullyDeleted = objSPHelper.DeleteSPItem("KBaseSettings", Convert.ToInt32(settingscoll[0]["ID"]));
                }
                else if (settingscoll.Count == 0)
                {
                    blnIsSuccessfullyDeleted = true;
                }
                // The article column of the same name is removed only after the settings entry is
                // gone or absent.
                if (blnIsSuccessfullyDeleted)
                {
                    SP.List objList = objSPHelper.GetList("KBase Articles");
                    // The field is deleted by the property name from the articles list's fields,
                    // and the change is sent with the list update.
                    objSPHelper.DeleteField(objList.Fields, PropertyName);
                    objList.Update();
                    context.ExecuteQuery();

                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                // Any exception, including during field removal, returns false even if the
                // settings entry was already deleted.
                blnIsSuccessfullyDeleted = false;
            }
            return blnIsSuccessfullyDeleted;
        }
        #endregion

        #region SyncFunctions
        /// <summary>
        /// This routine is to fetch changed or new items from SP
        /// </summary>
        /// <returns>Returns type changed dictionary</returns>
        public Dictionary<int, cType> GetSyncTypeItems(Dictionary<int, cSharePointChangeItem> DicTypeChangedItems, bool IsFirstTimeSync)
        {

            // Null on a LogAndCheck refusal; otherwise changed types keyed by TypeID, with deleted
            // ones marked as Deleted.
            Dictionary<int, cType> objDicChanged = new Dictionary<int, cType>();
            if (!cCommonFunctions.LogAndCheck("GetSyncTypeItems", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                //get change token from registery
                string strToken = "";
                // The last stored change token for the types list is read from the registry under
                // the TypeToken name.
                strToken = cCommonVariables.GetValuesFromReg(cCommonVariables.Tokennames.TypeToken.ToString());
                // With no token or on a first sync, every type is returned, and GetChangedItems is
                // called with an empty start token only so that it stores a current token; its
                // result is not used.
                if ((string.IsNullOrEmpty(strToken)) | IsFirstTimeSync)
                {
                    objDicChanged = GetSPTypes();
                    GetChangedItems("KBase Types", "", cCommonVariables.Tokennames.TypeToken.ToString());
                }
                else
                {
                    //call routine
                    DicTypeChangedItems = GetChangedItems("KBase Types", strToken, cCommonVariables.Tokennames.TypeToken.ToString());
                    //run through all changed items
                    foreach (KeyValuePair<int, cSharePointChangeItem> key in DicTypeChangedItems)
                    {
                        cType objTypeCls = new cType();
                        // A deleted item cannot be read anymore, so only its ID and the Deleted
                        // flag are sent back.
                        if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.DeleteObject)
                        {
                            objTypeCls.TypeID = key.Value.ItemID;
                            objTypeCls.Deleted = true;
                        }
                        else if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.Add | key.Value.ActionType == cSharePointChangeItem.SharePointAction.Edit)
                        {
                            //get the sp item
                            SP.ListItem typeitem = objSPHelper.GetItemById("KBase Types", key.Value.ItemID);
                            // An item that cannot be read puts the old token back, so its change is read
                            // again on the next sync.
                            if (typeitem == null)
                            {
                                // Puts back the token read at the start, replacing the one
                                // GetChangedItems just stored.
                                cCommonVariables.SetValuesToReg(cCommonVariables.Tokennames.TypeToken.ToString(), strToken);
                                continue;
                            }
                            //get the object details
                            objTypeCls = GetTypeProperties(typeitem);
                        }

                        //add the objects to the common dictionary
                        objDicChanged[objTypeCls.TypeID] = objTypeCls;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDicChanged;
        }

        /// <summary>
        /// This routine is to fetch changed or new items from SP
        /// </summary>
        /// <returns>Returns category changed dictionary</returns>
        public Dictionary<int, cCategory> GetSyncCategoryItems(Dictionary<int, cSharePointChangeItem> DicCategoryChangedItems, bool IsFirstTimeSync)
        {

            // Null on a LogAndCheck refusal; otherwise changed categories keyed by CategoryID.
            Dictionary<int, cCategory> objDicChanged = new Dictionary<int, cCategory>();
            if (!cCommonFunctions.LogAndCheck("GetSyncCategoryItems", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                //get change token from registery
                string strToken = "";
                // Uses the CategoryToken registry value as the start point for changes.
                strToken = cCommonVariables.GetValuesFromReg(cCommonVariables.Tokennames.CategoryToken.ToString());
                // No token or a first sync returns the full category set and stores a fresh token,
                // discarding the change list.
                if ((string.IsNullOrEmpty(strToken)) | IsFirstTimeSync)
                {
                    objDicChanged = GetSPCategories();
                    GetChangedItems("KBase Categories", "", cCommonVariables.Tokennames.CategoryToken.ToString());
                }
                else
                {
                    //call routine
                    DicCategoryChangedItems = GetChangedItems("KBase Categories", strToken, cCommonVariables.Tokennames.CategoryToken.ToString());
                    //run through all changed items
                    foreach (KeyValuePair<int, cSharePointChangeItem> key in DicCategoryChangedItems)
                    {
                        cCategory objCategoryCls = new cCategory();
                        // Deleted categories come back as an ID plus the Deleted flag.
                        if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.DeleteObject)
                        {
                            objCategoryCls.CategoryID = key.Value.ItemID;
                            objCategoryCls.Deleted = true;
                        }
                        else if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.Add | key.Value.ActionType == cSharePointChangeItem.SharePointAction.Edit)
                        {
                            //get the sp item
                            SP.ListItem categoryitem = objSPHelper.GetItemById("KBase Categories", key.Value.ItemID);
                            // An item that cannot be read puts the old token back, so its change is read
                            // again on the next sync.
                            if (categoryitem == null)
                            {
                                // Restores the token read at the start in place of the one
                                // GetChangedItems stored.
                                cCommonVariables.SetValuesToReg(cCommonVariables.Tokennames.CategoryToken.ToString(), strToken);
                                continue;
                            }
                            //get the object details
                            objCategoryCls = GetCategoryProperties(categoryitem);
                        }

                        // Indexer assignment means a repeated ID overwrites the earlier entry
                        // instead of throwing; the last change for an ID wins.
                        objDicChanged[objCategoryCls.CategoryID] = objCategoryCls;

                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDicChanged;

        }

        /// <summary>
        /// This routine is to fetch changed or new items from SP
        /// </summary>
        /// <returns>Returns article changed dictionary</returns>
        public Dictionary<int, cArticle> GetSyncArticleItems(Dictionary<int, cSharePointChangeItem> DicArticleChangedItems, bool IsFirstTimeSync)
        {

            // Null on a LogAndCheck refusal; otherwise changed articles keyed by ArticleID.
            Dictionary<int, cArticle> objDicChanged = new Dictionary<int, cArticle>();
            if (!cCommonFunctions.LogAndCheck("GetSyncArticleItems", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;
            try
            {

                //get change token from registery
                string strToken = "";
                // Uses the ArticleToken registry value as the start point for changes.
                strToken = cCommonVariables.GetValuesFromReg(cCommonVariables.Tokennames.ArticleToken.ToString());
                // No token or a first sync returns every article via GetSPArticles and stores a
                // fresh token.
                if ((string.IsNullOrEmpty(strToken)) | IsFirstTimeSync)
                {

                    objDicChanged = GetSPArticles();
                    GetChangedItems("KBase Articles", "", cCommonVariables.Tokennames.ArticleToken.ToString());
                }
                else
                {
                    //call routine
                    DicArticleChangedItems = GetChangedItems("KBase Articles", strToken, cCommonVariables.Tokennames.ArticleToken.ToString());
                    //run through all changed items
                    foreach (KeyValuePair<int, cSharePointChangeItem> key in DicArticleChangedItems)
                    {
                        cArticle objArticleCls = new cArticle();
                        // Deleted articles come back with their ID and Deleted set, since the item
                        // can no longer be read.
                        if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.DeleteObject)
                        {
                            objArticleCls.ArticleID = key.Value.ItemID;
                            objArticleCls.Deleted = true;
                        }
                        else if (key.Value.ActionType == cSharePointChangeItem.SharePointAction.Add | key.Value.ActionType == cSharePointChangeItem.SharePointAction.Edit)
                        {
                            //get the sp item
                            SP.ListItem articleitem = objSPHelper.GetItemById("KBase Articles", key.Value.ItemID);
                            // An item that cannot be read puts the old token back, so its change is read
                            // again on the next sync.
                            if (articleitem == null)
                            {
                                // Restores the token read at the start in place of the one
                                // GetChangedItems stored.
                                cCommonVariables.SetValuesToReg(cCommonVariables.Tokennames.ArticleToken.ToString(), strToken);
                                continue;
                            }
                            //get the object details
                            objArticleCls = GetArticleProperties(articleitem);
                        }
                        //add the objects to the common dictionary
                        objDicChanged[objArticleCls.ArticleID] = objArticleCls;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            return objDicChanged;
        }
        /// <summary>
        /// This routine is to fetch changed or new items dictionary from SP
        /// </summary>
        /// <returns>Dictionary with changed items</returns>
        private Dictionary<int, cSharePointChangeItem> GetChangedItems(string strListname, string startToken, string TokenName)
        {
            // Returns an empty dictionary on an exception and null only when LogAndCheck refuses.
            Dictionary<int, cSharePointChangeItem> changeDic = new Dictionary<int, cSharePointChangeItem>();

            if (!cCommonFunctions.LogAndCheck("GetChangedItemINDictionaryWhenSync", "KBaseCommonCodes.cSharePointFunctions", "", ""))
                return null;

            try
            {
                string newStoreToken = "";
                SP.List li = objSPHelper.GetList(strListname);
                context.Load(li);
                // The list is loaded before the change query is run against it.
                context.ExecuteQuery();
                cSyncSP objSP = new cSyncSP();
                // cSyncSP returns the changes since startToken and the list's new token through
                // the out parameter; the new token is then written to the registry under
                // TokenName, so an exception here leaves the stored token untouched.
                changeDic = objSP.GetChangedItemDic(context, li, startToken, out newStoreToken);

                // A null result is replaced by an empty dictionary so callers can iterate it.
                if (changeDic == null)
                {
                    //create a new dictionary,
                    changeDic = new Dictionary<int, cSharePointChangeItem>();
                }

                // Matching start and end tokens mean nothing changed since the last sync, so any
                // returned entries are dropped.
                if (startToken == newStoreToken) //No changed
                {
                    //clear the dictionary..
                    changeDic.Clear();
                }

                //store the token in the reg
                cCommonVariables.SetValuesToReg(TokenName, newStoreToken);
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }

            return changeDic;
        }
        #endregion

        /// <summary>
        /// This routine is to add new settings item if item is not present
        /// </summary>
        /// <param name="ID">settings ID</param>
        /// <param name="Value">settings value</param>
        public bool AddEditSettingsToSPList(string ID, string Value)
        {
            // Holds the existing settings item ID as text, or stays empty when no item with this
            // Title exists.
            string strID = "";
            SP.ListItem listItem = null;
            bool blnreturn = false;
            // The list is fetched before the LogAndCheck gate runs.
            SP.List objList = objSPHelper.GetList("KBaseSettings");

            // Returns false when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("AddEditSettingsToSPList", "KBaseCommonCode.cSharePointFunctions", "", ""))
                return false;
            try
            {
                //check for settings item
                strID = CheckSettingsInfo(ID);
                // An empty ID from CheckSettingsInfo means no exact Title match, so a new item is
                // created.
                if (string.IsNullOrEmpty(strID))
                {
                    //add new item
                    ListItemCreationInformation itemCreateInfo = new ListItemCreationInformation();
                    listItem = objList.AddItem(itemCreateInfo);
                    // The setting name goes into Title and the value into the Value column via its
                    // internal name.
                    listItem["Title"] = ID;
                    listItem[cCommonVariables.objCommonSettings.objDicInternalSettingsName[objSPLang.LNGVALUE]] = Value;
                    listItem.Update();
                    context.ExecuteQuery();
                    blnreturn = true;
                }
                else
                {
                    //edit the item

                    if (string.IsNullOrEmpty(Value) == true)
                    {
                        // An existing setting given an empty value is left unchanged and still
                        // reported as success, so this method never clears a stored value.
                        return true;
                    }

                    // The string ID from CheckSettingsInfo is passed straight to GetItemById, then
                    // the item is loaded before its value is replaced.
                    listItem = objList.GetItemById(strID);
                    context.Load(listItem);
                    context.ExecuteQuery();
                    listItem[cCommonVariables.objCommonSettings.objDicInternalSettingsName[objSPLang.LNGVALUE]] = Value;
                    listItem.Update();
                    context.ExecuteQuery();
                    blnreturn = true;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            // False only on an exception or gate refusal; both add and edit paths set true after
            // their ExecuteQuery.
            return blnreturn;
        }
        /// <summary>
        /// This routine is to fetech settings list item from settings list
        /// </summary>
        /// <param name="ID">settings item</param>
        /// <returns>Returns the settings in item</returns>
        private string CheckSettingsInfo(string ID)
        {

            string strid = "";
            // Returns an empty string when LogAndCheck refuses, which callers treat as no such
            // setting.
            if (!cCommonFunctions.LogAndCheck("CheckSettingsInfo", "KBaseCommonCode.cSharePointFunctions", "", ""))
                return "";
            try
            {
                // CAML filter on Title equal to the escaped setting name.
                string strquery = "<View><Query><Where><Eq><FieldRef Name='Title'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(ID) + "</Value></Eq></Where></Query></View>";
                SP.ListItemCollection settingscoll = objSPHelper.GetListItems("KBaseSettings", strquery);

                foreach (SP.ListItem settingsitem in settingscoll)
                {
                    // Each returned item is compared exactly, and the last item decides: with two
                    // exact matches, IDs 3 and then 9, the result is 9.
                    if (settingsitem["Title"].ToString() == ID)
                    {
                        strid = settingsitem["ID"].ToString();
                    }
                    else
                    {
                        strid = "";
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
            // Empty when nothing matched or on an exception.
            return strid;
        }


        /// <summary>
        /// This routine is to add custom user property
        /// </summary>
        /// <param name="objStringKeyValuesProp">object type string</param>
        public bool AddEditCustomuserPro(cStringKeyValuesProperties objStringKeyValuesProp)
        {

            // Returns false when LogAndCheck refuses.
            if (!cCommonFunctions.LogAndCheck("CheckSettingsInfo", "KBaseCommonCode.cSharePointFunctions", "", ""))
                return false;
            // Reported as true unless an exception occurs, even when the settings write returned
            // false and no column was added.
            bool blns = true;
            try
            {
                SP.List objList = objSPHelper.GetList("KBase Articles");
                SP.Field objFieldDIn = null;

                // NewKey is used both as the article column name and as the suffix of the settings
                // key, and NewValue as the column kind.
                string[] strinternalname = { objStringKeyValuesProp.NewKey };
                Dictionary<int, string> dicExistingField = new Dictionary<int, string>();
                dicExistingField = objSPHelper.CheckExistingFieldArray(objList, strinternalname);


                // The Custom_ settings entry is written before any column is added; for an
                // existing entry with an empty NewValue this returns true without changing it.
                bool blnAddNewCustompro = AddEditSettingsToSPList("Custom_" + objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewValue);
                bool blnIfPropFieldExists = objSPHelper.CheckIfFieldExist(dicExistingField, objStringKeyValuesProp.NewKey);
                // Columns are only added when the settings write succeeded and no column with that
                // name exists yet.
                if (blnAddNewCustompro)
                {
                    if (!blnIfPropFieldExists)
                    {
                        // Text gives a text column and Yes/No a Yes/No column, both in the default
                        // view; any other NewValue adds no column.
                        if (objStringKeyValuesProp.NewValue == "Text")
                        {
                            objFieldDIn = objSPHelper.AddTextField(objList, false, false, false, objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewKey, true, true, AddFieldOptions.AddFieldToDefaultView);
                        }
                        else if (objStringKeyValuesProp.NewValue == "Yes/No")
                        {
                            objFieldDIn = objSPHelper.AddYesNoField(objList, false, false, false, objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewKey, true, true, AddFieldOptions.AddFieldToDefaultView);
                        }
                    }
                    // The in-memory settings copy is updated whenever the settings write
                    // succeeded, even when the column already existed.
                    cCommonVariables.objCommonSettings.objDicSettings["Custom_" + objStringKeyValuesProp.NewKey] = objStringKeyValuesProp.NewValue;

                }
                // Runs only when a column was just added.
                if (objFieldDIn != null)
                {
                    objFieldDIn.Update();
                    context.ExecuteQuery();
                    // The article internal-name dictionaries are refreshed so SetArticleProperties
                    // can map the new key to the new column.
                    cCommonVariables.ObjDataLayer.FillArticleFieldsInterNameDictionaries();
                }
            }
             catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                blns = false;
            }
            return blns;

        }
        
    }
}
