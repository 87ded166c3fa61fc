using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace ObraNia
{
    public partial class cCreateTicket
    {
        /// <summary>
        /// The system will not providide any support for items monitered by LORDEVO
        /// </summary>
        public bool IsMonitoredFlagInValid(dynamic ouiCurrItem)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("IsMonitoredFlagInValid", "LORDEVOSyncLoader.cCreateTicket"))
                return false;
            bool bReply = false;

            try
            {
                if (ouiCurrItem != null)
                {
                    if (ouiCurrItem != null)
                    {
                        if (ouiCurrItem.Subject == "Folder is being monitored by Folder HelpDesk")
                        {
                            string sSenderName;
                            string sBody;
                            bs365.cRedemption redEmailItem = new bs365.cRedemption();
                            // The body and sender are read through the Redemption wrapper of the
                            // item, not the Outlook item itself.
                            var mailItem = redEmailItem.GetSafeItem(ouiCurrItem);
                            Redemption.AddressEntry from = mailItem.Sender;
                            sBody = mailItem.Body;   // Contains the Email Body
                            sSenderName = bs365.cCommonFunctions.CurrentUser;
                            // Age of the notice since it was received, measured in local time.
                            TimeSpan timeDiff = DateTime.Now.Subtract(ouiCurrItem.ReceivedTime);

                            // Keeps only a notice of another user or machine received less than
                            // 24 hours ago, as that program still monitors the folder. This
                            // program's own notice, any notice 24 hours old or more, and a body of
                            // just the user name are deleted.
                            if (!(!(sBody.ToUpper().Trim() == (sSenderName + " - " + System.Environment.MachineName).ToUpper().Trim()) &&
                                timeDiff.TotalHours < 24) ||
                                sBody.ToUpper().Trim() == sSenderName.ToUpper().Trim())
                            {
                                bReply = true;
                                // The item is released only after Delete, so the COM call still
                                // has a live reference.
                                ouiCurrItem.Delete();
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(ouiCurrItem);
                            }

                            System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItem);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                bs365.cCommonFunctions.objLogger.CreatLog("Ex: " + ex.Message);
            }
            // False when there is no item, the subject does not match, the notice is kept, or an
            // exception was logged.
            return bReply;
        }


        /// <summary>
        /// check if one of the current explorer is connected to a LORDEVO Folder
        /// </summary>
        public bool IsLORDEVOExplorer()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("IsLORDEVOExplorer", "LORDEVOSyncLoader.cCreateTicket"))
                return false;

            try
            {
                bool bReply = false;

                foreach (_Explorer tCurrExp in bs365.cCommonFunctions.OutlookApp.Explorers)
                {
                    if (tCurrExp != null)
                    {
                        // Compares by EntryID, since two COM wrappers for the same folder are not
                        // equal as references.
                        if (tCurrExp.CurrentFolder.EntryID == LORDEVOCommonCodes.cCommonVariables.oufRoot.EntryID)
                        {
                            // The matching explorer is not released before the loop is left.
                            bReply = true;
                            break;
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(tCurrExp);
                    }
                }

                return bReply;
            }
            catch (System.Exception ex)
            {
                bs365.cErrorHandling m = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
                return false;
            }
        }
    }
}
