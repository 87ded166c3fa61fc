/*
 * Shows a dialog that lets the user either create a new ticket from an email or attach it to an
 * existing ticket, and browse tickets to pick one. The caller sets CallerEmail, shows the form,
 * then reads result and, for an attach, TicketID. Load builds a default filter in objTicketFilter,
 * but the list stays empty until one of the filter buttons replaces that filter and calls
 * ApplyFilter to refill lstTickets. Clicking a row copies its ID into txtTicketId, which OK
 * validates before setting res and bOkPressed. Every handler first calls LogAndCheck and returns
 * if it is false, and hands any exception to cErrorHandling without rethrowing, so the dialog
 * stays open.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using bs365;
using LORDEVOCommonCodes;

namespace ObraNia
{
    public partial class frmEmailAttach : Form
    {

        /// <summary>
        /// Values 0, 1 and 2; easProcessCancel is also what result reports whenever OK did not
        /// complete.
        /// </summary>
        public enum EmailPFAttachStatus {easProcessCancel = 0, easCreateNewTicket = 1, easAddToTicket = 2}

        /// <summary>
        /// Choice made by OK or Cancel; Load resets it to easProcessCancel.
        /// </summary>
        private EmailPFAttachStatus res;
        /// <summary>
        /// Set only when OK finds an existing ticket for the typed ID; holds the trimmed text of
        /// txtTicketId.
        /// </summary>
        private string strTicketID;
        /// <summary>
        /// Must be set before the form loads, because Load copies it into the initial filter.
        /// </summary>
        private string strCallerEmail;
        /// <summary>
        /// Current search criteria; each filter button replaces the whole object and ApplyFilter
        /// reads it.
        /// </summary>
        private cTicketFilter objTicketFilter;
        /// <summary>
        /// True only after OK passes validation, so closing with the window's close box or Cancel
        /// leaves result at easProcessCancel.
        /// </summary>
        private bool bOkPressed;
        
        public frmEmailAttach()
        {
            InitializeComponent();
        }

        private void frmEmailAttach_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmEmailAttach_Load", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {

                 
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);

                // The form stays topmost only while Load runs and becomes a normal window at the
                // end of Load.
                this.TopMost = true;
                this.objTicketFilter = new cTicketFilter();
                this.objTicketFilter.CallerEmail = this.strCallerEmail;
                this.objTicketFilter.FindOpened = true;
                this.objTicketFilter.FindClosed = true;
                // This initial filter caps at 50 rows, while the button-built filters use 1000; it
                // is not queried until a filter button is used.
                this.objTicketFilter.LimitCount = 50;

                this.res = EmailPFAttachStatus.easProcessCancel;
                // Collapses the form to show only the radio buttons and OK/Cancel; the radio
                // handlers later use 100 or 390 instead.
                this.Height = 95;
                InitView();
                this.TopMost = false;
            }
            catch (Exception er)
            {
                // StackTrace(1, true) skips the current frame and captures file and line info for
                // cErrorHandling; the exception is swallowed.
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }
        private void InitView()
        {

            if (!cCommonFunctions.LogAndCheck("InitView", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {

                this.lstTickets.FullRowSelect = true;
                this.lstTickets.Columns.Clear();
                // Header key and text are the same language string; column order must match the
                // subitems ApplyFilter adds: ID, subject, caller name, caller email.
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGTICKETID, cCommonVariables.objLang.LNGTICKETID, 100);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGSUBJECT, cCommonVariables.objLang.LNGSUBJECT, 200);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGCALLERNAME, cCommonVariables.objLang.LNGCALLERNAME, 150);
                this.lstTickets.Columns.Add(cCommonVariables.objLang.LNGCALLEREMAIL, cCommonVariables.objLang.LNGCALLEREMAIL, 150);

            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        /// <summary>
        /// 390 reveals gbFindTicket, which starts at y=72 and is 289 high; 100 hides it. Reads the
        /// current Checked state, so calling it more than once is harmless.
        /// </summary>
        private void SetFormheight()
        {
            if (this.rbNewTicket.Checked) { this.Height = 100; }
            else { this.Height = 390; }
        }

        /// <summary>
        /// Switching options raises CheckedChanged on both radio buttons, so SetFormheight runs
        /// twice per switch.
        /// </summary>
        private void rbNewTicket_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rbNewTicket_CheckedChanged", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                this.SetFormheight();
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void rbAddToTicket_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rbAddToTicket_CheckedChanged", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                this.SetFormheight();
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }
        /// <summary>
        /// Write-only; nothing in the form reads it except Load.
        /// </summary>
        public string CallerEmail
        {
            set  { strCallerEmail = value; }
        }

        /// <summary>
        /// Gated by bOkPressed: if the user picks Add to ticket, OK fails validation and the form
        /// is then closed, res is easAddToTicket but result is easProcessCancel.
        /// </summary>
        public EmailPFAttachStatus result { 
            get 
            {
                if (bOkPressed) { return res; }
                else { return EmailPFAttachStatus.easProcessCancel; }
            } }
        /// <summary>
        /// Checks res, not bOkPressed, so callers should read it only after result returns
        /// easAddToTicket; otherwise it throws.
        /// </summary>
        public string TicketID { 
            get 
            {
                if (res != EmailPFAttachStatus.easAddToTicket) { throw new Exception("TicketId not specified"); }
    
                return strTicketID;
            } }

        private void btnCallerTickets_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCallerTickets_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                // OK is disabled while the lookup runs and re-enabled on both the normal and the
                // error path.
                this.btnOK.Enabled = false;
                object olitem;
                dynamic item;
                cOutlookCode objCode = new cOutlookCode();
                cRedemption mapi = new cRedemption();
                // Takes the item returned by GetCurrentItem, wraps it through cRedemption and
                // reads its sender address.
                olitem = objCode.GetCurrentItem();
                item = mapi.GetSafeItem(olitem);
                
                string strEmail;
                strEmail = mapi.GetSenderEmail(item);

                // With no sender address the filter and the list are left unchanged.
                if (!string.IsNullOrEmpty(strEmail))
                {
                    
                     // Fresh filter with every text criterion empty except the caller email, open
                     // and closed tickets, up to 1000 rows.
                     this.objTicketFilter = new cTicketFilter();
                     this.objTicketFilter.CallerCategory = "";
                     this.objTicketFilter.CallerEmail = strEmail;
                     this.objTicketFilter.CallerName = "";
                     this.objTicketFilter.Description = "";
                     this.objTicketFilter.ProblemCategory = "";
                     this.objTicketFilter.ProblemType = "";
                     this.objTicketFilter.ResponsibleEmail = "";
                     this.objTicketFilter.ResponsibleName = "";
                     this.objTicketFilter.SearchEverywhere = "";
                     this.objTicketFilter.Subject = "";
                     this.objTicketFilter.FindOpened = true;
                     this.objTicketFilter.FindClosed = true;
                     this.objTicketFilter.LimitCount = 1000;
                     Cursor.Current = Cursors.WaitCursor;
                    // The closed flag sorts descending on MSSQL and ascending on other connection
                    // types; within each group the highest ticket ID comes first.
                    if (cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == cConnectionInfo.DBConnectionType.MSSQL)
                    {
                        this.objTicketFilter.SqlOrder = "ORDER BY blnClosed desc, intTicketID desc";
                    }
                    else
                    {
                        this.objTicketFilter.SqlOrder = "ORDER BY blnClosed , intTicketID desc";
                    }

                     // The list is disabled while the query runs and re-enabled afterwards.
                     this.lstTickets.Enabled = false;
                     this.ApplyFilter();
                     this.lstTickets.Enabled = true;
                     Cursor.Current = Cursors.Default;
                }
                btnOK.Enabled = true;


                // Both COM references are released once the sender address has been read.
                if (olitem != null)
                {
                    Marshal.ReleaseComObject(olitem);
                }

                if (item != null)
                {
                    Marshal.ReleaseComObject(item);
                }
            }
            catch (Exception er)
            {
                this.btnOK.Enabled = true;
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        /// <summary>
        /// Rebuilds lstTickets from objTicketFilter: clears the list and the typed ID, turns the
        /// filter into SQL, runs it through the data layer and adds one row per ticket, at most
        /// 1000.
        /// </summary>
        private void ApplyFilter()
        {
            if (!cCommonFunctions.LogAndCheck("ApplyFilter", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                int i;

                DataTable dtWork;

                i = 0;
                lstTickets.Items.Clear();
                txtTicketId.Text = "";

                string sqlFilter = objTicketFilter.GetFilterSQL();

                dtWork = cCommonVariables.objDataLayer.GetLORDEVODataTable(sqlFilter);

                // With zero rows a message of "0 " plus the ticket label is shown, and the list
                // stays empty.
                if (dtWork.Rows.Count == 0)
                {
                    cCommonFunctions.ShowMessageBox("0 " + cCommonVariables.objLang.LNGTICKET, MessageBoxButtons.OK);

                }
                if (dtWork != null)
                {
                    foreach (DataRow dt in dtWork.Rows)
                    {

                        // Rows past the first 1000 are still iterated but not added.
                        if ((i < 1000))
                        {
                            cTicket objTicket = new cTicket();
                            objTicket.ReadFromDB(dt, false);
                         
                            ListViewItem lstItem = new ListViewItem();
                         
                            int imgindex;

                            // Index 0 is the image keyed lock.ico for closed tickets; index 1 is
                            // used for open ones.
                            if (objTicket.Closed)
                            {
                                imgindex = 0;
                            }
                            else
                            {
                                imgindex = 1;
                            }
                            // Item key is "key" plus the ID, e.g. ticket 42 gets key "key42"; the
                            // item text is the bare ID that lstTickets_Click copies.
                            lstItem = lstTickets.Items.Add("key" + objTicket.TicketID, objTicket.TicketID, imgindex);

                            lstItem.SubItems.Add(objTicket.Subject);
                            lstItem.SubItems.Add(objTicket.Caller.FullName);
                            lstItem.SubItems.Add(objTicket.Caller.Email);
                            i++;
                        }
                    }
                }

            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                // bOkPressed is untouched here, so result would report cancel even without this
                // assignment.
                res = EmailPFAttachStatus.easProcessCancel;
                this.Close();
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                // A new ticket needs no further checks and closes at once; adding requires an ID
                // that loads.
                if (rbNewTicket.Checked) { res = EmailPFAttachStatus.easCreateNewTicket; }
                else { res = EmailPFAttachStatus.easAddToTicket; }
                if (res == EmailPFAttachStatus.easAddToTicket)
                {
                    // Trims in place, e.g. " 17 " becomes "17", which is then both looked up and
                    // stored.
                    txtTicketId.Text = txtTicketId.Text.Trim();
                    // An empty ID returns silently and the dialog stays open with res already set.
                    if (string.IsNullOrEmpty(txtTicketId.Text.Trim())) { return; }
                    cTicket objTicket = new cTicket();
                    // An ID that does not load shows a message, clears the box and keeps the
                    // dialog open.
                    if (objTicket.LoadByID(txtTicketId.Text))
                    {
                        if (objTicket.Closed)
                        {
                            // A closed ticket is reopened here, before the dialog closes and
                            // before the caller acts on the result.
                            objTicket.ReOpen();
                        }
                        strTicketID = txtTicketId.Text;
                    }
                    else
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGINVALIDTICKETID, MessageBoxButtons.OK);
                        txtTicketId.Text = "";
                        return;
                    }
                }
                bOkPressed = true;
                this.Close();
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void btnResetFilter_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnResetFilter_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                  // Same filter as the caller-tickets button but with the caller email cleared, so
                  // it lists all tickets up to 1000.
                  this.objTicketFilter = new cTicketFilter();
                  this.objTicketFilter.CallerCategory = "";
                  this.objTicketFilter.CallerEmail = "";
                  this.objTicketFilter.CallerName = "";
                  this.objTicketFilter.Description = "";
                  this.objTicketFilter.ProblemCategory = "";
                  this.objTicketFilter.ProblemType = "";
                  this.objTicketFilter.ResponsibleEmail = "";
                  this.objTicketFilter.ResponsibleName = "";
                  this.objTicketFilter.SearchEverywhere = "";
                  this.objTicketFilter.Subject = "";
                  this.objTicketFilter.FindOpened = true;
                  this.objTicketFilter.FindClosed = true;
                  this.objTicketFilter.LimitCount = 1000;
                Cursor.Current = Cursors.WaitCursor;
                if (cCommonVariables.objDataLayer.getConnctionInfo().ConnectionType == cConnectionInfo.DBConnectionType.MSSQL)
                {
                    this.objTicketFilter.SqlOrder = "ORDER BY blnClosed desc, intTicketID desc";
                }
                else
                {
                    this.objTicketFilter.SqlOrder = "ORDER BY blnClosed , intTicketID desc";
                }

                this.lstTickets.Enabled = false;
                this.ApplyFilter();
                this.lstTickets.Enabled = true;
                Cursor.Current = Cursors.Default;
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void btnSetFilter_Click(object sender, EventArgs e)
        {

            if (!cCommonFunctions.LogAndCheck("btnSetFilter_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;

            try
            {
                // Modal filter dialog; only when its result is true does its Filter() replace the
                // current filter and the list get refilled.
                frmChoiseFilter objChoiseFilter = new frmChoiseFilter();
                objChoiseFilter.ShowDialog();

                if (objChoiseFilter.result)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    objTicketFilter = objChoiseFilter.Filter();
                    this.lstTickets.Enabled = false;
                    ApplyFilter();
                    this.lstTickets.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        private void lstTickets_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("lstTickets_Click", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                // MultiSelect is off, so index 0 is the only possible selection; setting the text
                // also runs txtTicketId_TextChanged.
                if (lstTickets.SelectedItems.Count > 0)
                {
                    txtTicketId.Text = lstTickets.SelectedItems[0].Text;
                }
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }

        /// <summary>
        /// Any text cValidationClient does not accept as numeric is wiped, e.g. typing "12a" clears
        /// the whole box instead of dropping the last character.
        /// </summary>
        private void txtTicketId_TextChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtTicketId_TextChanged", "LORDEVOSyncLoader.frmEmailAttach", "", ""))
                return;
            try
            {
                cValidationClient objValidationClient = new cValidationClient();
                if (!objValidationClient.IsNumeric(txtTicketId.Text))
                {
                    txtTicketId.Text = "";
                }
            }
            catch (Exception er)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), er, false);
            }
        }
     
     
      }
}
