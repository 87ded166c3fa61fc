using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web.Script.Serialization;
using bs365;
using Microsoft.Office.Interop.Outlook;

namespace KBaseCommonCodes
{
    /// <summary>
    /// The shared state of the knowledge base: settings, language, data layer, the category, type
    /// and custom property caches and the KBase Outlook folder, with the functions that load them.
    /// </summary>
    public static class cCommonVariables
    {
        #region Declarations

        /// <summary>Registry key (HKCU) of the knowledge base: sync tokens and the trial start.</summary>
        public const string KBaseRegistryPath = cCommonFunctions.strMakerRegistryPath + "\\KBase";

        /// <summary>Name under which the knowledge base keeps its registration on this machine.</summary>
        public const string KBaseProductRegistryName = "KBase";

        public static cCommonSettings objCommonSettings;
        public static cLangConstants objLang;
        public static cDataLayer ObjDataLayer;

        public static Dictionary<int, cCategory> objDicCategory = new Dictionary<int, cCategory>();
        public static Dictionary<int, cType> objDicType = new Dictionary<int, cType>();

        /// <summary>
        /// Custom article fields by name, each with its kind ("Text" or "Yes/No"), as the settings
        /// keep them under "Custom_" keys.
        /// </summary>
        public static Dictionary<string, string> objDicCustomsUserProperties;

        public static MAPIFolder KBaseMAPIFolder;

        #endregion

        #region Enums

        /// <summary>Names of the SharePoint change tokens kept in the registry, one per list.</summary>
        public enum Tokennames
        {
            TypeToken,
            CategoryToken,
            ArticleToken
        }

        #endregion

        #region Registry

        public static string GetValuesFromReg(string RegistryKey)
        {
            if (!cCommonFunctions.LogAndCheck("GetValuesFromReg", "KBaseCommonCodes.cCommonVariables")) return "";
            try
            {
                return cCommonFunctions.GetValuesFromReg(RegistryKey, KBaseRegistryPath);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        public static void SetValuesToReg(string RegistryKey, object RegistryValue)
        {
            if (!cCommonFunctions.LogAndCheck("SetValuesToReg", "KBaseCommonCodes.cCommonVariables")) return;
            try
            {
                cCommonFunctions.SetValuesToReg(RegistryKey, RegistryValue, KBaseRegistryPath);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Settings

        public static void setLangObject()
        {
            if (!cCommonFunctions.LogAndCheck("setLangObject", "KBaseCommonCodes.cCommonVariables")) return;
            try
            {
                string strLngData = KBaseCommonCodes.Properties.Resources.KB.ToString();
                objLang = new cLangConstants(strLngData, 0);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Loads objCommonSettings from KBaseSettings.txt and decrypts the stored password in
        /// memory; objCommonSettings is null when the file is missing, empty or unreadable.
        /// blnSetLanguage first creates objLang, so the messages can be shown even when no settings
        /// load; blnLoadLists fills the category, type and custom property caches from the lists
        /// the settings hold; blnCheckRegistration sets objRegStatus from the registration check.
        /// Without it objRegStatus stays NoSetting, which no caller accepts.
        /// </summary>
        public static void GetSettingsObject(bool blnSetLanguage, bool blnLoadLists, bool blnCheckRegistration)
        {
            if (!cCommonFunctions.LogAndCheck("GetSettingsObject", "KBaseCommonCodes.cCommonVariables")) return;
            try
            {
                if (blnSetLanguage)
                {
                    setLangObject();
                }

                objCommonSettings = null;
                string strSettings = new cCommonSettings().GetJSonSettings();
                if (!string.IsNullOrEmpty(strSettings) && strSettings != Environment.NewLine)
                {
                    JavaScriptSerializer jss = new JavaScriptSerializer();
                    jss.MaxJsonLength = Int32.MaxValue;
                    cCommonSettings objSettings = jss.Deserialize<cCommonSettings>(strSettings);

                    // The file keeps the password encrypted (WriteJSONSettings); it is decrypted in
                    // memory only.
                    if (objSettings.objConnectionInfo != null)
                    {
                        cCryptographer objCryptographer = new cCryptographer("KBase");
                        objSettings.objConnectionInfo.DBPassword = objCryptographer.Decrypt(objSettings.objConnectionInfo.DBPassword);
                    }
                    objCommonSettings = objSettings;

                    if (blnLoadLists)
                    {
                        if (objCommonSettings.objCategories == null)
                        {
                            objCommonSettings.objCategories = new cCaterories();
                        }
                        objCommonSettings.objCategories.FromArray();

                        if (objCommonSettings.objTypes == null)
                        {
                            objCommonSettings.objTypes = new cTypes();
                        }
                        objCommonSettings.objTypes.FromArray();

                        GetUserPropertiesFromSettingsDic();
                    }

                    if (blnCheckRegistration)
                    {
                        SetRegistrationStatus();
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// The registration status of the knowledge base on this machine: the trial runs from the
        /// first start recorded by cRegistration and then reads expired.
        /// </summary>
        private static void SetRegistrationStatus()
        {
            if (!cCommonFunctions.LogAndCheck("SetRegistrationStatus", "KBaseCommonCodes.cCommonVariables")) return;
            try
            {
                cRegistration objReg = new cRegistration(objLang != null ? objLang.LNGONEYEAROLD : "");
                objReg.strProductForRegistration = KBaseProductRegistryName;
                string strRegStatus = objReg.GetRegStatus("", "", "", false);
                objCommonSettings.objRegStatus = cCommonFunctions.RegStatusStringtoObject(strRegStatus);
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Creates the data layer when missing and connects it with the current settings.
        /// </summary>
        public static bool CreateConnection()
        {
            if (!cCommonFunctions.LogAndCheck("CreateConnection", "KBaseCommonCodes.cCommonVariables")) return false;
            try
            {
                if (ObjDataLayer == null)
                {
                    ObjDataLayer = new cDataLayer();
                }
                return ObjDataLayer.Connect();
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Fills objDicCustomsUserProperties from the "Custom_" keys of the settings: the key without
        /// the prefix is the field name, the value its kind.
        /// </summary>
        public static void GetUserPropertiesFromSettingsDic()
        {
            if (!cCommonFunctions.LogAndCheck("GetUserPropertiesFromSettingsDic", "KBaseCommonCodes.cCommonVariables")) return;
            try
            {
                if (objDicCustomsUserProperties == null)
                {
                    objDicCustomsUserProperties = new Dictionary<string, string>();
                }
                objDicCustomsUserProperties.Clear();

                if (objCommonSettings.objDicSettings != null)
                {
                    foreach (KeyValuePair<string, string> kvp in objCommonSettings.objDicSettings)
                    {
                        if (kvp.Key.StartsWith("Custom_"))
                        {
                            objDicCustomsUserProperties[kvp.Key.Substring("Custom_".Length)] = kvp.Value;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// True when a cached type belongs to the category, so the category cannot be deleted.
        /// </summary>
        public static bool IsTypesExistsForCategory(int intCategoryId)
        {
            if (!cCommonFunctions.LogAndCheck("IsTypesExistsForCategory", "KBaseCommonCodes.cCommonVariables")) return false;
            try
            {
                if (objDicType != null)
                {
                    foreach (cType objType in objDicType.Values)
                    {
                        if (objType.CategoryID == intCategoryId)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        #endregion
    }
}
