using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// The Outlook part of the common functions: the Outlook application every program works on,
    /// its version and bitness, and sub folder lookup.
    /// </summary>
    public static partial class cCommonFunctions
    {
        #region Outlook version

        /// <summary>Outlook versions the code tells apart (numbered oldest first).</summary>
        public enum OutlookVersion
        {
            Unknown = 0,
            Outlook2003 = 1,
            Outlook2007 = 2,
            Ol2007 = 2,
            Outlook2010 = 3,
            Outlook2013 = 4,
            Outlook2016 = 5
        }

        /// <summary>The Outlook application the program works on (set by the add-in, or by GetOutlook).</summary>
        public static Outlook._Application OutlookApp = null;

        /// <summary>Version of OutlookApp (set by GetOutlook and cOutlookCode.SetOutlookVersion).</summary>
        public static OutlookVersion ObjOutlookVersion = OutlookVersion.Unknown;

        /// <summary>True when the installed Outlook is 64-bit.</summary>
        public static bool Is64Bit = false;

        /// <summary>The OutlookVersion of a version text such as "16.0.0.0".</summary>
        public static OutlookVersion GetOutlookVersionFromText(string strVersion)
        {
            if (!LogAndCheck("GetOutlookVersionFromText", "bs365.cCommonFunctions", "", strVersion)) return OutlookVersion.Unknown;
            try
            {
                int intMajor = 0;
                if (!string.IsNullOrEmpty(strVersion)) int.TryParse(strVersion.Split('.')[0], out intMajor);
                if (intMajor >= 16) return OutlookVersion.Outlook2016;
                if (intMajor == 15) return OutlookVersion.Outlook2013;
                if (intMajor == 14) return OutlookVersion.Outlook2010;
                if (intMajor == 12) return OutlookVersion.Outlook2007;
                if (intMajor == 11) return OutlookVersion.Outlook2003;
                return OutlookVersion.Unknown;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return OutlookVersion.Unknown;
            }
        }

        #endregion

        #region Outlook application

        /// <summary>
        /// Connects OutlookApp to Outlook (started when it is not running) and sets its version.
        /// Without Outlook 2007 or later the user is told (strOutlookNeededMsg, strShutDownMsg)
        /// and the program ends.
        /// </summary>
        public static void GetOutlook(string strOutlookNeededMsg, string strShutDownMsg)
        {
            if (!LogAndCheck("GetOutlook", "bs365.cCommonFunctions")) return;
            bool blnOutlookOK = false;
            try
            {
                if (OutlookApp == null)
                {
                    OutlookApp = new Outlook.Application();
                }
                Outlook.NameSpace objNameSpace = OutlookApp.GetNamespace("MAPI");
                objNameSpace.Logon(Type.Missing, Type.Missing, false, false);
                ObjOutlookVersion = GetOutlookVersionFromText(OutlookApp.Version);
                blnOutlookOK = ObjOutlookVersion >= OutlookVersion.Outlook2007;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                blnOutlookOK = false;
            }
            if (!blnOutlookOK)
            {
                ShowMessageBox(strOutlookNeededMsg + Environment.NewLine + strShutDownMsg, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Environment.Exit(0);
            }
        }

        /// <summary>True when the Office (Outlook) installed is the 64-bit build (registry value Bitness = x64).</summary>
        public static bool Is64BitOutlookInstalled()
        {
            if (!LogAndCheck("Is64BitOutlookInstalled", "bs365.cCommonFunctions")) return false;
            bool blnIs64Bit = false;
            try
            {
                string[] arrVersions = new string[] { "16.0", "15.0", "14.0" };
                foreach (string strVersion in arrVersions)
                {
                    using (RegistryKey objKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + strVersion + @"\Outlook"))
                    {
                        if (objKey != null)
                        {
                            object objBitness = objKey.GetValue("Bitness");
                            blnIs64Bit = objBitness != null && objBitness.ToString() == "x64";
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                blnIs64Bit = false;
            }
            return blnIs64Bit;
        }

        #endregion

        #region Folders

        /// <summary>
        /// The sub folder of oufParent with this name, or null when there is none. Names compare
        /// without case unless blnIgnoreCase is false.
        /// </summary>
        public static Outlook.MAPIFolder GetSubFolder(Outlook.MAPIFolder oufParent, string strFolderName, bool blnIgnoreCase = true)
        {
            if (!LogAndCheck("GetSubFolder", "bs365.cCommonFunctions", "", strFolderName)) return null;
            try
            {
                if (oufParent == null || string.IsNullOrEmpty(strFolderName)) return null;
                StringComparison enmCompare = blnIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                foreach (Outlook.MAPIFolder oufSub in oufParent.Folders)
                {
                    if (string.Equals(oufSub.Name, strFolderName, enmCompare))
                    {
                        return oufSub;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return null;
            }
        }

        #endregion
    }
}
