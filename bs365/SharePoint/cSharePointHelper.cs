/*
 * Wraps one CSOM ClientContext for all SharePoint work the rest of the program needs: logging on,
 * reading lists, items and users, creating lists, columns and content types, and the site property
 * bag. Each public method first asks cCommonFunctions.LogAndCheck whether to go on, queues
 * requests with context.Load and sends them with ExecuteQuery. Any exception is handed to
 * cErrorHandling and turned into a null, false or empty result, so callers test return values
 * rather than catch. ConnectToSP sets the credentials on the shared context, so it (or equivalent
 * setup) comes before the other calls. Column helpers build field XML through NameAttributes and
 * Flag and pass it to AddField. Content-type setup runs CreateContentType, then CreateSiteColumn,
 * LinkSiteColumnToCT and LinkCTToLst.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Security;
using Microsoft.SharePoint.Client;

namespace bs365
{
    /// <summary>
    /// Shared SharePoint work of the knowledge base and the task store: connecting, reading lists
    /// and items, creating lists, fields, site columns and content types, and the site's property
    /// bag. Every method works on the one ClientContext given to the constructor.
    /// </summary>
    public class cSharePointHelper
    {
        #region Enums

        /// <summary>What happens to items pointing at an item of the lookup list when it is deleted.</summary>
        public enum LookDeleteType
        {
            /// <summary>
            /// AddLookupField writes the member name itself into RelationshipDeleteBehavior through
            /// ToString(), so the names must stay exactly None, Cascade and Restrict.
            /// </summary>
            None = 0,
            Cascade = 1,
            Restrict = 2
        }

        /// <summary>Display format of a date column; NaN for columns that are no dates.</summary>
        public enum DateTimeFormats
        {
            /// <summary>
            /// CreateSiteColumn writes no Format attribute for NaN, while AddDateTimeField treats
            /// NaN like DateOnly because it only tests for DateTime.
            /// </summary>
            NaN = -1,
            DateOnly = 0,
            DateTime = 1
        }

        #endregion

        #region Members

        /// <summary>The context of the site all calls go to.</summary>
        public ClientContext context;

        /// <summary>Group of the site columns and content types this helper creates.</summary>
        private const string strColumnGroup = "Custom Columns";
        /// <summary>
        /// CreateContentType uses this as the Group of each content type it creates, and
        /// CreateSiteColumn writes strColumnGroup into the Group attribute of each new site column.
        /// </summary>
        private const string strContentTypeGroup = "Custom Content Types";

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the context and sends no request; the site is first contacted by ConnectToSP
        /// or by any other method.
        /// </summary>
        public cSharePointHelper(ClientContext _context)
        {
            // The field is public, so a caller that replaces it redirects every later call of this
            // helper to another site or session.
            context = _context;
        }

        #endregion

        #region Connection

        /// <summary>
        /// Logs on to the site: with a user name the given (domain) account is used, without one
        /// the account of the running user. Office 365 accounts sign in with their e-mail address.
        /// Returns true when the site answered.
        /// </summary>
        public bool ConnectToSP(string strSiteUrl, string strUserName, string strPassword, string strDomain, string strAuthentication)
        {
            // When LogAndCheck refuses, the method returns false without setting credentials or
            // contacting the site.
            if (!cCommonFunctions.LogAndCheck("ConnectToSP", "bs365.cSharePointHelper", "", strSiteUrl)) return false;
            try
            {
                // The credentials stay on the shared context, so every later request of this
                // helper runs under this account until they are replaced.
                context.Credentials = GetCredentials(strUserName, strPassword, strDomain, strAuthentication);
                Web objWeb = context.Web;
                // Loading only Title keeps the test to one small round trip. A wrong URL, account
                // or password makes ExecuteQuery throw, and the catch below turns that into false.
                context.Load(objWeb, w => w.Title);
                context.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                // new StackTrace(1, true) skips this method's own frame, so cErrorHandling
                // receives the stack from the caller onward with file and line data where
                // available.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>Credentials of a connection, as ConnectToSP and cSPAttachment use them.</summary>
        internal static ICredentials GetCredentials(string strUserName, string strPassword, string strDomain, string strAuthentication)
        {
            // A refused check falls back to the running process's account, as an empty user name
            // does.
            if (!cCommonFunctions.LogAndCheck("GetCredentials", "bs365.cSharePointHelper", "", strUserName)) return CredentialCache.DefaultNetworkCredentials;
            // A null or empty user name means the Windows account of the running process;
            // password, domain and authentication text are then ignored.
            if (string.IsNullOrEmpty(strUserName))
            {
                return CredentialCache.DefaultNetworkCredentials;
            }
            // The authentication text alone decides between SharePoint Online and Windows network
            // credentials; see IsOnlineAuthentication for the matching rule.
            if (IsOnlineAuthentication(strAuthentication))
            {
                SecureString objPassword = new SecureString();
                // SharePointOnlineCredentials takes the password as a SecureString, so it is
                // copied one character at a time; a null password becomes an empty one. The domain
                // is not used on this path.
                foreach (char c in strPassword ?? "") objPassword.AppendChar(c);
                return new SharePointOnlineCredentials(strUserName, objPassword);
            }
            // Windows (on-premises) logon: user, password and domain go into a NetworkCredential,
            // with null password or domain replaced by "".
            return new NetworkCredential(strUserName, strPassword ?? "", strDomain ?? "");
        }

        private static bool IsOnlineAuthentication(string strAuthentication)
        {
            if (!cCommonFunctions.LogAndCheck("IsOnlineAuthentication", "bs365.cSharePointHelper", "", strAuthentication)) return false;
            // The test ignores case and looks for substrings: "Office365" becomes "office365",
            // contains "365" and gives true; "Windows" gives false; null becomes "" and gives
            // false.
            string strValue = (strAuthentication ?? "").ToLowerInvariant();
            return strValue.Contains("365") || strValue.Contains("online") || strValue.Contains("claims");
        }

        /// <summary>Language (LCID) of the site, 0 when it cannot be read.</summary>
        public int GetSharePointLanguage()
        {
            // 0 also signals a refused check, so callers cannot tell that case from a read
            // failure.
            if (!cCommonFunctions.LogAndCheck("GetSharePointLanguage", "bs365.cSharePointHelper", "", "")) return 0;
            try
            {
                Web objWeb = context.Web;
                context.Load(objWeb, w => w.Language);
                context.ExecuteQuery();
                // Web.Language is an unsigned LCID; the cast keeps its value, so an English
                // (United States) site yields 1033.
                return (int)objWeb.Language;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        #endregion

        #region Lists

        /// <summary>The list with this title, loaded; null when the site has no such list.</summary>
        public List GetList(string strListName)
        {
            // GetByTitle does not contact the server. A title the site does not have only fails at
            // ExecuteQuery, and that exception is what turns into the null result.
            if (!cCommonFunctions.LogAndCheck("GetList", "bs365.cSharePointHelper", "", strListName)) return null;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                context.Load(objList);
                context.ExecuteQuery();
                return objList;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>All lists of the site, loaded.</summary>
        public ListCollection GetLists()
        {
            if (!cCommonFunctions.LogAndCheck("GetLists", "bs365.cSharePointHelper", "", "")) return null;
            try
            {
                // Load without a retrieval expression brings each list's default properties in the
                // single ExecuteQuery; a failure gives null, not an empty collection.
                ListCollection objLists = context.Web.Lists;
                context.Load(objLists);
                context.ExecuteQuery();
                return objLists;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Creates a list of the given template (100 custom list, 107 tasks) unless a list with the
        /// title exists already; blnListAlreadyExist tells which. Returns the list, loaded.
        /// </summary>
        public List CreateSPlist(string strListName, string strDescription, int intTemplateType, bool blnOnQuickLaunch, ref bool blnListAlreadyExist)
        {
            // A refused check returns null and leaves blnListAlreadyExist unchanged, since it is a
            // ref parameter the method never sets on that path.
            if (!cCommonFunctions.LogAndCheck("CreateSPlist", "bs365.cSharePointHelper", "", strListName)) return null;
            List objList = null;
            try
            {
                try
                {
                    // Probing by title is how existence is detected: any failure of this probe,
                    // not only a missing list, counts as no list and leads to an attempt to create
                    // one.
                    objList = context.Web.Lists.GetByTitle(strListName);
                    context.Load(objList);
                    context.ExecuteQuery();
                    blnListAlreadyExist = true;
                }
                catch
                {
                    // The site has no list of that title yet.
                    objList = null;
                    blnListAlreadyExist = false;
                }

                // An existing list is returned as it is: description, template and quick-launch
                // setting from this call are not applied to it.
                if (objList == null)
                {
                    ListCreationInformation objCreateInfo = new ListCreationInformation();
                    objCreateInfo.Title = strListName;
                    objCreateInfo.Description = strDescription;
                    // The template number is passed through unchecked; an unknown value makes the
                    // Add fail at the next ExecuteQuery and ends in the catch below.
                    objCreateInfo.TemplateType = intTemplateType;
                    objList = context.Web.Lists.Add(objCreateInfo);
                    context.Load(objList);
                    context.ExecuteQuery();

                    // The quick-launch setting is written in a second round trip after the new
                    // list exists, by Update and another ExecuteQuery.
                    objList.OnQuickLaunch = blnOnQuickLaunch;
                    objList.Update();
                    context.ExecuteQuery();
                }
            }
            catch (Exception ex)
            {
                // The catch does not reset objList, so the value returned after a failure is
                // whatever was last assigned to it.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return objList;
        }

        #endregion

        #region Items

        /// <summary>Items of a list chosen by a CAML view; an empty query reads all items.</summary>
        public ListItemCollection GetListItems(string strListName, string strQuery)
        {
            if (!cCommonFunctions.LogAndCheck("GetListItems", "bs365.cSharePointHelper", "", strListName)) return null;
            try
            {
                // The list reference is not fetched on its own; the other overload sends the list
                // lookup and the item query in one ExecuteQuery. A missing list therefore fails
                // there and comes back as null from that overload.
                List objList = context.Web.Lists.GetByTitle(strListName);
                return GetListItems(objList, strQuery);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Items of the given list chosen by a CAML view; an empty query reads all items.</summary>
        public ListItemCollection GetListItems(List objList, string strQuery)
        {
            // Unlike the overload taking a list name, a refused check here logs no list name and
            // returns null.
            if (!cCommonFunctions.LogAndCheck("GetListItems", "bs365.cSharePointHelper", "", "")) return null;
            try
            {
                CamlQuery objQuery;
                // Null or "" selects CreateAllItemsQuery; any other text must be a complete <View>
                // element such as the one SaveitembyTitle builds, since it is used as ViewXml
                // unchanged.
                if (string.IsNullOrEmpty(strQuery))
                {
                    objQuery = CamlQuery.CreateAllItemsQuery();
                }
                else
                {
                    objQuery = new CamlQuery();
                    objQuery.ViewXml = strQuery;
                }
                // The items are loaded with their default fields in one round trip; a malformed
                // query or a missing list makes ExecuteQuery throw and the method return null.
                ListItemCollection objItems = objList.GetItems(objQuery);
                context.Load(objItems);
                context.ExecuteQuery();
                return objItems;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>One item of a list, loaded.</summary>
        public ListItem GetItemById(string strListName, int intItemId)
        {
            if (!cCommonFunctions.LogAndCheck("GetItemById", "bs365.cSharePointHelper", "", strListName + " " + intItemId)) return null;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                // List lookup, item lookup and load go to the server together; an id that does not
                // exist makes ExecuteQuery throw, so the method returns null.
                ListItem objItem = objList.GetItemById(intItemId);
                context.Load(objItem);
                context.ExecuteQuery();
                return objItem;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Deletes one item; false when SharePoint refused (e.g. a lookup restricts it).</summary>
        public bool DeleteSPItem(string strListName, int intItemId)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteSPItem", "bs365.cSharePointHelper", "", strListName + " " + intItemId)) return false;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                ListItem objItem = objList.GetItemById(intItemId);
                // DeleteObject only queues the delete; ExecuteQuery sends it, and a missing item
                // or a refused delete throws there, giving false.
                objItem.DeleteObject();
                context.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Writes one value into the item whose Title is strTitle, adding the item when there is
        /// none (the settings lists keep one item per key).
        /// </summary>
        public bool SaveitembyTitle(string strListName, string strTitle, string strFieldName, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("SaveitembyTitle", "bs365.cSharePointHelper", "", strListName + " " + strTitle)) return false;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                // SecurityElement.Escape keeps the title from breaking the CAML: "A&B" is written
                // as "A&amp;B" inside the Value element.
                string strQuery = "<View><Query><Where><Eq><FieldRef Name='Title'/><Value Type='Text'>" + SecurityElement.Escape(strTitle) + "</Value></Eq></Where></Query></View>";
                // A null result (the query failed) leaves objItem null below, so a new item with
                // this title is added.
                ListItemCollection objItems = GetListItems(objList, strQuery);
                ListItem objItem = null;
                if (objItems != null)
                {
                    // The first item whose Title equals strTitle exactly is used; later exact
                    // matches stay untouched.
                    foreach (ListItem objOne in objItems)
                    {
                        // The query matches text without regard to case; the key must match exactly.
                        if (Convert.ToString(objOne["Title"]) == strTitle)
                        {
                            objItem = objOne;
                            break;
                        }
                    }
                }
                if (objItem == null)
                {
                    // A new item gets its Title here so that later calls with the same key find it
                    // through the query above.
                    objItem = objList.AddItem(new ListItemCreationInformation());
                    objItem["Title"] = strTitle;
                }
                // The ListItem indexer takes the field's internal name; GetInternalname maps
                // display titles to these names.
                objItem[strFieldName] = strValue;
                objItem.Update();
                // One ExecuteQuery sends the new item (if any) and the value together, so the item
                // and its value are saved in the same round trip.
                context.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Which of the given names the list has as a field (by title or internal name): the
        /// result maps the index in arrFieldNames to the name.
        /// </summary>
        public Dictionary<int, string> CheckExistingFieldArray(List objList, string[] arrFieldNames)
        {
            Dictionary<int, string> dicExisting = new Dictionary<int, string>();
            // The dictionary is created first so a refused check or a failure still returns an
            // empty map, never null.
            if (!cCommonFunctions.LogAndCheck("CheckExistingFieldArray", "bs365.cSharePointHelper", "", "")) return dicExisting;
            try
            {
                // The fields are loaded once and every name is then checked locally, so any number
                // of names costs one round trip.
                FieldCollection objFields = objList.Fields;
                context.Load(objFields);
                context.ExecuteQuery();
                // Example: {"Title", "Foo", "Status"} on a list without Foo gives {0: "Title", 2:
                // "Status"}; the index lets callers pair results with a parallel array.
                for (int intIndex = 0; intIndex < arrFieldNames.Length; intIndex++)
                {
                    string strName = arrFieldNames[intIndex];
                    if (FieldIn(objFields, strName) != null)
                    {
                        dicExisting[intIndex] = strName;
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return dicExisting;
        }

        /// <summary>True when CheckExistingFieldArray found the name.</summary>
        public bool CheckIfFieldExist(Dictionary<int, string> dicExistingFields, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("CheckIfFieldExist", "bs365.cSharePointHelper", "", strFieldName)) return false;
            try
            {
                // ContainsValue compares with the default string comparer, so the name must match
                // exactly the text passed to CheckExistingFieldArray, case included; a null map
                // gives false.
                return dicExistingFields != null && dicExistingFields.ContainsValue(strFieldName);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>True when the list has a field of this title or internal name.</summary>
        public bool ListFieldExists(List objList, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("ListFieldExists", "bs365.cSharePointHelper", "", strFieldName)) return false;
            try
            {
                // Each call loads the whole field collection; for several names
                // CheckExistingFieldArray needs only one round trip.
                FieldCollection objFields = objList.Fields;
                context.Load(objFields);
                context.ExecuteQuery();
                return FieldIn(objFields, strFieldName) != null;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Searches only the already loaded collection and sends no request; a refused check
        /// returns null, which callers read as no such field.
        /// </summary>
        private static Field FieldIn(FieldCollection objFields, string strName)
        {
            if (!cCommonFunctions.LogAndCheck("FieldIn", "bs365.cSharePointHelper", "", strName)) return null;
            // The internal name is matched first and exactly; only when none matches is the
            // display title compared ignoring case, so "status" finds a field titled "Status".
            Field objField = objFields.FirstOrDefault(f => f.InternalName == strName);
            if (objField == null) objField = objFields.FirstOrDefault(f => string.Equals(f.Title, strName, StringComparison.OrdinalIgnoreCase));
            return objField;
        }

        /// <summary>
        /// Map of a list's fields: display title to internal name (the first field wins when two
        /// share a title). Items are read and written by internal name.
        /// </summary>
        public Dictionary<string, string> GetInternalname(string strListName)
        {
            // A refused check or a failure returns an empty map, which callers see as a list
            // without fields.
            Dictionary<string, string> dicNames = new Dictionary<string, string>();
            if (!cCommonFunctions.LogAndCheck("GetInternalname", "bs365.cSharePointHelper", "", strListName)) return dicNames;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                FieldCollection objFields = objList.Fields;
                context.Load(objFields);
                context.ExecuteQuery();
                foreach (Field objField in objFields)
                {
                    // Fields without a title are skipped, and for two fields sharing a title the
                    // first in the collection order is kept.
                    if (objField.Title != null && !dicNames.ContainsKey(objField.Title))
                    {
                        dicNames.Add(objField.Title, objField.InternalName);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return dicNames;
        }

        /// <summary>
        /// The choices of a choice field, keyed by their position ("0", "1", ...). objList may be
        /// null; the list is then read by its title.
        /// </summary>
        public Dictionary<string, string> GetFieldChoices(string strFieldName, string strListName, List objList)
        {
            Dictionary<string, string> dicChoices = new Dictionary<string, string>();
            if (!cCommonFunctions.LogAndCheck("GetFieldChoices", "bs365.cSharePointHelper", "", strFieldName)) return dicChoices;
            try
            {
                // A given list object is used as it is and strListName is then ignored.
                if (objList == null)
                {
                    objList = context.Web.Lists.GetByTitle(strListName);
                }
                Field objField = objList.Fields.GetByInternalNameOrTitle(strFieldName);
                // CastTo only changes the client-side type; the cast field and its choices are
                // fetched by the following ExecuteQuery, which throws when the name matches no
                // field.
                FieldChoice objChoiceField = context.CastTo<FieldChoice>(objField);
                context.Load(objChoiceField);
                context.ExecuteQuery();
                int intIndex = 0;
                // Keys are positions as strings in the field's choice order: choices {"Open",
                // "Done"} give {"0": "Open", "1": "Done"}. A failure at ExecuteQuery comes before
                // any Add, so it leaves the map empty.
                foreach (string strChoice in objChoiceField.Choices)
                {
                    dicChoices.Add(intIndex.ToString(), strChoice);
                    intIndex++;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return dicChoices;
        }

        /// <summary>
        /// Gives a field a new title and sets whether it is required and must hold unique values
        /// (unique values need an indexed column). Saved at once.
        /// </summary>
        public Field ChangeField(FieldCollection objFields, string strFieldName, string strNewTitle, bool blnEnforceUniqueValues, bool blnRequired)
        {
            if (!cCommonFunctions.LogAndCheck("ChangeField", "bs365.cSharePointHelper", "", strFieldName)) return null;
            try
            {
                // The field is loaded before changing it, so a name that matches no field fails at
                // this first ExecuteQuery and the method returns null with nothing written.
                Field objField = objFields.GetByInternalNameOrTitle(strFieldName);
                context.Load(objField);
                context.ExecuteQuery();
                objField.Title = strNewTitle;
                objField.Required = blnRequired;
                // Indexed is turned on before uniqueness is saved, because unique values need an
                // indexed column; with uniqueness off, Indexed keeps its current value rather than
                // being cleared.
                if (blnEnforceUniqueValues)
                {
                    objField.Indexed = true;
                }
                objField.EnforceUniqueValues = blnEnforceUniqueValues;
                objField.Update();
                context.ExecuteQuery();
                return objField;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Deletes a field (by internal name or title) from the collection's list.</summary>
        public void DeleteField(FieldCollection objFields, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteField", "bs365.cSharePointHelper", "", strFieldName)) return;
            try
            {
                Field objField = objFields.GetByInternalNameOrTitle(strFieldName);
                // The extra load sends its own round trip, so a missing field fails here, before
                // DeleteObject is queued.
                context.Load(objField);
                context.ExecuteQuery();
                objField.DeleteObject();
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Hides a column of a list from its forms and views.</summary>
        public void HideSPColumn(List objList, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("HideSPColumn", "bs365.cSharePointHelper", "", strFieldName)) return;
            try
            {
                // The field is loaded in its own round trip before Hidden is set and saved; a name
                // that matches no field throws at that first ExecuteQuery.
                Field objField = objList.Fields.GetByInternalNameOrTitle(strFieldName);
                context.Load(objField);
                context.ExecuteQuery();
                objField.Hidden = true;
                objField.Update();
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Makes a multi-line text column of a list hold rich text (HTML).</summary>
        public void UpdateFieldToRichText(string strListName, string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateFieldToRichText", "bs365.cSharePointHelper", "", strFieldName)) return;
            try
            {
                List objList = context.Web.Lists.GetByTitle(strListName);
                // CastTo only changes the client-side type; the field and its RichText value come
                // with the next ExecuteQuery.
                FieldMultiLineText objField = context.CastTo<FieldMultiLineText>(objList.Fields.GetByInternalNameOrTitle(strFieldName));
                context.Load(objField);
                context.ExecuteQuery();
                // The field is saved only when it is still plain text, so a second call makes no
                // write.
                if (!objField.RichText)
                {
                    objField.RichText = true;
                    objField.Update();
                    context.ExecuteQuery();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Adding fields

        /// <summary>Adds a single line of text column.</summary>
        public Field AddTextField(List objList, bool blnRequired, bool blnHidden, bool blnEnforceUniqueValues, string strInternalName, string strDisplayName, bool blnShowInNewForm, bool blnShowInEditForm, AddFieldOptions enmOptions)
        {
            if (!cCommonFunctions.LogAndCheck("AddTextField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // Example for "Code"/"Code", required, visible, not unique, shown in both forms:
                // <Field Type='Text' Name='Code' StaticName='Code' DisplayName='Code'
                // Required='TRUE' Hidden='FALSE' ShowInNewForm='TRUE' ShowInEditForm='TRUE'
                // MaxLength='255' />. When unique is asked, EnforceUniqueValues='TRUE' and
                // Indexed='TRUE' are both added; otherwise neither attribute is written.
                string strSchema = "<Field Type='Text'" + NameAttributes(strInternalName, strDisplayName)
                    + Flag("Required", blnRequired) + Flag("Hidden", blnHidden)
                    + (blnEnforceUniqueValues ? Flag("EnforceUniqueValues", true) + Flag("Indexed", true) : "")
                    + Flag("ShowInNewForm", blnShowInNewForm) + Flag("ShowInEditForm", blnShowInEditForm) + " MaxLength='255' />";
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Adds a yes/no column.</summary>
        public Field AddYesNoField(List objList, bool blnRequired, bool blnHidden, bool blnEnforceUniqueValues, string strInternalName, string strDisplayName, bool blnShowInNewForm, bool blnShowInEditForm, AddFieldOptions enmOptions)
        {
            if (!cCommonFunctions.LogAndCheck("AddYesNoField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // A yes/no column cannot be required or unique in SharePoint; it defaults to No.
                string strSchema = "<Field Type='Boolean'" + NameAttributes(strInternalName, strDisplayName)
                    + Flag("Hidden", blnHidden) + Flag("ShowInNewForm", blnShowInNewForm) + Flag("ShowInEditForm", blnShowInEditForm)
                    + "><Default>0</Default></Field>";
                // blnRequired and blnEnforceUniqueValues do not reach this schema; the closing tag
                // is written out because the field carries a Default child element.
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Adds a multiple lines of text column, plain or rich text.</summary>
        public Field AddNoteField(List objList, bool blnRequired, bool blnHidden, string strInternalName, string strDisplayName, bool blnRichText, bool blnUnlimitedLength, bool blnRestrictedMode, AddFieldOptions enmOptions)
        {
            if (!cCommonFunctions.LogAndCheck("AddNoteField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // For rich text, restricted mode selects RichTextMode 'Compatible' and otherwise
                // 'FullHtml'; plain text writes neither RichTextMode nor RestrictedMode. Each note
                // column gets NumLines='6'.
                string strSchema = "<Field Type='Note'" + NameAttributes(strInternalName, strDisplayName)
                    + Flag("Required", blnRequired) + Flag("Hidden", blnHidden) + Flag("RichText", blnRichText)
                    + (blnRichText ? " RichTextMode='" + (blnRestrictedMode ? "Compatible" : "FullHtml") + "'" + Flag("RestrictedMode", blnRestrictedMode) : "")
                    + Flag("UnlimitedLengthInDocumentLibrary", blnUnlimitedLength) + " NumLines='6' />";
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Adds a date (or date and time) column.</summary>
        public Field AddDateTimeField(List objList, bool blnRequired, bool blnHidden, string strInternalName, string strDisplayName, bool blnShowInNewForm, DateTimeFormats enmFormat, bool blnShowInEditForm, AddFieldOptions enmOptions)
        {
            if (!cCommonFunctions.LogAndCheck("AddDateTimeField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // Only DateTimeFormats.DateTime writes Format='DateTime'; DateOnly and NaN both
                // write Format='DateOnly'.
                string strSchema = "<Field Type='DateTime'" + NameAttributes(strInternalName, strDisplayName)
                    + Flag("Required", blnRequired) + Flag("Hidden", blnHidden)
                    + " Format='" + (enmFormat == DateTimeFormats.DateTime ? "DateTime" : "DateOnly") + "'"
                    + Flag("ShowInNewForm", blnShowInNewForm) + Flag("ShowInEditForm", blnShowInEditForm) + " />";
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Adds a choice column (drop-down); its choices are set later.</summary>
        public Field AddChoiceField(List objList, string strDisplayName, bool blnFillInChoice, AddFieldOptions enmOptions, string strInternalName, string strStaticName)
        {
            if (!cCommonFunctions.LogAndCheck("AddChoiceField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // The empty CHOICES element gives a drop-down without entries; GetFieldChoices
                // reads them once they are set. FillInChoice='TRUE' lets users type a value of
                // their own.
                string strSchema = "<Field Type='Choice'" + NameAttributes(strInternalName, strDisplayName, strStaticName)
                    + Flag("FillInChoice", blnFillInChoice) + " Format='Dropdown'><CHOICES /></Field>";
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Adds a lookup column showing strShowField of the list strLookupListId. Restrict or
        /// Cascade delete behaviour needs an indexed column, so it is indexed then.
        /// </summary>
        public Field AddLookupField(List objList, string strLookupListId, string strDisplayName, bool blnRequired, bool blnAllowMultipleValues, LookDeleteType enmDeleteType, string strShowField, string strInternalName, string strStaticName, bool blnIndexed, AddFieldOptions enmOptions)
        {
            if (!cCommonFunctions.LogAndCheck("AddLookupField", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // Any delete behaviour other than None forces an index. Example: Cascade on a
                // single-value lookup writes Indexed='TRUE'; with multiple values allowed the same
                // call writes Indexed='FALSE'.
                bool blnIndex = blnIndexed || enmDeleteType != LookDeleteType.None;
                // new Guid accepts the id with or without braces and throws on anything else,
                // which the catch turns into null; the id is written back in braces in lowercase.
                string strSchema = "<Field Type='Lookup'" + NameAttributes(strInternalName, strDisplayName, strStaticName)
                    + " List='{" + new Guid(strLookupListId).ToString() + "}' ShowField='" + SecurityElement.Escape(strShowField) + "'"
                    + Flag("Required", blnRequired) + Flag("Mult", blnAllowMultipleValues) + Flag("Indexed", blnIndex && !blnAllowMultipleValues)
                    + " RelationshipDeleteBehavior='" + enmDeleteType.ToString() + "' />";
                return AddField(objList, strSchema, enmOptions);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Adds a field from its schema, with the internal name taken from Name, and
        /// returns it loaded.</summary>
        private Field AddField(List objList, string strSchema, AddFieldOptions enmOptions)
        {
            // This method has no catch of its own: failures of AddFieldAsXml or ExecuteQuery reach
            // the try of the calling Add...Field method, which returns null.
            if (!cCommonFunctions.LogAndCheck("AddField", "bs365.cSharePointHelper", "", strSchema)) return null;
            // Showing the column in the default view is taken from the AddFieldToDefaultView bit
            // of the options, so callers control both through one value.
            bool blnToView = (enmOptions & AddFieldOptions.AddFieldToDefaultView) == AddFieldOptions.AddFieldToDefaultView;
            // AddFieldInternalNameHint is always added, so SharePoint takes the Name attribute of
            // the schema as the internal name rather than deriving one from DisplayName.
            Field objField = objList.Fields.AddFieldAsXml(strSchema, blnToView, enmOptions | AddFieldOptions.AddFieldInternalNameHint);
            context.Load(objField);
            context.ExecuteQuery();
            return objField;
        }

        /// <summary>
        /// Example: ("Cost", "Cost &amp; Fee") gives " Name='Cost' StaticName='Cost'
        /// DisplayName='Cost &amp;amp; Fee'". Escape also turns apostrophes into &amp;apos;, which
        /// keeps the single-quoted attributes intact; a null or empty static name falls back to the
        /// internal name.
        /// </summary>
        private static string NameAttributes(string strInternalName, string strDisplayName, string strStaticName = null)
        {
            if (!cCommonFunctions.LogAndCheck("NameAttributes", "bs365.cSharePointHelper", "", strInternalName)) return "";
            return " Name='" + SecurityElement.Escape(strInternalName) + "' StaticName='" + SecurityElement.Escape(string.IsNullOrEmpty(strStaticName) ? strInternalName : strStaticName)
                + "' DisplayName='" + SecurityElement.Escape(strDisplayName) + "'";
        }

        private static string Flag(string strAttribute, bool blnValue)
        {
            // Example: Flag("Hidden", false) gives " Hidden='FALSE'"; the leading space lets
            // results be appended straight after other attributes.
            if (!cCommonFunctions.LogAndCheck("Flag", "bs365.cSharePointHelper", "", strAttribute)) return "";
            return " " + strAttribute + "='" + (blnValue ? "TRUE" : "FALSE") + "'";
        }

        #endregion

        #region Users and site properties

        /// <summary>A user of the site by id, loaded; null when the site has no such user.</summary>
        public User GetUserById(int intUserId)
        {
            if (!cCommonFunctions.LogAndCheck("GetUserById", "bs365.cSharePointHelper", "", intUserId.ToString())) return null;
            try
            {
                // SiteUsers.GetById is resolved by the server at ExecuteQuery; an unknown id
                // throws there and the method returns null.
                User objUser = context.Web.SiteUsers.GetById(intUserId);
                context.Load(objUser);
                context.ExecuteQuery();
                return objUser;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>All users of the site.</summary>
        public List<cUser> GetAllSPUsers()
        {
            // A refused check returns null, while a failed query returns an empty list, so callers
            // have to handle both.
            if (!cCommonFunctions.LogAndCheck("GetAllSPUsers", "bs365.cSharePointHelper", "", "")) return null;
            List<cUser> lstUsers = new List<cUser>();
            try
            {
                UserCollection objUsers = context.Web.SiteUsers;
                context.Load(objUsers);
                context.ExecuteQuery();
                foreach (User objSPUser in objUsers)
                {
                    // Only id, display name (Title) and e-mail are copied into cUser.
                    cUser objUser = new cUser();
                    objUser.ID = objSPUser.Id;
                    objUser.FullName = objSPUser.Title;
                    objUser.Email = objSPUser.Email;
                    lstUsers.Add(objUser);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return lstUsers;
        }

        /// <summary>Writes a value into the site's property bag.</summary>
        public void AddWebProperty(string strKey, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("AddWebProperty", "bs365.cSharePointHelper", "", strKey)) return;
            try
            {
                Web objWeb = context.Web;
                // The property bag is loaded before the write; after that, the value is set by key
                // and saved through Web.Update in a second round trip.
                PropertyValues objProperties = objWeb.AllProperties;
                context.Load(objProperties);
                context.ExecuteQuery();
                // An existing key is overwritten; a new key is added.
                objProperties[strKey] = strValue;
                objWeb.Update();
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>A value of the site's property bag; "" when it is not there.</summary>
        public string GetWebProperty(string strKey)
        {
            if (!cCommonFunctions.LogAndCheck("GetWebProperty", "bs365.cSharePointHelper", "", strKey)) return "";
            try
            {
                PropertyValues objProperties = context.Web.AllProperties;
                context.Load(objProperties);
                context.ExecuteQuery();
                // A missing key and a key holding null both give ""; other values come back
                // through ToString().
                if (objProperties.FieldValues.ContainsKey(strKey) && objProperties.FieldValues[strKey] != null)
                {
                    return objProperties.FieldValues[strKey].ToString();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return "";
        }

        #endregion

        #region Content types and site columns

        /// <summary>
        /// The site content type of this name, created from the parent content type (e.g. 0x0108,
        /// Task) when the site has none. blnCreated tells whether it was created now,
        /// blnListCTAlreadyLinked whether a list of the site uses it already.
        /// </summary>
        public ContentType CreateContentType(string strName, string strParentId, out bool blnCreated, out bool blnListCTAlreadyLinked)
        {
            // Both out values are set before anything else so they hold false on every early
            // return and on failure.
            blnCreated = false;
            blnListCTAlreadyLinked = false;
            if (!cCommonFunctions.LogAndCheck("CreateContentType", "bs365.cSharePointHelper", "", strName)) return null;
            try
            {
                ContentTypeCollection objTypes = context.Web.ContentTypes;
                context.Load(objTypes);
                context.ExecuteQuery();
                // Names are compared exactly, case included, against the site's loaded content
                // types.
                ContentType objCT = objTypes.FirstOrDefault(c => c.Name == strName);
                if (objCT == null)
                {
                    ContentTypeCreationInformation objCreateInfo = new ContentTypeCreationInformation();
                    objCreateInfo.Name = strName;
                    objCreateInfo.Group = strContentTypeGroup;
                    // The parent is looked for by its id string (for example "0x0108") among the
                    // loaded types first; only when that finds nothing is it requested from the
                    // server by GetById, and an unknown id then fails at ExecuteQuery.
                    objCreateInfo.ParentContentType = objTypes.FirstOrDefault(c => c.Id.StringValue == strParentId);
                    if (objCreateInfo.ParentContentType == null)
                    {
                        objCreateInfo.ParentContentType = objTypes.GetById(strParentId);
                    }
                    objCT = objTypes.Add(objCreateInfo);
                    context.Load(objCT);
                    context.ExecuteQuery();
                    // blnCreated turns true only after the ExecuteQuery that creates the type has
                    // succeeded.
                    blnCreated = true;
                }
                else
                {
                    // Only an existing content type is checked for use by lists; one created now
                    // leaves blnListCTAlreadyLinked false. Each list costs one round trip until a
                    // match is found.
                    ListCollection objLists = context.Web.Lists;
                    context.Load(objLists);
                    context.ExecuteQuery();
                    foreach (List objList in objLists)
                    {
                        ContentTypeCollection objListTypes = objList.ContentTypes;
                        context.Load(objListTypes);
                        context.ExecuteQuery();
                        if (objListTypes.Any(c => c.Name == strName))
                        {
                            blnListCTAlreadyLinked = true;
                            break;
                        }
                    }
                }
                return objCT;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Creates a site column of the given type (Text, Note, Number, DateTime, ...) with a fixed
        /// internal name unless the site has it. For a content type created just now an existing
        /// column gets the display name and settings given here.
        /// </summary>
        public Field CreateSiteColumn(bool blnIsCTCreated, string strInternalName, string strDisplayName, string strType, bool blnRequired, bool blnHidden, bool blnIndexed, DateTimeFormats enmFormat, bool blnUnlimitedLength)
        {
            if (!cCommonFunctions.LogAndCheck("CreateSiteColumn", "bs365.cSharePointHelper", "", strInternalName)) return null;
            try
            {
                // Only the site's own Fields collection is searched, by exact internal name.
                FieldCollection objFields = context.Web.Fields;
                context.Load(objFields);
                context.ExecuteQuery();
                Field objField = objFields.FirstOrDefault(f => f.InternalName == strInternalName);
                if (objField != null)
                {
                    // An existing column is updated only when its content type was created in this
                    // run; otherwise it is returned untouched and the display name, flags and
                    // format given here are ignored.
                    if (blnIsCTCreated)
                    {
                        objField.Title = strDisplayName;
                        objField.Required = blnRequired;
                        objField.Hidden = blnHidden;
                        objField.Indexed = blnIndexed;
                        objField.Update();
                        context.ExecuteQuery();
                    }
                    return objField;
                }

                // The display name written here is the internal name itself; strDisplayName is
                // only set after creation, below.
                string strSchema = "<Field Type='" + SecurityElement.Escape(strType) + "'" + NameAttributes(strInternalName, strInternalName)
                    + " Group='" + strColumnGroup + "'" + Flag("Required", blnRequired) + Flag("Hidden", blnHidden) + Flag("Indexed", blnIndexed);
                // Format is written only for date columns, that is when enmFormat is not NaN:
                // DateTime gives Format='DateTime', DateOnly gives Format='DateOnly'.
                if (enmFormat != DateTimeFormats.NaN)
                {
                    strSchema += " Format='" + (enmFormat == DateTimeFormats.DateTime ? "DateTime" : "DateOnly") + "'";
                }
                // A Note column is always plain text here, with NumLines='6' and unlimited length
                // as requested.
                if (strType == "Note")
                {
                    strSchema += Flag("RichText", false) + Flag("UnlimitedLengthInDocumentLibrary", blnUnlimitedLength) + " NumLines='6'";
                }
                strSchema += " />";

                // The column is created under its internal name and then given its display name,
                // so the internal name stays the fixed one.
                objField = objFields.AddFieldAsXml(strSchema, false, AddFieldOptions.AddFieldInternalNameHint);
                context.Load(objField);
                context.ExecuteQuery();
                // Title is changed in a second round trip after creation; the internal name keeps
                // the value given at creation.
                objField.Title = strDisplayName;
                objField.Update();
                context.ExecuteQuery();
                return objField;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Links the site columns to a site content type and removes the links named in
        /// arrColumnsToRemove; the lists using the content type get the columns too. False when
        /// the content type could not be saved.
        /// </summary>
        public bool LinkSiteColumnToCT(ContentType objCT, string[] arrColumns, string[] arrColumnsToRemove)
        {
            if (!cCommonFunctions.LogAndCheck("LinkSiteColumnToCT", "bs365.cSharePointHelper", "", "")) return false;
            try
            {
                // A null content type returns false before any request is sent; null column arrays
                // fail inside the try and also give false.
                if (objCT == null) return false;
                FieldLinkCollection objLinks = objCT.FieldLinks;
                context.Load(objLinks);
                context.ExecuteQuery();
                foreach (string strColumn in arrColumns)
                {
                    // Columns already linked by name are skipped, so calling again with the same
                    // names adds no duplicate links.
                    if (objLinks.Any(l => l.Name == strColumn)) continue;
                    FieldLinkCreationInformation objLinkInfo = new FieldLinkCreationInformation();
                    // The site column is resolved through AvailableFields by internal name or
                    // title; a name that matches nothing makes the ExecuteQuery below throw, so
                    // the method returns false.
                    objLinkInfo.Field = context.Web.AvailableFields.GetByInternalNameOrTitle(strColumn);
                    objCT.FieldLinks.Add(objLinkInfo);
                }
                foreach (string strColumn in arrColumnsToRemove)
                {
                    // Removals are looked up in the links loaded before the additions, and names
                    // that are not linked are ignored.
                    FieldLink objLink = objLinks.FirstOrDefault(l => l.Name == strColumn);
                    if (objLink != null)
                    {
                        objLink.DeleteObject();
                    }
                }
                // Update(true) pushes the change down to the lists using this content type; the
                // links added and removed above and the update are all sent in this one
                // ExecuteQuery.
                objCT.Update(true);
                context.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Adds a site content type to a list (turning content types on for it) unless the list
        /// has it; blnHide hides it on the list.
        /// </summary>
        public void LinkCTToLst(ContentType objCT, List objList, bool blnHide)
        {
            if (!cCommonFunctions.LogAndCheck("LinkCTToLst", "bs365.cSharePointHelper", "", "")) return;
            try
            {
                if (objCT == null || objList == null) return;
                // Turning on content types is only queued here and is sent with the loads of the
                // next ExecuteQuery, so it is saved whether or not the list already has the type.
                objList.ContentTypesEnabled = true;
                objList.Update();
                ContentTypeCollection objListTypes = objList.ContentTypes;
                context.Load(objListTypes);
                context.Load(objCT);
                context.ExecuteQuery();
                // The list's copy is matched by the site type's name, since list content types get
                // their own ids; a name match counts as already linked.
                ContentType objListCT = objListTypes.FirstOrDefault(c => c.Name == objCT.Name);
                if (objListCT == null)
                {
                    objListCT = objListTypes.AddExistingContentType(objCT);
                    context.Load(objListCT);
                    context.ExecuteQuery();
                }
                // Hidden is written only when it differs, and Update(false) saves it on this
                // list's copy alone.
                if (objListCT.Hidden != blnHide)
                {
                    objListCT.Hidden = blnHide;
                    objListCT.Update(false);
                    context.ExecuteQuery();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Links a list column to a content type of that list.</summary>
        public void LinkCTToListField(ContentType objCT, Field objField)
        {
            if (!cCommonFunctions.LogAndCheck("LinkCTToListField", "bs365.cSharePointHelper", "", "")) return;
            try
            {
                // No check for an existing link is made here; Update(false) changes only this
                // content type and pushes nothing further.
                FieldLinkCreationInformation objLinkInfo = new FieldLinkCreationInformation();
                objLinkInfo.Field = objField;
                objCT.FieldLinks.Add(objLinkInfo);
                objCT.Update(false);
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Adds a site column (e.g. AssignedTo) to a list that lacks it.</summary>
        public void LinkSiteColumnInList(string strColumnName, string strListName)
        {
            if (!cCommonFunctions.LogAndCheck("LinkSiteColumnInList", "bs365.cSharePointHelper", "", strColumnName)) return;
            try
            {
                List objList = GetList(strListName);
                // GetList and ListFieldExists each send their own round trip; a missing list or a
                // column found by internal name or title ends the method without a change.
                if (objList == null || ListFieldExists(objList, strColumnName)) return;
                // The column is resolved through AvailableFields, which covers this site's columns
                // and those it inherits; it is added to the list when ExecuteQuery runs.
                Field objSiteColumn = context.Web.AvailableFields.GetByInternalNameOrTitle(strColumnName);
                objList.Fields.Add(objSiteColumn);
                context.ExecuteQuery();
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The list's content type of this name; null when the list has none.</summary>
        public ContentType GetLstCT(List objList, string strName)
        {
            if (!cCommonFunctions.LogAndCheck("GetLstCT", "bs365.cSharePointHelper", "", strName)) return null;
            try
            {
                // The list's content types are loaded fresh on each call and matched by exact
                // name; no match gives null.
                ContentTypeCollection objListTypes = objList.ContentTypes;
                context.Load(objListTypes);
                context.ExecuteQuery();
                return objListTypes.FirstOrDefault(c => c.Name == strName);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Removes the content type of this name from the list.</summary>
        public void DeleteContentTypeFromList(List objList, string strName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteContentTypeFromList", "bs365.cSharePointHelper", "", strName)) return;
            try
            {
                // A missing content type leaves the list unchanged and sends no delete.
                ContentType objListCT = GetLstCT(objList, strName);
                if (objListCT != null)
                {
                    objListCT.DeleteObject();
                    context.ExecuteQuery();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
