using System;
using System.Diagnostics;
using System.Globalization;

namespace bs365
{
    /// <summary>
    /// Checks of user input. (The licence key checks are in Licence/cValidationClient.Licence.cs.)
    /// </summary>
    public partial class cValidationClient
    {
        #region Input checks

        /// <summary>
        /// True when the value is a number, or a text that is one (a point as decimal sign, or
        /// the local one).
        /// </summary>
        public bool IsNumeric(object objValue)
        {
            if (!cCommonFunctions.LogAndCheck("IsNumeric", "bs365.cValidationClient")) return false;
            try
            {
                if (objValue == null || objValue == DBNull.Value) return false;
                if (objValue is sbyte || objValue is byte || objValue is short || objValue is ushort || objValue is int || objValue is uint
                    || objValue is long || objValue is ulong || objValue is float || objValue is double || objValue is decimal) return true;
                string strValue = Convert.ToString(objValue, CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(strValue)) return false;
                double dblValue;
                return double.TryParse(strValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dblValue)
                    || double.TryParse(strValue.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion
    }
}
