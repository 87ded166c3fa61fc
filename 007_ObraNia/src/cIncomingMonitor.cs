/*
 * Reacts to items added to an Outlook items collection by passing mail, post, appointment, task
 * and meeting items to a ticket creator and then recording them in history. It can also place a
 * post item in the same collection as a marker. Both methods first run a log-and-check gate and
 * return early if it fails. Exceptions are handed to the error handler and are not rethrown. The
 * marker is looked up by its subject and is added only if that lookup leaves the field null.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using System.Management;
using System.Reflection;
using LORDEVOCommonCodes;


namespace ObraNia
{
    /// <summary>
    /// Monitors incoming E-mails for particular folder
    /// </summary>
    public partial class cIncomingMonitor
    {
        /// <summary>
        /// Both methods work on this collection: new items arrive through its add event, and the
        /// marker is looked up and added here.
        /// </summary>
        private Items ouiItems;
        /// <summary>
        /// One ticket creator is built per monitor and reused for every added item.
        /// </summary>
        private cCreateTicket objTickerCreator;
        /// <summary>
        /// Holds the marker post once it is found or created, and stays null until AddFlagItem
        /// succeeds.
        /// </summary>
        private _PostItem ouiFlagItem = null;

        /// <summary>
        /// Creates instance of monitoring class
        /// </summary>
        public cIncomingMonitor()
        {
            objTickerCreator = new cCreateTicket();
        }

        /// <summary>
        /// event raised when new E-mail added to folder
        /// </summary>
        /// <param name="Item">Outlook item added</param>
        private void ouiItems_ItemAdd(Object Item)
        {
            if (!bs365.cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "LORDEVOSyncLoader.cIncomingMonitor", string.Empty, string.Empty)) return;

            try
            {
                if (Item != null)
                {
                    // Items of any other type are ignored.
                    if ((Item is _MailItem) || (Item is _PostItem) || (Item is _AppointmentItem) || (Item is _TaskItem) || (Item is _MeetingItem))
                    {
                        objTickerCreator.ProcessSingleIncomingEmail(Item, null, false);
                        // History is built only after processing returns; if processing throws,
                        // the item gets no history entry.
                        cCommonVariables.BuildHistory(Item);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error object is built for its reporting side effect, and the handler then
                // returns normally.
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Adds flag to folder to indicate that folder is monitored by LORDEVO client (to avoid multiple uploads)
        /// </summary>
        private void AddFlagItem()
        {
            if (!bs365.cCommonFunctions.LogAndCheck(MethodBase.GetCurrentMethod().Name, "LORDEVOSyncLoader.cIncomingMonitor", string.Empty, string.Empty)) return;

            try
            {
                try
                {
                    // If the lookup throws, it is logged, and the field keeps its previous value,
                    // which is null on the first call.
                    ouiFlagItem = (_PostItem)ouiItems["Folder is being monitored by Folder HelpDesk"];
                }
                catch (Exception ex)
                {
                    bs365.cCommonFunctions.objLogger.CreatLog("Exception: " + ex.Message, string.Empty, string.Empty, string.Empty);
                }

                // Creating the marker only when none was found keeps a second marker out of a
                // folder that already has one.
                if (ouiFlagItem == null)
                {
                    ouiFlagItem = (_PostItem)((_Items)ouiItems).Add("IPM.Post");
                    string strUserName = bs365.cCommonFunctions.CurrentUser;
                    ouiFlagItem.Subject = "Folder is being monitored by Folder HelpDesk";
                    // The body records who placed the marker, as "user - machine".
                    ouiFlagItem.Body = strUserName + " - " + Environment.MachineName;
                    // Post saves the new item into the collection's folder.
                    ouiFlagItem.Post();
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
    }
}
