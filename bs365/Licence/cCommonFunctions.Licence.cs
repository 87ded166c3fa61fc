using System;

namespace bs365
{
    /// <summary>
    /// Licence members of the common functions: the registration status and its text form.
    /// </summary>
    public static partial class cCommonFunctions
    {
        #region Registration

        /// <summary>
        /// Status of the licence. Several names stand for one status, as the programs name it
        /// differently: a running trial, an ended trial or registration, a valid key.
        /// </summary>
        public enum RegStatus
        {
            NoSetting = 0,
            Trial = 1,
            trial = 1,
            Expired = 2,
            regExpired = 2,
            ExperationPeriodended = 2,
            Evaluation = 2,
            licensed = 3,
            Paid = 3,
            ValidRegistered = 3,
            Premium = 4,
            NotAuthenticated = 5,
            RegExpiredorNotValid = 5
        }

        /// <summary>
        /// Name under which a product keeps its registration (trial start) on this machine; the
        /// programs set it before they check the registration. Empty: the product name is used.
        /// </summary>
        public static string strProductRegistryName = "";

        /// <summary>
        /// Turns the status text (as GetRegStatus returns it or as RegStatus.ToString() wrote it)
        /// back into the status. A text that names no status reads as expired.
        /// </summary>
        public static RegStatus RegStatusStringtoObject(string strRegStatus)
        {
            if (!LogAndCheck("RegStatusStringtoObject", "bs365.cCommonFunctions", "", "")) return RegStatus.Expired;

            try
            {
                if (string.IsNullOrEmpty(strRegStatus))
                {
                    return RegStatus.Expired;
                }
                string strName = strRegStatus.Trim();
                foreach (string strEnumName in Enum.GetNames(typeof(RegStatus)))
                {
                    if (string.Equals(strEnumName, strName, StringComparison.OrdinalIgnoreCase))
                    {
                        return (RegStatus)Enum.Parse(typeof(RegStatus), strEnumName);
                    }
                }
                return RegStatus.Expired;
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return RegStatus.Expired;
            }
        }

        #endregion
    }
}
