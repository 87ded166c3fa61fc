using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// Work on Outlook items and folders through Redemption: safe items (body, sender,
    /// attachments, sending without security prompts), RDO folders and messages, the hidden
    /// settings items of folders, export and import of mails as files.
    /// </summary>
    public class cRedemption
    {
        #region Constants

        /// <summary>DASL prefix of the named properties in the public strings set (Outlook's user properties).</summary>
        public const string PublicStringsSchema = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/";

        /// <summary>Type of a message file (.msg) for SaveAs and Import.</summary>
        public const int olMSG = 3;

        #endregion

        #region Session

        /// <summary>A Redemption session sharing Outlook's logon.</summary>
        private Redemption.RDOSession GetSession()
        {
            Redemption.RDOSession objSession = Redemption.RedemptionLoader.new_RDOSession();
            if (cCommonFunctions.OutlookApp != null)
            {
                objSession.MAPIOBJECT = cCommonFunctions.OutlookApp.Session;
            }
            else
            {
                objSession.Logon(Type.Missing, Type.Missing, false, false);
            }
            return objSession;
        }

        /// <summary>Name of the logged-on mail user.</summary>
        public string GetCurrectUserName()
        {
            if (!cCommonFunctions.LogAndCheck("GetCurrectUserName", "bs365.cRedemption", "", "")) return "";
            try
            {
                Redemption.RDOAddressEntry objUser = GetSession().CurrentUser;
                return objUser == null ? "" : objUser.Name;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion

        #region RDO folders and items

        /// <summary>The RDO folder of an Outlook folder.</summary>
        public Redemption.RDOFolder GetRDOFolder(Outlook.MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("GetRDOFolder", "bs365.cRedemption", "", "")) return null;
            try
            {
                if (oufFolder == null) return null;
                return GetSession().GetFolderFromID(oufFolder.EntryID, oufFolder.StoreID);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>
        /// The RDO message with this EntryID: looked up in the store strStoreID when
        /// blnUseStore is true, else in every store.
        /// </summary>
        public object GetRDOItem(string strEntryID, string strStoreID, bool blnUseStore)
        {
            if (!cCommonFunctions.LogAndCheck("GetRDOItem", "bs365.cRedemption", "", strEntryID)) return null;
            try
            {
                if (string.IsNullOrEmpty(strEntryID)) return null;
                Redemption.RDOSession objSession = GetSession();
                if (blnUseStore && !string.IsNullOrEmpty(strStoreID))
                {
                    return objSession.GetMessageFromID(strEntryID, strStoreID);
                }
                return objSession.GetMessageFromID(strEntryID, Type.Missing);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>When the folder was created; the folder is opened in strStoreID when given.</summary>
        public DateTime GetFolderCreationDate(Outlook.MAPIFolder oufFolder, string strStoreID)
        {
            if (!cCommonFunctions.LogAndCheck("GetFolderCreationDate", "bs365.cRedemption", "", "")) return DateTime.MinValue;
            try
            {
                if (oufFolder == null) return DateTime.MinValue;
                Redemption.RDOFolder objFolder = GetSession().GetFolderFromID(oufFolder.EntryID, string.IsNullOrEmpty(strStoreID) ? oufFolder.StoreID : strStoreID);
                return objFolder.CreationTime;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return DateTime.MinValue;
            }
        }

        /// <summary>Who saved the item last ("" when not known).</summary>
        public string ItemLastModifiedby(object objItem)
        {
            if (!cCommonFunctions.LogAndCheck("ItemLastModifiedby", "bs365.cRedemption", "", "")) return "";
            try
            {
                if (objItem == null) return "";
                Redemption.RDOMail objMail = GetSession().GetRDOObjectFromOutlookObject(objItem) as Redemption.RDOMail;
                return objMail == null ? "" : objMail.LastModifierName;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// The folder path "\\Store\Folder\Sub" with the user part taken out of the store name
        /// ("Mailbox - John" gives "Mailbox"), so that the path is the same for every user.
        /// </summary>
        public string GetOLFolderPathWithoutUserID(Outlook.MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("GetOLFolderPathWithoutUserID", "bs365.cRedemption", "", "")) return "";
            try
            {
                if (oufFolder == null) return "";
                Redemption.RDOFolder objFolder = GetRDOFolder(oufFolder);
                string strPath = objFolder != null ? objFolder.FolderPath : oufFolder.FolderPath;
                string[] arrParts = strPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrParts.Length == 0) return "";
                arrParts[0] = RemoveUserFromStoreName(arrParts[0]);
                return "\\\\" + string.Join("\\", arrParts);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>A store name without its user part: "Public Folders - john@x.com" gives "Public Folders".</summary>
        public static string RemoveUserFromStoreName(string strStoreName)
        {
            if (!cCommonFunctions.LogAndCheck("RemoveUserFromStoreName", "bs365.cRedemption", "", strStoreName)) return strStoreName;
            if (string.IsNullOrEmpty(strStoreName)) return "";
            int intPos = strStoreName.IndexOf(" - ", StringComparison.Ordinal);
            return intPos > 0 ? strStoreName.Substring(0, intPos).Trim() : strStoreName.Trim();
        }

        #endregion

        #region Hidden fields of a folder

        /// <summary>
        /// The hidden item of the folder with this subject and message class; created (and saved)
        /// when blnCreate is true and there is none.
        /// </summary>
        private Redemption.RDOMail GetHiddenItem(string strFolderEntryID, string strStoreID, string strSubject, string strMessageClass, bool blnCreate)
        {
            Redemption.RDOFolder objFolder = GetSession().GetFolderFromID(strFolderEntryID, strStoreID);
            if (objFolder == null) return null;
            foreach (Redemption.RDOMail objHidden in objFolder.HiddenItems)
            {
                if (string.Equals(objHidden.Subject, strSubject, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(objHidden.MessageClass, strMessageClass, StringComparison.OrdinalIgnoreCase))
                {
                    return objHidden;
                }
            }
            if (!blnCreate) return null;
            Redemption.RDOMail objNew = objFolder.HiddenItems.Add(strMessageClass);
            objNew.Subject = strSubject;
            objNew.Save();
            return objNew;
        }

        /// <summary>
        /// Keeps a value in the named property strPropertyName of the folder's hidden item
        /// (subject strSubject, message class strMessageClass), creating the item when needed.
        /// </summary>
        public void AddPropertyInOutlookHiddenField(string strFolderEntryID, string strValue, string strSubject, string strMessageClass, string strPropertyName, string strStoreID)
        {
            if (!cCommonFunctions.LogAndCheck("AddPropertyInOutlookHiddenField", "bs365.cRedemption", "", strPropertyName)) return;
            try
            {
                if (string.IsNullOrEmpty(strFolderEntryID) || string.IsNullOrEmpty(strPropertyName)) return;
                Redemption.RDOMail objHidden = GetHiddenItem(strFolderEntryID, strStoreID, strSubject, strMessageClass, true);
                if (objHidden == null) return;
                objHidden.Fields[PublicStringsSchema + strPropertyName] = strValue ?? "";
                objHidden.Save();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The value kept by AddPropertyInOutlookHiddenField ("" when the folder has no such item or property).</summary>
        public string GetPropertyFromOutlookHiddenField(string strFolderEntryID, string strSubject, string strMessageClass, string strPropertyName, string strStoreID)
        {
            if (!cCommonFunctions.LogAndCheck("GetPropertyFromOutlookHiddenField", "bs365.cRedemption", "", strPropertyName)) return "";
            try
            {
                if (string.IsNullOrEmpty(strFolderEntryID) || string.IsNullOrEmpty(strPropertyName)) return "";
                Redemption.RDOMail objHidden = GetHiddenItem(strFolderEntryID, strStoreID, strSubject, strMessageClass, false);
                if (objHidden == null) return "";
                object objValue = objHidden.Fields[PublicStringsSchema + strPropertyName];
                return objValue == null ? "" : Convert.ToString(objValue);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        #endregion

        #region Safe items

        /// <summary>
        /// The safe item of an Outlook item (SafeMailItem, SafePostItem, SafeAppointmentItem,
        /// SafeTaskItem, SafeMeetingItem); null for anything else.
        /// </summary>
        public dynamic GetSafeItem(object objItem)
        {
            if (!cCommonFunctions.LogAndCheck("GetSafeItem", "bs365.cRedemption", "", "")) return null;
            try
            {
                Redemption.SafeItem objSafe = null;
                if (objItem is Outlook._MailItem) objSafe = Redemption.RedemptionLoader.new_SafeMailItem();
                else if (objItem is Outlook._PostItem) objSafe = Redemption.RedemptionLoader.new_SafePostItem();
                else if (objItem is Outlook._AppointmentItem) objSafe = Redemption.RedemptionLoader.new_SafeAppointmentItem();
                else if (objItem is Outlook._TaskItem) objSafe = Redemption.RedemptionLoader.new_SafeTaskItem();
                else if (objItem is Outlook._MeetingItem) objSafe = Redemption.RedemptionLoader.new_SafeMeetingItem();
                if (objSafe == null) return null;
                objSafe.Item = objItem;
                return objSafe;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Sends a mail through its safe item; the reference is cleared once it is sent.</summary>
        public void SendSafeEmail(ref Outlook._MailItem ouiMail)
        {
            if (!cCommonFunctions.LogAndCheck("SendSafeEmail", "bs365.cRedemption", "", "")) return;
            try
            {
                if (ouiMail == null) return;
                Redemption.SafeMailItem objSafeMail = Redemption.RedemptionLoader.new_SafeMailItem();
                objSafeMail.Item = ouiMail;
                objSafeMail.Send();
                ouiMail = null;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The sender's e-mail address of a safe item ("" when it has none).</summary>
        public string GetSenderEmail(object objSafeItem)
        {
            if (!cCommonFunctions.LogAndCheck("GetSenderEmail", "bs365.cRedemption", "", "")) return "";
            try
            {
                Redemption.SafeItem objSafe = objSafeItem as Redemption.SafeItem;
                if (objSafe == null) return "";
                Redemption.AddressEntry objSender = objSafe.Sender;
                if (objSender != null && !string.IsNullOrEmpty(objSender.SMTPAddress)) return objSender.SMTPAddress;
                return objSafe.SenderEmailAddress ?? "";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>
        /// Name, e-mail, phone and category of an address entry (a sender); phone and category come
        /// from the contact with that address in the Contacts folder.
        /// </summary>
        public cUser GetOutlookUserDetails(object objAddressEntry)
        {
            cUser objUser = new cUser();
            if (!cCommonFunctions.LogAndCheck("GetOutlookUserDetails", "bs365.cRedemption", "", "")) return objUser;
            try
            {
                if (objAddressEntry is Redemption.AddressEntry)
                {
                    Redemption.AddressEntry objEntry = (Redemption.AddressEntry)objAddressEntry;
                    objUser.FullName = objEntry.Name;
                    objUser.Email = string.IsNullOrEmpty(objEntry.SMTPAddress) ? objEntry.Address : objEntry.SMTPAddress;
                }
                else if (objAddressEntry is Redemption.RDOAddressEntry)
                {
                    Redemption.RDOAddressEntry objEntry = (Redemption.RDOAddressEntry)objAddressEntry;
                    objUser.FullName = objEntry.Name;
                    objUser.Email = string.IsNullOrEmpty(objEntry.SMTPAddress) ? objEntry.Address : objEntry.SMTPAddress;
                }
                else
                {
                    return objUser;
                }
                FillFromContact(objUser);
                return objUser;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return objUser;
            }
        }

        /// <summary>Lets the user pick a person from the address book; null when cancelled.</summary>
        public cUser PickUser()
        {
            if (!cCommonFunctions.LogAndCheck("PickUser", "bs365.cRedemption", "", "")) return null;
            try
            {
                Redemption.RDORecipients objRecipients = GetSession().AddressBook.ShowAddressBook(Type.Missing, cCommonFunctions.ProductName, true, true, Type.Missing, Type.Missing);
                if (objRecipients == null || objRecipients.Count == 0) return null;
                return GetOutlookUserDetails(objRecipients[1].AddressEntry);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        /// <summary>Phone, category and a missing name of a user from the contact with the user's e-mail.</summary>
        private void FillFromContact(cUser objUser)
        {
            if (cCommonFunctions.OutlookApp == null || string.IsNullOrEmpty(objUser.Email)) return;
            try
            {
                Outlook.MAPIFolder oufContacts = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                Outlook._ContactItem objContact = oufContacts.Items.Find("[Email1Address] = '" + objUser.Email.Replace("'", "''") + "'") as Outlook._ContactItem;
                if (objContact == null) return;
                if (string.IsNullOrEmpty(objUser.FullName)) objUser.FullName = objContact.FullName;
                objUser.Telephone = objContact.BusinessTelephoneNumber ?? "";
                objUser.Category = objContact.Categories ?? "";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Attachments

        /// <summary>True when the HTML body shows the attachment as an inline image ("cid:" reference).</summary>
        private static bool IsInline(string strHTMLBody, Redemption.RDOAttachment objAttachment)
        {
            if (string.IsNullOrEmpty(strHTMLBody) || string.IsNullOrEmpty(objAttachment.ContentID)) return false;
            return strHTMLBody.IndexOf("cid:" + objAttachment.ContentID, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The safe item of an item, or the safe item itself.</summary>
        private Redemption.SafeItem ToSafe(object objItem)
        {
            if (objItem is Redemption.SafeItem) return (Redemption.SafeItem)objItem;
            return GetSafeItem(objItem) as Redemption.SafeItem;
        }

        /// <summary>A path in strFolder for strFileName that no file has yet ("name (2).ext" ...).</summary>
        private static string UniqueFilePath(string strFolder, string strFileName)
        {
            string strName = Path.GetFileNameWithoutExtension(strFileName);
            string strExtension = Path.GetExtension(strFileName);
            string strPath = Path.Combine(strFolder, strFileName);
            for (int intIndex = 2; File.Exists(strPath); intIndex++)
            {
                strPath = Path.Combine(strFolder, strName + " (" + intIndex + ")" + strExtension);
            }
            return strPath;
        }

        /// <summary>A file name made of a text (characters a file name cannot hold become "_").</summary>
        private static string SafeFileName(string strText)
        {
            string strName = strText ?? "";
            foreach (char chInvalid in Path.GetInvalidFileNameChars()) strName = strName.Replace(chInvalid, '_');
            strName = strName.Replace('\\', '_').Replace('/', '_').Replace(':', '_').Trim();
            if (strName.Length > 100) strName = strName.Substring(0, 100);
            return strName.Length == 0 ? "Untitled" : strName;
        }

        /// <summary>Copies one attachment onto an Outlook item through a temporary file.</summary>
        private static void CopyAttachment(Redemption.RDOAttachment objAttachment, object objTarget)
        {
            string strTempFolder = Path.Combine(Path.GetTempPath(), "bs365Attachments", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strTempFolder);
            try
            {
                string strTempFile = Path.Combine(strTempFolder, SafeFileName(objAttachment.FileName));
                objAttachment.SaveAsFile(strTempFile);
                ((dynamic)objTarget).Attachments.Add(strTempFile, Outlook.OlAttachmentType.olByValue, Type.Missing, objAttachment.DisplayName);
            }
            finally
            {
                try { Directory.Delete(strTempFolder, true); } catch { }
            }
        }

        /// <summary>
        /// Copies the attachments of objSource onto objTarget; with blnOnlyInline only the inline
        /// images its HTML body shows. The target is not saved.
        /// </summary>
        public void CopyAttachments(object objSource, object objTarget, bool blnOnlyInline)
        {
            if (!cCommonFunctions.LogAndCheck("CopyAttachments", "bs365.cRedemption", "", "")) return;
            try
            {
                if (objSource == null || objTarget == null) return;
                Redemption.SafeItem objSafe = ToSafe(objSource);
                if (objSafe == null) return;
                string strHTML = objSafe.HTMLBody;
                foreach (Redemption.RDOAttachment objAttachment in objSafe.Attachments)
                {
                    if (blnOnlyInline && !IsInline(strHTML, objAttachment)) continue;
                    CopyAttachment(objAttachment, objTarget);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Copies the attachments of a mail that the ticket does not have yet (by file name);
        /// inline images only with blnIncludeInline. Returns the names of the new attachments
        /// (with no ticket, the names that would be copied). The ticket is not saved.
        /// </summary>
        public List<string> CopyNewAttachments(object objItem, Outlook._PostItem ouiTicket, bool blnIncludeInline)
        {
            List<string> lstNames = new List<string>();
            if (!cCommonFunctions.LogAndCheck("CopyNewAttachments", "bs365.cRedemption", "", "")) return lstNames;
            try
            {
                if (objItem == null) return lstNames;
                Redemption.SafeItem objSafe = ToSafe(objItem);
                if (objSafe == null) return lstNames;
                HashSet<string> hsExisting = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                if (ouiTicket != null)
                {
                    foreach (Outlook.Attachment objExisting in ouiTicket.Attachments) hsExisting.Add(objExisting.FileName);
                }
                string strHTML = objSafe.HTMLBody;
                foreach (Redemption.RDOAttachment objAttachment in objSafe.Attachments)
                {
                    if (!blnIncludeInline && IsInline(strHTML, objAttachment)) continue;
                    if (hsExisting.Contains(objAttachment.FileName)) continue;
                    if (ouiTicket != null) CopyAttachment(objAttachment, ouiTicket);
                    hsExisting.Add(objAttachment.FileName);
                    lstNames.Add(objAttachment.FileName);
                }
                return lstNames;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return lstNames;
            }
        }

        /// <summary>
        /// Saves the attachments of an item into strFolder and returns them by file name (inline
        /// images marked, their content id in InlineImageId).
        /// </summary>
        public Dictionary<string, cAttachment> getAttachments(object objItem, string strFolder)
        {
            Dictionary<string, cAttachment> dicAttachments = new Dictionary<string, cAttachment>(StringComparer.OrdinalIgnoreCase);
            if (!cCommonFunctions.LogAndCheck("getAttachments", "bs365.cRedemption", "", strFolder)) return dicAttachments;
            try
            {
                if (objItem == null || string.IsNullOrEmpty(strFolder)) return dicAttachments;
                Redemption.SafeItem objSafe = ToSafe(objItem);
                if (objSafe == null || objSafe.Attachments.Count == 0) return dicAttachments;
                if (!Directory.Exists(strFolder)) Directory.CreateDirectory(strFolder);
                string strHTML = objSafe.HTMLBody;
                HashSet<string> hsWritten = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (Redemption.RDOAttachment objAttachment in objSafe.Attachments)
                {
                    // A file left from an earlier export is replaced; two attachments of one name both stay.
                    string strPath = Path.Combine(strFolder, SafeFileName(objAttachment.FileName));
                    if (hsWritten.Contains(strPath)) strPath = UniqueFilePath(strFolder, SafeFileName(objAttachment.FileName));
                    hsWritten.Add(strPath);
                    if (File.Exists(strPath)) File.Delete(strPath);
                    objAttachment.SaveAsFile(strPath);
                    cAttachment objFile = new cAttachment();
                    objFile.AttachmentName = Path.GetFileName(strPath);
                    objFile.AttachmentID = objFile.AttachmentName;
                    objFile.AttachmentPath = strPath;
                    objFile.Isinline = IsInline(strHTML, objAttachment);
                    objFile.InlineImageId = objFile.Isinline ? objAttachment.ContentID : "";
                    dicAttachments[objFile.AttachmentName] = objFile;
                }
                return dicAttachments;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return dicAttachments;
            }
        }

        /// <summary>
        /// Adds the files of dicAttachments to an Outlook item (those it does not have yet, by
        /// name). A file is its AttachmentPath, or its name in strSourceFolder. With
        /// blnDeleteSource the files and strSourceFolder (when left empty) are removed afterwards.
        /// The item is not saved.
        /// </summary>
        public void MergeAttachmentsinOLItem(object objItem, Dictionary<string, cAttachment> dicAttachments, bool blnDeleteSource, string strSourceFolder)
        {
            if (!cCommonFunctions.LogAndCheck("MergeAttachmentsinOLItem", "bs365.cRedemption", "", strSourceFolder)) return;
            try
            {
                if (objItem == null || dicAttachments == null) return;
                HashSet<string> hsExisting = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (Outlook.Attachment objExisting in ((dynamic)objItem).Attachments) hsExisting.Add(objExisting.FileName);
                List<string> lstDone = new List<string>();
                foreach (cAttachment objAttachment in dicAttachments.Values)
                {
                    if (objAttachment == null) continue;
                    string strPath = objAttachment.AttachmentPath;
                    if ((string.IsNullOrEmpty(strPath) || !File.Exists(strPath)) && !string.IsNullOrEmpty(strSourceFolder))
                    {
                        strPath = Path.Combine(strSourceFolder, objAttachment.AttachmentName);
                    }
                    if (string.IsNullOrEmpty(strPath) || !File.Exists(strPath)) continue;
                    string strName = string.IsNullOrEmpty(objAttachment.AttachmentName) ? Path.GetFileName(strPath) : objAttachment.AttachmentName;
                    if (!hsExisting.Contains(Path.GetFileName(strPath)) && !hsExisting.Contains(strName))
                    {
                        ((dynamic)objItem).Attachments.Add(strPath, Outlook.OlAttachmentType.olByValue, Type.Missing, strName);
                        hsExisting.Add(Path.GetFileName(strPath));
                    }
                    lstDone.Add(strPath);
                }
                if (blnDeleteSource)
                {
                    foreach (string strPath in lstDone)
                    {
                        try { File.Delete(strPath); } catch { }
                    }
                    if (!string.IsNullOrEmpty(strSourceFolder)) cCommonFunctions.DeleteDirectoryIfnoFile(strSourceFolder);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Export and import of mails

        /// <summary>
        /// Writes a mail (of the ticket's sub folders) as a message file into strFolder and returns
        /// the file's path ("" when it failed).
        /// </summary>
        public string ExportEmail(object ouiTicket, object objMail, string strFolder)
        {
            if (!cCommonFunctions.LogAndCheck("ExportEmail", "bs365.cRedemption", "", strFolder)) return "";
            try
            {
                if (objMail == null || string.IsNullOrEmpty(strFolder)) return "";
                if (!Directory.Exists(strFolder)) Directory.CreateDirectory(strFolder);
                Redemption.RDOMail objRDOMail = GetSession().GetRDOObjectFromOutlookObject(objMail) as Redemption.RDOMail;
                if (objRDOMail == null) return "";
                string strPath = UniqueFilePath(strFolder, SafeFileName(objRDOMail.Subject) + ".msg");
                objRDOMail.SaveAs(strPath, olMSG);
                return strPath;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>Puts a message file written by ExportEmail back into a folder as a mail.</summary>
        public void ImportEmail(string strFilePath, Outlook.MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("ImportEmail", "bs365.cRedemption", "", strFilePath)) return;
            try
            {
                if (oufFolder == null || string.IsNullOrEmpty(strFilePath) || !File.Exists(strFilePath)) return;
                Redemption.RDOFolder objFolder = GetRDOFolder(oufFolder);
                if (objFolder == null) return;
                Redemption.RDOMail objMail = objFolder.Items.Add("IPM.Note");
                objMail.Import(strFilePath, olMSG);
                objMail.Save();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
