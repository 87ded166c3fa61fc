/*
 * Shows up to 1000 tickets in a checkable list and prints the checked ones. Load adds the columns
 * and builds the starting filter. FillTickets turns objTicketFilter into SQL and adds one row per
 * returned ticket. btnSetFilter swaps in the filter from frmChoiseFilter and refills the list.
 * btnPrint reloads each checked ticket by the ID shown in its first column and sends it to cOutput
 * as a print-out.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;

namespace ObraNia
{
    /// <summary>
    /// Lists tickets with a check box each and prints the checked ones, one print-out per ticket,
    /// the way a single ticket is printed from its pane.
    /// </summary>
    public partial class frmPrintMultiplieTickets : Form
    {
        #region "Declarations"
        /// <summary>
        /// btnSetFilter replaces this object wholesale, so LimitCount and SqlOrder are reapplied
        /// each time and every fill uses the same cap and order.
        /// </summary>
        private cTicketFilter objTicketFilter;
        #endregion

        #region "Constructor"
        public frmPrintMultiplieTickets()
        {
            InitializeComponent();
        }
        #endregion

        #region "Private Functions"
        private void frmPrintMultiplieTickets_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmPrintMultiplieTickets_Load", "LORDEVOSyncLoader.frmPrintMultiplieTickets", "", "")) return;
            try
            {
                this.TopMost = true;
                // The column order matches the subitems FillTickets adds: ID, subject, caller,
                // created.
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGTICKETID, cCommonVariables.objLang.LNGTICKETID, 100);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGSUBJECT, cCommonVariables.objLang.LNGSUBJECT, 250);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGCALLERNAME, cCommonVariables.objLang.LNGCALLERNAME, 150);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGCREATED, cCommonVariables.objLang.LNGCREATED, 120);
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);

                // The list starts with the open tickets, newest first.
                objTicketFilter = new cTicketFilter();
                objTicketFilter.FindOpened = true;
                objTicketFilter.FindClosed = false;
                objTicketFilter.LimitCount = 1000;
                // Given as an SQL clause; descending intTicketID lists the highest ticket IDs
                // first.
                objTicketFilter.SqlOrder = "ORDER BY intTicketID desc";
                FillTickets();
                this.TopMost = false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void FillTickets()
        {
            if (!cCommonFunctions.LogAndCheck("FillTickets", "LORDEVOSyncLoader.frmPrintMultiplieTickets", "", "")) return;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The list is cleared first, so an empty SQL string or a null table leaves it
                // empty rather than showing stale rows.
                lstTickets.Items.Clear();
                string strSQL = objTicketFilter.GetFilterSQL();
                if (!string.IsNullOrEmpty(strSQL))
                {
                    DataTable dtTickets = cCommonVariables.objDataLayer.GetLORDEVODataTable(strSQL);
                    if (dtTickets != null)
                    {
                        foreach (DataRow drTicket in dtTickets.Rows)
                        {
                            cTicket objTicket = new cTicket();
                            objTicket.ReadFromDB(drTicket, false);
                            // The item text is the ticket ID, and btnPrint passes this text to
                            // LoadByID, so the ID has to stay in the first column. The key is
                            // "key" plus the ID, for example key123 for ticket 123, and -1 means
                            // no image.
                            ListViewItem objListItem = lstTickets.Items.Add("key" + objTicket.TicketID, objTicket.TicketID, -1);
                            objListItem.SubItems.Add(objTicket.Subject);
                            // A ticket without a caller shows an empty name instead of throwing.
                            objListItem.SubItems.Add(objTicket.Caller != null ? objTicket.Caller.FullName : "");
                            // The "g" format gives the current culture's short date plus short
                            // time.
                            objListItem.SubItems.Add(objTicket.DateCreated.ToString("g"));
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnSetFilter_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnSetFilter_Click", "LORDEVOSyncLoader.frmPrintMultiplieTickets", "", "")) return;
            try
            {
                frmChoiseFilter objChoiseFilter = new frmChoiseFilter();
                // The dialog opens in its default mode, so the user can choose both open and
                // closed tickets.
                objChoiseFilter.ShowDialog();
                // A cancelled filter dialog keeps the current list.
                if (objChoiseFilter.result)
                {
                    objTicketFilter = objChoiseFilter.Filter();
                    // The dialog's filter carries no cap or order of its own, so the values from
                    // Load are set again.
                    objTicketFilter.LimitCount = 1000;
                    objTicketFilter.SqlOrder = "ORDER BY intTicketID desc";
                    FillTickets();
                }
                objChoiseFilter.Dispose();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Prints every checked ticket through the ticket's print-out template; an open ticket
        /// brings the attachments of its post along. The form closes when all are printed.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnPrint_Click", "LORDEVOSyncLoader.frmPrintMultiplieTickets", "", "")) return;
            try
            {
                // With nothing checked, the click does nothing and the form stays open.
                if (lstTickets.CheckedItems.Count == 0) return;
                Cursor.Current = Cursors.WaitCursor;
                foreach (ListViewItem objListItem in lstTickets.CheckedItems)
                {
                    cTicket objTicket = new cTicket();
                    // Each ticket is read again by ID instead of reusing the list row. A ticket
                    // that fails to load is skipped without a message.
                    if (objTicket.LoadByID(objListItem.Text))
                    {
                        Microsoft.Office.Interop.Outlook._PostItem objPost = null;
                        if (!objTicket.Closed)
                        {
                            objPost = objTicket.GetPostItem();
                        }
                        cOutput.OutputItem(objTicket, "", cCommonVariables.enOutput.PrintOut, objPost, false, "", "", false, false);
                        if (objPost != null)
                        {
                            // The Outlook COM reference is released for each ticket inside the
                            // loop, not after all of them are printed.
                            Marshal.ReleaseComObject(objPost);
                        }
                    }
                }
                Cursor.Current = Cursors.Default;
                // The form closes only when the loop finishes. An exception leaves the form open,
                // and the tickets before the failing one are already printed.
                this.Close();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
