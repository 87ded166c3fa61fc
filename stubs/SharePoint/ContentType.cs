// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): content types of
// the site and of lists, and their field links.
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class ContentTypeId
    {
        public ContentTypeId(string strValue)
        {
            StringValue = strValue;
        }

        public string StringValue { get; private set; }

        public override string ToString()
        {
            return StringValue;
        }
    }

    public class ContentTypeCreationInformation
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Group { get; set; }
        public string Description { get; set; }
        public ContentType ParentContentType { get; set; }
    }

    public class ContentType : ClientObject
    {
        /// <summary>The list the content type belongs to; null for a site content type.</summary>
        internal readonly List objOwnerList;
        internal string strId;
        private readonly string strNameLookup;
        private ContentTypeData objData;
        private FieldLinkCollection objFieldLinks;
        private readonly List<Action<ContentTypeData>> lstChanges = new List<Action<ContentTypeData>>();

        internal ContentType(ClientContext ctx, List owner, string id, string name) : base(ctx)
        {
            objOwnerList = owner;
            strId = id;
            strNameLookup = name;
        }

        internal ContentType(ClientContext ctx, List owner, ContentTypeData data) : base(ctx)
        {
            objOwnerList = owner;
            strId = data.Id;
            objData = data;
            MarkRead();
        }

        internal List<ContentTypeData> TypesOf(SiteData objSite)
        {
            return objOwnerList == null ? objSite.ContentTypes : objOwnerList.Resolve(objSite).ContentTypes;
        }

        internal List<FieldData> FieldsOf(SiteData objSite)
        {
            return objOwnerList == null ? objSite.Fields : objOwnerList.Resolve(objSite).Fields;
        }

        internal ContentTypeData Resolve(SiteData objSite)
        {
            ContentTypeData objCT = SiteStore.FindContentType(TypesOf(objSite), strId ?? strNameLookup);
            if (objCT == null) throw new ServerException("The content type '" + (strId ?? strNameLookup) + "' does not exist.", "System.ArgumentException");
            strId = objCT.Id;
            return objCT;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            objData = Resolve(objSite);
        }

        internal ContentTypeData Data { get { EnsureRead(); return objData; } }

        private void SetProperty(Action<ContentTypeData> fnChange)
        {
            EnsureRead();
            fnChange(objData);
            lstChanges.Add(fnChange);
        }

        public ContentTypeId Id { get { return new ContentTypeId(Data.Id); } }

        public string Name
        {
            get { return Data.Name; }
            set { SetProperty(c => c.Name = value); }
        }

        public bool Hidden
        {
            get { return Data.Hidden; }
            set { SetProperty(c => c.Hidden = value); }
        }

        public FieldLinkCollection FieldLinks
        {
            get { if (objFieldLinks == null) objFieldLinks = new FieldLinkCollection(objCtx, this); return objFieldLinks; }
        }

        /// <summary>Saves the content type; with updateChildren a site content type passes its
        /// field links on to the list content types made from it (adding the fields to those lists).</summary>
        public void Update(bool updateChildren)
        {
            List<Action<ContentTypeData>> lstApply = new List<Action<ContentTypeData>>(lstChanges);
            lstChanges.Clear();
            objCtx.Enqueue(d =>
            {
                ContentTypeData objCT = Resolve(d);
                foreach (Action<ContentTypeData> fn in lstApply) fn(objCT);
                // Only field links reach the children, and only list content types whose id
                // extends this one's with 00; the library's push-down also updates site content
                // types derived from this one.
                if (!updateChildren || objOwnerList != null) return;
                foreach (ListData objList in d.Lists)
                {
                    foreach (ContentTypeData objChild in objList.ContentTypes)
                    {
                        if (!objChild.Id.StartsWith(objCT.Id + "00", StringComparison.OrdinalIgnoreCase)) continue;
                        foreach (string strLink in objCT.FieldLinks)
                        {
                            ContentTypeCollection.EnsureListField(d, objList, strLink);
                            if (!objChild.FieldLinks.Contains(strLink)) objChild.FieldLinks.Add(strLink);
                        }
                    }
                }
            });
        }

        public void DeleteObject()
        {
            objCtx.Enqueue(d =>
            {
                ContentTypeData objCT = Resolve(d);
                // A site content type is removed with no check for lists or items that still use
                // it, whereas SharePoint refuses to delete a site content type that is in use.
                if (objOwnerList != null)
                {
                    ListData objList = objOwnerList.Resolve(d);
                    if (objList.Items.Exists(i => string.Equals(i.Get("ContentTypeId"), objCT.Id, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new ServerException("Content type is still in use.", "Microsoft.SharePoint.SPException");
                    }
                    if (objList.ContentTypes.Count == 1)
                    {
                        throw new ServerException("The last content type on a list cannot be deleted.", "Microsoft.SharePoint.SPException");
                    }
                }
                TypesOf(d).Remove(objCT);
            });
        }
    }

    public class ContentTypeCollection : ClientObjectCollection<ContentType>
    {
        private readonly List objOwnerList;

        internal ContentTypeCollection(ClientContext ctx, List owner) : base(ctx)
        {
            objOwnerList = owner;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            List<ContentTypeData> lstTypes = objOwnerList == null ? objSite.ContentTypes : objOwnerList.Resolve(objSite).ContentTypes;
            lstItems = new List<ContentType>();
            foreach (ContentTypeData objCT in lstTypes)
            {
                lstItems.Add(new ContentType(objCtx, objOwnerList, objCT));
            }
        }

        public ContentType GetById(string contentTypeId)
        {
            return new ContentType(objCtx, objOwnerList, contentTypeId, null);
        }

        /// <summary>A new site content type; it starts with the field links of its parent.</summary>
        public ContentType Add(ContentTypeCreationInformation parameters)
        {
            ContentType objNew = new ContentType(objCtx, objOwnerList, null, parameters.Name);
            objCtx.Enqueue(d =>
            {
                List<ContentTypeData> lstTypes = objOwnerList == null ? d.ContentTypes : objOwnerList.Resolve(d).ContentTypes;
                if (lstTypes.Exists(c => string.Equals(c.Name, parameters.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("A duplicate content type \"" + parameters.Name + "\" was found.", "Microsoft.SharePoint.SPException");
                }
                ContentTypeData objParent = null;
                string strId = parameters.Id;
                if (parameters.ParentContentType != null)
                {
                    objParent = parameters.ParentContentType.Resolve(d);
                }
                else if (!string.IsNullOrEmpty(strId))
                {
                    objParent = d.ContentTypes.FindLast(c => strId.StartsWith(c.Id, StringComparison.OrdinalIgnoreCase) && strId.Length > c.Id.Length);
                }
                if (string.IsNullOrEmpty(strId))
                {
                    strId = (objParent != null ? objParent.Id : "0x01") + "00" + Guid.NewGuid().ToString("N").ToUpperInvariant();
                }
                ContentTypeData objCT = new ContentTypeData { Id = strId, Name = parameters.Name, Group = parameters.Group, Description = parameters.Description };
                if (objParent != null) objCT.FieldLinks.AddRange(objParent.FieldLinks);
                lstTypes.Add(objCT);
                objNew.strId = strId;
            });
            return objNew;
        }

        /// <summary>Adds a site content type to the list, with the site columns it links.</summary>
        public ContentType AddExistingContentType(ContentType contentType)
        {
            ContentType objNew = new ContentType(objCtx, objOwnerList, null, null);
            objCtx.Enqueue(d =>
            {
                ContentTypeData objSiteCT = contentType.Resolve(d);
                ListData objList = objOwnerList.Resolve(d);
                if (objList.ContentTypes.Exists(c => string.Equals(c.Name, objSiteCT.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ServerException("A duplicate content type \"" + objSiteCT.Name + "\" was found.", "Microsoft.SharePoint.SPException");
                }
                ContentTypeData objCT = objSiteCT.Clone();
                objCT.Id = objSiteCT.Id + "00" + Guid.NewGuid().ToString("N").ToUpperInvariant();
                foreach (string strLink in objCT.FieldLinks) EnsureListField(d, objList, strLink);
                objList.ContentTypes.Add(objCT);
                objNew.strId = objCT.Id;
            });
            return objNew;
        }

        /// <summary>Copies a site column into a list that lacks it.</summary>
        internal static void EnsureListField(SiteData objSite, ListData objList, string strInternalName)
        {
            if (objList.Fields.Exists(f => f.InternalName == strInternalName)) return;
            FieldData objSiteField = objSite.Fields.Find(f => f.InternalName == strInternalName);
            if (objSiteField == null && strInternalName == "Predecessors") objSiteField = SiteStore.BuiltInField(strInternalName, objList.Id);
            if (objSiteField != null) objList.Fields.Add(objSiteField.Clone());
        }
    }

    public class FieldLinkCreationInformation
    {
        public Field Field { get; set; }
    }

    public class FieldLink : ClientObject
    {
        private readonly ContentType objContentType;
        private readonly string strName;
        private Guid guidId;

        internal FieldLink(ClientContext ctx, ContentType contentType, string name, Guid id) : base(ctx)
        {
            objContentType = contentType;
            strName = name;
            guidId = id;
            MarkRead();
        }

        internal override void ReadFrom(SiteData objSite)
        {
        }

        public Guid Id { get { return guidId; } }

        public string Name { get { return strName; } }

        public void DeleteObject()
        {
            objCtx.Enqueue(d =>
            {
                ContentTypeData objCT = objContentType.Resolve(d);
                string strLink = strName;
                if (strLink == null)
                {
                    FieldData objField = objContentType.FieldsOf(d).Find(f => f.Id == guidId);
                    if (objField != null) strLink = objField.InternalName;
                }
                if (strLink == null || !objCT.FieldLinks.Remove(strLink))
                {
                    throw new ServerException("The field link does not exist in the content type.", "System.ArgumentException");
                }
            });
        }
    }

    public class FieldLinkCollection : ClientObjectCollection<FieldLink>
    {
        private readonly ContentType objContentType;

        internal FieldLinkCollection(ClientContext ctx, ContentType contentType) : base(ctx)
        {
            objContentType = contentType;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            ContentTypeData objCT = objContentType.Resolve(objSite);
            List<FieldData> lstFields = objContentType.FieldsOf(objSite);
            lstItems = new List<FieldLink>();
            foreach (string strLink in objCT.FieldLinks)
            {
                FieldData objField = lstFields.Find(f => f.InternalName == strLink);
                lstItems.Add(new FieldLink(objCtx, objContentType, strLink, objField == null ? Guid.Empty : objField.Id));
            }
        }

        public FieldLink Add(FieldLinkCreationInformation parameters)
        {
            Field objField = parameters.Field;
            FieldLink objLink = new FieldLink(objCtx, objContentType, objField.strNameLookup, objField.guidId);
            objCtx.Enqueue(d =>
            {
                FieldData objFieldData = objField.Resolve(d);
                ContentTypeData objCT = objContentType.Resolve(d);
                if (objContentType.objOwnerList != null) ContentTypeCollection.EnsureListField(d, objContentType.objOwnerList.Resolve(d), objFieldData.InternalName);
                if (!objCT.FieldLinks.Contains(objFieldData.InternalName)) objCT.FieldLinks.Add(objFieldData.InternalName);
            });
            return objLink;
        }
    }
}
