/*
 * Reads and writes item user properties, including texts longer than one field, split into
 * numbered 255-character parts with a count property, and makes properties folder fields. Finds
 * folders by EntryID or by a "\\Store\Folder\Sub" path, builds that path back from a folder, and
 * tests whether a folder sits in Deleted Items or in a store outside the profile. Every method
 * works on cCommonFunctions.OutlookApp and returns a neutral value (null, empty, false or the
 * given default) when it is missing or a call fails. Errors are passed to cErrorHandling rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// Work on Outlook items and folders through the object model: user properties (also long texts
    /// kept in 255-character parts), folder fields, picking and finding folders by id or by
    /// "\\Store\Folder\Sub" path, the current item.
    /// </summary>
    public class cOutlookCode
    {
        #region Constants

        /// <summary>Length of one part of a long text property (what an Outlook text field shows).</summary>
        public const int LongPropertyPartLength = 255;

        /// <summary>Suffix of the user property holding the number of parts of a long text property.</summary>
        public const string LongPropertyCountSuffix = "Count";

        #endregion

        #region Version

        /// <summary>Sets cCommonFunctions.ObjOutlookVersion from the running Outlook.</summary>
        public void SetOutlookVersion()
        {
            if (!cCommonFunctions.LogAndCheck("SetOutlookVersion", "bs365.cOutlookCode", "", "")) return;
            try
            {
                // Without an application the stored version is left as it was.
                if (cCommonFunctions.OutlookApp != null)
                {
                    // Example: Version "15.0.0.4420" has major number 15, so the stored version
                    // becomes Outlook2013.
                    cCommonFunctions.ObjOutlookVersion = cCommonFunctions.GetOutlookVersionFromText(cCommonFunctions.OutlookApp.Version);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region User properties

        /// <summary>
        /// Writes a user property of an item (added with enmType when missing; with blnIDProperty the
        /// property is also made a field of the item's folder). The item is not saved.
        /// </summary>
        public void setOutlookItemUserPrperty(object objItem, string strPropertyName, object objValue, Outlook.OlUserPropertyType enmType = Outlook.OlUserPropertyType.olText, bool blnIDProperty = false)
        {
            if (!cCommonFunctions.LogAndCheck("setOutlookItemUserPrperty", "bs365.cOutlookCode", "", strPropertyName)) return;
            try
            {
                // Nothing is written for a null item or an empty name.
                if (objItem == null || string.IsNullOrEmpty(strPropertyName)) return;
                // Dynamic access lets mail, post, task and other item types all be handled, since
                // each exposes UserProperties.
                Outlook.UserProperties oupProperties = ((dynamic)objItem).UserProperties;
                Outlook.UserProperty oupProperty = oupProperties.Find(strPropertyName);
                if (oupProperty == null)
                {
                    // The third argument of Add puts the new property into the folder's fields
                    // when blnIDProperty is set; enmType counts only here, since an existing
                    // property keeps its type.
                    oupProperty = oupProperties.Add(strPropertyName, enmType, blnIDProperty);
                }
                else if (blnIDProperty)
                {
                    // The property already exists, so the folder field is added separately with
                    // the property's own type; items whose Parent is not a folder are skipped.
                    Outlook.MAPIFolder oufParent = ((dynamic)objItem).Parent as Outlook.MAPIFolder;
                    if (oufParent != null)
                    {
                        AddUserPropInOLFolder(oufParent, strPropertyName, oupProperty.Type);
                    }
                }
                // The value is converted by Outlook to the property's type; the caller must Save
                // the item for it to persist.
                oupProperty.Value = objValue;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Reads a user property of an item as enmType (text, number, date, yes/no, integer); the
        /// default when the item does not have it or its value does not convert.
        /// </summary>
        public dynamic getOutlookItemUserPropety(object objItem, string strPropertyName, object objDefault = null, Outlook.OlUserPropertyType enmType = Outlook.OlUserPropertyType.olText)
        {
            if (!cCommonFunctions.LogAndCheck("getOutlookItemUserPropety", "bs365.cOutlookCode", "", strPropertyName)) return objDefault;
            try
            {
                if (objItem == null || string.IsNullOrEmpty(strPropertyName)) return objDefault;
                Outlook.UserProperties oupProperties = ((dynamic)objItem).UserProperties;
                Outlook.UserProperty oupProperty = oupProperties.Find(strPropertyName);
                // A property the item lacks gives the default, not an error.
                if (oupProperty == null) return objDefault;
                object objValue = oupProperty.Value;
                // Outlook can return DBNull for an unset value, which is treated like null.
                if (objValue == null || objValue is DBNull) return objDefault;
                // The result type follows enmType as asked, not the stored property type, so a
                // text property can be read as a number when its text parses.
                switch (enmType)
                {
                    case Outlook.OlUserPropertyType.olText:
                    case Outlook.OlUserPropertyType.olKeywords:
                        // Keywords come back as text too.
                        return Convert.ToString(objValue);
                    case Outlook.OlUserPropertyType.olNumber:
                    case Outlook.OlUserPropertyType.olCurrency:
                    case Outlook.OlUserPropertyType.olDuration:
                        // An empty text gives the default; other unparsable text throws and the
                        // catch below returns the default.
                        if (objValue is string && string.IsNullOrEmpty((string)objValue)) return objDefault;
                        return Convert.ToDouble(objValue);
                    case Outlook.OlUserPropertyType.olInteger:
                    case Outlook.OlUserPropertyType.olPercent:
                        if (objValue is string && string.IsNullOrEmpty((string)objValue)) return objDefault;
                        return Convert.ToInt32(objValue);
                    case Outlook.OlUserPropertyType.olDateTime:
                        if (objValue is string && string.IsNullOrEmpty((string)objValue)) return objDefault;
                        return Convert.ToDateTime(objValue);
                    case Outlook.OlUserPropertyType.olYesNo:
                        // Text is mapped by hand: "1", "-1", "true" and "yes" (any case) give
                        // true, any other non-empty text gives false, and blank text gives the
                        // default.
                        if (objValue is string)
                        {
                            string strValue = ((string)objValue).Trim();
                            if (strValue.Length == 0) return objDefault;
                            return strValue == "1" || strValue == "-1" || strValue.Equals("true", StringComparison.OrdinalIgnoreCase) || strValue.Equals("yes", StringComparison.OrdinalIgnoreCase);
                        }
                        return Convert.ToBoolean(objValue);
                    default:
                        // Other types return the raw value unchanged.
                        return objValue;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return objDefault;
            }
        }

        /// <summary>
        /// Writes a text of any length into the user properties strPropertyName0, 1, 2 ... (255
        /// characters each) and the number of parts into strPropertyName + "Count"; parts left from
        /// a longer former text are removed. The item is not saved.
        /// </summary>
        public void SetOLLongProperty(object objItem, string strPropertyName, string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("SetOLLongProperty", "bs365.cOutlookCode", "", strPropertyName)) return;
            try
            {
                if (objItem == null || string.IsNullOrEmpty(strPropertyName)) return;
                // Null is written as an empty text, so one empty part and a count of 1 are still
                // stored.
                if (strValue == null) strValue = "";
                int intParts = 0;
                // The intParts == 0 term forces at least one pass. Example: 600 characters give
                // parts of 255, 255 and 90 (intParts 3); exactly 510 give 2 parts; an empty text
                // gives 1 empty part.
                for (int intStart = 0; intStart < strValue.Length || intParts == 0; intStart += LongPropertyPartLength)
                {
                    // Math.Min cuts the last part to the characters left, so Substring never runs
                    // past the end.
                    string strPart = strValue.Length > intStart ? strValue.Substring(intStart, Math.Min(LongPropertyPartLength, strValue.Length - intStart)) : "";
                    // Part names are the base name plus the part number, for example "Notes0",
                    // "Notes1".
                    setOutlookItemUserPrperty(objItem, strPropertyName + intParts, strPart, Outlook.OlUserPropertyType.olText);
                    intParts++;
                }
                Outlook.UserProperties oupProperties = ((dynamic)objItem).UserProperties;
                // Deletes parts from the first unused number upward and stops at the first missing
                // one. Example: a former 5-part text rewritten with 3 parts deletes parts 3 and 4.
                for (int intIndex = intParts; ; intIndex++)
                {
                    Outlook.UserProperty oupOld = oupProperties.Find(strPropertyName + intIndex);
                    if (oupOld == null) break;
                    oupOld.Delete();
                }
                // The count is stored as an integer under the base name plus "Count", for example
                // "NotesCount" = 3; GetOLLongProperty uses it to know how many parts to read.
                setOutlookItemUserPrperty(objItem, strPropertyName + LongPropertyCountSuffix, intParts, Outlook.OlUserPropertyType.olInteger);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Reads a text written by SetOLLongProperty (its parts joined); a text kept in one user
        /// property named strPropertyName (older items) is read when there are no parts.
        /// </summary>
        public string GetOLLongProperty(object objItem, string strPropertyName)
        {
            if (!cCommonFunctions.LogAndCheck("GetOLLongProperty", "bs365.cOutlookCode", "", strPropertyName)) return "";
            try
            {
                if (objItem == null || string.IsNullOrEmpty(strPropertyName)) return "";
                Outlook.UserProperties oupProperties = ((dynamic)objItem).UserProperties;
                // -1 means no usable count; parts are then read until the first missing one.
                int intParts = -1;
                Outlook.UserProperty oupCount = oupProperties.Find(strPropertyName + LongPropertyCountSuffix);
                // An empty text count is treated like a missing one.
                if (oupCount != null && oupCount.Value != null && !(oupCount.Value is string && ((string)oupCount.Value).Length == 0))
                {
                    intParts = Convert.ToInt32(oupCount.Value);
                }
                System.Text.StringBuilder sbValue = new System.Text.StringBuilder();
                bool blnFound = false;
                // With a count, parts 0 to count-1 are joined and reading stops early at a missing
                // part. Without one, reading goes on until a part is missing. Example: count 3
                // reads parts 0, 1 and 2.
                for (int intIndex = 0; intParts < 0 || intIndex < intParts; intIndex++)
                {
                    Outlook.UserProperty oupPart = oupProperties.Find(strPropertyName + intIndex);
                    if (oupPart == null) break;
                    blnFound = true;
                    sbValue.Append(Convert.ToString(oupPart.Value));
                }
                // The single property is read only when part 0 does not exist, which also covers a
                // count of 0.
                if (!blnFound)
                {
                    Outlook.UserProperty oupSingle = oupProperties.Find(strPropertyName);
                    if (oupSingle != null) return Convert.ToString(oupSingle.Value);
                }
                // With neither parts nor a single property the result is an empty text.
                return sbValue.ToString();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Makes a user property a field of the folder (so views can show it); nothing when it is one already.</summary>
        public void AddUserPropInOLFolder(Outlook.MAPIFolder oufFolder, string strPropertyName, Outlook.OlUserPropertyType enmType)
        {
            if (!cCommonFunctions.LogAndCheck("AddUserPropInOLFolder", "bs365.cOutlookCode", "", strPropertyName)) return;
            try
            {
                if (oufFolder == null || string.IsNullOrEmpty(strPropertyName)) return;
                // Find runs first because the folder already having the field is normal and needs
                // no action.
                if (oufFolder.UserDefinedProperties.Find(strPropertyName) == null)
                {
                    // Display format and formula are left out with Type.Missing.
                    oufFolder.UserDefinedProperties.Add(strPropertyName, enmType, Type.Missing, Type.Missing);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>EntryIDs of the items of the folder whose user property strPropertyName is strValue.</summary>
        public List<string> SearchItemsbyProperty(Outlook.MAPIFolder oufFolder, string strPropertyName, string strValue)
        {
            // Null comes back only when the log check fails; every other path returns a list,
            // empty on error.
            if (!cCommonFunctions.LogAndCheck("SearchItemsbyProperty", "bs365.cOutlookCode", "", strPropertyName)) return null;
            List<string> lstEntryIDs = new List<string>();
            try
            {
                if (oufFolder == null || string.IsNullOrEmpty(strPropertyName)) return lstEntryIDs;
                // A Redemption MAPITable over the folder's Items runs one SQL-like query instead
                // of opening every item.
                Redemption.MAPITable objTable = Redemption.RedemptionLoader.new_MAPITable();
                objTable.Item = oufFolder.Items;
                // The property name is put in double quotes with any double quote removed, and the
                // value in single quotes with each single quote doubled. Example: it's becomes
                // 'it''s'. A null value searches for an empty text.
                string strSQL = "SELECT EntryID FROM Folder WHERE \"" + strPropertyName.Replace("\"", "") + "\" = '" + (strValue ?? "").Replace("'", "''") + "'";
                Redemption.Recordset objRecordset = objTable.ExecSQL(strSQL);
                // Rows are read until EOF; a null or DBNull EntryID is skipped, so the list holds
                // only usable ids.
                while (!objRecordset.EOF)
                {
                    object objEntryID = objRecordset.Fields["EntryID"].Value;
                    if (objEntryID != null && !(objEntryID is DBNull)) lstEntryIDs.Add(objEntryID.ToString());
                    objRecordset.MoveNext();
                }
                // The recordset is closed only after all rows are read; on an exception the catch
                // returns what was collected so far.
                objRecordset.Close();
                return lstEntryIDs;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return lstEntryIDs;
            }
        }

        #endregion

        #region Folders

        /// <summary>Lets the user pick a folder of Outlook; null when cancelled.</summary>
        public Outlook.MAPIFolder PickOutlookFolder(Form frmOwner)
        {
            if (!cCommonFunctions.LogAndCheck("PickOutlookFolder", "bs365.cOutlookCode", "", "")) return null;
            try
            {
                if (cCommonFunctions.OutlookApp == null) return null;
                Outlook.NameSpace objNameSpace = cCommonFunctions.OutlookApp.GetNamespace("MAPI");
                // The owner form is activated first, since Outlook's dialog takes no owner.
                if (frmOwner != null) frmOwner.Activate();
                // PickFolder returns null when the user cancels.
                return objNameSpace.PickFolder();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// The folder with this EntryID (and StoreID); when it cannot be opened by id (moved to
        /// another store, id of another profile), the folder at strFolderPath. Null when neither works.
        /// </summary>
        public Outlook.MAPIFolder trytoLoadFolderbyIDorPath(string strEntryID, string strStoreID, string strFolderPath)
        {
            if (!cCommonFunctions.LogAndCheck("trytoLoadFolderbyIDorPath", "bs365.cOutlookCode", "", strFolderPath)) return null;
            Outlook.MAPIFolder oufFolder = null;
            try
            {
                if (cCommonFunctions.OutlookApp == null) return null;
                // The id is tried first, with or without a store id; an empty EntryID goes
                // straight to the path.
                if (!string.IsNullOrEmpty(strEntryID))
                {
                    // A failed lookup is swallowed so the path can still be tried.
                    try
                    {
                        if (string.IsNullOrEmpty(strStoreID))
                            oufFolder = cCommonFunctions.OutlookApp.Session.GetFolderFromID(strEntryID, Type.Missing);
                        else
                            oufFolder = cCommonFunctions.OutlookApp.Session.GetFolderFromID(strEntryID, strStoreID);
                    }
                    catch
                    {
                        oufFolder = null;
                    }
                }
                // The path is the fallback when the id gives no folder.
                if (oufFolder == null && !string.IsNullOrEmpty(strFolderPath))
                {
                    oufFolder = getFolderFromOutlookPath(strFolderPath);
                }
                return oufFolder;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// The folder at a path "\\Store\Folder\Sub" (separators \ or /). The store part is the
        /// store's name, or its name without the user part (" - user", as GetOLFolderPathWithoutUserID
        /// writes it). Null when a part is not found.
        /// </summary>
        public Outlook.MAPIFolder getFolderFromOutlookPath(string strFolderPath)
        {
            if (!cCommonFunctions.LogAndCheck("getFolderFromOutlookPath", "bs365.cOutlookCode", "", strFolderPath)) return null;
            try
            {
                if (cCommonFunctions.OutlookApp == null || string.IsNullOrEmpty(strFolderPath)) return null;
                // Splitting on both separators and dropping empty parts removes the leading "\\".
                // Example: "\\Help Desk\Inbox\Open" gives ["Help Desk", "Inbox", "Open"].
                string[] arrParts = strFolderPath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrParts.Length == 0) return null;
                Outlook.MAPIFolder oufFolder = null;
                // The session's top-level folders are the store roots; the first part is first
                // matched to their names exactly, ignoring case.
                foreach (Outlook.MAPIFolder oufStoreRoot in cCommonFunctions.OutlookApp.Session.Folders)
                {
                    if (string.Equals(oufStoreRoot.Name, arrParts[0], StringComparison.OrdinalIgnoreCase))
                    {
                        oufFolder = oufStoreRoot;
                        break;
                    }
                }
                if (oufFolder == null)
                {
                    // Second pass: both names go through cRedemption.RemoveUserFromStoreName
                    // before comparing, so a path stored with or without the user part still finds
                    // its store.
                    foreach (Outlook.MAPIFolder oufStoreRoot in cCommonFunctions.OutlookApp.Session.Folders)
                    {
                        if (string.Equals(cRedemption.RemoveUserFromStoreName(oufStoreRoot.Name), cRedemption.RemoveUserFromStoreName(arrParts[0]), StringComparison.OrdinalIgnoreCase))
                        {
                            oufFolder = oufStoreRoot;
                            break;
                        }
                    }
                }
                // Each further part is looked up with GetSubFolder, ignoring case; once one is
                // missing the folder is null, the loop stops and null is returned.
                for (int intIndex = 1; intIndex < arrParts.Length && oufFolder != null; intIndex++)
                {
                    oufFolder = cCommonFunctions.GetSubFolder(oufFolder, arrParts[intIndex], true);
                }
                return oufFolder;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>The full path of a folder, "\\Store\Folder\Sub", built from its parents.</summary>
        public string GetFullOLFolderPath(Outlook.MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("GetFullOLFolderPath", "bs365.cOutlookCode", "", "")) return "";
            try
            {
                if (oufFolder == null) return "";
                List<string> lstNames = new List<string>();
                object objCurrent = oufFolder;
                // Walks up through Parent while the parent is a folder; above a store root the
                // parent is the session, which ends the loop.
                while (objCurrent is Outlook.MAPIFolder)
                {
                    Outlook.MAPIFolder oufCurrent = (Outlook.MAPIFolder)objCurrent;
                    // Inserting at the front keeps the store root first.
                    lstNames.Insert(0, oufCurrent.Name);
                    objCurrent = oufCurrent.Parent;
                }
                // Example: folder Open under Inbox in store Help Desk gives "\\Help
                // Desk\Inbox\Open"; "\\\\" is two backslashes in the result.
                return "\\\\" + string.Join("\\", lstNames.ToArray());
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// True when the folder lies in the Deleted Items folder of its store, or its store is not
        /// one of the current profile's stores.
        /// </summary>
        public bool IsInDeletedFolderorDiffentUserProfile(Outlook.MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("IsInDeletedFolderorDiffentUserProfile", "bs365.cOutlookCode", "", "")) return false;
            try
            {
                if (oufFolder == null || cCommonFunctions.OutlookApp == null) return false;
                string strStoreID = oufFolder.StoreID;
                bool blnStoreInProfile = false;
                // Store ids are compared ignoring case against each store of the current session.
                foreach (Outlook.Store objStore in cCommonFunctions.OutlookApp.Session.Stores)
                {
                    if (string.Equals(objStore.StoreID, strStoreID, StringComparison.OrdinalIgnoreCase))
                    {
                        blnStoreInProfile = true;
                        break;
                    }
                }
                // A store outside the profile counts as true without any Deleted Items check.
                if (!blnStoreInProfile) return true;
                string strDeletedID = "";
                try
                {
                    // A store that cannot return its Deleted Items folder leaves the id empty.
                    strDeletedID = oufFolder.Store.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems).EntryID;
                }
                catch
                {
                    strDeletedID = "";
                }
                // Without a Deleted Items id the folder counts as not deleted.
                if (string.IsNullOrEmpty(strDeletedID)) return false;
                object objCurrent = oufFolder;
                // The folder itself and each ancestor are compared, so Deleted Items and any
                // folder under it give true.
                while (objCurrent is Outlook.MAPIFolder)
                {
                    Outlook.MAPIFolder oufCurrent = (Outlook.MAPIFolder)objCurrent;
                    if (string.Equals(oufCurrent.EntryID, strDeletedID, StringComparison.OrdinalIgnoreCase)) return true;
                    objCurrent = oufCurrent.Parent;
                }
                return false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion

        #region Current item and windows

        /// <summary>The item the user is on: the item of the active item window, else the first selected item; null when none.</summary>
        public object GetCurrentItem()
        {
            if (!cCommonFunctions.LogAndCheck("GetCurrentItem", "bs365.cOutlookCode", "", "")) return null;
            try
            {
                if (cCommonFunctions.OutlookApp == null) return null;
                // ActiveWindow returns either an item window or a folder window, so the type is
                // tested.
                object objWindow = cCommonFunctions.OutlookApp.ActiveWindow();
                if (objWindow is Outlook._Inspector)
                {
                    return ((Outlook._Inspector)objWindow).CurrentItem;
                }
                // No item window is active, so the folder window's selection is used.
                Outlook._Explorer objExplorer = cCommonFunctions.OutlookApp.ActiveExplorer();
                if (objExplorer != null)
                {
                    Outlook.Selection objSelection = objExplorer.Selection;
                    if (objSelection != null && objSelection.Count > 0)
                    {
                        // Selection is 1-based, so index 1 is the first selected item.
                        return objSelection[1];
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Closes the active item window without saving.</summary>
        public void CloseActiveInspector()
        {
            if (!cCommonFunctions.LogAndCheck("CloseActiveInspector", "bs365.cOutlookCode", "", "")) return;
            try
            {
                if (cCommonFunctions.OutlookApp == null) return;
                Outlook._Inspector objInspector = cCommonFunctions.OutlookApp.ActiveInspector();
                if (objInspector != null)
                {
                    // olDiscard closes the window and drops unsaved changes without asking.
                    objInspector.Close(Outlook.OlInspectorClose.olDiscard);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
