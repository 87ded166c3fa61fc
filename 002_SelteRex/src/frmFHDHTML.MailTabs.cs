/*
 * Backs the sent and received email grids on a ticket form, plus its closing, saving and resize
 * handling. Mouse-down handlers set IsSentFocus and attach or clear the grid's context menu.
 * GetEntryandStorefroView then reads the selected row's Tag as the entry ID and the grid's own Tag
 * as the store ID. The open, copy, delete and double-click handlers pass that pair to
 * OpenOutlookItem, CopyOutlookItemToClipBoard or DeleteOutlookItem. Selecting tab index 2 fills
 * both grids from per-ticket "Sent" and "Received" folders. Closing drops the ticket's lock and
 * read-only entry and disconnects the inspector events held in objCurrevent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.OL;
using Microsoft.Office.Interop.Outlook;
using System.Diagnostics;
using LORDEVOCommonCodes;
using System.Xml.Linq;
using bs365;
using Exception = System.Exception;

namespace SelteRex
{
    public partial class frmFHDHTML : ADXOlForm
    {
        #region EmailContextMenu
        /// <summary>
        /// Fills EntryID and StoreID from whichever grid IsSentFocus names, so the flag must be set
        /// by a mouse-down handler first. With no rows or no selection both arguments keep the
        /// values they came in with. Callers pass empty strings and test both for non-empty before
        /// acting.
        /// </summary>
        private void GetEntryandStorefroView(ref string EntryID, ref string StoreID)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("GetEntryandStorefroView", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            // A null Tag makes ToString throw, and the exception is handed to cErrorHandling. If
            // the row Tag is readable but the grid Tag is null, EntryID is already set while
            // StoreID stays empty, so callers still skip the action.
            try
            {
                // IsSentFocus false means the received grid had the last data-row click; true
                // means the sent grid did.
                if (!IsSentFocus)
                {
                    if (dgvReceiveEmail.Rows.Count > 0)
                    {
                        if (dgvReceiveEmail.SelectedRows.Count > 0)
                        {
                            EntryID = dgvReceiveEmail.SelectedRows[0].Tag.ToString();
                            // The store ID sits on the grid itself, not on the row, so every row
                            // of one grid shares a single store.
                            StoreID = dgvReceiveEmail.Tag.ToString();
                        }
                    }

                }
                else
                {
                    if (dgvSentEmail.Rows.Count > 0)
                    {
                        if (dgvSentEmail.SelectedRows.Count > 0)
                        {
                            EntryID = dgvSentEmail.SelectedRows[0].Tag.ToString();
                            StoreID = dgvSentEmail.Tag.ToString();
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);

            }
        }

        private void menuemailOpen_Click(object sender, EventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("menuemailOpen_Click", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            try
            {
                String strEntryID = "";
                String strStoreID = "";
                GetEntryandStorefroView(ref strEntryID, ref strStoreID);
                // Both IDs are needed to locate the item; an empty one means no row was selected
                // or a Tag could not be read, and the click does nothing.
                if (!String.IsNullOrEmpty(strEntryID) && !String.IsNullOrEmpty(strStoreID))
                {
                    OpenOutlookItem(strEntryID, strStoreID);
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void menuemailCopyemail_Click(object sender, EventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("menuemailCopyemail_Click", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                String strEntryID = "";
                String strStoreID = "";
                GetEntryandStorefroView(ref strEntryID, ref strStoreID);
                // The same guard as the open handler, so copying happens only when a row was
                // resolved to both IDs.
                if (!String.IsNullOrEmpty(strEntryID) && !String.IsNullOrEmpty(strStoreID))
                {
                    CopyOutlookItemToClipBoard(strEntryID, strStoreID);
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void menuemailDelete_Click(object sender, EventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("menuemailDelete_Click", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                String strEntryID = "";
                String strStoreID = "";
                GetEntryandStorefroView(ref strEntryID, ref strStoreID);
                if (!String.IsNullOrEmpty(strEntryID) && !String.IsNullOrEmpty(strStoreID))
                {
                    // The row is removed from the grid only after DeleteOutlookItem reports
                    // success, so a failed delete leaves the list unchanged.
                    if (DeleteOutlookItem(strEntryID, strStoreID))
                    {
                        // Uses the same IsSentFocus flag that GetEntryandStorefroView used, so the
                        // row removed is the one whose IDs were just deleted.
                        if (IsSentFocus)
                        {
                            dgvSentEmail.Rows.RemoveAt(dgvSentEmail.SelectedRows[0].Index);
                        }
                        else
                        {
                            dgvReceiveEmail.Rows.RemoveAt(dgvReceiveEmail.SelectedRows[0].Index);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        /// <summary>
        /// Attaches menuemailview when Show is true and detaches any menu otherwise, so
        /// right-clicks show the menu and other clicks do not. Any exception is swallowed.
        /// </summary>
        private void ContextMenuAdd(DataGridView dgvEmailVIew, Boolean Show)
        {
            try
            {
                if (Show)
                {
                    dgvEmailVIew.ContextMenuStrip = menuemailview;
                }
                else
                {
                    dgvEmailVIew.ContextMenuStrip = null;
                }

            }
            catch
            {

            }
        }

        private void dgvSentEmail_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

            // Row index -1 is the column header; header clicks change neither the focus flag nor
            // the menu.
            if (e.RowIndex == -1)
                return;

            // Recorded before the menu opens so the later menu click reads IDs from this grid
            // rather than the other one.
            IsSentFocus = true;
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuAdd(dgvSentEmail, true);
                // A right-click does not select a row by itself; selecting it here makes
                // SelectedRows[0] the clicked row when the menu item runs.
                dgvSentEmail.Rows[e.RowIndex].Selected = true;
            }
            else
            {
                ContextMenuAdd(dgvSentEmail, false);
            }
        }

        private void dgvReceiveEmail_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

            if (e.RowIndex == -1)
                return;
            // Mirror of the sent grid handler: a data-row click marks the received grid as the
            // active one.
            IsSentFocus = false;
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuAdd(dgvReceiveEmail, true);
                // Selects the right-clicked row so open, copy and delete act on it and not on an
                // earlier selection.
                dgvReceiveEmail.Rows[e.RowIndex].Selected = true;
            }
            else
            {
                ContextMenuAdd(dgvReceiveEmail, false);
            }
        }

        private void dgvSentEmail_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("dgvSentEmail_CellPainting", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {

                // Images are taken from imgEmails by position: index 2 goes on the header of
                // column 0 and index 1 on the header of column 1.
                Image attachment = imgEmails.Images[2];
                Image subject = imgEmails.Images[1];

                // Only the header cell of column 0 is custom-drawn here; every other cell falls
                // through to default painting.
                if (e.RowIndex == -1 && e.ColumnIndex == 0)
                {
                    // Background and border are painted first, so the icon is drawn over a normal
                    // header and not over an empty area.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    // calc the starting point
                    Point ptImgLocation = e.CellBounds.Location;
                    // Centers the icon horizontally: for a 40-pixel cell and a 16-pixel image the
                    // offset is (40 - 16) / 2 = 12.
                    int intXoffset = (e.CellBounds.Width - attachment.Width) / 2;
                    ptImgLocation.X += intXoffset;
                    // Y is a fixed 5, not an offset from the cell's top edge.
                    ptImgLocation.Y = 5;
                    // draw the image
                    e.Graphics.DrawImage(attachment, ptImgLocation);

                    // don't let the DataGridView draw the column header
                    e.Handled = true;
                }

                // condition you to determine which
                // column and row will have its header painted with an image
                if (e.RowIndex == -1 && e.ColumnIndex == 1)
                {
                    // Same steps as column 0, using the image for column 1.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    // calc the starting point
                    Point ptImgLocation = e.CellBounds.Location;
                    int intXoffset = (e.CellBounds.Width - subject.Width) / 2;
                    ptImgLocation.X += intXoffset;
                    ptImgLocation.Y = 5;
                    // draw the image
                    e.Graphics.DrawImage(subject, ptImgLocation);

                    // don't let the DataGridView draw the column header
                    e.Handled = true;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Same header painting as the sent grid, so both grids show matching icons in columns 0
        /// and 1.
        /// </summary>
        private void dgvReceiveEmail_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("dgvReceiveEmail_CellPainting", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {

                Image attachment = imgEmails.Images[2];
                Image subject = imgEmails.Images[1];

                // Header of column 0: default paint, then the index-2 icon centered horizontally
                // at Y 5.
                if (e.RowIndex == -1 && e.ColumnIndex == 0)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    // calc the starting point
                    Point ptImgLocation = e.CellBounds.Location;
                    int intXoffset = (e.CellBounds.Width - attachment.Width) / 2;
                    ptImgLocation.X += intXoffset;
                    ptImgLocation.Y = 5;
                    // draw the image
                    e.Graphics.DrawImage(attachment, ptImgLocation);

                    // don't let the DataGridView draw the column header
                    e.Handled = true;
                }

                // condition you to determine which
                // column and row will have its header painted with an image
                if (e.RowIndex == -1 && e.ColumnIndex == 1)
                {
                    // Header of column 1: the index-1 icon, placed the same way.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);

                    // calc the starting point
                    Point ptImgLocation = e.CellBounds.Location;
                    int intXoffset = (e.CellBounds.Width - subject.Width) / 2;
                    ptImgLocation.X += intXoffset;
                    ptImgLocation.Y = 5;
                    // draw the image
                    e.Graphics.DrawImage(subject, ptImgLocation);

                    // don't let the DataGridView draw the column header
                    e.Handled = true;
                }

            }
            catch
            {
            }
        }
        #endregion
        private void frmFHDHTML_Resize(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {

            }
        }


        private void txtWorkMins_TextChanged(object sender, EventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("txtWorkMins_TextChanged", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            try
            {
                // An empty box is skipped; otherwise the trimmed text is run through the pattern
                // below.
                if (!String.IsNullOrEmpty(txtWorkMins.Text))
                {
                    // Every character that is not a digit or a dot becomes '0', so "1a.5" turns
                    // into "10.5". The result is held only in the local Valtext.
                    String Valtext = System.Text.RegularExpressions.Regex.Replace(txtWorkMins.Text.Trim(), "[^.0-9]", "0");

                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        /// <summary>
        /// Fills the grids only when OtherSettings exists, its EmailSubFolders value is 1 and the
        /// item carries a non-empty "Ticket ID" user property. Otherwise the grids keep their
        /// current rows.
        /// </summary>
        private void LoadSendRecieveItem(_PostItem ObjPost)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("AddTabes", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                if (ObjPost != null)
                {
                    MAPIFolder subFolder = null;
                    MAPIFolder ReceSubFolder = null;
                    if (cCommonVariables.objCommonSettings.OtherSettings!=null)
                    {
                        if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders",cCommonVariables.PropertyDataType.Int)==1)
                        {
                            String TicketID = objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", "");
                            if (!String.IsNullOrEmpty(TicketID))
                            {
                                // Each folder is looked up by ticket ID and a folder name; a null
                                // result leaves that grid untouched while the other may still be
                                // filled.
                                subFolder = cOutput.GetTicketSubFolder(TicketID, "Sent");
                                if (subFolder != null)
                                {
                                    PupulateFolderMailItem(dgvSentEmail, subFolder);
                                }
                                ReceSubFolder = cOutput.GetTicketSubFolder(TicketID, "Received");
                                if (ReceSubFolder != null)
                                {
                                    PupulateFolderMailItem(dgvReceiveEmail, ReceSubFolder);
                                }
                            }
                            
                        }
                    }
                    
                    
                    // Both folder variables start as null, so only folders actually obtained are
                    // released. PupulateFolderMailItem has returned by now, so the grids no longer
                    // need them.
                    if (subFolder != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(subFolder);
                    }
                    if (ReceSubFolder != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(ReceSubFolder);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }
        private void tabInspector_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 2 is the tab holding the two grids. The grids are reloaded from the item
                // every time this tab is selected.
                if (tabInspector.SelectedIndex == 2)
                {
                    _PostItem CurrentItem = LoadCurrentItem();
                    if (CurrentItem != null)
                    {
                        LoadSendRecieveItem(CurrentItem);
                        // The item is released right after use, and the forced collection then
                        // lets the runtime finalize any COM wrappers still left.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(CurrentItem);

                        CurrentItem = null;
                        System.GC.Collect();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        public void formClosing(_PostItem ObjPost)
        {
            try
            {

                // Read-only openings did not take the ticket's lock, so only an editable form
                // removes the lock file and the list entry.
                if (!IsReadOnly)
                {
                    if (ObjPost != null)
                    {
                        // A null EntryID means the item was never saved, so there is no ticket to
                        // release.
                        if (ObjPost.EntryID != null)
                        {
                            String strTicketID = objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", "");
                            if (!String.IsNullOrEmpty(strTicketID))
                            {
                                cCommonVariables.DeleteLockFile(strTicketID);
                                if (cCommonVariables.ReadOnlyTikcetsList != null)
                                {
                                    // Removing the ticket ID from ReadOnlyTikcetsList keeps the
                                    // list in step with the deleted lock file.
                                    cCommonVariables.ReadOnlyTikcetsList.Remove(strTicketID);
                                }

                            }

                        }

                    }
                }
            }
            catch
            {

            }
            finally
            {
                // Runs in finally, so inspector events are disconnected even when the lock cleanup
                // throws.
                this.RemoveInspectorEvent();

                System.GC.Collect();
            }
        }

        private void dgvSentEmail_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Clears the menu on any mouse down over the grid. A click that hits no data row
                // therefore leaves no menu attached; data-row right-clicks set it in the cell
                // handler.
                ContextMenuAdd(dgvSentEmail, false);
            }
            catch
            {

            }
        }

        private void dgvReceiveEmail_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ContextMenuAdd(dgvReceiveEmail, false);
            }
            catch
            {

            }
        }

        private void dgvSentEmail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                String strEntryID = "";
                String strStoreID = "";
                // Double-click uses the same ID lookup and guard as the Open menu item.
                GetEntryandStorefroView(ref strEntryID, ref strStoreID);
                if (!String.IsNullOrEmpty(strEntryID) && !String.IsNullOrEmpty(strStoreID))
                {
                    OpenOutlookItem(strEntryID, strStoreID);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void dgvReceiveEmail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                String strEntryID = "";
                String strStoreID = "";
                GetEntryandStorefroView(ref strEntryID, ref strStoreID);
                if (!String.IsNullOrEmpty(strEntryID) && !String.IsNullOrEmpty(strStoreID))
                {
                    OpenOutlookItem(strEntryID, strStoreID);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void SaveProgress(Boolean SHow)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("SaveProgress", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                // While saving, the whole form is disabled and the toolbar is disabled on its own.
                // Passing false reverses both and hides the loader.
                this.Enabled = !SHow;
                // The loader is created once, on first use, and is reused by later calls.
                if (objLoader == null)
                {
                    objLoader = new cAddLoader(this, 8);
                }

                if (SHow)
                {
                    tbLORDEVOTicket.Enabled = false;
                    objLoader.ShowLoader(String.Empty, bs365.cCommonFunctions.ApplicationName);
                }
                else
                {
                    objLoader.HideLoader();
                    tbLORDEVOTicket.Enabled = true;
                }
                // SavinginProgress always mirrors the last value passed, including when the loader
                // is hidden.
                this.SavinginProgress = SHow;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        public void ConnrettoInspectorEvent(_PostItem objPost)
        {
            //To check efficency
            if (!bs365.cCommonFunctions.LogAndCheck("ConnrettoInspectorEvent", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
           // The event holder is created lazily, and ConnectTo runs only when it is not already
           // connected, so repeated calls never connect twice to an item.
           if (objCurrevent == null)
            {
             objCurrevent = new cInspectorEvents((AddinModule)base.AddinModule);
            }
            if (!objCurrevent.IsConnected)
            {
            objCurrevent.ConnectTo(objPost, false);

            }
            }
            catch (Exception ex)
            {
                 cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
                 
            }
        }
        
       
        public void RemoveInspectorEvent()
        {
            //To check efficency
            if (!bs365.cCommonFunctions.LogAndCheck("RemoveInspectorEvent", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                // Calls RemoveConnection, then sets the field to null, so the next
                // ConnrettoInspectorEvent call builds a fresh holder.
                if (objCurrevent != null)
                {
                    objCurrevent.RemoveConnection();
                    objCurrevent = null;
                }


            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void tabSendRecieve_Resize(object sender, EventArgs e)
        {

            // Keeps both grids 16 pixels narrower than the tab page.
            dgvReceiveEmail.Width = tabSendRecieve.Width - 16;
            dgvSentEmail.Width = tabSendRecieve.Width - 16;

        }

        private void dgvReceiveEmail_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("tabSendRecieve_Resize", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                // Here the grids are set 24 pixels narrower than the tab page, not the 16 used by
                // the tab's resize handler.
                dgvSentEmail.Width = tabSendRecieve.Width - 24;
                dgvReceiveEmail.Width = tabSendRecieve.Width - 24;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void tbLORDEVOTicket_Resize(object sender, EventArgs e)
        {
            //To check efficency
            if (!cCommonFunctions.LogAndCheck("tbLORDEVOTicket_Resize", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                return;
            //Try
            try
            {
                if (tbLORDEVOTicket.Items.Count >= 16)
                {
                    if (tbLORDEVOTicket.Width > 0)
                    {
                        // Button size follows the toolbar width divided by 12, with margins one
                        // twentieth of that. For a 600-pixel toolbar the size is 50 and the margin
                        // is 2; integer division rounds both down.
                        Int32 intDivValue = tbLORDEVOTicket.Width / 12;
                        tbLORDEVOTicket.Items["addToKabse"].Width = intDivValue;
                        tbLORDEVOTicket.Items["addToKabse"].Height = intDivValue;
                        tbLORDEVOTicket.Items["addToKabse"].Margin = new Padding(intDivValue / 20);

                        // Only the item keyed "addToKabse" and the items at indexes 0, 2, 4, 6, 8,
                        // 10, 14 and 16 are resized; index 12 and the odd indexes keep their
                        // sizes.
                        tbLORDEVOTicket.Items[0].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[2].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[4].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[6].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[8].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[10].Margin = new Padding(intDivValue / 20);

                        tbLORDEVOTicket.Items[14].Margin = new Padding(intDivValue / 20);
                        tbLORDEVOTicket.Items[16].Margin = new Padding(intDivValue / 20);


                        // AutoSize is turned off first, otherwise the item would size itself to
                        // its content and ignore the width and height set next.
                        tbLORDEVOTicket.Items[16].AutoSize = false;
                        tbLORDEVOTicket.Items[16].Width = intDivValue;
                        tbLORDEVOTicket.Items[16].Height = intDivValue;

                        tbLORDEVOTicket.Items[14].AutoSize = false;
                        tbLORDEVOTicket.Items[14].Width = intDivValue;
                        tbLORDEVOTicket.Items[14].Height = intDivValue;

                        tbLORDEVOTicket.Items[10].AutoSize = false;
                        tbLORDEVOTicket.Items[10].Width = intDivValue;
                        tbLORDEVOTicket.Items[10].Height = intDivValue;

                        tbLORDEVOTicket.Items[8].AutoSize = false;
                        tbLORDEVOTicket.Items[8].Width = intDivValue;
                        tbLORDEVOTicket.Items[8].Height = intDivValue;

                        tbLORDEVOTicket.Items[6].AutoSize = false;
                        tbLORDEVOTicket.Items[6].Width = intDivValue;
                        tbLORDEVOTicket.Items[6].Height = intDivValue;

                        tbLORDEVOTicket.Items[4].AutoSize = false;
                        tbLORDEVOTicket.Items[4].Width = intDivValue;
                        tbLORDEVOTicket.Items[4].Height = intDivValue;

                        tbLORDEVOTicket.Items[2].AutoSize = false;
                        tbLORDEVOTicket.Items[2].Width = intDivValue;
                        tbLORDEVOTicket.Items[2].Height = intDivValue;

                        tbLORDEVOTicket.Items[0].AutoSize = false;
                        tbLORDEVOTicket.Items[0].Width = intDivValue;
                        tbLORDEVOTicket.Items[0].Height = intDivValue;
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return;
            }
        }

        private void tabWorkDesc_Resize(object sender, EventArgs e)
        {
            // Keeps the description box 68 pixels shorter than its tab page.
            txtWorkDesc.Height = tabWorkDesc.Height - 68;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose. The base class is then
            // always called to release the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
      
    }
}
