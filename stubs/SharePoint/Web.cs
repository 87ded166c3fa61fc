// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): the site (Web),
// its users, property bag and permissions.
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class Web : ClientObject
    {
        private string strTitle;
        private uint uintLanguage;
        private ListCollection objLists;
        private FieldCollection objFields;
        private ContentTypeCollection objContentTypes;
        private UserCollection objSiteUsers;
        private PropertyValues objAllProperties;
        private User objCurrentUser;
        private readonly List<Action<SiteData>> lstChanges = new List<Action<SiteData>>();

        internal Web(ClientContext ctx) : base(ctx)
        {
        }

        internal override void ReadFrom(SiteData objSite)
        {
            strTitle = objSite.Title;
            uintLanguage = (uint)objSite.Language;
            if (objAllProperties != null) objAllProperties.ReadFrom(objSite);
        }

        public string Title
        {
            get { EnsureRead(); return strTitle; }
        }

        public string ServerRelativeUrl
        {
            get
            {
                string strPath = new Uri(objCtx.Url).AbsolutePath.TrimEnd('/');
                return strPath.Length == 0 ? "/" : strPath;
            }
        }

        public uint Language
        {
            get { EnsureRead(); return uintLanguage; }
        }

        public ListCollection Lists
        {
            get { if (objLists == null) objLists = new ListCollection(objCtx); return objLists; }
        }

        /// <summary>The site columns.</summary>
        public FieldCollection Fields
        {
            get { if (objFields == null) objFields = new FieldCollection(objCtx, null); return objFields; }
        }

        /// <summary>The site columns usable here (one site: the same as Fields).</summary>
        public FieldCollection AvailableFields
        {
            get { return Fields; }
        }

        public ContentTypeCollection ContentTypes
        {
            get { if (objContentTypes == null) objContentTypes = new ContentTypeCollection(objCtx, null); return objContentTypes; }
        }

        public UserCollection SiteUsers
        {
            get { if (objSiteUsers == null) objSiteUsers = new UserCollection(objCtx); return objSiteUsers; }
        }

        public User CurrentUser
        {
            get { if (objCurrentUser == null) objCurrentUser = new User(objCtx, 0); return objCurrentUser; }
        }

        public PropertyValues AllProperties
        {
            get
            {
                if (objAllProperties == null)
                {
                    objAllProperties = new PropertyValues(objCtx, this);
                }
                return objAllProperties;
            }
        }

        public ClientResult<bool> DoesUserHavePermissions(BasePermissions permissionMask)
        {
            ClientResult<bool> objResult = new ClientResult<bool>();
            ClientContext ctx = objCtx;
            objCtx.Enqueue(d =>
            {
                // permissionMask is never looked at: the answer depends only on whether the
                // current user is a site admin, whatever permissions the mask asks for.
                UserData objUser = SiteStore.FindUser(d, ctx.intCurrentUserId);
                // The stand-in knows site owners only: every user it adds owns the site and holds
                // every permission.
                objResult.Value = objUser != null && objUser.IsSiteAdmin;
            }, false);
            return objResult;
        }

        internal void AddChange(Action<SiteData> fnChange)
        {
            lstChanges.Add(fnChange);
        }

        public void Update()
        {
            List<Action<SiteData>> lstApply = new List<Action<SiteData>>(lstChanges);
            lstChanges.Clear();
            objCtx.Enqueue(d => { foreach (Action<SiteData> fn in lstApply) fn(d); });
        }
    }

    /// <summary>The site's property bag.</summary>
    public class PropertyValues : ClientObject
    {
        private readonly Web objWeb;
        private Dictionary<string, object> dicValues = new Dictionary<string, object>();

        internal PropertyValues(ClientContext ctx, Web web) : base(ctx)
        {
            objWeb = web;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            dicValues = new Dictionary<string, object>();
            foreach (PropertyData objProperty in objSite.Properties)
            {
                dicValues[objProperty.Key] = objProperty.Value;
            }
        }

        public Dictionary<string, object> FieldValues
        {
            get { EnsureRead(); return dicValues; }
        }

        public object this[string fieldName]
        {
            get
            {
                EnsureRead();
                if (!dicValues.ContainsKey(fieldName)) throw new PropertyOrFieldNotInitializedException("The property or field '" + fieldName + "' has not been initialized.");
                return dicValues[fieldName];
            }
            set
            {
                EnsureRead();
                dicValues[fieldName] = value;
                string strValue = value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                objWeb.AddChange(d =>
                {
                    d.Properties.RemoveAll(p => p.Key == fieldName);
                    if (strValue != null) d.Properties.Add(new PropertyData { Key = fieldName, Value = strValue });
                });
            }
        }
    }

    public class User : ClientObject
    {
        private int intId;
        private UserData objData;

        /// <summary>intId 0: the current user of the context.</summary>
        internal User(ClientContext ctx, int id) : base(ctx)
        {
            intId = id;
        }

        internal User(ClientContext ctx, UserData data) : base(ctx)
        {
            intId = data.Id;
            objData = data;
            MarkRead();
        }

        internal override void ReadFrom(SiteData objSite)
        {
            int intWanted = intId == 0 ? objCtx.intCurrentUserId : intId;
            objData = SiteStore.FindUser(objSite, intWanted);
            if (objData == null) throw new ServerException("User cannot be found.", "System.ArgumentException");
        }

        public int Id
        {
            get { if (intId != 0) return intId; EnsureRead(); return objData.Id; }
        }

        public string Title { get { EnsureRead(); return objData.Title; } }

        public string Email { get { EnsureRead(); return objData.Email; } }
    }

    public class UserCollection : ClientObjectCollection<User>
    {
        internal UserCollection(ClientContext ctx) : base(ctx)
        {
        }

        internal override void ReadFrom(SiteData objSite)
        {
            lstItems = new List<User>();
            foreach (UserData objUser in objSite.Users)
            {
                lstItems.Add(new User(objCtx, objUser));
            }
        }

        public User GetById(int id)
        {
            return new User(objCtx, id);
        }
    }

    public enum PermissionKind
    {
        ManageLists = 12,
        AddAndCustomizePages = 19,
        ApplyThemeAndBorder = 20,
        ApplyStyleSheets = 21
    }

    public class BasePermissions
    {
        private readonly HashSet<PermissionKind> setKinds = new HashSet<PermissionKind>();

        /// <summary>
        /// Kinds can only be added here; the set is never read, and DoesUserHavePermissions ignores
        /// it.
        /// </summary>
        public void Set(PermissionKind perm)
        {
            setKinds.Add(perm);
        }
    }
}
