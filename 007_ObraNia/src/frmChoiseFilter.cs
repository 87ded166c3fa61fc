/*
 * Collects ticket search criteria in a modal dialog and turns them into a cTicketFilter. Load
 * fills the problem type, responsible and caller category combos, and in cfmOnlyClosedTickets mode
 * it pins the open/closed check boxes. The CheckedChanged handlers enable the date pickers and the
 * closing-date box only when those can apply. btnOK rejects reversed date ranges, then stores the
 * filter from BuildFilter and sets result before closing. A caller checks result and then calls
 * Filter(), which returns the stored object, or builds one from the controls if nothing is stored.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using bs365;
using LORDEVOCommonCodes;

namespace ObraNia
{
    /// <summary>
    /// Advanced ticket filter: the user picks the criteria, and Filter() hands them back as a
    /// cTicketFilter for the database search.
    /// </summary>
    public partial class frmChoiseFilter : Form
    {
        #region "Declarations"
        /// <summary>
        /// cfmAllTickets lets the user choose open and/or closed tickets; cfmOnlyClosedTickets
        /// fixes the choice to closed tickets.
        /// </summary>
        public enum ChoiseFilterMode { cfmAllTickets = 0, cfmOnlyClosedTickets = 1 }

        /// <summary>
        /// Only frmChoiseFilter_Load reads this field, so it has to be set before the form is
        /// shown; a later change does not affect the check boxes.
        /// </summary>
        private ChoiseFilterMode enmFilterMode = ChoiseFilterMode.cfmAllTickets;
        /// <summary>
        /// Stays null until btnOK succeeds or Filter() is first called. Filter() never rebuilds it
        /// once it is set, but a later successful OK replaces it.
        /// </summary>
        private cTicketFilter objTicketFilter = null;
        private bool blnResult = false;
        #endregion

        #region "Constructor"
        public frmChoiseFilter()
        {
            InitializeComponent();
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Set before the dialog is shown.
        /// </summary>
        public ChoiseFilterMode FilterMode
        {
            get { return enmFilterMode; }
            set { enmFilterMode = value; }
        }

        /// <summary>
        /// True only when the dialog was closed with OK.
        /// </summary>
        public bool result
        {
            get { return blnResult; }
        }

        /// <summary>
        /// The filter built when OK was pressed. The same object is returned on every call, so a
        /// caller can adjust it (order, limit) and search with it again.
        /// </summary>
        public cTicketFilter Filter()
        {
            // When the check fails, the method returns the field as it is without building
            // anything, so the result can be null.
            if (!cCommonFunctions.LogAndCheck("Filter", "LORDEVOSyncLoader.frmChoiseFilter", "", "")) return objTicketFilter;
            try
            {
                // If OK was never pressed, the first call builds the filter from the controls'
                // current state and caches it, so even after Cancel a caller gets a non-null
                // filter.
                if (objTicketFilter == null)
                {
                    objTicketFilter = BuildFilter();
                }
                return objTicketFilter;
            }
            catch (Exception ex)
            {
                // The exception goes to cErrorHandling and is not rethrown; the caller receives
                // whatever objTicketFilter held, which may be null.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return objTicketFilter;
            }
        }
        #endregion

        #region "Private Functions"
        private void frmChoiseFilter_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmChoiseFilter_Load", "LORDEVOSyncLoader.frmChoiseFilter", "", "")) return;
            try
            {
                // TopMost is raised only while the form is set up and is lowered at the end, so
                // the finished dialog does not stay above other windows.
                this.TopMost = true;
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                FillDropDowns();
                // Both boxes are set and disabled, so the user cannot widen the search to open
                // tickets; BuildFilter then reads FindOpened false and FindClosed true.
                if (enmFilterMode == ChoiseFilterMode.cfmOnlyClosedTickets)
                {
                    chkFindOpened.Checked = false;
                    chkFindClosed.Checked = true;
                    chkFindOpened.Enabled = false;
                    chkFindClosed.Enabled = false;
                }
                this.TopMost = false;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void FillDropDowns()
        {
            if (!cCommonFunctions.LogAndCheck("FillDropDowns", "LORDEVOSyncLoader.frmChoiseFilter", "", "")) return;
            try
            {
                cCommonVariables.objCommonSettings.objProblemTypes.AddToComboOrList(this.cmbProblemType, true);
                cCommonVariables.objCommonSettings.Responsibles.AddToComboOrList(this.cmbResponsible, true);
                // With no caller categories, the combo gets no items and the serialization is
                // skipped.
                if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.Count > 0)
                {
                    cFieldNameProperties objCategoryField = new cFieldNameProperties();
                    objCategoryField.Name = "CallerCategory";
                    JavaScriptSerializer objSerializer = new JavaScriptSerializer();
                    // A long category list would exceed the serializer's default length limit and
                    // make Serialize throw; Int32.MaxValue lifts that limit.
                    objSerializer.MaxJsonLength = Int32.MaxValue;
                    // Only the dictionary's values are serialized into one JSON string, which
                    // AddToComboBoxOrList receives together with a field description named
                    // CallerCategory.
                    string strCategories = objSerializer.Serialize(cCommonVariables.objCommonSettings.objCallerCategory.DicList.Values);
                    cCommonFunctions.AddToComboBoxOrList(this.cmbCallerCategory, strCategories, "", objCategoryField, true);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Empty boxes add no criterion; the date ranges count only when their box is checked.
        /// </summary>
        private cTicketFilter BuildFilter()
        {
            cTicketFilter objFilter = new cTicketFilter();
            // Each text criterion is trimmed, so a box holding only spaces yields an empty string.
            // Combos contribute their displayed Text, not a selected item or value.
            objFilter.Subject = txtSubject.Text.Trim();
            objFilter.CallerName = txtCallerName.Text.Trim();
            objFilter.CallerEmail = txtCallerEmail.Text.Trim();
            objFilter.CallerCategory = cmbCallerCategory.Text.Trim();
            objFilter.Description = txtDescription.Text.Trim();
            objFilter.SearchEverywhere = txtSearchEverywhere.Text.Trim();
            objFilter.ProblemType = cmbProblemType.Text.Trim();
            objFilter.ProblemCategory = txtProblemCategory.Text.Trim();
            objFilter.ResponsibleName = cmbResponsible.Text.Trim();
            objFilter.ResponsibleEmail = txtResponsibleEmail.Text.Trim();
            objFilter.FindOpened = chkFindOpened.Checked;
            objFilter.FindClosed = chkFindClosed.Checked;
            // The created range is applied whatever FindOpened and FindClosed say, whereas the
            // closed range below also needs chkFindClosed.
            if (chkCreatedByDate.Checked)
            {
                objFilter.SetOpenedTimeRange(dtpCreatedFrom.Value, dtpCreatedTo.Value);
            }
            // chkFindClosed_CheckedChanged only disables chkClosedByDate and leaves it checked, so
            // chkFindClosed is tested here as well. Without that test, a disabled but still
            // checked box would add a closing range.
            if (chkClosedByDate.Checked && chkFindClosed.Checked)
            {
                objFilter.SetClosedTimeRange(dtpClosedFrom.Value, dtpClosedTo.Value);
            }
            // LimitCount and SqlOrder are not set here; callers that need them set them on the
            // returned object.
            return objFilter;
        }

        private void chkCreatedByDate_CheckedChanged(object sender, EventArgs e)
        {
            dtpCreatedFrom.Enabled = chkCreatedByDate.Checked;
            dtpCreatedTo.Enabled = chkCreatedByDate.Checked;
        }

        private void chkClosedByDate_CheckedChanged(object sender, EventArgs e)
        {
            dtpClosedFrom.Enabled = chkClosedByDate.Checked;
            dtpClosedTo.Enabled = chkClosedByDate.Checked;
        }

        /// <summary>
        /// A closing date range means nothing for open tickets only.
        /// </summary>
        private void chkFindClosed_CheckedChanged(object sender, EventArgs e)
        {
            chkClosedByDate.Enabled = chkFindClosed.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "LORDEVOSyncLoader.frmChoiseFilter", "", "")) return;
            try
            {
                // A range whose start lies after its end is refused and the dialog stays open.
                if ((chkCreatedByDate.Checked && dtpCreatedFrom.Value.Date > dtpCreatedTo.Value.Date) ||
                    (chkClosedByDate.Checked && chkFindClosed.Checked && dtpClosedFrom.Value.Date > dtpClosedTo.Value.Date))
                {
                    // Only the .Date parts are compared, so a From of 10:00 and a To of 09:00 on
                    // the same day pass. The closed range is checked under the same two conditions
                    // that BuildFilter uses.
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGINVALIDTIMERANGE, MessageBoxButtons.OK);
                    return;
                }
                // The filter is stored before result is set and the form closes, so a caller that
                // sees result true finds it ready through Filter().
                objTicketFilter = BuildFilter();
                blnResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The stored filter is left unchanged, so a later Filter() call still returns it or
            // builds one.
            blnResult = false;
            this.Close();
        }
        #endregion
    }
}
