/*
 * Handles the actions of a ticket form in an Outlook add-in pane: clicks on elements of the
 * embedded HTML property page, the add-work button and the toolbar. Each method first calls
 * cCommonFunctions.LogAndCheck and returns early if it fails. Each method then hands any exception
 * to cErrorHandling. Handlers that act on the ticket load the current post item with
 * LoadCurrentItem and pass it on to a helper. They then release the COM reference and force a
 * collection. For output actions such as print, forward, FAQ reply and sending mail, an unchanged
 * ticket goes straight to ManualOutPut; for a changed ticket, the message is enqueued on
 * OutputQueue and SaveTicketProperties is then called. Closing saves, runs CheckFilledOut, saves
 * again, closes the inspector and fetches the item again by its EntryID for a database callback.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Office.Interop.Outlook;
using AddinExpress.OL;

using bs365;
using bs365.Forms;

using LORDEVOCommonCodes;
using SelteRex.Properties;

using Exception = System.Exception;


namespace SelteRex
{
    public partial class frmFHDHTML : ADXOlForm
    {

        /// <summary>
        /// Selects the option in the drop-down objDD whose text equals strValue. If no option
        /// matches, a new OPTION carrying that text is created in the webProperties document,
        /// marked selected and appended. The value therefore always ends up shown, even when it is
        /// not in the list. The ref parameter is not reassigned here.
        /// </summary>
        private void setDDNewEntry(ref HtmlElement objDD, string strValue)
        {
            // If the logging check fails, nothing is selected and no option is added.
            if (!cCommonFunctions.LogAndCheck("setDDNewEntry", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {

                bool bolFound = false;

                foreach (HtmlElement child in objDD.Children)
                {
                    // Options match on their exact, case-sensitive inner text, not on their value
                    // attribute.
                    if (child.InnerText == strValue)
                    {
                        child.SetAttribute("Selected", true.ToString());
                        bolFound = true;
                        // Stopping at the first match means this method sets Selected on only one
                        // option. It does not clear options that were selected earlier.
                        break;
                    }

                    // This catches the empty case that the equality test above misses. For
                    // example, a null strValue against an option whose text is "" selects that
                    // option.
                    if (String.IsNullOrEmpty(child.InnerText) && String.IsNullOrEmpty(strValue))
                    {
                        child.SetAttribute("Selected", true.ToString());
                        bolFound = true;
                        break;
                    }
                }

                // Reached when no option matched, for example when a stored value is no longer in
                // the list. The value is then kept as a new selected option.
                if (!bolFound)
                {
                    HtmlElement objOPT;
                    objOPT = webProperties.Document.CreateElement("OPTION");
                    objOPT.InnerText = strValue;
                    objOPT.SetAttribute("Selected", true.ToString());
                    objDD.AppendChild(objOPT);
                }
            }
            catch (Exception ex)
            {
                // The stack trace skips this method's own frame and captures file and line info.
                // The exception is not rethrown, so the caller carries on.
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }


        #region EVENTS

        /// <summary>
        /// Runs when the caller email image is clicked. If the form is editable and the "Caller
        /// email" field has a value, it queues a send-mail-to-caller message and saves the ticket
        /// properties. It returns true in every path, including a failed logging check or a caught
        /// error.
        /// </summary>
        private bool objImgEmailCaller_onclick()
        {
            if (!cCommonFunctions.LogAndCheck("objImgEmailCaller_onclick", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return true;

            try
            {
                if (!IsReadOnly)
                {
                    // The post item returned here is released by this handler below. A null result
                    // ends the handler without doing anything.
                    _PostItem objPost = LoadCurrentItem();

                    if (objPost != null)
                    {
                        HtmlElement objCallerEmail;

                        // The element id contains a space, so it must match the HTML page exactly.
                        objCallerEmail = webProperties.Document.GetElementById("Caller email");

                        string strCallerEmal = objCallerEmail.GetAttribute("value");

                        if (objCallerEmail != null)
                        {
                            if (!String.IsNullOrEmpty(strCallerEmal))
                            {
                                // The message is already in OutputQueue when SaveTicketProperties
                                // runs on the next line.
                                OutputQueue.Enqueue(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchSENDMAILCALLER);

                                SaveTicketProperties(objPost, false, false);
                            }

                            objCallerEmail = null;
                        }

                        // Runs whether or not mail was queued, so the Outlook item is never held
                        // after the handler returns.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                        objPost = null;
                        System.GC.Collect();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

            return true;
        }

        private bool objCallerPhoneEvent_onclick()
        {
            if (!cCommonFunctions.LogAndCheck("objobjCallerPhoneEvent_onclick", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return false;

            try
            {
                bool blnReturn = false;

                // The element is stored in the form-level field objCallerPhone rather than a
                // local, so the field still holds it after the handler returns.
                objCallerPhone = webProperties.Document.GetElementById("Caller phone");

                if (objCallerPhone != null)
                {
                    if (!String.IsNullOrEmpty(objCallerPhone.GetAttribute("value")))
                    {
                        string urlCall = "callto://" + objCallerPhone.GetAttribute("value");
                        cCommonFunctions.ExecuteURL(urlCall);
                        blnReturn = true;
                    }
                }

                return blnReturn;
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return false;
            }
        }

        /// <summary>
        /// Works like the caller email handler, but the value is the selected entry of the
        /// "Responsible" drop-down. The message is queued and the ticket saved only if
        /// cTicket.ReadFromOutlook succeeds on the post item. The ticket data read there is not
        /// used further here. It returns true in every path.
        /// </summary>
        private bool objImgEmailResponsible_onclick()
        {
            if (!cCommonFunctions.LogAndCheck("objImgEmailResponsible_onclick", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return true;

            try
            {
                if (!IsReadOnly)
                {
                    _PostItem objPost = LoadCurrentItem();

                    if (objPost != null)
                    {
                        HtmlElement objResponsible;
                        
                        objResponsible = webProperties.Document.GetElementById("Responsible");

                        string strResponsible = GetHTMLDDSelectedValue(objResponsible);

                        if (objResponsible != null)
                        {
                            if (!String.IsNullOrEmpty(strResponsible))
                            {
                                cTicket objTIcket = new cTicket();

                                // If the read fails, nothing is queued or saved, but the post item
                                // is still released below.
                                if (objTIcket.ReadFromOutlook(objPost, false, "objImgEmailResponsible_onclick"))
                                {
                                    OutputQueue.Enqueue(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchSENDMAILRESPONSIBLE);

                                    SaveTicketProperties(objPost, false, false);
                                }
                            }

                            objResponsible = null;
                        }

                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                        objPost = null;
                        System.GC.Collect();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

            return true;
        }

        /// <summary>
        /// Opens the caller picker through PickCaller when the form is editable. It returns true in
        /// every path.
        /// </summary>
        private bool objCmdPickCaller_onclick()
        {
            if (!cCommonFunctions.LogAndCheck("objCmdPickCaller_onclick", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return true;

            try
            {
                if (!IsReadOnly)
                {
                    PickCaller();
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

            return true;
        }

        /// <summary>
        /// Shows a modal month calendar. The chosen date is written into the "Date due" field using
        /// the "d" format, which is the current culture's short date pattern.
        /// </summary>
        private bool objimgCalender_onclick()
        {
            if (!cCommonFunctions.LogAndCheck("objimgCalender_onclick", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return true;

            try
            {
                if (!IsReadOnly)
                {
                    frmCalendarMonth objC = new frmCalendarMonth("Folder HelpDesk", cCommonVariables.objLang.LNGDUEDATE, Resources.LORDEVO_32bit);

                    objC.ShowDialog();

                    DateTime objDue = objC.Selecteddate;

                    // A default DateTime, equal to DateTime.MinValue, is treated as no selection,
                    // and the field is left unchanged.
                    if (objDue != new DateTime())
                    {
                        webProperties.Document.All["Date due"].SetAttribute("value", objC.Selecteddate.ToString("d"));
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

            return true;
        }

        /// <summary>
        /// Adds a work entry built from the minutes and description text boxes to objWorkDescs,
        /// then rebuilds txtWorkDesc from the whole collection. CheckFilledOut also calls it with
        /// null sender and args to record default minutes, so it must not read sender or e.
        /// </summary>
        private void btnAddWork_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnAddWork_Click", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                // If the minutes box is blank or whitespace-only, nothing is added and both boxes
                // keep their text.
                if (String.IsNullOrEmpty(txtWorkMins.Text.Trim())) return;

                int intMins;
                string strDesc;

                cValidationClient objValid = new cValidationClient();

                txtWorkMins.Text = txtWorkMins.Text.Trim();

                // The description box itself is shortened to 255 characters; for example, a
                // 300-character text keeps its first 255.
                if (txtWorkAddDesc.Text.Length > 255)
                {
                    txtWorkAddDesc.Text = txtWorkAddDesc.Text.Substring(0, 255);
                }

                // Non-numeric minutes reset the box to "0", and nothing is added.
                if (!objValid.IsAnyNumeric(txtWorkMins.Text))
                {
                    txtWorkMins.Text = "0";
                    return;
                }

                try
                {
                    // If text passes the numeric check but Convert.ToInt32 throws, for example for
                    // a value outside the int range, the entry is still added with 0 minutes.
                    intMins = Convert.ToInt32(txtWorkMins.Text.Trim());
                }
                catch
                {
                    intMins = 0;
                }

                // Only an upper bound applies here: 10000 minutes is accepted, and 10001 resets
                // the box and adds nothing.
                if (intMins > 10000)
                {
                    txtWorkMins.Text = "0";
                    return;
                }

                strDesc = txtWorkAddDesc.Text;

                // The form is marked as having unsaved changes before the entry is stored.
                IsChanged = true;

                cWorkDescription objWorkDesc = new cWorkDescription();

                objWorkDesc.Description = strDesc;
                objWorkDesc.Minutes = intMins;
                objWorkDesc.User = cCommonFunctions.CurrentUser;
                objWorkDesc.WorkDate = DateTime.Now;

                // The key is the description followed by the current entry count. For example,
                // "Setup" with 2 existing entries gives "Setup2", so a repeated description
                // normally gets a new key. If the key already exists, Add throws and the catch
                // logs it; the text boxes then keep their contents.
                objWorkDescs.dicWorkDesc.Add(objWorkDesc.Description + objWorkDescs.dicWorkDesc.Count.ToString(),
   objWorkDesc);

                txtWorkAddDesc.Text = "";
                txtWorkMins.Clear();

                // The whole collection's ToString replaces the previous text rather than being
                // appended to it.
                txtWorkDesc.Text = objWorkDescs.ToString();

                txtWorkMins.Focus();
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Dispatches toolbar clicks by comparing the clicked item's ToolTipText with the localized
        /// strings in cCommonVariables.objLang, so the tooltips must match those strings exactly.
        /// The post item is loaded once, passed to the chosen action and released at the end. The
        /// release is skipped if an action already released it and set the local to null.
        /// </summary>
        private void tbLORDEVOTicket_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("tbLORDEVOTicket_ItemClicked", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                _PostItem objPost = LoadCurrentItem();

                if (objPost != null)
                {
                    if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGSAVENCLOSE)
                    {
                        // SaveandClose receives the reference by value, so the release at the end
                        // still runs on this local.
                        SaveandClose(objPost);
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGSAVE)
                    {
                        SaveTicketProperties(objPost, false, false);
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGCLOSE)
                    {
                        if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGCLOSETICKETNAG,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The item is passed by ref because CloseTicket releases it and
                            // assigns a fresh item fetched by EntryID. The release below then acts
                            // on that new reference.
                            CloseTicket(ref objPost);
                        }
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGTASK)
                    {
                        cCreateTask objTask = new cCreateTask();
                        cTicket objTicket = new cTicket();
                        if (objTicket.ReadFromOutlook(objPost, false, "tbLORDEVOTicket_ItemClicked"))
                        {
                            // The item is released before CreateTask, which works from objTicket
                            // as filled from the item. Setting the local to null stops the final
                            // block from releasing it a second time.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                            objPost = null;
                            System.GC.Collect();

                            objTask.CreateTask(objTicket);
                        }
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGFAQREPLY)
                    {
                        FAQReply(objPost);
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGFORWARDTICKET)
                    {
                        ForwardTicket(objPost);
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGADDTOKB)
                    {
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGPRINT)
                    {
                        PrintCurrentTicket(objPost);
                    }
                    else if (e.ClickedItem.ToolTipText == cCommonVariables.objLang.LNGDELETETICKET)
                    {
                        DeleteTicketLocal(objPost, false);
                    }

                    // Skipped only when the task branch has already released the item.
                    if (objPost != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                        objPost = null;
                        System.GC.Collect();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Deletes the given post item if it is not null. The inner catch swallows any exception
        /// from Delete, so the outer handler only sees errors from the logging checks.
        /// </summary>
        private void DeleteTicketLocal(_PostItem ObjPost, Boolean fromIns)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicketLocal", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                if (!cCommonFunctions.LogAndCheck("DeleteArticle", "KBase3.frmArticle", "", "")) return;

                try
                {
                    if (ObjPost != null)
                    {
                        ObjPost.Delete();
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Public entry for deleting a ticket from outside the toolbar. DeleteTicketLocal catches
        /// its own errors, so this returns false only when its logging check fails.
        /// </summary>
        public Boolean DeleteTicketIns(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteTicket", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return false;

            try
            {
                DeleteTicketLocal(ObjPost, true);

                return true;
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                return false;
            }
        }

        /// <summary>
        /// If the form is editable and the ticket reads from the item, an unchanged ticket is
        /// printed at once through ManualOutPut. For a changed ticket, the print message is
        /// enqueued and SaveTicketProperties is called. ForwardTicket and FAQReply follow the same
        /// pattern with their own messages.
        /// </summary>
        private void PrintCurrentTicket(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("PrintCurrentTicket", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                if (!IsReadOnly)
                {
                    cTicket objTIcket = new cTicket();

                    if (objTIcket.ReadFromOutlook(ObjPost, false, "PrintCurrentTicket"))
                    {
                        if (!IsTicketChanged(ObjPost))
                        {
                            // ObjPost is this method's own copy of the reference. Whatever
                            // ManualOutPut assigns through ref does not reach the toolbar
                            // handler's local, and that handler releases the item afterwards.
                            cCommonVariables.ManualOutPut(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchPRINTTICKET, objTIcket, ref ObjPost);
                        }
                        else
                        {
                            OutputQueue.Enqueue(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchPRINTTICKET);

                            SaveTicketProperties(ObjPost, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Forwards the ticket using the same unchanged-or-queue pattern as PrintCurrentTicket,
        /// with the FORWARD message.
        /// </summary>
        private void ForwardTicket(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("ForwardTicket", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                if (!IsReadOnly)
                {
                    cTicket objTIcket = new cTicket();

                    if (objTIcket.ReadFromOutlook(ObjPost, false, "ForwardTicket"))
                    {
                        if (!IsTicketChanged(ObjPost))
                        {
                            cCommonVariables.ManualOutPut(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchFORWARD, objTIcket, ref ObjPost);
                        }
                        else
                        {
                            OutputQueue.Enqueue(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchFORWARD);

                            SaveTicketProperties(ObjPost, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Replies from the FAQ list using the same pattern as PrintCurrentTicket. It first refuses
        /// with a message when no FAQs are loaded.
        /// </summary>
        private void FAQReply(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("FAQReply", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                if (!IsReadOnly)
                {
                    // The null test runs first, so the short-circuit never reads DicList on a
                    // missing FAQ set. An empty list is refused the same way.
                    if (cCommonVariables.objCommonSettings.objFAQs == null || cCommonVariables.objCommonSettings.objFAQs.DicList.Count == 0)
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNOFAQFOUND, MessageBoxButtons.OK);
                        return;
                    }

                    cTicket objTIcket = new cTicket();

                    if (objTIcket.ReadFromOutlook(ObjPost, false, "FAQReply"))
                    {
                        if (!IsTicketChanged(ObjPost))
                        {
                            cCommonVariables.ManualOutPut(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchFAQREPLY, objTIcket, ref ObjPost);
                        }
                        else
                        {
                            OutputQueue.Enqueue(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchFAQREPLY);

                            SaveTicketProperties(ObjPost, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Closes the ticket in steps: save, check the required values, save again, update the HTML
        /// view, close the inspector with save, then fetch the item again by ID for the
        /// close-ticket callback. If the first save reports failure, nothing else happens.
        /// </summary>
        private void CloseTicket(ref _PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CloseTicket", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;

            try
            {
                string strMessage = "";
                if (SaveTicketProperties(ObjPost, false, true))
                {
                    // CheckFilledOut returns "" when the ticket may be closed, "-" when the user
                    // declined to add an unknown problem type, or otherwise a message to show.
                    strMessage = CheckFilledOut(ObjPost);

                    if (String.IsNullOrEmpty(strMessage))
                    {
                        // Saves again because CheckFilledOut may have written "Minutes worked" and
                        // added a work entry.
                        SaveTicketProperties(ObjPost, false, true);

                        AddinModule oAM = (AddinModule)this.AddinModule;
                        cTicket objTemp = new cTicket();
                        if (objTemp.ReadFromOutlook(ObjPost, false, "closing ticket from the inspector close button click"))
                        {
                            oAM.UpdateHTMLView(objTemp, true);
                        }

                        oAM.NoDeleteMessage = true;
                        // The EntryID is kept so the item can be fetched again after this
                        // reference is released.
                        string strID = ObjPost.EntryID;

                        IsChanged = false;

                        try
                        {
                            // The item is closed with olSave, and any error from the close is
                            // ignored.
                            ObjPost.Close(OlInspectorClose.olSave);
                        }
                        catch { }

                        if (ObjPost != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjPost);
                        }
                        ObjPost = null;
                        System.GC.Collect();

                        // The freshly fetched item is returned to the caller through the ref
                        // parameter and passed to the database callback.
                        ObjPost = (_PostItem)cCommonFunctions.OutlookApp.Session.GetItemFromID(strID, System.Reflection.Missing.Value);

                        CreateTicketDbCallBack(ObjPost, cCommonVariables.LORDEVOSynchSendMessage.LORDEVOSynchCloseTicket);
                    }
                    else
                    {
                        // "-" means the user has already declined, so no message is shown and
                        // SaveProgress is not called.
                        if (strMessage != "-")
                        {
                            cCommonFunctions.ShowMessageBox(strMessage, MessageBoxButtons.OK);
                            SaveProgress(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Checks whether the ticket can be closed: Responsible, Problem Type and the subject must
        /// be non-empty. If no work entries exist, default minutes are filled in from the problem
        /// type or the settings. It returns "" when closing may go ahead, "-" when the user
        /// declined, or the message to show. A failed logging check also returns "".
        /// </summary>
        private string CheckFilledOut(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CheckFilledOut", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return "";

            try
            {
                // Starts as the not-all-filled-out message. A missing responsible, problem type or
                // subject returns it unchanged, because only the branches below reset it.
                string strMsg = cCommonVariables.objLang.LNGALLVALUESNOTFILLEDOUT;

                string strResponsible = objOL.getOutlookItemUserPropety(ObjPost, "Responsible", "", OlUserPropertyType.olText);

                if (!String.IsNullOrEmpty(strResponsible))
                {
                    string strProblemType;
                    cProblemType objProblemType;
                    strProblemType = objOL.getOutlookItemUserPropety(ObjPost, "Problem Type", "", OlUserPropertyType.olText);

                    if (!String.IsNullOrEmpty(strProblemType))
                    {
                        // Known problem types are looked up by their text in the settings
                        // dictionary.
                        if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(strProblemType))
                        {
                            objProblemType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[strProblemType];
                        }
                        else
                        {
                            // For an unknown type, the user is asked whether to add it. Yes adds
                            // it to the dictionary and sends a callback; No returns "-".
                            if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGPROBLEMTYPENOTSAVED, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                objProblemType = new cProblemType();
                                objProblemType.ProblemDescription = strProblemType;

                                cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(strProblemType, objProblemType);

                                System.Web.Script.Serialization.JavaScriptSerializer objJSON = new System.Web.Script.Serialization.JavaScriptSerializer();
                                // The new problem type is serialized to a JSON string with
                                // JavaScriptSerializer and passed, with the callback file name, to
                                // CreateADDCallBack.
                                string strSerializedNotify = objJSON.Serialize(objProblemType);

                                CreateADDCallBack("LORDEVOCallbackAddProblemType.txt", strSerializedNotify);
                            }
                            else
                            {
                                strMsg = "-";
                                return strMsg;
                            }
                        }


                        if (!String.IsNullOrEmpty(ObjPost.Subject))
                        {
                            if (objWorkDescs.dicWorkDesc.Count == 0)
                            {
                                // The problem type's default comes first. For example,
                                // DefaultMinutes 15 writes 15 to "Minutes worked", writes the
                                // default text to "Workdescriptions0" and adds a 15-minute entry.
                                if (objProblemType != null && objProblemType.DefaultMinutes != 0)
                                {
                                    objOL.setOutlookItemUserPrperty(ObjPost, "Minutes worked", objProblemType.DefaultMinutes, OlUserPropertyType.olNumber);
                                    objOL.setOutlookItemUserPrperty(ObjPost, "Workdescriptions0", cCommonVariables.objLang.LNGDEFAULTVALUE, OlUserPropertyType.olText);

                                    txtWorkMins.Text = objProblemType.DefaultMinutes.ToString();
                                    txtWorkAddDesc.Text = cCommonVariables.objLang.LNGDEFAULTVALUE;
                                    // btnAddWork_Click reads the text boxes, so they are filled
                                    // first; the call also sets IsChanged.
                                    btnAddWork_Click(null, null);
                                    strMsg = "";
                                }
                                else
                                {
                                    // Without a problem-type default, the setting
                                    // EnableDefaultWorkMinutes decides. If it is non-zero, the
                                    // DefaultWorkMinutes setting is used in the same way.
                                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableDefaultWorkMinutes", cCommonVariables.PropertyDataType.Number) != 0)
                                    {
                                        objOL.setOutlookItemUserPrperty(ObjPost, "Minutes worked", cCommonVariables.objCommonSettings.OtherSettings.GetValue("DefaultWorkMinutes", cCommonVariables.PropertyDataType.Number), OlUserPropertyType.olNumber);
                                        objOL.setOutlookItemUserPrperty(ObjPost, "Workdescriptions0", cCommonVariables.objLang.LNGDEFAULTVALUE, OlUserPropertyType.olText);

                                        txtWorkMins.Text = Convert.ToString(cCommonVariables.objCommonSettings.OtherSettings.GetValue("DefaultWorkMinutes", cCommonVariables.PropertyDataType.Number));
                                        txtWorkAddDesc.Text = cCommonVariables.objLang.LNGDEFAULTVALUE;
                                        btnAddWork_Click(null, null);
                                        strMsg = "";
                                    }
                                    else
                                    {
                                        objOL.setOutlookItemUserPrperty(ObjPost, "Minutes worked", 0, OlUserPropertyType.olNumber);

                                        // With no default available, "Minutes worked" is set to 0
                                        // and the close stops with this message.
                                        strMsg = cCommonVariables.objLang.LNGSTATEMINUTESWORKED;
                                    }
                                }
                            }
                            else
                            {
                                // Work entries already exist, so no defaults are needed and
                                // closing may go ahead.
                                strMsg = "";
                            }
                        }
                    }
                }

                return strMsg;
            }
            catch (Exception ex)
            {
                cErrorHandling oE = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
                // On an error, "" is returned, which CloseTicket treats the same as a complete
                // ticket.
                return "";
            }
        }

        #endregion
    }
}
