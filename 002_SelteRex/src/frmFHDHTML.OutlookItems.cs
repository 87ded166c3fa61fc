/*
 * Handles the help desk form's work with Outlook items: saving and closing the ticket post,
 * filling the caller fields of the HTML property page from an address-book pick, copying, opening
 * and deleting items by entry ID and store ID, and filtering keystrokes in the work-entry boxes.
 * Each method first calls cCommonFunctions.LogAndCheck and returns at once if it fails. Exceptions
 * are passed to cErrorHandling and are not rethrown. The save path sets the shared _IgnoreSavetoDB
 * flag only while Outlook saves the post, and only then calls SaveTicketProperties. COM references
 * fetched here are released with Marshal.ReleaseComObject once used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;

using bs365;
using LORDEVOCommonCodes;
using SyvaNia;

using AddinExpress.MSO;
using AddinExpress.OL;


namespace SelteRex
{
    public partial class frmFHDHTML : ADXOlForm
    {
        /// <summary>
        /// Saves the post in Outlook, then writes the ticket properties, then closes the post's
        /// inspector; read-only forms do nothing.
        /// </summary>
        private void SaveandClose(Microsoft.Office.Interop.Outlook._PostItem ObjPost)
        {
            if (IsReadOnly) { return; }

            // A false result from the logging gate skips the whole method, including the
            // GC.Collect in the finally block below.
            if (!cCommonFunctions.LogAndCheck("SaveandClose", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                Microsoft.Office.Interop.Outlook._Inspector objInspector = null;

                if (ObjPost != null)
                {
                    if (IsReadOnly == false)
                    {
                        // If the item has been locked by this user recheck it since it will still be locked
                        // therefore need to remove it form the recheck for modified DB lock list.
                        String strObjTktID = objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                     
                        // A post with no Ticket ID value has no lock file to remove, so
                        // DeleteLockFile is called only for a non-empty ID.
                        if (!string.IsNullOrEmpty(strObjTktID))
                        {
                            cCommonVariables.DeleteLockFile(strObjTktID);
                        }
                    }                    
                    
                    // The flag is cleared in a finally block, so an exception thrown by Save
                    // cannot leave it set for later saves.
                    _IgnoreSavetoDB = true;
                    try
                    {
                        ObjPost.Save();
                    }
                    finally
                    {
                        _IgnoreSavetoDB = false;
                    }

                    // The inspector is fetched here but closed only after SaveTicketProperties has
                    // run, so the properties are written while the window is still open.
                    objInspector = ObjPost.GetInspector;
                }

                // Runs whether or not ObjPost is null; with a null post, SaveTicketProperties
                // receives null and no inspector is closed.
                SaveTicketProperties(ObjPost, false, false);

                if (objInspector != null)
                {
                    // olDiscard drops only edits made after the Save above, so closing raises no
                    // save prompt.
                    objInspector.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                    Marshal.ReleaseComObject(objInspector);
                    objInspector = null;
                }                
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
            finally
            {
                // Runs after every call that passed the gate, whether it succeeded or failed.
                GC.Collect();
            }

        }

        /// <summary>
        /// Lets the user pick an address-book entry through cRedemption and copies its name, email,
        /// phone and category into the HTML property page.
        /// </summary>
        void PickCaller()
        {
            if (!cCommonFunctions.LogAndCheck("PickCaller", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                cUser objContact;
                cRedemption Redemption = new cRedemption();
                objContact = Redemption.PickUser();

                // A cancelled pick returns null and leaves the page untouched; an entry with an
                // empty FullName is likewise ignored below.
                if (objContact == null)
                    return;

                if (!string.IsNullOrEmpty(objContact.FullName))
                {
                    HtmlElement objComboBox = webProperties.Document.All["Caller Name"];
                    Boolean match = false;

                    if (objComboBox != null)
                    {
                        // The match is an exact, case-sensitive comparison of each option's text,
                        // so an option that differs only in case is not found and a new option is
                        // added.
                        foreach (HtmlElement option in objComboBox.Children)
                        {
                            if (option.InnerText == objContact.FullName)
                            {                                
                                option.SetAttribute("Selected", true.ToString());
                                match = true;
                                break;
                            }
                        }

                        if (!match)
                        {
                            // A name not yet in the list is appended as a new selected option, so
                            // the combo box always shows the picked caller.
                            HtmlElement optionOther = webProperties.Document.CreateElement("OPTION");

                            optionOther.InnerText = objContact.FullName;
                            optionOther.SetAttribute("Selected", true.ToString());

                            objComboBox.AppendChild(optionOther);
                        }                        
                    }

                    // The empty catch means a missing email or phone element stops the rest of
                    // this block silently, but the category box below is still updated.
                    try
                    {
                        objCallerEmail = webProperties.Document.GetElementById("Caller email");
                        objCallerPhone = webProperties.Document.GetElementById("Caller phone");

                        objCallerEmail.SetAttribute("value", objContact.Email);
                        objCallerPhone.SetAttribute("value", objContact.Telephone);

                        SetCallerTelephone(objContact.Telephone);

                        // The caller comment is cleared both on the page and in
                        // strFullCallerCommnet, so no comment from the previous caller carries
                        // over.
                        SetCallerComment("");
                        strFullCallerCommnet = "";
                    }
                    catch
                    { 
                    }

                    // The category box follows the same rule as the name box: select an exact text
                    // match, otherwise append a new selected option.
                    HtmlElement objCategoryBox = webProperties.Document.All["Caller category"];
                    if (objCategoryBox != null)
                    {
                        match = false;

                        foreach (HtmlElement option in objCategoryBox.Children)
                        {
                            if (option.InnerText == objContact.Category)
                            {
                                option.SetAttribute("Selected", true.ToString());
                                match = true;
                                break;
                            }
                        }

                        if (!match)
                        {
                            HtmlElement optionOther = webProperties.Document.CreateElement("OPTION");

                            optionOther.InnerText = objContact.Category;
                            optionOther.SetAttribute("Selected", true.ToString());

                            objCategoryBox.AppendChild(optionOther);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Copies the item given by entry ID and store ID into a folder the user picks, repeating
        /// the picker until a copy succeeds or the user cancels.
        /// </summary>
        private void CopyOutlookItemToClipBoard(String itemEntryID, String StoreId)
        {
            if (!cCommonFunctions.LogAndCheck("CopyOutlookItemToClipBoard", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                dynamic objOLItem = null;
                dynamic objCopiedItem = null;
                Microsoft.Office.Interop.Outlook.MAPIFolder CopyToFolder = null;
                Boolean isFinished = false;

                objOLItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(itemEntryID, StoreId);

                if (objOLItem != null)
                {
                    // Leaves the loop only after a successful copy or after the user answers
                    // Cancel to the retry prompt.
                    while (!isFinished)
                    {
                        CopyToFolder = cCommonFunctions.OutlookApp.GetNamespace("MAPI").PickFolder();

                        if (CopyToFolder != null)
                        {
                            // A folder whose default item type is not mail or post is refused
                            // without a message, and the picker simply opens again.
                            if (CopyToFolder.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olMailItem
                                || CopyToFolder.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olPostItem)
                            {
                                try
                                {
                                    // Copy creates the duplicate in the source folder and Move
                                    // then places it in the chosen folder; if either call throws,
                                    // the empty catch sends the user back to the picker.
                                    objCopiedItem = objOLItem.Copy();
                                    objCopiedItem.Move(CopyToFolder);
                                    isFinished = true;
                                }
                                catch
                                {
                                }
                            }

                        }
                        else
                        {
                            // A null folder means the picker was dismissed; Retry reopens it and
                            // Cancel ends the loop without copying.
                            if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGCOPYEMAILMSG,
                                MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Retry)
                            {
                                isFinished = false;
                            }
                            else
                            {
                                isFinished = true;
                            }
                        }
                    }


                    if (objCopiedItem != null)
                    {
                        Marshal.ReleaseComObject(objCopiedItem);
                    }
                    if (objOLItem != null)
                    {
                        Marshal.ReleaseComObject(objOLItem);
                    }

                }

                // Only the folder from the last pass of the loop is released here.
                if (CopyToFolder != null)
                {
                    Marshal.ReleaseComObject(CopyToFolder);
                }
            }
            catch (Exception Obug)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), Obug, false);
            }
        }

        /// <summary>
        /// Resolves the item and shows it in its own Outlook window; only this method's reference
        /// is released, and the window stays open.
        /// </summary>
        private void OpenOutlookItem(String itemEntryID, String StoreId)
        {
            if (!cCommonFunctions.LogAndCheck("OpenOutlookItem", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                dynamic objOLItem = null;

                objOLItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(itemEntryID, StoreId);

                if (objOLItem != null)
                {
                    objOLItem.Display();
                    Marshal.ReleaseComObject(objOLItem);                                        
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Returns true only when the item was found and Delete did not throw; a null lookup or any
        /// exception inside the inner try gives false.
        /// </summary>
        private bool DeleteOutlookItem(String itemEntryID, String StoreId)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteOutlookItem", "FolderHelpDeskClientTool.frmFHDHTML")) { return false; }
            try
            {
                // Stays false when GetItemFromID returns null, so a missing item reads as a failed
                // delete.
                bool deleteResult = false;

                try
                {
                    dynamic objOLItem = null;

                    objOLItem = cCommonFunctions.OutlookApp.Session.GetItemFromID(itemEntryID, StoreId);

                    if (objOLItem != null)
                    {
                        objOLItem.Delete();
                        deleteResult = true;
                        Marshal.ReleaseComObject(objOLItem);
                    }
                }
                catch
                {
                    deleteResult = false;
                }

                return deleteResult;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Pressing Enter in the description box adds the work entry as if the Add button were
        /// clicked, passing null event arguments.
        /// </summary>
        private void txtWorkAddDesc_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtWorkAddDesc_KeyPress", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                if (e.KeyChar == (char)Keys.Return)
                {
                    btnAddWork_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Limits the minutes box to digits, control keys and one minus sign, and only while the
        /// box is still empty, so negative values can be entered.
        /// </summary>
        private void txtWorkMins_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("txtWorkMins_KeyPress", "FolderHelpDeskClientTool.frmFHDHTML")) { return; }
            try
            {
                // Setting Handled only suppresses the character; the checks below still run for
                // the same key.
                if (!(Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || (e.KeyChar == '-')))
                {
                    e.Handled = true;
                }

                // only allow one minus sign
                if (e.KeyChar == '-' && (sender as TextBox).Text.IndexOf('-') > -1)
                {
                    e.Handled = true;
                }                

                // only allow at front
                if (e.KeyChar == '-' && (sender as TextBox).Text.Length > 0)
                {
                    // For example, with "15" in the box a typed '-' is blocked, while in an empty
                    // box it is accepted; this check also covers the single-minus rule above.
                    e.Handled = true;
                }

                // Return counts as a control character, so it passes the filter and then adds the
                // work entry.
                if (e.KeyChar == (char)Keys.Return)
                {
                    btnAddWork_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }

}
