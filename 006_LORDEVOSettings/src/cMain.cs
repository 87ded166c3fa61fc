/*
 * Serves the settings screens with helpers that add or drop a custom column on the tblTickets
 * table through the shared data layer, fill a ComboBox, and read three email subject lines from
 * the shared OtherSettings store. Every public method first calls LogAndCheck and returns at once,
 * with an empty string for the readers, when it answers false. Exceptions are handed to
 * cErrorHandling with the caller's stack trace and then swallowed, so callers see a failure as an
 * empty string or as no change, never as a thrown error. The subject readers rewrite the braced
 * {[TICKETID]} form as [TICKETID] and supply a fixed default when nothing is stored.
 */
using System;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;

namespace LORDEVOSettings
{
    public class cMain 
    {
        #region Public Methods
        /// <summary>
        /// Drops the named column from tblTickets. There is no null check on objDataLayer here, so
        /// an unset data layer throws NullReferenceException, which the catch below reports and
        /// swallows.
        /// </summary>
        public void DeleteCustomFieldFromDB(string strFilteredField)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("DeleteCustomFieldFromDB", "LORDEVOSettings.cMain", "", ""))
            {
                return;
            }
            try
            {
                LORDEVOCommonCodes.cCommonVariables.objDataLayer.DeleteField("tblTickets", strFilteredField);
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
            }
        }
        public void AddCustomFieldToDB(string strFilteredField)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("AddCustomFieldToDB", "LORDEVOSettings.cMain", "", ""))
            {
                return;
            }
            try
            {
                // When the data layer is unset, this call does nothing and reports no error.
                if (LORDEVOCommonCodes.cCommonVariables.objDataLayer != null)
                {
                    LORDEVOCommonCodes.cCommonVariables.objDataLayer.AddNewField("tblTickets", strFilteredField);
                }
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
            }
        }
        public string GetFAQSubject()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetFAQSubject", "LORDEVOSettings.cMain", "", ""))
            {
                return "";
            }
            try
            {
                string strString = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("FAQSubject", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.StringType);
                // Null and empty are treated alike: both fall through to the default pattern.
                if (!string.IsNullOrEmpty(strString))
                {
                    // Only the braced macro is rewritten, so 'Ticket {[TICKETID]}' becomes 'Ticket
                    // [TICKETID]'. Any other braces stay as they are.
                    strString = strString.Replace("{[TICKETID]}", "[TICKETID]");

                }
                else
                {
                    strString = "Ticket: [SUBJECT] [TICKETID]";
                }
                return strString;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return "";                
            }
        }
        public void FillValuesInComboBox(ComboBox objComboBox, string[] strValues,Int32 intDefaultSelectedIndex)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("FillValuesInComboBox", "LORDEVOSettings.cMain", "", ""))
            {
                return;
            }
            try
            {
                // Existing items are cleared first, so repeated calls replace the list rather than
                // append to it. A null strValues throws after this point and leaves the box empty.
                objComboBox.Items.Clear();
                foreach (String item in strValues)
                {
                    objComboBox.Items.Add(item);            
                }
                // Set after the items exist. A value of -1 clears the selection, while an index at
                // or past the item count throws and is caught, leaving the items filled but the
                // selection unchanged.
                objComboBox.SelectedIndex = intDefaultSelectedIndex;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
            }
        }
        public string LoadTamplateSubject()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadTamplateSubject", "LORDEVOSettings.frmSettings", "", ""))
            {
                return "";
            }
            try
            {
                string strString = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("ConvertedEmailSubject", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.StringType);
                if (!String.IsNullOrEmpty(strString))
                {
                    // Unlike the other readers, this rewrites only when the whole stored value
                    // equals this exact string, so 'Ticket {[TICKETID]} x' keeps its braces.
                    if (strString == "Folder HelpDesk Ticket# {[TICKETID]}")
                    {
                        strString = "Folder HelpDesk Ticket# [TICKETID]";
                    }
                }
                // Reached for null or empty stored values. A non-empty value that failed the exact
                // match above is returned unchanged.
                if (string.IsNullOrEmpty(strString))
                {
                    strString = "Incident Ticket Created# [TICKETID]";
                }
                return strString;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return "";
            }
        }
        public string LoadMailToCaller()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadMailToCaller", "LORDEVOSettings.frmSettings", "", ""))
            {
                return "";
            }
            try
            {
                string strString = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailToCallerSubject", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.StringType);
                if (!String.IsNullOrEmpty(strString))
                {
                    // Same rewrite as GetFAQSubject: 'Re {[TICKETID]}' becomes 'Re [TICKETID]'.
                    strString = strString.Replace("{[TICKETID]}", "[TICKETID]");
                }
                else if (string.IsNullOrEmpty(strString))
                {
                    strString = "Ticket: [SUBJECT] [TICKETID]";
                }
                return strString;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return "";
            }
        }
        #endregion
    }
}
