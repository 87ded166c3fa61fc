using System;
using System.Diagnostics;

namespace bs365
{
    /// <summary>
    /// One attachment of a ticket, article or task (a row of tblAttachments or a file of an item),
    /// and the creation of tblAttachments in a new Access database.
    /// </summary>
    public class cAttachment
    {
        #region Properties

        /// <summary>Key of the attachment row (AttachmentID), or the file name for a new file.</summary>
        public string AttachmentID { get; set; }

        /// <summary>File name of the attachment.</summary>
        public string AttachmentName { get; set; }

        /// <summary>Full path of the attachment's file.</summary>
        public string AttachmentPath { get; set; }

        /// <summary>True for a picture shown inside the body.</summary>
        public bool Isinline { get; set; }

        /// <summary>Content id by which the body refers to an inline picture.</summary>
        public string InlineImageId { get; set; }

        /// <summary>Bytes of the file, as a server database keeps them (AttachmentData).</summary>
        public byte[] AttachmentData { get; set; }

        #endregion

        #region Constructor

        public cAttachment()
        {
            AttachmentID = "";
            AttachmentName = "";
            AttachmentPath = "";
            Isinline = false;
            InlineImageId = "";
            AttachmentData = null;
        }

        #endregion

        #region Database

        /// <summary>
        /// Creates tblAttachments on the database being created: an auto-number AttachmentID, the
        /// key column of the owning row (strOwnerKeyColumn, e.g. intTicketID or ArticleID), the
        /// file name, the file path, the inline flag and the inline id. Returns true when the table
        /// was begun; it is written with the creator's next table or DestroyDBObject.
        /// </summary>
        public bool CreateAccessAttachmentTable(cCreateAccessDataBase objCreateDB, string strOwnerKeyColumn)
        {
            if (!cCommonFunctions.LogAndCheck("CreateAccessAttachmentTable", "bs365.cAttachment", "", strOwnerKeyColumn)) return false;

            try
            {
                objCreateDB.CreateTable("tblAttachments");
                objCreateDB.CreatePrimaryAutoIncrementKey("AttachmentID", "Attachment ID", "AttachmentIDPrimaryKey");
                objCreateDB.CreateColumn(strOwnerKeyColumn, strOwnerKeyColumn, cCommonFunctions.MSAccessDatabaseType.dbLong, 0, false);
                objCreateDB.CreateColumn("AttachmentFileName", "File name", cCommonFunctions.MSAccessDatabaseType.dbText, 255, false);
                objCreateDB.CreateColumn("AttachmentPath", "File path", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                objCreateDB.CreateColumn("IsInline", "Is inline", cCommonFunctions.MSAccessDatabaseType.dbBoolean, 0, false);
                objCreateDB.CreateColumn("InlineId", "Inline id", cCommonFunctions.MSAccessDatabaseType.dbText, 255, true);
                return true;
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
