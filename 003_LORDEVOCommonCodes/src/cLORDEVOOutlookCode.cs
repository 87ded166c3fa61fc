using System;
using Microsoft.Office.Interop.Outlook;
using bs365;
using System.IO;
using System.Diagnostics;

namespace LORDEVOCommonCodes
{
    /// <summary>
    /// Detects help desk folders and stores the install path in a hidden settings item on the
    /// folder, identified by the name and message class constants below.
    /// </summary>
    public class cLORDEVOOutlookCode
    {
        /// <summary>
        /// Property name under which the install path is stored in the hidden settings item;
        /// changing it makes folders set up earlier unreadable by this code.
        /// </summary>
        public const string LORDEVOHiddenUSerPropertyName = "PFHDNWPATH";
        public const string LORDEVOHiddenUPRegInfo = "PFHDREGINFO";
        /// <summary>
        /// The hidden item is located by this subject together with the message class, so both must
        /// match what was written when the folder was set up.
        /// </summary>
        public const string FHDHIDDENOBJECTNAME = "PFHelpDesk Settings object";
        public const string FHDHIDDENOBJECTCLASS = "IPM.Note.CB.Config";
        public const string LORDEVO13ClientDateTime = "LORDEVO13ClientDateTime";
        public const string LORDEVO13RegKey = "LORDEVO13RegKey";
        public const string LORDEVO13RegStatus = "LORDEVO13RegStatus";

        /// <summary>
        /// Checks whether this Folder is PFHelpdesk outlook folder
        /// </summary>
        public bool IsLORDEVOOutlookFolder(MAPIFolder CurrentFolder, out string strPFHDNetWorkPath, bool CheckPathfromOldMethods,bool PathValidation)
        {
            // Returns true when the folder is a help desk folder; the path is handed back through
            // the out parameter even when the result is false.
            bool IsLORDEVOFolder = false;
            strPFHDNetWorkPath = "";
            try
            {
                string strPath = "";
                string lcWebView = "";
                if (CurrentFolder != null)
                {
                    cRedemption objRedemption = new cRedemption();
                    // The hidden field is tried first; the description and web view checks below
                    // run only when it yields nothing.
                    strPath = objRedemption.GetPropertyFromOutlookHiddenField(CurrentFolder.EntryID, FHDHIDDENOBJECTNAME, FHDHIDDENOBJECTCLASS, LORDEVOHiddenUSerPropertyName, CurrentFolder.StoreID);
                    if (!String.IsNullOrEmpty(strPath))
                    {
                        // NEW METHOD TO GET NETWORK PATH OF PFHELPDESK
                        IsLORDEVOFolder = true;
                    }
                    // Older folders carry no hidden field, so the path is looked for in the folder
                    // description instead.
                    if (String.IsNullOrEmpty(strPath))
                    {
                        // first check if the LORDEVO network path is defined in the description
                        strPath = cCommonVariables.GetPathFromFolderDescription(CurrentFolder);
                        if (!String.IsNullOrEmpty(CurrentFolder.WebViewURL))
                        {
                            // Lowercased so the pfhelpdesk.htm match below ignores case; an empty
                            // web view URL leaves this empty and fails the match.
                            lcWebView = CurrentFolder.WebViewURL.ToLower();
                        }
                        // if webview contains pfhelpdesk.htm, then it's probably a pfhelpdesk folder even when local path or not defined
                        if (lcWebView.Contains("pfhelpdesk.htm") || strPath != "")
                        {
                            // A matching web view marks the folder even when no path was found, so
                            // strPath can still be empty here.
                            IsLORDEVOFolder = true;
                        }
                    }

                    if (IsLORDEVOFolder)
                    {
                        // With validation on, a folder found by any method is accepted only if its
                        // path exists and holds one of the two known executables.
                        if (PathValidation)
                        {
                    // validate that PFHelpdesk.exe exists on the path, if not FALSE, it might be other exe file with this name!
                        if (!Directory.Exists(strPath))
                        {
                            // An empty path also fails this test, so a folder matched only by its
                            // web view is rejected when validation is on.
                            IsLORDEVOFolder = false;
                        }
                        else
                        {
                            DirectoryInfo objInfo = new DirectoryInfo(strPath);
                            FileInfo[] objFiles = objInfo.GetFiles("*.exe");
                            // Reset before the scan so that a folder with no matching executable
                            // returns false.
                            IsLORDEVOFolder = false;
                            foreach (FileInfo item in objFiles)
                            {
                                // Exact, case-sensitive name match; an executable named in
                                // different case is not accepted.
                                if (item.Name == "PFHelpDesk.exe" || item.Name == "LORDEVOSynch.exe")
                                {
                                    IsLORDEVOFolder = true;
                                    break;
                                }

                            }
                        }
                        }
                    }
                }
                // Set on every non-exception path, so a caller receives a path even for a folder
                // rejected by validation.
                strPFHDNetWorkPath = strPath;
                return IsLORDEVOFolder;
            }
            catch (System.Exception ex)
            {
                // Any failure, including COM errors from the folder, is logged and reported as not
                // a help desk folder; the out path stays empty.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }


        /// <summary>
        /// Writes the path under the same hidden item name, class and property that
        /// IsLORDEVOOutlookFolder reads, so a later check finds it first.
        /// </summary>
        public void AddLORDEVONwPathinHiddenField(MAPIFolder CurrentFolder, string strNWPath)
        {
            // ADD HIDDEN FIELD TO FOLDER
            cRedemption objRedemption = new cRedemption();
            objRedemption.AddPropertyInOutlookHiddenField(CurrentFolder.EntryID, strNWPath, FHDHIDDENOBJECTNAME, FHDHIDDENOBJECTCLASS, LORDEVOHiddenUSerPropertyName, CurrentFolder.StoreID);
        }

    }
}
