/*
 * Manages the attachments of SharePoint list items through the client object model, for the site
 * and credentials given to the constructor. Work on the server is queued on a ClientContext and
 * sent with ExecuteQuery. AddAttachment and GetAllAttachmentsFromList both load the item and its
 * attachment collection first, then act on the file names they find. Files are downloaded with
 * WebClient into a folder per item, and UpdateSPAttachmentBody points body links at those local
 * copies, fetching any that are still remote. Errors are passed to cErrorHandling and the method
 * then returns "", false, the dictionary built so far, or the body as it stood.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.SharePoint.Client;

namespace bs365
{
    /// <summary>
    /// Attachments of SharePoint list items (articles, tasks): upload, list, download into a
    /// local folder, delete, and the body links to them. An attachment is known by its file
    /// name; its AttachmentPath is the address on the site, or the local file once downloaded.
    /// </summary>
    public class cSPAttachment
    {
        #region Members

        /// <summary>
        /// Set once by the constructor. Every new context and every download gets its credentials
        /// from cSharePointHelper.GetCredentials using these four values. strSiteUrl is the site a
        /// new context opens on.
        /// </summary>
        private readonly string strUserName;
        private readonly string strPassword;
        private readonly string strDomain;
        private readonly string strAuthentication;
        private readonly string strSiteUrl;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the settings; nothing is checked or contacted until a method runs.
        /// </summary>
        public cSPAttachment(string _strUserName, string _strPassword, string _strDomain, string _strAuthentication, string _strSiteUrl)
        {
            strUserName = _strUserName;
            strPassword = _strPassword;
            strDomain = _strDomain;
            strAuthentication = _strAuthentication;
            strSiteUrl = _strSiteUrl;
        }

        #endregion

        #region Upload and delete

        /// <summary>
        /// Attaches a file to an item; with blnOverwrite an attachment of the same name is replaced.
        /// Returns the attachment's address on the site ("" on failure).
        /// </summary>
        public string AddAttachment(string strFilePath, string strListName, int intItemId, bool blnOverwrite)
        {
            // When LogAndCheck refuses the call, nothing is uploaded and the caller gets "", the
            // same value as a failure.
            if (!cCommonFunctions.LogAndCheck("AddAttachment", "bs365.cSPAttachment", "", strListName + " " + intItemId)) return "";
            try
            {
                ClientContext objContext = new ClientContext(strSiteUrl);
                objContext.Credentials = cSharePointHelper.GetCredentials(strUserName, strPassword, strDomain, strAuthentication);
                List objList = objContext.Web.Lists.GetByTitle(strListName);
                ListItem objItem = objList.GetItemById(intItemId);
                AttachmentCollection objAttachments = objItem.AttachmentFiles;
                objContext.Load(objItem);
                objContext.Load(objAttachments);
                // One round trip loads the item and its attachment list, so the existing file
                // names can be compared before anything is uploaded.
                objContext.ExecuteQuery();

                string strFileName = Path.GetFileName(strFilePath);
                foreach (Attachment objExisting in objAttachments)
                {
                    // The comparison ignores case. With report.pdf attached and blnOverwrite
                    // false, uploading Report.PDF uploads nothing and returns the address of the
                    // existing report.pdf.
                    if (string.Equals(objExisting.FileName, strFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        if (!blnOverwrite)
                        {
                            return AbsoluteUrl(objContext, objExisting.ServerRelativeUrl);
                        }
                        // The delete is only queued here. It is sent together with the add by the
                        // ExecuteQuery inside the using block.
                        objExisting.DeleteObject();
                    }
                }

                Attachment objAttachment;
                // FileShare.ReadWrite allows reading a file that another program still has open
                // for writing. The query runs inside the using block because the stream must stay
                // open until its content has been sent.
                using (FileStream objStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    AttachmentCreationInformation objCreateInfo = new AttachmentCreationInformation();
                    objCreateInfo.FileName = strFileName;
                    objCreateInfo.ContentStream = objStream;
                    objAttachment = objItem.AttachmentFiles.Add(objCreateInfo);
                    objContext.ExecuteQuery();
                }
                return AbsoluteUrl(objContext, objAttachment.ServerRelativeUrl);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Deletes the attachment of this file name (or path) from an item.</summary>
        public bool DeleteAttachedFileFromListItem(ClientContext objContext, string strSite, int intItemId, string strAttachmentName, string strListName)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteAttachedFileFromListItem", "bs365.cSPAttachment", "", strListName + " " + intItemId)) return false;
            try
            {
                if (objContext == null)
                {
                    // A context passed in is reused as it is. Otherwise a new one opens on
                    // strSite, or on the stored site URL when strSite is empty.
                    objContext = new ClientContext(string.IsNullOrEmpty(strSite) ? strSiteUrl : strSite);
                    objContext.Credentials = cSharePointHelper.GetCredentials(strUserName, strPassword, strDomain, strAuthentication);
                }
                // Accepts a bare name, a local path or an escaped address. For example,
                // C:\tmp\My%20File.pdf becomes C:/tmp/My%20File.pdf, is unescaped to C:/tmp/My
                // File.pdf, and gives the name My File.pdf.
                string strFileName = Path.GetFileName(Uri.UnescapeDataString(strAttachmentName.Replace('\\', '/')));
                List objList = objContext.Web.Lists.GetByTitle(strListName);
                ListItem objItem = objList.GetItemById(intItemId);
                objItem.AttachmentFiles.GetByFileName(strFileName).DeleteObject();
                objContext.ExecuteQuery();
                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Reading

        /// <summary>The attachments of an item, keyed by file name.</summary>
        public Dictionary<string, cAttachment> GetAllAttachments(string strListName, int intItemId, bool blnDownloadAttachment, string strDownloadPath, ClientContext objContext)
        {
            if (!cCommonFunctions.LogAndCheck("GetAllAttachments", "bs365.cSPAttachment", "", strListName + " " + intItemId)) return new Dictionary<string, cAttachment>();
            // Adds only the LogAndCheck gate to GetAllAttachmentsFromList.
            return GetAllAttachmentsFromList(strListName, intItemId, blnDownloadAttachment, strDownloadPath, objContext);
        }

        /// <summary>
        /// The attachments of an item of the list, keyed by file name. With blnDownloadAttachment
        /// each file is fetched into strDownloadPath\item id\ and AttachmentPath names that copy;
        /// otherwise AttachmentPath is the file's address on the site.
        /// </summary>
        public Dictionary<string, cAttachment> GetAllAttachmentsFromList(string strListName, int intItemId, bool blnDownloadAttachment, string strDownloadPath, ClientContext objContext)
        {
            Dictionary<string, cAttachment> dicAttachments = new Dictionary<string, cAttachment>();
            if (!cCommonFunctions.LogAndCheck("GetAllAttachmentsFromList", "bs365.cSPAttachment", "", strListName + " " + intItemId)) return dicAttachments;
            try
            {
                // objContext is used without a null check. A null context ends in the catch below,
                // and the result is an empty dictionary.
                List objList = objContext.Web.Lists.GetByTitle(strListName);
                ListItem objItem = objList.GetItemById(intItemId);
                AttachmentCollection objAttachments = objItem.AttachmentFiles;
                objContext.Load(objItem);
                objContext.Load(objAttachments);
                objContext.ExecuteQuery();
                foreach (Attachment objSPAttachment in objAttachments)
                {
                    cAttachment objAttachment = new cAttachment();
                    objAttachment.AttachmentID = objSPAttachment.FileName;
                    objAttachment.AttachmentName = objSPAttachment.FileName;
                    objAttachment.AttachmentPath = AbsoluteUrl(objContext, objSPAttachment.ServerRelativeUrl);
                    // A file is downloaded only when the flag is set and a folder is given;
                    // otherwise the site address stays in AttachmentPath. Download has no catch of
                    // its own, so a failure ends the loop and the dictionary holds only the
                    // attachments handled before it.
                    if (blnDownloadAttachment && !string.IsNullOrEmpty(strDownloadPath))
                    {
                        objAttachment.AttachmentPath = Download(objAttachment.AttachmentPath, strDownloadPath, intItemId, objSPAttachment.FileName);
                    }
                    // Because this assigns through the indexer, a repeated file name keeps the
                    // last entry instead of throwing.
                    dicAttachments[objSPAttachment.FileName] = objAttachment;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return dicAttachments;
        }

        /// <summary>
        /// Points the body's links to an item's attachments (…/Attachments/item id/file name) at
        /// local copies in strFolder\item id\, fetching the files not yet fetched.
        /// </summary>
        public string UpdateSPAttachmentBody(ClientContext objContext, string strBody, int intItemId, string strFolder, Dictionary<string, cAttachment> dicAttachments)
        {
            if (!cCommonFunctions.LogAndCheck("UpdateSPAttachmentBody", "bs365.cSPAttachment", "", intItemId.ToString())) return strBody;
            try
            {
                // An empty body or a null dictionary is returned unchanged.
                if (string.IsNullOrEmpty(strBody) || dicAttachments == null) return strBody;
                foreach (cAttachment objAttachment in dicAttachments.Values)
                {
                    // Without an AttachmentName, the name falls back to the last segment of
                    // AttachmentPath.
                    string strName = string.IsNullOrEmpty(objAttachment.AttachmentName) ? Path.GetFileName(objAttachment.AttachmentPath) : objAttachment.AttachmentName;
                    if (string.IsNullOrEmpty(strName)) continue;
                    // A path that is already a local file is used as it is. Otherwise it must be
                    // an absolute, non-file URL; it is fetched and the dictionary entry is updated
                    // to the local copy, so a later call on the same dictionary does not fetch it
                    // again. Any other entry is skipped.
                    if (!System.IO.File.Exists(objAttachment.AttachmentPath ?? ""))
                    {
                        Uri objUri;
                        if (!Uri.TryCreate(objAttachment.AttachmentPath ?? "", UriKind.Absolute, out objUri) || objUri.IsFile) continue;
                        objAttachment.AttachmentPath = Download(objUri.AbsoluteUri, strFolder, intItemId, strName);
                    }
                    // A link may name the file plainly or escaped (spaces as %20).
                    string strNames = Regex.Escape(strName) + "|" + Regex.Escape(Uri.EscapeDataString(strName)) + "|" + Regex.Escape(strName.Replace(" ", "%20"));
                    Regex objLink = new Regex("(?<=[\"'])[^\"'<>]*?/Attachments/" + intItemId + "/(?:" + strNames + ")(?=[\"'])", RegexOptions.IgnoreCase);
                    string strLocal = objAttachment.AttachmentPath;
                    // The evaluator inserts strLocal literally, so a $ in a local path is not read
                    // as a substitution pattern.
                    strBody = objLink.Replace(strBody, m => strLocal);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return strBody;
        }

        #endregion

        #region Helpers

        /// <summary>Fetches a file of the site into strFolder\item id\file name; returns that path.</summary>
        private string Download(string strUrl, string strFolder, int intItemId, string strFileName)
        {
            // If LogAndCheck refuses the call, the remote address is returned, so the caller keeps
            // pointing at the site.
            if (!cCommonFunctions.LogAndCheck("Download", "bs365.cSPAttachment", "", strUrl)) return strUrl;
            string strItemFolder = Path.Combine(strFolder, intItemId.ToString());
            // CreateDirectory does nothing when the folder exists, so items with several
            // attachments share strFolder\item id\.
            Directory.CreateDirectory(strItemFolder);
            string strLocal = Path.Combine(strItemFolder, strFileName);
            using (WebClient objClient = new WebClient())
            {
                objClient.Credentials = cSharePointHelper.GetCredentials(strUserName, strPassword, strDomain, strAuthentication);
                objClient.DownloadFile(strUrl, strLocal);
            }
            return strLocal;
        }

        private static string AbsoluteUrl(ClientContext objContext, string strServerRelativeUrl)
        {
            if (!cCommonFunctions.LogAndCheck("AbsoluteUrl", "bs365.cSPAttachment", "", strServerRelativeUrl)) return strServerRelativeUrl;
            return new Uri(new Uri(objContext.Url), strServerRelativeUrl).AbsoluteUri;
        }

        #endregion
    }
}
