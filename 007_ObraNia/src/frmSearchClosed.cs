/*
 * Searches closed tickets and shows them a page at a time: the simple search fields or an advanced
 * filter dialog fill a cTicketFilter, PerformSearch turns it into SQL, and the rows become cTicket
 * objects keyed by TicketID. Each page is cached by page number, then serialized to JSON for a
 * freshly built grid. Entering a grid row shows that ticket's text in the lower pane, and Reopen
 * reopens the selected ticket, displays its Outlook post item and closes the form. The paging
 * state (page number, boundary dates, skip list, cache) is shared by all handlers.
 * ResetFilterParameters must run before any search, because it is what creates the paging
 * collections. Window size is saved to the registry on close and restored on load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using bs365;
using LORDEVOCommonCodes;
using ObraNia.Properties;

using System.Web.Script.Serialization;


namespace ObraNia
{
    public partial class frmSearchClosed : System.Windows.Forms.Form
    {
        #region "Delarations"
        /// <summary>
        /// Grid control that is replaced on every AddTicketsToGrid call; the previous instance is
        /// detached and disposed first.
        /// </summary>
        DataGridView objTicketGrid;
        /// <summary>
        /// Paging records keyed by 1-based page number, holding the first and last DateClosed of a
        /// page. A page gets an entry only when the query returned more rows than the page size.
        /// Stays null until ResetFilterParameters runs.
        /// </summary>
        Dictionary<int, cSearchPaging> objSearchPaging = null;
        /// <summary>
        /// 1-based page being shown; it is also the key into the per-page ticket cache and into
        /// objSearchPaging.
        /// </summary>
        int CurrentPage = 1;
        /// <summary>
        /// DateClosed of the last ticket loaded for the current page; sent as NextDate when moving
        /// forward.
        /// </summary>
        private DateTime dtNextDate = System.DateTime.Now;
        /// <summary>
        /// DateClosed of the first row of the last database query; stored as a page's FirstDate.
        /// </summary>
        private DateTime dtPreviousDate = System.DateTime.Now;
        /// <summary>
        /// Set by the paging buttons to tell PerformSearch which boundary dates to put on the
        /// filter; both are false for a new search.
        /// </summary>
        private bool IncludePrevious = false;
        private bool IncludeNext = false;
        clsAddGridToForm objTicketGridClass;
        /// <summary>
        /// Scratch descriptor, overwritten by each AddGridColumnProperties call.
        /// </summary>
        cGridColumnsProperties objColumnProperties;
        /// <summary>
        /// ID of the ticket shown in the details pane; empty when the selected row's ID is not in
        /// the current page's dictionary.
        /// </summary>
        string strTicketID;
        cAddLoader objLoader;
        /// <summary>
        /// Set to CurrentPage whenever PerformSearch finds no further page; 0 after a reset. The
        /// cached-page branch compares against it to decide whether Next stays disabled.
        /// </summary>
        int MaxPageNo = 0;
        /// <summary>
        /// Advanced filter dialog kept alive after a confirmed advanced search, so the paging
        /// buttons rerun its filter; null means paging rebuilds the filter from the simple fields.
        /// </summary>
        frmChoiseFilter frmFilter =null;
        /// <summary>
        /// Ticket IDs collected across pages whose DateClosed equals the boundary date; joined into
        /// strTicketsToBeSkipped for later queries. Null until ResetFilterParameters runs.
        /// </summary>
        List<string> lstTicketID=null;
        #endregion

        #region "Constructor"
        public frmSearchClosed()
        {
            // Only the designer controls are created here; captions, size and dropdown contents
            // are applied in the Load handler.
            InitializeComponent();
        }
        #endregion

        #region "Private Functions"
        /// <summary>
        /// Lays the filter row out as five equal slots of (Width - 90) / 5 pixels, each control
        /// starting 10 px after the previous one's right edge. Example: Width 856 gives 153, so
        /// each combo is 143 wide. Every assignment reads the Left and Width set just before it, so
        /// the order of these lines matters.
        /// </summary>
        private void SetControlsWhileResizeForm()
        {
            try
            {
                PagingPanel.Left = 12;
                int controlWidth = (this.Width - 90) / 5;
                lblProblemType.Left = 15;
                cmbProblemType.Left = 15;
                lblProblemType.Width = controlWidth;
                cmbProblemType.Width = controlWidth - 10;
                cmbResponsible.Left = cmbProblemType.Left + cmbProblemType.Width + 10;
                lblResponsible.Left = cmbResponsible.Left;
                cmbResponsible.Width = controlWidth - 10;
                lblResponsible.Width = controlWidth;
                txtSearchString.Left = cmbResponsible.Left + cmbResponsible.Width + 10;
                lblFreeText.Left = txtSearchString.Left;
                lblFreeText.Width = controlWidth;
                txtSearchString.Width = controlWidth - 10;
                txtTicketId.Left = txtSearchString.Left + txtSearchString.Width + 10;
                lblTICKETID.Left = txtTicketId.Left;
                // The ticket box is shrunk to leave room for the checkbox; with a 153 slot and the
                // designer's 125 px checkbox it is 153 - 125 + 30 = 58 px wide.
                txtTicketId.Width = controlWidth - CBIncludeBody.Width + 30;
                lblTICKETID.Width = controlWidth;
                CBIncludeBody.Left = txtTicketId.Left + txtTicketId.Width + 10;



                // This equals CBIncludeBody.Left + CBIncludeBody.Width, so the Search button sits
                // right against the checkbox's right edge with no gap.
                btnSearch.Left = txtTicketId.Left + txtTicketId.Width + CBIncludeBody.Width + 10;
                btnSearch.Width = controlWidth / 2;
                btnAdvancedSearch.Left = btnSearch.Left + btnSearch.Width + 10;
                btnAdvancedSearch.Width = controlWidth / 2;
                // The results area keeps 45 px of horizontal margin and ends 80 px above the
                // form's bottom edge, leaving room for the Reopen button below it.
                splitContainer1.Width = this.Width - 45;
                splitContainer1.Left = 15;
                splitContainer1.Height = this.Height - splitContainer1.Top - 80;
                txtClosedTicket.Width = this.Width - 45;
                txtClosedTicket.Left = 15;
                txtClosedTicket.Height = this.Height - txtClosedTicket.Top - 80;
                btnReOpen.Width = btnSearch.Width;
                // Reopen is right-aligned with the split container and placed 10 px below it.
                btnReOpen.Left = splitContainer1.Right - btnReOpen.Width;
                btnReOpen.Top = splitContainer1.Height + splitContainer1.Top + 10;
            }
            catch (Exception theError)
            {
                // Errors are logged through cErrorHandling and swallowed, so any layout applied
                // before the failure stays in place.
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// TopMost is held true while loading to keep the form in front, then released.
        /// </summary>
        private void frmSearchClosed_Load(object sender, EventArgs e)
        {
            this.TopMost = true;
            try
            {
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                // Sizing runs before the dropdowns are filled.
                SetupFormSizeOnLoad();
                FillDropDowns();

                txtClosedTicket.ReadOnly = true;
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
            // Reached even after an error, because the catch does not rethrow, so the form never
            // stays TopMost.
            this.TopMost = false;
        }

        /// <summary>
        /// Restores the size saved by FormClosing. A missing or empty value (which FormClosing
        /// writes for a maximized window) or an unparsable number maximizes the form instead. Any
        /// failure in this method is silently ignored.
        /// </summary>
        private void SetupFormSizeOnLoad()
        {
            try
            {
                bool useDefault = false;
                string strHeight, strWidth;

                strHeight = cCommonVariables.GetValuesFromReg("SearchClosed_Height");
                strWidth = cCommonVariables.GetValuesFromReg("SearchClosed_Width");
                if (string.IsNullOrEmpty(strHeight) || string.IsNullOrEmpty(strWidth))
                {
                    useDefault = true;
                }
                else
                {
                    try
                    {
                        this.Height = System.Convert.ToInt32(strHeight);
                        this.Width = System.Convert.ToInt32(strWidth);
                    }
                    catch
                    {
                        useDefault = true;
                    }
                }

                if (useDefault == true)
                {
                    this.WindowState = FormWindowState.Maximized;
                }

                // Relayout is needed here because the restored size may differ from the designer
                // size.
                SetControlsWhileResizeForm();

                this.Location = new System.Drawing.Point(0, 0);
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one column descriptor and adds it under its ColumnFieldName; the grid class
        /// receives this dictionary in AddTicketColumns' order.
        /// </summary>
        private void AddGridColumnProperties(ref Dictionary<string, cGridColumnsProperties> objDicGridColumn, string strColumnCaption, bool bDeleteCriteria, bool bAllowDuplicate, string strColumnFieldName, int intColumnWidth, bool bAllowedMultiLine, cGridColumnsProperties.ColumnType objColumnType, bool bColumnVisibility)
        {
            // When LogAndCheck returns false, nothing is added and the grid gets one column fewer.
            if (cCommonFunctions.LogAndCheck("AddGridColumnProperties", "LORDEVOSettings.frmSettings", "", "") == false) { return; }

            try
            {
                objColumnProperties = new cGridColumnsProperties();
                objColumnProperties.ColumnCaption = strColumnCaption;
                objColumnProperties.DeleteCriteria = true;
                objColumnProperties.AllowDuplicate = false;
                objColumnProperties.ColumnFieldName = strColumnFieldName;
                objColumnProperties.ColumnWidth = intColumnWidth;
                objColumnProperties.AllowMultiline = bAllowedMultiLine;
                objColumnProperties.GridColumnType = objColumnType;
                objColumnProperties.ColumnVisibility = bColumnVisibility;

                // Dictionary.Add throws on a repeated field name; the catch logs it and that
                // column is left out.
                objDicGridColumn.Add(objColumnProperties.ColumnFieldName, objColumnProperties);
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Builds a closed-tickets-only filter from the simple search fields and passes it to
        /// PerformSearch. The paging buttons also call this when no advanced filter is active, so
        /// the current field values are re-read for every page.
        /// </summary>
        private void Search()
        {
            cTicketFilter objTicketFilter = new cTicketFilter();
            if (CBIncludeBody.Checked)
            {
                objTicketFilter.IncludeBody = true;
            }
            else
                objTicketFilter.IncludeBody = false;

            objTicketFilter.FindClosed = true;
            objTicketFilter.FindOpened = false;
            // The details pane is cleared before the query so stale text never sits beside a new
            // result.
            this.txtClosedTicket.Text = "";
            
            if (cCommonFunctions.LogAndCheck("bnSearch_Click", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                // The loader is hidden here after PerformSearch; PerformSearch also hides it
                // itself before showing the no-tickets message.
                objLoader = new cAddLoader(this, 8);
                objLoader.ShowLoader("", "Folder HelpDesk");
               
                // A blank box or a lone "*" adds no free-text restriction.
                if (!string.IsNullOrEmpty(txtSearchString.Text.Trim()) & txtSearchString.Text.Trim() != "*")
                {
                    objTicketFilter.SearchEverywhere = txtSearchString.Text.Trim();
                }
              
                objTicketFilter.ProblemType = this.cmbProblemType.Text.ToString().Trim();
                objTicketFilter.ResponsibleName = this.cmbResponsible.Text.ToString().Trim();
                objTicketFilter.SqlOrder = "ORDER BY dteClosed DESC";
                // One row more than the page size is requested so PerformSearch can tell whether
                // another page exists. Example: page size 50 asks for 51; if 51 come back, 50 are
                // shown and Next is enabled. The box's MaxLength of 3 keeps the value within
                // Int16.
                objTicketFilter.LimitCount = Convert.ToInt16(txtPageSize.Text) + 1;
                if (!string.IsNullOrEmpty(txtTicketId.Text.Trim()))
                {
                    // Writing the trimmed text back raises txtTicketId_TextChanged, which clears
                    // the box if the text is not numeric.
                    txtTicketId.Text = txtTicketId.Text.Trim();
                    objTicketFilter.TicketId = txtTicketId.Text.Trim();
                }
                PerformSearch(objTicketFilter);
                objTicketFilter = null;
                if (objLoader != null) { objLoader.HideLoader(); }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }
        #endregion

        /// <summary>
        /// The reset runs first so the search starts at page 1 with an empty cache. Passing
        /// "Simple" also disposes any advanced filter, so later paging uses these fields.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                ResetFilterParameters("Simple");
                Search();
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Shows a grid row's ticket in the details pane. The ticket ID is read from cell 4, which
        /// is the fifth column, TicketID, added by AddTicketColumns; reordering those columns
        /// changes what is read here.
        /// </summary>
        private void ShowTicketDetails(int RowIndex)
        {
            if (objTicketGridClass.objGrid != null)
            {
                if (objTicketGridClass.objGrid.Rows.Count > 0)
                {
                    // objTicket is replaced before the lookup, so after a miss it holds a new
                    // empty cTicket rather than the previously selected ticket.
                    objTicket = new cTicket();
                    if (objDicTicket.ContainsKey(objTicketGridClass.objGrid.Rows[RowIndex].Cells[4].Value.ToString()))
                    {
                        strTicketID = objTicketGridClass.objGrid.Rows[RowIndex].Cells[4].Value.ToString();
                        objTicket = objDicTicket[strTicketID];
                        txtClosedTicket.Text = objTicket.ToString();
                    }
                    else
                    {
                        txtClosedTicket.Text = "";
                        strTicketID = "";
                    }
                }
            }
        }

        /// <summary>
        /// Fires whenever a cell in the current grid gains focus, including when keyboard
        /// navigation moves between rows.
        /// </summary>
        private void objTicketGridClass_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (cCommonFunctions.LogAndCheck("objTicketGridClass_CellEnter", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                ShowTicketDetails(e.RowIndex);
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Rebuilds the grid from the current page's dictionary. The tickets are serialized to
        /// JSON, which clsAddGridToForm uses as row data, and the copy, cut, paste and delete
        /// captions are passed in already localized. The first row is then selected and shown.
        /// </summary>
        private void AddTicketsToGrid()
        {
            if (cCommonFunctions.LogAndCheck("AddTicketsToGrid", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                if (objTicketGrid != null)
                {
                    this.Controls.Remove(objTicketGrid);
                    objTicketGrid.Dispose();
                }
                objTicketGrid = new DataGridView();
                objTicketGridClass = new clsAddGridToForm(this, objTicketGrid,
                   LORDEVOCommonCodes. cCommonVariables.objLang.LNGCOPY,
                   LORDEVOCommonCodes. cCommonVariables.objLang.LNGCUT,
                   LORDEVOCommonCodes. cCommonVariables.objLang.LNGPASTE,
                   LORDEVOCommonCodes. cCommonVariables.objLang.LNGDELETE);

                Dictionary<string, cGridColumnsProperties> Dic = new Dictionary<string, cGridColumnsProperties>();
                AddTicketColumns(ref Dic);

                JavaScriptSerializer objJsonData = new JavaScriptSerializer();
                // JavaScriptSerializer's default length limit would make Serialize throw on a
                // large page, so the limit is raised to the maximum.
                objJsonData.MaxJsonLength = Int32.MaxValue;
                String strData = "";
                strData = objJsonData.Serialize(objDicTicket.Values);

                // The grid goes into the upper split panel. The column layout comes from Dic, so
                // AddTicketColumns must finish before this call.
                objTicketGridClass.CreateGrid(splitContainer1.Panel1, splitContainer1.Panel1.Width, 180,
                  20, 40, Dic, strData, false, false);
                objTicketGrid.Dock = DockStyle.Fill;
                // The handler is attached to the new grid object. The old grid was disposed, so
                // handlers never pile up.
                objTicketGridClass.objGrid.CellEnter += new DataGridViewCellEventHandler(objTicketGridClass_CellEnter);

                if (objTicketGridClass.objGrid.Rows.Count > 0)
                {
                    objTicketGridClass.objGrid.Rows[0].Selected = true;
                    ShowTicketDetails(0);
                }
                // Search is re-enabled here; PerformSearch disables it before querying.
                btnSearch.Enabled = true;
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Defines five equal-width columns. The width is (panel width - 3) / 5 - 3; for an 816 px
        /// panel that is 813 / 5 = 162, then 159. The field names are passed to the grid class
        /// exactly as written.
        /// </summary>
        private void AddTicketColumns(ref Dictionary<string, cGridColumnsProperties> objDicGridColumn)
        {
            if (cCommonFunctions.LogAndCheck("AddTicketColumns", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                int ColumnWidth = (splitContainer1.Panel1.Width - 3) / 5;

                ColumnWidth = ColumnWidth - 3;

                // Because the parameter is passed by ref, the caller's dictionary is replaced by
                // this new one.
                objDicGridColumn = new Dictionary<string, cGridColumnsProperties>();
                AddGridColumnProperties(ref objDicGridColumn, cCommonVariables.objLang.LNGSUBJECT, false, false, "Subject", ColumnWidth, false, cGridColumnsProperties.ColumnType.GctText, true);
                AddGridColumnProperties(ref objDicGridColumn, cCommonVariables.objLang.LNGNAME, false, false, "Caller@bz365@FullName", ColumnWidth, false, cGridColumnsProperties.ColumnType.GctText, true);
                AddGridColumnProperties(ref objDicGridColumn, cCommonVariables.objLang.LNGPROBLEMTYPE, false, false, "ProblemType@bz365@ProblemDescription", ColumnWidth, false, cGridColumnsProperties.ColumnType.GctText, true);
                AddGridColumnProperties(ref objDicGridColumn, cCommonVariables.objLang.LNGCLOSED, false, false, "DateClosed", ColumnWidth, false, cGridColumnsProperties.ColumnType.GctDateTime, true);
                AddGridColumnProperties(ref objDicGridColumn, "ID", false, false, "TicketID", ColumnWidth, false, cGridColumnsProperties.ColumnType.GctText, true);
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Adds to lstTicketID the ID of every ticket on this page whose DateClosed matches the
        /// boundary date to the second: dtPreviousDate when IncludePrevious is set, otherwise
        /// dtNextDate. Example: if the page's last ticket closed at 14:05:07 and two tickets share
        /// that second, both IDs are added. Later queries send them through strTicketsToBeSkipped.
        /// </summary>
        private void AddIncludedTickets()
        {
            try
            {
                DateTime dtQueryDate;
                if (IncludePrevious)
                {
                    dtQueryDate = dtPreviousDate;
                }
                else
                {
                    dtQueryDate = dtNextDate;
                }
                foreach (KeyValuePair<string, cTicket> objEntry in objDicTicket)
                {
                    if (objEntry.Value.DateClosed.ToString("yyyyMMddHHmmss") == dtQueryDate.ToString("yyyyMMddHHmmss"))
                    {
                        lstTicketID.Add(objEntry.Key);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one page of a search. A page already in objDicClosedTickets is shown from that
        /// cache; otherwise the filter's SQL is run, at most txtPageSize rows become tickets, and
        /// the page is cached. The Previous and Next buttons are then set from local flags, where a
        /// true flag disables the button.
        /// </summary>
        private void PerformSearch(cTicketFilter objTicketFilter)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool EnablePre = false;
            bool EnableNext = false;
            if (cCommonFunctions.LogAndCheck("PerformSearch", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }
            try
            {
                // Built before the cache check, from IDs gathered on earlier pages.
                objTicketFilter.strTicketsToBeSkipped = ManupulateTicketsTobeSkipped();
                if (objTicketGrid != null)
                {
                    objTicketGrid.Rows.Clear();
                }
                // Requires objSearchPaging to hold an entry for CurrentPage, which exists only for
                // pages that overflowed the page size.
                if (IncludePrevious)
                {
                    objTicketFilter.NextDate = objSearchPaging[CurrentPage].LastDate;
                    
                    objTicketFilter.PreviousDate = objSearchPaging[CurrentPage].FirstDate;
                    objTicketFilter._IncludePrevious = IncludePrevious;
                }
                if (IncludeNext)
                {
                    // dtNextDate still holds the last date of the page loaded before this one, so
                    // the query continues from there.
                    objTicketFilter.NextDate = dtNextDate;
                    objTicketFilter._IncludeNext = IncludeNext;
                }

                btnSearch.Enabled = false;
                DataTable objDataTable = null;
                
                objDicTicket = new Dictionary<string, cTicket>();
                
                // A cached page skips the database entirely. The page set is fixed after the first
                // pass, which is why ResetFilterParameters clears this cache.
                if (objDicClosedTickets.ContainsKey(CurrentPage))
                {
                    objDicTicket = objDicClosedTickets[CurrentPage];
                    // Leaves dtNextDate at the DateClosed of the last ticket in enumeration order,
                    // so a following Next continues from this page.
                    foreach (KeyValuePair<string, cTicket> objEntry in objDicTicket)
                    {
                        dtNextDate = objEntry.Value.DateClosed;
                    }
                    AddTicketsToGrid();
                    EnableNext = false;  
                    // Page 1 keeps Previous disabled, and the page equal to MaxPageNo keeps Next
                    // disabled.
                    if (CurrentPage == 1)
                    {
                        EnablePre = true;   
                                            }
                    else
                    {
                        EnablePre = false;
                    }
                    if (MaxPageNo == CurrentPage)
                    {
                        EnableNext = true;
                    }
                    else
                        EnableNext = false;
                }
                else
                {
                    string strSQLFilter = objTicketFilter.GetFilterSQL();
                    objDataTable = cCommonVariables.objDataLayer.GetLORDEVODataTable(strSQLFilter);

                    if (objDataTable != null)
                    {
                        int Rowcount = objDataTable.Rows.Count;
                        if (Rowcount > 0)
                        {
                            int rowIndex = 1;
                            foreach (DataRow dr in objDataTable.Rows)
                            {
                                // The extra row requested by LimitCount is counted in Rowcount but
                                // never turned into a ticket.
                                if (rowIndex > Convert.ToInt32(txtPageSize.Text))
                                {
                                }
                                else
                                {

                                    cTicket objTicket = new cTicket();
                                    objTicket.ReadFromDB(dr, false);
                                    // A repeated TicketID in the result is dropped, so a page can
                                    // show fewer rows than the page size.
                                    if (!(objDicTicket.ContainsKey(objTicket.TicketID)))
                                    {
                                        objDicTicket.Add(objTicket.TicketID, objTicket);
                                    }
                                    // The first row's date becomes the page's FirstDate;
                                    // dtNextDate ends as the date of the last kept row.
                                    if (rowIndex == 1)
                                    {
                                        dtPreviousDate = objTicket.DateClosed;
                                    }
                                    dtNextDate = objTicket.DateClosed;
                                    rowIndex++;
                                }
                            }
                            AddIncludedTickets();
                            if (!(objDicClosedTickets.ContainsKey(CurrentPage)))
                            {
                                objDicClosedTickets.Add(CurrentPage, objDicTicket);
                            }
                            AddTicketsToGrid();
                            // More rows than the page size means another page exists: the paging
                            // panel is shown, this page's date range is recorded once, and Next is
                            // enabled.
                            if (Rowcount > Convert.ToInt32(txtPageSize.Text))
                            {
                                PagingPanel.Visible = true;
                                if (!(objSearchPaging.ContainsKey(CurrentPage)))
                                {
                                    cSearchPaging objPaging = new cSearchPaging();
                                    objPaging.PageId = CurrentPage;
                                    objPaging.FirstDate = dtPreviousDate;
                                    objPaging.LastDate = dtNextDate;
                                    objSearchPaging.Add(CurrentPage, objPaging);
                                }
                                EnableNext = false;   

                                if (CurrentPage == 1)
                                {
                                    EnablePre = true;   
                                }
                                else
                                {
                                    EnablePre = false;
                                }
                            }
                            else
                            {
                                // The result fit in one page, so this is the last page and Next is
                                // disabled; on page 1 Previous is disabled too.
                                if (CurrentPage == 1)
                                {
                                    EnableNext = true;
                                    EnablePre = true;
                                }
                                else
                                {
                                    EnableNext = true;
                                }
                            }
                        }
                        else
                        {
                            // No rows: both buttons are disabled, and the loader is hidden before
                            // the modal message so the message is not covered.
                            EnableNext = true;
                            EnablePre = true;
                            if (!IncludeNext && !IncludePrevious)
                            {
                                EnablePre = true;
                            }
                            txtClosedTicket.Text = "";
                            if (objLoader != null) { objLoader.HideLoader(); }
                            cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNOTICKET, MessageBoxButtons.OK);
                            btnSearch.Enabled = true;
                        }
                        
                    }
                    else
                    {
                        // With no table at all, both flags stay false, so both paging buttons are
                        // enabled below.
                        txtClosedTicket.Text = "";
                        btnSearch.Enabled = true;
                    }
                }

                // A true flag means the button is disabled and given the grey image; the enabled
                // state uses the blue image.
                if (EnablePre)
                {
                    btnPre.Enabled = false;
                    btnPre.BackgroundImage = Resources.GeryR;
                }
                else
                {
                    btnPre.Enabled = true;
                    btnPre.BackgroundImage = Resources.BlueR;
                }
                if (EnableNext)
                {
                    // Whenever Next is disabled, the current page is recorded as the last page for
                    // the cached branch above.
                    MaxPageNo = CurrentPage;
                    btnNext.Enabled = false;
                    btnNext.BackgroundImage = Resources.GeryL;
                }
                else
                {
                    btnNext.Enabled = true;
                    btnNext.BackgroundImage = Resources.BlueL;
                }
                btnPre.BackgroundImageLayout = ImageLayout.Center;
                btnNext.BackgroundImageLayout = ImageLayout.Center;
                
            }
            catch (Exception theError)
            {
                // The cursor is reset inside the catch and again after it, so the wait cursor
                // never outlives the call.
                Cursor.Current = Cursors.Default;
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
            Cursor.Current = Cursors.Default;
        }

        private void SetButtonBackgrounds(bool IsEnable)
        {
            if (IsEnable)
            {
            }
        }

        /// <summary>
        /// Fills the problem-type and responsible combos from the shared settings; the combos' text
        /// is later read as filter values by Search.
        /// </summary>
        private void FillDropDowns()
        {
            if (cCommonFunctions.LogAndCheck("Filldropdown", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                cCommonVariables.objCommonSettings.objProblemTypes.AddToComboOrList(this.cmbProblemType, true);
                cCommonVariables.objCommonSettings.Responsibles.AddToComboOrList(this.cmbResponsible, true);
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Opens the filter dialog modally, limited to closed tickets. On confirm, the paging state
        /// is reset but the dialog is kept, and its filter gets the same ordering, ticket ID, body
        /// flag and page-size-plus-one limit that Search uses. On cancel the dialog is disposed, so
        /// paging falls back to the simple fields.
        /// </summary>
        private void btnAdvancedSearch_Click(object sender, EventArgs e)
        {
            if (cCommonFunctions.LogAndCheck("btnAdvancedSearch_Click", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                // The checkbox is cleared before the dialog opens, so the IncludeBody value copied
                // below is false.
                this.CBIncludeBody.Checked = false;
                frmFilter = new frmChoiseFilter();
                frmFilter.FilterMode = frmChoiseFilter.ChoiseFilterMode.cfmOnlyClosedTickets;
                frmFilter.ShowDialog();
                if (frmFilter.result)
                {
                    // "Advance" keeps frmFilter alive so the paging buttons can reuse its filter.
                    ResetFilterParameters("Advance");
                    frmFilter.Filter().SqlOrder = "ORDER BY dteClosed DESC";
                    if (!string.IsNullOrEmpty(txtTicketId.Text))
                    {
                        txtTicketId.Text = txtTicketId.Text.Trim();
                        frmFilter.Filter().TicketId = txtTicketId.Text;
                    }
                    if (CBIncludeBody.Checked)
                    {
                        frmFilter.Filter().IncludeBody = true;
                    }
                    else
                        frmFilter.Filter().IncludeBody = false;

                    frmFilter.Filter().LimitCount = Convert.ToInt16(txtPageSize.Text) + 1;
                    PerformSearch(frmFilter.Filter());
                }
                else
                {
                    frmFilter.Dispose();
                    frmFilter = null;
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Reopens the selected ticket, opens its Outlook post item, and closes the search form.
        /// Nothing happens when objTicket is null, which is the case until a row has been shown.
        /// </summary>
        private void btnReOpen_Click(object sender, EventArgs e)
        {
            if (cCommonFunctions.LogAndCheck("btnReOpen_Click", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }
            try
            {
                if (objTicket != null)
                {
                    // The results are hidden while the reopen runs so no other row can be selected
                    // meanwhile.
                    this.splitContainer1.Visible = false;
                    // This local loader is separate from the objLoader field used by Search.
                    cAddLoader objLoader = new cAddLoader(this, 10);
                    objLoader.ShowLoader(
                    LORDEVOCommonCodes.cCommonVariables.objLang.LNGPLEASEWAIT,
                    cCommonFunctions.ProductName);
                    objTicket.ReOpen();
                    Microsoft.Office.Interop.Outlook._PostItem objPost = objTicket.GetPostItem();
                    if (objPost != null)
                    {
                        // The callback receives the post's EntryID before the item is displayed.
                        cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.cfcSelectedItem, objPost.EntryID);
                        objPost.Display(System.Reflection.Missing.Value);

                        // Releases the runtime wrapper around the Outlook COM object so this form
                        // holds no reference to it.
                        Marshal.ReleaseComObject(objPost);
                        objPost = null;
                    }

                    objLoader.HideLoader();
                    this.Close();
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Checks every edit; any text that cValidationClient does not accept as numeric clears the
        /// whole box rather than just the last character.
        /// </summary>
        private void txtTicketId_TextChanged(object sender, EventArgs e)
        {
            if (cCommonFunctions.LogAndCheck("txtTicketId_TextChanged", "LORDEVOSyncLoader.frmSearchClosed", "", "") == false) { return; }

            try
            {
                cValidationClient objValidationClient = new cValidationClient();
                if (!(objValidationClient.IsNumeric(txtTicketId.Text)))
                {
                    txtTicketId.Text = "";
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        private void frmSearchClosed_Resize(object sender, EventArgs e)
        {
            try
            {
                SetControlsWhileResizeForm();
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// A maximized window saves empty strings, which SetupFormSizeOnLoad treats as "maximize
        /// again". Any other state saves the exact height and width.
        /// </summary>
        private void frmSearchClosed_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    cCommonVariables.SetValuesToReg("SearchClosed_Height", "");
                    cCommonVariables.SetValuesToReg("SearchClosed_Width", "");
                }
                else
                {
                    cCommonVariables.SetValuesToReg("SearchClosed_Height", this.Height);
                    cCommonVariables.SetValuesToReg("SearchClosed_Width", this.Width);
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Moves back one page. Returning to page 1 uses IncludeNext with the current dtNextDate,
        /// since page 1 has no earlier boundary; other pages use IncludePrevious with the recorded
        /// date range. In practice earlier pages are served from the cache. Both buttons are
        /// disabled until PerformSearch sets them again.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            try
            {
                CurrentPage = CurrentPage - 1;
                if (CurrentPage == 1)
                {
                    IncludePrevious = false;
                    IncludeNext = true;
                }
                else
                {
                    IncludePrevious = true;
                    IncludeNext = false;
                }
                btnPre.Enabled = false;
                btnNext.Enabled = false;
                // An active advanced filter is reused; otherwise Search rebuilds the filter from
                // whatever the simple fields contain now.
                if (frmFilter != null)
                {
                    PerformSearch(frmFilter.Filter());
                }
                else
                {
                    Search();
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Moves forward one page, continuing from dtNextDate. The page number is not checked here;
        /// the Next button is disabled on the last page instead.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {

            try
            {
                CurrentPage = CurrentPage + 1;
                IncludeNext = true;
                IncludePrevious = false;
                btnPre.Enabled = false;
                btnNext.Enabled = false;

                if (frmFilter != null)
                {
                    PerformSearch(frmFilter.Filter());
                }
                else
                {
                    Search();
                }
                
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Blocks every typed character except digits and backspace (char 8). Combined with
        /// MaxLength 3, typed values stay within 0 to 999.
        /// </summary>
        private void txtPageSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (cCommonFunctions.LogAndCheck("txtPageSize_KeyPress", "ObraNia.frmSearchClosed", "", "") == false) { return; }
            try
            {
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
                {
                    e.Handled = true;
                }
            }
            catch (Exception theError)
            {
                cErrorHandling theErrorHandler = new cErrorHandling(new StackTrace(1, true), theError, false);
            }
        }

        /// <summary>
        /// Joins lstTicketID into a comma-separated string, for example ["12", "15"] becomes
        /// "12,15". An empty list gives "". Any exception, such as a null list before the first
        /// reset, also returns "".
        /// </summary>
        private string ManupulateTicketsTobeSkipped()
        {
            if (cCommonFunctions.LogAndCheck("txtPageSize_KeyPress", "ObraNia.frmSearchClosed", "", "") == false) { return ""; }
            try
            {
                string strTicketIDs = "";
                foreach (string item in lstTicketID)
                {
                    if (!string.IsNullOrEmpty(strTicketIDs))
                    {
                        strTicketIDs = strTicketIDs + "," + item;
                    }
                    else
                    {
                        strTicketIDs = item;
                    }
                }
                return strTicketIDs;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Starts a fresh paging session: page 1, no direction flags, empty skip list, empty page
        /// records and an empty cache. Any CalledFrom other than "Advance" also disposes the
        /// advanced filter so later paging uses the simple fields.
        /// </summary>
        private void ResetFilterParameters(string CalledFrom)
        {
            try
            {
                if (CalledFrom!="Advance")
                {
                    if (frmFilter != null)
                    {
                        frmFilter.Dispose();
                        frmFilter = null;
                    }
                }
                IncludePrevious=false;
                IncludeNext = false;
                // The collections are created here rather than in their field declarations, so
                // this method must run before the first PerformSearch.
                objSearchPaging = new Dictionary<int, cSearchPaging>();
                lstTicketID = new List<string>();
                CurrentPage = 1;
                MaxPageNo = 0;
                objDicClosedTickets = new Dictionary<int, Dictionary<string, cTicket>>();
            }
            catch
            {
            }
        }

        /// <summary>
        /// An empty box becomes "0" so the Convert calls elsewhere never get an empty string. Both
        /// paging buttons are disabled because the cached pages were built with the old size and
        /// only a new search rebuilds them.
        /// </summary>
        private void txtPageSize_TextChanged(object sender, EventArgs e)
        {
            if (txtPageSize.Text == "")
            {
                txtPageSize.Text = "0";
            }
            btnPre.Enabled=false;
            btnPre.BackgroundImage = Resources.GeryR;
            btnNext.Enabled=false;
            btnNext.BackgroundImage = Resources.GeryL;
        }

        /// <summary>
        /// A page size of 0 left on exit is replaced by the default 50. Example: clearing the box
        /// yields "0" through TextChanged, then leaving it yields "50".
        /// </summary>
        private void txtPageSize_Leave(object sender, EventArgs e)
        {
            if (Convert.ToInt16(txtPageSize.Text) == 0)
            {
                txtPageSize.Text="50";
            }
        }

        #region Dispose designed by user
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed explicitly; controls on the form
            // are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
