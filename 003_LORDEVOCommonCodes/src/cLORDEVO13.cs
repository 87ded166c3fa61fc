/*
 * Works with Outlook items and an external sync program: it finds a ticket ID on an item, opens
 * the matching post in the shared root folder, starts the sync executable that matches Outlook's
 * bitness, checks that a network folder holds the expected executables, and writes XML callback
 * files to the temp folder. Most public methods first pass a gate through
 * cCommonFunctions.LogAndCheck and return false, an empty string or nothing when it refuses.
 * Exceptions are handed to cErrorHandling and end in the same default results. The root folder in
 * cCommonVariables.oufRoot and the network path in cCommonVariables.objCommonSettings are shared
 * state read here.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.Office.Interop.Outlook;
using bs365;

using Exception = System.Exception;
using Application = System.Windows.Forms.Application;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Holds no instance fields, so a new instance can be created for each call.
    /// </summary>
    public class cLORDEVO13
    {
        // constants

        private const string LORDEVOSynch64 = "LORDEVOSynch64.exe";
        private const string LORDEVOSynch32 = "LORDEVOSynch.exe";
        private const string PFHelpDeksSettingsEXE = "LORDEVOSettings.exe";
        /// <summary>
        /// Prefix of each callback XML file name; the timestamp from getCurrentUniqueValue follows
        /// it.
        /// </summary>
        private const string rtfAddinCallBack = "rtfCallBack";
         

        // general procedures
              
        public bool IsTicketEmail(dynamic ObjCurrentItem)
        {
            try
            {
                bool blnReturn = false;

                // Any non-empty ID counts as a ticket, whichever of the three sources in
                // getTicketId supplied it.
                string strTicketID = getTicketId(ObjCurrentItem);

                if (strTicketID != "" && strTicketID != string.Empty)
                {
                    blnReturn = true;
                }

                return blnReturn;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
            return false;
        }

        /// <summary>
        /// Tries three sources and returns the first non-empty one: the "Ticket ID" text user
        /// property, then for mail items the flag request text, then the subject as parsed by
        /// cOutput.TicketIDOfMessage. A null item or any exception gives an empty string. Before
        /// each return that follows the lookups, the item is passed to Marshal.ReleaseComObject.
        /// </summary>
        private string getTicketId(dynamic objSelectedItem)
        {
            try
            {
                string strReturn = "";

                if (objSelectedItem == null)
                {
                    return "";
                }

                cOutlookCode objOutlookCode = new cOutlookCode();
                strReturn = objOutlookCode.getOutlookItemUserPropety(objSelectedItem, "Ticket ID", "", OlUserPropertyType.olText);

                if (string.IsNullOrEmpty(strReturn) && objSelectedItem is _MailItem)
                {
                    // Only a flag status of 2 with the "Ticket # " marker in the request text is
                    // parsed.
                    if (objSelectedItem.FlagStatus == 2 && objSelectedItem.FlagRequest.Contains("Ticket # "))
                    {
                        string strReturnByFlag = objSelectedItem.FlagRequest;
                        // For a request such as "Call Ticket # 1234 back", StartIndex lands just
                        // after the marker and EndIndex on the next space, giving "1234"; with no
                        // later space the ID runs to the end of the text.
                        int StartIndex = strReturnByFlag.IndexOf("Ticket # ") + "Ticket # ".Length;
                        int EndIndex = strReturnByFlag.IndexOf(" ", StartIndex);
                        if (EndIndex < 0)
                            EndIndex = strReturnByFlag.Length;
                        strReturnByFlag = strReturnByFlag.Substring(StartIndex, EndIndex - StartIndex);
                        // An empty result, when a space directly follows the marker, falls through
                        // to the subject lookup.
                        if (strReturnByFlag.Length > 0)
                        {
                            Marshal.ReleaseComObject(objSelectedItem);
                            return strReturnByFlag;
                        }

                    }
                }

                // Reached when neither the property nor the flag gave an ID.
                if (string.IsNullOrEmpty(strReturn))
                {
                    // To get the ticket id from the subject of the message
                    strReturn = cOutput.TicketIDOfMessage(objSelectedItem.Subject);
                }

                Marshal.ReleaseComObject(objSelectedItem);
                return strReturn;
            }
            catch
            {
                return "";
            }
        }


        public bool OpenTicket(dynamic objSelectedItem)
        {

            // The gate runs before the item is read, so a refused call leaves the item untouched.
            if (!cCommonFunctions.LogAndCheck("OpenTicket", "LORDEVOCommonCodes.cHFD13", "", ""))
                return false;

            bool blnSelected = false;
            try
            {
                string strTicketID = this.getTicketId(objSelectedItem);
                if (strTicketID != "" && strTicketID != string.Empty)
                {
                    // Brings forward any explorer window already showing the root folder.
                    foreach (_Explorer _exl in cCommonFunctions.OutlookApp.Explorers)
                    {
                        if (_exl != null)
                        {
                            if (_exl.CurrentFolder != null)
                            {
                                if (_exl.CurrentFolder.EntryID == cCommonVariables.oufRoot.EntryID)
                                {
                                    _exl.Activate();
                                }
                            }
                        }
                    }

                    if (cCommonVariables.oufRoot != null)
                    {
                        // Switches the active explorer to the root folder, then pumps messages
                        // until the change shows; the loop has no timeout and waits as long as the
                        // EntryIDs differ.
                        cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder = (MAPIFolder)cCommonVariables.oufRoot;
                        while (cCommonFunctions.OutlookApp.ActiveExplorer().CurrentFolder.EntryID != cCommonVariables.oufRoot.EntryID)
                        {
                            Application.DoEvents();
                        }

                        //by using the filter option find the specific mail
                        _PostItem objTicket = (_PostItem)cCommonVariables.oufRoot.Items.Find("[Ticket ID] = '" + strTicketID.Replace("'", "''") + "'");

                        // The filter doubles single quotes so that a quote inside the ID stays
                        // within the string literal. Find returns null when nothing matches,
                        // leaving the result false. A match that is not a post fails the cast, and
                        // the catch also returns false.
                        if (objTicket != null)
                        {
                            blnSelected = true;
                            objTicket.Display();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }

            return blnSelected;
        }

        public void CallLORDEVOSyncexe(string commands, bool WaittoFinish)
        {

            if (!cCommonFunctions.LogAndCheck("CallLORDEVOSyncexe", "LORDEVOCommonCodes.cHFD13", "", ""))
                return;
            try
            {
                // The executable is expected directly in the configured network folder, with any
                // trailing slash removed before a backslash is added.
                string lordevoSyncAppPath = cCommonFunctions.ClearEndSlash(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath);
                string LORDEVOSynchProcessname = "LORDEVOSynch";

                bool blnIsOutlook64bit = cCommonFunctions.Is64BitOutlookInstalled();
                if (blnIsOutlook64bit)
                {
                    lordevoSyncAppPath += "\\" + LORDEVOSynch64;
                    LORDEVOSynchProcessname = "LORDEVOSynch64";
                }

                else
                {
                    lordevoSyncAppPath += "\\" + LORDEVOSynch32;
                }
                // Unless commands equals the special single-request value, a running instance that
                // CheckProcessOwner accepts blocks the launch below. For that one value the check
                // is skipped, so the executable is always started.
                bool IsLORDEVOSyncNotRunning = true;
                if (commands != "LORDEVOSingleRequest.txt136")
                {
                    Process[] pname = cCommonFunctions.GetProcessesByName(LORDEVOSynchProcessname);

                    if (pname.Length != 0)
                    {
                        foreach (Process s in pname)
                        {
                            if (cCommonFunctions.CheckProcessOwner(s.Id))
                            {
                                IsLORDEVOSyncNotRunning = false;
                                break;
                            }
                        }
                    }
                    
                }

                // For "Ticket", any running process with the name, whatever its owner, is sent the
                // CreateTicket message. A launch can still follow if no owned instance was found.
                if (commands == "Ticket")
                {
                    Process[] pname = cCommonFunctions.GetProcessesByName(LORDEVOSynchProcessname);

                    if (pname.Length != 0)
                    {
                        cSendMessagetoLORDEVOSynch cSendMessagetoLORDEVOSynch = new cSendMessagetoLORDEVOSynch();
                        cSendMessagetoLORDEVOSynch.SendMessagetoLORDEVOSynch(cCommonVariables.LORDEVOSynchSendMessage.CreateTicket);
                    }

                }


                if (IsLORDEVOSyncNotRunning == true)
                {
                    // WaittoFinish is passed through to ExecuteApplication.
                    cCommonFunctions.ExecuteApplication(lordevoSyncAppPath, commands, WaittoFinish);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }


        }


        /// <summary>
        /// Check Proper LORDEVOHelpDesk Network Folder
        /// </summary>
        /// <param name="NetworkPath"></param>
        public bool IsPFHDNetworkFolder(string NetworkPath)
        {
            // Returns true only when the folder exists and contains both the 32-bit sync
            // executable and the settings executable; the 64-bit file is not considered. The
            // switch compares file names exactly, including case.
            try
            {
                Boolean blnReturn = false;
                Boolean blnLORDEVOSynch = false;
                Boolean blnLORDEVOSettings = false;

                if (Directory.Exists(NetworkPath) == false)
                {
                    return false;
                }                

                DirectoryInfo TempFIle = new DirectoryInfo(NetworkPath);                

                foreach (FileInfo FI in TempFIle.GetFiles("*.exe"))
                {
                    // Stops scanning once both files have been seen.
                    if (blnLORDEVOSynch & blnLORDEVOSettings)
                    {
                        break;
                    }
                    else
                    {
                        switch (FI.Name)
                        {
                            case LORDEVOSynch32:

                                blnLORDEVOSynch = true;
                                continue;
                            case PFHelpDeksSettingsEXE:
                                
                                    blnLORDEVOSettings = true;                                    
                                continue;
                        }

                    }
                }

                if (blnLORDEVOSynch == true & blnLORDEVOSettings == true)
                {
                    blnReturn = true;
                }

                return blnReturn;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);

            }

            return false;


        }

        public string getCurrentUniqueValue()
        {
            // A refused gate returns an empty string, so CreateRTFConvertCallBackXML then builds a
            // file name with no timestamp.
            if (!cCommonFunctions.LogAndCheck("getCurrentUniqueValue", "LORDEVOCommonCodes.cHFD13", "", ""))
                return "";
            try
            {
                string strReturn = "1";
                // Day, month, four-digit year, 12-hour-clock hour, minutes and seconds form 14
                // digits, so calls within the same second return the same string and the initial
                // "1" never reaches the caller.
                strReturn = DateTime.Now.ToString("ddMMyyyyhhmmss");
                return strReturn;
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
            return "";
        }


        public void CreateRTFConvertCallBackXML(string convertedHTMLPath, string TicketID, string Entryid, string StoreID, bool display)
        {
            // Writes one callback file per call; the reader of these files is not part of this
            // class.
            if (!cCommonFunctions.LogAndCheck("CreateRTFConvertCallBackXML", "LORDEVOCommonCodes.cHFD13", "", ""))
                return;
            try
            {

                XmlDocument objXMLDocument = null;
                XmlElement objSettings ;
                XmlElement objRecord ;

                // All callback files share the PFHDCallBack subfolder of the user's temp path,
                // which is created when missing.
                string cTempPath = cCommonFunctions.ClearEndSlash(Path.GetTempPath()+"\\PFHDCallBack") ;

                if (Directory.Exists(cTempPath) == false)
                {
                    Directory.CreateDirectory(cTempPath);
                }

                // A file left from a call in the same second is deleted and replaced instead of
                // kept.
                cTempPath += "\\" + rtfAddinCallBack + getCurrentUniqueValue() + ".xml";
                if (File.Exists(cTempPath))
                {
                    File.Delete(cTempPath);
                }

                objXMLDocument = new XmlDocument();
                // The layout is one rtfConvertCallBack root holding HTMLPath, TicketID, EntryId,
                // StoreID and Display, in that order.
                objSettings = objXMLDocument.CreateElement("rtfConvertCallBack"); 
                objXMLDocument.AppendChild(objSettings);

                                             

                objRecord = objXMLDocument.CreateElement("HTMLPath");
                objRecord.InnerText = convertedHTMLPath;
                objSettings.AppendChild(objRecord);

                objRecord = objXMLDocument.CreateElement("TicketID");
                objRecord.InnerText = TicketID;
                objSettings.AppendChild(objRecord);

                objRecord = objXMLDocument.CreateElement("EntryId");
                objRecord.InnerText = Entryid;
                objSettings.AppendChild(objRecord);

                objRecord = objXMLDocument.CreateElement("StoreID");
                objRecord.InnerText = StoreID;
                objSettings.AppendChild(objRecord);

                objRecord = objXMLDocument.CreateElement("Display");
                // Display is written as "1" or "0" rather than as a Boolean word.
                if (display == false)
                    objRecord.InnerText = "0";
                else
                    objRecord.InnerText = "1";
                objSettings.AppendChild(objRecord);

                // Save writes the whole document at once; a failure here goes to cErrorHandling
                // and leaves no callback.
                objXMLDocument.Save((cTempPath));

                objSettings = null;
                objRecord = null;
                objXMLDocument = null;

            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }

          }

        
    }
    // End class cLORDEVO13

}
