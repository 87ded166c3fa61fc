/*
 * Turns an Outlook ticket item and its ticket data into a knowledge-base article. CreateKB3 first
 * checks the "KBaseArticles" setting and that the KBase settings file exists. It then shows a
 * topmost splash while it loads KBase settings, connects, checks the registration status and
 * locates the KBase Outlook folder. Next it makes sure the ticket's category and type exist,
 * adding them and saving settings only when one was missing. Last, it saves an article to the
 * database and to Outlook, copies attachments onto the article's post item and displays it. Each
 * failure branch stores one localized message, which is shown after the splash closes;
 * CheckKBFolder is a separate test of an Outlook folder's web view URL.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using bs365;
using KBaseCommonCodes;
using System.IO;
using bs365.Properties;
using System.Diagnostics.CodeAnalysis;
namespace LORDEVOCommonCodes
{
   public  class cCreateKB
    {
        /// <summary>
        /// ouiTicket is the source item whose attachments are copied; objTicket supplies the
        /// category, type, subject and HTML description. The method returns nothing, so callers
        /// learn of a failure only through the message box or the error log.
        /// </summary>
        public void CreateKB3(_PostItem ouiTicket, cTicket objTicket)
        {
            // The splash is created before any early return so that the finally block can always
            // test and close it.
            var objfrmsplash = new frmCommonSplash(bs365.cCommonFunctions.ProductName,"Loading KBase");
            var objRedemption = new cRedemption();
            // Any failure branch below sets a message here instead of showing it at once, so the
            // splash can be closed first and exactly one message box appears.
            var strNoKBoxMessage = "";
            var blnShowKBoxMessage = false;

            // When LogAndCheck refuses, the method returns before any form is shown or any setting
            // is read.
            if (!cCommonFunctions.LogAndCheck("CreateKB3", "LORDEVOCommonCodes.cCreateKB", "", ""))
            {
                return;
            }

            try
            {
                // When the KBase feature is off, none of the branches run and the flag stays
                // false, so the method ends silently.
                bool blnKbEnable = cCommonVariables.objCommonSettings.OtherSettings.GetValue("KBaseArticles", cCommonVariables.PropertyDataType.dtBoolean);

                if (blnKbEnable)
                {
                    // This is checked before the splash is shown, so the early return leaves only
                    // the finally block to run; the localized text has its <BR> markers turned
                    // into real line breaks.
                    if (!IsKBInstalled())
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGKBASEISNOTINSTALLED.Replace("<BR>",Environment.NewLine), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    

                    objfrmsplash.TopMost = true;
                    objfrmsplash.Show();
                    objfrmsplash.NewMessage(cCommonVariables.objLang.LNGLOADINGSET);
                    // After this load, a null settings object is reported as LNGCONNECTIONFAILED,
                    // while a failed CreateConnection is reported as
                    // LNGNOCONNECTIONREVIEWCREDENTIALS.
                    KBaseCommonCodes.cCommonVariables.GetSettingsObject(true, true, true);
                    if (KBaseCommonCodes.cCommonVariables.objCommonSettings != null)
                    {
                        objfrmsplash.NewMessage(cCommonVariables.objLang.LNGCONNECTINGTODATABASE.Replace("[PRODUCT]", "KBase"));
                        var blnConenction = KBaseCommonCodes.cCommonVariables.CreateConnection();
                        if (blnConenction)
                        {
                            // Only Paid and Trial registrations may create articles; any other
                            // status falls to the LNGTRIALENDED message.
                            if (KBaseCommonCodes.cCommonVariables.objCommonSettings.objRegStatus == cCommonFunctions.RegStatus.Paid ||
                                KBaseCommonCodes.cCommonVariables.objCommonSettings.objRegStatus == cCommonFunctions.RegStatus.Trial)
                            {
                                objfrmsplash.NewMessage(cCommonVariables.objLang.LOADINGPRODUCTFOLDER.Replace("[PRODUCT]", "KBase"));
                                // A null KBaseMAPIFolder after this call is treated as "folder not
                                // found" (LNGUNABLETOFINDKB).
                                KBaseCommonCodes.cCommonVariables.objCommonSettings.LoadKbaseOutlookFolder(true);
                                if (KBaseCommonCodes.cCommonVariables.KBaseMAPIFolder != null)
                                {

                                    objfrmsplash.NewMessage(cCommonVariables.objLang.LNGWORKINGKBCATEGORYANDTYPE);
                                    cCategory objCategory;
                                    cType objType;

                                    var blnSettingssavenededed = false;
                                    // An empty or null ticket category becomes "UNKNOWN". For
                                    // example, ProblemCategory "" gives category "UNKNOWN", and
                                    // the type is then looked up and added under "UNKNOWN" too.
                                    var strCategory = objTicket.ProblemType.ProblemCategory;
                                    if (String.IsNullOrEmpty(strCategory))
                                    {
                                        strCategory = "UNKNOWN";
                                    }

                                    // The category and the type are added only when missing;
                                    // either addition sets the flag, so settings are saved at most
                                    // once below.
                                    if (!KBaseCommonCodes.cCommonVariables.objCommonSettings.objCategories.IsCategoryExists(strCategory))
                                    {
                                        blnSettingssavenededed = true;
                                        objCategory = new cCategory();
                                        objCategory.CategoryID = 0;
                                        objCategory.Category = strCategory;
                                        objCategory.Description = "";
                                        KBaseCommonCodes.cCommonVariables.objCommonSettings.objCategories.AddEditCategory(objCategory);
                                    }

                                    if (!KBaseCommonCodes.cCommonVariables.objCommonSettings.objTypes.IsTypeExists(objTicket.ProblemType.ProblemDescription, strCategory))
                                    {
                                        blnSettingssavenededed = true;
                                        objType = new cType();
                                        objType.TypeID = 0;
                                        objType.Description = "";
                                        objType.Type = objTicket.ProblemType.ProblemDescription;
                                        // The category is looked up by name after the possible
                                        // addition above, so a category added just now has to be
                                        // findable by name for this ID to be correct.
                                        objType.CategoryID = KBaseCommonCodes.cCommonVariables.objCommonSettings.objCategories.GetCategoryPropertyByName(strCategory).CategoryID;
                                        KBaseCommonCodes.cCommonVariables.objCommonSettings.objTypes.AddEditType(objType);
                                    }

                                    // The type is read back by description and category whether it
                                    // was new or already existed, so objType supplies TypeID and
                                    // CategoryID for the article.
                                    objType = KBaseCommonCodes.cCommonVariables.objCommonSettings.objTypes.GetTypePropertyByName(objTicket.ProblemType.ProblemDescription, strCategory);

                                    if (blnSettingssavenededed)
                                    {
                                        // On a 64-bit process with an Access connection, the
                                        // connection string's "Microsoft.ACE.OLEDB.12.0" text is
                                        // replaced with "Microsoft.Jet.OLEDB.4.0" before the
                                        // settings are written.
                                        if (bs365.cCommonFunctions.Is64Bit)
                                        {
                                            if (KBaseCommonCodes.cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType == cConnectionInfo.DBConnectionType.Access)
                                            {
                                                KBaseCommonCodes.cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath = KBaseCommonCodes.cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath.Replace("Microsoft.ACE.OLEDB.12.0", "Microsoft.Jet.OLEDB.4.0");
                                            }
                                        }


                                        KBaseCommonCodes.cCommonVariables.objCommonSettings.SaveJSonSettings(true, true, null);
                                    }
                                    // The article starts with ID 0 and is stamped with the current
                                    // user and a UTC creation time.
                                    var objArticle = new cArticle();
                                    objArticle.ArticleID = 0;
                                    objArticle.CategoryID = objType.CategoryID;
                                    objArticle.CreatedBy = bs365.cCommonFunctions.CurrentUser;
                                    objArticle.Description = objTicket.HTMLDescription;
                                    objArticle.Subject = objTicket.Subject;
                                    objArticle.TypeID = objType.TypeID;
                                    objArticle.CreatedDate = DateTime.UtcNow;
                                    objfrmsplash.NewMessage(cCommonVariables.objLang.LNGSAVEINPROGRESS);
                                    // The save order matters: database first, then Outlook, and
                                    // only then GetPostItem. The post item is fetched after
                                    // SaveToOutlook, and the ArticleID passed to GetAttachments is
                                    // read after the first database save.
                                    objArticle.SaveToDB("",false);
                                    objArticle.SaveToOutlook(null);
                                   
                                    var objMailItem = objArticle.GetPostItem();

                                    // If no post item comes back, no message is set, so the user
                                    // sees the splash close in the finally block with nothing else
                                    // shown.
                                    if (objMailItem != null)
                                    {
                                        // The copied attachments are saved onto the post item,
                                        // GetAttachments then runs on that item, and the second
                                        // SaveToDB stores the article again after that step.
                                        objRedemption.CopyAttachments(ouiTicket, objMailItem, false);
                                        objMailItem.Save();
                                        objArticle.GetAttachments(objMailItem, objArticle.ArticleID.ToString());
                                        objArticle.SaveToDB("",false);
                                        // The splash is TopMost, so it is closed before the
                                        // article window is displayed.
                                        objfrmsplash.Close();
                                        objMailItem.Display();
                                        Marshal.ReleaseComObject(objMailItem);
                                    }

                                    Marshal.ReleaseComObject(KBaseCommonCodes.cCommonVariables.KBaseMAPIFolder);
               
                                }
                                else
                                {
                                    strNoKBoxMessage = cCommonVariables.objLang.LNGUNABLETOFINDKB;
                                    blnShowKBoxMessage = true;
                                }
                            }
                            else
                            {
                                strNoKBoxMessage = KBaseCommonCodes.cCommonVariables.objLang.LNGTRIALENDED;
                                blnShowKBoxMessage = true;
                            }
                        }
                        else
                        {
                            strNoKBoxMessage = KBaseCommonCodes.cCommonVariables.objLang.LNGNOCONNECTIONREVIEWCREDENTIALS;
                            blnShowKBoxMessage = true;
                        }
                    }
                    else
                    {
                        strNoKBoxMessage = KBaseCommonCodes.cCommonVariables.objLang.LNGCONNECTIONFAILED;
                        blnShowKBoxMessage = true;
                    }


                }

                // Every failure branch sets this flag. On success the splash was already closed,
                // and any splash still open is closed when this method ends.
                if (blnShowKBoxMessage)
                {
                    objfrmsplash.Close();
                    if (!String.IsNullOrEmpty(strNoKBoxMessage))
                    {
                        cCommonFunctions.ShowMessageBox(strNoKBoxMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged through cErrorHandling with the stack from the caller's
                // frame and are not rethrown.
                cErrorHandling newError = new cErrorHandling((new StackTrace(1, true)), ex, false);
            }
            finally
            {
                // This also closes the splash after early returns such as the missing-KBase case
                // and after a null post item.
                if (!objfrmsplash.IsDisposed)
                {
                    objfrmsplash.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when the folder's WebViewURL contains "okbase.htm" in any letter case; for
        /// example, "C:\KB\OKBase.htm" lowercases to a match. A null or empty URL, a refused
        /// LogAndCheck or any exception gives false.
        /// </summary>
        public bool CheckKBFolder(MAPIFolder oufFolder)
        {
            if (!cCommonFunctions.LogAndCheck("CheckKBFolder", "LORDEVOCommonCodes.cCreateKB", "", ""))
            {
                return false;
            }

            var blnRetVal = false;
            try
            {
                if (oufFolder.WebViewURL != null)
                {
                    var strURL = oufFolder.WebViewURL;
                    if (!String.IsNullOrEmpty(strURL))
                    {
                        strURL = strURL.ToLower();
                        if (strURL.IndexOf("okbase.htm") >= 0)
                        {
                            blnRetVal = true;
                        }
                    }
                }
                return blnRetVal;
            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "bs365.cErrorHandling.#ctor(System.Diagnostics.StackTrace,System.Exception,System.Boolean)")]
        private bool IsKBInstalled()
        {
            if (!cCommonFunctions.LogAndCheck("IsKBInstalled", "FHDCOmmonCOdes.cCreateKB", "", ""))
            {
                return false;
            }

            try
            {

                var strKBSettingLocation = cCommonFunctions.GetFilePath("KBase", "KBaseSettings.txt");

                    if (File.Exists(strKBSettingLocation))
                    {
                            return true;
                    }
                    return false;
               

            }
            catch (System.Exception ex)
            {
                cErrorHandling newError = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }



        }
    }
}
