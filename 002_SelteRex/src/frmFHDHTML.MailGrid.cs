/*
 * Fills a DataGridView with one row per item in an Outlook MAPI folder. It first rebuilds the
 * grid's columns: two narrow image columns for read state and attachments, then From, To, Subject
 * and Received text columns. Each item is wrapped through cRedemption.GetSafeItem, and the
 * attachment count and sender are read from that wrapper. The unread flag, To, Subject and time
 * are read from the raw item. Each row's Tag holds the item's EntryID and the grid's Tag holds the
 * folder's StoreID, so the two together locate a selected item.
 */
using System;
using System.Windows.Forms;


namespace SelteRex 
{
    using bs365;
    using AddinExpress.MSO;
    using Microsoft.Office.Interop.Outlook;
    using AddinExpress.OL;
    using LORDEVOCommonCodes;
    using SyvaNia;
    using Microsoft.Win32;
    using System.Diagnostics;
    public partial class frmFHDHTML : ADXOlForm   
    {
        #region PupulateFolderMailItem
        private void PupulateFolderMailItem(System.Windows.Forms.DataGridView dgvEmailVIew, Microsoft.Office.Interop.Outlook.MAPIFolder MAPIFolder)
        {
            // If the logging check fails, the method returns before touching the grid, so the old
            // columns and rows stay as they were.
            if (!cCommonFunctions.LogAndCheck("PupulateFolderMailItem", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;
            try
            {
                dgvEmailVIew.AllowUserToResizeColumns = true;                
                dgvEmailVIew.Columns.Clear();
                System.Windows.Forms.DataGridViewImageColumn ImageColumn = new DataGridViewImageColumn();
                ImageColumn.Width = 18;
                ImageColumn.HeaderText = "";
                dgvEmailVIew.Columns.Add(ImageColumn);

                System.Windows.Forms.DataGridViewImageColumn AttachmentColumn = new DataGridViewImageColumn();
                AttachmentColumn.Width = 18;
                ImageColumn.HeaderText = "";
                dgvEmailVIew.Columns.Add(AttachmentColumn);

                // Each text column gets a quarter of the grid width minus 4, using integer
                // division; a 500-pixel grid gives 500 / 4 - 4 = 121.
                dgvEmailVIew.Columns.Add(GetGridColumn(LORDEVOCommonCodes.cCommonVariables.objLang.LNGFROM, Convert.ToInt16(dgvEmailVIew.Width / 4 - 4)));
                dgvEmailVIew.Columns.Add(GetGridColumn(LORDEVOCommonCodes.cCommonVariables.objLang.LNGTO, Convert.ToInt16(dgvEmailVIew.Width / 4 - 4)));
                dgvEmailVIew.Columns.Add(GetGridColumn(LORDEVOCommonCodes.cCommonVariables.objLang.LNGSUBJECT, Convert.ToInt16(dgvEmailVIew.Width / 4 - 4)));
                dgvEmailVIew.Columns.Add(GetGridColumn(LORDEVOCommonCodes.cCommonVariables.objLang.LNGEMAILRECIEVED, Convert.ToInt16(dgvEmailVIew.Width / 4 - 4)));
                // Rows are cleared after the columns are rebuilt, so the grid starts empty with
                // the new layout.
                dgvEmailVIew.Rows.Clear();

                cRedemption objRedemption = new cRedemption();

                dynamic objItem = null;

                DataGridViewRow objGridRow = null ;
                foreach (dynamic objMail in MAPIFolder.Items)
                {
                    objGridRow = new DataGridViewRow();
                    // CreateCells makes one cell per column in column order, so cell indexes 0 to
                    // 5 match the six columns added above.
                    objGridRow.CreateCells(dgvEmailVIew);

                    objGridRow.Tag = objMail.EntryID;

                    objItem = objRedemption.GetSafeItem(objMail);
                    // An exception from the unread flag or the attachment count is not caught per
                    // field; it jumps to the outer catch and ends the loop, leaving the rows added
                    // so far in the grid.
                    if (objMail.UnRead == true)
                    {
                        objGridRow.Cells[0].Value = imgEmails.Images[4];
                    }
                    else
                    {
                        objGridRow.Cells[0].Value = imgEmails.Images[3];
                    }
                    if (objItem.Attachments.Count > 0)
                    {
                        objGridRow.Cells[1].Value = imgEmails.Images[0];
                    }
                    else
                    {
                        // A 1x1 bitmap is used instead of leaving the image cell empty.
                        objGridRow.Cells[1].Value = new System.Drawing.Bitmap(1,1);
                    }

                    try
                    {
                        // When SenderName is null or empty, the sender is resolved through
                        // GetOutlookUserDetails and its Email is shown; any failure on either path
                        // leaves the cell blank.
                        if (String.IsNullOrEmpty(objItem.SenderName))
                        {
                            cUser objUser = objRedemption.GetOutlookUserDetails(objItem.Sender);
                            objGridRow.Cells[2].Value = objUser.Email ;
                        }
                        else
                        {
                            objGridRow.Cells[2].Value = objItem.SenderName;
                        }
                    }                        
                    catch
                    {                        
                        objGridRow.Cells[2].Value = "";
                    }

                    // Only mail items get a To value; any other item type gets an empty cell.
                    if (objMail is Microsoft.Office.Interop.Outlook._MailItem)
                    {
                        try
                        {
                            objGridRow.Cells[3].Value = objMail.To;
                        }
                        catch
                        {
                            objGridRow.Cells[3].Value = "";
                        }
                    }
                    else
                    {
                        objGridRow.Cells[3].Value = "";
                    }

                    try
                    {
                        objGridRow.Cells[4].Value = objMail.Subject;
                    }
                    catch
                    {
                        objGridRow.Cells[4].Value = "";
                    }
                    try
                    {
                        // ReceivedTime is turned into text with ToString, so its format follows
                        // the current culture.
                        objGridRow.Cells[5].Value = objMail.ReceivedTime.ToString();
                    }                        
                    catch
                    {                        
                        objGridRow.Cells[5].Value = "";
                    }
                    dgvEmailVIew.Rows.Add(objGridRow);
                    // Both COM references are released on every pass, before the next item is
                    // read.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objItem);                    
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objMail);
                    objItem = null;
                    GC.Collect();
                }

                // The StoreID is set only after the loop ends without an exception.
                dgvEmailVIew.Tag = MAPIFolder.StoreID;

                objItem = null;
            }
            catch (System.Exception ex)
            {
                // Any failure is handed to cErrorHandling with a stack trace that skips this
                // method's frame; the grid keeps whatever rows were added before it.
                cErrorHandling objErrorHandling = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
        #endregion                 
    }
}
