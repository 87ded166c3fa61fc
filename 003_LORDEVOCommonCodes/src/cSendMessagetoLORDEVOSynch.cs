using System;
using System.Linq;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Class to communicate to LORDEVO sync from dialog.
    /// </summary>
    public class cSendMessagetoLORDEVOSynch
    {
        /// <summary>
        /// Write value to LORDEVOSyncCallback.txt.
        /// </summary>
        /// <param name="iMsg">Value to send back from LORDEVOSync after processing.</param>
        public void SendMessagetoLORDEVOSynch(cCommonVariables.LORDEVOSynchSendMessage iMsg)
        {
            // Every failure here, including a missing folder or a locked file, is handed to the
            // error handler and not rethrown, so the caller never learns whether the message was
            // written.
            try
            {
                //Write file to LORDEVO folder.
                string sFilePath = bs365.cCommonFunctions.getAppFolderPath("LORDEVO");

                // The synchronizer reads this fixed name, so DeleteSynchCallBackMessage must use
                // the same spelling and case.
                sFilePath += "\\LORDEVOSyncCallBack.txt";
                //If file exists then delete firstly.
                if (System.IO.File.Exists(sFilePath))
                {
                    // Deleting first means the file only ever holds the latest message, never an
                    // older value.
                    System.IO.File.Delete(sFilePath);
                }

                // Create a new file     
                System.IO.StreamWriter swFile = System.IO.File.CreateText(sFilePath);

                // Add text to the fiel.

                swFile.Write(Convert.ToInt32(iMsg).ToString());
                // The enum is written as its number, for example a member with value 3 becomes the
                // text "3".
                swFile.Flush();
                swFile.Close();
                swFile = null;
            }
            catch (Exception ex)
            {
                var oErr = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }

        }



        /// <summary>
        /// Write value to the file
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Data"></param>
        public void CreateLORDEVOSynchCallBack(string FileName, string Data)
        {
            // When this check fails, nothing is written and the method returns quietly.
            if (!bs365.cCommonFunctions.LogAndCheck("CreateLORDEVOSynchCallBack", "LORDEVOCommonCodes.cSendMessagetoPFHD", "", "")) return;
            try
            {
                //Write file to LORDEVO folder.
                string sFilePath = bs365.cCommonFunctions.getAppFolderPath("LORDEVO");

                // FileName is joined as given, so a name with folders in it lands outside the LORDEVO
                // folder.
                sFilePath = sFilePath + "\\" + FileName;
                //If file exists then delete firstly.
                if (System.IO.File.Exists(sFilePath))
                {
                    System.IO.File.Delete(sFilePath);
                }

                // Create a new file     
                System.IO.StreamWriter swFile = System.IO.File.CreateText(sFilePath);

                // Add text to the fiel.

                swFile.Write(Data);
                swFile.Flush();
                swFile.Close();
                swFile = null;
            }
            catch (Exception ex)
            {
                var oErr = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Delete LORDEVOSynchCallback.txt
        /// </summary>
        public void DeleteSynchCallBackMessage()
        {
            try
            {
                // Errors are swallowed without logging, so a file that cannot be deleted stays in
                // place unnoticed.
                string sFilePath = bs365.cCommonFunctions.getAppFolderPath("LORDEVO");
                sFilePath += "\\LORDEVOSyncCallBack.txt";
                if (System.IO.File.Exists(sFilePath))
                {
                    System.IO.File.Delete(sFilePath);
                }
            }
            catch { }
        }

    }
}
