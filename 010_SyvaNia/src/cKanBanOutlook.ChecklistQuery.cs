/*
 * Appends quoted MAPI named-property names for Kanban checklist and time-list slots to a
 * caller-owned query string.
 */
using System;
using System.Windows.Forms;
using Microsoft.SharePoint.Client;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Security;

namespace SyvaNia
{
    public partial class cKanBanOutlook
    {
        private void BuldQueryForChecklistAndTimeLogging(ref string strQuery)
        {
            // If this check fails, the string is returned unchanged.
            if (!bs365.cCommonFunctions.LogAndCheck("BuldQueryForChecklistAndTimeLogging", "SyvaNia.cKanBanOutlook", "",""))
            {
                return;
            }
            try
            {
                // Inclusive bounds give slots 0 to 4, so ten names are added, each followed by "
                // ," which leaves a trailing comma.
                for (int intCounter = 0; intCounter <= 4; intCounter++)
                {
                    strQuery = strQuery + "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/KanbanCheckList" + intCounter + "\" ,";
                    strQuery = strQuery + "\"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/KanbanTimeList" + intCounter + "\" ,";
                }
            }
            catch (System.Exception ex)
            {
                // Errors are passed to the error handler rather than rethrown, so any names
                // already appended stay in the string.
                bs365.cErrorHandling err = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
    }
}
