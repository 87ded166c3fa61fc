/*
 * Builds a new Microsoft Access database file holding a small article store: categories, types
 * under categories, articles under types, attachments tied to articles, and a key-value settings
 * table. A single cCreateAccessDataBase object carries the open file and the current table across
 * every call, so tables, keys, columns and foreign keys are added strictly in sequence. The
 * attachment table comes from cAttachment, which is handed the same database object. Any failure
 * is routed to cErrorHandling and reported as false.
 */
using System;

using System.Diagnostics;

using bs365;

namespace KBaseCommonCodes
{
    public class cCreateKBaseAccessDatabase
    {
       /// <summary>
       /// Returns true only when every table and key was added and the database object was
       /// released. It returns false when the log check refuses the call or any step throws.
       /// </summary>
       public bool CreateDatabase(string strPath)
        {
           // The gate runs before any file is touched, so a refused call leaves the target path
           // unchanged.
           if (!cCommonFunctions.LogAndCheck(cCommonFunctions.CurrentMethodName(this), this.GetType().FullName)) return false;

           try
           {
               // The schema calls below take no table name, so each key and column call applies to
               // the table created just before it on this same object.
               cCreateAccessDataBase oMSAccessDatabase = new cCreateAccessDataBase();
               oMSAccessDatabase.CreateAccessDataBase(strPath);
               oMSAccessDatabase.CreateTable("tblCategories");
               // Each auto-increment primary key is added as the first field of its table, before
               // the data columns.
               oMSAccessDatabase.CreatePrimaryAutoIncrementKey("CategoryID", "CategoryID", "CategoryIDPrimaryKey");
               oMSAccessDatabase.CreateColumn("Category", "Category", cCommonFunctions.MSAccessDatabaseType.acdbText, 255, true);
               oMSAccessDatabase.CreateColumn("Description", "Description", cCommonFunctions.MSAccessDatabaseType.acdbText, 0, true, true); //Object for the memo field
               oMSAccessDatabase.CreateColumn("CreatedDate", "CreatedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("ModifiedDate", "ModifiedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("Deleted", "Deleted", cCommonFunctions.MSAccessDatabaseType.acdbBool, 0, false);

               oMSAccessDatabase.CreateTable("tblTypes");
               oMSAccessDatabase.CreatePrimaryAutoIncrementKey("TypeID", "TypeID", "TypeIDPrimaryKey");
               oMSAccessDatabase.CreateColumn("Type", "Type", cCommonFunctions.MSAccessDatabaseType.acdbText, 255, true);
               // This plain integer column must exist before the foreign key below can link it to
               // tblCategories.CategoryID.
               oMSAccessDatabase.CreateColumn("CategoryID", "CategoryID", cCommonFunctions.MSAccessDatabaseType.acdbInt, 0, false);
               oMSAccessDatabase.CreateColumn("Description", "Description", cCommonFunctions.MSAccessDatabaseType.acdbText, 0, true, true); //Object for the memo field
               oMSAccessDatabase.CreateColumn("CreatedDate", "CreatedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("ModifiedDate", "ModifiedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("Deleted", "Deleted", cCommonFunctions.MSAccessDatabaseType.acdbBool, 0, false);
               // The foreign key is added only after both tblCategories and tblTypes exist, which
               // is why tblCategories is built first.
               oMSAccessDatabase.CreateForeignKey("ForKeyTypeCategory", "tblTypes", "tblCategories", "CategoryID", "CategoryID");
               
               oMSAccessDatabase.CreateTable("tblArticles");
               oMSAccessDatabase.CreatePrimaryAutoIncrementKey("ArticleID", "ArticleID", "ArticleIDPrimatyKeyTask");
               oMSAccessDatabase.CreateColumn("Subject", "Subject", cCommonFunctions.MSAccessDatabaseType.acdbText, 255, false);
               oMSAccessDatabase.CreateColumn("CategoryID", "CategoryID", cCommonFunctions.MSAccessDatabaseType.acdbInt, 0, false);
               oMSAccessDatabase.CreateColumn("TypeID", "TypeID", cCommonFunctions.MSAccessDatabaseType.acdbInt, 0, false);
               oMSAccessDatabase.CreateColumn("Description", "Description", cCommonFunctions.MSAccessDatabaseType.acdbText, 0, true, true); //Object for the memo field
               oMSAccessDatabase.CreateColumn("CreatedBy", "CreatedBy", cCommonFunctions.MSAccessDatabaseType.acdbText, 255, true);
               oMSAccessDatabase.CreateColumn("CreatedDate", "CreatedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("ModifiedDate", "ModifiedDate", cCommonFunctions.MSAccessDatabaseType.acdbDate, 0, false);
               oMSAccessDatabase.CreateColumn("Deleted", "Deleted", cCommonFunctions.MSAccessDatabaseType.acdbBool, 0, false);
               // tblArticles links to tblTypes through TypeID. Its CategoryID column gets no
               // foreign key here.
               oMSAccessDatabase.CreateForeignKey("ForKeyArticleType", "tblArticles", "tblTypes", "TypeID", "TypeID");

               cAttachment oATU = new cAttachment();
               // cAttachment builds tblAttachments on the shared database object, with ArticleID
               // as its link column, so tblArticles must already exist.
               oATU.CreateAccessAttachmentTable(oMSAccessDatabase, "ArticleID");
               oMSAccessDatabase.CreateForeignKey("ForArticleAttachment", "tblAttachments", "tblArticles", "ArticleID", "ArticleID");

               oMSAccessDatabase.CreateTable("tblSettings");
               // Settings use a string primary key rather than an auto-increment one, so each Key
               // can appear only once.
               oMSAccessDatabase.CreatePrimaryKeyString("Key", "Key", "KeyPrimaryKey");
               oMSAccessDatabase.CreateColumn("Value", "Value", cCommonFunctions.MSAccessDatabaseType.acdbText, 255, true); 

               // The database object is released only on the success path, after the last table is
               // complete.
               oMSAccessDatabase.DestroyDBObject();
               oMSAccessDatabase = null;
               return true;
           }
           catch (Exception oException)
           {
               // Passing 1 to StackTrace skips the current frame, so the error report starts at
               // the caller's frame.
               cErrorHandling oErrorHandling = new cErrorHandling(new StackTrace(1, true), oException);
               return false;
           }
        }




    }
}
