/*
 * Late-bound helpers that drive Outlook COM folder and explorer objects through reflection. They
 * read and write a folder's WebViewOn and WebViewUrl, read its EntryID, look up a default folder
 * through the MAPI namespace, and force the active explorer to redisplay its folder.
 * GetFullFolderName walks a folder's Parent chain to build a backslash-separated path, releasing
 * each COM reference as it goes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SelteRex
{
    public class AddinExpressUtils
    {
         
        public static void ClearWebViewPaneProperty(System.Object Folder)
        {
            // Switches the pane off first, then blanks the URL; exceptions from InvokeMember reach
            // the caller.
            Folder.GetType().InvokeMember("WebViewOn", BindingFlags.SetProperty, null, Folder, new object[] { false });
            Folder.GetType().InvokeMember("WebViewUrl", BindingFlags.SetProperty, null, Folder, new object[] { string.Empty });
        }

        public static void SetWebViewPaneProperty(System.Object Folder, bool WebViewOn, string WebViewUrl)
        {
            Folder.GetType().InvokeMember("WebViewOn", BindingFlags.SetProperty, null, Folder, new object[] { WebViewOn });
            Folder.GetType().InvokeMember("WebViewUrl", BindingFlags.SetProperty, null, Folder, new object[] { WebViewUrl });
        }

        public static string GetFolderEntryID(System.Object Folder)
        {
            // A null folder gives an empty string instead of throwing, and a null property value
            // also becomes empty through Convert.ToString.
            if (Folder == null)
                return string.Empty;

            return Convert.ToString(Folder.GetType().InvokeMember("EntryID", BindingFlags.GetProperty, null, Folder, null));
        }

        public static string GetFolderWebVieURL(System.Object Folder)
        {
            if (Folder == null)
                return string.Empty;

            return Convert.ToString(Folder.GetType().InvokeMember("WebViewUrl", BindingFlags.GetProperty, null, Folder, null));
        }

        /// <summary>
        /// Returns false for a null folder; Convert.ToBoolean also maps a null property value to
        /// false.
        /// </summary>
        public static bool GetFolderWebVieOn(System.Object Folder)
        {
            if (Folder == null)
                return false;

            return Convert.ToBoolean(Folder.GetType().InvokeMember("WebViewOn", BindingFlags.GetProperty, null, Folder, null));
        }

        /// <summary>
        /// Forces a redisplay by selecting the Outbox, pumping pending window messages with
        /// DoEvents, then reselecting the original folder. Every exception, including one from a
        /// missing active explorer, is swallowed, so a failed refresh does nothing visible.
        /// </summary>
        public static void RefreshCurrentFolder(Outlook._Application OutlookApplication)
        {
            try
            {
                Outlook.Explorer explorer = OutlookApplication.ActiveExplorer();
                Outlook.MAPIFolder curFolder = explorer.CurrentFolder;
                Outlook.NameSpace outlookNameSpace = OutlookApplication.GetNamespace("MAPI");

                // Despite its name, inboxFolder holds the Outbox; it is only a temporary target to
                // move the explorer away from the current folder.
                Outlook.MAPIFolder inboxFolder = outlookNameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
                try
                {
                    SetExplorerFolder(explorer, inboxFolder);
                    System.Windows.Forms.Application.DoEvents();
                    SetExplorerFolder(explorer, curFolder);
                }
                finally
                {
                    // Releases the namespace, both folders and the explorer even if a folder
                    // switch throws.
                    if (outlookNameSpace != null)
                        Marshal.ReleaseComObject(outlookNameSpace);

                    if (curFolder != null)
                        Marshal.ReleaseComObject(curFolder);

                    if (inboxFolder != null)
                        Marshal.ReleaseComObject(inboxFolder);

                    if (explorer != null)
                        Marshal.ReleaseComObject(explorer);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Any failure, or a null namespace, comes back as null.
        /// </summary>
        public static System.Object GetOutboxFolder(Outlook._Application OutlookApplication)
        {
            try
            {
                return GetDefaultFolder(OutlookApplication, 4);
            }
            catch
            {
                return null;
            }
        }

        public static void SetExplorerFolder(System.Object explorer, System.Object folder)
        {
            // Exceptions from SelectFolder propagate; RefreshCurrentFolder is the caller that
            // catches them.
            explorer.GetType().InvokeMember("SelectFolder", BindingFlags.InvokeMethod, null, explorer, new object[] { folder });                      
        }

        public static System.Object GetDefaultFolder(System.Object OutlookAppObj, int DefaultFolder)
        {
            System.Object Result = null;
            
            try
            {
                System.Object OutlookNamespace = null;
                try
                {
                    // Returns null when the namespace lookup yields null or when either call
                    // throws; the namespace object obtained here is not released.
                    OutlookNamespace = OutlookAppObj.GetType().InvokeMember("GetNamespace", BindingFlags.GetProperty, null, OutlookAppObj, new object[] { "MAPI" });
                    if (OutlookNamespace == null) return null;
                    Result = OutlookNamespace.GetType().InvokeMember("GetDefaultFolder", BindingFlags.InvokeMethod, null, OutlookNamespace, new object[] { DefaultFolder });
                    return Result;
                }
                catch
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the path from the innermost folder outward. Example: a folder "B" whose parent
        /// "A" has a non-folder parent gives "\B", then "\A\B", and finally "A\B" after the leading
        /// backslash is stripped. If the starting object does not support the folder interface, the
        /// result is an empty string.
        /// </summary>
        public static string GetFullFolderName(System.Object FolderObj)
        {
            System.Object objItem = null;
            System.Object Result = null;

            IntPtr iuPrev = IntPtr.Zero;
            IntPtr iuItem = IntPtr.Zero;
            string sFullFolderName = string.Empty;
            string sTempFolderName;

            Guid guidOutlookFolder = new Guid("00063006-0000-0000-C000-000000000046");

            // GetIUnknownForObject adds a reference, which is released right after the first
            // QueryInterface.
            IntPtr iuFolder = Marshal.GetIUnknownForObject(FolderObj);
            if (iuFolder == IntPtr.Zero)
                return string.Empty;

            try
            {
                objItem = Marshal.GetObjectForIUnknown(iuFolder);
                Result = objItem;

                Marshal.QueryInterface(iuFolder, ref guidOutlookFolder, out iuItem);
                Marshal.Release(iuFolder);

                // The loop continues only while the last object checked answered QueryInterface
                // for the folder interface; a non-zero iuItem is used purely as that test.
                while (iuItem != IntPtr.Zero)
                {
                    // The queried pointer is released immediately, and iuItem is cleared so that a
                    // null Parent ends the loop.
                    Marshal.Release(iuItem);
                    iuItem = IntPtr.Zero;
                    sTempFolderName = Convert.ToString(objItem.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, objItem, null));
                    sFullFolderName = @"\" + sTempFolderName + sFullFolderName;

                    try
                    {
                        try
                        {
                            Result = objItem.GetType().InvokeMember("Parent", 
                                                              System.Reflection.BindingFlags.GetProperty, 
                                                              null, 
                                                              objItem, 
                                                              null);
                        }
                        catch
                        {
                            Result = null;
                        }
                    }
                    finally
                    {
                        // The current object is released before moving up, and objItem is nulled
                        // so the outer finally cannot release it twice.
                        Marshal.ReleaseComObject(objItem);
                        objItem = null;
                    }

                    if (Result != null)
                    {
                        // A non-null parent is tested for the folder interface; if it fails, the
                        // loop ends but objItem still holds the parent for the outer finally to
                        // release.
                        iuPrev = Marshal.GetIUnknownForObject(Result);
                        Marshal.QueryInterface(iuPrev, ref guidOutlookFolder, out iuItem);
                        Marshal.Release(iuPrev);

                        objItem = Result;
                    }
                }

                // Each name was prepended with a backslash, so only the first character needs
                // removing.
                if (sFullFolderName != string.Empty && sFullFolderName[0] == '\\')
                    sFullFolderName = sFullFolderName.Remove(0, 1);
            }
            finally
            {
                // Releases the object left over when the walk stopped at a non-folder parent or
                // was interrupted by an exception.
                if (objItem != null)
                    Marshal.ReleaseComObject(objItem);
            }

            return sFullFolderName;
        }
        
    }
}
