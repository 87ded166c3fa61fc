/*
 * Seeds three example FAQ entries, but only when the FAQ dictionary in the shared settings is null
 * or empty. Each entry pairs a title with a full HTML body. It is handed to the data layer through
 * AddEditFAQ and then added to objFAQs.DicList under its title. Any exception goes to
 * cErrorHandling and is not rethrown, so the caller gets no sign that seeding stopped partway.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;

namespace LORDEVOExampleDataLoader
{
    class cExampleFAQ
    {
        /// <summary>
        /// ⚫Purpose:      This function will create three FAQs messages
        /// </summary>
        public void AddFAQExample()
        {
            // When LogAndCheck returns false the method returns at once and nothing is seeded.
            if (!cCommonFunctions.LogAndCheck("AddFAQExample", "LORDEVOExampleDataLoader.cExampleFAQ", "", "")) return;
            try
            {
                var strTitle = new string[3];
                var strBodies = new string[3];
                var strBody = "";

                // A set that already holds any FAQ blocks all three, so calling this again after
                // seeding adds nothing.
                if (cCommonVariables.objCommonSettings.objFAQs.DicList == null || cCommonVariables.objCommonSettings.objFAQs.DicList.Count == 0)
                {
                    cFAQ objFAQ;
                    var objFqqList = new cFAQs();
                    // Titles also serve as dictionary keys below, so the three must stay distinct;
                    // a repeated title would still reach the data layer but be skipped in memory.
                    strTitle[0] = "FAQ Message #1";
                    strBody = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD>";
                    strBody = strBody + "<BODY><P>Here is simple&nbsp;example FAQ message.</P></BODY></HTML>";
                    strBodies[0] = strBody;
                    strBody = "";

                    strTitle[1] = "FAQ Message #2";
                    strBody = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD>";
                    strBody = strBody + "<BODY><UL><LI>Here you can use <EM>advanced formatting</EM> options</LI><LI>You can insert links here ";
                    strBody = strBody + "(for example&nbsp;<A href=\"https://www.sample-vendor.example/\">www.sample-vendor.example/</A>)</LI></UL></BODY></HTML>";
                    strBodies[1] = strBody;
                    strBody = "";

                    strTitle[2] = "FAQ Message #3";
                    strBody = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD><BODY>";
                    strBody = strBody + "<TABLE border=2><TBODY><TR><TD>Also you can use raw HTML.</TD><TD>Tables, <FONT color=red>colors</FONT>,";
                    strBody = strBody + "<FONT size=-2> fonts</FONT> and etc. You can customize everything.</TD></TR></TBODY></TABLE></BODY></HTML>";
                    strBodies[2] = strBody;
                    strBody = "";

                    objFAQ = null;
                    objFAQ = new cFAQ();
                    objFAQ.TemplateTitle = strTitle[0];
                    objFAQ.TemplateBody = strBodies[0];

                    // The data layer call comes before the in-memory add, so if it throws, the
                    // catch ends the method and this FAQ and the ones after it are added to
                    // neither.
                    cCommonVariables.objDataLayer.AddEditFAQ(objFAQ);
                    if (cCommonVariables.objCommonSettings.objFAQs == null || cCommonVariables.objCommonSettings.objFAQs.DicList == null)
                    {
                        cCommonVariables.objCommonSettings.objFAQs = new cFAQs();
                    }

                    // ContainsKey guards Add, which would throw on a duplicate title and end the
                    // seeding through the catch.
                    if (!cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(objFAQ.TemplateTitle))
                    {
                        cCommonVariables.objCommonSettings.objFAQs.DicList.Add(objFAQ.TemplateTitle, objFAQ);
                    }

                    objFAQ = new cFAQ();
                    objFAQ.TemplateTitle = strTitle[1];
                    objFAQ.TemplateBody = strBodies[1];

                    cCommonVariables.objDataLayer.AddEditFAQ(objFAQ);

                    if (!cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(objFAQ.TemplateTitle))
                    {
                        cCommonVariables.objCommonSettings.objFAQs.DicList.Add(objFAQ.TemplateTitle, objFAQ);
                    }

                    objFAQ = new cFAQ();
                    objFAQ.TemplateTitle = strTitle[2];
                    objFAQ.TemplateBody = strBodies[2];

                    cCommonVariables.objDataLayer.AddEditFAQ(objFAQ);

                    if (!cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(objFAQ.TemplateTitle))
                    {
                        cCommonVariables.objCommonSettings.objFAQs.DicList.Add(objFAQ.TemplateTitle, objFAQ);
                    }
                }
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips this method's own frame and keeps file and line
                // details; the exception is not rethrown, so the method returns normally.
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
