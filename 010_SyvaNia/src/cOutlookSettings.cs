/*
 * Holds folder identifiers, choice dictionaries, connection info and version markers, and moves
 * them to and from a text file as JSON. SaveJSonSettings encrypts the password in place,
 * serializes the whole object, writes the file and then restores the password. GetJSonSettings
 * returns only the raw file text and leaves parsing to the caller. Both methods return early when
 * LogAndCheck says no, and both report exceptions through cErrorHandling instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Web.Script.Serialization;
using bs365;

namespace SyvaNia
{
    public class cOutlookSettings
    {
        public string strfolderStoreId { get; set; }
        public string strfolderPath { get; set; }
        public string strfolderEntryId { get; set; }        
        public Dictionary<string, string> objDicPriorityChoices { get; set; }
        public Dictionary<string, string> objDicStatusChoices { get; set; }
        public Dictionary<string, string> objDicInternalTaskName { get; set; }
        public Dictionary<string, string> objDicInternalRegistrationName { get; set; }
        /// <summary>
        /// A public field, not a property. JavaScriptSerializer still writes it, so its password
        /// must be encrypted before Serialize runs.
        /// </summary>
        public cConnectionInfo objConnectionInfo;  
        public string LastUpdatedVersion { get; set; }
        public string KTMOLSettingVersion { get; set; }
        public bool IsNewInstallation { get; set; }

        public cOutlookSettings()
        {
            IsNewInstallation = false;
        }

        /// <summary>
        /// This function returns Outlook Settings
        /// </summary>
        public string GetJSonSettings()
        {
            // Passes the method and type names, found by reflection, to LogAndCheck. A false
            // result skips the read and returns the same empty string a missing file gives.
            if (!cCommonFunctions.LogAndCheck(System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.ToString())) return "";
            try
            {
                // The literal file name here matches RENTERAConst.RENTERAOutlookFileName used by
                // SaveJSonSettings; changing one without the other makes reads miss saved
                // settings.
                string strSettingsJSonFilePath = cCommonFunctions.GetFilePath(RENTERAConst.KanbanFolderName, "OtherSettings.txt");
                // A missing file and a failed read both return an empty string, so callers cannot
                // tell them apart from an empty file.
                if (File.Exists(strSettingsJSonFilePath))
                {
                    return File.ReadAllText(strSettingsJSonFilePath);
                }
                return "";
            }
            catch (Exception objEx)
            {
                cErrorHandling clsErr = new cErrorHandling(new StackTrace(1, true), objEx);
                return "";
            }
        }

        /// <summary>
        /// This function saves Outlook Settings
        /// </summary>
        public void SaveJSonSettings()
        {
            if (!cCommonFunctions.LogAndCheck(System.Reflection.MethodInfo.GetCurrentMethod().Name, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.ToString())) return;
            try
            {
                // The key name depends on RENTERAStatic.IsSingleUser through ToolbarName, so a file
                // saved in one mode only decrypts with the same mode.
                cCryptographer objCrypto = new cCryptographer(RENTERAConst.ToolbarName());
                string strSettingsJSonFilePath = cCommonFunctions.GetFilePath(RENTERAConst.KanbanFolderName, RENTERAConst.RENTERAOutlookFileName);
                // Null connection info or an empty password skips encryption. The same check in
                // finally then skips decryption, which keeps the two steps paired.
                if (objConnectionInfo != null && !string.IsNullOrEmpty(objConnectionInfo.DBPassword ))
                {
                    objConnectionInfo.DBPassword = objCrypto.Encrypt(objConnectionInfo.DBPassword);
                }                

                JavaScriptSerializer serializeSettings = new JavaScriptSerializer();
                try
                {
                    // Serializes every public property and the public objConnectionInfo field, so
                    // the now encrypted DBPassword is written to the file.
                    string strSettingsJSon = serializeSettings.Serialize(this);
                    // File.CreateText overwrites any existing file, so each save replaces the
                    // previous settings instead of merging with them.
                    StreamWriter objSW = File.CreateText(strSettingsJSonFilePath);
                    objSW.Write(strSettingsJSon);
                    objSW.Flush();
                    objSW.Close();
                    objSW = null;
                }
                finally
                {
                    // Restores the plaintext password so the in-memory object stays usable after
                    // saving, whether or not the write succeeded.
                    if (objConnectionInfo != null && !string.IsNullOrEmpty(objConnectionInfo.DBPassword))
                    {
                        objConnectionInfo.DBPassword = objCrypto.Decrypt(objConnectionInfo.DBPassword);
                    }
                }
            }
            catch (Exception objEx)
            {
                cErrorHandling clsErr = new cErrorHandling(new StackTrace(1, true), objEx);
            }
        }
    }
}
