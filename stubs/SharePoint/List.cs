// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): lists, list items,
// CAML queries and the creation-information types.
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class List : ClientObject
    {
        #region Members

        internal Guid guidId;
        private readonly string strTitleLookup;
        internal ListData objData;
        private readonly List<Action<ListData>> lstChanges = new List<Action<ListData>>();
        private FieldCollection objFields;
        private ViewCollection objViews;
        private ContentTypeCollection objContentTypes;
        private ChangeToken objCurrentChangeToken;

        #endregion

        internal List(ClientContext ctx, Guid id, string title) : base(ctx)
        {
            guidId = id;
            strTitleLookup = title;
        }

        internal List(ClientContext ctx, ListData data) : base(ctx)
        {
            guidId = data.Id;
            objData = data;
            MarkRead();
        }

        /// <summary>The list in the given state of the site (by id once known, else by title).</summary>
        internal ListData Resolve(SiteData objSite)
        {
            ListData objList = SiteStore.GetList(objSite, guidId, strTitleLookup);
            guidId = objList.Id;
            return objList;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            objData = Resolve(objSite);
            objCurrentChangeToken = new ChangeToken { StringValue = SiteStore.ChangeTokenString(objData, objData.ChangeCounter) };
        }

        #region Properties

        public Guid Id { get { EnsureRead(); return objData.Id; } }

        public string Title
        {
            get { EnsureRead(); return objData.Title; }
            set { SetProperty(l => l.Title = value); }
        }

        public int BaseTemplate { get { EnsureRead(); return objData.BaseTemplate; } }

        public bool Hidden
        {
            get { EnsureRead(); return objData.Hidden; }
            set { SetProperty(l => l.Hidden = value); }
        }

        public bool OnQuickLaunch
        {
            get { EnsureRead(); return objData.OnQuickLaunch; }
            set { SetProperty(l => l.OnQuickLaunch = value); }
        }

        public bool ContentTypesEnabled
        {
            get { EnsureRead(); return objData.ContentTypesEnabled; }
            set { SetProperty(l => l.ContentTypesEnabled = value); }
        }

        public FieldCollection Fields
        {
            get { if (objFields == null) objFields = new FieldCollection(objCtx, this); return objFields; }
        }

        public ViewCollection Views
        {
            get { if (objViews == null) objViews = new ViewCollection(objCtx, this); return objViews; }
        }

        public ContentTypeCollection ContentTypes
        {
            get { if (objContentTypes == null) objContentTypes = new ContentTypeCollection(objCtx, this); return objContentTypes; }
        }

        public ChangeToken CurrentChangeToken
        {
            get { EnsureRead(); return objCurrentChangeToken; }
        }

        private void SetProperty(Action<ListData> fnChange)
        {
            EnsureRead();
            fnChange(objData);
            lstChanges.Add(fnChange);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The creation information is not read here, and its class here has no properties. In the
        /// client library it carries FolderUrl, LeafName and UnderlyingObjectType, which place the
        /// new item in a folder or make it a folder.
        /// </summary>
        public ListItem AddItem(ListItemCreationInformation parameters)
        {
            return new ListItem(objCtx, this, 0);
        }

        public ListItem GetItemById(int id)
        {
            return new ListItem(objCtx, this, id);
        }

        public ListItem GetItemById(string id)
        {
            return new ListItem(objCtx, this, Convert.ToInt32(id));
        }

        public ListItemCollection GetItems(CamlQuery query)
        {
            return new ListItemCollection(objCtx, this, query);
        }

        public ChangeCollection GetChanges(ChangeQuery query)
        {
            return new ChangeCollection(objCtx, this, query);
        }

        public void Update()
        {
            List<Action<ListData>> lstApply = new List<Action<ListData>>(lstChanges);
            lstChanges.Clear();
            objCtx.Enqueue(d =>
            {
                ListData objList = Resolve(d);
                foreach (Action<ListData> fn in lstApply) fn(objList);
                if (objList.Title != null && d.Lists.Exists(l => l != objList && string.Equals(l.Title, objList.Title, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("A list, survey, discussion board, or document library with the specified title already exists in this Web site.", "Microsoft.SharePoint.SPException");
                }
            });
        }

        #endregion
    }

    public class ListCollection : ClientObjectCollection<List>
    {
        internal ListCollection(ClientContext ctx) : base(ctx)
        {
        }

        internal override void ReadFrom(SiteData objSite)
        {
            lstItems = new List<List>();
            foreach (ListData objList in objSite.Lists)
            {
                lstItems.Add(new List(objCtx, objList));
            }
        }

        public List GetByTitle(string title)
        {
            return new List(objCtx, Guid.Empty, title);
        }

        public List Add(ListCreationInformation parameters)
        {
            ListData objNew = SiteStore.NewList(parameters.Title, parameters.Description, parameters.TemplateType);
            List objList = new List(objCtx, Guid.Empty, parameters.Title);
            objCtx.Enqueue(d =>
            {
                if (SiteStore.FindListByTitle(d, objNew.Title) != null)
                {
                    throw new ServerException("A list, survey, discussion board, or document library with the specified title already exists in this Web site.", "Microsoft.SharePoint.SPException");
                }
                d.Lists.Add(objNew);
                objList.guidId = objNew.Id;
                objList.objData = objNew;
                objList.MarkRead();
            });
            return objList;
        }
    }

    /// <summary>A folder of a list (the task store's list mapping keeps one).</summary>
    public class Folder : ClientObject
    {
        internal Folder(ClientContext ctx) : base(ctx)
        {
        }

        /// <summary>
        /// Reading a folder loads nothing here, and the class has no properties. The client
        /// library's Folder exposes values such as Name and ServerRelativeUrl once it is loaded.
        /// </summary>
        internal override void ReadFrom(SiteData objSite)
        {
        }
    }

    public class ListCreationInformation
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public int TemplateType { get; set; }
    }

    public class ListItemCreationInformation
    {
    }

    public class CamlQuery
    {
        public string ViewXml { get; set; }

        public static CamlQuery CreateAllItemsQuery()
        {
            return new CamlQuery { ViewXml = "<View Scope=\"RecursiveAll\"><Query></Query></View>" };
        }
    }

    public class ListItem : ClientObject
    {
        #region Members

        private readonly List objList;
        private int intId;
        private ItemData objData;
        private ListData objListData;
        private SiteData objSite;
        private readonly List<KeyValuePair<string, object>> lstSet = new List<KeyValuePair<string, object>>();
        private AttachmentCollection objAttachments;

        #endregion

        internal ListItem(ClientContext ctx, List list, int id) : base(ctx)
        {
            objList = list;
            intId = id;
        }

        internal ListItem(ClientContext ctx, List list, SiteData site, ListData listData, ItemData data) : base(ctx)
        {
            objList = list;
            intId = data.Id;
            objSite = site;
            objListData = listData;
            objData = data;
            MarkRead();
        }

        internal List ParentList { get { return objList; } }

        internal override void ReadFrom(SiteData objSiteNow)
        {
            if (intId == 0) throw new ServerException("The item has not been saved yet.", "System.InvalidOperationException");
            ListData objListNow = objList.Resolve(objSiteNow);
            ItemData objItem = objListNow.Items.Find(i => i.Id == intId);
            if (objItem == null) throw new ServerException("Item does not exist. It may have been deleted by another user.", "System.ArgumentException");
            objSite = objSiteNow;
            objListData = objListNow;
            objData = objItem;
        }

        internal ListData ListDataRead { get { EnsureRead(); return objListData; } }

        internal ItemData ItemDataRead { get { EnsureRead(); return objData; } }

        public int Id
        {
            get { return intId; }
        }

        public object this[string fieldName]
        {
            get
            {
                for (int i = lstSet.Count - 1; i >= 0; i--)
                {
                    if (lstSet[i].Key == fieldName) return lstSet[i].Value;
                }
                EnsureRead();
                FieldData objField = objListData.Fields.Find(f => f.InternalName == fieldName);
                if (objField == null)
                {
                    throw new PropertyOrFieldNotInitializedException("The property or field '" + fieldName + "' has not been initialized. It has not been requested or the request has not been executed. It may need to be explicitly requested.");
                }
                return ItemEngine.ToTyped(objSite, objListData, objField, objData, objCtx.strSiteFolder);
            }
            set
            {
                lstSet.Add(new KeyValuePair<string, object>(fieldName, value));
            }
        }

        public AttachmentCollection AttachmentFiles
        {
            get { if (objAttachments == null) objAttachments = new AttachmentCollection(objCtx, this); return objAttachments; }
        }

        public void Update()
        {
            List<KeyValuePair<string, object>> lstValues = new List<KeyValuePair<string, object>>(lstSet);
            ClientContext ctx = objCtx;
            ctx.Enqueue(d =>
            {
                ListData objListNow = objList.Resolve(d);
                intId = ItemEngine.SaveItem(d, objListNow, intId, lstValues, ctx.intCurrentUserId);
                lstSet.RemoveRange(0, Math.Min(lstValues.Count, lstSet.Count));
                objSite = d;
                objListData = objListNow;
                objData = objListNow.Items.Find(i => i.Id == intId);
                MarkRead();
            });
        }

        public void DeleteObject()
        {
            string strFolder = objCtx.strSiteFolder;
            objCtx.Enqueue(d => ItemEngine.DeleteItem(d, objList.Resolve(d), intId, strFolder));
        }
    }

    public class ListItemCollection : ClientObjectCollection<ListItem>
    {
        private readonly List objList;
        private readonly CamlQuery objQuery;

        internal ListItemCollection(ClientContext ctx, List list, CamlQuery query) : base(ctx)
        {
            objList = list;
            objQuery = query;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            ListData objListData = objList.Resolve(objSite);
            lstItems = new List<ListItem>();
            foreach (ItemData objItem in ItemEngine.Query(objSite, objListData, objQuery == null ? null : objQuery.ViewXml, objCtx.strSiteFolder))
            {
                lstItems.Add(new ListItem(objCtx, objList, objSite, objListData, objItem));
            }
        }
    }
}
