/*
 * Reads and writes a knowledge base of articles, categories, types, attachments and key/value
 * settings in either an Access or a SQL Server database, depending on the connection type held in
 * the shared global settings. Public add, edit, read and delete methods build SQL text, run it
 * through a cDataBaseCommands instance, and map result rows onto cArticle, cCategory and cType
 * objects through private row-mapping helpers. Custom article fields are kept in two places that
 * must agree: a "Custom_" column on tblArticles and a "Custom_" key in tblSettings, which the
 * article SELECT reads to pick its extra columns. Most methods start with a LogAndCheck gate and
 * report failure through cErrorHandling plus a null, false or empty result rather than by
 * throwing.
 */
using System;
using System.Collections.Generic;
using bs365;
using System.Diagnostics;
using System.IO;

namespace KBaseCommonCodes
{
    /// <summary>
    /// Holds no per-call state beyond the database helper and connection string, so one instance
    /// can serve any sequence of calls; which backend runs and which custom fields exist comes from
    /// cCommonVariables at the moment each method runs.
    /// </summary>
    public class cDBOperations
    {
        #region Private Variables and properites

        /// <summary>
        /// Command helper used for every query, command and schema check; the add/edit methods also
        /// use it to fill an updatable table and to read the new identity value.
        /// </summary>
        cDataBaseCommands objDatabase;
        /// <summary>
        /// The same path string handed to objDatabase, kept so the add/edit methods can open their
        /// own OleDbConnection and reuse it for both the adapter update and the identity read.
        /// </summary>
        string _connectionString = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the connection path from global settings once; a later change to that global is
        /// not seen by an instance that already exists.
        /// </summary>
        public cDBOperations()
        {
            objDatabase = new cDataBaseCommands(cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath);
            _connectionString = cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath;
        }

        #endregion

        #region Get values from database and set objects

