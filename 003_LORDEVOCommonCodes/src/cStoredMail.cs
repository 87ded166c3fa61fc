/*
 * Holds one message stored against a ticket: its ID, ticket ID, sender, recipient, subject, HTML
 * body, type and dates. The object is filled from one of three sources: a cTicket (InitByTicket),
 * an Outlook or Redemption item (InitByMail), or a database row (LoadByID, which hands the first
 * matching row to LoadFromDataRow). DBSave writes it through the data layer, but skips the write
 * when a row for the same ticket already has the same body and type. For mail types other than the
 * original message, InitByMail trims the body: HTML goes through ExtractDataFromHTML and
 * ExcludeAllAfterElement with MSHTML, and text goes through ExtractDataFromText.
 * ProcessAttachments appends to the current body, so it runs after an Init call, and before DBSave
 * if those lines are to be saved. Each method is gated by cCommonFunctions.LogAndCheck, and every
 * exception is handed to cErrorHandling rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using bs365;
using Microsoft.Office.Interop.Outlook;
using mshtml;
using Redemption;
using Exception = System.Exception;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// This mail will be stored if web service is using Add Note and Stored Mail and Concat Mail is selected
    /// </summary>
    public class cStoredMail
    {
        /// <summary>
        /// Stays 0 until LoadFromDataRow reads a row or DBSave takes the ID returned by the data
        /// layer.
        /// </summary>
        private long lId;
        /// <summary>
        /// Kept as a string; DBSave runs its duplicate check only when this parses as a long.
        /// </summary>
        private string strTicketID;
        private DateTime dteCreated;
        private string strFrom;
        private string strTo;
        private string strSubject;
        private string strHTMLBody;
        private DateTime dteMailReceived;
        /// <summary>
        /// Decides whether InitByMail trims the body, where From and To come from, and whether the
        /// creation date is the current time.
        /// </summary>
        private cCommonVariables.StoredMailType myType;
        /// <summary>
        /// Set true only by InitByMail, for an incoming mail that took the HTML branch; nothing in
        /// this class resets it.
        /// </summary>
        public bool MakeTicketunRead;

        /// <summary>
        /// Initialize
        /// </summary>
        public cStoredMail()
        {
            // An ID of 0 marks a mail not yet saved; the strings stay null and the dates stay at
            // year 1 until an Init or Load call.
            lId = 0;
        }

        /// <summary>
        /// Stored Mail ID
        /// </summary>
        public long ID
        {
            get { return lId; }
            set { lId = value; }
        }

        /// <summary>
        /// Message HTML
        /// </summary>
        public string HTML
        {
            get { return strHTMLBody; }
            set { strHTMLBody = value; }
        }

        /// <summary>
        /// LTicket ID
        /// </summary>
        public string TicketID
        {
            get { return strTicketID; }
            set { strTicketID = value; }
        }

        /// <summary>
        /// Message SUbject
        /// </summary>
        public string Subject
        {
            get { return strSubject; }
            set { strSubject = value; }
        }

        /// <summary>
        /// Mail from
        /// </summary>
        public string MailFrom
        {
            get { return strFrom; }
            set { strFrom = value; }
        }

        /// <summary>
        /// Mail to
        /// </summary>
        public string MailTo
        {
            get { return strTo; }
            set { strTo = value; }
        }

        /// <summary>
        /// Message Created
        /// </summary>
        public DateTime Created
        {
            get { return dteCreated; }
            set { dteCreated = value; }
        }

        /// <summary>
        /// Mail type
        /// </summary>
        public cCommonVariables.StoredMailType MailType
        {
            get { return myType; }
            set { myType = value; }
        }

        /// <summary>
        /// Is HTML Body empty
        /// </summary>
        public bool IsEmpty
        {
            // Worked out again on every read; a body that is still null makes IsHTMLEmpty throw
            // internally, so this returns false.
            get { return IsHTMLEmpty(strHTMLBody); }
        }

        /// <summary>
        /// Date Mail Received
        /// </summary>
        public DateTime EmailReceived
        {
            get { return dteMailReceived; }
            set { dteMailReceived = value; }
        }

        /// <summary>
        /// Init the class by ticket
        /// This mail is the actual message in the ticket
        /// </summary>
        /// <param name="objTicket">Ticket</param>
        public void InitByTicket(cTicket objTicket)
        {
            // When the check fails, every field keeps its previous value.
            if (!cCommonFunctions.LogAndCheck("InitByTicket", "LORDEVOCommoncodes.cStoredMail")) return;
            try
            {
                strTicketID = objTicket.TicketID;
                strSubject = objTicket.Subject;
                // The ticket's own description is stored as the original message.
                myType = cCommonVariables.StoredMailType.smtOriginalMessage;
                if (!string.IsNullOrEmpty(objTicket.HTMLDescription))
                {
                    strHTMLBody = objTicket.HTMLDescription;
                }
                else
                {
                    // A plain-text description gets each newline turned into <BR> and is then
                    // wrapped, so "a", newline, "b" becomes
                    // "<html><head></head><body>a<BR>b</body></html>".
                    strHTMLBody = objTicket.Description.Replace(Environment.NewLine, "<BR>");
                    strHTMLBody = "<html><head></head><body>" + strHTMLBody + "</body></html>";
                }
                // The recipient stays blank; the sender is the caller's email address.
                strTo = "";
                strFrom = objTicket.Caller.Email;
                dteCreated = objTicket.DateCreated;
            }
            catch (Exception ex)
            {
                // Fields assigned before the exception keep their new values.
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Init the class by outlook or redemption mail item
        /// TicketID is a new one (this ticket is being created)
        /// </summary>
        /// <param name="Item">Mail Item or Post Item</param>
        /// <param name="TicketID">Ticket ID this messages to</param>
        public void InitByMail(dynamic Item, string TicketID, cCommonVariables.StoredMailType sMailType, bool bUseMailOriginalDate)
        {
            if (!cCommonFunctions.LogAndCheck("InitByMail", "LORDEVOCommoncodes.cStoredMail")) return;
            try
            {
                cRedemption objRedemption = new cRedemption();
                // Subject, BodyFormat and ReceivedTime are read from the original Item, while the
                // body, To, Sender and MAPI fields are read from this wrapped safe item.
                dynamic objMail = objRedemption.GetSafeItem(Item);
                strTicketID = TicketID;
                strSubject = Item.Subject;
                myType = sMailType;
                string strHTML = "";
                bool bGotBodyHTML = false;
                try
                {
                    // An RTF body is converted to HTML, and it counts as HTML only when the
                    // conversion returns something.
                    if (Item.BodyFormat == Convert.ToInt32(OlBodyFormat.olFormatRichText))
                    {
                        var objRTFtoHTML = new cRTFtoHTML();
                        strHTML = objRTFtoHTML.GetHTMLBodyfromRTFEmail(objMail);
                        if (!string.IsNullOrEmpty(strHTML))
                        {
                            bGotBodyHTML = true;
                        }
                    }
                    else
                    {
                        // Any other format reads HTMLBody, but only olFormatHTML marks it as real
                        // HTML; for other formats this text takes the text branch below.
                        strHTML = objMail.HTMLBody;
                        if (Item.BodyFormat == Convert.ToInt32(OlBodyFormat.olFormatHTML)) bGotBodyHTML = true;
                    }
                }
                catch
                {
                }

                // If reading or converting the body failed or gave nothing, the plain Body is used
                // instead.
                if (string.IsNullOrEmpty(strHTML))
                {
                    strHTML = objMail.Body;
                }

                // Text branch: the content is wrapped in a minimal HTML document without
                // converting newlines.
                if (!bGotBodyHTML) //HTML Body not provided, build it
                {
                    if (myType != cCommonVariables.StoredMailType.smtOriginalMessage)
                    {
                        // Any type other than the original message has its text passed with the
                        // localized original-message and from labels to ExtractDataFromText; the
                        // original message is kept whole.
                        strHTMLBody = cCommonFunctions.ExtractDataFromText(strHTML,
                                                                           cCommonVariables.
                                                                               objLang.
                                                                               LNGORIGINALMESSAGE,
                                                                           cCommonVariables.
                                                                               objLang.LNGFROM);
                    }
                    else
                    {
                        strHTMLBody = strHTML;
                    }

                    // A null result becomes "", so the wrapper below still yields an empty
                    // document.
                    if (string.IsNullOrEmpty(strHTMLBody))
                    {
                        strHTMLBody = "";
                    }

                    strHTMLBody = "<html><head></head><body>" + strHTMLBody + "</body></html>";
                }
                else
                {
                    // HTML branch: the original message is kept as is, while other types are
                    // trimmed by ExtractDataFromHTML; an incoming mail also flags the ticket to
                    // become unread.
                    if (myType != cCommonVariables.StoredMailType.smtOriginalMessage)
                    {
                        strHTMLBody = ExtractDataFromHTML(strHTML);
                        if (myType == cCommonVariables.StoredMailType.smtIncoming)
                        {
                            MakeTicketunRead = true;
                        }
                    }
                    else
                    {
                        strHTMLBody = strHTML;
                    }
                }

                // Incoming, original and outgoing mails take To and the sender's name from the
                // item, and either falls back to "" if reading it fails; other types record the
                // current user as sender and leave no recipient.
                if (myType == cCommonVariables.StoredMailType.smtIncoming ||
                    myType == cCommonVariables.StoredMailType.smtOriginalMessage ||
                    myType == cCommonVariables.StoredMailType.smtOutgoing)
                {
                    try
                    {
                        strTo = objMail.To;
                    }
                    catch
                    {
                        strTo = "";
                    }

                    try
                    {
                        strFrom = objMail.Sender.Name;
                    }
                    catch
                    {
                        strFrom = "";
                    }
                }
                else
                {
                    strFrom = cCommonFunctions.CurrentUser;
                    strTo = "";
                }
                // User-added mails, or any call with bUseMailOriginalDate false, are stamped with
                // the current time; otherwise the MAPI PR_CREATION_TIME property of the item is
                // used.
                if ((myType == cCommonVariables.StoredMailType.smtUserAdded) || (!bUseMailOriginalDate))
                {
                    dteCreated = DateTime.Now;
                }
                else
                {
                    dteCreated = objMail.Fields[Convert.ToInt32(MAPITags.PR_CREATION_TIME)];
                }

                try
                {
                    // If ReceivedTime cannot be read or converted, the creation date stands in.
                    dteMailReceived = Convert.ToDateTime(Item.ReceivedTime);
                }
                catch (Exception)
                {
                    dteMailReceived = dteCreated;
                }
                // A placeholder received time such as DateTime.MinValue (year 1) is also replaced
                // by the creation date.
                if (dteMailReceived.Year < 1900)
                {
                    dteMailReceived = dteCreated;
                }

                // Only the safe wrapper is released here; Item itself is not released.
                if (objMail != null) Marshal.ReleaseComObject(objMail);

            }
            catch (Exception ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }


        /// <summary>
        /// Load Mail from database table
        /// </summary>
        /// <param name="ID">ID of the mail</param>
        /// <returns>True if has been loaded</returns>
        public bool LoadByID(long ID)
        {
            if (!cCommonFunctions.LogAndCheck("LoadByID", "LORDEVOCommoncodes.cStoredMail")) return false;
            try
            {
                bool bResult = false;
                // The numeric ID is written straight into the SQL text.
                var dtTable = cCommonVariables.objDataLayer.GetLORDEVODataTable("select * from tblTicketMsgs where intTicketMsgID=" + ID);
                if (dtTable != null)
                {
                    // Only the first row is used; a null table or no rows leaves the object
                    // unchanged and returns false.
                    foreach (DataRow objRow in dtTable.Rows)
                    {
                        bResult = LoadFromDataRow(objRow);
                        break;
                    }
                }
                return bResult;
            }
            catch (Exception Ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }


        /// <summary>
        /// Load Stored Mail From Data Row
        /// </summary>
        /// <param name="objrow">Data Row</param>
        /// <returns>True if loaded</returns>
        public bool LoadFromDataRow(DataRow objrow)
        {
            if (!cCommonFunctions.LogAndCheck("LoadFromRecordset", "LORDEVOCommoncodes.cStoredMail")) return false;
            try
            {
                bool bResult;
                if (objrow != null)
                {
                    // The Int64, Int32 and DateTime conversions throw on DBNull, which lands in
                    // the catch and returns false, with any fields already set keeping their new
                    // values; string columns that hold DBNull become "".
                    lId = Convert.ToInt64(objrow["intTicketMsgID"]);
                    strTicketID = objrow["intTicketID"].ToString();
                    dteCreated = Convert.ToDateTime(objrow["dteMsgDate"]);
                    strFrom = objrow["strFrom"].ToString();
                    strTo = objrow["strTo"].ToString();
                    strSubject = objrow["strSubject"].ToString();
                    strHTMLBody = objrow["strHTMLBody"].ToString();

                    // The stored integer is cast straight to the enum, so a value outside it is
                    // kept as is.
                    myType = (cCommonVariables.StoredMailType)Convert.ToInt32(objrow["intMailType"]);
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
                return bResult;
            }
            catch (Exception Ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }

        /// <summary>
        /// Saves itself into a database table
        /// </summary>
        public void DBSave()
        {
            if (!cCommonFunctions.LogAndCheck("DBSave", "LORDEVOCommoncodes.cStoredMail")) return;
            try
            {
                DataTable dtTable = null;
                long lTicketID;
                // A non-numeric ticket ID skips the duplicate lookup, and the mail is saved.
                if (long.TryParse(strTicketID, out lTicketID))
                {
                    dtTable = cCommonVariables.objDataLayer.GetLORDEVODataTable("select * from tblTicketMsgs where intTicketID=" + lTicketID);
                }
                if (dtTable != null)
                {
                    foreach (DataRow objRow in dtTable.Rows)
                    {
                        // A row on the same ticket with the same body and type counts as already
                        // stored, so nothing is written and lId is left unchanged.
                        if ((objRow["strHTMLBody"].ToString() == strHTMLBody) &&
                            (Convert.ToInt32(objRow["intMailType"]) == (int)myType))
                        {
                            return;
                        }
                    }
                }

                // A date never set still has year 1, the year of a default DateTime, so such a
                // mail is stamped with the current time before it is saved.
                int test = dteCreated.Year;
                DateTime tDate = new DateTime();
                if(test == tDate.Year)
                {
                    this.dteCreated = DateTime.Now;
                }
                // Without a data layer nothing is saved and lId stays as it was.
                if (cCommonVariables.objDataLayer != null)
                {
                    var st = cCommonVariables.objDataLayer.AddEditStoredMail(this);
                    lId = st.ID;
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), Ex, false);
            }
        }

        /// <summary>
        /// Process HTML of messages, extracting data only
        /// </summary>
        /// <param name="strHTMLBody">HTML Boby</param>
        /// <returns>HTML Extracted</returns>
        [STAThread]
        private string ExtractDataFromHTML(string strHTMLBody)
        {
            if (!cCommonFunctions.LogAndCheck("ExtractDataFromHTML", "LORDEVOCommoncodes.cStoredMail")) return "";
            try
            {
                IHTMLElement objSep;
                // The HTML is written into a fresh MSHTML document so its elements can be searched
                // and cut.
                var objDoc = (IHTMLDocument2) new HTMLDocument();
                objDoc.write(strHTMLBody);
                objDoc.close();
                var objRealDoc = (HTMLDocument) objDoc;
                // An element with id mailtemplateseparator is the first cut point: it and
                // everything after it are removed.
                objSep = (IHTMLElement) objRealDoc.getElementById("mailtemplateseparator");
                if (objSep != null)
                {
                    //if there are, exclude all after element by attribute
                    ExcludeAllAfterElement(ref objRealDoc, objSep);
                    Marshal.ReleaseComObject(objSep);
                }
                // Second cut point: the first div whose inline style has a solid top border of
                // colour #b5c4df and 3pt top padding; any error reading these style values is
                // ignored and the scan moves on.
                IHTMLElementCollection objCollection = objRealDoc.getElementsByTagName("div");

                foreach (IHTMLElement objDiv in objCollection)
                {
                    IHTMLElement objMyDiv = (IHTMLElement) objDiv;
                    dynamic style = objMyDiv.getAttribute("style", 0);
                    if (style != null)
                    {
                        try
                        {
                            if (style.borderTopColor.ToLower() == "#b5c4df" &&
                                style.PaddingTop.ToLower() == "3pt" &&
                                style.borderTopStyle.ToLower() == "solid")
                            {
                                ExcludeAllAfterElement(ref objRealDoc, objMyDiv);
                                // The matched div is released here because the break skips the
                                // release at the end of the loop.
                                Marshal.ReleaseComObject(objMyDiv);
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                    Marshal.ReleaseComObject(objMyDiv);
                }
                IHTMLElementCollection objElements = objRealDoc.getElementsByTagName("hr");

                // Third cut point: the first hr with size 2, width 100% and centre alignment.
                foreach (HTMLHRElement objEl in objElements)
                {
                    HTMLHRElement objHr = (HTMLHRElement) objEl;
                    if (Convert.ToString(objHr.size) == "2" && Convert.ToString(objHr.width) == "100%" && objHr.align == "center")
                    {
                        ExcludeAllAfterElement(ref objRealDoc, objHr);
                        Marshal.ReleaseComObject(objHr);
                        break;
                    }
                    Marshal.ReleaseComObject(objHr);
                }

                // Whatever survives the cuts, made in the order separator, div, hr, is rewrapped
                // in html tags.
                var str = "<html>" + objRealDoc.documentElement.innerHTML + "</html>";
                if (objRealDoc != null) Marshal.ReleaseComObject(objRealDoc);

                return str;
            }
            catch (Exception ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), ex, false);
                // On failure the caller stores an empty string as the body.
                return "";
            }
        }

        /// <summary>
        /// Exclude all HTML after a given element
        /// This used to prevent messages whithing messages from appearing in summary
        /// </summary>
        /// <param name="objDoc">MSHTML.HTMLDocument</param>
        /// <param name="objElement">Element to start exclude from</param>
        private void ExcludeAllAfterElement(ref HTMLDocument objDoc, object objElement)
        {
            if (!cCommonFunctions.LogAndCheck(" ExcludeAllAfterElement", "LORDEVOCommoncodes.cStoredMail")) return;
            try
            {
                // If the document does not expose the markup interfaces, it is returned unchanged.
                var objSer = objDoc as IMarkupServices;
                var objContainer = objDoc as IMarkupContainer;
                if ((objSer == null) || (objContainer == null))
                {
                    return;
                }

                objSer.CreateMarkupPointer(out var objStart);
                objSer.CreateMarkupPointer(out var objEnd);
                // The start pointer sits just before the element's opening tag, so the element
                // itself is removed along with everything after it.
                objStart.MoveAdjacentToElement((IHTMLElement) objElement,
                                               _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeBegin);
                // A second argument of 0 (false) puts the end pointer at the end of the document
                // rather than at its start.
                objEnd.MoveToContainer(objContainer, 0);
                // Everything between the two pointers is deleted from the document passed by ref,
                // so the caller sees the cut.
                objSer.remove(objStart, objEnd);
                if (objStart != null) Marshal.ReleaseComObject(objStart);
                if (objEnd != null) Marshal.ReleaseComObject(objEnd);
            }
            catch (Exception Ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), Ex, false);
            }
        }

        /// <summary>
        /// Defines is HTML empty
        /// </summary>
        /// <param name="strHTML">HTML</param>
        /// <returns>True if HTML is empty</returns>
        private bool IsHTMLEmpty(string strHTML)
        {
            if (!cCommonFunctions.LogAndCheck("IsHTMLEmpty", "LORDEVOCommoncodes.cStoredMail")) return false;
            try
            {
                var obj = new cHTMLProcessor();
                // Any <img tag, in any case, makes the HTML count as not empty, even when it has
                // no text.
                int nimg = strHTML.ToLower().IndexOf("<img");
                if (nimg >= 0)
                {
                    return false;
                }
                // The HTML is reduced to text, newlines are removed and the rest is trimmed; only
                // blank text counts as empty.
                string text = obj.HTMLtoTextUsingDoc(strHTML);
                bool bEmpty = true;
                text = text.Replace(Environment.NewLine, "").Trim();
                if (string.IsNullOrEmpty(text))
                {
                    bEmpty = true;
                }
                else
                {
                    bEmpty = false;
                }
                return bEmpty;
            }
            catch (Exception Ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), Ex, false);
                return false;
            }
        }

        /// <summary>
        /// Store mail attachments
        /// </summary>
        /// <param name="Item">Outlook Mail Item</param>
        /// <param name="objTicket">Ticket Mail posted to</param>
        public void ProcessAttachments(dynamic Item, _PostItem objTicket)
        {
            if (!cCommonFunctions.LogAndCheck("ProcessAttachments", "LORDEVOCommoncodes.cStoredMail")) return;
            try
            {
                var Redemption = new cRedemption();
                var Hparser = new cHTMLProcessor();
                // Attachments are copied from the mail to the ticket, and the returned names drive
                // the lines added below.
                List<string> objAttachmentsList = Redemption.CopyNewAttachments(Item, objTicket, false);
                Hparser.HTML = strHTMLBody;
                foreach (string strAttachment in objAttachmentsList)
                {
                    // Each name adds a "<BR>Attachment: name" line to a working copy of the body.
                    Hparser.AddHTMLAfter("<BR>" + "Attachment: " + strAttachment);
                }
                // When there is no ticket, the method returns before the body is updated, so the
                // added lines are dropped.
                if (objTicket == null)
                {
                    return;
                }
                // The ticket is flagged for today and saved before the body is replaced, so a
                // failure in either call leaves the body unchanged.
                objTicket.MarkAsTask(OlMarkInterval.olMarkToday);
                objTicket.Save();
                strHTMLBody = Hparser.HTML;
            }
            catch (Exception ex)
            {
                cErrorHandling et = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

    }
}
