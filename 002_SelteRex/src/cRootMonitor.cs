/*
 * Relays additions and changes in an Outlook folder's Items collection to subscribers through one
 * event, whose flag tells a new item from a changed one.
 */
using Microsoft.Office.Interop.Outlook;

namespace SelteRex
{
    /// <summary>
    /// Monitors changes to a Items collection of an Outlook Folder
    /// </summary>
    partial class cRootMonitor
    {
        private Items FHDFOlderItems;

        public delegate void Item_AddedorChanged(object Item, bool IsNewItem);
        public event Item_AddedorChanged Item_Added_Changed;

        ~cRootMonitor()
        {
            StopMonitoring();
        }

        private void FHDFOlderItems_ItemChange(object Item)
        {
            // Both item handlers raise the same event; false marks an existing item that was
            // modified.
            Item_Added_Changed(Item, false);
        }

        private void FHDFOlderItems_ItemAdd(object Item)
        {
            Item_Added_Changed(Item, true);
        }
    }
}
