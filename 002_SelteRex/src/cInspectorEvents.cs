/*
 * Links Outlook item events for post items in an inspector to the custom form returned by
 * addinmodule.frmCustomProperties.GetCurrentForm(). When a window closes, it asks whether to save
 * if the form's IsTicketChanged reports edits, then calls formClosing. When an item is written, it
 * cancels the save for read-only forms and otherwise calls SaveTicket unless the one-shot
 * IgnoreSavetoDB flag is set. ProcessBeforeDelete raises DeleteCalled, which makes the next
 * ProcessClose skip its prompt, and a timer handler deletes the post item whose entry ID is held
 * in DeteItemEntryId. The remaining overrides and SetItemProperties have empty bodies.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace SelteRex
{
    public class cInspectorEvents : AddinExpress.MSO.ADXOutlookItemEvents
    {
        /// <summary>
        /// Holds the module passed to the constructor, used to reach frmCustomProperties in
        /// ProcessClose and ProcessWrite.
        /// </summary>
        private AddinModule addinmodule;
        public cInspectorEvents(AddinExpress.MSO.ADXAddinModule module) : base(module)
        {
            // The direct cast throws InvalidCastException if the module is not an AddinModule, so
            // this class only works with that module type.
            this.addinmodule = (AddinModule)module;
        }
        public override void ProcessAttachmentAdd(object attachment)
        {

        }

        public override void ProcessAttachmentRead(object attachment)
        {

        }

        public override void ProcessBeforeAttachmentSave(object attachment, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessBeforeCheckNames(AddinExpress.MSO.ADXCancelEventArgs e)
        {
        }
        /// <summary>
        /// Set by ProcessBeforeDelete. ProcessClose reads it for an editable form and, if it is
        /// true, clears it and returns before any prompt. The timer handler also clears it after a
        /// delete.
        /// </summary>
        bool DeleteCalled = false;
        public override void ProcessClose(AddinExpress.MSO.ADXCancelEventArgs e)
        {
            // Clearing the pending entry ID first means a later deletetimer_Tick finds nothing to
            // delete once a close has run.
            DeteItemEntryId = "";
            try
            {
                // GetCurrentForm returns null when no form is current, and then the close goes
                // ahead with nothing done here.
                frmFHDHTML fr = (frmFHDHTML)addinmodule.frmCustomProperties.GetCurrentForm();
                bs365.cOutlookCode objOutlook = new bs365.cOutlookCode();
                if (fr != null)
                {
                    if (!fr.IsReadOnly)
                    {
                        if (DeleteCalled)
                        {
                            DeleteCalled = false;
                            return;
                        }
                        // The item is taken from Outlook's active inspector, not from the event
                        // arguments, and it is handled only if it is a PostItem.
                        Inspector ins = bs365.cCommonFunctions.OutlookApp.ActiveInspector();
                        if (ins != null)
                        {
                            if (ins.CurrentItem is PostItem)
                            {
                                PostItem currentItem = ins.CurrentItem as PostItem;
                                if (currentItem != null)
                                {
                                    // An empty EntryID skips the change check and the prompt, but
                                    // such an item still reaches formClosing below.
                                    if (!String.IsNullOrEmpty(currentItem.EntryID))
                                    {
                                        if (fr.IsTicketChanged(currentItem))
                                        {
                                            // Yes saves through SaveTicket and lets the close
                                            // continue. Cancel sets e.Cancel so the inspector
                                            // stays open. No closes the item with olDiscard, so
                                            // the unsaved edits are dropped.
                                            System.Windows.Forms.DialogResult dRes = bs365.cCommonFunctions.ShowMessageBox(LORDEVOCommonCodes.cCommonVariables.objLang.LNGSAVECONFIRMATIONMSG, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                                            if (dRes == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                fr.SaveTicket(currentItem, false, false);
                                            }
                                            else if (dRes == System.Windows.Forms.DialogResult.Cancel)
                                            {
                                                e.Cancel = true; ;
                                            }
                                            else if (dRes == System.Windows.Forms.DialogResult.No)
                                            {
                                                currentItem.Close(global::Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                                            }
                                        }
                                    }
                                    // Runs for every post item reached here, whatever answer was
                                    // given and whether or not the item had an EntryID.
                                    fr.formClosing(currentItem);
                                    // Releases the COM reference at once instead of waiting for
                                    // finalization. GC.Collect then forces a collection so that
                                    // other wrappers this handler left behind can be freed.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentItem);
                                    System.GC.Collect();
                                }
                            }
                            // The inspector reference is released whether or not its current item
                            // was a PostItem.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ins);
                        }
                    }
                    fr = null;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is only logged, with a stack trace that starts one frame up. The
                // close is cancelled only if e.Cancel was already set before the failure.
                bs365.cErrorHandling.ErrorHandlingWithoutMailTemplate(new System.Diagnostics.StackTrace(1, true), ex);
            }

        }
        /// <summary>
        /// Works as a single shot: the timer is disabled first so it cannot tick again. The handler
        /// looks up DeteItemEntryId in the session and deletes the item only if it resolves to a
        /// PostItem. The ID is cleared before the delete, so a failed delete is not retried, and
        /// every exception is swallowed.
        /// </summary>
        private void deletetimer_Tick(object sender, EventArgs e)
        {
            deletetimer.Enabled = false;
            try
            {
                if (!String.IsNullOrEmpty(DeteItemEntryId))
                {
                    Microsoft.Office.Interop.Outlook.NameSpace outlookNamespace = bs365.cCommonFunctions.OutlookApp.Session;
                    Microsoft.Office.Interop.Outlook.PostItem tempitem = (outlookNamespace.GetItemFromID(DeteItemEntryId, System.Type.Missing)) as Microsoft.Office.Interop.Outlook.PostItem;
                    DeteItemEntryId = "";
                    if (tempitem != null)
                    {
                        tempitem.Delete();
                        DeleteCalled = false;
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(tempitem);
                    }
                }
                // The timer reference is dropped even when there was no entry ID to delete.
                deletetimer = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Save path for the item: the outcome is either to cancel the write, to skip the database
        /// save once, or to call SaveTicket.
        /// </summary>
        public override void ProcessWrite(AddinExpress.MSO.ADXCancelEventArgs e)
        {
            try
            {
                frmFHDHTML fr = (frmFHDHTML)addinmodule.frmCustomProperties.GetCurrentForm();
                if (fr != null)
                {
                    if (fr.IsReadOnly)
                    {
                        // For a read-only form the write is cancelled, so Outlook does not save
                        // the item.
                        e.Cancel = true;
                    }
                    else
                    {
                        bs365.cOutlookCode objOutlook = new bs365.cOutlookCode();
                        Inspector ins = bs365.cCommonFunctions.OutlookApp.ActiveInspector();
                        if (ins != null)
                        {
                            if (ins.CurrentItem is PostItem)
                            {
                                PostItem currentItem = ins.CurrentItem as PostItem;
                                if (currentItem != null)
                                {
                                    string _ticketID = "";
                                    try
                                    {
                                        // Reading EntryID is guarded; if it fails, _ticketID stays
                                        // empty and the user-property check below is skipped.
                                        _ticketID = currentItem.EntryID;
                                    }
                                    catch
                                    {
                                    }

                                    if (!string.IsNullOrEmpty(_ticketID))
                                    {
                                        // Reads the item's user property named "Ticket ID" as
                                        // text. An empty result skips the registration check.
                                        string strticketid = objOutlook.getOutlookItemUserPropety(currentItem, "Ticket ID", "", global::Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                                        if (!string.IsNullOrEmpty(strticketid))
                                        {
                                            // If this check matches the ticket ID, IgnoreSavetoDB
                                            // is raised so the block below skips SaveTicket for
                                            // this write only.
                                            if (LORDEVOCommonCodes.cCommonVariables.IsLORDEVOClientAvoidInsprcotreWriteEventExists(strticketid))
                                            {
                                                fr.IgnoreSavetoDB = true;
                                            }
                                        }
                                    }
                                    // IgnoreSavetoDB suppresses exactly one SaveTicket and is then
                                    // reset. For example, if the flag is set, this write skips the
                                    // save and clears it, and the next write saves normally.
                                    if (fr.IgnoreSavetoDB)
                                    {
                                        fr.IgnoreSavetoDB = false;
                                    }
                                    else
                                    { fr.SaveTicket(currentItem, false, false); }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currentItem);
                                }
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ins);
                        }
                    }
                }
                // Runs even when no form or no inspector was found.
                System.GC.Collect();
            }
            catch (System.Exception ex)
            {
                // Failures are logged and never cancel the write.
                bs365.cErrorHandling.ErrorHandlingWithoutMailTemplate(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }
        private void SetItemProperties(frmFHDHTML objCurrentForm, PostItem CurrentItem)
        {
        }
        public override void ProcessCustomAction(object action, object response, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessCustomPropertyChange(string name)
        {

        }
        public override void ProcessForward(object forward, AddinExpress.MSO.ADXCancelEventArgs e)
        {
        }

        public override void ProcessOpen(AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessPropertyChange(string name)
        {

        }

        public override void ProcessRead()
        {

        }

        public override void ProcessReply(object response, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessReplyAll(object response, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessSend(AddinExpress.MSO.ADXCancelEventArgs e)
        {
        }
        /// <summary>
        /// Only deletetimer_Tick uses it here: the handler disables the timer and then sets it to
        /// null.
        /// </summary>
        System.Windows.Forms.Timer deletetimer;
        /// <summary>
        /// Entry ID of the post item that deletetimer_Tick deletes. ProcessClose empties it, and so
        /// does the handler before deleting.
        /// </summary>
        string DeteItemEntryId;
        /// <summary>
        /// Only records that a delete was requested and neither cancels nor touches the item.
        /// ProcessClose or the timer handler later consumes the flag.
        /// </summary>
        public override void ProcessBeforeDelete(object item, AddinExpress.MSO.ADXCancelEventArgs e)
        {
            DeleteCalled = true;
        }

        public override void ProcessAttachmentRemove(object attachment)
        {

        }

        public override void ProcessBeforeAttachmentAdd(object attachment, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessBeforeAttachmentPreview(object attachment, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessBeforeAttachmentRead(object attachment, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessBeforeAttachmentWriteToTempFile(object attachment, AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessUnload()
        {

        }

        public override void ProcessBeforeAutoSave(AddinExpress.MSO.ADXCancelEventArgs e)
        {

        }

        public override void ProcessBeforeRead()
        {

        }

        public override void ProcessAfterWrite()
        {

        }
    }
}
