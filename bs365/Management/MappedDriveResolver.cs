using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace bs365.Management
{
    /// <summary>
    /// Tells whether a path is on a mapped network drive and turns such a path into its UNC form
    /// (\\server\share\...), so that users with other drive mappings reach the same folder.
    /// </summary>
    public static class MappedDriveResolver
    {
        #region Native

        [DllImport("mpr.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int WNetGetConnection(string strLocalName, StringBuilder sbRemoteName, ref int intLength);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        #endregion

        #region Methods

        /// <summary>True when the path starts with a drive letter that is mapped to a network share.</summary>
        public static bool isNetworkDrive(string strPath)
        {
            if (!cCommonFunctions.LogAndCheck("isNetworkDrive", "bs365.Management.MappedDriveResolver")) return false;
            try
            {
                if (!IsWindows || !HasDriveLetter(strPath)) return false;
                DriveInfo objDrive = new DriveInfo(strPath.Substring(0, 1));
                return objDrive.DriveType == DriveType.Network;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>The UNC form of a path on a mapped drive; any other path unchanged.</summary>
        public static string ResolveToUNC(string strPath)
        {
            if (!cCommonFunctions.LogAndCheck("ResolveToUNC", "bs365.Management.MappedDriveResolver")) return strPath;
            try
            {
                if (string.IsNullOrEmpty(strPath) || strPath.StartsWith(@"\\")) return strPath;
                if (!isNetworkDrive(strPath)) return strPath;
                StringBuilder sbRemote = new StringBuilder(512);
                int intLength = sbRemote.Capacity;
                if (WNetGetConnection(strPath.Substring(0, 2), sbRemote, ref intLength) != 0) return strPath;
                string strRemote = sbRemote.ToString().TrimEnd('\\');
                return strRemote + strPath.Substring(2);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return strPath;
            }
        }

        #endregion

        #region Private

        private static bool HasDriveLetter(string strPath)
        {
            return !string.IsNullOrEmpty(strPath) && strPath.Length >= 2 && char.IsLetter(strPath[0]) && strPath[1] == ':';
        }

        #endregion
    }
}
