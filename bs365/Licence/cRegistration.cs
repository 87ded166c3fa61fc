using System;
using System.Globalization;
using Microsoft.Win32;

namespace bs365
{
    /// <summary>
    /// Works out the registration status of a product. A first start with no recorded date
    /// starts the trial; the trial runs one year from that date and then reads expired. A key
    /// counts only when the licence server accepts it.
    /// </summary>
    public class cRegistration
    {
        #region Declarations

        /// <summary>Length of the trial in years, counted from the first start.</summary>
        public const int intTrialYears = 1;

        /// <summary>Format in which the start date is handed back and recorded (UTC).</summary>
        public const string strDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Status texts GetRegStatus returns.</summary>
        public const string strStatusTrial = "Trial";
        public const string strStatusExpired = "Expired";
        public const string strStatusLicensed = "licensed";

        /// <summary>Value name of the recorded trial start on this machine.</summary>
        private const string strRecordValueName = "ClientDateTime";

        /// <summary>Message for a trial or registration that is more than one year old.</summary>
        private string strOneYearOldMessage = "";

        /// <summary>
        /// The date the status was reckoned from: the date given, or the start recorded on this
        /// machine when none was given or that is earlier. The caller stores it when it changed.
        /// </summary>
        public string Clientdatetime = "";

        /// <summary>Name under which the product keeps its registration on this machine.</summary>
        public string strProductForRegistration = "";

        /// <summary>Message that goes with the last status: the one-year message when expired.</summary>
        public string StatusMessage = "";

        #endregion

        #region Constructor

        public cRegistration(string strOneYearOld)
        {
            if (!cCommonFunctions.LogAndCheck("cRegistration", "bs365.cRegistration", "", "")) return;

            try
            {
                strOneYearOldMessage = strOneYearOld ?? "";
                strProductForRegistration = cCommonFunctions.strProductRegistryName;
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns the status text ("licensed", "Trial" or "Expired"). A key and e-mail are sent to
        /// the licence server only when blnCheckKey is set; otherwise, or when the server does
        /// not accept the key, the status follows the earliest start known: strClientDateTime or
        /// the trial start recorded on this machine, or today when neither is there (the trial
        /// starts); a start after today reads expired. Clientdatetime gets the date used.
        /// </summary>
        public string GetRegStatus(string strKey, string strEmail, string strClientDateTime, bool blnCheckKey)
        {
            if (!cCommonFunctions.LogAndCheck("GetRegStatus", "bs365.cRegistration", "", "")) return strStatusExpired;

            StatusMessage = "";
            try
            {
                if (blnCheckKey && !string.IsNullOrEmpty(strKey) && !string.IsNullOrEmpty(strEmail))
                {
                    cValidationClient objValidation = new cValidationClient();
                    if (objValidation.ValidateKey(strProductForRegistration, strKey, strEmail, strProductForRegistration) == cValidationClient.KeyCheckResult.Accepted)
                    {
                        Clientdatetime = DateTime.UtcNow.ToString(strDateFormat, CultureInfo.InvariantCulture);
                        return strStatusLicensed;
                    }
                }

                // The earliest start known counts: the date given or the one recorded on this machine.
                string strStartDate = strClientDateTime;
                string strRecorded = ReadRecordedDate();
                DateTime dtGiven, dtRecorded;
                if (string.IsNullOrEmpty(strStartDate) || (TryParseDate(strStartDate, out dtGiven) && TryParseDate(strRecorded, out dtRecorded) && dtRecorded < dtGiven))
                {
                    strStartDate = strRecorded;
                }
                if (string.IsNullOrEmpty(strStartDate))
                {
                    // First start: the trial begins now.
                    strStartDate = DateTime.UtcNow.ToString(strDateFormat, CultureInfo.InvariantCulture);
                }
                Clientdatetime = strStartDate;

                DateTime dtStart;
                if (!TryParseDate(strStartDate, out dtStart))
                {
                    // A date that cannot be read does not start a new trial.
                    StatusMessage = strOneYearOldMessage;
                    return strStatusExpired;
                }
                RecordDate(dtStart);

                // A start after today is not a trial.
                if (dtStart >= DateTime.UtcNow.Date.AddDays(1) || DateTime.UtcNow >= dtStart.AddYears(intTrialYears))
                {
                    StatusMessage = strOneYearOldMessage;
                    return strStatusExpired;
                }
                return strStatusTrial;
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                StatusMessage = strOneYearOldMessage;
                return strStatusExpired;
            }
        }

        #endregion

        #region Private

        /// <summary>Reads a date in the format handed back, or in the format of this machine.</summary>
        private bool TryParseDate(string strDate, out DateTime dtDate)
        {
            if (DateTime.TryParseExact(strDate.Trim(), strDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out dtDate))
            {
                return true;
            }
            if (DateTime.TryParse(strDate.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal, out dtDate))
            {
                return true;
            }
            return DateTime.TryParse(strDate.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal, out dtDate);
        }

        /// <summary>Registry key (HKCU) under which the product's trial start is recorded.</summary>
        private string GetRecordKeyPath()
        {
            string strProduct = string.IsNullOrEmpty(strProductForRegistration) ? cCommonFunctions.strProductRegistryName : strProductForRegistration;
            if (string.IsNullOrEmpty(strProduct))
            {
                strProduct = cCommonFunctions.ProductName.Replace(" ", "");
            }
            return cCommonFunctions.strMakerRegistryPath + "\\" + strProduct;
        }

        /// <summary>The trial start recorded on this machine, "" when none is.</summary>
        private string ReadRecordedDate()
        {
            if (!cCommonFunctions.LogAndCheck("ReadRecordedDate", "bs365.cRegistration", "", "")) return "";

            try
            {
                using (RegistryKey objKey = Registry.CurrentUser.OpenSubKey(GetRecordKeyPath()))
                {
                    if (objKey == null) return "";
                    object objValue = objKey.GetValue(strRecordValueName);
                    return objValue == null ? "" : objValue.ToString();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return "";
            }
        }

        /// <summary>
        /// Records the trial start on this machine, so that it is kept where a caller does not
        /// store the date; an earlier recorded start is kept.
        /// </summary>
        private void RecordDate(DateTime dtStart)
        {
            if (!cCommonFunctions.LogAndCheck("RecordDate", "bs365.cRegistration", "", "")) return;

            try
            {
                DateTime dtRecorded;
                string strRecorded = ReadRecordedDate();
                if (!string.IsNullOrEmpty(strRecorded) && TryParseDate(strRecorded, out dtRecorded) && dtRecorded <= dtStart)
                {
                    return;
                }
                using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(GetRecordKeyPath()))
                {
                    objKey.SetValue(strRecordValueName, dtStart.ToString(strDateFormat, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
            }
        }

        #endregion
    }
}
