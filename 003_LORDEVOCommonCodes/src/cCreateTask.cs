/*
 * Builds an Outlook task from a ticket, tags it with the root folder's entry and store IDs as text
 * user properties, fills it from the ticket's fields and opens it for the user, reporting any
 * failure to create the item through the error handler.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using bs365;

namespace LORDEVOCommonCodes {
	public class cCreateTask {
		/// <summary>
		/// Creates an Outlook Task from the ticket and displays it to the user.
		/// </summary>
		public void CreateTask(cTicket objTicket) {
			// Returns without doing anything when this check fails.
			if (!cCommonFunctions.LogAndCheck(
				"CreateTask", "LORDEVOCommonCodes.cCreateTask", "", "")
			)
				return;

			try {
				_TaskItem olTask = cCommonFunctions.OutlookApp.CreateItem(OlItemType.olTaskItem);
				cOutlookCode oocTask = new cOutlookCode();
				// Errors while tagging, filling or displaying are swallowed here, so the COM
				// release below still runs.
				try {
					oocTask.setOutlookItemUserPrperty(olTask, "FolderEntryID",
						cCommonVariables.oufRoot.EntryID, OlUserPropertyType.olText
					);
					oocTask.setOutlookItemUserPrperty(olTask, "FolderStoreID",
						cCommonVariables.oufRoot.StoreID, OlUserPropertyType.olText
					);

					olTask.Body = objTicket.ToString();
					olTask.Subject = objTicket.Subject;
					olTask.Categories = "HelpDesk Ticket";
					olTask.BillingInformation = objTicket.TicketID;
					olTask.DueDate = objTicket.DueDate;
					olTask.Display(Type.Missing);
				} catch (System.Exception) {
				}
				// Releases the COM reference explicitly rather than waiting for the garbage
				// collector to drop it.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(olTask); olTask = null;
				GC.Collect();
			} catch (System.Exception eErr) {
				// Skipping one frame starts the trace at this method's caller.
				cErrorHandling ceh = new cErrorHandling(
					new System.Diagnostics.StackTrace(1, true), eErr, false
				);
			}
		}
	}
}
