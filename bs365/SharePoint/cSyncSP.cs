using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.SharePoint.Client;

namespace bs365
{
    /// <summary>
    /// Reads what changed in a SharePoint list since a change token, for the sync of the
    /// knowledge base and the task store.
    /// </summary>
    public class cSyncSP
    {
        #region Changes

        /// <summary>
        /// The items of the list added, edited or deleted after strStartToken, one entry per item
        /// (a deletion wins over other changes, an item added and then edited stays added).
        /// strNewToken gets the list's current change token, which is strStartToken itself when
        /// nothing changed. Without a start token no changes are read: only the current token is
        /// handed back, for the first sync that reads the whole list anyway.
        /// </summary>
        public Dictionary<int, cSharePointChangeItem> GetChangedItemDic(ClientContext objContext, List objList, string strStartToken, out string strNewToken)
        {
            strNewToken = strStartToken;
            Dictionary<int, cSharePointChangeItem> dicChanges = new Dictionary<int, cSharePointChangeItem>();
            if (!cCommonFunctions.LogAndCheck("GetChangedItemDic", "bs365.cSyncSP", "", strStartToken)) return null;
            try
            {
                objContext.Load(objList);
                objContext.ExecuteQuery();
                string strCurrentToken = objList.CurrentChangeToken.StringValue;
                if (string.IsNullOrEmpty(strStartToken))
                {
                    strNewToken = strCurrentToken;
                    return dicChanges;
                }

                ChangeQuery objQuery = new ChangeQuery(false, false);
                objQuery.Item = true;
                objQuery.Add = true;
                objQuery.Update = true;
                objQuery.DeleteObject = true;
                objQuery.ChangeTokenStart = new ChangeToken();
                objQuery.ChangeTokenStart.StringValue = strStartToken;
                objQuery.ChangeTokenEnd = new ChangeToken();
                objQuery.ChangeTokenEnd.StringValue = strCurrentToken;
                ChangeCollection objChanges = objList.GetChanges(objQuery);
                objContext.Load(objChanges);
                objContext.ExecuteQuery();

                foreach (Change objChange in objChanges)
                {
                    ChangeItem objItemChange = objChange as ChangeItem;
                    if (objItemChange == null) continue;
                    cSharePointChangeItem.SharePointAction enmAction;
                    switch (objItemChange.ChangeType)
                    {
                        case ChangeType.Add: enmAction = cSharePointChangeItem.SharePointAction.Add; break;
                        case ChangeType.Update: enmAction = cSharePointChangeItem.SharePointAction.Edit; break;
                        case ChangeType.DeleteObject: enmAction = cSharePointChangeItem.SharePointAction.DeleteObject; break;
                        default: continue;
                    }
                    cSharePointChangeItem objEntry;
                    if (dicChanges.TryGetValue(objItemChange.ItemId, out objEntry))
                    {
                        if (objEntry.ActionType == cSharePointChangeItem.SharePointAction.Add && enmAction == cSharePointChangeItem.SharePointAction.Edit) continue;
                        objEntry.ActionType = enmAction;
                    }
                    else
                    {
                        objEntry = new cSharePointChangeItem();
                        objEntry.ItemID = objItemChange.ItemId;
                        objEntry.ActionType = enmAction;
                        dicChanges.Add(objEntry.ItemID, objEntry);
                    }
                }
                strNewToken = strCurrentToken;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            return dicChanges;
        }

        #endregion
    }
}
