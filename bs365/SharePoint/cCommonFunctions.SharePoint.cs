using System;
using System.Globalization;

namespace bs365
{
    /// <summary>SharePoint members of the common functions.</summary>
    public static partial class cCommonFunctions
    {
        #region SharePoint

        /// <summary>
        /// A date as SharePoint takes it in a date column: ISO 8601 in UTC, e.g.
        /// 2024-03-01T08:30:00Z for 09:30 local time in Central Europe.
        /// </summary>
        public static string ConvertToSharePointFriendlyDate(DateTime dtDate)
        {
            if (!LogAndCheck("ConvertToSharePointFriendlyDate", "bs365.cCommonFunctions", "", "")) return "";
            try
            {
                DateTime dtUtc = dtDate.Kind == DateTimeKind.Utc ? dtDate : DateTime.SpecifyKind(dtDate, DateTimeKind.Local).ToUniversalTime();
                return dtUtc.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion
    }
}
