/*
 * Holds the application-wide settings and saves them as JSON to KBaseSettings.txt. These include
 * the data-layer settings dictionary, the category and type collections, connection info, proxy
 * values, Outlook folder identifiers and internal name maps. GetSettings fills the collections
 * from the data layer. The SaveJSonSettings overloads lead to WriteJSONSettings, which refreshes
 * the category and type arrays, encrypts the database password for the duration of the write,
 * serializes this object, and can then write KBaseSyncCallBack.txt with the sync flags and latest
 * articles. GetJSonSettings returns the saved text unparsed, and LoadKbaseOutlookFolder resolves
 * the stored folder identifiers into cCommonVariables.KBaseMAPIFolder. Several methods act on the
 * shared cCommonVariables.objCommonSettings instance rather than on this one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;

using System.Windows.Forms;
using bs365;

namespace KBaseCommonCodes
{
    public class cCommonSettings
    {

        /// <summary>
        /// Stored in ProxyStatus; JavaScriptSerializer writes enum values as their numbers, 0 or 1.
        /// </summary>
        public enum ProxyEnabled
        {
            ProxyDisable = 0,
            ProxyEnable = 1
        }





        public string strfolderStoreId { get; set; }
        public string strfolderPath { get; set; }
        public string strfolderEntryId { get; set; }
        /// <summary>
        /// Public fields and public properties alike go into the JSON written by WriteJSONSettings,
        /// and the DBPassword inside this object is written in encrypted form.
        /// </summary>
        public cConnectionInfo objConnectionInfo;
        public string ProxyHOST { get; set; }
        public string ProxyPort { get; set; }
        public int ProxyUseIE { get; set; }
        public ProxyEnabled ProxyStatus { get; set; }
        /// <summary>
        /// ScriptIgnore keeps this registration status out of the settings JSON, so it is neither
        /// written to nor restored from the file.
        /// </summary>
        [ScriptIgnore] public cCommonFunctions.RegStatus objRegStatus;

       




        public Dictionary<string, string> objDicSettings;
        /// <summary>
        /// objTypes and objCategories are serialized through their public members. For cCaterories
        /// that is only objCategoryProp, so the arrays have to be refreshed before each write.
        /// </summary>
        public cTypes objTypes;
        public cCaterories objCategories;

        public Dictionary<string, string> objDicInternalTypeName { get; set; }
        public Dictionary<string, string> objDicInternalCategoryName { get; set; }
        public Dictionary<string, string> objDicInternalArticleName { get; set; }
        public Dictionary<string, string> objDicInternalSettingsName { get; set; }




        /// <summary>
        /// Requires cCommonVariables.ObjDataLayer to be set: it is used without a null check, and
        /// an exception at this first step skips every later step.
        /// </summary>
        public void GetSettings()
        {
            if (cCommonFunctions.LogAndCheck("GetSettings", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return;


            try
            {
                objDicSettings = cCommonVariables.ObjDataLayer.GetSettingsDic();
                if (cCommonVariables.objDicCustomsUserProperties == null)
                {
                    cCommonVariables.objDicCustomsUserProperties = new Dictionary<string, string>();
                }
                

                // An existing cCaterories is reused, while a new one clears the shared category
                // cache in its constructor; FromDatabase reloads the cache either way.
                if (objCategories == null)
                {
                    objCategories = new cCaterories();
                }
                 objCategories.FromDatabase();


                if (objTypes == null)
                {
                    objTypes = new cTypes();
                }
                  objTypes.FromDatabase();




                // Runs last, after the settings dictionary has been replaced from the data layer
                // and categories and types have been loaded.
                cCommonVariables.GetUserPropertiesFromSettingsDic();
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }

        /// <summary>
        /// Returns the JSON just written, or an empty string when LogAndCheck refuses or any step
        /// throws. The callback file is written only after the settings file, so a failed settings
        /// write produces no callback.
        /// </summary>
        string WriteJSONSettings(bool CreateCallBackFIle, bool isSettingChanged, Dictionary<int, cArticle> Articles, bool IsSynchAllDone)
        {
            if (cCommonFunctions.LogAndCheck("WriteJSONSettings", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return "";


            try
            {

                // Calls ToArray on the categories and types of the shared
                // cCommonVariables.objCommonSettings instance; when that instance is this one, the
                // serialized arrays then match the caches.
                cCommonVariables.objCommonSettings.SetPropertiesArrays();


                // One cryptographer instance serves both the encryption before serializing and the
                // decryption in the finally block.
                cCryptographer objCryptographerGlobal = new cCryptographer("KBase");
                if (objConnectionInfo != null)
                {
                    // The password is encrypted in place only for the write and decrypted below,
                    // whether or not the write succeeds.
                    objConnectionInfo.DBPassword = objCryptographerGlobal.Encrypt(objConnectionInfo.DBPassword);
                }



                string Filepath = cCommonFunctions.GetFilePath("KBase", "KBaseSettings.txt");

                // Serialization runs before the old file is deleted, so a serializer failure
                // leaves the previous settings file in place.
                var serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = Int32.MaxValue;
                string serializedResult;
                try
                {
                    serializedResult = serializer.Serialize(this);

                    if (File.Exists(Filepath))
                    {
                        File.Delete(Filepath);
                    }

                    var file = File.CreateText(Filepath);
                    file.Write(serializedResult);
                    file.Flush();
                    file.Close();
                }
                finally
                {
                    // If serialization or file writing throws, the password is still restored
                    // here, and the exception then reaches the outer catch, which returns an empty
                    // string.
                    if (objConnectionInfo != null)
                    {
                        objConnectionInfo.DBPassword = objCryptographerGlobal.Decrypt(objConnectionInfo.DBPassword);
                    }
                }


                if (CreateCallBackFIle == true)
                {
                    // Also goes through the shared instance; the article map and both flags pass
                    // straight through to the callback file.
                    cCommonVariables.objCommonSettings.CreateCallBackSyncJson(isSettingChanged, Articles, IsSynchAllDone);
                }

                return serializedResult;
            





            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
                return "";
            }
        }

        #region Save Load MyOptions



        /// <summary>
        /// Public entry for saving. All four arguments pass unchanged to WriteJSONSettings, which
        /// already returns an empty string on failure.
        /// </summary>
        public string SaveJSonSettings(bool CreateCallBackFIle, bool isSettingChanged, Dictionary<int, cArticle> Articles, bool IsSynchAllDone)
        {
            if (cCommonFunctions.LogAndCheck("SaveJSonSettings", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return "";

            try
            {


               return WriteJSONSettings(CreateCallBackFIle, isSettingChanged, Articles, IsSynchAllDone);
             



            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
                return "";
            }
        }


        /// <summary>
        /// Same as the four-argument overload but with IsSynchAllDone fixed to false, so the
        /// callback file records IsSyncAllDone as false.
        /// </summary>
        public string SaveJSonSettings(bool CreateCallBackFIle, bool isSettingChanged, Dictionary<int, cArticle> Articles)
        {
            if (cCommonFunctions.LogAndCheck("SaveJSonSettings", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return "";

            try
            {

               return WriteJSONSettings(CreateCallBackFIle, isSettingChanged, Articles, false);



            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
                return "";
            }
        }

        /// <summary>
        /// Sets IsSyncAllDone from IsSyncAll before writing; the two-argument overload below leaves
        /// it at the cSyncCallBack default.
        /// </summary>
        public  void CreateCallBackSyncJson(bool IsSettingChanged, Dictionary<int, cArticle> LatestArticles,bool IsSyncAll)
        {
            if (cCommonFunctions.LogAndCheck("CreateCallBackSyncJson", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return;


            try
            {
                cSyncCallBack objSync = new cSyncCallBack();
              
                    objSync.IsSyncAllDone = IsSyncAll;

                WriteCallBackJson(objSync, IsSettingChanged, LatestArticles);
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        /// <summary>
        /// Has no LogAndCheck guard or outer catch of its own, so a failure creating or writing the
        /// file propagates to the calling CreateCallBackSyncJson, which reports it.
        /// </summary>
        void WriteCallBackJson(cSyncCallBack objSync,bool IsSettingChanged, Dictionary<int, cArticle> LatestArticles)
        {
            string Filepath = cCommonFunctions.GetFilePath("KBase", "KBaseSyncCallBack.txt");
            // A failed delete is ignored here; CreateText below replaces any existing content.
            try
            {
                if (File.Exists(Filepath))
                {
                    File.Delete(Filepath);
                }
            }
            catch
            {

            }
            objSync.IsSettingChanged = IsSettingChanged;
            // With a null article map, objArticleProp keeps its default and the callback carries
            // only the two flags.
            if (LatestArticles != null)
            {
                objSync.objArticleProp = LatestArticles.Values.ToArray();
            }

            var serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = Int32.MaxValue;
            string serializedResult = "";
            try
            {
                serializedResult = serializer.Serialize(objSync);
            }
            catch
            {
                // A serialization failure still leaves an empty callback file rather than no file.
                serializedResult = "";
            }
            var file = File.CreateText(Filepath);
            file.Write(serializedResult);
            file.Flush();
            file.Close();

        }

        public void CreateCallBackSyncJson(bool IsSettingChanged, Dictionary<int, cArticle> LatestArticles)
        {
            if (cCommonFunctions.LogAndCheck("CreateCallBackSyncJson", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return;


            try
            {
                cSyncCallBack objSync = new cSyncCallBack();

                WriteCallBackJson(objSync, IsSettingChanged, LatestArticles);
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }
        /// <summary>
        /// Returns the settings file text as stored, with DBPassword in encrypted form; a missing
        /// file or any read error gives an empty string.
        /// </summary>
        public string GetJSonSettings()
        {

            if (cCommonFunctions.LogAndCheck("GetJSonSettings", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return "";

            try
            {


                string Filepath = cCommonFunctions.GetFilePath("KBase", "KBaseSettings.txt");
                if (File.Exists(Filepath))
                {

                    string json = File.ReadAllText(Filepath);
                    return json;

                }
                else
                {
                    return "";
                }




            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
                return "";
            }
        }
        #endregion

        #region General Functions--------------------------------------

        /// <summary>
        /// Acts on the shared instance, not this one; a null collection is skipped rather than
        /// created.
        /// </summary>
        public void SetPropertiesArrays()
        {
            if (cCommonFunctions.LogAndCheck("SetPropertiesArrays", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return;


            try
            {
                if (cCommonVariables.objCommonSettings.objCategories != null)
                {
                    cCommonVariables.objCommonSettings.objCategories.ToArray();
                }

                if (cCommonVariables.objCommonSettings.objTypes != null)
                {
                    cCommonVariables.objCommonSettings.objTypes.ToArray();
                }



            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }
        }

        public void LoadKbaseOutlookFolder(bool Addin)
        {

            if (cCommonFunctions.LogAndCheck("LoadKbaseOutlookFolder", "KBaseCommonCodes.cCommonSettings", "", "") == false)
                return;
            try
            {

                // The three identifiers are passed together to trytoLoadFolderbyIDorPath, and
                // loading is skipped only when all three are empty.
                string entryid = strfolderEntryId;
                string storeid = strfolderStoreId;
                string path = strfolderPath;
                if (string.IsNullOrEmpty(entryid) && string.IsNullOrEmpty(storeid) && string.IsNullOrEmpty(path))
                {
                    cCommonVariables.KBaseMAPIFolder = null;
                }
                else
                {
                    try
                    {
                        cOutlookCode objOutlook = new cOutlookCode();

                        cCommonVariables.KBaseMAPIFolder = objOutlook.trytoLoadFolderbyIDorPath(entryid, storeid, path);
                        if (cCommonVariables.KBaseMAPIFolder != null)
                        {
                            // A folder for which IsInDeletedFolderorDiffentUserProfile returns
                            // true is discarded, with the same outcome as a failed load.
                            if (objOutlook.IsInDeletedFolderorDiffentUserProfile(cCommonVariables.KBaseMAPIFolder))
                            {
                                cCommonVariables.KBaseMAPIFolder = null;
                            }
                        }
                        else
                        {
                            cCommonVariables.KBaseMAPIFolder = null;
                        }


                    }
                    catch
                    {
                        // Any exception from the Outlook calls is absorbed and leaves the folder
                        // null, so the check below still runs.
                        cCommonVariables.KBaseMAPIFolder = null;
                    }
                }


                // Outside the add-in, a null folder is fatal: the user sees a warning with
                // [PRODUCT] and <APP> replaced, and then the process exits with code 0. Inside the
                // add-in, KBaseMAPIFolder is simply left null.
                if (Addin == false)
                {
                    if (cCommonVariables.KBaseMAPIFolder == null)
                    {
                        cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNOTADLETOLOADOLFOLDER.Replace("[PRODUCT]", "KBase") + System.Environment.NewLine +
                         cCommonVariables.objLang.LNGSHUTDOWN.Replace("<APP>", cCommonFunctions.ApplicationName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Environment.Exit(0);


                    }
                }
            }
            catch (Exception Ex)
            {
                cErrorHandling ObjError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), Ex);
            }

        }
   






        #endregion
    }






}
