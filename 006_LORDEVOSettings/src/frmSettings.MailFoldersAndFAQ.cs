/*
 * Backs several pages of the settings form: ticket statuses, monitored mail folders with a
 * no-live-monitoring switch, FAQ templates, the email signature and the built-in message
 * templates. Each method first calls cCommonFunctions.LogAndCheck and returns at once when it
 * yields false; exceptions are handed to cErrorHandling rather than rethrown, so a failing step
 * leaves the form open with whatever state was reached. Status, folder and FAQ edits go through
 * cCommonVariables.objDataLayer where needed, and then update the in-memory dictionaries under
 * cCommonVariables.objCommonSettings. Form fields such as strFAQTitle, strFAQSubject and
 * strSignature hold the last loaded values, which the TextChanged handlers and the save methods
 * compare against or fall back to.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

using bs365;
using WYSIWYGEditor;
using LORDEVOCommonCodes;

namespace LORDEVOSettings
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Turns one changed-status row into the shared field objIncomingStatus and returns the
        /// row's ChangeType, with its OriginalValue passed out as the old status name. On a failed
        /// gate or any exception it returns an empty string, and a missing key in Row throws and
        /// ends up in that same catch.
        /// </summary>
        string GetChangedStatusData(Dictionary<string, object> Row, out string strOldStatus)
        {
            // An out parameter must be assigned before any return, so it is cleared first; callers
            // therefore get "" for the old name whenever the gate check fails.
            strOldStatus = "";

            if (!cCommonFunctions.LogAndCheck("GetChangedStatusData", "LORDEVOSettings.frmSettings", "", "")) return "";

            try
            {
                string strChanggedType = "";

                // A new instance replaces the shared field on every call, so a caller must use it
                // before converting the next row.
                objIncomingStatus = new cStatus();
                
                // An empty ID leaves the cStatus default in place, while a non-numeric ID such as
                // "abc" is caught and becomes 0.
                if ((Row["ID"].ToString() != ""))
                {
                    try
                    {
                        objIncomingStatus.ID = Convert.ToInt32(Row["ID"]);
                    }
                    catch
                    {
                        objIncomingStatus.ID = 0;
                    }
                }

                objIncomingStatus.Status = Row["Status"].ToString().Trim();

                String strSequence = Row["Sequence"].ToString().Trim();

                // A non-numeric Sequence throws here and jumps to the outer catch, which returns
                // "" and leaves objIncomingStatus only partly filled.
                if (!String.IsNullOrEmpty(strSequence))
                {
                    objIncomingStatus.Sequence = Convert.ToInt32(strSequence);
                }

                String strKanbanColumnCount = Row["KanbanColumnCount"].ToString().Trim();

                if (!String.IsNullOrEmpty(strKanbanColumnCount))
                {
                int Temp = Convert.ToInt32(strKanbanColumnCount);

                    // Clamps the column count to at most 9: "12" gives 9 and "3" stays 3, while an
                    // empty value gives 1 below; there is no lower bound, so "0" or "-2" pass
                    // through unchanged.
                    if (Temp > 9)
                    {
                        Temp = 9;
                    }

                    objIncomingStatus.KanbanColumnCount = Convert.ToInt32(Temp);
                }
                else
                {
                    objIncomingStatus.KanbanColumnCount = 1;
                }

                // Returned untrimmed, so callers compare the raw ChangeType text.
                strChanggedType = Row["ChangeType"].ToString();

                strOldStatus = Row["OriginalValue"].ToString();

                return strChanggedType;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        void AddEditStatus(cStatus _objIncomingStatus, string OldStatus)
        {
            if (!cCommonFunctions.LogAndCheck("AddEditStatus", "LORDEVOSettings.frmSettings", "", "")) return;

            try
{
                if (cCommonVariables.objDataLayer != null)
                {
                    cStatus objNewStatus = new cStatus();

                    // The instance created above is discarded; the data layer's returned object is
                    // the one cached.
                    objNewStatus = cCommonVariables.objDataLayer.AddEditStatus(_objIncomingStatus);

                    if (objNewStatus != null)
                    {
                        // The old name is used as the key to remove, so a rename drops the entry
                        // stored under the previous name before the new name is inserted.
                        if (cCommonVariables.objCommonSettings.objStatuses.DicList.ContainsKey(OldStatus))
                        {
                            cCommonVariables.objCommonSettings.objStatuses.DicList.Remove(OldStatus);

                            if (!cCommonVariables.objCommonSettings.objStatuses.DicList.ContainsKey(objNewStatus.Status))
                            {
                                cCommonVariables.objCommonSettings.objStatuses.DicList.Add(objNewStatus.Status, objNewStatus);
                            }
                            else
                            {
                                cStatus existingStatus;
                                existingStatus = cCommonVariables.objCommonSettings.objStatuses.DicList[objNewStatus.Status]; 
                                cCommonVariables.objCommonSettings.objStatuses.DicList.Remove(objNewStatus.Status);
                                // Dictionary.Add throws if "@--@" plus the name is already
                                // present; the exception reaches the catch after the plain key has
                                // already been removed.
                                cCommonVariables.objCommonSettings.objStatuses.DicList.Add("@--@" + objNewStatus.Status, existingStatus);
                                cCommonVariables.objCommonSettings.objStatuses.DicList.Add(objNewStatus.Status, objNewStatus);
                            }
                        }
                        else
                        {
                            // Reached when the old name is not a plain key, such as for an entry
                            // that was earlier moved under the "@--@" prefix; that prefixed key is
                            // dropped and the same insertion rules follow.
                            if (cCommonVariables.objCommonSettings.objStatuses.DicList.ContainsKey("@--@" + OldStatus))
                            {
                                cCommonVariables.objCommonSettings.objStatuses.DicList.Remove("@--@" + OldStatus);

                                if (!cCommonVariables.objCommonSettings.objStatuses.DicList.ContainsKey(objNewStatus.Status))
                                {
                                    cCommonVariables.objCommonSettings.objStatuses.DicList.Add(objNewStatus.Status, objNewStatus);
                                }
                                else
                                {
                                    cStatus existingStatus;
                                    existingStatus = cCommonVariables.objCommonSettings.objStatuses.DicList[objNewStatus.Status];
                                    cCommonVariables.objCommonSettings.objStatuses.DicList.Remove(objNewStatus.Status);
                                    cCommonVariables.objCommonSettings.objStatuses.DicList.Add("@--@" + objNewStatus.Status, existingStatus);
                                    cCommonVariables.objCommonSettings.objStatuses.DicList.Add(objNewStatus.Status, objNewStatus);
                                }
                            }
                            else
                            {
                                // Indexer assignment adds or overwrites, so a status whose old
                                // name is not cached at all is simply inserted or replaced under
                                // its new name.
                                cCommonVariables.objCommonSettings.objStatuses.DicList[objNewStatus.Status] = objNewStatus;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Deletes a status by ID and drops it from the dictionary by name. The cached instance
        /// with the same ID is looked up first, so its Status text, which is the dictionary key, is
        /// used for removal rather than the incoming object's. If no ID matches, the incoming
        /// object's own Status is used.
        /// </summary>
        void DeleteStatus(cStatus _objIncomingStatus)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteStatus", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                // The loop only reads and breaks; the dictionary is modified after enumeration
                // ends, so the enumerator is not invalidated.
                foreach(cStatus status in cCommonVariables.objCommonSettings.objStatuses.DicList.Values){

                    if (status.ID == _objIncomingStatus.ID)
                    {
                        _objIncomingStatus = status;

                        break;

                    }
                }

                if (cCommonVariables.objDataLayer != null)
                {
                    // The cache is changed only when the data layer reports success, so a failed
                    // delete keeps the entry.
                    if (cCommonVariables.objDataLayer.DeleteStatus(_objIncomingStatus.ID))
                    {
                        cCommonVariables.objCommonSettings.objStatuses.DicList.Remove(_objIncomingStatus.Status);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Loads the no-live-monitoring flag into the checkbox, then fills lstMailFolders from the
        /// cached folder list.
        /// </summary>
        void AddMailFolders()
        {
            if (!cCommonFunctions.LogAndCheck("AddMailFolders", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                // The inner try means any failure while reading or converting the flag just
                // unchecks the box and still lets the folder list load.
                try
                {
                    cCommonVariables.objCommonSettings.getNoLiveMonitorSettings();
                    chkNoLive.Checked = Convert.ToBoolean(cCommonVariables.objCommonSettings.noLiveMonitoring);
                }
                catch
                {
                    chkNoLive.Checked = false;
                }

                cCommonVariables.objCommonSettings.EmailFolders.AddToComboOrList(lstMailFolders, "");
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #region " Email Start "

        /// <summary>
        /// Adds a folder name returned by callSyncwithSingleRequest. The dictionary key is the
        /// lower-cased name and the value keeps the original case, so "Inbox" after "INBOX" counts
        /// as a duplicate and is ignored; null or empty results are ignored too.
        /// </summary>
        private void btnAddEmail_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnAddEmail_Click", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            { 
                String strFolder = callSyncwithSingleRequest(cCommonVariables.LORDEVOSynchSendMessage.SynchSendMessageClient);
        
                if (!String.IsNullOrEmpty(strFolder))
                {
                    if (!cCommonVariables.objCommonSettings.EmailFolders.DicList.ContainsKey(strFolder.ToLower()))
                    {
                        cCommonVariables.objCommonSettings.EmailFolders.DicList[strFolder.ToLower()] = strFolder;
                        lstMailFolders.Items.Add(strFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Removes the first selected folder from both the dictionary and the list box. The key is
        /// lower-cased the same way btnAddEmail_Click stored it, and the list item is removed even
        /// when no matching key exists.
        /// </summary>
        private void btnRemoveEmail_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnRemoveEmail_Click", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (lstMailFolders.Items.Count > 0)
                {
                    if(lstMailFolders.SelectedIndex >= 0)

                        {
                        string strTemp = lstMailFolders.SelectedItems[0].ToString();

                        if (cCommonVariables.objCommonSettings.EmailFolders.DicList.ContainsKey(strTemp.ToLower()))
                        {
                            cCommonVariables.objCommonSettings.EmailFolders.DicList.Remove(strTemp.ToLower());
                        }

                        // SelectedItems[0] and SelectedIndex both refer to the first selected
                        // item, so the text looked up and the item removed agree.
                        lstMailFolders.Items.RemoveAt(lstMailFolders.SelectedIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Stores the box's CheckState as an integer (Unchecked 0, Checked 1, Indeterminate 2) in
        /// memory only; SaveEmailFolder writes it out through saveNoLiveMonitorSettings.
        /// </summary>
        private void chkNoLive_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("chkNoLive_CheckedChanged", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (cCommonVariables.objCommonSettings != null)
                {
                    cCommonVariables.objCommonSettings.noLiveMonitoring = Convert.ToInt32(chkNoLive.CheckState);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Rebuilds the folder collection from the list box, or replaces it with a new empty
        /// cSimpleList when the box is empty, and then saves the no-live flag whichever branch ran.
        /// </summary>
        void SaveEmailFolder()
        {
            if (!cCommonFunctions.LogAndCheck("SaveEmailFolder", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (lstMailFolders.Items.Count > 0)
                {
                    cCommonVariables.objCommonSettings.EmailFolders.FromComboOrList(lstMailFolders);
                }
                else
                {
                    cCommonVariables.objCommonSettings.EmailFolders = new cSimpleList();
                }

                cCommonVariables.objCommonSettings.saveNoLiveMonitorSettings();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Writes EmailFolders.ToString() under the "EmailFolders" key, so it stores whatever the
        /// collection holds at call time, including the empty list SaveEmailFolder may have just
        /// created.
        /// </summary>
        void SatEmailFolder()
        {
            if (!cCommonFunctions.LogAndCheck("SatEmailFolder", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailFolders", cCommonVariables.objCommonSettings.EmailFolders.ToString());
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region " FAQ Start "

        /// <summary>
        /// Reloads all FAQs from the database, lists them as numbered entries whose Tag is the
        /// title, selects the first and shows its title, body and the FAQ subject. Example: titles
        /// A and B give "[1] A" and "[2] B", with A loaded into the editor.
        /// </summary>
        void AddFAQ()
        {
            if (!cCommonFunctions.LogAndCheck("AddFAQ", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                HTMLFaqEditor.AutoScroll = true;
                HTMLFaqEditor.IEEditor.IsScrollBarShown = true;

                lstFAQ.View = View.List;
                lstFAQ.Items.Clear();

                string tag = "";

                int intListNo = 1;

                // The container is created before FromDatabase, because that method is called on
                // it.
                if (cCommonVariables.objCommonSettings.objFAQs == null)
                {
                    cCommonVariables.objCommonSettings.objFAQs = new cFAQs();
                }

                cCommonVariables.objCommonSettings.objFAQs.FromDatabase();

                if (cCommonVariables.objCommonSettings.objFAQs.DicList != null)
                {
                    if (cCommonVariables.objCommonSettings.objFAQs.DicList.Count > 0)
                    {
                        foreach(KeyValuePair<string, cFAQ> kvp in cCommonVariables.objCommonSettings.objFAQs.DicList){
                        ListViewItem item = new ListViewItem();
                        item.Text = "[" + intListNo + "] " + kvp.Value.TemplateTitle;
                        item.Tag = kvp.Value.TemplateTitle;
                        lstFAQ.Items.Add(item);

                        // tag keeps the first title in dictionary enumeration order, the same
                        // entry that becomes Items[0] below.
                        if (tag == "")
                        {
                            tag = kvp.Value.TemplateTitle;
                        }

                        intListNo++;
                        }

                        // Only reached when the dictionary had entries, so Items[0] exists.
                        lstFAQ.Items[0].Selected = true;

                    }
                }

                // With no FAQs, tag stays "" and this block is skipped, so DicList[""] is never
                // looked up.
                if (lstFAQ.Items.Count > 0)
                {
                    if (lstFAQ.SelectedItems.Count > 0)
                    {
                        cFAQ file = cCommonVariables.objCommonSettings.objFAQs.DicList[tag];

                        txtFAQTitle.Text = tag;
                        HTMLFaqEditor.HTML = file.TemplateBody;

                        cMain main = new cMain();
                        // The subject is also kept in strFAQSubject, the baseline
                        // txtFAQSubject_TextChanged compares against.
                        strFAQSubject = main.GetFAQSubject();

                        txtFAQSubject.Text = strFAQSubject;
                    }
                }

                // Disabled after the text boxes are filled, so any enabling caused by their text
                // changes is undone.
                btnUpdate.Enabled = false;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Saves the FAQ subject line, using a default when the box is empty. The box shows the
        /// [TICKETID] placeholder bare, while the stored value wraps it as {[TICKETID]}. Example:
        /// "Re {[TICKETID]}" is shown as "Re [TICKETID]" and stored as "Re {[TICKETID]}";
        /// unwrapping first keeps an already wrapped value from being wrapped twice.
        /// </summary>
        void SaveFAQ()
        {
            if (!cCommonFunctions.LogAndCheck("SaveFAQ", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (txtFAQSubject.Text == "")
                {
                    strFAQSubject = "Ticket: [SUBJECT] [TICKETID]";
                    txtFAQSubject.Text = strFAQSubject;
                }

                strFAQSubject = txtFAQSubject.Text.Replace("{[TICKETID]}", "[TICKETID]");

                txtFAQSubject.Text = strFAQSubject; 

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("FAQSubject",
                txtFAQSubject.Text.Replace("[TICKETID]", "{[TICKETID]}"));
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes the selected FAQ from the database, the list and the
        /// dictionary. With nothing selected strTAG stays "" and usually matches no key, so nothing
        /// happens. When no items remain, the subject and editor are cleared.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnRemove_Click", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                string strTAG = "";
                string strResult = "";

                if (lstFAQ.SelectedItems.Count > 0)
                {
                    strTAG = lstFAQ.SelectedItems[0].Tag.ToString();
                }

                if (cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(strTAG))
                {
                    // The confirmation text is the language string with [SUBJECT] replaced by the
                    // FAQ title.
                    strResult = cCommonVariables.objLang.LNGDELETEITEMSUBJECT.Replace("[SUBJECT]", strTAG);

                    if (cCommonFunctions.ShowMessageBox(strResult, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (lstFAQ.SelectedItems.Count > 0)
                        {
                            cCommonVariables.objDataLayer.DeleteFAQ(lstFAQ.SelectedItems[0].Tag.ToString());
                            // IndexOf gives the selected item's position for RemoveAt; these
                            // updates follow DeleteFAQ without checking what it returned.
                            lstFAQ.Items.RemoveAt(lstFAQ.Items.IndexOf(lstFAQ.SelectedItems[0]));
                            cCommonVariables.objCommonSettings.objFAQs.DicList.Remove(strTAG);
                        }
                    }

                    // Runs whatever the dialog answer was, so a "No" still resets the checked
                    // state and disables btnUpdate.
                    if (lstFAQ.Items.Count > 0)
                    {
                        lstFAQ.Items[0].Checked = true;
                    }
                    else
                    {
                        txtFAQSubject.Clear();
                        strFAQSubject = "";

                        string strEmptyBody = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD>" +
                            "<BODY></BODY></HTML>";

                        HTMLFaqEditor.HTML = strEmptyBody;
                    }

                    btnUpdate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Switches the FAQ page into add mode by setting btnUpdate's text to LNDADDTODB, which
        /// btnUpdate_Click tests to choose between adding and updating. It then clears the title,
        /// loads the default subject and puts an empty paragraph document in the editor.
        /// </summary>
        private void btnNewFAQ_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnNewFAQ_Click", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                btnUpdate.Text = cCommonVariables.objLang.LNDADDTODB;

                txtFAQTitle.Clear();

                cMain main = new cMain();

                txtFAQSubject.Text = main.GetFAQSubject();

                txtFAQTitle.Focus();

                string strNewBody = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD>" +
                    "<BODY><P></P></BODY></HTML>";

                HTMLFaqEditor.HTML = strNewBody;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Adds or updates an FAQ, depending on whether btnUpdate's text equals LNDADDTODB. A title
        /// already in the dictionary is rejected with a message, except when an update keeps its
        /// own title. On success the subject is saved to the database and, if that succeeds, to
        /// OtherSettings. AddFAQ then reloads the list from the database.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnUpdate_Click", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                // The DOCTYPE line is stripped from the editor HTML before saving, along with
                // every Environment.NewLine.
                string bodyText = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">";
                string strTitle;

                strTitle = txtFAQTitle.Text;

                if (strTitle == null)
                {
                    strTitle = "";
                }

                if (btnUpdate.Text == cCommonVariables.objLang.LNDADDTODB)
                {
                    if (cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(strTitle))
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAQDUPLICATE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    if (cCommonVariables.objDataLayer != null)
                    {
                        cFAQ FAQ = new cFAQ();

                        FAQ.TemplateTitle = strTitle;
                        // Example: "<!DOCTYPE …>\r\n<HTML>…" becomes "<HTML>…" on one line; on
                        // Windows only "\r\n" pairs are removed, so a lone "\n" stays.
                        FAQ.TemplateBody = HTMLFaqEditor.HTML.Replace(bodyText, "").Replace(Environment.NewLine, "");

                        cFAQ added = cCommonVariables.objDataLayer.AddEditFAQ(FAQ);

                        if (added != null)
                        {
                            if (cCommonVariables.objDataLayer.AddEditFAQSubject(txtFAQSubject.Text.Trim()))
                            {
                                cCommonVariables.objCommonSettings.OtherSettings.SetValue("FAQSubject",
                                txtFAQSubject.Text.Replace("[TICKETID]", "{[TICKETID]}"));
                            }

                            // Cached under the typed title so the duplicate check sees it even
                            // before AddFAQ reloads.
                            cCommonVariables.objCommonSettings.objFAQs.DicList[FAQ.TemplateTitle] = added;

                            AddFAQ();
                        }
                    }
                }
                else
                {
                    if (cCommonVariables.objDataLayer != null)
                    {
                        cFAQ FAQ = new cFAQ();

                        if (lstFAQ.SelectedItems.Count > 0)
                        {
                            string strOldTitle = lstFAQ.SelectedItems[0].Tag.ToString();
                            // The selected item's Tag is its title; keeping the original
                            // TemplateID lets the data layer edit the same record even when the
                            // title changes. A Tag with no dictionary entry throws here and goes
                            // to the catch.
                            int iOldTemplateID = cCommonVariables.objCommonSettings.objFAQs.DicList[strOldTitle].TemplateID;

                            // The duplicate check only runs on a rename, so saving a body change
                            // under the same title is allowed.
                            if (strOldTitle != strTitle)
                            {
                                if (cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(strTitle))
                                {
                                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAQDUPLICATE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                            FAQ.TemplateID = iOldTemplateID;
                            FAQ.TemplateTitle = strTitle;
                            FAQ.TemplateBody = HTMLFaqEditor.HTML.Replace(bodyText, "").Replace(Environment.NewLine, "");

                            cFAQ added = cCommonVariables.objDataLayer.AddEditFAQ(FAQ);

                            if (added != null)
                            {
                                if (cCommonVariables.objDataLayer.AddEditFAQSubject(txtFAQSubject.Text.Trim()))
                                {
                                    cCommonVariables.objCommonSettings.OtherSettings.SetValue("FAQSubject", 
                                    txtFAQSubject.Text.Replace("[TICKETID]", "{[TICKETID]}"));
                                }

                                if (cCommonVariables.objCommonSettings.objFAQs.DicList.ContainsKey(strOldTitle))
                                {
                                    // Removing before adding rekeys a renamed FAQ without leaving
                                    // the old title behind.
                                    cCommonVariables.objCommonSettings.objFAQs.DicList.Remove(strOldTitle);
                                    cCommonVariables.objCommonSettings.objFAQs.DicList.Add(added.TemplateTitle, added);
                                }

                                AddFAQ();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Loads the selected FAQ into the editor and stores strFAQTitle and strHTMLBodyText as the
        /// unchanged baseline. It also switches btnUpdate to update mode and disables it until an
        /// edit differs. The count checks skip the moment when the selection is cleared before a
        /// new item is selected.
        /// </summary>
        private void lstFAQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("lstFAQ_SelectedIndexChanged", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (lstFAQ.Items.Count > 0)
                {
                    if (lstFAQ.SelectedItems.Count > 0)
                    {
                        strFAQTitle = cCommonVariables.objCommonSettings.objFAQs.DicList[lstFAQ.SelectedItems[0].Tag.ToString()].TemplateTitle;
                        txtFAQTitle.Text = strFAQTitle;

                        cMain main = new cMain();

                        txtFAQSubject.Text = main.GetFAQSubject();
                        HTMLFaqEditor.HTML = cCommonVariables.objCommonSettings.objFAQs.DicList[lstFAQ.SelectedItems[0].Tag.ToString()].TemplateBody;

                        strHTMLBodyText = HTMLFaqEditor.HTML;
                        btnUpdate.Text = cCommonVariables.objLang.LNGUPDATE;
                        btnUpdate.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Enables btnUpdate only for a non-empty title that differs from the loaded one. Example:
        /// with "Reset" loaded, typing "Reset2" enables it and going back to "Reset" disables it,
        /// even if the subject was also changed, because each handler overwrites Enabled on its
        /// own.
        /// </summary>
        private void txtFAQTitle_TextChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtFAQTitle_TextChanged", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (txtFAQTitle.Text != "" && txtFAQTitle.Text != strFAQTitle)
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    btnUpdate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Same rule as the title box, measured against strFAQSubject; an empty subject always
        /// disables the button.
        /// </summary>
        private void txtFAQSubject_TextChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtFAQSubject_TextChanged", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (txtFAQSubject.Text != "" && txtFAQSubject.Text != strFAQSubject)
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    btnUpdate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
         }

        #endregion

        #region " Signature Start "

        /// <summary>
        /// Loads the "EmailSignature" setting into the signature editor and into strSignature,
        /// which SaveSignature falls back to. An empty or null value is replaced by an empty
        /// paragraph document. Nothing changes when the settings objects are null. The dynamic cast
        /// converts at run time, so a non-string value throws and is caught below.
        /// </summary>
        void AddSingnature()
        {
            if (!cCommonFunctions.LogAndCheck("AddSingnature", "LORDEVOSettings.frmSettings", "", "")) return;

            try
        {
                HTMLSignatureEditor.AutoScroll = true;
                HTMLSignatureEditor.IEEditor.IsScrollBarShown = true;

                string strSinature = "";

                if (cCommonVariables.objCommonSettings != null)
                {
                    if (cCommonVariables.objCommonSettings.OtherSettings != null)
                    {
                        strSinature = (dynamic)cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSignature", cCommonVariables.PropertyDataType.Text);
                        
                        if (!string.IsNullOrEmpty(strSinature))
                        {
                            HTMLSignatureEditor.HTML = strSinature;

                            strSignature = strSinature;
            }
                        else
                        {
                            strSinature = "<HTML><HEAD><META content=\"MSHTML 6.00.6001.18099\" name=GENERATOR></HEAD>" +
                                "<BODY><P></P></BODY></HTML>";

                            HTMLSignatureEditor.HTML = strSinature;
                            strSignature = strSinature;
        }
    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Writes the signature, trimmed, to "EmailSignature". While IsSignatureSelected is true
        /// the editor's current HTML is used; otherwise the value last loaded by AddSingnature is
        /// written back.
        /// </summary>
        void SaveSignature()
        {
            if (!cCommonFunctions.LogAndCheck("AddTicketFormSettings", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                string strSignatureTemp;

                if (IsSignatureSelected)
                {
                    strSignatureTemp = HTMLSignatureEditor.HTML;
                }
                else
                {
                    strSignatureTemp = strSignature;
                }

                cCommonVariables.objCommonSettings.OtherSettings.SetValue("EmailSignature", strSignatureTemp.Trim());
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region " Template Start "

        /// <summary>
        /// Rebuilds the template list with one 300-pixel column and eight fixed entries. Each
        /// entry's Tag is the template id that LoadTemplate receives and its Text comes from the
        /// language object. The first entry, EmailToCaller, is then loaded.
        /// </summary>
        void AddTemplate()
        {
            if (!cCommonFunctions.LogAndCheck("AddTemplate", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                HTMLTamplateEditor.AutoScroll = true;
                HTMLTamplateEditor.IEEditor.IsScrollBarShown = true;

                lstTamplate.Columns.Clear();
                lstTamplate.Items.Clear();

                lstTamplate.Columns.Add("", cCommonVariables.objLang.LNGSELECTTEMPLATEEDIT, 300);

                ListViewItem item = new ListViewItem();
                item.Tag = "EmailToCaller"; item.Text = cCommonVariables.objLang.LNGSENDEMAILCALLER; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "EmailToResponsible"; item.Text = cCommonVariables.objLang.LNGSENDEMAILRESPONSIBLE; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "NewHTML"; item.Text = cCommonVariables.objLang.LNGNEW; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "PrintOut"; item.Text = cCommonVariables.objLang.LNGPRINT; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "CloseTicketNotifyTemplate"; item.Text = cCommonVariables.objLang.LNGCLOSETICKETNOTIFY; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "NewTicketNotificationEmail"; item.Text = cCommonVariables.objLang.LNGAUTOMATICNOTIFICATIONEMAIL; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "ConvertedEmailMessage"; item.Text = cCommonVariables.objLang.LNGCONFIRMATION; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                item = new ListViewItem();
                item.Tag = "NewReplyFromCaller"; item.Text = cCommonVariables.objLang.LNGREPLYNOTIFICATION; item.ImageIndex = 1;
                lstTamplate.Items.Add(item);

                LoadTemplate("EmailToCaller");
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Records the template id in cSettingConstants.strCurrentTemplateId and fills the editor
        /// with that template's default HTML and txtFileds with its macro definitions. Only
        /// ConvertedEmailMessage and EmailToCaller show the subject line, each with its own subject
        /// loaded through cMain.
        /// </summary>
        void LoadTemplate(string strTemplateId)
        {
            if (!cCommonFunctions.LogAndCheck("LoadTemplate", "LORDEVOSettings.frmSettings", "", "")) return;

            try
     {
                cMain main = new cMain();

                cSettingConstants.strCurrentTemplateId = strTemplateId;

                if (cSettingConstants.strCurrentTemplateId == "ConvertedEmailMessage")
                {
                    SwitchFormMode(cSettingConstants.TemplateEditMode.temWithSubjectLine);
                    txtSubjectAndID.Text = main.LoadTamplateSubject();
                }
                else if (cSettingConstants.strCurrentTemplateId == "EmailToCaller")
                {
                    SwitchFormMode(cSettingConstants.TemplateEditMode.temWithSubjectLine);
                    txtSubjectAndID.Text = main.LoadMailToCaller();
                }
                else
                {
                    // Simple mode only hides txtSubjectAndID without clearing it, so it still
                    // holds the last subject shown.
                    SwitchFormMode(cSettingConstants.TemplateEditMode.temSimple);
                }

                // strEmailToFolder keeps the HTML as loaded, separate from later edits in the
                // editor.
                strEmailToFolder = cSettingConstants.GetDefaultTamplate(strTemplateId);

                HTMLTamplateEditor.HTML = strEmailToFolder;

                txtFileds.Text = cSettingConstants.LoadMacroDefinitions(cSettingConstants.strCurrentTemplateId);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Shows the subject label and box for temWithSubjectLine and hides them for temSimple; any
        /// other mode value leaves both unchanged.
        /// </summary>
        void SwitchFormMode(cSettingConstants.TemplateEditMode mode)
        {
            if (!cCommonFunctions.LogAndCheck("SwitchFormMode", "LORDEVOSettings.frmSettings", "", "")) return;

            try
            {
                if (mode == cSettingConstants.TemplateEditMode.temSimple)
                {
                    lblSubject.Visible = false;
                    txtSubjectAndID.Visible = false;
                }
                else if (mode == cSettingConstants.TemplateEditMode.temWithSubjectLine)
                {
                    lblSubject.Visible = true;
                    txtSubjectAndID.Visible = true;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
