/*
 * Shows a month calendar and returns one picked date in Selecteddate, closing the dialog with OK
 * either on a mouse click on a day or on the OK button. Both paths keep only the date part. Cancel
 * resets the field to default(DateTime), so callers can tell a pick from none by DialogResult or
 * by that value.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Forms
{
    /// <summary>
    /// A month calendar to pick one date. Selecteddate holds the date picked with OK (or a click
    /// on a day); it stays default(DateTime) when the form is closed without a pick.
    /// </summary>
    public partial class frmCalendarMonth : Form
    {
        #region Declarations

        /// <summary>The date picked; default(DateTime) when none was.</summary>
        public DateTime Selecteddate = new DateTime();

        #endregion

        #region Constructor

        public frmCalendarMonth(string strTitle, string strCaption, Icon objIcon)
        {
            InitializeComponent();
            if (!cCommonFunctions.LogAndCheck("frmCalendarMonth", "bs365.Forms.frmCalendarMonth", "", "")) return;

            try
            {
                this.Text = strTitle;
                lblCaption.Text = strCaption;
                if (objIcon != null) this.Icon = objIcon;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// WinForms raises DateSelected for a mouse pick, so one click on a day closes the dialog.
        /// MaxSelectionCount is 1, so e.Start is that single day.
        /// </summary>
        private void calMonth_DateSelected(object sender, DateRangeEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("calMonth_DateSelected", "bs365.Forms.frmCalendarMonth", "", "")) return;

            try
            {
                Selecteddate = e.Start.Date;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "bs365.Forms.frmCalendarMonth", "", "")) return;

            try
            {
                // SelectionStart also covers a day chosen by keyboard, which does not raise
                // DateSelected, and the calendar's initial selection when the user changed
                // nothing.
                Selecteddate = calMonth.SelectionStart.Date;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.Forms.frmCalendarMonth", "", "")) return;

            try
            {
                // Clears any date stored earlier, so a cancel always reports no pick.
                Selecteddate = new DateTime();
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
