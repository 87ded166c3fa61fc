// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): list views and
// their fields.
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    public class View : ClientObject
    {
        private readonly List objList;
        private Guid guidId;
        private ViewData objData;
        private ViewFieldCollection objViewFields;
        internal readonly List<Action<ViewData>> lstChanges = new List<Action<ViewData>>();

        internal View(ClientContext ctx, List list, ViewData data) : base(ctx)
        {
            objList = list;
            guidId = data.Id;
            objData = data;
            MarkRead();
        }

        internal ViewData Resolve(SiteData objSite)
        {
            ViewData objView = objList.Resolve(objSite).Views.Find(v => v.Id == guidId);
            if (objView == null) throw new ServerException("The view does not exist.", "System.ArgumentException");
            return objView;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            objData = Resolve(objSite);
        }

        internal ViewData Data { get { EnsureRead(); return objData; } }

        internal void SetProperty(Action<ViewData> fnChange)
        {
            EnsureRead();
            fnChange(objData);
            lstChanges.Add(fnChange);
        }

        /// <summary>
        /// Read-only here, while the CSOM View lets DefaultView be set and saved with Update.
        /// </summary>
        public bool DefaultView { get { return Data.DefaultView; } }

        public string ViewQuery
        {
            get { return Data.ViewQuery; }
            set { SetProperty(v => v.ViewQuery = value); }
        }

        public ViewFieldCollection ViewFields
        {
            get { if (objViewFields == null) objViewFields = new ViewFieldCollection(objCtx, this); return objViewFields; }
        }

        public void Update()
        {
            List<Action<ViewData>> lstApply = new List<Action<ViewData>>(lstChanges);
            lstChanges.Clear();
            objCtx.Enqueue(d =>
            {
                ViewData objView = Resolve(d);
                foreach (Action<ViewData> fn in lstApply) fn(objView);
            });
        }
    }

    public class ViewCollection : ClientObjectCollection<View>
    {
        private readonly List objList;

        internal ViewCollection(ClientContext ctx, List list) : base(ctx)
        {
            objList = list;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            lstItems = new List<View>();
            foreach (ViewData objView in objList.Resolve(objSite).Views)
            {
                lstItems.Add(new View(objCtx, objList, objView));
            }
        }
    }

    /// <summary>The internal names of the fields a view shows; changes go with View.Update.</summary>
    public class ViewFieldCollection : ClientObjectCollection<string>
    {
        private readonly View objView;

        internal ViewFieldCollection(ClientContext ctx, View view) : base(ctx)
        {
            objView = view;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            lstItems = new List<string>(objView.Resolve(objSite).ViewFields);
        }

        public void Add(string strField)
        {
            EnsureRead();
            lstItems.Add(strField);
            objView.SetProperty(v => { if (!v.ViewFields.Contains(strField)) v.ViewFields.Add(strField); });
        }

        public void Remove(string strField)
        {
            EnsureRead();
            lstItems.Remove(strField);
            objView.SetProperty(v => v.ViewFields.Remove(strField));
        }

        public void RemoveAll()
        {
            EnsureRead();
            lstItems.Clear();
            objView.SetProperty(v => v.ViewFields.Clear());
        }
    }
}
