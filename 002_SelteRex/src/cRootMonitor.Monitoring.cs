/*
 * Watches the help-desk folder's Items collection. The constructor subscribes to its add and
 * change events, and StopMonitoring removes both handlers and releases the collection.
 * FHDFOlderItems is the state the two share; it is null before watching starts and after it stops.
 */
using System;
using System.Diagnostics;
using Microsoft.Office.Interop.Outlook;
using bs365;
using Exception = System.Exception;

namespace SelteRex
{
    partial class cRootMonitor
    {
        #region Constructor

        /// <summary>
        /// Starts watching the items of the help-desk folder: each item added to or changed in it
        /// raises Item_Added_Changed.
        /// </summary>
        public cRootMonitor(MAPIFolder objFolder)
        {
            if (!cCommonFunctions.LogAndCheck("cRootMonitor", "SelteRex.cRootMonitor", "", "")) return;
            try
            {
                // With no folder the field stays null, so a later StopMonitoring finds nothing to
                // undo.
                if (objFolder == null) return;
                // The handlers are attached to this one Items object, and StopMonitoring must
                // detach them from the same one, so it is kept in the field rather than read
                // again.
                FHDFOlderItems = objFolder.Items;
                FHDFOlderItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(FHDFOlderItems_ItemAdd);
                FHDFOlderItems.ItemChange += new ItemsEvents_ItemChangeEventHandler(FHDFOlderItems_ItemChange);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stops watching the folder; a second call does nothing.
        /// </summary>
        public void StopMonitoring()
        {
            if (!cCommonFunctions.LogAndCheck("StopMonitoring", "SelteRex.cRootMonitor", "", "")) return;
            try
            {
                if (FHDFOlderItems != null)
                {
                    FHDFOlderItems.ItemAdd -= new ItemsEvents_ItemAddEventHandler(FHDFOlderItems_ItemAdd);
                    FHDFOlderItems.ItemChange -= new ItemsEvents_ItemChangeEventHandler(FHDFOlderItems_ItemChange);
                    // Released only after both handlers are removed, because removing them needs
                    // the live COM object.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(FHDFOlderItems);
                    FHDFOlderItems = null;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
