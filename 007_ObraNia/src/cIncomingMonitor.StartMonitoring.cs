using System;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;

namespace ObraNia
{
    public partial class cIncomingMonitor
    {
        /// <summary>
        /// Starts monitoring the items of one mail folder: the folder gets the flag post, then every
        /// item added to it is handed to ouiItems_ItemAdd
        /// </summary>
        /// <param name="ouiFolderItems">Items of the monitored folder, kept so that the event stays connected</param>
        public void StartMonitoring(Items ouiFolderItems)
        {
            if (!bs365.cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "LORDEVOSyncLoader.cIncomingMonitor", string.Empty, string.Empty)) return;

            try
            {
                ouiItems = ouiFolderItems;
                // The flag post is added before the event is connected, so it is not handled as a
                // new item.
                this.AddFlagItem();
                ouiItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(ouiItems_ItemAdd);
            }
            catch (System.Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
    }
}
