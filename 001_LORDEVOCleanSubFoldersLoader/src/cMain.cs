using System;
using System.Diagnostics;
using bs365;
using LORDEVOCommonCodes;
using Microsoft.Office.Interop.Outlook;

namespace LORDEVOCleanSubFoldersLoader
{
    /// <summary>
    /// Looks at one ticket's sub folder under the help-desk folder: whether its ticket is closed,
    /// and how many e-mails its Received and Sent folders hold.
    /// </summary>
    public class cMain
    {
        #region Enums

        /// <summary>
        /// The two folders a ticket's sub folder holds; each name is the folder's name.
        /// </summary>
        public enum Subfolder
        {
            Received,
            Sent
        }

        #endregion

        #region Properties

        /// <summary>
        /// Which folder GetSubfolderEmailCount counts.
        /// </summary>
        public Subfolder SubfolderProperty { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A closed ticket's post item is deleted from the help-desk folder, so a ticket is closed
        /// when no item there carries its ticket ID.
        /// </summary>
        public bool IsTicketClosed(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("IsTicketClosed", "LORDEVOCleanSubFoldersLoader.cMain", "", "")) return false;
            try
            {
                cTicket objTicket = new cTicket();
                objTicket.TicketID = strTicketID;
                return !objTicket.CheckOutlookPostItemExists();
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Number of items in the ticket folder's Received or Sent folder (SubfolderProperty); 0
        /// when that folder does not exist.
        /// </summary>
        public int GetSubfolderEmailCount(MAPIFolder oufTicket)
        {
            if (!cCommonFunctions.LogAndCheck("GetSubfolderEmailCount", "LORDEVOCleanSubFoldersLoader.cMain", "", "")) return 0;
            try
            {
                int intCount = 0;
                MAPIFolder oufSubfolder = cCommonFunctions.GetSubFolder(oufTicket, SubfolderProperty.ToString());
                if (oufSubfolder != null)
                {
                    intCount = oufSubfolder.Items.Count;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oufSubfolder);
                    oufSubfolder = null;
                }
                return intCount;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return 0;
            }
        }

        #endregion
    }
}
