/*
 * Fills a caller's properties, including the inherited ones, from one delimited text record.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Text.RegularExpressions;

using bs365;

namespace LORDEVOCommonCodes
{
    public class cCaller : cUser
    {
        public string Responsible { get; set; }

        public bool AutoEmail { get; set; }
        
        /// <summary>
        /// Splits on "@~@" when the text contains it, otherwise on ";". A record with no separator
        /// leaves the caller unchanged. One with separators but fewer than eight fields, or a
        /// non-numeric ID or flag, throws at that point and is logged, leaving the fields before it
        /// already assigned.
        /// </summary>
        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "LORDEVOCommonCodes.cCaller", "", "")) return;
            try
            {
                string[] sp;
                if (StringToParse.Contains("@~@"))
                {
                    sp = Regex.Split(StringToParse, "@~@");
                }
                else
                {
                    sp = Regex.Split(StringToParse, ";");
                }
                if (sp.Length > 1)
                {
                    FullName = sp[0];
                    Telephone = sp[1];
                    Email = sp[2];
                    Category = sp[3];
                    ID = Convert.ToInt64(sp[4]);
                    Comment = sp[5];
                    Responsible = sp[6];
                    int intAutoEmail = Convert.ToInt32(sp[7]);
                    // The stored flag is inverted: 0 sets AutoEmail true, any other number false.
                    if (intAutoEmail == 0)
                    {
                        AutoEmail = true;
                    }
                    else
                    {
                        AutoEmail = false;
                    }
                }
                
            }
            catch (Exception e)
            {
                cErrorHandling obj = new cErrorHandling(new StackTrace(1, true), e, false);
            }
        }
    }
}
