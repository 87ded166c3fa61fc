// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): what the server
// does with list items: typed field values, saving and deleting items (with the lookups'
// delete behaviour), and CAML queries.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Microsoft.SharePoint.Client.StandIn
{
    internal static class ItemEngine
    {
        private static readonly CultureInfo objInv = CultureInfo.InvariantCulture;

        #region Values written

        /// <summary>Turns a value set on an item into the text kept for the field.</summary>
        public static string ToStored(SiteData objSite, FieldData objField, object objValue)
        {
            if (objValue == null) return null;
            switch (objField.TypeAsString)
            {
                case "Counter":
                case "Computed":
                case "Attachments":
                    throw new ServerException("Invalid data has been used to update the list item. The field you are trying to update may be read only.", "Microsoft.SharePoint.SPException");
                case "Number":
                case "Currency":
                    {
                        string strText = objValue as string;
                        if (strText != null && strText.Trim().Length == 0) return null;
                        return ToDouble(objValue, objField).ToString("R", objInv);
                    }
                case "Integer":
                    {
                        string strText = objValue as string;
                        if (strText != null && strText.Trim().Length == 0) return null;
                        return Convert.ToInt32(ToDouble(objValue, objField)).ToString(objInv);
                    }
                case "Boolean":
                    return ToBool(objValue, objField) ? "1" : "0";
                case "DateTime":
                    {
                        if (objValue is DateTime)
                        {
                            DateTime dtValue = (DateTime)objValue;
                            if (dtValue.Kind != DateTimeKind.Utc) dtValue = DateTime.SpecifyKind(dtValue, DateTimeKind.Local).ToUniversalTime();
                            return dtValue.ToString("o", objInv);
                        }
                        string strText = Convert.ToString(objValue, objInv);
                        if (strText.Trim().Length == 0) return null;
                        DateTime dtParsed;
                        if (DateTime.TryParse(strText, objInv, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal, out dtParsed)
                            || DateTime.TryParse(strText, CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal, out dtParsed))
                        {
                            return DateTime.SpecifyKind(dtParsed, DateTimeKind.Utc).ToString("o", objInv);
                        }
                        throw new ServerException("Invalid date/time value for field '" + objField.Title + "'.", "Microsoft.SharePoint.SPFieldValidationException");
                    }
                case "Lookup":
                case "LookupMulti":
                    return JoinIds(LookupIds(objValue, objField));
                case "User":
                case "UserMulti":
                    return JoinIds(UserIds(objSite, objValue, objField));
                case "ContentTypeId":
                    return Convert.ToString(objValue, objInv);
                default:
                    if (objValue is bool) return (bool)objValue ? "True" : "False";
                    return Convert.ToString(objValue, objInv);
            }
        }

        private static double ToDouble(object objValue, FieldData objField)
        {
            if (objValue is string)
            {
                double dblValue;
                string strText = ((string)objValue).Trim();
                if (double.TryParse(strText, NumberStyles.Float, objInv, out dblValue)) return dblValue;
                if (double.TryParse(strText, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue)) return dblValue;
                throw new ServerException("Invalid number value for field '" + objField.Title + "'.", "Microsoft.SharePoint.SPFieldValidationException");
            }
            return Convert.ToDouble(objValue, objInv);
        }

        private static bool ToBool(object objValue, FieldData objField)
        {
            if (objValue is bool) return (bool)objValue;
            string strText = Convert.ToString(objValue, objInv).Trim().ToLowerInvariant();
            if (strText == "1" || strText == "true" || strText == "yes" || strText == "-1") return true;
            if (strText == "0" || strText == "false" || strText == "no" || strText == "") return false;
            throw new ServerException("Invalid yes/no value for field '" + objField.Title + "'.", "Microsoft.SharePoint.SPFieldValidationException");
        }

        private static string JoinIds(List<int> lstIds)
        {
            if (lstIds.Count == 0) return null;
            return string.Join(";", lstIds.Select(i => i.ToString(objInv)).ToArray());
        }

        private static List<int> LookupIds(object objValue, FieldData objField)
        {
            List<int> lstIds = new List<int>();
            if (objValue is FieldLookupValue)
            {
                lstIds.Add(((FieldLookupValue)objValue).LookupId);
            }
            else if (objValue is FieldLookupValue[])
            {
                foreach (FieldLookupValue objLookup in (FieldLookupValue[])objValue) lstIds.Add(objLookup.LookupId);
            }
            else if (objValue is string)
            {
                lstIds.AddRange(IdsOfText((string)objValue, objField));
            }
            else
            {
                lstIds.Add(Convert.ToInt32(objValue, objInv));
            }
            lstIds.RemoveAll(i => i <= 0);
            return lstIds;
        }

        /// <summary>Ids from text such as "5", "5;#Name" or "5;#Name;#7;#Other".</summary>
        private static List<int> IdsOfText(string strText, FieldData objField)
        {
            List<int> lstIds = new List<int>();
            if (strText.Trim().Length == 0) return lstIds;
            string[] arrParts = strText.Split(new[] { ";#" }, StringSplitOptions.None);
            for (int i = 0; i < arrParts.Length; i += 2)
            {
                int intId;
                if (!int.TryParse(arrParts[i].Trim(), NumberStyles.Integer, objInv, out intId))
                {
                    throw new ServerException("Invalid lookup value for field '" + objField.Title + "'.", "Microsoft.SharePoint.SPFieldValidationException");
                }
                lstIds.Add(intId);
            }
            return lstIds;
        }

        private static List<int> UserIds(SiteData objSite, object objValue, FieldData objField)
        {
            List<int> lstIds = new List<int>();
            if (objValue is User)
            {
                lstIds.Add(((User)objValue).Id);
            }
            else if (objValue is FieldUserValue)
            {
                lstIds.Add(((FieldUserValue)objValue).LookupId);
            }
            else if (objValue is FieldUserValue[])
            {
                foreach (FieldUserValue objUser in (FieldUserValue[])objValue) lstIds.Add(objUser.LookupId);
            }
            else if (objValue is string)
            {
                string strText = ((string)objValue).Trim();
                int intId;
                if (strText.Length == 0)
                {
                }
                else if (int.TryParse(strText, NumberStyles.Integer, objInv, out intId) || strText.Contains(";#"))
                {
                    lstIds.AddRange(IdsOfText(strText, objField));
                }
                else
                {
                    UserData objUser = objSite.Users.Find(u => string.Equals(u.LoginName, strText, StringComparison.OrdinalIgnoreCase)
                                                            || string.Equals(u.Title, strText, StringComparison.OrdinalIgnoreCase)
                                                            || string.Equals(u.Email, strText, StringComparison.OrdinalIgnoreCase));
                    if (objUser == null)
                    {
                        throw new ServerException("The user does not exist or is not unique.", "Microsoft.SharePoint.SPException");
                    }
                    lstIds.Add(objUser.Id);
                }
            }
            else
            {
                lstIds.Add(Convert.ToInt32(objValue, objInv));
            }
            lstIds.RemoveAll(i => i <= 0 && i != -1);
            return lstIds;
        }

        #endregion

        #region Values read

        /// <summary>The typed value of a field of an item, as the client library hands it out.</summary>
        public static object ToTyped(SiteData objSite, ListData objList, FieldData objField, ItemData objItem, string strSiteFolder)
        {
            switch (objField.TypeAsString)
            {
                case "Counter":
                    return objItem.Id;
                case "Attachments":
                    return objItem.Attachments.Count > 0;
                case "Computed":
                    return objItem.Get("Title");
            }
            string strValue = objItem.Get(objField.InternalName);
            if (strValue == null) return null;
            switch (objField.TypeAsString)
            {
                case "Number":
                case "Currency":
                    return double.Parse(strValue, NumberStyles.Float, objInv);
                case "Integer":
                    return int.Parse(strValue, objInv);
                case "Boolean":
                    return strValue == "1";
                case "DateTime":
                    return DateTime.Parse(strValue, objInv, DateTimeStyles.RoundtripKind);
                case "ContentTypeId":
                    return new ContentTypeId(strValue);
                case "Lookup":
                case "LookupMulti":
                    {
                        List<FieldLookupValue> lstValues = new List<FieldLookupValue>();
                        ListData objTarget = null;
                        Guid guidTarget;
                        if (Guid.TryParse(objField.LookupList ?? "", out guidTarget)) objTarget = SiteStore.FindList(objSite, guidTarget);
                        foreach (string strId in strValue.Split(';'))
                        {
                            FieldLookupValue objLookup = new FieldLookupValue { LookupId = int.Parse(strId, objInv) };
                            if (objTarget != null)
                            {
                                ItemData objTargetItem = objTarget.Items.Find(i => i.Id == objLookup.LookupId);
                                FieldData objShow = SiteStore.FindField(objTarget.Fields, string.IsNullOrEmpty(objField.LookupField) ? "Title" : objField.LookupField);
                                if (objTargetItem != null && objShow != null)
                                {
                                    object objShown = ToTyped(objSite, objTarget, objShow, objTargetItem, strSiteFolder);
                                    objLookup.SetValue(objShown == null ? null : Convert.ToString(objShown, objInv));
                                }
                            }
                            lstValues.Add(objLookup);
                        }
                        if (objField.AllowMultipleValues) return lstValues.ToArray();
                        return lstValues[0];
                    }
                case "User":
                case "UserMulti":
                    {
                        List<FieldUserValue> lstValues = new List<FieldUserValue>();
                        foreach (string strId in strValue.Split(';'))
                        {
                            FieldUserValue objUserValue = new FieldUserValue { LookupId = int.Parse(strId, objInv) };
                            UserData objUser = SiteStore.FindUser(objSite, objUserValue.LookupId);
                            if (objUser != null)
                            {
                                objUserValue.SetValue(objUser.Title);
                                objUserValue.SetEmail(objUser.Email);
                            }
                            lstValues.Add(objUserValue);
                        }
                        if (objField.AllowMultipleValues || objField.TypeAsString == "UserMulti") return lstValues.ToArray();
                        return lstValues[0];
                    }
                default:
                    return strValue;
            }
        }

        #endregion

        #region Saving and deleting items

        /// <summary>Saves the values set on an item (a new one when intId is 0) and returns its id.</summary>
        public static int SaveItem(SiteData objSite, ListData objList, int intId, List<KeyValuePair<string, object>> lstValues, int intUserId)
        {
            ItemData objItem;
            bool blnNew = intId == 0;
            if (blnNew)
            {
                objItem = new ItemData { Id = objList.NextItemId };
            }
            else
            {
                objItem = objList.Items.Find(i => i.Id == intId);
                if (objItem == null)
                {
                    throw new ServerException("Item does not exist. It may have been deleted by another user.", "System.ArgumentException");
                }
            }
            // The values are checked and converted before the item changes, so a failing value
            // leaves the item as it was.
            List<KeyValuePair<string, string>> lstStored = new List<KeyValuePair<string, string>>();
            HashSet<string> setGiven = new HashSet<string>();
            foreach (KeyValuePair<string, object> kvp in lstValues)
            {
                FieldData objField = objList.Fields.Find(f => f.InternalName == kvp.Key);
                if (objField == null)
                {
                    throw new ServerException("Column '" + kvp.Key + "' does not exist. It may have been deleted by another user.", "System.ArgumentException");
                }
                lstStored.Add(new KeyValuePair<string, string>(objField.InternalName, ToStored(objSite, objField, kvp.Value)));
                setGiven.Add(objField.InternalName);
            }
            foreach (KeyValuePair<string, string> kvp in lstStored)
            {
                objItem.Set(kvp.Key, kvp.Value);
            }
            string strNow = DateTime.UtcNow.ToString("o", objInv);
            if (!setGiven.Contains("Modified")) objItem.Set("Modified", strNow);
            if (!setGiven.Contains("Editor")) objItem.Set("Editor", intUserId.ToString(objInv));
            if (blnNew)
            {
                if (!setGiven.Contains("Created")) objItem.Set("Created", strNow);
                if (!setGiven.Contains("Author")) objItem.Set("Author", intUserId.ToString(objInv));
                if (!setGiven.Contains("ContentTypeId") && objList.ContentTypes.Count > 0) objItem.Set("ContentTypeId", objList.ContentTypes[0].Id);
                foreach (FieldData objField in objList.Fields)
                {
                    if (!setGiven.Contains(objField.InternalName) && !string.IsNullOrEmpty(objField.DefaultValue)) objItem.Set(objField.InternalName, objField.DefaultValue);
                }
                objList.NextItemId++;
                objList.Items.Add(objItem);
                SiteStore.RecordChange(objList, objItem.Id, ChangeType.Add);
            }
            else
            {
                SiteStore.RecordChange(objList, objItem.Id, ChangeType.Update);
            }
            return objItem.Id;
        }

        /// <summary>Deletes an item. A lookup to this list that restricts deletion stops it while
        /// an item points at this one; a cascading lookup deletes the items pointing at it.</summary>
        public static void DeleteItem(SiteData objSite, ListData objList, int intId, string strSiteFolder)
        {
            ItemData objItem = objList.Items.Find(i => i.Id == intId);
            if (objItem == null)
            {
                throw new ServerException("Item does not exist. It may have been deleted by another user.", "System.ArgumentException");
            }
            List<KeyValuePair<ListData, ItemData>> lstCascade = new List<KeyValuePair<ListData, ItemData>>();
            foreach (ListData objOther in objSite.Lists)
            {
                foreach (FieldData objField in objOther.Fields)
                {
                    if ((objField.TypeAsString != "Lookup" && objField.TypeAsString != "LookupMulti") || objField.RelationshipDeleteBehavior == 0) continue;
                    Guid guidTarget;
                    if (!Guid.TryParse(objField.LookupList ?? "", out guidTarget) || guidTarget != objList.Id) continue;
                    foreach (ItemData objOtherItem in objOther.Items)
                    {
                        string strValue = objOtherItem.Get(objField.InternalName);
                        if (strValue == null || !strValue.Split(';').Contains(intId.ToString(objInv))) continue;
                        if (objField.RelationshipDeleteBehavior == (int)RelationshipDeleteBehaviorType.Restrict)
                        {
                            throw new ServerException("This item cannot be deleted because an item in the \"" + objOther.Title + "\" list is related to an item in the \"" + objList.Title + "\" list.", "Microsoft.SharePoint.SPException");
                        }
                        lstCascade.Add(new KeyValuePair<ListData, ItemData>(objOther, objOtherItem));
                    }
                }
            }
            foreach (KeyValuePair<ListData, ItemData> kvp in lstCascade)
            {
                if (kvp.Key.Items.Contains(kvp.Value)) DeleteItem(objSite, kvp.Key, kvp.Value.Id, strSiteFolder);
            }
            objList.Items.Remove(objItem);
            string strFolder = SiteStore.AttachmentFolder(strSiteFolder, objList.Id, intId);
            if (Directory.Exists(strFolder)) Directory.Delete(strFolder, true);
            SiteStore.RecordChange(objList, intId, ChangeType.DeleteObject);
        }

        #endregion

        #region CAML queries

        /// <summary>The items a CAML view (Query with Where and OrderBy, RowLimit) selects.</summary>
        public static List<ItemData> Query(SiteData objSite, ListData objList, string strViewXml, string strSiteFolder)
        {
            // The view's ViewFields and Scope are not read here. Every item of the list is a
            // candidate, and every field stays readable on the results. With the client library, a
            // query returns only the fields that ViewFields names, plus a few that are always
            // sent, and Scope decides whether items in subfolders are included.
            List<ItemData> lstItems = new List<ItemData>(objList.Items);
            lstItems.Sort((a, b) => a.Id.CompareTo(b.Id));
            if (string.IsNullOrEmpty(strViewXml) || strViewXml.Trim().Length == 0) return lstItems;
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(strViewXml);
            XmlElement objRoot = objDoc.DocumentElement;
            XmlElement objQuery = objRoot.Name == "Query" ? objRoot : Child(objRoot, "Query");
            if (objRoot.Name != "View" && objRoot.Name != "Query")
            {
                // A bare <Where> or <OrderBy> fragment.
                objQuery = objDoc.CreateElement("Query");
                objQuery.AppendChild(objRoot.CloneNode(true));
            }
            if (objQuery != null)
            {
                XmlElement objWhere = Child(objQuery, "Where");
                if (objWhere != null)
                {
                    XmlElement objCondition = FirstElement(objWhere);
                    if (objCondition != null)
                    {
                        lstItems = lstItems.Where(i => Matches(objSite, objList, i, objCondition, strSiteFolder)).ToList();
                    }
                }
                XmlElement objOrderBy = Child(objQuery, "OrderBy");
                if (objOrderBy != null)
                {
                    List<XmlElement> lstRefs = objOrderBy.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "FieldRef").ToList();
                    if (lstRefs.Count > 0)
                    {
                        IOrderedEnumerable<ItemData> objOrdered = null;
                        foreach (XmlElement objRef in lstRefs)
                        {
                            FieldData objField = FieldOfRef(objList, objRef);
                            bool blnAscending = !string.Equals(objRef.GetAttribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase);
                            Func<ItemData, IComparable> fnKey = i => SortKey(objSite, objList, objField, i, strSiteFolder);
                            if (objOrdered == null) objOrdered = blnAscending ? lstItems.OrderBy(fnKey, new KeyComparer()) : lstItems.OrderByDescending(fnKey, new KeyComparer());
                            else objOrdered = blnAscending ? objOrdered.ThenBy(fnKey, new KeyComparer()) : objOrdered.ThenByDescending(fnKey, new KeyComparer());
                        }
                        lstItems = objOrdered.ToList();
                    }
                }
            }
            // RowLimit only cuts the result here, and no position for a next page is kept. The
            // client library sets ListItemCollectionPosition on the result when more items remain,
            // so the query can be run again from there to page through the list.
            XmlElement objRowLimit = objRoot.Name == "View" ? Child(objRoot, "RowLimit") : null;
            int intLimit;
            if (objRowLimit != null && int.TryParse(objRowLimit.InnerText.Trim(), out intLimit) && intLimit > 0 && lstItems.Count > intLimit)
            {
                lstItems = lstItems.Take(intLimit).ToList();
            }
            return lstItems;
        }

        private static XmlElement Child(XmlElement objParent, string strName)
        {
            return objParent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == strName);
        }

        private static XmlElement FirstElement(XmlElement objParent)
        {
            return objParent.ChildNodes.OfType<XmlElement>().FirstOrDefault();
        }

        private static FieldData FieldOfRef(ListData objList, XmlElement objRef)
        {
            string strName = objRef.GetAttribute("Name");
            FieldData objField = objList.Fields.Find(f => f.InternalName == strName)
                                 ?? objList.Fields.Find(f => string.Equals(f.InternalName, strName, StringComparison.OrdinalIgnoreCase));
            if (objField == null && (strName == "LinkTitle" || strName == "LinkTitleNoMenu")) objField = objList.Fields.Find(f => f.InternalName == "Title");
            if (objField == null)
            {
                throw new ServerException("One or more field types are not installed properly. Go to the list settings page to delete these fields.", "Microsoft.SharePoint.SPException");
            }
            return objField;
        }

        private class KeyComparer : IComparer<IComparable>
        {
            public int Compare(IComparable a, IComparable b)
            {
                if (a == null) return b == null ? 0 : -1;
                if (b == null) return 1;
                if (a is string && b is string) return string.Compare((string)a, (string)b, StringComparison.CurrentCultureIgnoreCase);
                return a.CompareTo(b);
            }
        }

        private static IComparable SortKey(SiteData objSite, ListData objList, FieldData objField, ItemData objItem, string strSiteFolder)
        {
            object objValue = ToTyped(objSite, objList, objField, objItem, strSiteFolder);
            if (objValue is FieldLookupValue) return ((FieldLookupValue)objValue).LookupValue;
            if (objValue is FieldLookupValue[]) return null;
            if (objValue is ContentTypeId) return objValue.ToString();
            return objValue as IComparable;
        }

        private static bool Matches(SiteData objSite, ListData objList, ItemData objItem, XmlElement objCondition, string strSiteFolder)
        {
            switch (objCondition.Name)
            {
                case "And":
                case "Or":
                    {
                        List<XmlElement> lstParts = objCondition.ChildNodes.OfType<XmlElement>().ToList();
                        if (objCondition.Name == "And") return lstParts.All(p => Matches(objSite, objList, objItem, p, strSiteFolder));
                        return lstParts.Any(p => Matches(objSite, objList, objItem, p, strSiteFolder));
                    }
            }
            XmlElement objRef = Child(objCondition, "FieldRef");
            if (objRef == null) throw new ServerException("Cannot complete this action. Please try again.", "Microsoft.SharePoint.SPException");
            FieldData objField = FieldOfRef(objList, objRef);
            bool blnById = string.Equals(objRef.GetAttribute("LookupId"), "TRUE", StringComparison.OrdinalIgnoreCase);
            object objItemValue = ToTyped(objSite, objList, objField, objItem, strSiteFolder);
            List<object> lstItemValues = new List<object>();
            if (objItemValue is FieldLookupValue[]) lstItemValues.AddRange((FieldLookupValue[])objItemValue);
            else if (objItemValue is FieldUserValue[]) lstItemValues.AddRange((FieldUserValue[])objItemValue);
            else if (objItemValue != null) lstItemValues.Add(objItemValue);

            if (objCondition.Name == "IsNull") return lstItemValues.Count == 0;
            if (objCondition.Name == "IsNotNull") return lstItemValues.Count > 0;

            XmlElement objValueElement = Child(objCondition, "Value");
            List<string> lstWanted = new List<string>();
            string strType = "Text";
            if (objValueElement != null)
            {
                strType = objValueElement.GetAttribute("Type");
                // Only the text of Value is taken. Elements inside it, such as Today or UserID,
                // which SharePoint resolves to the current date or the current user, therefore
                // leave an empty string here. A DateTime compare then returns -1 for every item,
                // and a compare by lookup id looks for id 0.
                lstWanted.Add(objValueElement.InnerText);
            }
            else
            {
                XmlElement objValues = Child(objCondition, "Values");
                if (objValues != null)
                {
                    foreach (XmlElement objOne in objValues.ChildNodes.OfType<XmlElement>())
                    {
                        strType = objOne.GetAttribute("Type");
                        lstWanted.Add(objOne.InnerText);
                    }
                }
            }
            if (objCondition.Name == "In") return lstItemValues.Any(v => lstWanted.Any(w => Compare(v, w, strType, blnById) == 0));
            if (lstItemValues.Count == 0 || lstWanted.Count == 0) return objCondition.Name == "Neq" && lstItemValues.Count == 0;
            string strWanted = lstWanted[0];
            foreach (object objOne in lstItemValues)
            {
                bool blnMatch;
                switch (objCondition.Name)
                {
                    case "Eq": blnMatch = Compare(objOne, strWanted, strType, blnById) == 0; break;
                    case "Neq": blnMatch = Compare(objOne, strWanted, strType, blnById) != 0; break;
                    case "Gt": blnMatch = Compare(objOne, strWanted, strType, blnById) > 0; break;
                    case "Geq": blnMatch = Compare(objOne, strWanted, strType, blnById) >= 0; break;
                    case "Lt": blnMatch = Compare(objOne, strWanted, strType, blnById) < 0; break;
                    case "Leq": blnMatch = Compare(objOne, strWanted, strType, blnById) <= 0; break;
                    case "Contains": blnMatch = TextOf(objOne, blnById).IndexOf(strWanted, StringComparison.CurrentCultureIgnoreCase) >= 0; break;
                    case "BeginsWith": blnMatch = TextOf(objOne, blnById).StartsWith(strWanted, StringComparison.CurrentCultureIgnoreCase); break;
                    // Includes, NotIncludes and DateRangesOverlap are operators that SharePoint's
                    // CAML supports. Here they throw once the item has a value and a Value is
                    // given. Membership has no Value element, so it already returns false above
                    // instead of reaching this case.
                    default: throw new ServerException("Cannot complete this action. Please try again.", "Microsoft.SharePoint.SPException");
                }
                if (blnMatch) return true;
            }
            return false;
        }

        private static string TextOf(object objValue, bool blnById)
        {
            if (objValue is FieldLookupValue)
            {
                FieldLookupValue objLookup = (FieldLookupValue)objValue;
                return blnById ? objLookup.LookupId.ToString(objInv) : (objLookup.LookupValue ?? "");
            }
            if (objValue is DateTime) return ((DateTime)objValue).ToString("o", objInv);
            return Convert.ToString(objValue, objInv);
        }

        private static int Compare(object objValue, string strWanted, string strType, bool blnById)
        {
            if (objValue is FieldLookupValue)
            {
                FieldLookupValue objLookup = (FieldLookupValue)objValue;
                if (blnById || strType == "Integer" || strType == "Counter")
                {
                    int intWanted;
                    int.TryParse(strWanted.Trim(), out intWanted);
                    return objLookup.LookupId.CompareTo(intWanted);
                }
                return string.Compare(objLookup.LookupValue ?? "", strWanted, StringComparison.CurrentCultureIgnoreCase);
            }
            if (objValue is int || objValue is double)
            {
                double dblWanted;
                if (!double.TryParse(strWanted.Trim(), NumberStyles.Float, objInv, out dblWanted)) return -1;
                return Convert.ToDouble(objValue, objInv).CompareTo(dblWanted);
            }
            if (objValue is bool)
            {
                string strW = strWanted.Trim().ToLowerInvariant();
                bool blnWanted = strW == "1" || strW == "true" || strW == "yes";
                return ((bool)objValue).CompareTo(blnWanted);
            }
            if (objValue is DateTime)
            {
                DateTime dtWanted;
                if (!DateTime.TryParse(strWanted.Trim(), objInv, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeLocal, out dtWanted)) return -1;
                // The full date and time are compared here. SharePoint compares DateTime values by
                // date only, unless the Value element has IncludeTimeValue set to TRUE.
                return ((DateTime)objValue).ToUniversalTime().CompareTo(DateTime.SpecifyKind(dtWanted, DateTimeKind.Utc));
            }
            return string.Compare(Convert.ToString(objValue, objInv), strWanted, StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion
    }
}
