/*
 * Walks every subfolder of the root folder and treats a numerically named one as a ticket ID. It
 * loads that ticket, saves a stored-mail record for it, and copies the items of its "Received" and
 * "Sent" subfolders into the stored-mail collection as customer-received and customer-sent mail. A
 * progress event is raised for each converted ticket. Afterwards it asks the user, or in silent
 * mode follows bDelete, whether to delete the converted folders, and MailsDeleted reports whether
 * that deletion pass ran. It returns false if the gate fails, if settings or the root are missing,
 * or if any exception occurs.
 */
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using System;
using bs365;

namespace ObraNia
{
    class cSubFolderConv
    {
        //=========================================
        #region Delegates
        public delegate void ProgressChange(int lProgress, int lMaxProgress, string strStatus);
        /// <summary>
        /// Raised once per converted ticket with the running count, the root's total subfolder
        /// count and the ticket subject.
        /// </summary>
        public event ProgressChange OnProgressChange;
        #endregion
        //=========================================

        //=========================================
        #region Private
        private bool bWasDeleted;
        #endregion
        //=========================================

        //=========================================
        #region Properties
        /// <summary>
        /// returns if mails were deleted (only on ConvertSubFoldersToMailStore)
        /// </summary>
        public bool MailsDeleted
        {
            get
            {
                // This becomes true only when the deletion pass runs, and nothing in this class
                // resets it.
                return bWasDeleted;
            }
        }
        #endregion
        //=========================================

        //=========================================
        #region Methods, Functions

        /// <summary>
        /// converts the ticket mailboxes to the new mailstores
        /// </summary>
        /// <param name="bSilent">if true no messagebox is displayed</param>
        /// <param name="bDelete">delete the mailbox</param>
        /// <returns>success of the operation</returns>
        public bool ConvertSubFoldersToMailStore(bool bSilent, bool bDelete)
        {
            if (!cCommonFunctions.LogAndCheck(System.Reflection.MethodBase.GetCurrentMethod().Name, "ObraNia.cSubFolderConv", string.Empty, string.Empty))
                return false;

            try
            {
                cStoredMails objStoreMailCollection = new cStoredMails();

                // Without settings or a root folder, nothing is converted and false is returned.
                if ((cCommonVariables.objCommonSettings == null) || (cCommonVariables.oufRoot == null))
                {
                    return false;
                }

                // The maximum counts every root subfolder, including skipped ones. For example,
                // with 10 subfolders of which 8 convert, the last event reports 8 of 10.
                int lMax = cCommonVariables.oufRoot.Folders.Count;

                int lProgress;
                cValidationClient objValClient = new cValidationClient();
                List<string> lstConverted = new List<string>();


                // Starting at 1 makes the first converted ticket report 1.
                lProgress = 1;
                foreach (MAPIFolder oufTicketMailBox in cCommonVariables.oufRoot.Folders)
                {
                    bool bLoadError;
                    string strTicketID;
                    cTicket objTicket = new cTicket();
                    strTicketID = oufTicketMailBox.Name;
                    // A folder with a non-numeric name such as "Archive" is skipped, never added
                    // to lstConverted, and so never deleted.
                    if (objValClient.IsNumeric(strTicketID))//validate name of the folder
                    {
                        bLoadError = false;
                        //init the ticket
                        if (objTicket.LoadByID(strTicketID))
                        {
                            cStoredMail objStoreMail = new cStoredMail();
                            objStoreMail.InitByTicket(objTicket);
                            // An empty record is not saved, but the folder's mails are still
                            // copied because bLoadError stays false.
                            if (!objStoreMail.IsEmpty)
                            {
                                objStoreMail.DBSave();
                            }
                        }
                        else
                        {
                            // A ticket that fails to load has its mails left uncopied and its
                            // folder kept out of the deletion list.
                            bLoadError = true;
                        }

                        #region Save Mails
                        if (!bLoadError)
                        {
                            MAPIFolder oufRec = null;
                            oufRec = cCommonFunctions.GetSubFolder(oufTicketMailBox, "Received", false);
                            // A missing "Received" subfolder skips only this step; the "Sent"
                            // subfolder is still processed.
                            if (oufRec != null)
                            {
                                //add all mails of the received folder as incomming mails
                                foreach (object oumMail in oufRec.Items)
                                {
                                    objStoreMailCollection.AddReplyMail(oumMail, strTicketID, cCommonVariables.StoredMailType.ReceivedFromCustomer, true, false);
                                    // Each item is released right after it is added, so COM
                                    // references do not build up in large folders.
                                    Marshal.ReleaseComObject(oumMail);
                                }
                            }
                            if (oufRec != null)
                            {
                                Marshal.ReleaseComObject(oufRec);
                            }

                            MAPIFolder oufSent = null;
                            oufSent = cCommonFunctions.GetSubFolder(oufTicketMailBox, "Sent", false);
                            if (oufSent != null)
                            {
                                //add all mails of the sent folder as outgoing mail
                                foreach (object oumMail in oufSent.Items)
                                {
                                    objStoreMailCollection.AddReplyMail(oumMail, strTicketID, cCommonVariables.StoredMailType.SentToCustomer, true, false);
                                    Marshal.ReleaseComObject(oumMail);
                                }
                            }
                            if (oufSent != null)
                            {
                                Marshal.ReleaseComObject(oufSent);
                            }

                            // Progress is reported only after both subfolders of a converted
                            // ticket are done.
                            OnProgressChange(lProgress, lMax, objTicket.Subject);
                            lProgress++;
                            // Only names recorded here are eligible for deletion later.
                            lstConverted.Add(strTicketID);
                        }
                        #endregion
                    }

                    if (oufTicketMailBox != null)
                    {
                        // Every top-level folder is released, whether or not it was converted.
                        Marshal.ReleaseComObject(oufTicketMailBox);
                    }
                }

                bool bConvert;
                // In interactive mode the user's answer decides and bDelete is ignored.
                if (!bSilent)
                {
                    //display a messagebox if required
                    if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGDELETESUBFOLDERSQUESTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        bConvert = true;
                    }
                    else
                    {
                        bConvert = false;
                    }
                }
                else
                {
                    //convert in silent mode = convert if bDelete is set to TRUE
                    bConvert = bDelete;
                }

                //delete the mailboxes if required
                if (bConvert)
                {
                    // Deletion removes only the subfolders of the root that were converted above.
                    for (int i = cCommonVariables.oufRoot.Folders.Count; i >= 1; i--)
                    {
                        // The Folders collection is walked backwards by index, since it changes
                        // as entries are deleted.
                        MAPIFolder oufTicketMailBox = cCommonVariables.oufRoot.Folders[i];
                        // The name check means folders that failed to load, or were not numeric,
                        // survive the deletion pass.
                        if (lstConverted.Contains(oufTicketMailBox.Name))
                            oufTicketMailBox.Delete();
                        // Each folder is released after its possible deletion, including folders
                        // that were kept.
                        Marshal.ReleaseComObject(oufTicketMailBox);
                    }
                    // This is set whenever the deletion pass runs, even if no folder name matched.
                    bWasDeleted = true;
                }

                // True means the pass finished; tickets that failed to load do not change the
                // result.
                return true;
            }
            catch (Exception ex)
            {
                // If the exception came from the deletion loop, some folders may already be gone
                // while MailsDeleted still reports false.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }
        #endregion
        //=========================================
    }
}
