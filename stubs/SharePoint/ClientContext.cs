// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): the client
// context. Load marks objects to be read; ExecuteQuery runs the queued changes against the site
// kept on disk (under the site's lock, so several processes see one site) and reads the marked
// objects afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext : IDisposable
    {
        #region Members

        private readonly List<Action<SiteData>> lstPending = new List<Action<SiteData>>();
        private readonly List<ClientObject> lstToLoad = new List<ClientObject>();
        private bool blnPendingWrites;
        private SiteData objSnapshot;
        private Web objWeb;

        internal readonly string strSiteFolder;
        internal int intCurrentUserId;

        #endregion

        #region Constructor and properties

        public ClientContext(string webFullUrl)
        {
            if (webFullUrl == null) throw new ArgumentNullException("webFullUrl");
            Uri objUri = new Uri(webFullUrl, UriKind.Absolute);
            Url = SiteStore.NormalizeUrl(webFullUrl);
            strSiteFolder = SiteStore.SiteFolder(Url);
            SiteFiles.Register(Url, strSiteFolder);
        }

        public string Url { get; private set; }

        /// <summary>
        /// Here the credentials only choose the user name (see LoginName) and nothing
        /// authenticates, unlike the client library, which sends them to the server.
        /// </summary>
        public ICredentials Credentials { get; set; }

        public Web Web
        {
            get
            {
                if (objWeb == null) objWeb = new Web(this);
                return objWeb;
            }
        }

        /// <summary>The site as last read (after the last ExecuteQuery).</summary>
        internal SiteData Snapshot
        {
            get
            {
                if (objSnapshot == null)
                {
                    objSnapshot = SiteStore.Read(strSiteFolder) ?? SiteStore.NewSite(Url);
                    EnsureCurrentUser(objSnapshot);
                }
                return objSnapshot;
            }
        }

        #endregion

        #region Load and ExecuteQuery

        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            if (clientObject == null) throw new ArgumentNullException("clientObject");
            // The retrieval expressions are ignored and the whole object is read at the next
            // ExecuteQuery, whereas the client library fetches only the properties the expressions
            // name.
            if (!lstToLoad.Contains(clientObject)) lstToLoad.Add(clientObject);
        }

        public T CastTo<T>(ClientObject obj) where T : ClientObject
        {
            if (obj == null) throw new ArgumentNullException("obj");
            if (obj is T) return (T)obj;
            Field objField = obj as Field;
            if (objField != null && typeof(Field).IsAssignableFrom(typeof(T)))
            {
                return (T)(ClientObject)objField.CastAs(typeof(T));
            }
            throw new InvalidCastException("Cannot cast " + obj.GetType().Name + " to " + typeof(T).Name + ".");
        }

        /// <summary>Queues a change (or a read that needs the server) for the next ExecuteQuery.</summary>
        internal void Enqueue(Action<SiteData> fnAction, bool blnWrites = true)
        {
            lstPending.Add(fnAction);
            if (blnWrites) blnPendingWrites = true;
        }

        public void ExecuteQuery()
        {
            List<Action<SiteData>> lstActions = new List<Action<SiteData>>(lstPending);
            List<ClientObject> lstLoads = new List<ClientObject>(lstToLoad);
            bool blnWrites = blnPendingWrites;
            lstPending.Clear();
            lstToLoad.Clear();
            blnPendingWrites = false;

            using (SiteStore.Lock(strSiteFolder))
            {
                SiteData objSite = SiteStore.Read(strSiteFolder);
                bool blnNewSite = objSite == null;
                if (blnNewSite) objSite = SiteStore.NewSite(Url);
                bool blnChanged = EnsureCurrentUser(objSite) || blnNewSite;
                try
                {
                    // The actions run in the order they were queued; one that fails stops the
                    // rest, and what ran before it stays done, as on the server.
                    foreach (Action<SiteData> fnAction in lstActions)
                    {
                        fnAction(objSite);
                    }
                }
                finally
                {
                    if (blnChanged || blnWrites) SiteStore.Write(strSiteFolder, objSite);
                    objSnapshot = objSite;
                }
            }
            foreach (ClientObject objLoad in lstLoads)
            {
                objLoad.Refresh(objSnapshot);
            }
        }

        /// <summary>The user the context's credentials name is a user of the site; the stand-in
        /// adds that user the first time (the first user owns the site).</summary>
        private bool EnsureCurrentUser(SiteData objSite)
        {
            string strLogin = LoginName();
            UserData objUser = objSite.Users.Find(u => string.Equals(u.LoginName, strLogin, StringComparison.OrdinalIgnoreCase));
            bool blnAdded = false;
            if (objUser == null)
            {
                string strTitle = strLogin.Contains("\\") ? strLogin.Substring(strLogin.LastIndexOf('\\') + 1) : strLogin;
                objUser = new UserData
                {
                    Id = objSite.NextUserId,
                    LoginName = strLogin,
                    Title = strTitle,
                    Email = strLogin.Contains("@") ? strTitle : "",
                    IsSiteAdmin = true
                };
                objSite.NextUserId++;
                objSite.Users.Add(objUser);
                blnAdded = true;
            }
            intCurrentUserId = objUser.Id;
            return blnAdded;
        }

        private string LoginName()
        {
            NetworkCredential objCredential = Credentials as NetworkCredential;
            if (objCredential != null && !string.IsNullOrEmpty(objCredential.UserName))
            {
                return string.IsNullOrEmpty(objCredential.Domain) ? objCredential.UserName : objCredential.Domain + "\\" + objCredential.UserName;
            }
            SharePointOnlineCredentials objOnline = Credentials as SharePointOnlineCredentials;
            if (objOnline != null && !string.IsNullOrEmpty(objOnline.UserName)) return objOnline.UserName;
            return Environment.UserDomainName + "\\" + Environment.UserName;
        }

        public void Dispose()
        {
        }

        #endregion
    }

    /// <summary>Base of the objects of the client library.</summary>
    public abstract class ClientObject
    {
        internal readonly ClientContext objCtx;
        private bool blnRead;

        internal ClientObject(ClientContext ctx)
        {
            objCtx = ctx;
        }

        /// <summary>Reads the object's state from the given state of the site.</summary>
        internal void Refresh(SiteData objSite)
        {
            ReadFrom(objSite);
            blnRead = true;
        }

        /// <summary>Reads the object once from the context's last state when it was not loaded.</summary>
        internal void EnsureRead()
        {
            // Unlike the client library, which throws when a property or collection that was not
            // loaded is read, the stub reads it from the last known state of the site.
            if (!blnRead) Refresh(objCtx.Snapshot);
        }

        internal void MarkRead()
        {
            blnRead = true;
        }

        internal abstract void ReadFrom(SiteData objSite);
    }

    /// <summary>Base of the collections of the client library.</summary>
    public abstract class ClientObjectCollection<T> : ClientObject, IEnumerable<T>
    {
        internal List<T> lstItems = new List<T>();

        internal ClientObjectCollection(ClientContext ctx) : base(ctx)
        {
        }

        public int Count
        {
            get { EnsureRead(); return lstItems.Count; }
        }

        public T this[int index]
        {
            get { EnsureRead(); return lstItems[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            EnsureRead();
            return new List<T>(lstItems).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ClientResult<T>
    {
        public T Value { get; internal set; }
    }

    public class ServerException : Exception
    {
        public ServerException(string message, string serverErrorTypeName) : base(message)
        {
            ServerErrorTypeName = serverErrorTypeName;
        }

        public string ServerErrorTypeName { get; private set; }
    }

    public class PropertyOrFieldNotInitializedException : InvalidOperationException
    {
        public PropertyOrFieldNotInitializedException(string message) : base(message)
        {
        }
    }

    /// <summary>Credentials for SharePoint Online.</summary>
    public class SharePointOnlineCredentials : ICredentials
    {
        public SharePointOnlineCredentials(string username, System.Security.SecureString password)
        {
            // The password is ignored and nothing signs in; the client library uses it to
            // authenticate with SharePoint Online.
            UserName = username;
        }

        public string UserName { get; private set; }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return new NetworkCredential(UserName, "");
        }
    }
}
