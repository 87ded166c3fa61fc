/*
 * Converts a raw Outlook item value, passed as dynamic, into a typed result chosen by an
 * ItemDataType, substituting a default when the value is a database null. Numeric types fall back
 * to zero, dates to 4501-01-01, people to "Unknown" and any other type to an empty string. The
 * call is logged first, and when the logging check fails nothing is converted and null is
 * returned.
 */
using System;



using Microsoft.SharePoint.Client;
using System.Windows.Forms;



using System.Net.Mail;

using System.Security.Cryptography.X509Certificates;



namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        #region "SUPPORT"
        private object GetOutlookItemValue(dynamic Input, ItemDataType Type = ItemDataType.String)
        //NOTE:  BE CAREFUL WITH PERCENTAGES! ITS 10%=10, NOT .1
        {
            //write a message in the log file
            if (!bs365.cCommonFunctions.LogAndCheck("GetOutlookItemValue", "cOutlookCode", "", ""))
                return null;


            try
            {


                bs365.cValidationClient valcls = new bs365.cValidationClient();
                object objResult = "";




                //if NULL then we need to enter something based on the type
                if (Type == ItemDataType.Integer)
                {
                    Int32 functionReturnValue =0;
                    // Both tests must pass, so a non-numeric value such as "abc" yields 0 instead
                    // of throwing.
                    if  ( (!(Convert.IsDBNull(Input))) && valcls.IsNumeric(Input) )
                        functionReturnValue = Convert.ToInt32(Input);
                    return functionReturnValue;
                }
                else if (Type == ItemDataType.Double)
                {
                    double functionReturnValue =0;
                    if  ( (!(Convert.IsDBNull(Input))) && valcls.IsNumeric(Input) )
                        functionReturnValue = Convert.ToDouble(Input);
                    return functionReturnValue;
                }
                else if (Type == ItemDataType.Percentage)
                {
                    int functionReturnValue =0;
                    // Unlike the integer and double branches there is no numeric check, so
                    // non-numeric input throws into the catch; an input of 0.25 becomes 25.
                    if ( (!(Convert.IsDBNull(Input))))
                        functionReturnValue = Convert.ToInt16(Convert.ToDecimal(Input) * 100);
                    return functionReturnValue;
                }
                else if (Type == ItemDataType.DateTime)
                {
                    DateTime functionReturnValue = Convert.ToDateTime("4501-01-01");
                    if ((!(Convert.IsDBNull(Input))))
                        functionReturnValue = Convert.ToDateTime(Input);
                    return functionReturnValue;
                }
                else if (Type == ItemDataType.Person)
                {
                    objResult = "Unknown";
                }


                // Reached only for Person and any other type; a non-null input replaces the
                // default with its string form.
                if ((!(Convert.IsDBNull(Input))))

                    objResult = Input.ToString();

                return objResult;
            }

            catch
            {
                // Any conversion failure, including Int16 overflow for large percentages, returns
                // the input unchanged instead of a typed value.
                return Input;
            }

        }






        #endregion

    }
}