        /// <summary>
        /// Returns whatever the command helper reports for the connection test; any exception is
        /// logged and turned into false.
        /// </summary>
        public bool Connect()
        {
            // When the gate returns false the method stops at once with its failure value, here
            // false; the same pattern opens most methods below.
            if (!cCommonFunctions.LogAndCheck("Connect", this.GetType().ToString(), "", ""))
                return false;

            try
            {
                return objDatabase.CheckConnection();
            }
            catch (Exception ex)
            {
                // The error object is built only for its side effects; the frame skip of one and
                // the false flag are passed the same way in every handler in this class.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Asks the command helper to confirm the three core tables; tblAttachments and tblSettings
        /// are not in the list, so they are not part of this check.
        /// </summary>
        public bool VerifyDataBase()
        {
            if (!cCommonFunctions.LogAndCheck("VerifyDataBase", this.GetType().ToString(), "", ""))
                return false;

            try
            {
                List<string> strTableName = new List<string>();
                strTableName.Add("tblCategories");
                strTableName.Add("tblArticles");
                strTableName.Add("tblTypes");
                return objDatabase.VerifyDataBase(strTableName);
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Only OleDb exceptions are caught here, so any other exception type from
                // VerifyDataBase reaches the caller.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Passes the batch of SQL statements straight to the command helper and returns its
        /// result; an exception becomes false.
        /// </summary>
        public bool excuteSQLCommands(string[] SQLCommand)
        {
            if (!cCommonFunctions.LogAndCheck("excuteSQLCommands", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                return objDatabase.excuteSQLCommands(SQLCommand);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Upserts one article: a row whose ArticleID matches the object is edited, otherwise a new
        /// row is inserted and the generated ID is written back into the object. Returns the same
        /// object with Attachments refreshed, or null on any failure.
        /// </summary>
        public cArticle AddEditArticleEntries(cArticle objArticles)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditArticleEntries", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                using (System.Data.OleDb.OleDbConnection OleDbCon1 = new System.Data.OleDb.OleDbConnection())
                {
                    OleDbCon1.ConnectionString = _connectionString;
                    System.Data.OleDb.OleDbDataAdapter OleDbAdapter = null;
                    // The ArticleID is joined into the SQL text as a number; an ID with no
                    // matching row, such as 0 for a new article, sends the method down the insert
                    // path.
                    string strSql = "Select * from tblArticles where ArticleID = " + objArticles.ArticleID;
                    // The adapter is returned through the ref parameter and bound to OleDbCon1, so
                    // Update must run before the using block disposes the connection.
                    System.Data.DataTable objTable = objDatabase.GetAddUpdateDataTable(strSql, ref OleDbAdapter, OleDbCon1);
                    System.Data.DataRow objRow;
                    bool bAdd = false;
                    // An empty result is the only signal for insert; an existing row is edited in
                    // place so the adapter issues an UPDATE.
                    if (objTable.Rows.Count == 0)
                    {
                        bAdd = true;
                        objRow = objTable.NewRow();
                        // CreatedDate is set only on insert, in UTC, while ModifiedDate below is
                        // refreshed in UTC on every save.
                        objRow["CreatedDate"] = DateTime.UtcNow;
                    }
                    else
                    {
                        objRow = objTable.Rows[0];
                    }

                    objRow["Subject"] = objArticles.Subject;
                    // CategoryID and TypeID are widened to Int64 before being stored; Deleted is
                    // converted to a Boolean for the same column mapping.
                    objRow["CategoryID"] = Convert.ToInt64(objArticles.CategoryID);
                    objRow["TypeID"] = Convert.ToInt64(objArticles.TypeID);
                    objRow["Description"] = objArticles.Description;
                    objRow["CreatedBy"] = objArticles.CreatedBy;
                    objRow["ModifiedDate"] = DateTime.UtcNow;
                    objRow["Deleted"] = Convert.ToBoolean(objArticles.Deleted);
                    // Custom values are written only when the article carries a non-null,
                    // non-empty dictionary; otherwise the existing custom columns of an edited row
                    // are left as they were.
                    if (objArticles.objDicCustomsUserProperties != null)
                    {
                        if (objArticles.objDicCustomsUserProperties.Count > 0)
                        {
                            string strType = "";
                            foreach (KeyValuePair<string, string> kvp in objArticles.objDicCustomsUserProperties)
                            {
                                // The field type ("Yes/No" or "Text") comes from the global
                                // custom-property table, keyed by the same property name the
                                // article uses.
                                if (cCommonVariables.objDicCustomsUserProperties.ContainsKey(kvp.Key))
                                {
                                    strType = cCommonVariables.objDicCustomsUserProperties[kvp.Key];
                                }

                                // A Yes/No value is compared with the localized yes and no words;
                                // any other text writes nothing, so the column keeps its old value
                                // or its default.
                                if (strType == "Yes/No")
                                {
                                    if (kvp.Value == cCommonVariables.objLang.LNGYES)
                                    {
                                        // The column name is "Custom_" plus the key trimmed with
                                        // spaces turned into underscores: key "Due Date " maps to
                                        // column "Custom_Due_Date".
                                        objRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")] = true;
                                    }
                                    else if (kvp.Value == cCommonVariables.objLang.LNGNO)
                                    {
                                        objRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")] = false;
                                    }

                                }
                                else if (strType == "Text")
                                {
                                    objRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")] = kvp.Value;
                                }

                            }

                        }
                    }

                    // A NewRow is detached until added here; adding it before filling the fields
                    // is not needed, but it must be added before Update or nothing is inserted.
                    if (bAdd)
                    {
                        objTable.Rows.Add(objRow);
                    }
                    // Pushes the single insert or update through the adapter that was built on
                    // OleDbCon1; the connection must still be open for the identity read that
                    // follows.
                    OleDbAdapter.Update(objTable);

                    if (bAdd)
                    {
                        // The new identity is read on the same connection as the insert, which is
                        // why OleDbCon1 stays alive until after this call.
                        objArticles.ArticleID = objDatabase.GetNewAutoId(OleDbCon1);
                        objArticles.Attachments = new Dictionary<string, bs365.cAttachment>();
                    }
                    else
                    {
                        // On edit, attachment metadata is reloaded without writing any files to
                        // disk, since CreateFile is false.
                        objArticles.Attachments = GetAttachments(objArticles.ArticleID, false);
                    }

                    OleDbCon1.Close();
                    return objArticles;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing custom column or a conversion error, yields
                // null instead of a partly updated object.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Stores one attachment record for an article. Access keeps only the file path; SQL Server
        /// stores the file bytes in the row. Nothing happens when the source file does not exist,
        /// and errors are logged, not thrown.
        /// </summary>
        public void AddAttachment(cAttachment objAttachment, int ArticleId)
        {
            if (!cCommonFunctions.LogAndCheck("AddAttachment", "KBaseCommonCode.cDBOperations", "", ""))
                return;

            try
            {


                // Every step, including folder creation and the insert, is skipped when
                // AttachmentPath does not point at an existing file.
                if (File.Exists(objAttachment.AttachmentPath))
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                    {
                        // For Access a per-article folder named after the ArticleId is made beside
                        // the database file; the path stored in the row is still the attachment's
                        // own path.
                        string appPathMachineKey = cCommonVariables.objCommonSettings.objConnectionInfo.NetworkPath("KBase.mdb") + "\\" + ArticleId;
                        if (!Directory.Exists(appPathMachineKey))
                        {
                            Directory.CreateDirectory(appPathMachineKey);
                        }
                    }

                    // The column list differs by backend in its last column, path for Access and
                    // binary data for SQL Server, and the VALUES clause below has to follow that
                    // same order.
                    string strSql = "Insert into tblAttachments (AttachmentFileName,ArticleID,InlineId,IsInline,";
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                    {
                        strSql = strSql + "AttachmentPath";
                    }
                    else
                    {
                        strSql = strSql + "AttachmentData";
                    }
                    // Text values pass through GetSafeDBInsertCommand and are wrapped in single
                    // quotes; the ArticleId is joined in as a bare number.
                    strSql = strSql + ") values ('" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.AttachmentName) + "', " + ArticleId + ", '" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.InlineImageId) + "',";

                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                    {
                        // For Access the Boolean is written unquoted as True or False, the literal
                        // form the Access engine takes for a Yes/No column.
                        strSql = strSql + objAttachment.Isinline + ",'" + cCommonFunctions.GetSafeDBInsertCommand(objAttachment.AttachmentPath) + "')";
                        objDatabase.ExecuteCommand(strSql);
                    }
                    else
                    {
                        // For SQL Server the flag is written as the quoted text 'True' or 'False',
                        // and the file contents go in through the @Attachment VarBinary parameter
                        // instead of the SQL text.
                        strSql = strSql + "'" + objAttachment.Isinline + "',@Attachment)";
                        byte[] Attachment = File.ReadAllBytes(objAttachment.AttachmentPath);
                        System.Data.SqlClient.SqlParameter parmFileData = new System.Data.SqlClient.SqlParameter("@Attachment", System.Data.SqlDbType.VarBinary);
                        parmFileData.Value = Attachment;
                        // The source file is removed once its bytes are in memory, before the
                        // insert runs.
                        File.Delete(objAttachment.AttachmentPath);
                        objDatabase.InsertBinaryDatainSQLServer(strSql, parmFileData);

                    }
                   
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Upserts one type by TypeID using the same fill, edit or add, update and identity-read
        /// steps as the article path; returns the object with its TypeID set, or null on failure.
        /// </summary>
        public cType AddEditTypeEntries(cType objTypes)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditTypeEntries", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                using (System.Data.OleDb.OleDbConnection OleDbCon1 = new System.Data.OleDb.OleDbConnection())
                {
                    OleDbCon1.ConnectionString = _connectionString;
                    System.Data.OleDb.OleDbDataAdapter OleDbAdapter = null;
                    string strSql = "Select * from tblTypes where TypeID = " + Convert.ToInt64(objTypes.TypeID);
                    System.Data.DataTable objTable = objDatabase.GetAddUpdateDataTable(strSql, ref OleDbAdapter, OleDbCon1);
                    System.Data.DataRow objRow;
                    bool bAdd = false;
                    if (objTable.Rows.Count == 0)
                    {
                        bAdd = true;
                        objRow = objTable.NewRow();
                        // Type and category rows are stamped with local time from DateTime.Now,
                        // while article rows use UTC.
                        objRow["CreatedDate"] = DateTime.Now;
                    }
                    else
                    {
                        objRow = objTable.Rows[0];
                    }

                    objRow["Type"] = objTypes.Type;
                    objRow["CategoryID"] = Convert.ToInt64(objTypes.CategoryID);
                    // A null or empty description is stored as an empty string, so the Description
                    // column never receives null from this method.
                    if (!string.IsNullOrEmpty(objTypes.Description))
                    {
                        objRow["Description"] = objTypes.Description;
                    }
                    else
                    {
                        objRow["Description"] = "";
                    }

                    objRow["ModifiedDate"] = DateTime.Now;
                    objRow["Deleted"] = Convert.ToBoolean(objTypes.Deleted);
                    if (bAdd)
                    {
                        objTable.Rows.Add(objRow);
                    }
                    OleDbAdapter.Update(objTable);
                    if (bAdd)
                    {
                        // Only an inserted type gets a new TypeID; an edited type keeps the ID it
                        // came in with.
                        objTypes.TypeID = objDatabase.GetNewAutoId(OleDbCon1);
                    }
                    OleDbCon1.Close();
                    return objTypes;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Upserts one category by CategoryID in the same way as types, minus the CategoryID field
        /// itself; returns the object with its ID set, or null on failure.
        /// </summary>
        public cCategory AddEditCategoryEntries(cCategory objCategory)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCategoryEntries", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                using (System.Data.OleDb.OleDbConnection OleDbCon1 = new System.Data.OleDb.OleDbConnection())
                {
                    OleDbCon1.ConnectionString = _connectionString;
                    System.Data.OleDb.OleDbDataAdapter OleDbAdapter = null;
                    string strSql = "Select * from tblCategories where CategoryID = " + Convert.ToInt64(objCategory.CategoryID);
                    System.Data.DataTable objTable = objDatabase.GetAddUpdateDataTable(strSql, ref OleDbAdapter, OleDbCon1);
                    System.Data.DataRow objRow;
                    bool bAdd = false;
                    if (objTable.Rows.Count == 0)
                    {
                        bAdd = true;
                        objRow = objTable.NewRow();
                        objRow["CreatedDate"] = DateTime.Now;
                    }
                    else
                    {
                        objRow = objTable.Rows[0];
                    }

                    objRow["Category"] = objCategory.Category;
                    if (!string.IsNullOrEmpty(objCategory.Description))
                    {
                        objRow["Description"] = objCategory.Description;
                    }
                    else
                    {
                        objRow["Description"] = "";
                    }

                    objRow["ModifiedDate"] = DateTime.Now;
                    objRow["Deleted"] = Convert.ToBoolean(objCategory.Deleted);
                    if (bAdd)
                    {
                        objTable.Rows.Add(objRow);
                    }
                    OleDbAdapter.Update(objTable);
                    if (bAdd)
                    {
                        objCategory.CategoryID = objDatabase.GetNewAutoId(OleDbCon1);
                    }
                    OleDbCon1.Close();
                    return objCategory;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Loads every category whose Deleted flag is false, keyed by CategoryID and ordered by
        /// name, with no date filter applied.
        /// </summary>
        public Dictionary<int, cCategory> GetAllCategoryEntries()
        {
            if (!cCommonFunctions.LogAndCheck("GetAllCategoryEntries", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                Dictionary<int, cCategory> objDicCategories = new Dictionary<int, cCategory>();
                string strSql = "";

                // With IsNewDownload true there is no ModifiedDate filter, and IncludeDeleted true
                // appends "where Deleted = False" (quoted 'False' on SQL Server), so deleted
                // categories are left out.
                strSql = SelectCategoryCommand(DateTime.Now, true, false, true);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cCategory cCategoryProp = new cCategory();
                            SetCategoryProperties(objTable.Rows[i], cCategoryProp);
                            // If two rows share an ID, the first one read is kept and later ones
                            // are dropped.
                            if (!objDicCategories.ContainsKey(cCategoryProp.CategoryID))
                            {
                                objDicCategories.Add(cCategoryProp.CategoryID, cCategoryProp);
                            }
                        }
                    }
                }
                else
                {
                    // A null table from the command helper is reported as null, unlike an empty
                    // table, which returns an empty dictionary.
                    return null;
                }
                return objDicCategories;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }

        }

        /// <summary>
        /// Loads every type whose Deleted flag is false, keyed by TypeID and ordered by name, with
        /// null returned only when the query yields no table.
        /// </summary>
        public Dictionary<int, cType> GetAllTypeEntries()
        {
            if (!cCommonFunctions.LogAndCheck("GetAllTypeEntries", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                Dictionary<int, cType> objDicTypes = new Dictionary<int, cType>();
                string strSql = "";

                // Same flag pattern as the category load: no date filter, deleted rows excluded.
                strSql = SelectTypeCommand(DateTime.Now, true, false, true);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cType cTypeProp = new cType();
                            SetTypeProperties(objTable.Rows[i], cTypeProp);
                            if (!objDicTypes.ContainsKey(cTypeProp.TypeID))
                            {
                                objDicTypes.Add(cTypeProp.TypeID, cTypeProp);
                            }
                        }
                    }
                }
                else
                {
                    return null;
                }

                return objDicTypes;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }

        }

        /// <summary>
        /// Loads all articles, deleted ones included, each with its attachments written to local
        /// files when the backend is SQL Server.
        /// </summary>
        public Dictionary<int, cArticle> GetAllArticlesEntries()
        {
            if (!cCommonFunctions.LogAndCheck("GetAllArticlesEntries", "KBaseCommonCode.cDBOperations", "", ""))
                return null;
            try
            {
                Dictionary<int, cArticle> objDicArticles = new Dictionary<int, cArticle>();
                // IsNewDownload true and IncludeDeleted false, so the statement has no WHERE
                // clause and returns every row, ordered by Subject.
                string strSql = SelectArticleCommand(DateTime.Now, true, false, false);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cArticle cArticleProp = new cArticle();
                            SetArticleProperties(objTable.Rows[i], cArticleProp);
                            if (!objDicArticles.ContainsKey(cArticleProp.ArticleID))
                            {
                                // Attachments are loaded only for the first row seen with a given
                                // ID, so a duplicate row costs no extra attachment query.
                                cArticleProp.Attachments = GetAttachments(cArticleProp.ArticleID, true);
                                objDicArticles.Add(cArticleProp.ArticleID, cArticleProp);
                            }
                        }
                    }
                }

                // A null table yields an empty dictionary here, not null as in the category and
                // type loads.
                return objDicArticles;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }

        }

        /// <summary>
        /// Builds a dictionary of attachments for one article, keyed by file name. On Access the
        /// stored path is returned; on SQL Server the binary data is written to a per-article
        /// folder under the app folder when CreateFile is true, otherwise the path is left unset.
        /// </summary>
        Dictionary<string, cAttachment> GetAttachments(int ArticleID, bool CreateFile)
        {
            Dictionary<string, cAttachment> objAttachments = new Dictionary<string, cAttachment>();

            // A failed gate returns an empty dictionary rather than null, so callers can assign
            // the result to Attachments without a null check.
            if (!cCommonFunctions.LogAndCheck("objAttachments", "KBaseCommonCode.cDBOperations", "", ""))
                return objAttachments;

            try
            {

                string strAppPath = "";
                string strSql = "";
                // The column order is fixed because rows are read by index below: ID, name, inline
                // flag, inline ID, then path or data.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                {
                    strSql = "Select AttachmentID, AttachmentFileName, IsInline, InlineId, AttachmentPath from tblAttachments where ArticleID = " + ArticleID;
                }
                else
                {
                    // The local folder is the "KBase" app folder plus the article ID, for example
                    // a folder named 42 for article 42.
                    string strAppFolderPath = cCommonFunctions.getAppFolderPath("KBase");
                    strAppPath = Path.Combine(strAppFolderPath, ArticleID.ToString());

                    // The binary column is selected only when files are to be written, so
                    // metadata-only reads do not pull attachment bytes.
                    if (CreateFile)
                    {
                        strSql = "Select AttachmentID, AttachmentFileName, IsInline, InlineId, AttachmentData  from tblAttachments where ArticleID = " + ArticleID;
                    }
                    else
                    {
                        strSql = "Select AttachmentID, AttachmentFileName, IsInline, InlineId from tblAttachments where ArticleID = " + ArticleID;
                    }
                }

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {
                        // The folder is created only when rows exist, so articles without
                        // attachments leave no empty folders behind.
                        if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                        {
                            if (!Directory.Exists(strAppPath))
                            {
                                Directory.CreateDirectory(strAppPath);
                            }
                        }

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {
                            bs365.cAttachment objAttach = new bs365.cAttachment();
                            // Fields are read by position, matching the SELECT column order built
                            // above.
                            objAttach.AttachmentID = objTable.Rows[i][0].ToString();
                            objAttach.AttachmentName = objTable.Rows[i][1].ToString();
                            objAttach.Isinline = Convert.ToBoolean(objTable.Rows[i][2]);
                            objAttach.InlineImageId = objTable.Rows[i][3].ToString();

                            if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                            {
                                // For Access the fifth column is the stored path and no file is
                                // copied.
                                objAttach.AttachmentPath = objTable.Rows[i][4].ToString();
                            }
                            else
                            {
                                if (CreateFile)
                                {
                                    // The file is named after AttachmentName inside the article
                                    // folder, so two attachments with the same name would target
                                    // the same file.
                                    string strFile = Path.Combine(strAppPath, objAttach.AttachmentName);

                                    byte[] objAttachment = (byte[])objTable.Rows[i][4];
                                    // An existing file is deleted first and the code waits 100 ms
                                    // before the file is created again.
                                    if (File.Exists(strFile))
                                    {
                                        File.Delete(strFile);
                                        System.Threading.Thread.Sleep(100);
                                    }

                                    // FileMode.Create truncates or creates the file, and the
                                    // writer is closed before the path is recorded on the
                                    // attachment.
                                    BinaryWriter objWrite = new BinaryWriter(File.Open(strFile, FileMode.Create));
                                    objWrite.Write(objAttachment);
                                    objWrite.Flush();
                                    objWrite.Close();
                                    objWrite = null;
                                    objAttach.AttachmentPath = strFile;
                                }
                            }
                            // The first attachment with a given name wins; later rows with the
                            // same name are skipped.
                            if (!objAttachments.ContainsKey(objAttach.AttachmentName))
                            {
                                objAttachments.Add(objAttach.AttachmentName, objAttach);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the attachments collected up to that point are still
                // returned.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }

            return objAttachments;
        }

        /// <summary>
        /// Returns categories changed since DateModified, or all categories when IsNewDownload is
        /// true; deleted ones are included so callers can see removals.
        /// </summary>
        public Dictionary<int, cCategory> GetLatestCategoryEntries(DateTime DateModified, bool IsNewDownload)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestCategoryEntries", "KBaseCommonCode.cDBOperations", "", ""))
                return null;
            try
            {
                Dictionary<int, cCategory> objDicCategories = new Dictionary<int, cCategory>();
                // IncludeDeleted false adds no Deleted filter; with IsNewDownload false the query
                // keeps rows where ModifiedDate >= DateModified, formatted for the active backend.
                string strSql = SelectCategoryCommand(DateModified, IsNewDownload, false, false);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cCategory cCategoryProp = new cCategory();
                            SetCategoryProperties(objTable.Rows[i], cCategoryProp);

                            if (!objDicCategories.ContainsKey(cCategoryProp.CategoryID))
                            {
                                objDicCategories.Add(cCategoryProp.CategoryID, cCategoryProp);
                            }
                        }
                    }
                }
                return objDicCategories;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Returns types changed since DateModified, or all types when IsNewDownload is true,
        /// deleted ones included, keyed by TypeID.
        /// </summary>
        public Dictionary<int, cType> GetLatestTypeEntries(DateTime DateModified, bool IsNewDownload)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestTypeEntries", "KBaseCommonCode.cDBOperations", "", ""))
                return null;
            try
            {
                Dictionary<int, cType> objDicTypes = new Dictionary<int, cType>();
                string strSql = SelectTypeCommand(DateModified, IsNewDownload, false, false);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cType cTypeProp = new cType();
                            SetTypeProperties(objTable.Rows[i], cTypeProp);
                            if (!objDicTypes.ContainsKey(cTypeProp.TypeID))
                            {
                                objDicTypes.Add(cTypeProp.TypeID, cTypeProp);
                            }

                        }
                    }
                }
                return objDicTypes;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Returns articles changed since DateModified, or all of them when IsNewDownload is true,
        /// with attachments loaded and written to disk where the backend needs it.
        /// </summary>
        public Dictionary<int, cArticle> GetLatestArticleEntries(DateTime DateModified, bool IsNewDownload)
        {
            if (!cCommonFunctions.LogAndCheck("GetLatestArticleEntries", "KBaseCommonCode.cDBOperations", "", ""))
                return null;
            try
            {
                Dictionary<int, cArticle> objDicArticles = new Dictionary<int, cArticle>();
                string strSql = SelectArticleCommand(DateModified, IsNewDownload, false, false);

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {

                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {

                            cArticle cArticleProp = new cArticle();
                            SetArticleProperties(objTable.Rows[i], cArticleProp);
                            if (!objDicArticles.ContainsKey(cArticleProp.ArticleID))
                            {
                                cArticleProp.Attachments = GetAttachments(cArticleProp.ArticleID, true);
                                objDicArticles.Add(cArticleProp.ArticleID, cArticleProp);
                            }

                        }
                    }
                }
                return objDicArticles;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// Reads every row of tblSettings into a key/value dictionary, with both values turned into
        /// strings.
        /// </summary>
        public Dictionary<string, string> GetSettings()
        {
            if (!cCommonFunctions.LogAndCheck("GetSettings", this.GetType().ToString(), "", ""))
                return null;
            try
            {
                Dictionary<string, string> objDicSettings = new Dictionary<string, string>();
                string strSql = "select [Key],[Value] from tblSettings";

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {
                        for (int i = 0; i < objTable.Rows.Count; i++)
                        {
                            // Dictionary.Add throws on a repeated key, which the catch below turns
                            // into a null result for the whole load.
                            objDicSettings.Add(objTable.Rows[i][0].ToString(), objTable.Rows[i][1].ToString());
                        }
                    }
                }
                return objDicSettings;
            }

            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }

        }

        #endregion

        #region Methods

        /// <summary>
        /// Reports whether tblSettings holds a row with the given key; any error reads as false,
        /// meaning not found.
        /// </summary>
        public bool CheckSettingsInfo(string strKey)
        {
            if (!cCommonFunctions.LogAndCheck("CheckSettingsInfo", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                bool bSettingExist = false;
                string strSql = "";
                // SQL Server gets an N prefix so the key is compared as a Unicode literal; Access
                // takes the plain quoted string.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                {
                    strSql = "select [Key], [Value] from tblSettings where [Key] = '" + cCommonFunctions.GetSafeDBInsertCommand(strKey) + "'";
                }
                else
                {
                    strSql = "select [Key], [Value] from tblSettings where [Key] = N'" + cCommonFunctions.GetSafeDBInsertCommand(strKey) + "'";
                }


                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {
                        bSettingExist = true;
                    }
                }

                return bSettingExist;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }

        }

