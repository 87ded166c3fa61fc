/*
 * Checks whether an Outlook item is the kind of message that can become a ticket, appends a mail
 * to an existing ticket post in the shared root folder, and moves a processed mail into a
 * "Converted" subfolder. CheckMessage tests the message class and subject. AddMailTicket builds a
 * stored-mail record, puts its separator and HTML above the ticket post's current body, copies
 * attachments and saves. MoveMailAfterTicket finds or creates the target folder and returns the
 * moved item. Every method except getSubfolder first passes cCommonFunctions.LogAndCheck and
 * returns early when it fails, and every method catches its own exceptions.
 */
using bs365;
using System;
using LORDEVOCommonCodes;
using Microsoft.Office.Interop.Outlook;
namespace ObraNia
{
    public partial class cCreateTicket
    {
        /// <summary>
        /// Returns true only for a non-null item whose message class, cut to eight characters and
        /// upper-cased, is in the list below and whose subject is not the monitoring notice; any
        /// exception leaves the result false.
        /// </summary>
        private bool CheckMessage(dynamic ouiCurrItem)
        {
            if (!cCommonFunctions.LogAndCheck("CheckMessage", "LORDEVOSyncLoader.cCreateTicket"))
                return false;
            string strMessageClassName;
            bool ret = false;
            try
            {
                if (ouiCurrItem != null)
                {
                    strMessageClassName = ouiCurrItem.MessageClass;
                    if (strMessageClassName.Length > 8)
                    {
                        strMessageClassName = strMessageClassName.Substring(0, 8);
                    }
                    strMessageClassName = strMessageClassName.ToUpper();
                    // Because longer classes are cut to eight characters, "IPM.Note.SMIME" becomes
                    // "IPM.NOTE" and matches. The seven-character "IPM.FAX" entry matches only a
                    // class that is exactly "IPM.Fax" in any case, since "IPM.Fax.X" is cut to
                    // "IPM.FAX." and fails.
                    if ((strMessageClassName == "IPM.NOTE") ||
                        (strMessageClassName == "IPM.POST") ||
                        (strMessageClassName == "IPM.TASK") ||
                        (strMessageClassName == "IPM.APPO") ||
                        (strMessageClassName == "IPM.OLE.") ||
                        (strMessageClassName == "REPORT.I") ||
                        (strMessageClassName == "IPM.FAX") ||
                        (strMessageClassName == "IPM.SCHE"))
                    {
                        // This subject test is exact and case-sensitive, so a notice with changed
                        // wording or case still counts as a message.
                        if (ouiCurrItem.Subject != "Folder is being monitored by Folder HelpDesk")
                        {
                            ret = true;
                        }
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Merges Item into the ticket post whose "Ticket ID" property equals strTicketID; an empty
        /// ID, an empty stored-mail record or no matching post leaves everything unchanged.
        /// </summary>
        public void AddMailTicket(dynamic Item, string strTicketID, cCommonVariables.StoredMailType sMailType, bool bUseMailOriginalDate)
        {
            if (!cCommonFunctions.LogAndCheck("AddMailTicket", "LORDEVOSyncLoader.cCreateTicket"))
                return;
            try
            {
                if (String.IsNullOrEmpty(strTicketID))
                    return;
                Redemption.SafePostItem NewItem;
                string JS;
                cStoredMails objStoredMails = new cStoredMails();
                cStoredMail NewMail = new cStoredMail();
                cRedemption objRedemption = new cRedemption();
                NewMail.InitByMail(Item, strTicketID, sMailType, bUseMailOriginalDate);
                if (!NewMail.IsEmpty)
                {
                    JS = objStoredMails.GetEmailSeparatorTemplateHTML(NewMail);
                    // Find returns only the first item matching the restriction, with the ID
                    // placed between single quotes in the filter text.
                    Microsoft.Office.Interop.Outlook._PostItem objOLMail = cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + NewMail.TicketID + "'");
                    if (objOLMail != null)
                    {
                        NewItem = objRedemption.GetSafeItem(objOLMail);
                        // The new content goes on top, with the separator first, then the stored
                        // mail's HTML, then the existing body read through the Redemption safe
                        // item, so the newest mail always appears first.
                        objOLMail.HTMLBody = JS + "<br>" + NewMail.HTML + "<br>" + NewItem.HTMLBody;
                        NewMail.ProcessAttachments(Item, objOLMail);
                        try
                        {
                            // For a rich-text source the post is saved before the converter turns
                            // its HTML images into inline images. A failure here is ignored, so
                            // the final save below still runs.
                            if (Item.BodyFormat == Convert.ToInt32(Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText))
                            {
                                objOLMail.Save();
                                cRTFtoHTML objRTFHTML = new cRTFtoHTML();
                                objRTFHTML.ChangeHTMLImageTOInlineImage(objOLMail, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // The unread flag is set before the save so that it is stored together
                            // with the new body and attachments.
                            if (NewMail.MakeTicketunRead == true)
                            {
                                objOLMail.UnRead = true;
                            }
                            objOLMail.Save();
                        }
                        catch
                        {
                        }
                        // Releases the post's COM reference here because each call fetches the
                        // post again.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objOLMail);
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Creates a COM object from the CLSID or from the DLL fallback, then drops it at once and
        /// forces a collection. Nothing is returned or stored.
        /// </summary>
        private void getSubfolder(string ParentEntryid, string Storeid, string subFolderName)
        {
            try
            {
                dynamic objSubFolder = null;
                Type objRedemptionType = null;
                try
                {
                    string guid = "4B363440-DADB-48E4-850C-88351962C1CC";
                    // If the class cannot be created from this CLSID, the code falls back to
                    // loading it from SelteRex.dll in the program folder, but only when that
                    // file exists.
                    objRedemptionType = Type.GetTypeFromCLSID(new Guid(guid));
                    objSubFolder = Activator.CreateInstance(objRedemptionType);
                    objRedemptionType = null;
                }
                catch
                {
                    try
                    {
                        string strFilePath = cCommonVariables.GetLORDEVOProgramFilesFolder() + "\\SelteRex.dll";
                        if (System.IO.File.Exists(strFilePath))
                        {
                            objSubFolder = Activator.CreateComInstanceFrom(strFilePath, "FolderHelpDeskClientTool.SubFolder").Unwrap();
                        }
                    }
                    catch
                    {
                    }
                }
                if (objSubFolder != null)
                {
                    GC.SuppressFinalize(objSubFolder);
                    objSubFolder = null;
                    GC.Collect();
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Looks for "Converted" under oufRootFolder through cCommonFunctions, then by its full
        /// Outlook path, and creates it only when both lookups fail. It returns the moved item, or
        /// null when the check or any step fails.
        /// </summary>
        public object MoveMailAfterTicket(dynamic ouiEmail, Microsoft.Office.Interop.Outlook.MAPIFolder oufRootFolder)
        {
            if (!cCommonFunctions.LogAndCheck("MoveMailAfterTicket", "LORDEVOSyncLoader.cCreateTicket"))
                return null;
            try
            {
                cOutlookCode objOutlookCode = new cOutlookCode();
                var oufSubFolder = cCommonFunctions.GetSubFolder(oufRootFolder, "Converted", false);
                if (oufSubFolder == null)
                {
                    try
                    {
                        // Path.Combine joins with a backslash, the separator Outlook uses in
                        // FolderPath; a failed lookup is ignored so that creation can follow.
                        oufSubFolder = objOutlookCode.getFolderFromOutlookPath(System.IO.Path.Combine(oufRootFolder.FolderPath, "Converted"));
                    }
                    catch
                    {
                    }
                    
                }
                if (oufSubFolder == null)
                {
                    // Folders.Add throws if the name already exists, which is why it runs only
                    // after both lookups return nothing.
                    oufSubFolder = oufRootFolder.Folders.Add("Converted");
                }
                object objMoveEmail = null;
                if (oufSubFolder != null)
                {
                    // Move returns the item in its new folder, which the caller receives in place
                    // of ouiEmail.
                    objMoveEmail = ouiEmail.Move(oufSubFolder);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oufSubFolder);
                }
                return objMoveEmail;
            }
            catch (System.Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return null;
            }
        }
    }
}
