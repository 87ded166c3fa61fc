/*
 * Imports tickets that an online help desk leaves as XML files in a web folder, and turns each one
 * into an Outlook post item and a database ticket. GetTicketsFromXMLDocs reads the base path from
 * the PathToOnlineHelpDesk setting and checks checkMonitorToken.xml. It reads the ticket count
 * from masterTicket.xml, then loads the numbered files 1.xml to N.xml. Each file becomes a cTicket
 * and cCaller, and its attachment is downloaded to the temp folder. CreateOnlineTicket then makes
 * the post item, fills it through BuildTicket and saves the ticket. After the loop, SetMonitorFlag
 * and RemoveOnlineTicketFiles call server pages through GetHttpResponce, trying the .aspx page
 * first and the .asp page second. The attachment names gathered in lstAttachment are sent along so
 * the server can remove those files.
 */
using bs365;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Text;
using System.IO;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Keeps state between calls, so the same instance should serve every import run: the
    /// attachment list carries names from the import to the removal request, and the stop flag
    /// blocks later runs.
    /// </summary>
    public class cLORDEVOOnline
    {
        /// <summary>
        /// Set to true when RemoveOnlineTicketFiles fails. From then on every GetTicketsFromXMLDocs
        /// call returns at once, manual ones included. The only reset sits after that early return,
        /// so once set it stays true for the life of this instance.
        /// </summary>
        bool blnStopCallbackErrors = false;
        /// <summary>
        /// Raw attachment file names read from ticket XML. The list is created lazily in
        /// GetTicketsFromXMLDocs, joined with "*" by RemoveOnlineTicketFiles and cleared there
        /// before the request goes out.
        /// </summary>
        private List<string> lstAttachment;
        //URLDownloadToCacheFile function
        [DllImport("urlmon.dll", EntryPoint = "URLDownloadToCacheFile")]
        private static extern Int64 URLDownloadToCacheFile(Int64 lpUnkcaller, string szURL, string szFileName, Int64 dwBufLength, Int64 dwReserved, Int64 IBindStatusCallback);

        /// <summary>
        /// Runs one import pass. blnManual turns on the connection check and the user-facing
        /// messages; without it, failures are silent.
        /// </summary>
        public void GetTicketsFromXMLDocs(bool blnManual)
        {
            // A failed file removal in an earlier pass blocks all further imports on this
            // instance.
            if (blnStopCallbackErrors)
                return;
            string strPath;
            XmlDocument xmlTicketCount;
            int iTotalTickets;
            int iIndex;

            // A null or empty setting means no online help desk is configured, so the method
            // returns silently even when run manually.
            dynamic xxx = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.dtString);

            if (string.IsNullOrEmpty(xxx))
            {
                return;
            }
            else
            {
                strPath = (string)xxx;
            }

            // Only manual runs test the connection, because only they have a user to warn.
            if (blnManual)
            {
                if (!cCommonFunctions.ActiveInternetConnection())
                {
                    cCommonFunctions.ShowMessageBox("No active Internet connection!", MessageBoxButtons.OK);
                    return;
                }
            }

            xmlTicketCount = new XmlDocument();
            // The trailing slash is cleared so each "/name.xml" suffix appended below joins the
            // path with a single slash.
            strPath = cCommonFunctions.ClearEndSlash(strPath);
            // Created only once, so names added in one pass stay until RemoveOnlineTicketFiles
            // clears them.
            if (lstAttachment == null)
            {
                lstAttachment = new List<string>();
            }

            try
            {
                // The count is the text of the first child of the root's last child. For example,
                // a last child of <x><n>3</n></x> gives 3. A nonzero count sets the flag to 0 and
                // ends the pass without importing. A zero count, or a missing or unreadable file,
                // sets the flag to 1 and goes on to the import.
                xmlTicketCount.Load(strPath + "/checkMonitorToken.xml");
                iTotalTickets = Convert.ToInt32(xmlTicketCount.DocumentElement.ChildNodes[xmlTicketCount.DocumentElement.ChildNodes.Count - 1].ChildNodes[0].InnerText);
                if (iTotalTickets == 0)
                {
                    SetMonitorFlag(1);
                }
                else
                {
                    SetMonitorFlag(0);
                    if ((xmlTicketCount is object))
                    {
                        xmlTicketCount = null;
                    }
                    return;
                }
            }
            catch
            {
                SetMonitorFlag(1);
            }

            try
            {
                // Uses the same last-child, first-child rule as the token file. An empty root
                // gives 0 tickets, so the loop is skipped but the message and the removal request
                // still run. Any exception in this block jumps to the outer catch.
                xmlTicketCount.Load(strPath + "/masterTicket.xml");
                if (xmlTicketCount is object)
                {
                    if (xmlTicketCount.DocumentElement.ChildNodes.Count > 0)
                    {
                        iTotalTickets = Convert.ToInt32(xmlTicketCount.DocumentElement.ChildNodes[xmlTicketCount.DocumentElement.ChildNodes.Count - 1].ChildNodes[0].InnerText);
                    }
                    else
                    {
                        iTotalTickets = 0;
                    }

                    // Ticket files are numbered from 1 up to the master count. A load failure is
                    // swallowed here, so the loop goes on to the next number.
                    for (iIndex = 1; iIndex <= iTotalTickets; iIndex++)
                    {
                        try
                        {
                            xmlTicketCount.Load(strPath + "/" + iIndex + ".xml");
                        }
                        catch
                        {
                        }

                        if ((xmlTicketCount is object))
                        {
                            XmlNode nodeXmlRoot;
                            // The root's first child holds the ticket fields as child elements.
                            // The same node is passed to CreateOnlineTicket, so BuildTicket can
                            // copy any extra elements into user properties.
                            nodeXmlRoot = xmlTicketCount.DocumentElement.FirstChild;
                            if ((nodeXmlRoot is object))
                            {
                                // Fresh objects for each file, so fields from one ticket never
                                // carry over to the next.
                                cTicket objTicket = new cTicket();
                                cCaller objCaller = new cCaller();
                                foreach (XmlNode ouiNode in nodeXmlRoot.ChildNodes)
                                {
                                    // Element names are matched case-sensitively. Names not listed
                                    // here are ignored at this step, though BuildTicket may still
                                    // copy them.
                                    switch (ouiNode.Name ?? "")
                                    {
                                        case "CallerName":
                                            {
                                                objCaller.FullName = ouiNode.InnerText;
                                                break;
                                            }

                                        case "CallerEmail":
                                            {
                                                objCaller.Email = ouiNode.InnerText;
                                                break;
                                            }

                                        case "CallerPhone":
                                            {
                                                objCaller.Telephone = ouiNode.InnerText;
                                                break;
                                            }

                                        case "Subject":
                                            {
                                                objTicket.Subject = ouiNode.InnerText;
                                                break;
                                            }

                                        case "Body":
                                            {
                                                objTicket.Description = ouiNode.InnerText;
                                                break;
                                            }

                                        // An empty DATE, or one Convert.ToDateTime cannot parse
                                        // under the current culture, falls back to the import
                                        // time.
                                        case "DATE":
                                            {
                                                if (!string.IsNullOrEmpty(ouiNode.InnerText))
                                                {
                                                    try
                                                    {
                                                        objTicket.DateCreated = Convert.ToDateTime(ouiNode.InnerText);
                                                    }
                                                    catch
                                                    {
                                                        objTicket.DateCreated = DateTime.Now;
                                                    }
                                                }
                                                else
                                                {
                                                    objTicket.DateCreated = DateTime.Now;
                                                }

                                                break;
                                            }

                                        // The raw name goes into lstAttachment before the
                                        // download, so it is sent for removal even if the download
                                        // fails. For example, "a.pdf" becomes
                                        // "<path>/uploads/a.pdf", which DownloadFile saves in the
                                        // temp folder as "a.pdf"; a failed download leaves
                                        // AttachmentURL empty.
                                        case "Attachment":
                                            {
                                                try
                                                {
                                                    objTicket.AttachmentURL = "";
                                                    if (!string.IsNullOrEmpty(ouiNode.InnerText))
                                                    {
                                                        objTicket.AttachmentURL = ouiNode.InnerText;
                                                        lstAttachment.Add(ouiNode.InnerText);
                                                        objTicket.AttachmentURL = strPath + "/uploads/" + objTicket.AttachmentURL;
                                                        objTicket.AttachmentURL = DownloadFile(objTicket.AttachmentURL);
                                                    }
                                                }
                                                catch
                                                {
                                                    objTicket.AttachmentURL = "";
                                                }

                                                break;
                                            }
                                        // Only the description is set here; BuildTicket looks up
                                        // the category from it later.
                                        case "ProblemType":
                                            {
                                                cProblemType pvProblemType = new cProblemType();
                                                try
                                                {
                                                    pvProblemType.ProblemDescription = ouiNode.InnerText;
                                                }
                                                catch
                                                {
                                                    pvProblemType.ProblemDescription = "";
                                                }

                                                objTicket.ProblemType = pvProblemType;
                                                break;
                                            }
                                    }
                                }

                                objTicket.Caller = objCaller;
                                // CreateOnlineTicket catches its own exceptions, so one bad ticket
                                // does not stop the loop.
                                CreateOnlineTicket(nodeXmlRoot, objTicket);
                            }
                        }
                    }

                    // The message reports the master count, not the number of tickets actually
                    // created. "#" in the language string is replaced by the count and "XXX" by
                    // the path.
                    if (blnManual)
                    {
                        string strTemp;
                        strTemp = cCommonVariables.objLang.LNGONLINETICKETSCREATED.Replace("#", iTotalTickets.ToString());
                        strTemp = strTemp.Replace("XXX", strPath);
                        cCommonFunctions.ShowMessageBox(strTemp, MessageBoxButtons.OK);
                    }

                    // After the import the flag goes back to 0, and the server is asked to remove
                    // the master file and the collected attachments.
                    SetMonitorFlag(0);
                    // A failed removal sets the stop flag, which blocks every later import on this
                    // instance, and the user is warned about folder permissions.
                    if (RemoveOnlineTicketFiles(iTotalTickets) == false)
                    {
                        blnStopCallbackErrors = true;
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGWEBFOLDERPERMISSION, MessageBoxButtons.OK);
                    }
                    else
                    {
                        blnStopCallbackErrors = false;
                    }
                }
            }
            catch
            {
                // Reached when masterTicket.xml is missing or malformed, or when anything else in
                // that block throws. Only manual runs tell the user that no tickets were found.
                if (blnManual)
                {
                    cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNOONLINETICKETSFOUND, MessageBoxButtons.OK);
                }
            }

            if ((xmlTicketCount is object))
            {
                xmlTicketCount = null;
            }
        }

        /// <summary>
        /// Saves the resource in the temp folder under the last segment of the URL's path, so two
        /// downloads with the same file name overwrite each other. Returns the local path, or ""
        /// when LogAndCheck refuses or any error occurs, such as a bad URI or an HTTP failure.
        /// </summary>
        public string DownloadFile(string URL)
        {
            if (!cCommonFunctions.LogAndCheck("DownloadFile", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return "";
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                Uri uri = new Uri(URL);
                string filename = System.IO.Path.GetFileName(uri.LocalPath);
                string strNewFile;

                strNewFile = System.IO.Path.GetTempPath() + filename + "";
                wc.DownloadFile(uri, strNewFile);
                return strNewFile;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Creates one post item for a ticket in the shared root folder, fills it, saves the ticket
        /// to the database and may notify the caller. All exceptions are logged and not rethrown.
        /// </summary>
        public void CreateOnlineTicket(System.Xml.XmlNode root, cTicket objTicket)
        {
            if (!cCommonFunctions.LogAndCheck("CreateOnlineTicket", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return;
            try
            {
                _PostItem ouiTicket;
                string strProblemCategory;
                cOutlookCode OutlookCode = new cOutlookCode();
               
                // The root folder is resolved lazily and cached in shared state, so later tickets
                // reuse it.
                if (cCommonVariables.oufRoot is null)
                {
                    cCommonVariables.oufRoot = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.GetFolder();
                }

                // If the configured folder is not found, the user may pick one. Declining, or
                // picking nothing, ends the application.
                if (cCommonVariables.oufRoot is null)
                {
                    if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOFINDOHDFOLDER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        cCommonVariables.oufRoot = OutlookCode.PickOutlookFolder(null);
                        if (cCommonVariables.oufRoot is null)
                        {
                            cCommonVariables.ApplicationEnd();
                        }
                    }
                    else
                    {
                        cCommonVariables.ApplicationEnd();
                    }
                }

                // "IPM.Post" makes the new item a post in the root folder; the creator and the
                // creation date are stored first.
                ouiTicket = cCommonVariables.oufRoot.Items.Add("IPM.Post");
                OutlookCode.setOutlookItemUserPrperty(ouiTicket, "Created by", cCommonVariables.objCommonSettings.CurrentResponsible.FullName, OlUserPropertyType.olText);
                OutlookCode.setOutlookItemUserPrperty(ouiTicket, "Created at", objTicket.DateCreated, OlUserPropertyType.olDateTime);

                // BuildTicket fills the caller, problem, body, extra properties and the
                // attachment.
                BuildTicket(ref ouiTicket, root, objTicket, OutlookCode);

                // When ReadFromOutlook returns false, the method returns at once, so the steps
                // after the else block do not run for this item.
                if (objTicket.ReadFromOutlook(ouiTicket, true, "CreateOnlineTicket") == false)
                {
                    return;
                }
                else
                {
                    // The TicketID read after SaveToDB is written back to the item as its "Ticket
                    // ID" property.
                    objTicket.SaveToDB(false, false);
                    strProblemCategory = objTicket.TicketID;
                    OutlookCode.setOutlookItemUserPrperty(ouiTicket, "Ticket ID", strProblemCategory, OlUserPropertyType.olText);

                    // With the history option set to any nonzero value, the body is replaced by
                    // the built mail-history HTML and saved, but only if that HTML is not empty.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        cStoredMails objStoredMails = new cStoredMails();
                        if (objStoredMails.CreateOriginalMessageIfNeeded(ouiTicket, strProblemCategory))
                        {
                            string strHTML;
                            strHTML = objStoredMails.BuildTicketMailHistory(strProblemCategory);
                            if (!string.IsNullOrEmpty(strHTML))
                            {
                                ouiTicket.HTMLBody = strHTML;
                                ouiTicket.Save();
                            }
                        }
                    }

                    // Notification defaults to on. A caller found in the Callers list by full name
                    // can turn it off through AutoEmail.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EnableNewTicketNotifyCaller", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        bool blnAutoEmail = true;
                        if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(objTicket.Caller.FullName))
                        {
                            cCaller objCaller;
                            objCaller = cCommonVariables.objCommonSettings.Callers.DicList[objTicket.Caller.FullName];
                            if (objCaller is object)
                            {
                                blnAutoEmail = objCaller.AutoEmail;
                            }
                        }

                        if (blnAutoEmail)
                        {
                            cOutput.SendConfirmationEmail(objTicket, ouiTicket);
                        }
                    }
                }

                // Marks the item personal and unread, saves it on close and releases the COM
                // reference.
                ouiTicket.Sensitivity = OlSensitivity.olPersonal;
                ouiTicket.UnRead = true;
                ouiTicket.Close(OlInspectorClose.olSave);
                Marshal.ReleaseComObject(ouiTicket);
            }
            catch (System.Exception ex)
            {
                // The handler gets a stack trace that skips this frame.
                var objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Fills the new post item from the ticket. mvarTicket is passed by ref. All exceptions are
        /// logged, so a partly filled item is returned to the caller.
        /// </summary>
        private void BuildTicket(ref _PostItem mvarTicket, System.Xml.XmlNode root, cTicket objTicket, cOutlookCode ObjOL)
        {
            if (!cCommonFunctions.LogAndCheck("BuildTicket", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return;

            try
            {
                cCaller objCaller;
                cProblemType objProblemType;
                string strTemp, Body, Subject;
                string strProblemCategory = "";
                string strResponsible = "";
                Dictionary<string, string> dicLORDEVOProperties;
                ObjOL.setOutlookItemUserPrperty(mvarTicket, "Caller name", objTicket.Caller.FullName, OlUserPropertyType.olText);
                ObjOL.setOutlookItemUserPrperty(mvarTicket, "Caller phone", objTicket.Caller.Telephone, OlUserPropertyType.olText);
                ObjOL.setOutlookItemUserPrperty(mvarTicket, "Caller email", objTicket.Caller.Email, OlUserPropertyType.olText);
                objCaller = null;
                // Callers are looked up by full name. The responsible person is set only for a
                // known caller; otherwise the [RESPONSIBLE] placeholder becomes empty.
                if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(objTicket.Caller.FullName))
                {
                    objCaller = cCommonVariables.objCommonSettings.Callers.DicList[objTicket.Caller.FullName];
                }

                if ((objCaller is object))
                {
                    strResponsible = objCaller.Responsible;
                    ObjOL.setOutlookItemUserPrperty(mvarTicket, "Responsible", strResponsible, OlUserPropertyType.olText); 
                }

                // The problem category comes from the problem types dictionary, keyed by
                // description. It is written only when it is found and not empty.
                if (objTicket.ProblemType is object)
                {
                    ObjOL.setOutlookItemUserPrperty(mvarTicket, "Problem Type", objTicket.ProblemType.ProblemDescription, OlUserPropertyType.olText);
                    objProblemType = null;
                    if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(objTicket.ProblemType.ProblemDescription))
                    {
                        objProblemType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[objTicket.ProblemType.ProblemDescription];
                    }

                    if ((objProblemType is object))
                    {
                        strProblemCategory = objProblemType.ProblemCategory;
                    }

                    if (!string.IsNullOrEmpty(strProblemCategory))
                    {
                        ObjOL.setOutlookItemUserPrperty(mvarTicket, "Problem Category", strProblemCategory, OlUserPropertyType.olText); 
                    }
                }

                Subject = objTicket.Subject;
                Body = objTicket.Description;

                // Uses the NewHTML template from settings, or the default when that setting is
                // null or empty. Values are HTML-encoded, so characters such as "<" in ticket text
                // show as text rather than markup.
                dynamic xxx = cCommonVariables.objCommonSettings.OtherSettings.GetValue("NewHTML", cCommonVariables.PropertyDataType.dtString);
                if (string.IsNullOrEmpty(xxx))
                {
                    strTemp = cHTMLCreator.DefaultNewHTML();
                }
                else
                {
                    strTemp = (string)xxx;
                }

                strTemp = strTemp.Replace("[BLANK]", "<br>");
                strTemp = strTemp.Replace("[SUBJECT]", WebUtility.HtmlEncode(Subject));
                strTemp = strTemp.Replace("[CALLERNAME]", WebUtility.HtmlEncode(objTicket.Caller.FullName));
                strTemp = strTemp.Replace("[CALLEREMAIL]", WebUtility.HtmlEncode(objTicket.Caller.Email));
                strTemp = strTemp.Replace("[CALLERCATEGORY]", WebUtility.HtmlEncode(objTicket.Caller.Category));
                strTemp = strTemp.Replace("[RESPONSIBLE]", WebUtility.HtmlEncode(strResponsible));

                // An empty description leaves HTMLBody and BodyFormat untouched, so the filled
                // template is not used.
                if (!string.IsNullOrEmpty(Body))
                {
                    mvarTicket.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
                    mvarTicket.HTMLBody = strTemp.Replace("[BODY]", WebUtility.HtmlEncode(Body));
                }

                mvarTicket.Subject = Subject;

                // The due date is set to the moment of import.
                ObjOL.setOutlookItemUserPrperty(mvarTicket, "Date due", DateTime.Now, OlUserPropertyType.olDateTime);

                // Child elements whose names are not keys of the default property dictionary
                // become text user properties named after the element. For example, an element
                // <Room>12</Room> gives the property Room = "12".
                if ((root is object))
                {
                    dicLORDEVOProperties = cCommonVariables.GetLORDEVODefaultProperties();
                    foreach (XmlNode ouiNode in root.ChildNodes)
                    {
                        if (!dicLORDEVOProperties.ContainsKey(ouiNode.Name))
                        {
                            ObjOL.setOutlookItemUserPrperty(mvarTicket, ouiNode.Name, ouiNode.InnerText, OlUserPropertyType.olText);
                        }
                    }
                }

                // The downloaded temp file is attached under its file name and then deleted, so it
                // is gone from the temp folder once it is attached.
                if (!string.IsNullOrEmpty(objTicket.AttachmentURL))
                {
                    if (System.IO.File.Exists(objTicket.AttachmentURL))
                    {
                        cAttachment objAttachment = new cAttachment();
                        objAttachment.AttachmentID = System.IO.Path.GetFileName(objTicket.AttachmentURL);
                        objAttachment.AttachmentName = System.IO.Path.GetFileName(objTicket.AttachmentURL);
                        objAttachment.AttachmentPath = objTicket.AttachmentURL;
                        objAttachment.Isinline = false;
                        Dictionary<string, cAttachment> dicAttachments = new Dictionary<string, cAttachment>();
                        dicAttachments.Add(objAttachment.AttachmentName, objAttachment);
                        cRedemption objRedemption = new cRedemption();
                        objRedemption.MergeAttachmentsinOLItem(mvarTicket, dicAttachments, false, "");
                        System.IO.File.Delete(objTicket.AttachmentURL);
                    }
                }
            }
            catch (System.Exception ex)
            {
                var objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Posts xmlContent, encoded as ASCII, to urlString. Returns the response body only for
        /// status 200; any exception, including HTTP errors thrown by GetResponse, gives null.
        /// Every caller here passes "" and puts its data in the query string.
        /// </summary>
        public static string GetHttpResponce(string urlString, string xmlContent)
        {
            string str = null;
            HttpWebRequest req = null;
            HttpWebResponse rsp = null;
            // Create HttpWebRequest instance
            req = (HttpWebRequest)WebRequest.Create(urlString);
            try
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xmlContent);

                req.Method = "POST";
                req.ContentLength = bytes.Length;
                req.ContentType = "text/xml; encoding='utf-8'";

                using (Stream stm = req.GetRequestStream())
                {
                    stm.Write(bytes, 0, bytes.Length);
                    stm.Close();
                }

                // Getting the Response
                rsp = (HttpWebResponse)req.GetResponse();
                if (rsp.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream responseStream = rsp.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(responseStream))
                        {
                            // returning the response string
                            str = sr.ReadToEnd();
                        }
                    }
                }
                rsp.Close();
            }
            catch
            {
            }
            finally
            {
                // The finally block closes the response even when reading fails.
                if (rsp != null)
                {
                    rsp.Close();
                }
                rsp = null;
                req = null;
            }

            return str;
        }

        /// <summary>
        /// Tells the server the monitoring flag value through setMonitoringFlag.aspx?Flag=n. A
        /// response containing "SUCCESS" counts as success; otherwise the .asp page is tried.
        /// Returns false when the path is empty, when both pages fail or on any exception.
        /// </summary>
        private bool SetMonitorFlag(byte iFlag)
        {
            // setMonitoringFlag.aspx?Flag=0
            if (!cCommonFunctions.LogAndCheck("SetMonitorFlag", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return false;
            try
            {
                string strTempURL;
                string strFullURL;
                string strResponse;
                string strURLPrefix = "setMonitoringFlag.aspx";
                string strPath;

                dynamic xxx = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.dtString);

                if (string.IsNullOrEmpty(xxx))
                {
                    return false;
                }
                else
                {
                    strPath = (string)xxx;
                }

                strPath = cCommonFunctions.ClearEndSlash(strPath);
                // For example, a path "<path>" and flag 1 give
                // "<path>/setMonitoringFlag.aspx?Flag=1".
                strTempURL = strPath + "/" + strURLPrefix + "?Flag=" + iFlag;
                strResponse = GetHttpResponce(strTempURL, "");
                if (strResponse != null && strResponse.IndexOf("SUCCESS") >= 0)
                {
                    return true;
                }
                else
                {
                    strURLPrefix = "setMonitoringFlag.asp";
                    strTempURL = strPath + "/" + strURLPrefix + "?Flag=" + iFlag;
                    strResponse = GetHttpResponce(strTempURL, "");

                    // A null response from the .asp call throws here, and the catch returns false.
                    if (strResponse.IndexOf("SUCCESS") >= 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the server to remove the master XML and the listed attachments. Returns true only
        /// when a response contains "SUCCESS", trying the .aspx page and then the .asp page.
        /// </summary>
        public bool RemoveOnlineTicketFiles(int iTotalTickets)
        {
            if (!cCommonFunctions.LogAndCheck("RemoveOnlineTicketFiles", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return false;
            try
            {
                string strTempURL;
                string strFullURL;
                string strResponse;
                string strURLPrefix = "removeMasterXML.aspx";
                Uri uri;
                string strPath;

                dynamic xxx = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.dtString);
                // The dynamic setting is cast to string before ClearEndSlash, and the empty check
                // runs on the cleared path.
                strPath = (string)xxx;
                strPath = cCommonFunctions.ClearEndSlash(strPath);

                if (string.IsNullOrEmpty(strPath))
                {
                    return false;
                }

                strTempURL = strPath + "/" + strURLPrefix + "?id=";
                string strList = "";
                // Names are joined with "*" and appended as they are. For example, ["a.pdf",
                // "b.png"] gives "?id=a.pdf*b.png", and an empty list gives "?id=".
                if (lstAttachment is object)
                {
                    foreach (string strTemp in lstAttachment)
                    {
                        if (string.IsNullOrEmpty(strList))
                        {
                            strList = strTemp;
                        }
                        else
                        {
                            strList = strList + "*" + strTemp;
                        }
                    }
                }

                strTempURL = strTempURL + strList;
                // The list is cleared before the request, so names are not sent again by a later
                // pass, whatever the result.
                lstAttachment.Clear();

                strResponse = GetHttpResponce(strTempURL, "");
                if (strResponse != null && strResponse.IndexOf("SUCCESS") >= 0)
                {
                    return true;
                }
                else
                {
                    strURLPrefix = "removeMasterXML.asp";
                    strTempURL = strPath + "/" + strURLPrefix + "?id=";
                    strTempURL = strTempURL + strList;
                    strResponse = GetHttpResponce(strTempURL, "");
                    // As in SetMonitorFlag, a null response throws, and the catch logs it and
                    // returns false.
                    if (strResponse.IndexOf("SUCCESS") >= 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                var objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Sends the problem types to LORDEVOSetCategories.aspx, appending strProblemTypes to the
        /// query as it is. The response is ignored and errors are swallowed, so the caller gets no
        /// sign of success.
        /// </summary>
        public void WriteProblemTypesToWebPages(string strProblemTypes)
        {
            if (!cCommonFunctions.LogAndCheck("WriteProblemTypesToWebPages", "LORDEVOSyncLoader.cLORDEVOOnline", "", ""))
                return;
            try
            {
                string strTempURL;
                string strResponse;

                dynamic xxx = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.dtString);
                string strPath = xxx;
                strPath = cCommonFunctions.ClearEndSlash(strPath);
                // The method does nothing when no online help desk path is configured.
                if (string.IsNullOrEmpty(strPath))
                {
                    return;
                }

                if (string.IsNullOrEmpty(strProblemTypes))
                {
                    strTempURL = strPath + "//LORDEVOSetCategories.aspx";
                }
                else
                {
                    strTempURL = strPath + "//LORDEVOSetCategories.aspx?id=" + strProblemTypes;
                }

                strResponse = GetHttpResponce(strTempURL, "");
            }
            catch
            {
            }
        }
    }
}
