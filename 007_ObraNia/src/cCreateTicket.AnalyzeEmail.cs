/*
 * Fills an Outlook post item that serves as a ticket from a source item (mail, appointment, task
 * or meeting). Caller details come from the sender, and any gaps are filled from the common caller
 * settings, first by full name and then by email address. Each value is written to the ticket as a
 * user property. The body is built from a configurable HTML template with placeholder tokens. The
 * ticket is saved at the end, and any exception is handed to the error-handling object instead of
 * being rethrown.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObraNia
{
    public partial class cCreateTicket
    {
        /// <summary>
        /// Creates a new ticket from an email
        /// </summary>
        /// <param name="ouiEmail">Email</param>
        /// <param name="ouiTicket">Ticket</param>
        /// <param name="blnDisplay">Not used</param>
        public void AnalyzeEmail(object ouiEmail, _PostItem ouiTicket, Boolean blnDisplay)
        {
            // When LogAndCheck returns false, the method returns before the ticket is touched.
            if (!bs365.cCommonFunctions.LogAndCheck("AnalyzeEmail", "LORDEVOSyncLoader.cCreateTicket", "", "")) return;
            try
            {
                dynamic objEmail;
                string strEmail;
                string strFullName;
                string strBody;
                string strSubject;
                string strTelephone = "";
                string strCategory;

                bs365.cRedemption objRedemption = new bs365.cRedemption();
                bs365.cOutlookCode objOutCode = new bs365.cOutlookCode();

                // The wrapped item is used for Sender, HTMLBody, Body and RTF conversion.
                // BodyFormat, Subject and Importance are read from the raw ouiEmail instead.
                objEmail = objRedemption.GetSafeItem(ouiEmail);
                bs365.cUser currentUserDetails = objRedemption.GetOutlookUserDetails(objEmail.Sender);

                strEmail = currentUserDetails.Email;
                strFullName = currentUserDetails.FullName;
                strTelephone = currentUserDetails.Telephone;
                strCategory = currentUserDetails.Category;

                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Caller name", strFullName, OlUserPropertyType.olText);
                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Caller email", strEmail, OlUserPropertyType.olText);


                // Technician and comment are looked up by name here, but category and telephone
                // are looked up by name only if the sender details left them empty. Anything still
                // empty is then tried by email. For example, if both sender details and name
                // lookup give no telephone, GetDefaultPhoneFromCallerEmail decides it.
                string tech = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultTechnicianName(strFullName);
                string comment = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultComment(strFullName);

                if (string.IsNullOrEmpty(strCategory))
                {
                    strCategory = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultCategory(strFullName);
                }

                if (string.IsNullOrEmpty(strTelephone))
                {
                    strTelephone = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultTelephone(strFullName);
                }

                if (string.IsNullOrEmpty(tech))
                {
                    tech = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultTechnicianNameFromCallerEmail(strEmail);
                }

                if (string.IsNullOrEmpty(comment))
                {
                    comment = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetCommentFromCallerEmail(strEmail);
                }

                if (string.IsNullOrEmpty(strCategory))
                {
                    strCategory = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultCategoryFromCallerEmail(strEmail);
                }

                if (string.IsNullOrEmpty(strTelephone))
                {
                    strTelephone = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.GetDefaultPhoneFromCallerEmail(strEmail);
                }

                // Null results are turned into empty strings before each property is written, so
                // every caller property is set even when no lookup found a value.
                if (string.IsNullOrEmpty(tech))
                {
                    tech = "";
                }

                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Responsible", tech, OlUserPropertyType.olText);

                if (string.IsNullOrEmpty(comment))
                {
                    comment = "";
                }

                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Caller comment", comment, OlUserPropertyType.olText);

                if (string.IsNullOrEmpty(strCategory))
                {
                    strCategory = "";
                }

                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Caller category", strCategory, OlUserPropertyType.olText);

                if (string.IsNullOrEmpty(strTelephone))
                {
                    strTelephone = "";
                }

                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Caller phone", strTelephone, OlUserPropertyType.olText);

                // Ticket Status and Problem Type are always reset to empty on a new ticket.
                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Ticket Status", "", OlUserPropertyType.olText);
                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Problem Type", "", OlUserPropertyType.olText);

                // set body
                bs365.cRTFtoHTML objRTFtoHTML = new bs365.cRTFtoHTML();
                try
                {
                    // Appointments, tasks and meetings always go through RTF-to-HTML conversion.
                    // Other items take this path only when their BodyFormat equals
                    // olFormatRichText, compared as an int because the value comes through
                    // dynamic.
                    if (ouiEmail is _AppointmentItem || ouiEmail is _TaskItem || ouiEmail is _MeetingItem)
                    {
                        strBody = objRTFtoHTML.GetHTMLBodyfromRTFEmail(objEmail);
                    }
                    else if (((dynamic)ouiEmail).BodyFormat == Convert.ToInt32(OlBodyFormat.olFormatRichText))
                    {
                        strBody = objRTFtoHTML.GetHTMLBodyfromRTFEmail(objEmail);
                    }
                    else
                    {
                        strBody = objEmail.HTMLBody;
                        if (string.IsNullOrEmpty(strBody))
                        {
                            strBody = objEmail.Body;
                            if (string.IsNullOrEmpty(strBody))
                            {
                                strBody = "";
                            }
                            // The plain-text fallback only runs when HTMLBody is empty. Each
                            // Environment.NewLine becomes <BR>, so "a" + NewLine + "b" becomes
                            // "a<BR>b" and keeps its line breaks inside the HTML template.
                            strBody = strBody.Replace(Environment.NewLine, "<BR>");
                        }
                    }
                }
                catch
                {
                    // If any step of the body extraction throws, only HTMLBody is tried. There is
                    // no plain-text fallback here.
                    strBody = objEmail.HTMLBody;
                    if (string.IsNullOrEmpty(strBody))
                    {
                        strBody = "";
                    }
                }

                // Curly braces become parentheses, so "Order {12}" becomes "Order (12)". This
                // cleaned subject feeds both the template and the ticket subject.
                strSubject = ((dynamic)ouiEmail).Subject;
                strSubject = strSubject.Replace("{", "(");
                strSubject = strSubject.Replace("}", ")");

                string strHTMLBodyTemplate;

                // The template is stored in the settings as an encrypted binary value. After
                // trimming, an empty template falls back to the built-in default.
                strHTMLBodyTemplate = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("NewHTML", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.EncryptedBinary);
                strHTMLBodyTemplate = strHTMLBodyTemplate.Trim();

                if (string.IsNullOrEmpty(strHTMLBodyTemplate))
                {
                    strHTMLBodyTemplate = LORDEVOCommonCodes.cHTMLCreator.DefaultNewHTML();
                }

                // The other placeholders are substituted before [BODY]. Tokens inside the subject
                // or caller name can therefore be replaced by later steps, but tokens inside the
                // body text are never replaced.
                strHTMLBodyTemplate = strHTMLBodyTemplate.Replace("[BLANK]", "<br>");
                strHTMLBodyTemplate = strHTMLBodyTemplate.Replace("[SUBJECT]", strSubject);
                strHTMLBodyTemplate = strHTMLBodyTemplate.Replace("[CALLERNAME]", strFullName);
                strHTMLBodyTemplate = strHTMLBodyTemplate.Replace("[CALLEREMAIL]", strEmail);
                strHTMLBodyTemplate = strHTMLBodyTemplate.Replace("[CALLERCATEGORY]", strCategory);

                // With an empty body, the template is not applied and the ticket keeps its
                // existing body and format.
                if (!(string.IsNullOrEmpty(strBody)))
                {
                    ouiTicket.BodyFormat = OlBodyFormat.olFormatHTML;
                    // Empty <o:p></o:p> paragraph markers are removed before the body is inserted.
                    strBody = strBody.Replace("<o:p></o:p>", "");
                    ouiTicket.HTMLBody = strHTMLBodyTemplate.Replace("[BODY]", strBody);
                }

                try
                {

                    // For RTF sources the ticket is saved before and after the inline-image step.
                    // Failures in this block are ignored, so subject, importance and due date are
                    // still set.
                    if (((dynamic)ouiEmail).BodyFormat == Convert.ToInt32(OlBodyFormat.olFormatRichText))
                    {
                        ouiTicket.Save();
                        objRTFtoHTML.ChangeHTMLImageTOInlineImage(ouiTicket,true);
                        ouiTicket.Save();
                    }
                }
                catch
                {
                }

                // An empty subject leaves the ticket's current subject in place.
                if (!string.IsNullOrEmpty(strSubject))
                {
                    ouiTicket.Subject = strSubject;
                }


                // The source item's importance value is cast directly to OlImportance.
                ouiTicket.Importance = (OlImportance)((dynamic)ouiEmail).Importance;
                // Date due is set to the moment of creation.
                objOutCode.setOutlookItemUserPrperty(ouiTicket, "Date due", DateTime.Now, OlUserPropertyType.olDateTime);

                // The wrapped item is released before the final save. objEmail must not be used
                // after this line.
                if (objEmail != null)
                {
                    Marshal.ReleaseComObject(objEmail);
                }
                ouiTicket.Save();

                String strCallerPhone = "";
                strCallerPhone = objOutCode.getOutlookItemUserPropety(ouiTicket, "Caller phone", "", OlUserPropertyType.olText);




            }
            catch (Exception err)
            {
                // Errors are handed to cErrorHandling with a stack trace that skips this frame.
                // Nothing is rethrown, so the caller sees a normal return even when the ticket is
                // only partly filled.
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }

        }

    }
}
