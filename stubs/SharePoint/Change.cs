// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): the change log of
// a list. Each list keeps a change counter; a change token carries the counter's value.
using System;
using System.Collections.Generic;
using Microsoft.SharePoint.Client.StandIn;

namespace Microsoft.SharePoint.Client
{
    /// <summary>
    /// Only four of the library's change types exist here; the library defines more, such as Rename
    /// and Restore.
    /// </summary>
    public enum ChangeType
    {
        NoChange = 0,
        Add = 1,
        Update = 2,
        DeleteObject = 3
    }

    public class ChangeToken
    {
        public string StringValue { get; set; }
    }

    public class ChangeQuery
    {
        public ChangeQuery()
        {
        }

        public ChangeQuery(bool allChangeTypes, bool allObjectTypes)
        {
            Add = Update = DeleteObject = allChangeTypes;
            // Only item changes are kept in this stub, so the object-type flag sets Item alone,
            // where the library's constructor also sets the flags for lists, webs, fields and the
            // other object types.
            Item = allObjectTypes;
        }

        public bool Item { get; set; }
        public bool Add { get; set; }
        public bool Update { get; set; }
        public bool DeleteObject { get; set; }
        public ChangeToken ChangeTokenStart { get; set; }
        public ChangeToken ChangeTokenEnd { get; set; }
    }

    public class Change : ClientObject
    {
        internal Change(ClientContext ctx) : base(ctx)
        {
            MarkRead();
        }

        internal override void ReadFrom(SiteData objSite)
        {
        }

        public ChangeType ChangeType { get; internal set; }
        public ChangeToken ChangeToken { get; internal set; }
    }

    public class ChangeItem : Change
    {
        internal ChangeItem(ClientContext ctx) : base(ctx)
        {
        }

        public int ItemId { get; internal set; }
    }

    /// <summary>The changes of a list after the query's start token (all changes without one),
    /// up to its end token.</summary>
    public class ChangeCollection : ClientObjectCollection<Change>
    {
        private readonly List objList;
        private readonly ChangeQuery objQuery;

        internal ChangeCollection(ClientContext ctx, List list, ChangeQuery query) : base(ctx)
        {
            objList = list;
            objQuery = query;
        }

        internal override void ReadFrom(SiteData objSite)
        {
            ListData objListData = objList.Resolve(objSite);
            long lngStart = objQuery.ChangeTokenStart == null ? -1 : SiteStore.ChangeNumberOfToken(objQuery.ChangeTokenStart.StringValue);
            long lngEnd = objQuery.ChangeTokenEnd == null ? long.MaxValue : SiteStore.ChangeNumberOfToken(objQuery.ChangeTokenEnd.StringValue);
            if (lngEnd < 0) lngEnd = long.MaxValue;
            lstItems = new List<Change>();
            if (!objQuery.Item) return;
            foreach (ChangeData objChange in objListData.Changes)
            {
                if (objChange.Number <= lngStart || objChange.Number > lngEnd) continue;
                ChangeType enmType = (ChangeType)objChange.Type;
                if ((enmType == ChangeType.Add && !objQuery.Add) || (enmType == ChangeType.Update && !objQuery.Update) || (enmType == ChangeType.DeleteObject && !objQuery.DeleteObject)) continue;
                lstItems.Add(new ChangeItem(objCtx)
                {
                    ChangeType = enmType,
                    ChangeToken = new ChangeToken { StringValue = SiteStore.ChangeTokenString(objListData, objChange.Number) },
                    ItemId = objChange.ItemId
                });
            }
        }
    }
}
