/*
 * Keeps a ticket's mail history. AddReplyMail turns an Outlook item into a cStoredMail and saves
 * it to the database; incoming and outgoing mails are saved only once their ticket post item is
 * found in the ticket folder. CreateOriginalMessageIfNeeded uses HasOriginalMessage to check
 * tblTicketMsgs and adds the original message only when none is stored. BuildTicketMailHistory
 * reads the stored rows back newest first and joins, for each row, a separator from
 * GetEmailSeparatorTemplateHTML and the mail's HTML. Every public method first passes LogAndCheck
 * and turns any exception into an error report and a false or empty result.
 */
using System;
using System.Linq;
using instance = bs365.cControlsInstance;
using functions = bs365.cCommonFunctions;
using System.Diagnostics;
using bs365;
using Microsoft.Office.Interop.Outlook;

namespace LORDEVOCommonCodes
{
    public class cStoredMails
    {
        

        /// <summary>
        /// Returns true only when the mail was saved. Incoming or outgoing mails need their ticket
        /// item to be found; the other types need a non-empty mail or ManualNewTicket set.
        /// </summary>
        public bool AddReplyMail(object Item, string strTicketID, cCommonVariables.StoredMailType sMailType, bool bUseMailOriginalDate, bool ManualNewTicket)
        {
            if (!functions.LogAndCheck("AddReplyMail", "LORDEVOCommonCodes.cStoredmails")) return false;
            try
            {
                bool blnSuccess = false;

                // A SaveMailHistoryInTicketBody setting of 0 turns history storing off, so nothing
                // is saved and the caller gets false.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) == 0)
                {
                    return false;
                }

                if (String.IsNullOrEmpty(strTicketID))
                {
                    return false;
                }


                //Create a stored mail object from the outlook Reply object
                cStoredMail objMail = new cStoredMail();
                // Item is held as dynamic, so the calls below bind at run time to whatever Outlook
                // item was passed in.
                dynamic ouiMail = Item;
                objMail.InitByMail(ouiMail, strTicketID, sMailType, bUseMailOriginalDate);

                // Incoming and outgoing mails are tied to an existing ticket item, which is looked
                // up in the ticket root folder by its Ticket ID property.
                if ((int)sMailType == (int)cCommonVariables.StoredMailType.smtIncoming || sMailType == cCommonVariables.StoredMailType.smtOutgoing)
                {
                    _PostItem App = null;
                    try
                    {
                        // A failed Find is swallowed and leaves App null, so nothing is saved and
                        // the method returns false.
                        App = (_PostItem)cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + objMail.TicketID + "'");
                    }
                    catch { }
                    if (App != null)
                    {
                        if (sMailType == cCommonVariables.StoredMailType.smtIncoming)
                        {
                            App.UnRead = true; //Make ticket unread
                            // The shared MakeTicketUnRead flag records this choice for other code:
                            // true after an incoming mail, false after an outgoing one.
                            cCommonVariables.MakeTicketUnRead = true;
                        }
                        else
                        {
                            cCommonVariables.MakeTicketUnRead = false;
                        }

                        // Attachments are processed against the ticket item before the mail record
                        // is written and before the ticket item is saved.
                        objMail.ProcessAttachments(ouiMail, App);
                        objMail.DBSave();

                        try
                        {
                            // A failed save of the ticket item is ignored, because the mail record
                            // is already stored, and the method still reports success.
                            App.Save();
                        }
                        catch { }

                        blnSuccess = true;
                        // ReleaseComObject returns the remaining reference count, so the loop
                        // repeats until the runtime wrapper holds no more references to the ticket
                        // item.
                        while (System.Runtime.InteropServices.Marshal.ReleaseComObject(App) > 0)
                        {
                        }
                    }
                }
                else
                {
                    // Original messages and user-added notes need no ticket item. An empty mail is
                    // skipped unless ManualNewTicket forces the save.
                    if (!objMail.IsEmpty || ManualNewTicket)
                    {
                        objMail.DBSave();
                        blnSuccess = true;
                    }
                }
                return blnSuccess;
            }
            catch (System.Exception expException)
            {
                // StackTrace(1, true) skips this method's own frame and keeps file and line
                // details for the error report.
                cErrorHandling expErrorHandling = new cErrorHandling(new StackTrace(1, true), expException, false);
                return false;
            }

        }

