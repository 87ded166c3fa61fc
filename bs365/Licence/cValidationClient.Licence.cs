using System;
using System.Text;
using System.Text.RegularExpressions;
using LicenceServer;

namespace bs365
{
    /// <summary>
    /// Checks of user input and of licence keys. The key itself is only judged by the licence
    /// server; here its form is checked and it is sent there with the e-mail address.
    /// </summary>
    public partial class cValidationClient
    {
        #region Declarations

        /// <summary>Result of a key check at the licence server.</summary>
        public enum KeyCheckResult
        {
            Refused = 0,
            Accepted = 1,
            NoConnection = 2
        }

        #endregion

        #region Input checks

        /// <summary>
        /// True when the text is a whole number of any length: digits only, surrounding spaces
        /// ignored.
        /// </summary>
        public bool IsAnyNumeric(string strValue)
        {
            if (!cCommonFunctions.LogAndCheck("IsAnyNumeric", "bs365.cValidationClient", "", "")) return false;

            try
            {
                if (strValue == null) return false;
                string strTrimmed = strValue.Trim();
                if (strTrimmed.Length == 0) return false;
                foreach (char chrValue in strTrimmed)
                {
                    if (chrValue < '0' || chrValue > '9') return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return false;
            }
        }

        /// <summary>True when the text has the form of an e-mail address (name@domain.tld).</summary>
        public bool IsValidEmail(string strEmail)
        {
            if (!cCommonFunctions.LogAndCheck("IsValidEmail", "bs365.cValidationClient", "", "")) return false;

            try
            {
                if (string.IsNullOrEmpty(strEmail)) return false;
                return Regex.IsMatch(strEmail.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return false;
            }
        }

        #endregion

        #region Licence key

        /// <summary>
        /// Builds the pattern of a key from the format text the key form shows, for example
        /// "(Format: XXX-XXXX-XXXX-XXXX-XXXX-XXXX)": each X stands for a letter or digit, the
        /// dashes stay.
        /// </summary>
        public string GetKeyPattern(string strKeyFormat)
        {
            if (!cCommonFunctions.LogAndCheck("GetKeyPattern", "bs365.cValidationClient", "", "")) return "";

            try
            {
                if (string.IsNullOrEmpty(strKeyFormat)) return "";
                Match objMatch = Regex.Match(strKeyFormat, @"X+(-X+)*");
                if (!objMatch.Success) return "";
                StringBuilder sbPattern = new StringBuilder("^");
                foreach (string strGroup in objMatch.Value.Split('-'))
                {
                    if (sbPattern.Length > 1) sbPattern.Append('-');
                    sbPattern.Append("[A-Za-z0-9]{").Append(strGroup.Length).Append('}');
                }
                sbPattern.Append('$');
                return sbPattern.ToString();
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return "";
            }
        }

        /// <summary>True when the key has the form the format text shows.</summary>
        public bool IsValidKeyFormat(string strKey, string strKeyFormat)
        {
            if (!cCommonFunctions.LogAndCheck("IsValidKeyFormat", "bs365.cValidationClient", "", "")) return false;

            try
            {
                if (string.IsNullOrEmpty(strKey)) return false;
                string strPattern = GetKeyPattern(strKeyFormat);
                if (string.IsNullOrEmpty(strPattern)) return false;
                return Regex.IsMatch(strKey.Trim(), strPattern);
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends the key and the e-mail address to the licence server and hands back its answer.
        /// A server that cannot be reached gives NoConnection.
        /// </summary>
        public KeyCheckResult ValidateKey(string strProduct, string strKey, string strEmail, string strProductForRegistration)
        {
            if (!cCommonFunctions.LogAndCheck("ValidateKey", "bs365.cValidationClient", "", "")) return KeyCheckResult.Refused;

            KeyCheckAnswer objAnswer;
            try
            {
                cLicenceServer objServer = new cLicenceServer();
                objAnswer = objServer.CheckKey(strProduct, strKey.Trim(), strEmail.Trim(), strProductForRegistration);
            }
            catch (Exception ex)
            {
                new cErrorHandling(ex);
                return KeyCheckResult.NoConnection;
            }

            if (objAnswer == KeyCheckAnswer.Accepted)
            {
                return KeyCheckResult.Accepted;
            }
            return KeyCheckResult.Refused;
        }

        #endregion
    }
}
