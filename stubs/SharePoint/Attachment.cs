// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): the attachment
// files of list items, kept under the site's folder (Attachments/<list id>/<item id>/<file>).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class AttachmentCreationInformation
    {
        public string FileName { get; set; }
        public Stream ContentStream { get; set; }
    }

    public class Attachment : ClientObject
    {
        private readonly ListItem objItem;

        internal Attachment(ClientContext ctx, ListItem item, string fileName) : base(ctx)
        {
            objItem = item;
            FileName = fileName;
            MarkRead();
        }

        /// <summary>
        /// Nothing is read from the site here, so loading an attachment got from GetByFileName
        /// never checks that the file exists; the client library reports a missing file when the
        /// query runs.
        /// </summary>
        internal override void ReadFrom(SiteData objSite)
        {
        }

        public string FileName { get; private set; }

        /// <summary>Web path/Lists/list/Attachments/item id/file name, as SharePoint names it.</summary>
        public string ServerRelativeUrl
        {
            get
            {
                string strWeb = objCtx.Web.ServerRelativeUrl.TrimEnd('/');
                return strWeb + "/Lists/" + objItem.ListDataRead.UrlName + "/Attachments/" + objItem.Id + "/" + FileName;
            }
        }

        public void DeleteObject()
        {
            string strFolder = objCtx.strSiteFolder;
            string strName = FileName;
            ListItem objParent = objItem;
            objCtx.Enqueue(d =>
            {
                ListData objList = objParent.ParentList.Resolve(d);
                ItemData objData = objList.Items.Find(i => i.Id == objParent.Id);
                if (objData == null || !objData.Attachments.Exists(a => string.Equals(a, strName, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("File Not Found.", "System.IO.FileNotFoundException");
                }
                objData.Attachments.RemoveAll(a => string.Equals(a, strName, StringComparison.OrdinalIgnoreCase));
                string strFile = Path.Combine(SiteStore.AttachmentFolder(strFolder, objList.Id, objData.Id), strName);
                if (System.IO.File.Exists(strFile)) System.IO.File.Delete(strFile);
                SiteStore.RecordChange(objList, objData.Id, ChangeType.Update);
            });
        }
    }

    public class AttachmentCollection : ClientObjectCollection<Attachment>
    {
        private readonly ListItem objItem;

        internal AttachmentCollection(ClientContext ctx, ListItem item) : base(ctx)
        {
            objItem = item;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            objItem.Refresh(objSite);
            lstItems = new List<Attachment>();
            foreach (string strName in objItem.ItemDataRead.Attachments)
            {
                lstItems.Add(new Attachment(objCtx, objItem, strName));
            }
        }

        public Attachment GetByFileName(string fileName)
        {
            return new Attachment(objCtx, objItem, fileName);
        }

        public Attachment Add(AttachmentCreationInformation attachmentCreationInfo)
        {
            string strName = Path.GetFileName(attachmentCreationInfo.FileName ?? "");
            byte[] arrContent;
            using (MemoryStream objBuffer = new MemoryStream())
            {
                // The stream is read to its end as soon as Add is called, so it need not stay open
                // until ExecuteQuery, unlike the client library, which reads it when the query is
                // sent.
                attachmentCreationInfo.ContentStream.CopyTo(objBuffer);
                arrContent = objBuffer.ToArray();
            }
            string strFolder = objCtx.strSiteFolder;
            ListItem objParent = objItem;
            objCtx.Enqueue(d =>
            {
                ListData objList = objParent.ParentList.Resolve(d);
                ItemData objData = objList.Items.Find(i => i.Id == objParent.Id);
                if (objData == null) throw new ServerException("Item does not exist. It may have been deleted by another user.", "System.ArgumentException");
                if (!objList.EnableAttachments) throw new ServerException("Attachments are disabled for this list.", "Microsoft.SharePoint.SPException");
                if (strName.Length == 0) throw new ServerException("The file name is not valid.", "System.ArgumentException");
                if (objData.Attachments.Exists(a => string.Equals(a, strName, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("A file with the name " + strName + " already exists.", "Microsoft.SharePoint.SPException");
                }
                string strItemFolder = SiteStore.AttachmentFolder(strFolder, objList.Id, objData.Id);
                Directory.CreateDirectory(strItemFolder);
                System.IO.File.WriteAllBytes(Path.Combine(strItemFolder, strName), arrContent);
                objData.Attachments.Add(strName);
                SiteStore.RecordChange(objList, objData.Id, ChangeType.Update);
            });
            return new Attachment(objCtx, objItem, strName);
        }
    }
}
