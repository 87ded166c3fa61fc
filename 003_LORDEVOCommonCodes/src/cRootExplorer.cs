/*
 * Reacts to Outlook explorer and sent-folder events by ending the application, stopping the sync,
 * or filing sent mail. Closing or quitting ends the application through
 * cCommonVariables.ApplicationEnd. A folder switch that leaves no explorer on the root folder
 * either asks the sync process to stop, when inspectors are still open, or ends the application. A
 * sent item gets a ticket ID from its subject, is recorded in stored mail history, and can be
 * copied into a per-ticket Sent subfolder; shared sent items with a ticket ID are moved into
 * oufLORDEVOSentItems. Small text files keep state between calls: the last handled sent-item
 * EntryID, and a folder's EntryID and StoreID joined by a separator.
 */
namespace LORDEVOCommonCodes
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.Office.Interop.Outlook;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using System.IO;
    using System.Runtime.CompilerServices;

    public partial class cRootExplorer
    {
        /// <summary>
        /// Item collections whose ItemAdd events are handled below; the finalizer releases each one
        /// that was set.
        /// </summary>
        private Items oisLORDEVOSentItems;
        private Items oisSharedSentFolder;
        /// <summary>
        /// Destination for mails moved by OisSharedSentFolder_ItemAdd; also released in the
        /// finalizer.
        /// </summary>
        public MAPIFolder oufLORDEVOSentItems;
        private const string PFHELPDESKSETTINGS = "PFHelpdeskSettings";
        public Explorer objLORDEVOExp;
        private bool Addin;
        private ExplorerEvents_10_Event explorerEvents;

        /// <summary>
        /// Closing the explorer and quitting both end the application the same way.
        /// </summary>
        private void explorerEvents_Close()
        {
            cCommonVariables.ApplicationEnd();
        }

        private void cRootExplorer_Quit()
        {
            cCommonVariables.ApplicationEnd();
        }

        private void objLORDEVOExp_FolderSwitch()
        {
            bool flag = false;
            // Scans every open explorer for one whose current folder has the same EntryID as
            // cCommonVariables.oufRoot; explorers with no current folder are skipped.
            foreach (Explorer explorer in bs365.cCommonFunctions.OutlookApp.Explorers)
            {
                if ((explorer != null) && (explorer.CurrentFolder != null))
                {
                    if (explorer.CurrentFolder.EntryID == cCommonVariables.oufRoot.EntryID)
                    {
                        flag = true;
                    }
                }
            }

            // No explorer shows the root folder any more: with at least one inspector open only
            // the sync is told to stop, otherwise the whole application ends.
            if (!flag)
            {
                if (bs365.cCommonFunctions.OutlookApp.Inspectors.Count > 0)
                {
                    cSendMessagetoLORDEVOSynch objSendMessagetoLORDEVOSynch = new cSendMessagetoLORDEVOSynch();
                    objSendMessagetoLORDEVOSynch.SendMessagetoLORDEVOSynch(cCommonVariables.LORDEVOSynchSendMessage.StopLORDEVOSync);
                }
                else
                {
                    cCommonVariables.ApplicationEnd();
                }
            }
        }

        private void FolderSwithTimer_Tick(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Releases each field's COM reference only when it was assigned, so fields that were never
        /// set cause no release call.
        /// </summary>
        ~cRootExplorer()
        {
            if (this.oisSharedSentFolder != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.oisSharedSentFolder);
            }
            if (this.oisLORDEVOSentItems != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.oisLORDEVOSentItems);
            }
            if (this.oufLORDEVOSentItems != null)
            {
                Marshal.ReleaseComObject(this.oufLORDEVOSentItems);
            }
        }

        private void WriteFileWithEntryID(string strPath, string strText)
        {
            // File.CreateText truncates any existing file, so the file only ever holds the latest
            // text written.
            StreamWriter writer = File.CreateText(strPath);
            writer.Write(strText);
            writer.Flush();
            writer.Close();
            writer = null;
        }

        private void oisPFHDSentItems_ItemAdd(object Item)
        {
            dynamic objItem = Item;
            // This file holds the EntryID of the last sent item handled and is used to drop a
            // repeated ItemAdd for the same item.
            string str = bs365.cCommonFunctions.GetPath("LORDEVO","SentEmailEntryID");
            Redemption.RDOFolder rdoFolder;
            Redemption.RDOMail rdoMail;
            if (File.Exists(str))
            {
                string s = File.ReadAllText(str);
                if (!string.IsNullOrEmpty(s))
                {
                    // Same item seen again: the file is deleted and the event ignored. Example:
                    // stored X, event for X removes the file and returns; a further event for X
                    // finds no file, writes X and is processed.
                    if (s == objItem.EntryID.Trim())
                    {
                        File.Delete(str);
                        return;
                    }
                }
                // A different item: its EntryID replaces the stored one before processing
                // continues.
                this.WriteFileWithEntryID(str, objItem.EntryID.Trim());
            }
            else
            {
                this.WriteFileWithEntryID(str, objItem.EntryID.Trim());
            }
            rdoFolder = null;
            rdoMail = null;

            // The parent folder's StoreID is needed later to reopen the item through RDO.
            MAPIFolder parent = objItem.Parent as MAPIFolder;
                
            if (bs365.cCommonFunctions.LogAndCheck("oisPFHDSentItems_ItemAdd", "LORDEVOCommonCodes.cRootExplorer"))
            {
                try
                {
                    
                    string ticketID = (string)objItem.Subject;
                    // The ticket ID may come back empty; the subfolder step checks for that, the
                    // history step does not.
                    ticketID = cOutput.TicketIDOfMessage(ticketID);
                    // The setting is read as an integer; any non-zero value saves the mail into
                    // the ticket history and reloads the ticket.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        
                        cStoredMails objStoredMail = new cStoredMails();
                        objStoredMail.AddReplyMail(Item, ticketID, cCommonVariables.StoredMailType.smtOutgoing, false, false);
                        cCommonVariables.BuildHistory(Item);
                        Outlook._PostItem ti = null;
                        try
                        {
                            // Finds the ticket post in the root folder by its Ticket ID property;
                            // a failed lookup leaves ti null, and the reload callback is still
                            // raised with an empty EntryID.
                            ti = (Outlook._PostItem)(cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + ticketID + "'"));
                        }
                        catch
                        {
                        }
                        string strticEntryID = "";
                        if (ti != null)
                        {
                            strticEntryID = ti.EntryID;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ti);
                            ti = null;
                        }
                        cCommonVariables.CreateLORDEVOClientCallBack(cCommonVariables.LORDEVOClientCallBack.ReloadTicket, strticEntryID);
                    }
                    
                    // Non-zero EmailSubFolders copies the sent mail into the ticket's Sent
                    // subfolder, but only when a ticket ID was found.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        if (!string.IsNullOrEmpty(ticketID))
                        {
                            MAPIFolder fol = cOutput.GetTicketSubFolder(ticketID, "Sent");
                            if (fol != null)
                            {
                                try
                                {
                                    bs365.cRedemption objRedemption = new bs365.cRedemption();
                                    rdoFolder = objRedemption.GetRDOFolder(fol);
                                    // The item is reopened by its EntryID and the parent's
                                    // StoreID; a failed open or copy is swallowed and the
                                    // subfolder is still released.
                                    rdoMail = objRedemption.GetRDOItem(objItem.EntryID, parent.StoreID, true) as Redemption.RDOMail;
                                    rdoMail.CopyTo(fol);
                                }
                                catch
                                {
                                }
                                Marshal.ReleaseComObject(fol);
                            }
                        }
                    }
                    
                }
                catch
                {
                }
                finally
                {

                    // Runs whether or not processing succeeded, releasing the incoming item and
                    // any RDO objects that were obtained.
                    if (objItem != null)
                    {
                        Marshal.ReleaseComObject(objItem);
                    }
                    
                    if (rdoFolder != null)
                    {
                        Marshal.ReleaseComObject(rdoFolder);
                    }
                    if (rdoMail != null)
                    {
                        Marshal.ReleaseComObject(rdoMail);
                    }
                }
            }
            
        }

        

        /// <summary>
        /// Writes "EntryID@bz365@StoreID", using "-" for any null or empty part so both fields are
        /// always present; GetFolderFromExistingInfo parses the same format.
        /// </summary>
        private void WriteSentFolderInfo(string strEntryID, string strStoreID, string strFilePath)
        {
            using (StreamWriter writer = System.IO.File.CreateText(strFilePath))
            {
                string value = "";
                if (string.IsNullOrEmpty(strEntryID))
                {
                    strEntryID = "-";
                }
                if (string.IsNullOrEmpty(strStoreID))
                {
                    strStoreID = "-";
                }
                value = strEntryID + "@bz365@" + strStoreID;
                writer.Write(value);
                writer.Flush();
                writer.Close();
            }
        }

        /// <summary>
        /// Returns null when the file is missing, empty or lacks the separator, when the EntryID is
        /// "-", or when opening the folder throws.
        /// </summary>
        private MAPIFolder GetFolderFromExistingInfo(string strPath)
        {
            MAPIFolder fol=null;
            try
            {
                if (System.IO.File.Exists(strPath))
                {
                    string s = System.IO.File.ReadAllText(strPath);
                    if (!string.IsNullOrEmpty(s))
                    {
                        if (s.Contains("@bz365@"))
                        {
                            string[] strIDs = System.Text.RegularExpressions.Regex.Split(s, "@bz365@");
                            // Since the text contains the separator, Split yields at least two
                            // parts, so index 1 exists. Example: "AB@bz365@-" gives EntryID "AB"
                            // and StoreID "", and GetFolderFromID receives the empty store ID.
                            if (strIDs.Count() > 0)
                            {
                                string strEntryid = strIDs[0].ToString();
                                string strStoreID = strIDs[1].ToString();
                                if (strEntryid == "-")
                                {
                                    strEntryid = "";
                                    return null;
                                }
                                if (strStoreID == "-")
                                {
                                    strStoreID = "";
                                }
                                fol = (Outlook.MAPIFolder)bs365.cCommonFunctions.OutlookApp.Session.GetFolderFromID(strEntryid, strStoreID);
                            }
                        }
                        
                    }
                }
            }
            catch
            {
            }
            return fol;
        }

        /// <summary>
        /// Moves a mail from the shared sent folder into oufLORDEVOSentItems only when its subject
        /// yields a ticket ID; other item types and mails without one stay where they are, and
        /// errors are swallowed.
        /// </summary>
        private void OisSharedSentFolder_ItemAdd(object Item)
        {
            if (bs365.cCommonFunctions.LogAndCheck("OisSharedSentFolder_ItemAdd", "LORDEVOCommonCodes.cRootExplorer"))
            {
                try
                {
                    if (Item is MailItem)
                    {
                        MailItem objMailItem = Item as MailItem;
                        string ticketID = objMailItem.Subject;
                        ticketID = cOutput.TicketIDOfMessage(ticketID);
                        if (!string.IsNullOrEmpty(ticketID))
                        {
                            objMailItem.Move(oufLORDEVOSentItems);
                        }
                    }
                }
                catch
                {
                }
            }
        }
    }
}
