/*
 * Sends every read, write and delete on articles, categories, types, settings and custom
 * properties to one of two backends, chosen by the connection type in
 * cCommonVariables.objCommonSettings.objConnectionInfo: cDBOperations for MSAccessDatabase and
 * LocalMsSQL, or the SharePoint helper objects for SharePoint. Connect builds whichever backend
 * objects the configured type needs. The other methods call Connect lazily whenever their backend
 * field is still null, then pass the call through and turn any exception into a logged null or
 * false. Saving an article also compares its incoming attachments with the stored ones, adding,
 * deleting and moving files and folders to match. SharePoint bodies get their inline image links
 * rewritten to the uploaded paths. Results such as field internal names and custom property values
 * are written into the shared settings object rather than kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using bs365;
using System.IO;

namespace KBaseCommonCodes
{
    /// <summary>
    /// Public methods share one shape: gate through LogAndCheck, branch on the configured
    /// connection type, connect lazily if needed, call the backend, and turn exceptions into a
    /// failure value after handing them to cErrorHandling.
    /// </summary>
    public class cDataLayer
    {
        /// <summary>
        /// Backend for the MSAccessDatabase and LocalMsSQL types. It stays null until Connect runs
        /// on that branch, and the lazy connects elsewhere use that null as their cue to connect.
        /// </summary>
        private cDBOperations objDatabase;
        /// <summary>
        /// SharePoint connection helper, built around the client context in Connect. The
        /// internal-name helpers below also use it without checking the connection type.
        /// </summary>
        private cSharePointHelper objSPHelper;
        /// <summary>
        /// Public SharePoint operations object, assigned only after a SharePoint connection
        /// succeeds. A null value therefore means Connect has not yet succeeded on that branch.
        /// </summary>
        public cSharePointFunctions objSPFunc;
        /// <summary>
        /// Upload helper created with the same user, password, domain, authentication mode and site
        /// path as the connection. ProcessSPAttachments uses it to add files to article items.
        /// </summary>
        private cSPAttachment ObjSPAttachment;   

        /// <summary>
        /// The constructor does no work. Nothing is usable until Connect runs, either called
        /// directly or reached through the lazy null checks in the other methods.
        /// </summary>
        public cDataLayer()
        { }

        /// <summary>
        /// This method for connecting the database or Sharepoint Directory
        /// </summary>
        /// <returns>true in success, false in error</returns>
        public bool Connect()
        {
            // Nearly every public entry point starts with this LogAndCheck gate. When it returns
            // false, the method returns its failure value at once, before touching any backend.
            if (!cCommonFunctions.LogAndCheck("Connect", "KBaseCommonCodes.cDataLayer")) return false;
            try
            {
                // Stays false for any connection type other than the three handled below, so an
                // unrecognised type reports failure without connecting.
                bool blnconnected = false;
                //File Based Database
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    // A new cDBOperations replaces any earlier one, so calling Connect again
                    // discards the previous database object.
                    objDatabase = new cDBOperations();
                    blnconnected = objDatabase.Connect();
                }
                //Sharepoint
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    // Counts connection attempts. The check below allows counts 0, 1 and 2, so at
                    // most three ConnectToSP calls are made.
                    int intretrycount = 0;

                    // One client context serves all retries. It is later shared with
                    // cSharePointFunctions, so list operations run on the same site connection
                    // that was authenticated here.
                    Microsoft.SharePoint.Client.ClientContext context =
                        new Microsoft.SharePoint.Client.ClientContext(cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath);
                    objSPHelper = new cSharePointHelper(context);

                    // Loops until connected. For example, three failed attempts move the count 0
                    // to 1, 1 to 2 and 2 to 3. The fourth pass then fails the count check, takes
                    // the else branch and breaks out with false.
                    while (!blnconnected)
                    {
                        if (intretrycount <= 2)
                        {
                            // Site path, credentials, domain and authentication mode all come from
                            // the shared connection settings; the caller passes nothing in.
                            blnconnected = objSPHelper.ConnectToSP(cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath,
                                                            cCommonVariables.objCommonSettings.objConnectionInfo.DBUserName,
                                                            cCommonVariables.objCommonSettings.objConnectionInfo.DBPassword,
                                                            cCommonVariables.objCommonSettings.objConnectionInfo.SPDomain,
                                                            cCommonVariables.objCommonSettings.objConnectionInfo.SPAuthentication);
                            intretrycount = intretrycount + 1;
                        }
                        else
                        {
                            blnconnected = false;
                            break;
                        }
                    }

                    // The attachment and function objects are built only on success. A failed
                    // SharePoint connect therefore leaves objSPFunc as it was, which is null on
                    // first use.
                    if (blnconnected)
                    {
                        ObjSPAttachment = new cSPAttachment(cCommonVariables.objCommonSettings.objConnectionInfo.DBUserName,
                                                              cCommonVariables.objCommonSettings.objConnectionInfo.DBPassword,
                                                              cCommonVariables.objCommonSettings.objConnectionInfo.SPDomain,
                                                              cCommonVariables.objCommonSettings.objConnectionInfo.SPAuthentication,
                                                              cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath);
                        // cSharePointFunctions receives this same context, helper and attachment
                        // object, so every later SharePoint list call goes through the connection
                        // opened above.
                        objSPFunc = new cSharePointFunctions(context, objSPHelper, ObjSPAttachment);
                    }
                }

                return blnconnected;
            }
            catch
            {
                // This catch does not pass the exception to cErrorHandling, unlike the other
                // methods; any exception here simply becomes a false result.
                return false;
            }
        }

        /// <summary>
        /// This method for creating the Sharepoint list
        /// </summary>
        /// <returns>true in sucess, false on error</returns>
        public bool CreateSPList()
        {
            if (!cCommonFunctions.LogAndCheck("CreateSPList", "KBaseCommonCodes.cDataLayer")) return false;
            try
            {
                bool blnretvalue = false;                

                // Only the SharePoint backend has lists to create. For any other connection type
                // the method returns false without connecting.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    bool blntype = false;
                    bool blncategory = false;
                    bool blnarticle = false;
                    bool blnsettings = false;

                    // Lazy connect. Its result is not checked, so if it fails objSPFunc stays
                    // null, the next line throws, and the catch below returns false.
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    // The four creations run in this fixed order: categories, types, articles,
                    // settings. Each runs even if an earlier one returned false, because the
                    // results are stored separately and combined only afterwards.
                    blncategory = objSPFunc.CreateCategorySPList();
                    blntype = objSPFunc.CreateTypeSPList();
                    blnarticle = objSPFunc.CreateArticleSPList();
                    blnsettings = objSPFunc.CreateSettingsSPList();

                    // Success needs all four results to be true; any single false makes the whole
                    // call return false.
                    if ((blntype) && (blncategory) && (blnarticle) && (blnsettings))
                    {
                        blnretvalue = true;
                    }
                    else
                    {
                        blnretvalue = false;
                    }
                }
                else
                {
                    return blnretvalue;
                }

                return blnretvalue;
            }
            catch (System.Exception ex)
            {
                // The exception and the caller's stack frame (one frame up, with file information)
                // go to cErrorHandling. The instance is not kept, and the method then returns its
                // failure value.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Wrapper method for getting articles entries
        /// </summary>
        /// <returns>Dictionary of cArticle Objects</returns>
        public Dictionary<int, cArticle> GetArticles()
        {
            if (!cCommonFunctions.LogAndCheck("GetArticles", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                // Only the file and local SQL backends are handled here. For SharePoint, or any
                // other type, the method returns null.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    // Lazy connect. Connect's result is not checked, so if it fails objDatabase
                    // stays null, the call below throws, and the catch returns null. The same
                    // pattern repeats in the methods below.
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetAllArticlesEntries();
                }               

                return null;               
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for getting Type entries
        /// </summary>
        /// <returns>Dictionary of cType objects</returns>
        public Dictionary<int, cType> GetTypes()
        {
            if (!cCommonFunctions.LogAndCheck("GetTypes", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {

                // These are two separate if blocks rather than else-if, but the first one returns,
                // so at most one backend is queried.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetAllTypeEntries();
                }
                // SharePoint gets its own branch here, unlike GetArticles. An unrecognised
                // connection type falls through to null.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    return objSPFunc.GetSPTypes();
                }
                return null;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for getting Category entries
        /// </summary>
        /// <returns>Dictionary of cCategory objects</returns>
        public Dictionary<int, cCategory> GetCategories()
        {
            if (!cCommonFunctions.LogAndCheck("GetCategories", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {

                // Same dispatch as GetTypes. Both backends return categories keyed by an integer
                // ID.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }                    

                    return objDatabase.GetAllCategoryEntries();
                }
                // Reached only when the connection type is not a database type, because the block
                // above always returns.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    return objSPFunc.GetSPCategories();
                }
                
                return null;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for getting Settings Key Value Paris from database
        /// </summary>
        /// <returns>Dictionary of Key and Values</returns>
        public Dictionary<string, string> GetSettingsDic()
        {
            if (!cCommonFunctions.LogAndCheck("GetSettingsDic", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                // Both branches return settings as string keys and string values. Callers get null
                // when the connection type matches neither branch.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    return objDatabase.GetSettings();
                }
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    return objSPFunc.GetSPSettingsItems();
                }
                return null;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }
       
        /// <summary>
        /// Wrapper method for verifying database and upgrade if needed
        /// </summary>
        /// <returns>boolean - true on sucess, false on error</returns>
        public bool VerifyDataBase()
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", "KBaseCommonCodes.cDataLayer")) return false;

            try
            {
                bool blnretval = false;
                // Only the file and local SQL backends can be verified. SharePoint and
                // unrecognised types both report false, so a caller cannot tell them apart from a
                // failed check.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    blnretval = objDatabase.VerifyDataBase();
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    blnretval = false;
                }
                else
                    blnretval = false;

                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// This method for filling inter names in dictionary for database and recently used features
        /// </summary>
        public void FillInterNameDictionaries()
        {
            if (!cCommonFunctions.LogAndCheck("FillInterNameDictionaries", "KBaseCommonCodes.cDataLayer")) return;
            try
            {
                // Each helper has its own try/catch, so a failure while reading one list does not
                // stop the later ones. The order is types, categories, articles, then settings.
                FillTypeFieldsInterNameDictionaries();
                FillCategoryFieldsInterNameDictionaries();
                FillArticleFieldsInterNameDictionaries();
                FillSettingsFieldsInterNameDictionaries();                
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wrapper method called on loadprofile to cache Settings list internal name
        /// </summary>        
        private void FillSettingsFieldsInterNameDictionaries()
        {
            if (!cCommonFunctions.LogAndCheck("FillTypeFieldsInterNameDictionaries", "KBaseCommonCodes.cDataLayer")) return;
            try
            {              
                // Reads field internal names from the list titled KBaseSettings and replaces the
                // shared settings-name dictionary with the result. This title has no space, unlike
                // the other three list titles.
                cCommonVariables.objCommonSettings.objDicInternalSettingsName = objSPHelper.GetInternalname("KBaseSettings");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wrapper method called on loadprofile to cache Type list internal name
        /// </summary>        
        private void FillTypeFieldsInterNameDictionaries()
        {
            // objSPHelper is set only by a SharePoint Connect. When it is null, for example after
            // a database-only connect, the call below throws, and the error is only passed to
            // cErrorHandling.
            if (!cCommonFunctions.LogAndCheck("FillTypeFieldsInterNameDictionaries", "KBaseCommonCodes.cDataLayer")) return;
            try
            {
                // The result is assigned directly onto the shared settings object, so other code
                // reads the type field names from cCommonVariables rather than from this class.
                cCommonVariables.objCommonSettings.objDicInternalTypeName = objSPHelper.GetInternalname("KBase Types");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wrapper method called on loadprofile to cache Category list internal name
        /// </summary>        
        private void FillCategoryFieldsInterNameDictionaries()
        {
            if (!cCommonFunctions.LogAndCheck("FillCategoryFieldsInterNameDictionaries", "KBaseCommonCodes.cDataLayer")) return;
            try
            {
                // Same pattern for the list titled KBase Categories; the result replaces the
                // shared category-name dictionary.
                cCommonVariables.objCommonSettings.objDicInternalCategoryName = objSPHelper.GetInternalname("KBase Categories");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wrapper method called on loadprofile to cache Article list internal name
        /// </summary>        
        public void FillArticleFieldsInterNameDictionaries()
        {
            // Public, unlike the other three fill helpers, so article field names can be refreshed
            // on their own without re-reading the other lists.
            if (!cCommonFunctions.LogAndCheck("FillArticleFieldsInterNameDictionaries", "KBaseCommonCodes.cDataLayer")) return;
            try
            {
                // Reads the list titled KBase Articles. These names feed the shared article-name
                // dictionary that other code reads.
                cCommonVariables.objCommonSettings.objDicInternalArticleName = objSPHelper.GetInternalname("KBase Articles");
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Wapper method for excuting SQL Commands
        /// </summary>
        /// <param name="SQLCommand">Arrary of SQL Commands</param>
        /// <returns>true on success, false in error</returns>
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", "KBaseCommonCodes.cDataLayer")) return false;
            try
            {
                // Only LocalMsSQL accepts raw commands. An Access database returns false here,
                // even though it uses the same objDatabase backend.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    // The whole command array goes to the backend in one call, and its boolean
                    // result is returned unchanged.
                    return objDatabase.excuteSQLCommands(SQLCommand);
                }

                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }         
        }

        /// <summary>
        /// Process and Update the attachment (delete,add,rename).
        /// </summary>
        /// <param name="OLAttachments">dictionary contains out look attachment</param>
        /// <param name="DBAttachments">dictionary attachment from database</param>
        /// <param name="ArticleID">Article to which Attachment reference to</param>
        /// <param name="TempFolderName">Temp Folder in which attachmnets are stored</param>
        private void ProcessDBAttachments(Dictionary<string, cAttachment> OLAttachments, Dictionary<string, cAttachment> DBAttachments, int ArticleID, string TempFolderName)
        {
            if (!cCommonFunctions.LogAndCheck("ProcessDBAttachments", "KBaseCommonCodes.cDataLayer")) return;
            try
            {
                // Only the database backends are handled; any other connection type returns
                // without touching files or records.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    // Root folder for attachment files. It is the network path for KBase.mdb when
                    // an Access save used a temp folder, and the application folder for KBase
                    // otherwise.
                    string strAttachmentpath;
                    //access
                    if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase)
                        && !string.IsNullOrEmpty(TempFolderName))
                    {
                        strAttachmentpath = cCommonVariables.objCommonSettings.objConnectionInfo.NetworkPath("KBase.mdb");
                        // rename exiting folder                    
                        if (!string.IsNullOrEmpty(Path.Combine(strAttachmentpath, TempFolderName)))
                        {
                            // A new article's attachments are staged in a folder named
                            // TempFolderName. Here that folder is moved to one named after the
                            // article ID; for example, root\tmp1 becomes root\42 for ArticleID 42.
                            DirectoryInfo dir = new DirectoryInfo(Path.Combine(strAttachmentpath, TempFolderName));
                            if (dir.Exists)
                            {
                                // DirectoryInfo.MoveTo throws if the target folder already exists.
                                // The catch then ends the method, so the add and delete steps
                                // below are skipped.
                                dir.MoveTo(Path.Combine(strAttachmentpath, ArticleID.ToString()));
                            }
                        }
                    }
                    else
                    {
                        strAttachmentpath = cCommonFunctions.getAppFolderPath("KBase");
                    }

                    //needed to save
                    if (OLAttachments != null)
                    {
                        foreach (string sKey in OLAttachments.Keys)
                        {
                            // DBAttachments is used here without a null check. A null stored set
                            // throws, and the catch ends the whole reconciliation.
                            if (!DBAttachments.ContainsKey(sKey))
                            {
                                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) &&
                                    !string.IsNullOrEmpty(TempFolderName))
                                {
                                    // Rewrites the staged path to the moved folder. For example,
                                    // C:\KB\tmp1\a.pdf with TempFolderName tmp1 and ArticleID 42
                                    // becomes C:\KB\42\a.pdf. String.Replace changes every
                                    // occurrence of the temp name in the path.
                                    OLAttachments[sKey].AttachmentPath =
                                            OLAttachments[sKey].AttachmentPath.Replace(TempFolderName, ArticleID.ToString());
                                }
                                // The attachment object, with its path possibly rewritten, is
                                // recorded against the saved article's ID.
                                objDatabase.AddAttachment(OLAttachments[sKey], ArticleID);
                            }
                        }
                    }

                    //needed to delete
                    if (DBAttachments != null)
                    {
                        foreach (string sKey in DBAttachments.Keys)
                        {
                            // Likewise, OLAttachments is used without a null check whenever stored
                            // attachments exist.
                            if (!OLAttachments.ContainsKey(sKey))
                            {
                                // The file on disk is removed first, and only when a path is
                                // recorded and the file still exists. The database record is
                                // removed afterwards.
                                if (!string.IsNullOrEmpty(DBAttachments[sKey].AttachmentPath))
                                {
                                    if (File.Exists(DBAttachments[sKey].AttachmentPath))
                                    {
                                        File.Delete(DBAttachments[sKey].AttachmentPath);
                                    }
                                }

                                objDatabase.DeleteAttachment(sKey, ArticleID, false);
                            }
                        }
                    }

                    // Both the article folder and, if one was given, the temp folder are passed to
                    // DeleteDirectoryIfnoFile as a final cleanup step.
                    cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(strAttachmentpath, ArticleID.ToString()));
                    if (!string.IsNullOrEmpty(TempFolderName))
                    {
                        cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(strAttachmentpath, TempFolderName));
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Process and Update the attachment (delete,add,rename).
        /// </summary>
        /// <param name="OLAttachments">dictionary contains out look attachment</param>
        /// <param name="DBAttachments">dictionary attachment from Sharepoint</param>
        /// <param name="ArticleID">Article to which Attachment reference to</param>
        /// <param name="TempFolderName">Temp Folder Name in which the attachmnets are stored.</param>
        /// <param name="Body">Body of the Article, replace with updated inline image link</param>
        /// <returns>Body with updated inline image links</returns>
        private string ProcessSPAttachments(Dictionary<string, cAttachment> OLAttachments, Dictionary<string, cAttachment> DBAttachments, int ArticleID, string TempFolderName, string Body)
        {
            // On a LogAndCheck failure this returns an empty string rather than the body.
            // AddEditArticle writes that empty body back only when inline images are present.
            if (!cCommonFunctions.LogAndCheck("ProcessSPAttachments", "KBaseCommonCodes.cDataLayer")) return "";
            try
            {
                // On this backend the local files are always looked for under the application
                // folder; there is no network-path variant as in the database version.
                string strAttachmentpath = cCommonFunctions.getAppFolderPath("KBase");
                //needed to save
                if (OLAttachments != null)
                {
                    foreach (string sKey in OLAttachments.Keys)
                    {
                        if (!DBAttachments.ContainsKey(sKey))
                        {
                            // Uploads the local file to the item with this ArticleID in the KBase
                            // Articles list. The returned path is what inline references must
                            // point to.
                            string newPath = ObjSPAttachment.AddAttachment(OLAttachments[sKey].AttachmentPath, "KBase Articles", ArticleID, true);
                            // Inline images appear in the HTML body as cid: links. For example,
                            // with InlineImageId img1, every cid:img1 in the body becomes the
                            // uploaded file's path.
                            if (OLAttachments[sKey].Isinline)
                            {
                                //Replace inline image reference in body
                                Body = Body.Replace("cid:" + OLAttachments[sKey].InlineImageId, newPath);
                            }
                        }
                        else
                        {
                            // Attachments that are already stored are not uploaded again. Their
                            // inline references are still rewritten to the stored path, because
                            // the incoming body may still contain cid: links.
                            if (OLAttachments[sKey].Isinline)
                            {
                                //Replace inline image reference in body
                                Body = Body.Replace("cid:" + OLAttachments[sKey].InlineImageId, DBAttachments[sKey].AttachmentPath);
                            }
                        }
                    }
                }

                //needed to delete
                if (DBAttachments != null)
                {
                    foreach (string sKey in DBAttachments.Keys)
                    {
                        // A stored attachment missing from the incoming set is deleted in two
                        // steps: first the local copy, if there is one, then the SharePoint
                        // attachment named by the key.
                        if (!OLAttachments.ContainsKey(sKey))
                        {
                            if (!string.IsNullOrEmpty(DBAttachments[sKey].AttachmentPath))
                            {
                                if (File.Exists(DBAttachments[sKey].AttachmentPath))
                                {
                                    File.Delete(DBAttachments[sKey].AttachmentPath);
                                }
                            }

                            objSPFunc.DeleteAttachment(ArticleID, sKey);
                        }
                    }
                }

                // Cleans up the local article folder and the temp folder in the application
                // folder, in the same way as the database version.
                cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(strAttachmentpath, ArticleID.ToString()));
                if (!string.IsNullOrEmpty(TempFolderName))
                {
                    cCommonFunctions.DeleteDirectoryIfnoFile(Path.Combine(strAttachmentpath, TempFolderName));
                }

                return Body;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                // Body is reassigned as each replacement happens, so after an exception the caller
                // gets the body with whatever links were rewritten before the failure.
                return Body;
            }
        }
        
        /// <summary>
        /// Wrapper method for adding article to database
        /// </summary>
        /// <param name="objArticle">Article Object</param>
        /// <param name="TempFolderName">Temp Folder Name in which the attachmnets are stored.</param>
        /// <param name="ReturnBlankBody">To Determine we need to return the body or not</param>
        /// <returns>cArticle object tha was added to the database</returns>
        public cArticle AddEditArticle(cArticle objArticle, string TempFolderName, bool ReturnBlankBody)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditArticle", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                cArticle objDbArticle = null;

                // The incoming attachments are captured before saving. The saved article's
                // Attachments hold the stored set, and the two sets are compared afterwards.
                Dictionary<string, cAttachment> DicOLAttachment = objArticle.Attachments;

                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // The article is saved first so that its ArticleID exists before attachment
                    // records and folders are named after it.
                    objDbArticle = objDatabase.AddEditArticleEntries(objArticle);
                    ProcessDBAttachments(DicOLAttachment, objDbArticle.Attachments, objDbArticle.ArticleID, TempFolderName);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    objDbArticle = null;
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    
                    // Checked on the incoming attachments before the first save, because the
                    // result decides whether a second save is needed.
                    bool blninlineimagepresent = cCommonFunctions.IsInlineImagePresent(objArticle.Attachments);

                    // The first save creates or updates the list item and yields the ArticleID
                    // that the uploads below attach to.
                    objDbArticle = objSPFunc.AddEditArticleToSPList(objArticle, true);
                    // The body rewrite starts from the caller's description, not from the
                    // description of the saved object.
                    string newBody = objArticle.Description;
                    newBody = ProcessSPAttachments(DicOLAttachment, objDbArticle.Attachments, objDbArticle.ArticleID, TempFolderName, newBody);
                    // Inline images need a second save. Their new paths exist only after upload to
                    // the item created above, so the rewritten body is written back, this time
                    // with the second argument false.
                    if (blninlineimagepresent)
                    {
                        objDbArticle.Description = newBody;
                        objDbArticle = objSPFunc.AddEditArticleToSPList(objDbArticle, false);
                    }
                }
                else
                {
                    // An unrecognised connection type leaves the result null. With ReturnBlankBody
                    // true, the block below then throws, and the catch returns null anyway.
                    objDbArticle = null;
                }

                // ReturnBlankBody clears the description only on the returned object. Saving has
                // already happened above, so the stored body is unaffected.
                if (ReturnBlankBody)
                {
                    objDbArticle.Description = "";
                }

                return objDbArticle;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for adding catgory to database
        /// </summary>
        /// <param name="objCategory">cCategory object</param>
        /// <returns>cCategory object that was added to the database</returns>
        public cCategory AddEditCategory(cCategory objCategory)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCategory", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                cCategory objRetCategory = null;

                // Both backends return the saved category object; an unrecognised connection type
                // returns null.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    objRetCategory = objDatabase.AddEditCategoryEntries(objCategory);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }

                    objRetCategory = objSPFunc.AddEditCategoryToSPList(objCategory);
                }
                else
                {
                    return objRetCategory;
                }                

                return objRetCategory;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for adding type to database
        /// </summary>
        /// <param name="objType">cType object</param>
        /// <returns>cType object that was added to the database</returns>
        public cType AddEditType(cType objType)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditType", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                cType objRetType = null;

                // Same dispatch as AddEditCategory; the caller gets the type object returned by
                // the backend's save.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    objRetType = objDatabase.AddEditTypeEntries(objType);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }

                    objRetType = objSPFunc.AddEditTypeToSPList(objType);
                }
                else
                {
                    return objRetType;
                }                

                return objRetType;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for getting latest type
        /// </summary>
        /// <param name="lastSyncTime">last synchronisation time</param>
        /// <param name="IsFirstTimeSync">is a first time sync</param>
        /// <returns>Dictionary of cType objects</returns>
        public Dictionary<int, cType> GetLatestTypes(DateTime lastSyncTime, bool IsFirstTimeSync)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestTypes", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                Dictionary<int, cType> dicRetType = null;

                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // Both sync parameters, the last sync time and the first-time flag, are passed
                    // to the database backend.
                    dicRetType = objDatabase.GetLatestTypeEntries(lastSyncTime,IsFirstTimeSync);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    // The SharePoint branch does not use lastSyncTime. It passes only the
                    // first-sync flag and a new, empty change dictionary, which is not read after
                    // the call.
                    Dictionary<int, cSharePointChangeItem> dicchangedItems = new Dictionary<int, cSharePointChangeItem>();
                    dicRetType = objSPFunc.GetSyncTypeItems(dicchangedItems, IsFirstTimeSync);
                }
                else
                {
                    return dicRetType;
                }

                return dicRetType;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }
       
        /// <summary>
        /// Wrapper method for getting latest Category
        /// </summary>
        /// <param name="lastSyncTime">last synchronisation time</param>
        /// <param name="IsFirstTimeSync">is a first time sync</param>
        /// <returns>Dictionary of cCategory objects</returns>
        public Dictionary<int, cCategory> GetLatestCategories(DateTime lastSyncTime, bool IsFirstTimeSync)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestCategories", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                Dictionary<int, cCategory> dicRetCategory = null;

                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // As with types, the database backend receives both the last sync time and the
                    // first-time flag.
                    dicRetCategory = objDatabase.GetLatestCategoryEntries(lastSyncTime, IsFirstTimeSync);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    // As with types, the change dictionary is created empty here and not read
                    // afterwards; lastSyncTime is not used on this branch.
                    Dictionary<int, cSharePointChangeItem> dicchangedItems = new Dictionary<int, cSharePointChangeItem>();
                    dicRetCategory = objSPFunc.GetSyncCategoryItems(dicchangedItems, IsFirstTimeSync);
                }
                else
                {
                    return dicRetCategory;
                }

                return dicRetCategory;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Wrapper method for getting latest Articles
        /// </summary>
        /// <param name="FirstCategoryId">First Show Category</param>
        /// <param name="FirstTypeId">First Show Type</param>
        /// <param name="lastSyncTime">last synchronisation time</param>
        /// <param name="IsFirstTimeSync">Is a first time sync</param>
        /// <returns>Dictionary of cArticle objects</returns>
        public Dictionary<int, cArticle> GetLatestArticles(int FirstCategoryId, int FirstTypeId, DateTime lastSyncTime, bool IsFirstTimeSync)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestArticles", "KBaseCommonCodes.cDataLayer")) return null;
            try
            {
                Dictionary<int, cArticle> dicRetArticles = null;               

                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // The database backend receives only the two sync parameters; the category and
                    // type ID parameters are not passed on.
                    dicRetArticles = objDatabase.GetLatestArticleEntries(lastSyncTime, IsFirstTimeSync);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    Dictionary<int, cSharePointChangeItem> dicchangedItems = new Dictionary<int, cSharePointChangeItem>();
                    // Same SharePoint sync call shape as for types and categories, with a fresh
                    // change dictionary and no use of lastSyncTime.
                    dicRetArticles = objSPFunc.GetSyncArticleItems(dicchangedItems, IsFirstTimeSync);
                }
                else
                {
                    return dicRetArticles;
                }
                                
                return dicRetArticles;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }
        
        /// <summary>
        /// Wrapper method for deleting Article entries
        /// </summary>
        /// <param name="intArticleId">ArticleID</param>
        /// <returns>true on success, on error false</returns>
        public bool DeleteArticle(int intArticleId)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteArticles", "KBaseCommonCode.cDataLayer")) return false;
            try
            {
                bool blnretval = false;                

                // The article ID goes straight to the backend. No check for dependent records is
                // made, unlike for categories and types.
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    blnretval = objDatabase.DeleteArticleEntries(intArticleId);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    blnretval = objSPFunc.DeleteSPArticle(intArticleId);
                }
                else
                {
                    return blnretval;
                }                

                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Wrapper method for deleting category entrie
        /// </summary>
        /// <param name="intCategoryId">Category ID</param>
        /// <param name="strCategory">Category Name</param>
        /// <returns>true on success, false on error</returns>
        public bool DeleteCategory(int intCategoryId, string strCategory)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteCategory", "KBaseCommonCode.cDataLayer")) return false;
            try
            {
                bool blnretval = false;


                // Runs for every connection type, before any connect. A category that still has
                // types is refused with a warning whose [APP] placeholder is replaced by the
                // category name.
                if (cCommonVariables.IsTypesExistsForCategory(intCategoryId))
                {
                {
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.
                       Replace("[APP]", strCategory), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                }

                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    
                    // The database delete takes both the ID and the name, while the SharePoint
                    // delete takes only the ID.
                    blnretval = objDatabase.DeleteCategoryEntries(intCategoryId, strCategory);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    blnretval = objSPFunc.DeleteSPCategory(intCategoryId);
                }
                else
                {
                    return blnretval;
                }                

                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }
        

        /// <summary>
        /// Wrapper method for deleting type entries
        /// </summary>
        /// <param name="objType">cType object</param>
        /// <returns>true on success, false in error</returns>
        public bool DeleteType(cType objType)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteType", "KBaseCommonCode.cDataLayer")) return false;
            try
            {
                bool blnretval = false;
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                     (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }

                    // A type still referenced by articles is refused with the same warning, built
                    // from the type's name. Only an unreferenced type is deleted.
                    if (objDatabase.IsArticleExistForType(objType.TypeID))
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.
                           Replace("[APP]", objType.Type), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        blnretval = false;
                    }
                    else
                    {
                        blnretval = objDatabase.DeleteTypeEntries(objType.TypeID, objType.Type);
                    }
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }

                    // The SharePoint check receives the whole cType object, while the database
                    // check receives only its ID.
                    if (objSPFunc.IsArticlesPresentforType(objType))
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.
                           Replace("[APP]", objType.Type), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        blnretval = false;
                    }
                    else
                    {
                        blnretval = objSPFunc.DeleteSPType(objType.TypeID);
                    }
                    
                }
                else
                {
                    return blnretval;
                }
                                
                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Wrapper method for adding key to database
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="ID">Value</param>
        /// <returns>true on success, false on error</returns>
        public bool AddKey(string key, string ID)
        {
            if (!cCommonFunctions.LogAndCheck("AddKey", "KBaseCommonCode.cDataLayer")) return false;
            try
            {
                // Key and value both pass through TrimtoFirst255 before dispatch, so both backends
                // receive the same shortened strings. Unlike the custom-property methods below,
                // this method does not update the cached settings dictionary.
                key = cCommonFunctions.TrimtoFirst255(key);
                ID = cCommonFunctions.TrimtoFirst255(ID);

                bool blnretval = false;
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    blnretval = objDatabase.AddSettings(key, ID);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    blnretval = objSPFunc.AddEditSettingsToSPList(key, ID);
                }
                else
                {
                    return blnretval;
                }
                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Wrapper method for adding and editing custom user property
        /// </summary>
        /// <param name="objStringKeyValuesProp">Struct Containing Old Dta and new data</param>
        /// <returns>true on success, false on error</returns>
        public bool AddEditCustomuserProperties(cStringKeyValuesProperties objStringKeyValuesProp)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCustomuserProperties", "KBaseCommonCode.cDataLayer")) return false;
            try
            {
                bool blnretval = false;
                if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                    (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                {
                    if (objDatabase == null)
                    {
                        Connect();
                    }
                    blnretval = objDatabase.AddEditCustomuserPro(objStringKeyValuesProp);
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                {
                    if (objSPFunc == null)
                    {
                        Connect();
                    }
                    blnretval = objSPFunc.AddEditCustomuserPro(objStringKeyValuesProp);
                }
                else
                {
                    return blnretval;
                }

                // The in-memory settings cache is changed only after the backend reports success,
                // so a failed save leaves the cache as it was.
                if(blnretval)
                {
                    // Custom properties are cached under a Custom_ prefix; for example, NewKey
                    // Region with NewValue EU becomes Custom_Region = EU. An existing entry is
                    // removed and re-added, because Dictionary.Add throws on a duplicate key.
                    if (cCommonVariables.objCommonSettings.objDicSettings.ContainsKey("Custom_" + objStringKeyValuesProp.NewKey))
                    {
                        cCommonVariables.objCommonSettings.objDicSettings.Remove("Custom_" + objStringKeyValuesProp.NewKey);
                        cCommonVariables.objCommonSettings.objDicSettings.Add("Custom_" + objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewValue);
                    }
                    else
                    {
                        cCommonVariables.objCommonSettings.objDicSettings.Add("Custom_" + objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewValue);
                    }
                }
                return blnretval;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Wrapper method for deleting custom user field
        /// </summary>
        /// <param name="strOldFiledName">old field name</param>
        /// <returns>true on success, false on error</returns>
        public bool DeleteCustomField(string strOldFiledName)
        {
                // Runs without the LogAndCheck gate that every other public method here starts
                // with.
                try
                {
                    bool blnretval = false;
                    if ((cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.MSAccessDatabase) ||
                        (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.LocalMsSQL))
                    {
                        if (objDatabase == null)
                        {
                            Connect();
                        }
                        blnretval = objDatabase.DeleteCustomuserPro(strOldFiledName);
                    }
                    else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SharePoint)
                    {
                        if (objSPFunc == null)
                        {
                            Connect();
                        }
                        blnretval = objSPFunc.DeleteCustomUserProperty(strOldFiledName);
                    }
                    else
                    {
                        return blnretval;
                    }

                    // Only on success is the field's Custom_ entry dropped from the cache. For
                    // example, deleting Region removes Custom_Region if it is present.
                    if (blnretval)
                    {
                        if (cCommonVariables.objCommonSettings.objDicSettings.ContainsKey("Custom_" + strOldFiledName))
                        {
                            cCommonVariables.objCommonSettings.objDicSettings.Remove("Custom_" + strOldFiledName);
                        }
                    }
                    return blnretval;
                }
                catch (System.Exception ex)
                {
                    cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                    return false;
                }
        }
    }
}
