/*
 * Builds and routes ticket output through Outlook: it finds or creates a per-ticket folder under a
 * shared root folder, deletes that folder again, and turns a ticket into an HTML mail that is
 * printed, shown for editing, or sent at once. OutputItem is the central path;
 * NewReplyEmailReceivedNotification and NewTicketNotificationEmail call it for instant sending,
 * and NewTicketNotificationEmail may also call SendConfirmationEmail, which fills configured
 * templates through GetConfirmationBody, GetConfirmationSubject and BuildText. Shared state lives
 * in static fields of cCommonVariables: the root folder oufRoot, loaded lazily while null, and the
 * mail under construction ouiMailNotification. Most methods first call
 * cCommonFunctions.LogAndCheck and return early when it yields false, and most catch exceptions
 * instead of rethrowing. TicketIDOfMessage reads a numeric ticket ID back out of a "{id}" tag in a
 * subject, the same brace form the subjects built here use.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;

using Redemption;

using bs365;

namespace LORDEVOCommonCodes
{
    public static class cOutput
    {
        /// <summary>
        /// Returns the named subfolder of the ticket's folder, getting or creating the ticket
        /// folder through GetTicketFolder and then creating the subfolder if it is missing. The
        /// result is null when LogAndCheck fails, no ticket folder can be had, or creation fails;
        /// only the last case shows a permissions message here. The caller owns the returned folder
        /// reference.
        /// </summary>
        public static MAPIFolder GetTicketSubFolder(string strTicketID, string strFolderName)
        {
			if (cCommonFunctions.LogAndCheck("GetTicketSubFolder", "LORDEVOCommonCodes.cOutput", "", "") == false) {return null;}
            try 
            { 
                MAPIFolder oufDestFolder = null, oufTicket = null;

                oufTicket = GetTicketFolder(strTicketID);
                if ((oufTicket != null)) 
                {
                    oufDestFolder = cCommonFunctions.GetSubFolder(oufTicket, strFolderName);
                    if ((oufDestFolder == null)) 
                    {
                        try 
                        {                           
                            // A failed Add is swallowed so that the single null check below
                            // reports it. olFolderInbox makes the new folder one that holds mail
                            // items.
                            oufDestFolder = oufTicket.Folders.Add(strFolderName, OlDefaultFolders.olFolderInbox);
                        }
                        catch 
                        {
                        }
                    }
                    if ((oufDestFolder == null)) { cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOCREATESUBFOLDER + Environment.NewLine + cCommonVariables.objLang.LNGCHECKPERM, MessageBoxButtons.OK); }
                }

                if ((oufTicket != null)) 
                {
                    // Only the subfolder leaves this method, so the ticket folder's COM reference
                    // is released here whether or not a subfolder was found.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oufTicket);
                    oufTicket = null;
                }
                
                return oufDestFolder;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the folder named after the ticket ID directly under the shared root, creating it
        /// when absent. If the root is not loaded yet, registry settings are read and the root is
        /// fetched from the configured folder setting, then cached in cCommonVariables.oufRoot so
        /// that later calls skip this step.
        /// </summary>
        public static MAPIFolder GetTicketFolder(string strTicketID) 
        {
			if (cCommonFunctions.LogAndCheck("GetTicketFolder", "LORDEVOCommonCodes.cOutput", "", "") == false) {return null;}
			try
            {
                MAPIFolder oufNewTicketFolder = null;

                if ((cCommonVariables.oufRoot == null)) 
                { 
                    // Settings are read before the folder is fetched, so that
                    // objLORDEVOOutlookFolder holds the configured location when GetFolder runs.
                    cCommonVariables.ReadRegSettings();
                    cCommonVariables.oufRoot = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.GetFolder();
                }               
  
                // Lookup errors are ignored, so a failed lookup is treated like a missing folder
                // and falls through to creation.
                try        
                {
                    oufNewTicketFolder = cCommonFunctions.GetSubFolder(cCommonVariables.oufRoot, strTicketID);
                }
                catch (System.Exception) 
                {
                }

                if ((oufNewTicketFolder == null)) 
                { 
                    if ((cCommonVariables.oufRoot != null)) {oufNewTicketFolder = cCommonVariables.oufRoot.Folders.Add(strTicketID, OlDefaultFolders.olFolderInbox);}
                }
                else if ((oufNewTicketFolder.Name != strTicketID)) 
                {                 
                    if ((cCommonVariables.oufRoot != null)) 
                    {
                        oufNewTicketFolder = cCommonVariables.oufRoot.Folders.Add(strTicketID, OlDefaultFolders.olFolderInbox);
                    }
                }
               
                // A null result here means the root could not be loaded. If Add throws, control
                // goes to the catch below, which returns null without this message.
                if ((oufNewTicketFolder == null)) { cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOCREATESUBFOLDER + Environment.NewLine + cCommonVariables.objLang.LNGCHECKPERM, MessageBoxButtons.OK); }

                return oufNewTicketFolder;
            }
            catch (System.Exception ex)
            {
                // StackTrace(1, true) skips this method's own frame and keeps file and line data.
                // Building the cErrorHandling object is the whole handling step; the object is not
                // used afterwards.
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes a folder tree depth first: each child folder recursively, then every item, then
        /// the folder itself, whose COM reference is then released. Each recursive call has its own
        /// try, so an error inside one child shows its message and the parent goes on with the next
        /// child.
        /// </summary>
        private static void DeleteSubFolder(MAPIFolder objFolder) 
        {
            try
            {
                if (objFolder.Folders.Count > 0)
                {
                    foreach (MAPIFolder objFolder1 in objFolder.Folders)
                    {
                        DeleteSubFolder(objFolder1);
                    }
                }

                if ((objFolder.Items.Count > 0)) 
                { 
                    // Items are bound late through dynamic, so Delete is called on mail, post or
                    // any other item type without casting.
                    foreach (dynamic objItem in objFolder.Items)
                    {
                        objItem.Delete();
                    }
					
                }

                if ((objFolder != null)) 
                {
                    objFolder.Delete();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objFolder);
                    objFolder = null;
                    // Forces a collection after the release so that wrappers for the deleted
                    // folder and its items are no longer held by the runtime.
                    GC.Collect();
                }
            }
            catch (System.Exception ex)
            {
                cCommonFunctions.ShowMessageBox(ex.Message, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Deletes the ticket's whole folder tree, but only when the EmailSubFolders setting is
        /// exactly 1. An empty ID, or a ticket without a folder, does nothing. Unlike
        /// GetTicketFolder, it loads a missing root without reading registry settings first.
        /// </summary>
        public static void ClearSubFolder(string strTicketID) 
        {
			if (cCommonFunctions.LogAndCheck("ClearSubFolder", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try 
            { 
                if (string.IsNullOrEmpty(strTicketID)) {return;}
                if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) == 1)) 
                {
                    if ((cCommonVariables.oufRoot == null)) 
                    {
                        cCommonVariables.oufRoot = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.GetFolder();
                    }


                    // Lookup errors are swallowed, so clearing a ticket with no folder is silent.
                    // DeleteSubFolder reports its own errors in a message box.
                    try 
                    {
                        MAPIFolder oufTicket = cCommonFunctions.GetSubFolder(cCommonVariables.oufRoot, strTicketID);
                        if ((oufTicket != null)) 
                        {
                            DeleteSubFolder(oufTicket);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Builds a new HTML mail for the ticket. The body is strContent when given, otherwise
        /// objTicket.ToHTML(OutputOption). An empty strAddress prints the mail. Any other address
        /// sets the sender, the sent folder, the recipients and the subject, then either displays
        /// the mail for editing (blnInstant false) or sends it at once. Every exception is
        /// swallowed without a report.
        /// </summary>
        public static void OutputItem(cTicket objTicket, string strAddress, cCommonVariables.enOutput OutputOption, _PostItem objItem, bool blnInstant, 
                                      string strProblem, string strContent, bool blnBCC, bool IncludeAttachment)
        {
            if (cCommonFunctions.LogAndCheck("OutputItem", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try
            { 
                // A ticket without an ID has not been saved yet, so a warning is shown and no mail
                // is created.
                if (string.IsNullOrEmpty(objTicket.TicketID)) 
                { 
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGTICKETSAVEPROGRESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string strHTMLContent = "";

                // The mail is held in a shared static field rather than a local, so each call
                // replaces whatever the field held before.
                cCommonVariables.ouiMailNotification = cCommonFunctions.OutlookApp.CreateItem(OlItemType.olMailItem);
                cCommonVariables.ouiMailNotification.BodyFormat = OlBodyFormat.olFormatHTML;

                bs365.cRedemption objRedemption = new bs365.cRedemption();
                bs365.cOutlookCode objCode = new cOutlookCode();

                if (string.IsNullOrEmpty(strContent))
                {
                    strHTMLContent = objTicket.ToHTML(OutputOption);
                }
                else 
                {
                    strHTMLContent = strContent; 
                }

                cCommonVariables.ouiMailNotification.HTMLBody = strHTMLContent;
                // The mail is saved before it is wrapped, so the safe item is built over a stored
                // message whose HTMLBody already holds the content.
                cCommonVariables.ouiMailNotification.Save();

                Redemption.SafeMailItem objNewMailRedemption = objRedemption.GetSafeItem(cCommonVariables.ouiMailNotification);

                // The body is read back through the safe item and rewritten: the class MsoNormal
                // becomes stylePFHD, so class="MsoNormal" turns into class="stylePFHD", and the
                // font list ''Arial'',''sans-serif'' is cut to ''Arial''. Then the mail is saved
                // again.
                cCommonVariables.ouiMailNotification.HTMLBody = objNewMailRedemption.HTMLBody.Replace("MsoNormal", "stylePFHD").Replace("''Arial'',''sans-serif''","''Arial''");
                cCommonVariables.ouiMailNotification.Save();

                if ((objItem != null)) 
                {
                    // The third argument is the negation of IncludeAttachment, so true here means
                    // only inline images are copied. SendConfirmationEmail passes true when
                    // NoAttachmentCallerEmail is 1, which fits the same reading.
                    objRedemption.CopyAttachments(objItem, cCommonVariables.ouiMailNotification, !IncludeAttachment);
                    cCommonVariables.ouiMailNotification.Save();
                }

                // With no address the ticket is printed, and the mail is deleted right after so no
                // draft remains.
                if (string.IsNullOrEmpty(strAddress)) 
                {
                    cCommonVariables.ouiMailNotification.PrintOut();
                    cCommonVariables.ouiMailNotification.Delete();
                }
                else
                {      
                    // The sender and the sent-items folder are set before the recipients and the
                    // subject. Both read their settings at the moment of the call.
                    SetSender(cCommonVariables.ouiMailNotification);
                    SaveOutgoingMessage(cCommonVariables.ouiMailNotification);

                    if ((!blnBCC)) 
                    {
                        // "Forward" is a sentinel, not an address: the To line is left empty for
                        // the user to fill in.
                        if (strAddress == "Forward") 
                        {
                            cCommonVariables.ouiMailNotification.To = "";
                        }
                        else
                        {
                            cCommonVariables.ouiMailNotification.To = strAddress;
                        }
                    }
                    else 
                    {
                        // In BCC mode the first semicolon-separated entry becomes To, and that
                        // entry plus its semicolon is removed from the string to leave the BCC
                        // list. Example: "a@x;b@x;c@x" gives To "a@x" and BCC "b@x;c@x".
                        string[] arrTo = strAddress.Split(";".ToCharArray());
                        cCommonVariables.ouiMailNotification.To = arrTo[0];
                        if ((arrTo.Length > 0)) 
                        {
                            strAddress = strAddress.Replace(arrTo[0] + ";", "");
                            if ((!string.IsNullOrEmpty(strAddress))) 
                            {
                                cCommonVariables.ouiMailNotification.BCC = strAddress;
                            }
                        }
                    }

                    string strSubject;

                    // Caller and FAQ mails take their subject from the EmailToCallerSubject or
                    // FAQSubject template, with [SUBJECT] and [TICKETID] replaced. Example: "Re:
                    // [SUBJECT] #[TICKETID]" with subject "Printer" and ID 42 gives "Re: Printer
                    // #42". No braces are added, so TicketIDOfMessage finds the ID only if the
                    // template itself puts braces around [TICKETID]. An empty template falls back
                    // to "Ticket: subject {id}".
                    if (OutputOption == cCommonVariables.enOutput.EmailToCaller) 
                    {
                        strSubject = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailToCallerSubject", cCommonVariables.PropertyDataType.dtString);
                        if (!string.IsNullOrEmpty(strSubject))
                        {
                            strSubject = strSubject.Replace("[SUBJECT]", objTicket.Subject);
                            strSubject = strSubject.Replace("[TICKETID]", objTicket.TicketID);
                            cCommonVariables.ouiMailNotification.Subject = strSubject;
                        }
                        else 
                        {
                            cCommonVariables.ouiMailNotification.Subject = "Ticket: " + objTicket.Subject + " {" + objTicket.TicketID + "}"; 
                        }
                    }
                    else if (OutputOption == cCommonVariables.enOutput.FAQToCaller)
                    {
                        strSubject = cCommonVariables.objCommonSettings.OtherSettings.GetValue("FAQSubject", cCommonVariables.PropertyDataType.dtString);
                        if (!string.IsNullOrEmpty(strSubject))
                        {
                            strSubject = strSubject.Replace("[SUBJECT]", objTicket.Subject);
                            strSubject = strSubject.Replace("[TICKETID]", objTicket.TicketID);
                            cCommonVariables.ouiMailNotification.Subject = strSubject;
                        }
                        else
                        {
                            cCommonVariables.ouiMailNotification.Subject = "Ticket: " + objTicket.Subject + " {" + objTicket.TicketID + "}";
                        }
                    }
                    else
                    {
                        cCommonVariables.ouiMailNotification.Subject = "Ticket: " + objTicket.Subject + " {" + objTicket.TicketID + "}"; 
                    }

                    // In non-instant mode the root folder's EntryID is stored in the text user
                    // property ParentFolderEntryID. The draft is then saved, ignoring save errors,
                    // and displayed for the user to edit and send, and its COM reference is
                    // released.
                    if ((!blnInstant))
                    {
                        if ((cCommonVariables.oufRoot != null)) 
                        {
                            objCode.setOutlookItemUserPrperty(cCommonVariables.ouiMailNotification, "ParentFolderEntryID", cCommonVariables.oufRoot.EntryID, OlUserPropertyType.olText);                        
                        }
                        try
                        {
                        cCommonVariables.ouiMailNotification.Save();
                        }
                        catch { }
                        cCommonVariables.ouiMailNotification.Display(Type.Missing);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cCommonVariables.ouiMailNotification);
                    }
                    else
                    {
                        // Instant close notifications replace the subject chosen above with the
                        // localized closed text followed by " {id}".
                        if (OutputOption == cCommonVariables.enOutput.CloseTicketNotificationEmail) 
                        { 
                            cCommonVariables.ouiMailNotification.Subject = cCommonVariables.objLang.LNGTICKETCLOSED + " {" + objTicket.TicketID + "}";
						}
		                else
		                {
                            // Other instant mails also overwrite the earlier subject. Here the ID
                            // comes first, and the problem follows in parentheses when one is
                            // given. Example: ID 42, subject "Printer", problem "Hardware/Printer"
                            // gives "Ticket: {42} Printer (Hardware/Printer)".
                            if (!string.IsNullOrEmpty(strProblem)) 
                            {
                                cCommonVariables.ouiMailNotification.Subject = "Ticket: {" + objTicket.TicketID + "} " + objTicket.Subject + " (" + strProblem + ")";							
                            }
				            else 
				            {
					            cCommonVariables.ouiMailNotification.Subject = "Ticket: {" + objTicket.TicketID + "} " + objTicket.Subject ;
				            }							

                            // The field is passed by ref, so the send helper may replace or null
                            // it. The null check below allows for that before releasing.
                            objRedemption.SendSafeEmail(ref cCommonVariables.ouiMailNotification);

			                if ((cCommonVariables.ouiMailNotification != null)) 
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(cCommonVariables.ouiMailNotification);                        
                                cCommonVariables.ouiMailNotification = null;
                            }
                            GC.Collect();
                        }
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// When EmailSubFolders or SaveMailHistoryInTicketBody is nonzero, sets the folder that
        /// receives the mail's sent copy to the explorer's dedicated sent folder. Otherwise, or
        /// when there is no explorer object or that folder is null, the mail keeps its default sent
        /// folder.
        /// </summary>
        public static void SaveOutgoingMessage(_MailItem ouiNewMail)
        {
			if (cCommonFunctions.LogAndCheck("SaveOutgoingMessage", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try 
            {
                if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) != 0) || (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) != 0)) 
                {
                    if ((cCommonVariables.objExplorer != null)) 
                    {
                        // SetupSentLORDEVO runs first because it is what fills
                        // oufLORDEVOSentItems, which is read on the next line.
                        cCommonVariables.objExplorer.SetupSentLORDEVO();
                        if ((cCommonVariables.objExplorer.oufLORDEVOSentItems != null)) 
                        {
                            ouiNewMail.SaveSentMessageFolder = cCommonVariables.objExplorer.oufLORDEVOSentItems;
                        }
                    }
                }
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        
        public static void SetSender(_MailItem ouiNewMail)
        {
			if (cCommonFunctions.LogAndCheck("SetSender", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try
            {
                string strEmailFrom = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailFrom", cCommonVariables.PropertyDataType.dtString);
                if (!string.IsNullOrEmpty(strEmailFrom))
                {
                    if (strEmailFrom.Length > 5)
                    {
                        ouiNewMail.SentOnBehalfOfName = strEmailFrom;
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Returns the text between the first "{" and the next "}" when cValidationClient.IsNumeric
        /// accepts it, and "" otherwise. Examples: "Re: Ticket: {42} Printer" gives "42", "{abc}"
        /// gives "" and "{}" gives "". It does not call LogAndCheck, so it runs regardless of that
        /// check.
        /// </summary>
        public static string TicketIDOfMessage (string strSubject) 
        {
            try {
            int lngStartTag = 0, lngEndTag = 0;
            string strTicketID = "";

            if ((!string.IsNullOrEmpty(strSubject))) 
            {
                lngStartTag = strSubject.IndexOf("{");
                if ((lngStartTag >= 0)) 
                {
                    // The search starts at the opening brace, so a "}" that comes before it is
                    // skipped. Example: in "x} {7}" the match is the brace after 7.
                    lngEndTag = strSubject.IndexOf("}", lngStartTag);
                    if ((lngEndTag > 0)) 
                    {
                        if ((lngEndTag > lngStartTag)) 
                        {
                            // Example: for "{42}" the start is 0 and the end is 3, so Substring(1,
                            // 2) yields "42".
                            strTicketID = strSubject.Substring(lngStartTag + 1, lngEndTag - lngStartTag - 1);
                        }
                    }
                }
            }

            if ((!string.IsNullOrEmpty(strTicketID))) 
            {
                bs365.cValidationClient objValidation = new bs365.cValidationClient();      
                if ((!objValidation.IsNumeric(strTicketID))) 
                {
                    strTicketID = "";
                }
            }

            return strTicketID;
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";
            }
        }

        /// <summary>
        /// Tags a mail by writing a marker into its BillingInformation field. The mail is passed by
        /// ref, but only that property is changed.
        /// </summary>
        public static void MarkAsNewTicketNotificationEmail(ref _MailItem ouiMail, string strValue) 
        {
			if (cCommonFunctions.LogAndCheck("MarkAsNewTicketNotificationEmail", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try 
            {
                if ((cCommonVariables.oufRoot != null)) 
                {
                    // The marker is built as "LORDEVO_PATH" + the root path + "TICKET_ID" + value, run
                    // together with no separators. It is left unset while the root is not loaded.
                    ouiMail.BillingInformation = "LORDEVO_PATH" + cCommonVariables.oufRoot.FolderPath + "TICKET_ID" + strValue;
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends the ticket's responsible person an instant notification of a new reply, and only
        /// when all of these hold: EnableEmailResponsibleOnReply is nonzero, the NewReplyFromCaller
        /// setting is not empty, and the ticket, its Responsible and that person's Email are
        /// present. The problem text is "category/description" when the ticket has a ProblemType,
        /// and empty otherwise.
        /// </summary>
        public static void NewReplyEmailReceivedNotification(cTicket objTicket) 
        {
			if (cCommonFunctions.LogAndCheck("NewReplyEmailReceivedNotification", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
			try
            {
                string strEmails = "";
                string strProblem = "";
                if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableEmailResponsibleOnReply", cCommonVariables.PropertyDataType.dtInteger) != 0)) 
                {
                    if ((!string.IsNullOrEmpty(cCommonVariables.objCommonSettings.OtherSettings.GetValue("NewReplyFromCaller", cCommonVariables.PropertyDataType.dtString)))) 
                    {
                        if ((objTicket != null)) 
                        {
                            if ((objTicket.Responsible != null)) 
                            {
                                strEmails = objTicket.Responsible.Email;
                                if ((!string.IsNullOrEmpty(strEmails))) 
                                {
                                    if ((objTicket.ProblemType != null)) 
                                    {
                                        strProblem = objTicket.ProblemType.ProblemCategory + "/" + objTicket.ProblemType.ProblemDescription;
                                    }

                                    // Passing null as the item skips attachment copying, true
                                    // sends without displaying, and an empty content string makes
                                    // OutputItem render the ticket through ToHTML.
                                    OutputItem(objTicket, strEmails, cCommonVariables.enOutput.NewReplyEmailNotification, null, true, strProblem, "", false, true); 
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        
        /// <summary>
        /// Handles a newly created ticket post item. If no ticket is given, one is read from the
        /// post, and the method stops when that read fails. When EnableNotificationNewTicket is
        /// set, it mails the configured user list. When EnableNewTicketNotifyCaller is set and the
        /// post names a caller, it sends that caller a confirmation.
        /// </summary>
        public static void NewTicketNotificationEmail(_PostItem ouiPostItem, cTicket objTicket) 
        {
			if (cCommonFunctions.LogAndCheck("NewTicketNotificationEmail", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
            try
            {
                string strEmails = "";
                string strProblem = "";
				string strCaller = "";
                bool blnAutoEmail = false;

                cCaller objCaller;

                bs365.cOutlookCode objCode = new cOutlookCode();

                if ((objTicket == null)) 
                {
                    objTicket = new cTicket();
                    if ((!objTicket.ReadFromOutlook(ouiPostItem, true, "NewTicketNotificationEmail"))) 
                    {
                        return;
                    }
                }

                if ((objTicket != null)) 
                {
                    if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableNotificationNewTicket", cCommonVariables.PropertyDataType.dtInteger) != 0)) 
                    {
                        strEmails = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ToBeNotifiedUserList", cCommonVariables.PropertyDataType.dtString);
                        if ((!string.IsNullOrEmpty(strEmails))) 
                        {
                            // The problem text joins the post's "Problem Category" and "Problem
                            // Type" user properties with "/".
                            strProblem = objCode.getOutlookItemUserPropety(ouiPostItem, "Problem Category", "", OlUserPropertyType.olText) + "/" + objCode.getOutlookItemUserPropety(ouiPostItem, "Problem Type", "", OlUserPropertyType.olText);
                            // Unlike the reply notification, the post item is passed here, so its
                            // attachments are copied: IncludeAttachment true means all of them,
                            // not only inline images.
                            OutputItem(objTicket, strEmails, cCommonVariables.enOutput.NewTicketNotificationEmail, ouiPostItem, true, strProblem, "", false, true);
                        }
                    }

                    if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableNewTicketNotifyCaller", cCommonVariables.PropertyDataType.dtInteger) != 0)) 
                    {
                        strCaller = objCode.getOutlookItemUserPropety(ouiPostItem, "Caller name", "", OlUserPropertyType.olText);
                        if (!string.IsNullOrEmpty(strCaller)) 
                        { 
                            // A caller who is not in the dictionary gets the confirmation by
                            // default; a listed caller gets it only when AutoEmail is set.
                            blnAutoEmail = true;
                            if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(strCaller))
                            {
                                objCaller = cCommonVariables.objCommonSettings.Callers.DicList[strCaller];
                                if (objCaller != null) { blnAutoEmail = objCaller.AutoEmail; }
                            }
                        }
                    }

                    if ((blnAutoEmail)) 
                    {
                        SendConfirmationEmail(objTicket, ouiPostItem);
                    }
                }
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        
        /// <summary>
        /// Sends the caller a confirmation at once, without displaying it. The body and subject
        /// come from configured templates. It returns early when the caller has no email address.
        /// </summary>
        public static void SendConfirmationEmail(cTicket objTicket, _PostItem ouiPostItem) 
        {
			if (cCommonFunctions.LogAndCheck("SendConfirmationEmail", "LORDEVOCommonCodes.cOutput", "", "") == false) {return;}
			try
            {
                _MailItem ouiMail;
                string strMailTo, strBody, strTicketID, strSubject;
 
                bs365.cRedemption objRedemption = new bs365.cRedemption();

                strMailTo = objTicket.Caller.Email;
                if ((string.IsNullOrEmpty(strMailTo))) { objTicket = null; return; }

                //subject
                strSubject = objTicket.Subject;
                if ((string.IsNullOrEmpty(strSubject))) { strSubject = ""; }
                // Braces in the ticket subject become square brackets. This keeps a brace in the
                // subject from being read as the "{id}" tag, since TicketIDOfMessage takes the
                // first "{" it finds.
                strSubject = strSubject.Replace("{", "[").Replace("}", "]");
                //body
                strBody = objTicket.HTMLDescription;
                //ticketid
                strTicketID = objTicket.TicketID;
                ouiMail = cCommonFunctions.OutlookApp.CreateItem(OlItemType.olMailItem);
                //attachment
                if ((cCommonVariables.objCommonSettings.OtherSettings.GetValue("NoAttachmentCallerEmail", cCommonVariables.PropertyDataType.dtInteger) == 1)) 
                {
                    objRedemption.CopyAttachments(ouiPostItem, ouiMail, true);
                }
                else 
                {
                    // Any NoAttachmentCallerEmail value other than 1, including 0, copies
                    // attachments with false.
                    objRedemption.CopyAttachments(ouiPostItem, ouiMail, false);
                }
                // The template tokens [TICKETID], [BODY] and [SUBJECT] are filled first by
                // BuildText. The caller, signature and ticket tokens are filled afterwards by the
                // replacements below.
                strBody = GetConfirmationBody(strTicketID, strBody, strSubject);
                if ((objTicket.Caller != null)) 
                {
                    strBody = strBody.Replace("[RESPONSIBLE]", objTicket.Caller.Responsible);
                    strBody = strBody.Replace("[CALLERNAME]", objTicket.Caller.FullName);
                    strBody = strBody.Replace("[CALLEREMAIL]", objTicket.Caller.Email);
                    strBody = strBody.Replace("[CALLERPHONE]", objTicket.Caller.Telephone);
                    strBody = strBody.Replace("[CALLERCATEGORY]", objTicket.Caller.Category);
                }
                strBody = strBody.Replace("[SIGNATURE]", cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSignature", cCommonVariables.PropertyDataType.dtString));
                strBody = strBody.Replace("[INCIDENTTYPE]", objTicket.ProblemType.ProblemDescription);
                strBody = strBody.Replace("[DESCRIPTION]", objTicket.HTMLDescription);
                strBody = strBody.Replace("[STATUS]", objTicket.TicketStatus);
                strBody = strBody.Replace("[DATECREATED]", objTicket.DateCreated.ToString());
                strBody = strBody.Replace("[DUEDATE]", objTicket.DueDate.ToString());
                ouiMail.HTMLBody = strBody;
                // The subject template is filled with the finished body, so a [BODY] token in the
                // subject template would insert the whole HTML body.
                ouiMail.Subject = GetConfirmationSubject(strTicketID, strBody, strSubject);
                ouiMail.To = strMailTo;
                ouiMail.ReadReceiptRequested = false;

                SetSender(ouiMail);
                SaveOutgoingMessage(ouiMail);

                // The mail is passed by ref and may come back null, so it is released only when
                // still set.
                objRedemption.SendSafeEmail(ref ouiMail);
                if ((ouiMail != null)) { System.Runtime.InteropServices.Marshal.ReleaseComObject(ouiMail); }
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Reads the HTML template from ConvertedEmailMessage. When that setting is empty, the
        /// built-in default template is generated and written back to the settings, so later calls
        /// read it from there. The template is then filled by BuildText.
        /// </summary>
        private static string GetConfirmationBody(string strTicketID, string strBody, string strSubject) 
        {
			if (cCommonFunctions.LogAndCheck("GetConfirmationBody", "LORDEVOCommonCodes.cOutput", "", "") == false) {return "";}
            try
            { 
                string strTempHTML = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ConvertedEmailMessage", cCommonVariables.PropertyDataType.dtString);
                if (string.IsNullOrEmpty(strTempHTML)) 
                {
                    strTempHTML = cHTMLCreator.DefaultNewTicketNotificationCallerHTMLTemplate();
                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("ConvertedEmailMessage", strTempHTML);
                }

                return BuildText(strTempHTML, strTicketID, strBody, strSubject);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";                
            }
        }

        /// <summary>
        /// Replaces [TICKETID], [BODY] and [SUBJECT] in that order, case-sensitively and at every
        /// occurrence. Example: "Ticket [TICKETID]: [SUBJECT]" with "42" and "Printer" gives
        /// "Ticket 42: Printer". Because [BODY] is filled before [SUBJECT], a "[SUBJECT]" text
        /// inside the body is also replaced.
        /// </summary>
        private static string BuildText(string strToReplace, string strTicketID, string strBody, string strSubject)
        {
			if (cCommonFunctions.LogAndCheck("BuildText", "LORDEVOCommonCodes.cOutput", "", "") == false) {return "";}
			try
            {                  
                strToReplace = strToReplace.Replace("[TICKETID]", strTicketID);
                strToReplace = strToReplace.Replace("[BODY]", strBody);
                strToReplace = strToReplace.Replace("[SUBJECT]", strSubject);

                return strToReplace;
            }
            catch (System.Exception ex) 
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";
            }
        }
        

        /// <summary>
        /// Reads the subject template from ConvertedEmailSubject and first turns "{[TICKETID]}"
        /// into "[TICKETID]", then wraps the ID in braces, so both template forms yield exactly one
        /// pair. Example: "New ticket {[TICKETID]}" and "New ticket [TICKETID]" both give "New
        /// ticket {42}". After that BuildText finds no [TICKETID] left and fills only [BODY] and
        /// [SUBJECT].
        /// </summary>
        private static string GetConfirmationSubject(string strTicketID, string strBody, string strSubject) 
        {
			if (cCommonFunctions.LogAndCheck("GetConfirmationSubject", "LORDEVOCommonCodes.cOutput", "", "") == false) {return "";}
			try
            { 
                string strTempHTML = cCommonVariables.objCommonSettings.OtherSettings.GetValue("ConvertedEmailSubject", cCommonVariables.PropertyDataType.dtString);
                strTempHTML = strTempHTML.Replace("{[TICKETID]}", "[TICKETID]");
                strTempHTML = strTempHTML.Replace("[TICKETID]", "{" + strTicketID + "}");

                return BuildText(strTempHTML, strTicketID, strBody, strSubject);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return "";
            }
        }
    }
}