        public bool HasOriginalMessage(string strTicketID)
        {
            if (!functions.LogAndCheck("HasOriginalMessage", "LORDEVOCommonCodes.cStoredmails")) return false;
            try
            {
                long lngTicketID;
                // Parsing first makes a non-numeric ID return false, and only a number is put into
                // the query text.
                if (!long.TryParse(strTicketID, out lngTicketID))
                {
                    return false;
                }

                // Any row with intMailType 2 for this ticket is enough; only the row count is
                // checked.
                string strSQL = "select * from tblTicketMsgs where intTicketID=" + lngTicketID.ToString() + " and intMailType=2";
                System.Data.DataTable dt = cCommonVariables.objDataLayer.GetLORDEVODataTable(strSQL);
                if (dt.Rows.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (System.Exception expException)
            {
                cErrorHandling expErrorHandling = new cErrorHandling(new StackTrace(1, true), expException, false);
                return false;
            }
        }

        public bool CreateOriginalMessageIfNeeded(object ouiTicket, string strTicketID)
        {
            if (!functions.LogAndCheck("CreateOriginalMessageIfNeeded", "LORDEVOCommonCodes.cStoredmails")) return false;
            try
            {
                bool result = false;
                // A true result means the ticket already had its original message or has one now;
                // a false from AddReplyMail is passed straight through.
                if (!HasOriginalMessage(strTicketID))
                {
                    result=AddReplyMail(ouiTicket, strTicketID, cCommonVariables.StoredMailType.smtOriginalMessage, false, false);
                }
                else
                {
                    result = true;
                }


                return result;
            }
            catch (System.Exception expException)
            {
                cErrorHandling expErrorHandling = new cErrorHandling(new StackTrace(1, true), expException, false);
                return false;
            }
        }

        public string BuildTicketMailHistory(string strTicketID)
        {
            if (!functions.LogAndCheck("BuildTicketMailHistory", "LORDEVOCommonCodes.cStoredmails")) return "";
            try
            {
                cHTMLProcessor objProcessor = new cHTMLProcessor();

                System.Data.DataTable dtMails = null;
                // A null or empty ID skips the query, so the result is only the leading <BR>. A
                // non-numeric ID returns an empty string instead.
                if (!String.IsNullOrEmpty(strTicketID)){
                    long lngTicketID;
                    if (!long.TryParse(strTicketID, out lngTicketID))
                    {
                        return "";
                    }
                    // Rows come newest first, so the history reads from the latest message down.
                    dtMails = cCommonVariables.objDataLayer.GetLORDEVODataTable("select * from tblTicketMsgs where intTicketID=" + lngTicketID.ToString() + " order by dteMsgDate desc");
                }
            
                cStoredMail objMail;

                string strResult = "";

                if (dtMails != null)
                {
                    foreach (System.Data.DataRow dr in dtMails.Rows)
                    {
                        objMail = new cStoredMail();

                        // If one row fails to load, the whole history is discarded and an empty
                        // string is returned rather than a partial history.
                        if (objMail.LoadFromDataRow(dr))
                        {
                            //Add separator then mail to the append html object
                            objProcessor.AddHTMLAfter(GetEmailSeparatorTemplateHTML(objMail));
                            objProcessor.AddHTMLAfter(objMail.HTML);
                        }
                        else
                        {
                            return "";
                        }
                    }
                }

                //Add a <BR> at the start before mails will start 
                objProcessor.AddHTMLBefore("<BR>");


                //Send the processed HTML back to the function caller
                strResult = objProcessor.HTML;
                return strResult;
            }
            catch (System.Exception expException)
            {
                cErrorHandling expErrorHandling = new cErrorHandling(new StackTrace(1, true), expException, false);
                return "";
            }
        }

        public string GetEmailSeparatorTemplateHTML(cStoredMail objStoreEmail)
        {
            if (!functions.LogAndCheck("GetEmailSeparatorTemplateHTML", "LORDEVOCommonCodes.cStoredmails")) return "";
            try
            {
                string strTemplate = "";

                // Each mail type picks its own header lines. An unknown type leaves the template
                // empty, so the result is only the empty span wrapper.
                switch (objStoreEmail.MailType)
	            {
                    case cCommonVariables.StoredMailType.smtIncoming :
                        strTemplate =  "<hr>" + cCommonVariables.objLang.LNGMESSAGERECEIVED + "<BR>" + cCommonVariables.objLang.LNGFROM + ": [FROM]<BR>" + cCommonVariables.objLang.LNGTO + ": [TO]<BR>" + cCommonVariables.objLang.LNGSUBJECT + ": [SUBJECT]<BR>" + cCommonVariables.objLang.LNGDATE + ": [DATE]<hr>";
                        // All mail fields are HTML-encoded because they are placed inside HTML
                        // markup. For example, a subject of "a<b" becomes "a&lt;b".
                        strTemplate = strTemplate.Replace("[SUBJECT]", System.Net.WebUtility.HtmlEncode(objStoreEmail.Subject));
                        strTemplate = strTemplate.Replace("[TO]", System.Net.WebUtility.HtmlEncode(objStoreEmail.MailTo));
                        break;
                    case cCommonVariables.StoredMailType.smtUserAdded:
                        strTemplate = "<hr>" + cCommonVariables.objLang.LNGNOTEADDED + "<BR>" + cCommonVariables.objLang.LNGFROM + ": [FROM]<BR>" + cCommonVariables.objLang.LNGDATE + ": [DATE]<hr>";
                        break;
                    case cCommonVariables.StoredMailType.smtOriginalMessage:
                        strTemplate = "<hr>" + cCommonVariables.objLang.LNGORIGINALMESSAGE + "<BR>" + cCommonVariables.objLang.LNGFROM + ": [FROM]<BR>" + cCommonVariables.objLang.LNGSUBJECT + ": [SUBJECT]<BR>" + cCommonVariables.objLang.LNGDATE + ": [DATE]<hr>";
                        strTemplate = strTemplate.Replace("[SUBJECT]", System.Net.WebUtility.HtmlEncode(objStoreEmail.Subject));
                        strTemplate = strTemplate.Replace("[TO]", System.Net.WebUtility.HtmlEncode(objStoreEmail.MailTo));
                        break;
                    case cCommonVariables.StoredMailType.smtOutgoing:
                        strTemplate = "<hr>" + cCommonVariables.objLang.LNGMESSAGESENT + "<BR>" + cCommonVariables.objLang.LNGTO + ": [TO]<BR>" + cCommonVariables.objLang.LNGSUBJECT + ": [SUBJECT]<BR>" + cCommonVariables.objLang.LNGDATE + ": [DATE]<hr>";
                        strTemplate = strTemplate.Replace("[SUBJECT]", System.Net.WebUtility.HtmlEncode(objStoreEmail.Subject));
                        strTemplate = strTemplate.Replace("[TO]", System.Net.WebUtility.HtmlEncode(objStoreEmail.MailTo));
                        break;
                    default:
	                    break;
	            }

                // [FROM] is filled after the switch because every template that contains it takes
                // the same value.
                strTemplate=strTemplate.Replace("[FROM]",System.Net.WebUtility.HtmlEncode(objStoreEmail.MailFrom));

                // When the setting is false, the stored Created time is shown; otherwise
                // EmailReceived is shown. Both are printed as the current culture's short date
                // followed by its long time.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("Show email received time in ticket", cCommonVariables.PropertyDataType.dtBoolean) == false)
                {
                    strTemplate = strTemplate.Replace("[DATE]", objStoreEmail.Created.ToShortDateString() + " " + objStoreEmail.Created.ToLongTimeString());
                }
                else
                {
                    strTemplate = strTemplate.Replace("[DATE]", objStoreEmail.EmailReceived.ToShortDateString() + " " + objStoreEmail.EmailReceived.ToLongTimeString());
                }

                strTemplate = "<span id=\"mailtemplateseparator\">" + strTemplate + "</span>";
                return strTemplate;
            }
            catch (System.Exception expException)
            {
                cErrorHandling expErrorHandling = new cErrorHandling(new StackTrace(1, true), expException, false);
                return "";
            }



        }
    }
}
