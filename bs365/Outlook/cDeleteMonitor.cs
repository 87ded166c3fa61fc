/*
 * Outlook's ItemRemove event names no item, so the monitor keeps a set of the folder's EntryIDs
 * and, on each removal, compares it with a fresh read to find what left. Each item that left is
 * looked up by EntryID in the folder's store and passed to ItemDeleted. A cancelled item is moved
 * back and marked so its return is not reported; an uncancelled one is remembered so that
 * ItemDragDroped fires if it is added again. Both Outlook event handlers share the three sets
 * under one lock, and watching runs from construction until DetechDeleteItemEvent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// Watches the help-desk folder for items that leave it (deleted, or dragged to another folder,
    /// by this or another program): ItemDeleted is raised with the item where it went, and setting
    /// CancelDelete puts it back. An item that left the folder and is dragged back into it raises
    /// ItemDragDroped.
    /// </summary>
    public class cDeleteMonitor
    {
        #region Delegates and events

        /// <summary>
        /// Handlers get the item as found by its EntryID; setting CancelDelete to true makes the
        /// monitor move it back into the watched folder.
        /// </summary>
        public delegate void ItemDeleteCallBack(object Item, ref bool CancelDelete);
        /// <summary>
        /// Receives only the EntryID of the returning item, not the item itself.
        /// </summary>
        public delegate void ItemDragDropedInSameFolder(string EntryID);

        /// <summary>An item left the folder; CancelDelete = true moves it back.</summary>
        public event ItemDeleteCallBack ItemDeleted;

        /// <summary>An item that had left the folder was dropped into it again.</summary>
        public event ItemDragDropedInSameFolder ItemDragDroped;

        #endregion

        #region Members

        /// <summary>
        /// Null until the constructor gets a folder and again after DetechDeleteItemEvent;
        /// ouiItems_ItemRemove does nothing while it is null.
        /// </summary>
        private Outlook.MAPIFolder oufFolder;
        /// <summary>
        /// Kept in a field so the Items object whose events are hooked stays referenced; Outlook
        /// stops raising events from an Items object that has been released.
        /// </summary>
        private Outlook.Items ouiItems;
        /// <summary>
        /// Snapshot of the folder's EntryIDs, compared case-insensitively; replaced as a whole on
        /// each removal, so it is only read or swapped under objLock.
        /// </summary>
        private HashSet<string> hsEntryIDs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// EntryIDs that left without being cancelled; an ItemAdd for one of them is what raises
        /// ItemDragDroped.
        /// </summary>
        private readonly HashSet<string> hsLeft = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// EntryIDs being moved back after a cancel, so the ItemAdd the move causes is swallowed
        /// instead of reported.
        /// </summary>
        private readonly HashSet<string> hsRestoring = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Guards all three sets, since removal and add events can overlap.
        /// </summary>
        private readonly object objLock = new object();

        #endregion

        #region Constructor

        public cDeleteMonitor(Outlook.MAPIFolder oufMonitoredFolder)
        {
            if (!cCommonFunctions.LogAndCheck("cDeleteMonitor", "bs365.cDeleteMonitor", "", "")) return;
            try
            {
                oufFolder = oufMonitoredFolder;
                // With no folder the monitor stays inert: no snapshot and no event hooks.
                if (oufFolder == null) return;
                // The snapshot is taken before the handlers are hooked, so the first removal has a
                // list to compare against.
                hsEntryIDs = ReadEntryIDs();
                ouiItems = oufFolder.Items;
                ouiItems.ItemRemove += new Outlook.ItemsEvents_ItemRemoveEventHandler(ouiItems_ItemRemove);
                ouiItems.ItemAdd += new Outlook.ItemsEvents_ItemAddEventHandler(ouiItems_ItemAdd);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Methods

        /// <summary>Stops watching the folder.</summary>
        public void DetechDeleteItemEvent()
        {
            if (!cCommonFunctions.LogAndCheck("DetechDeleteItemEvent", "bs365.cDeleteMonitor", "", "")) return;
            try
            {
                if (ouiItems != null)
                {
                    ouiItems.ItemRemove -= new Outlook.ItemsEvents_ItemRemoveEventHandler(ouiItems_ItemRemove);
                    ouiItems.ItemAdd -= new Outlook.ItemsEvents_ItemAddEventHandler(ouiItems_ItemAdd);
                    ouiItems = null;
                }
                oufFolder = null;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The EntryIDs of the folder's items now.</summary>
        private HashSet<string> ReadEntryIDs()
        {
            // Same case-insensitive comparer as the member sets, so results can be swapped into
            // hsEntryIDs directly.
            HashSet<string> hsIDs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (object objItem in oufFolder.Items)
            {
                // Read through dynamic because a folder can hold items of several types, each
                // exposing EntryID.
                string strEntryID = Convert.ToString(((dynamic)objItem).EntryID);
                // Items without an EntryID cannot be tracked and are left out.
                if (!string.IsNullOrEmpty(strEntryID)) hsIDs.Add(strEntryID);
            }
            return hsIDs;
        }

        #endregion

        #region Events of the folder

        /// <summary>Finds which items left the folder and raises ItemDeleted for each (moving it back when cancelled).</summary>
        private void ouiItems_ItemRemove()
        {
            if (!cCommonFunctions.LogAndCheck("ouiItems_ItemRemove", "bs365.cDeleteMonitor", "", "")) return;
            try
            {
                // After DetechDeleteItemEvent a late event finds no folder and does nothing.
                if (oufFolder == null) return;
                List<string> lstGone = new List<string>();
                lock (objLock)
                {
                    // Example: snapshot {A, B, C} and folder now {A, C}: B goes into lstGone and
                    // the snapshot becomes {A, C}.
                    HashSet<string> hsNow = ReadEntryIDs();
                    foreach (string strEntryID in hsEntryIDs)
                    {
                        if (!hsNow.Contains(strEntryID)) lstGone.Add(strEntryID);
                    }
                    hsEntryIDs = hsNow;
                }
                // Each gone item is looked up in the watched folder's store with its old EntryID.
                string strStoreID = oufFolder.StoreID;
                foreach (string strEntryID in lstGone)
                {
                    object objItem = null;
                    try
                    {
                        // When OutlookApp is not set, a new Application object is used for the
                        // lookup.
                        objItem = cCommonFunctions.OutlookApp != null
                            ? cCommonFunctions.OutlookApp.Session.GetItemFromID(strEntryID, strStoreID)
                            : new Outlook.Application().Session.GetItemFromID(strEntryID, strStoreID);
                    }
                    catch
                    {
                        // Deleted for good: there is no item left to report or to put back.
                        objItem = null;
                    }
                    // Items that cannot be found are neither reported nor put in hsLeft.
                    if (objItem == null) continue;
                    bool blnCancel = false;
                    // The handler list is copied first so an unsubscribe between the null check
                    // and the call cannot leave a null delegate; handlers run outside the lock.
                    ItemDeleteCallBack evtDeleted = ItemDeleted;
                    if (evtDeleted != null) evtDeleted(objItem, ref blnCancel);
                    if (blnCancel)
                    {
                        lock (objLock)
                        {
                            // Marked before Move so the ItemAdd that the move brings is recognised
                            // in ouiItems_ItemAdd and does not raise ItemDragDroped.
                            hsRestoring.Add(strEntryID);
                            hsEntryIDs.Add(strEntryID);
                        }
                        ((dynamic)objItem).Move(oufFolder);
                    }
                    else
                    {
                        // Remembered so a later drop of the same EntryID into the folder is
                        // reported.
                        lock (objLock) hsLeft.Add(strEntryID);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Keeps the list of items; an item that had left and comes back raises ItemDragDroped.</summary>
        private void ouiItems_ItemAdd(object Item)
        {
            if (!cCommonFunctions.LogAndCheck("ouiItems_ItemAdd", "bs365.cDeleteMonitor", "", "")) return;
            try
            {
                // Each added item goes into the snapshot first; the checks below only decide
                // whether an event is raised.
                if (Item == null) return;
                string strEntryID = Convert.ToString(((dynamic)Item).EntryID);
                if (string.IsNullOrEmpty(strEntryID)) return;
                bool blnCameBack;
                lock (objLock)
                {
                    hsEntryIDs.Add(strEntryID);
                    // A restore after a cancel ends here, with the marker consumed so only that
                    // one add is swallowed.
                    if (hsRestoring.Remove(strEntryID)) return;
                    // Remove both tests and clears the entry, so one departure raises
                    // ItemDragDroped at most once.
                    blnCameBack = hsLeft.Remove(strEntryID);
                }
                if (blnCameBack)
                {
                    // Raised outside the lock, like ItemDeleted.
                    ItemDragDropedInSameFolder evtDropped = ItemDragDroped;
                    if (evtDropped != null) evtDropped(strEntryID);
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