        /// <summary>
        /// Inserts a setting when its key is absent or updates it when present, and on success
        /// mirrors the value into the in-memory settings dictionary.
        /// </summary>
        public bool AddSettings(string strKey, string strValue)
        {
            try
            {
                if (!cCommonFunctions.LogAndCheck("AddSettings", this.GetType().ToString(), "", ""))
                    return false;
                bool bSuccess = false;

                // The existence check runs as its own query before the insert, so two callers
                // adding the same key at once can both see it as absent.
                bool bSettings = CheckSettingsInfo(strKey);

                if (!bSettings)
                {
                    try
                    {
                        string strSqlNewWord = "INSERT INTO tblSettings([Key],[Value]) Values";
                        if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                        {
                            strSqlNewWord += "(N'" + cCommonFunctions.GetSafeDBInsertCommand(strKey) + "',N'" + cCommonFunctions.GetSafeDBInsertCommand(strValue) + "')";
                        }
                        else
                        {
                            strSqlNewWord += "('" + cCommonFunctions.GetSafeDBInsertCommand(strKey) + "','" + cCommonFunctions.GetSafeDBInsertCommand(strValue) + "')";
                        }

                        int intDBReturn = objDatabase.ExecuteCommand(strSqlNewWord);
                        // The code treats a command result of 0 as success; only then is the
                        // cached settings dictionary updated, so cache and table stay in step.
                        if (intDBReturn == 0)
                        {
                            cCommonVariables.objCommonSettings.objDicSettings[strKey] = strValue;
                            bSuccess = true;
                        }
                    }
                    catch (System.Data.OleDb.OleDbException ex)
                    {
                        cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                        bSuccess = false;
                    }
                }
                else
                {
                    // An existing key is routed to EditSettings, which also updates the cache on
                    // success.
                    bSuccess = EditSettings(strKey, strValue);
                }
                return bSuccess;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Updates the value of an existing key; a key that is not present still runs the UPDATE,
        /// and the result is judged only by the command's return code.
        /// </summary>
        public bool EditSettings(string strKey, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("EditSettings", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                bool bSuccess = false;

                string strSql = "update tblSettings set [Value]='" + cCommonFunctions.GetSafeDBInsertCommand(strValue) + "'";
                strSql = strSql + " where [Key] = '" + cCommonFunctions.GetSafeDBInsertCommand(strKey) + "'";

                int intDBReturn = objDatabase.ExecuteCommand(strSql);
                // Same success rule as AddSettings: a return of 0 marks success and refreshes the
                // cached value.
                if (intDBReturn == 0)
                {
                    cCommonVariables.objCommonSettings.objDicSettings[strKey] = strValue;
                    bSuccess = true;
                }
                return bSuccess;
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Soft-deletes an article by setting its Deleted flag and bumping ModifiedDate, then
        /// removes all its attachment rows and, if empty, its folder beside the database file.
        /// </summary>
        public bool DeleteArticleEntries(int intArticleId)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteArticleEntries", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                bool blnSuccess = false;
                string strSql = null;
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    // The soft-deleted row is stamped one minute ahead of UTC now. Incremental
                    // reads keep rows with ModifiedDate >= the last read time, so a read whose
                    // cutoff falls up to a minute after the delete still returns the row and sees
                    // the Deleted flag.
                    strSql = "update tblArticles set  Deleted = 'True', ModifiedDate = " + cCommonFunctions.GetSQLDateFormat(DateTime.UtcNow.AddMinutes(1)) + " where ArticleID = " + intArticleId;
                }
                else
                {
                    strSql = "update tblArticles set  Deleted = True, ModifiedDate = " + cCommonFunctions.GetAccessDateFormat(DateTime.UtcNow.AddMinutes(1)) + " where ArticleID = " + intArticleId;
                }

                // A return of 0 is read as success; any other value makes the result false, but
                // attachment clean-up below still runs.
                int intDBReturn = objDatabase.ExecuteCommand(strSql);
                if (intDBReturn == 0)
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }

                // The empty name is ignored because deleteAll is true, so every attachment row for
                // the article is deleted.
                DeleteAttachment("",intArticleId, true);
                cCommonFunctions.DeleteDirectoryIfnoFile(cCommonVariables.objCommonSettings.objConnectionInfo.NetworkPath("KBase.mdb") + "\\" + intArticleId);

                return blnSuccess;
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Soft-deletes a type by flagging it and bumping ModifiedDate one minute ahead; strType is
        /// only used in the message shown when the database refuses the change.
        /// </summary>
        public bool DeleteTypeEntries(int intTypeId, string strType)
        {
            bool blnSuccess = false;
            if (!cCommonFunctions.LogAndCheck("DeleteTypeEntries", this.GetType().ToString(), "", ""))
                return false;

            string strSql = "";
            if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
            {
                // This timestamp uses local time from DateTime.Now, unlike the article delete,
                // which uses UTC.
                strSql = "update tblTypes set Deleted = 'True', ModifiedDate = " + cCommonFunctions.GetSQLDateFormat(DateTime.Now.AddMinutes(1)) + " where TypeID = " + intTypeId;
            }
            else
                {
                strSql = "update tblTypes set Deleted = True, ModifiedDate = " + cCommonFunctions.GetAccessDateFormat(DateTime.Now.AddMinutes(1)) + " where TypeID = " + intTypeId;
            }

            try
            {
                int intDBReturn = objDatabase.ExecuteCommand(strSql);
                // Success is assumed as soon as the command returns; only the two return codes
                // checked below turn it back to false.
                blnSuccess = true;
                if (intDBReturn == 0)
                {
                    blnSuccess = true;
                }
                // For these two specific return codes the user sees the localized "cannot delete"
                // text with [APP] replaced by the type name, and the method returns false.
                if (intDBReturn == -2147467259 || intDBReturn == -2147217873)
                {
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.Replace("[APP]", strType), System.Windows.Forms.MessageBoxButtons.OK);
                    blnSuccess = false;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }

            return blnSuccess;
        }

        /// <summary>
        /// Soft-deletes a category only when no live article still refers to it; otherwise the user
        /// is told and nothing is changed.
        /// </summary>
        public bool DeleteCategoryEntries(int intCategory, string strCategory)
        {
            bool blnSuccess = false;
            if (!cCommonFunctions.LogAndCheck("DeleteCategoryEntries", this.GetType().ToString(), "", ""))
                return false;

            bool blnIsArticleExistForCategory = false;
            string strSql = "";
            // Only articles whose Deleted flag is false count, so a category whose articles were
            // all soft-deleted can itself be deleted.
            blnIsArticleExistForCategory = IsArticleExistForCategory(intCategory);

            if (!blnIsArticleExistForCategory)
            {
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    strSql = "update tblCategories set Deleted = 'True', ModifiedDate = " + cCommonFunctions.GetSQLDateFormat(DateTime.Now.AddMinutes(1)) + " where CategoryID = " + intCategory;
                }
                else
                {
                    strSql = "update tblCategories set Deleted = True, ModifiedDate = " + cCommonFunctions.GetAccessDateFormat(DateTime.Now.AddMinutes(1)) + " where CategoryID = " + intCategory;
                }


                try
                {
                    int intDBReturn = objDatabase.ExecuteCommand(strSql);
                    blnSuccess = true;
                    if (intDBReturn == 0)
                    {
                        blnSuccess = true;
                    }
                    if (intDBReturn == -2147467259 || intDBReturn == -2147217873)
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.Replace("[APP]", strCategory), System.Windows.Forms.MessageBoxButtons.OK);
                        blnSuccess = false;
                    }
                }
                catch (Exception ex)
                {
                    cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                    return false;
                }
            }
            else
            {
                // The same localized message as the failure path below, shown before any SQL is
                // run.
                cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGYOUCANNOTDELETEENTRIES.Replace("[APP]", strCategory), System.Windows.Forms.MessageBoxButtons.OK);
                blnSuccess = false;
            }

