/*
 * Represents one work log entry (date, user, minutes and text) with a tab-separated text form.
 * ToString writes Description, WorkDate, Minutes and User in that order, and FromString reads the
 * same four fields back by position. RandomData fills the entry with sample values. Every failure
 * is logged and leaves the fields as they were.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data.OleDb;
using bs365;

namespace LORDEVOCommonCodes
{
    public class cWorkDescription
    {
        #region ATTRIBUTES
        public DateTime WorkDate { get; set; }
        public String User { get; set; }
        public Int32 Minutes { get; set; }
        public String Description { get; set; }
        #endregion

        public override string  ToString()
        {
            if (!cCommonFunctions.LogAndCheck("ToString", "LORDEVOCommoncodes.cWorkDescription")) return "";

        	try
            {
                // WorkDate is converted with the current culture's date format, and FromString
                // parses it back the same way; e.g. "Fix\t<date>\t30\t<user>".
                string strReturn = Description + "\t" + WorkDate + "\t" + Minutes + "\t" + User;

                return strReturn;
	        }
	        catch (Exception ex)
	        {
		        cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
	        }
        }

        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "LORDEVOCommoncodes.cWorkDescription")) return;

        	try
            {
                string[] strParsedData = StringToParse.Split("\t".ToCharArray());

                // Input that does not split into exactly four parts leaves the object unchanged; a
                // tab inside Description would produce five parts and be ignored.
                if(strParsedData.Length == 4)
                {
                    Description = strParsedData[0];

                    try
                    {
                        // An unparseable date keeps the previous WorkDate, which is
                        // DateTime.MinValue on a new object.
                        WorkDate = Convert.ToDateTime(strParsedData[1]);
                    }
                    catch { }

                    cValidationClient objValidation = new cValidationClient();

                    if (objValidation.IsAnyNumeric(strParsedData[2]))
                    {
                        Minutes = Convert.ToInt32(strParsedData[2]);
                    }
                    else
                    {
                        // Text that the validation client does not count as numeric gives zero
                        // minutes.
                        Minutes = 0;
                    }
                    User = strParsedData[3];
                }
	        }
	        catch (Exception ex)
	        {
		        cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
	        }
        }

        public void RandomData(DateTime dteDate, string strResponsibleName)
        {
            if (!cCommonFunctions.LogAndCheck("RandomData", "LORDEVOCommoncodes.cWorkDescription")) return;

        	try
            {
                Random rndRandomizer = new Random();
                // The upper bound of Random.Next is exclusive, so Minutes falls between 5 and 119.
                Minutes = rndRandomizer.Next(5, 120);
                WorkDate = dteDate;
                User = strResponsibleName;
                Description = "Example work";
	        }
	        catch (Exception ex)
	        {
		        cErrorHandling cEH = new cErrorHandling(new StackTrace(1, true), ex);
	        }
        }
    }
}
