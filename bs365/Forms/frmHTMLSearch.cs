/*
 * Searches the items of the folder shown in the active Outlook explorer for a text and lists the
 * tickets that match. The constructor takes the field definitions. Every field is searched, but
 * only non-hidden fields become columns, and they are kept in lstShownFields in the same order so
 * that AddResult's values line up with the columns. Search walks the items, and IsMatch tests each
 * field through GetFieldValue and, when ticked, the body. Each match goes to AddResult, which
 * stores the item's EntryID and StoreID in the row's Tag. A double-click passes the row to
 * OpenResult, which finds the item again by those IDs and displays it. Only post and mail items
 * yield values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace bs365
{
    /// <summary>
    /// Search of the open tickets: looks for a text in the given fields (and, when ticked, in the
    /// body) of the items of the folder shown in Outlook, lists the tickets found with the shown
    /// fields as columns, and opens the ticket double-clicked.
    /// </summary>
    public partial class frmHTMLSearch : Form
    {
        #region Declarations

        /// <summary>
        /// objDicFields holds every field and is used for matching. lstShownFields holds the
        /// non-hidden subset in column order and is used for the row values.
        /// </summary>
        private Dictionary<string, cSearchFiled> objDicFields = new Dictionary<string, cSearchFiled>();
        private List<cSearchFiled> lstShownFields = new List<cSearchFiled>();
        private string strNoSearchText = "";
        private string strNoTicketFound = "";
        private string strSearchingTickets = "";

        /// <summary>EntryID and StoreID of each item listed, by row.</summary>
        private class cFoundItem
        {
            /// <summary>
            /// EntryID and StoreID together let GetItemFromID find the item again later. An empty
            /// EntryID marks a row that cannot be opened.
            /// </summary>
            public string EntryID = "";
            public string StoreID = "";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// A null objFields becomes an empty dictionary, so the field loops run zero times. Each
        /// non-hidden field adds a column 130 pixels wide.
        /// </summary>
        public frmHTMLSearch(Dictionary<string, cSearchFiled> objFields, string strNoSearchTextMessage, string strNoTicketFoundMessage, string strSearchingTicketsMessage, string strCaption, string strSearchButton, Icon objIcon, Image objBackground, string strBodyCaption)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmHTMLSearch", "bs365.frmHTMLSearch", "", "")) return;

            try
            {
                objDicFields = objFields ?? new Dictionary<string, cSearchFiled>();
                strNoSearchText = strNoSearchTextMessage;
                strNoTicketFound = strNoTicketFoundMessage;
                strSearchingTickets = strSearchingTicketsMessage;
                this.Text = strCaption;
                btnSearch.Text = strSearchButton;
                chkBody.Text = strBodyCaption;
                if (objIcon != null) this.Icon = objIcon;
                if (objBackground != null) pnlTop.BackgroundImage = objBackground;

                lvResults.Columns.Clear();
                foreach (cSearchFiled objField in objDicFields.Values)
                {
                    if (objField.IsHiddenField) continue;
                    lstShownFields.Add(objField);
                    lvResults.Columns.Add(objField.DisplayName, 130);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Search

        private void Search()
        {
            if (!cCommonFunctions.LogAndCheck("Search", "bs365.frmHTMLSearch", "", "")) return;

            Items objItems = null;
            try
            {
                string strSearch = txtSearch.Text.Trim();
                // Blank text shows a message and leaves the previous results in the list.
                if (strSearch.Length == 0)
                {
                    MessageBox.Show(this, strNoSearchText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    txtSearch.Focus();
                    return;
                }

                // The status label is refreshed explicitly so the "searching" text is painted
                // before the loop keeps the UI thread busy.
                lvResults.Items.Clear();
                lblStatus.Text = strSearchingTickets;
                btnSearch.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                lblStatus.Refresh();

                MAPIFolder objFolder = GetSearchFolder();
                if (objFolder != null)
                {
                    // Outlook's Items collection is 1-based, so the loop runs from 1 to Count
                    // inclusive. Count is read once, before the loop starts.
                    objItems = objFolder.Items;
                    int intCount = objItems.Count;
                    for (int intIndex = 1; intIndex <= intCount; intIndex++)
                    {
                        object objItem = objItems[intIndex];
                        if (objItem == null) continue;
                        if (IsMatch(objItem, strSearch))
                        {
                            AddResult(objItem);
                        }
                        // Every 50 items DoEvents lets the window repaint and handle input; with
                        // 120 items it runs at item 50 and item 100. The disabled search button
                        // keeps a click during DoEvents from starting a second search.
                        if (intIndex % 50 == 0) System.Windows.Forms.Application.DoEvents();
                    }
                }

                // The status shows either the not-found message or the number of rows as a plain
                // number.
                lblStatus.Text = lvResults.Items.Count == 0 ? strNoTicketFound : lvResults.Items.Count.ToString();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                // The finally block restores the button and cursor after a completed search, after
                // an exception, and also after the early return for blank text, where they were
                // never changed.
                btnSearch.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>The folder shown in Outlook: the help-desk folder, where the search is offered.</summary>
        private MAPIFolder GetSearchFolder()
        {
            if (!cCommonFunctions.LogAndCheck("GetSearchFolder", "bs365.frmHTMLSearch", "", "")) return null;

            try
            {
                // ActiveExplorer can return null when no explorer window is open. In that case
                // Search lists nothing and the status shows the not-found message.
                _Explorer objExplorer = cCommonFunctions.OutlookApp.ActiveExplorer();
                if (objExplorer == null) return null;
                return objExplorer.CurrentFolder;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }
        }

        /// <summary>True when one of the fields (or the body, when ticked) holds the text, ignoring case.</summary>
        private bool IsMatch(object objItem, string strSearch)
        {
            // Hidden fields are searched too. The first field that contains the text ends the
            // check.
            foreach (cSearchFiled objField in objDicFields.Values)
            {
                if (GetFieldValue(objItem, objField).IndexOf(strSearch, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            if (chkBody.Checked)
            {
                string strBody = "";
                // Only post and mail items have a body read, so other item types never match on
                // the body.
                if (objItem is _PostItem) strBody = ((_PostItem)objItem).Body;
                else if (objItem is _MailItem) strBody = ((_MailItem)objItem).Body;
                // The comparison ignores case, so "printer" matches a body of "Printer jammed".
                if (!string.IsNullOrEmpty(strBody) && strBody.IndexOf(strSearch, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The text of a field of an item: a user property, or Subject / Categories.</summary>
        private string GetFieldValue(object objItem, cSearchFiled objField)
        {
            try
            {
                UserProperties objProperties = null;
                string strSubject = "";
                string strCategories = "";
                // Any item that is neither a post nor a mail item returns "" for every field, so
                // it can never match on a field.
                if (objItem is _PostItem)
                {
                    _PostItem objPost = (_PostItem)objItem;
                    objProperties = objPost.UserProperties;
                    strSubject = objPost.Subject;
                    strCategories = objPost.Categories;
                }
                else if (objItem is _MailItem)
                {
                    _MailItem objMail = (_MailItem)objItem;
                    objProperties = objMail.UserProperties;
                    strSubject = objMail.Subject;
                    strCategories = objMail.Categories;
                }
                else
                {
                    return "";
                }

                // Custom fields are looked up by ValueName among the user properties, and a
                // missing property or null value gives "". Among built-in fields only "Subject"
                // and "Categories" are known; any other name gives "".
                if (objField.IsCustomField)
                {
                    if (objProperties == null) return "";
                    UserProperty objProperty = objProperties.Find(objField.ValueName);
                    if (objProperty == null || objProperty.Value == null) return "";
                    return Convert.ToString(objProperty.Value);
                }
                if (objField.ValueName == "Subject") return strSubject ?? "";
                if (objField.ValueName == "Categories") return strCategories ?? "";
                return "";
            }
            catch
            {
                // A failure while reading an item counts as an empty value, so one unreadable item
                // does not stop the search.
                return "";
            }
        }

        /// <summary>
        /// The first shown field becomes the row text and the rest become subitems, in column
        /// order. With no shown fields, an empty row is still added so the item can be opened.
        /// </summary>
        private void AddResult(object objItem)
        {
            if (!cCommonFunctions.LogAndCheck("AddResult", "bs365.frmHTMLSearch", "", "")) return;

            try
            {
                ListViewItem objRow = null;
                foreach (cSearchFiled objField in lstShownFields)
                {
                    string strValue = GetFieldValue(objItem, objField);
                    if (objRow == null) objRow = new ListViewItem(strValue);
                    else objRow.SubItems.Add(strValue);
                }
                if (objRow == null) objRow = new ListViewItem("");

                cFoundItem objFound = new cFoundItem();
                if (objItem is _PostItem)
                {
                    objFound.EntryID = ((_PostItem)objItem).EntryID;
                    // The StoreID comes from the item's parent folder, cast to MAPIFolder.
                    objFound.StoreID = ((MAPIFolder)((_PostItem)objItem).Parent).StoreID;
                }
                else if (objItem is _MailItem)
                {
                    objFound.EntryID = ((_MailItem)objItem).EntryID;
                    objFound.StoreID = ((MAPIFolder)((_MailItem)objItem).Parent).StoreID;
                }
                objRow.Tag = objFound;
                lvResults.Items.Add(objRow);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>Opens the ticket of the row in Outlook.</summary>
        private void OpenResult(ListViewItem objRow)
        {
            if (!cCommonFunctions.LogAndCheck("OpenResult", "bs365.frmHTMLSearch", "", "")) return;

            try
            {
                // A row without a cFoundItem, or with an empty EntryID, does nothing when
                // double-clicked.
                cFoundItem objFound = objRow.Tag as cFoundItem;
                if (objFound == null || string.IsNullOrEmpty(objFound.EntryID)) return;
                object objItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(objFound.EntryID, objFound.StoreID);
                // Display(false) opens the item without blocking this form.
                if (objItem is _PostItem) ((_PostItem)objItem).Display(false);
                else if (objItem is _MailItem) ((_MailItem)objItem).Display(false);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Events

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnSearch_Click", "bs365.frmHTMLSearch", "", "")) return;

            try
            {
                Search();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void lvResults_DoubleClick(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("lvResults_DoubleClick", "bs365.frmHTMLSearch", "", "")) return;

            try
            {
                // MultiSelect is off, so at most one row can be selected and the first selected
                // row is the one clicked.
                if (lvResults.SelectedItems.Count > 0)
                {
                    OpenResult(lvResults.SelectedItems[0]);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