            return blnSuccess;
        }

        /// <summary>
        /// Removes attachment rows for one article: all of them when deleteAll is true or the name
        /// is empty, otherwise only the row with that file name. Only rows are deleted; files on
        /// disk are left alone.
        /// </summary>
        public void DeleteAttachment(string AttachmentName, int ArticleId, bool deleteAll)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteAttachment", "KBaseCommonCode.cDBOperations", "", ""))
                return;

            try
            {
                string strSql = "delete from tblAttachments where ArticleID = " + ArticleId;
                // The name filter is added only for a single-name delete; Access and SQL Server
                // differ only in the N prefix on the literal.
                if (!deleteAll && !string.IsNullOrEmpty(AttachmentName))
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                    {
                        strSql = strSql + " and AttachmentFileName = '" + cCommonFunctions.GetSafeDBInsertCommand(AttachmentName) + "'";
                    }
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + " and AttachmentFileName = N'" + cCommonFunctions.GetSafeDBInsertCommand(AttachmentName) + "'";
                    }
                }
                
                objDatabase.ExecuteCommand(strSql);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Returns true when at least one article with Deleted false uses the given type; errors
        /// read as false.
        /// </summary>
        public bool IsArticleExistForType(int TypeId)
        {
            if (!cCommonFunctions.LogAndCheck("IsArticleExistForType", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                bool blnreturn = false;
                // select * fetches whole rows only to count them; any non-empty result means the
                // type is still in use.
                string strSql = "select * from tblArticles where TypeID = " + TypeId + "";
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    strSql = strSql + "  and Deleted = 'False'";
                }
                else
                {
                    strSql = strSql + "  and Deleted = False";
                }

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {
                        blnreturn = true;
                    }
                }
                return blnreturn;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// The category version of the same check, called by DeleteCategoryEntries before it flags
        /// a category as deleted.
        /// </summary>
        bool IsArticleExistForCategory(int CategoryId)
        {
            if (!cCommonFunctions.LogAndCheck("IsArticleExistForCategory", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                bool blnreturn = false;
                string strSql = "select * from tblArticles where CategoryID = " + CategoryId + "";
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    strSql = strSql + "  and Deleted = 'False'";
                }
                else
                {
                    strSql = strSql + "  and Deleted = False";
                }

                System.Data.DataTable objTable = objDatabase.GetDataTable(strSql);
                if (objTable != null)
                {
                    if (objTable.Rows.Count > 0)
                    {
                        blnreturn = true;
                    }
                }
                return blnreturn;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Structure Base Methods

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
        /// becomes "[a]]b]".
        /// </summary>
        private static string QuoteIdentifier(string strName)
        {
            return "[" + strName.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds the article SELECT used by the load methods. The first nine columns are fixed and
        /// in the order SetArticleProperties reads by index; each custom column named in the
        /// settings cache follows them.
        /// </summary>
        string SelectArticleCommand(DateTime DateModified, bool IsNewDownload, bool IsTopone, bool IncludeDeleted)
        {
            if (!cCommonFunctions.LogAndCheck("SelectArticleCommand", this.GetType().ToString(), "", ""))
                return "";
            try
            {
                string strSql = "";
                strSql = strSql + "Select ";
                // IsTopone adds "top 1" and later switches the order to ArticleID descending, so
                // the single row returned is the highest ID.
                if (IsTopone)
                {
                    strSql = strSql + "top 1 ";
                }

                strSql = strSql + "ArticleID, Subject, CategoryID, TypeID, Description, CreatedBy, CreatedDate, ModifiedDate, Deleted ";

                // Extra columns come from the cached settings, not from tblArticles itself, so a
                // custom column has to be registered in settings to be selected.
                if (cCommonVariables.objCommonSettings.objDicSettings != null)
                {
                    if (cCommonVariables.objCommonSettings.objDicSettings.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kvp in cCommonVariables.objCommonSettings.objDicSettings)
                        {
                            if (!string.IsNullOrEmpty(kvp.Key))
                            {
                                // Any key containing "Custom_" counts: setting "Custom_Due Date"
                                // adds the column [Custom_Due_Date].
                                if (kvp.Key.Trim().Contains("Custom_"))
                                {
                                    strSql = strSql + "," + QuoteIdentifier(kvp.Key.Trim().Replace(" ", "_"));
                                }
                            }
                        }
                    }
                }



                strSql = strSql + " From tblArticles";

                // Incremental reads keep rows with ModifiedDate at or after DateModified, written
                // in the date format of the active backend.
                if (!IsNewDownload)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetSQLDateFormat(DateModified);
                    }
                    else
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetAccessDateFormat(DateModified);
                    }
                }

                // Despite its name, true appends a filter that keeps only rows whose Deleted flag
                // is false.
                if (IncludeDeleted)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + "  where Deleted = 'False'";
                    }
                    else
                    {
                        strSql = strSql + "  where Deleted = False";
                    }
                }

                // Normal reads are ordered by Subject so dictionaries are filled in title order.
                if (IsTopone)
                {
                    strSql = strSql + " order by ArticleID desc";
                }
                else
                {
                    strSql = strSql + " order by Subject";
                }
                return strSql;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Builds the category SELECT with the same optional top-1, date and Deleted clauses as the
        /// article version; the six columns match the indexes in SetCategoryProperties.
        /// </summary>
        string SelectCategoryCommand(DateTime DateModified, bool IsNewDownload, bool IsTopone, bool IncludeDeleted)
        {
            if (!cCommonFunctions.LogAndCheck("SelectCategoryCommand", this.GetType().ToString(), "", ""))
                return "";
            try
            {
                string strSql = "";
                strSql = strSql + "Select ";
                if (IsTopone)
                {
                    strSql = strSql + "top 1 ";
                }
                strSql = strSql + "CategoryID, Category, Description, CreatedDate, ModifiedDate, Deleted ";
                strSql = strSql + "From tblCategories";

                if (!IsNewDownload)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetSQLDateFormat(DateModified);
                    }
                    else
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetAccessDateFormat(DateModified);
                    }
                }

                if (IncludeDeleted)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + "  where Deleted = 'False'";
                    }
                    else
                    {
                        strSql = strSql + "  where Deleted = False";
                    }
                }

                if (IsTopone)
                {
                    strSql = strSql + " order by CategoryID desc";
                }
                else
                {
                    strSql = strSql + " order by Category";
                }
                return strSql;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Builds the type SELECT in the same way; the seven columns match the indexes in
        /// SetTypeProperties.
        /// </summary>
        string SelectTypeCommand(DateTime DateModified, bool IsNewDownload, bool IsTopone, bool IncludeDeleted)
        {
            if (!cCommonFunctions.LogAndCheck("SelectTypeCommand", this.GetType().ToString(), "", ""))
                return "";
            try
            {
                string strSql = "";
                strSql = strSql + "Select ";
                if (IsTopone)
                {
                    strSql = strSql + "top 1 ";
                }

                strSql = strSql + "TypeID, Type, CategoryID, Description, CreatedDate, ModifiedDate, Deleted ";
                strSql = strSql + "From tblTypes";

                if (!IsNewDownload)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetSQLDateFormat(DateModified);
                    }
                    else
                    {
                        strSql = strSql + " where ModifiedDate >= " + cCommonFunctions.GetAccessDateFormat(DateModified);
                    }
                }

                if (IncludeDeleted)
                {
                    if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                    {
                        strSql = strSql + "  where Deleted = 'False'";
                    }
                    else
                    {
                        strSql = strSql + "  where Deleted = False";
                    }
                }

                if (IsTopone)
                {
                    strSql = strSql + " order by TypeID desc";
                }
                else
                {
                    strSql = strSql + " order by Type";
                }
                return strSql;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Copies one article row onto an article object by column index, filling defaults for
        /// nulls, turning stored dates into local time and adding one entry per defined custom
        /// property. Errors are logged and leave the object partly filled.
        /// </summary>
        void SetArticleProperties(System.Data.DataRow objDataRow, cArticle objArticleProp)
        {
            if (!cCommonFunctions.LogAndCheck("SetArticleProperties", this.GetType().ToString(), "", ""))
                return;

            try
            {
                // ArticleID is read without a null check; a null here throws and the outer catch
                // stops the mapping.
                objArticleProp.ArticleID = Convert.ToInt32(objDataRow[0]);

                if (objDataRow[1] != DBNull.Value)
                {
                    objArticleProp.Subject = objDataRow[1].ToString();
                }
                else
                {
                    objArticleProp.Subject = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objArticleProp.CategoryID = Convert.ToInt32(objDataRow[2]);
                }


                if (objDataRow[3] != DBNull.Value)
                {
                    objArticleProp.TypeID = Convert.ToInt32(objDataRow[3]);
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objArticleProp.Description = objDataRow[4].ToString();
                }
                else
                {
                    objArticleProp.Description = "";
                }

                if (objDataRow[5] != DBNull.Value)
                {
                    objArticleProp.CreatedBy = objDataRow[5].ToString();
                }
                else
                {
                    objArticleProp.CreatedBy = "";
                }


                if (objDataRow[6] != DBNull.Value)
                {
                    // The stored value is treated as UTC and shifted to local time: 10:00 stored,
                    // with a local offset of +2 hours, reads as 12:00.
                    objArticleProp.CreatedDate = Convert.ToDateTime(objDataRow[6]).ToLocalTime();
                }
                else
                {
                    // A missing date falls back to the current time rather than a fixed minimum
                    // value.
                    objArticleProp.CreatedDate = DateTime.Now.ToLocalTime();
                }

                if (objDataRow[7] != DBNull.Value)
                {
                    objArticleProp.ModifiedDate = Convert.ToDateTime(objDataRow[7]).ToLocalTime();
                }
                else
                {
                    objArticleProp.ModifiedDate = DateTime.Now.ToLocalTime();
                }

                if (objDataRow[8] != DBNull.Value)
                {
                    objArticleProp.Deleted = Convert.ToBoolean(objDataRow[8]);
                }
                else
                {
                    objArticleProp.Deleted = false;
                }

                // Every globally defined custom property gets an entry, even when its column is
                // absent from the row, so each article exposes the same set of keys.
                if (cCommonVariables.objDicCustomsUserProperties != null)
                {
                    foreach (KeyValuePair<string, string> kvp in cCommonVariables.objDicCustomsUserProperties)
                    {
                        string strValue = "";
                        if (kvp.Value == "Yes/No")
                        {
                            bool blnValue = false;
                            try
                            {
                                // A missing column makes the indexer throw; that catch and the
                                // inner conversion catch both fall back to false, which becomes
                                // the localized "no".
                                if (objDataRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")] != DBNull.Value)
                                {
                                    try
                                    {
                                        blnValue = Convert.ToBoolean(objDataRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")]);
                                    }
                                    catch
                                    {

                                        blnValue = false;
                                    }
                                }
                            }
                            catch
                            {
                                blnValue = false;
                            }

                            if (blnValue == true)
                            {
                                strValue = cCommonVariables.objLang.LNGYES;
                            }
                            else
                            {
                                strValue = cCommonVariables.objLang.LNGNO;
                            }
                        }
                        else
                        {
                            try
                            {
                                if (objDataRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")] != DBNull.Value)
                                {
                                    strValue = Convert.ToString(objDataRow["Custom_" + (kvp.Key).Trim().Replace(" ", "_")]);
                                }
                                else
                                {
                                    strValue = "";
                                }
                            }
                            catch
                            {
                                strValue = "";
                            }
                        }
                        // Add throws if the article's dictionary already has this key, and the
                        // outer catch then stops the remaining properties.
                        objArticleProp.objDicCustomsUserProperties.Add(kvp.Key, strValue);
                    }
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Maps a category row by index; dates are cast straight to DateTime with no local-time
        /// shift, and nulls default to empty text, current UTC time or false.
        /// </summary>
        void SetCategoryProperties(System.Data.DataRow objDataRow, cCategory objCategoryProp)
        {
            if (!cCommonFunctions.LogAndCheck("SetCategoryProperties", this.GetType().ToString(), "", ""))
                return;
            try
            {
                objCategoryProp.CategoryID = Convert.ToInt32(objDataRow[0]);

                if (objDataRow[1] != DBNull.Value)
                {
                    objCategoryProp.Category = objDataRow[1].ToString();
                }
                else
                {
                    objCategoryProp.Category = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objCategoryProp.Description = objDataRow[2].ToString();
                }
                else
                {
                    objCategoryProp.Description = "";
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    // A direct cast, so a non-DateTime value throws and the rest of the mapping is
                    // skipped.
                    objCategoryProp.CreatedDate = (DateTime)objDataRow[3];
                }
                else
                {
                    objCategoryProp.CreatedDate = DateTime.UtcNow;
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objCategoryProp.ModifiedDate = (DateTime)objDataRow[4];
                }
                else
                {
                    objCategoryProp.ModifiedDate = DateTime.UtcNow;
                }

                if (objDataRow[5] != DBNull.Value)
                {
                    objCategoryProp.Deleted = Convert.ToBoolean(objDataRow[5]);
                }
                else
                {
                    objCategoryProp.Deleted = false;
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Maps a type row by index in the same way as categories; a null CategoryID leaves the
        /// object's existing value unchanged.
        /// </summary>
        void SetTypeProperties(System.Data.DataRow objDataRow, cType objTypeProp)
        {
            if (!cCommonFunctions.LogAndCheck("SetTypeProperties", this.GetType().ToString(), "", ""))
                return;
            try
            {
                objTypeProp.TypeID = Convert.ToInt32(objDataRow[0]);

                if (objDataRow[1] != DBNull.Value)
                {
                    objTypeProp.Type = objDataRow[1].ToString();
                }
                else
                {
                    objTypeProp.Type = "";
                }

                if (objDataRow[2] != DBNull.Value)
                {
                    objTypeProp.CategoryID = Convert.ToInt32(objDataRow[2]);
                }

                if (objDataRow[3] != DBNull.Value)
                {
                    objTypeProp.Description = objDataRow[3].ToString();
                }
                else
                {
                    objTypeProp.Description = "";
                }

                if (objDataRow[4] != DBNull.Value)
                {
                    objTypeProp.CreatedDate = (DateTime)objDataRow[4];
                }
                else
                {
                    objTypeProp.CreatedDate = DateTime.UtcNow;
                }

                if (objDataRow[5] != DBNull.Value)
                {
                    objTypeProp.ModifiedDate = (DateTime)objDataRow[5];
                }
                else
                {
                    objTypeProp.ModifiedDate = DateTime.UtcNow;
                }

                if (objDataRow[6] != DBNull.Value)
                {
                    objTypeProp.Deleted = Convert.ToBoolean(objDataRow[6]);
                }
                else
                {
                    objTypeProp.Deleted = false;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region CustomUserProperties

        /// <summary>
        /// Adds a custom article field: first the column on tblArticles, then the "Custom_" key in
        /// settings holding the field type. Nothing is done when OldKey is set and a setting for it
        /// already exists, which returns false.
        /// </summary>
        public bool AddEditCustomuserPro(bs365.cStringKeyValuesProperties objStringKeyValuesProp)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditCustomuserPro", this.GetType().ToString(), "", ""))
                return false;

            bool blnAddEdit = false;
            try
            {
                bool bSettings = false;
                // With OldKey null the existence check is skipped and the method goes straight to
                // adding NewKey.
                if (objStringKeyValuesProp.OldKey != null)
                {
                    bSettings = CheckSettingsInfo("Custom_" + objStringKeyValuesProp.OldKey);
                }

                // If the old key is set but has no setting row, the new field is added as if it
                // were new.
                if (!bSettings)
                {
                    blnAddEdit = AddCustomFieldIntblArticle("Custom_" + objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewValue);
                    if (blnAddEdit)
                    {
                        // The setting is written only after the column was added, so a failed
                        // ALTER leaves settings untouched.
                        blnAddEdit = AddSettings("Custom_" + objStringKeyValuesProp.NewKey, objStringKeyValuesProp.NewValue);
                    }
                }
                return blnAddEdit;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Adds a nullable column to tblArticles: Access gets TEXT or YESNO and SQL Server gets
        /// nvarchar(255) or bit, based on the "Text" or "Yes/No" type.
        /// </summary>
        bool AddCustomFieldIntblArticle(string strFieldName, string strFieldType)
        {
            if (!cCommonFunctions.LogAndCheck("AddCostomFieldIntblArticle", this.GetType().ToString(), "", ""))
                return false;

            try
            {
                //Change the name "Custom Text1" to "Custom_Text1"
                strFieldName = strFieldName.Trim().Replace(" ", "_");

                string strSearchSql = "";
                bool blnSuccess = false;
                // The same field type string selects a different SQL type per backend; the quoted
                // name keeps any remaining characters inside brackets.
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                {
                    if (strFieldType == "Text")
                    {
                        strSearchSql = "ALTER TABLE tblArticles ADD " + QuoteIdentifier(strFieldName) + " TEXT";
                    }
                    else if (strFieldType == "Yes/No")
                    {
                        strSearchSql = "ALTER TABLE tblArticles ADD " + QuoteIdentifier(strFieldName) + " YESNO";
                    }
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    if (strFieldType == "Text")
                    {
                        strSearchSql = "ALTER TABLE tblArticles ADD " + QuoteIdentifier(strFieldName) + " [nvarchar](255) NULL";
                    }
                    else if (strFieldType == "Yes/No")
                    {
                        strSearchSql = "ALTER TABLE tblArticles ADD " + QuoteIdentifier(strFieldName) + " [bit] NULL";
                    }
                }

                // The code treats a return of 0 as success.
                int intDBReturn = objDatabase.ExecuteCommand(strSearchSql);
                if (intDBReturn == 0)
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }

                return blnSuccess;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Renames a custom column; for Access no statement is built, so the method returns false
        /// without contacting the database.
        /// </summary>
        bool RenameCustomFieldIntblArticle(string strOldFieldName, string strNewFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("RenameCustomFieldIntblArticle", this.GetType().ToString(), "", ""))
                return false;

            try
            {

                string strSearchSql = "";


                bool blnSuccess = false;
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                {
                    // The empty string makes the execute step below skip and the result stay
                    // false.
                    strSearchSql = "";
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    strSearchSql = "ALTER TABLE tblArticles RENAME COLUMN '" + cCommonFunctions.GetSafeDBInsertCommand(strOldFieldName) + "' to '" + cCommonFunctions.GetSafeDBInsertCommand(strNewFieldName) + "'";
                }

                // Only a non-empty statement runs, and a return of 0 counts as success.
                if (!string.IsNullOrEmpty(strSearchSql))
                {
                    int intDBReturn = objDatabase.ExecuteCommand(strSearchSql);
                    if (intDBReturn == 0)
                    {
                        blnSuccess = true;
                    }
                    else
                    {
                        blnSuccess = false;
                    }
                }

                return blnSuccess;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Removes a custom field by deleting its "Custom_" settings row and then dropping its
        /// column; strFieldName is the bare name without the prefix.
        /// </summary>
        public bool DeleteCustomuserPro(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteCustomuserPro", this.GetType().ToString(), "", ""))
                return false;

            try
            {
                string strSearchSql = "";
                bool blnSuccess = false;
                if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.ACCESS)
                {
                    strSearchSql = "delete from tblSettings where [Key] ='Custom_" + cCommonFunctions.GetSafeDBInsertCommand(strFieldName) + "'";
                }
                else if (cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.SQLSERVER)
                {
                    strSearchSql = "delete from tblSettings where [Key] = N'Custom_" + cCommonFunctions.GetSafeDBInsertCommand(strFieldName) + "'";
                }

                int intDBReturn = objDatabase.ExecuteCommand(strSearchSql);
                // The column is dropped only after the settings row is gone, so the article SELECT
                // no longer asks for it.
                if (intDBReturn == 0)
                {
                    blnSuccess = DeleteColumnOfArticle(strFieldName);

                }
                else
                {
                    blnSuccess = false;
                }
                return blnSuccess;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Drops the tblArticles column that belongs to a bare custom field name.
        /// </summary>
        bool DeleteColumnOfArticle(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteColumnOfArticle", this.GetType().ToString(), "", ""))
                return false;
            try
            {
                int intDBReturn;
                string strSearchSql = "";
                bool blnSuccess = false;

                strFieldName = strFieldName.Trim().Replace(" ", "_");

                // The name is normalised as when the column was added: "Due Date" becomes
                // [Custom_Due_Date].
                strSearchSql = "ALTER TABLE tblArticles DROP column " + QuoteIdentifier("Custom_" + strFieldName);

                intDBReturn = objDatabase.ExecuteCommand(strSearchSql);
                if (intDBReturn == 0)
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }

                return blnSuccess;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion
    }
}
