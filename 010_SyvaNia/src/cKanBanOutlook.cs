/*
 * Registers a fixed set of user-defined properties (sequence number, new-item flag,
 * created/modified dates, creator, and five checklist and time-list slots) on a given Outlook
 * folder, so items in it can carry Kanban data. Each property is added through cOutlookCode in
 * turn.
 */
using bs365;
using System;
using System.Diagnostics;
using System.Net.Mail;
using System.Web.Script.Serialization;
using Microsoft.Office.Interop.Outlook;
using OutLookEx = Microsoft.Office.Interop.Outlook;

namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        private void FixUserPropertyIssue(MAPIFolder objRENTERAFolder)
        {
            // Returns without adding anything when LogAndCheck reports false.
            if (!cCommonFunctions.LogAndCheck("FixUserPropertyIssue", "SyvaNia.cKanBanOutlook", "", "")) return;
            try
            {
                var objOutlookCode = new cOutlookCode();
                objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanTaskSequence", OlUserPropertyType.olNumber);
                objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "RENTERANewItem", OlUserPropertyType.olText);
                objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanDateCreated", OlUserPropertyType.olDateTime);
                objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanDateModified", OlUserPropertyType.olDateTime);
                objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanCreatedBy", OlUserPropertyType.olText);
                // The bound is inclusive, so indices 0 to 4 yield five pairs, KanbanCheckList0
                // through KanbanCheckList4 and KanbanTimeList0 through KanbanTimeList4.
                for (int intIndex = 0; intIndex <= 4; intIndex++)
                {
                    objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanCheckList" + intIndex, OlUserPropertyType.olText);
                    objOutlookCode.AddUserPropInOLFolder(objRENTERAFolder, "KanbanTimeList" + intIndex, OlUserPropertyType.olText);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are handed to cErrorHandling with a trace that skips this frame and are
                // not rethrown; properties added before the failing call are not undone here.
                var objErrorH = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
}
