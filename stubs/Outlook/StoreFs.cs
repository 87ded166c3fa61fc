// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the on-disk store shared by every process. Root folder: environment variable OUTLOOK_STUB_STORE
// (default: <Personal>/OutlookStore). One sub folder per store, the folder tree as directories,
// one XML file per item named <EntryID>.xml; folder and store data in .folder.xml / .store.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    internal static class StoreFs
    {
        internal const string EnvName = "OUTLOOK_STUB_STORE";
        internal const string FolderMeta = ".folder.xml";
        internal const string StoreMeta = ".store.xml";
        internal const string DefaultStoreName = "Outlook";
        private static readonly object objLock = new object();
        private static long lngLastTicks;
        private static readonly Random objRandom = new Random();
        private static readonly Dictionary<string, string> dicFolderPaths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// These names are fixed English text, whereas Outlook names its default folders in the
        /// language of the mailbox.
        /// </summary>
        internal static readonly Dictionary<OlDefaultFolders, string> DefaultFolderNames = new Dictionary<OlDefaultFolders, string>
        {
            { OlDefaultFolders.olFolderInbox, "Inbox" },
            { OlDefaultFolders.olFolderOutbox, "Outbox" },
            { OlDefaultFolders.olFolderSentMail, "Sent Items" },
            { OlDefaultFolders.olFolderDeletedItems, "Deleted Items" },
            { OlDefaultFolders.olFolderDrafts, "Drafts" },
            { OlDefaultFolders.olFolderCalendar, "Calendar" },
            { OlDefaultFolders.olFolderContacts, "Contacts" },
            { OlDefaultFolders.olFolderTasks, "Tasks" },
            { OlDefaultFolders.olFolderNotes, "Notes" },
            { OlDefaultFolders.olFolderJournal, "Journal" },
            { OlDefaultFolders.olFolderJunk, "Junk Email" },
        };

        internal static OlItemType DefaultItemTypeOf(OlDefaultFolders enmFolder)
        {
            switch (enmFolder)
            {
                case OlDefaultFolders.olFolderCalendar: return OlItemType.olAppointmentItem;
                case OlDefaultFolders.olFolderContacts: return OlItemType.olContactItem;
                case OlDefaultFolders.olFolderTasks: return OlItemType.olTaskItem;
                case OlDefaultFolders.olFolderNotes: return OlItemType.olNoteItem;
                case OlDefaultFolders.olFolderJournal: return OlItemType.olJournalItem;
                default: return OlItemType.olMailItem;
            }
        }

        #region Paths
        internal static string RootPath
        {
            get
            {
                string strRoot = Environment.GetEnvironmentVariable(EnvName);
                if (string.IsNullOrEmpty(strRoot))
                    strRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "OutlookStore");
                strRoot = Path.GetFullPath(strRoot);
                if (!Directory.Exists(strRoot)) Directory.CreateDirectory(strRoot);
                return strRoot;
            }
        }

        /// <summary>The store directories; creates the default store when there is none.</summary>
        internal static List<string> StoreDirs()
        {
            string strRoot = RootPath;
            List<string> lst = Directory.GetDirectories(strRoot).Where(d => !Path.GetFileName(d).StartsWith(".")).OrderBy(d => d, StringComparer.OrdinalIgnoreCase).ToList();
            if (lst.Count == 0)
            {
                string strStore = Path.Combine(strRoot, DefaultStoreName);
                EnsureStore(strStore, DefaultStoreName, true);
                lst.Add(strStore);
            }
            return lst;
        }

        internal static string DefaultStoreDir()
        {
            List<string> lst = StoreDirs();
            foreach (string strDir in lst)
            {
                XElement x = ReadXml(Path.Combine(strDir, StoreMeta));
                if (x != null && string.Equals((string)x.Element("Default"), "true", StringComparison.OrdinalIgnoreCase)) return EnsureStore(strDir, null, true);
            }
            string strDefault = lst.FirstOrDefault(d => string.Equals(Path.GetFileName(d), DefaultStoreName, StringComparison.OrdinalIgnoreCase)) ?? lst[0];
            return EnsureStore(strDefault, null, true);
        }

        /// <summary>Makes sure a store directory has its store and root folder data (and, for the default store, the default folders).</summary>
        private static readonly HashSet<string> hsEnsured = new HashSet<string>(StringComparer.Ordinal);

        internal static string EnsureStore(string strDir, string strDisplayName, bool blnDefault)
        {
            lock (objLock)
            {
                string strKey = strDir + "|" + blnDefault;
                if (hsEnsured.Contains(strKey) && File.Exists(Path.Combine(strDir, StoreMeta))) return strDir;
                hsEnsured.Add(strKey);
                if (!Directory.Exists(strDir)) Directory.CreateDirectory(strDir);
                string strMeta = Path.Combine(strDir, StoreMeta);
                XElement x = ReadXml(strMeta);
                if (x == null)
                {
                    x = new XElement("Store",
                        new XElement("StoreID", NewId()),
                        new XElement("DisplayName", strDisplayName ?? Path.GetFileName(strDir)),
                        new XElement("Default", blnDefault ? "true" : "false"));
                    WriteXml(strMeta, x);
                }
                EnsureFolderMeta(strDir, (string)x.Element("DisplayName") ?? Path.GetFileName(strDir), null);
                if (blnDefault)
                {
                    foreach (KeyValuePair<OlDefaultFolders, string> kv in DefaultFolderNames)
                        FindDefaultFolder(strDir, kv.Key, true);
                }
                return strDir;
            }
        }

        internal static string StoreDirOf(string strPath)
        {
            string strRoot = RootPath.TrimEnd(Path.DirectorySeparatorChar);
            string strFull = Path.GetFullPath(strPath);
            if (!strFull.StartsWith(strRoot + Path.DirectorySeparatorChar)) return null;
            string strRest = strFull.Substring(strRoot.Length + 1);
            int i = strRest.IndexOf(Path.DirectorySeparatorChar);
            return Path.Combine(strRoot, i < 0 ? strRest : strRest.Substring(0, i));
        }

        internal static string StoreIdOf(string strStoreDir)
        {
            XElement x = ReadXml(Path.Combine(strStoreDir, StoreMeta));
            if (x == null) { EnsureStore(strStoreDir, null, false); x = ReadXml(Path.Combine(strStoreDir, StoreMeta)); }
            return (string)x.Element("StoreID") ?? "";
        }

        internal static string StoreDirFromId(string strStoreID)
        {
            if (string.IsNullOrEmpty(strStoreID)) return null;
            foreach (string strDir in StoreDirs())
                if (string.Equals(StoreIdOf(strDir), strStoreID, StringComparison.OrdinalIgnoreCase)) return strDir;
            return null;
        }

        /// <summary>Finds (or creates) the default folder of a kind in a store.</summary>
        internal static string FindDefaultFolder(string strStoreDir, OlDefaultFolders enmFolder, bool blnCreate)
        {
            foreach (string strSub in SubFolderDirs(strStoreDir))
            {
                XElement x = ReadXml(Path.Combine(strSub, FolderMeta));
                if (x != null && (string)x.Element("DefaultFolder") == ((int)enmFolder).ToString()) return strSub;
            }
            string strName;
            if (!DefaultFolderNames.TryGetValue(enmFolder, out strName)) strName = enmFolder.ToString().Replace("olFolder", "");
            string strDir = Path.Combine(strStoreDir, EscapeName(strName));
            if (!Directory.Exists(strDir) && !blnCreate) return null;
            Directory.CreateDirectory(strDir);
            XElement xMeta = EnsureFolderMeta(strDir, strName, DefaultItemTypeOf(enmFolder));
            if ((string)xMeta.Element("DefaultFolder") == null)
            {
                xMeta.Add(new XElement("DefaultFolder", (int)enmFolder));
                WriteXml(Path.Combine(strDir, FolderMeta), xMeta);
            }
            return strDir;
        }

        internal static IEnumerable<string> SubFolderDirs(string strDir)
        {
            if (!Directory.Exists(strDir)) return new string[0];
            return Directory.GetDirectories(strDir).Where(d => !Path.GetFileName(d).StartsWith(".")).OrderBy(d => d, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Reads a folder's data file, creating it (with a new EntryID) the first time the folder is seen.</summary>
        internal static XElement EnsureFolderMeta(string strDir, string strName, OlItemType? enmType)
        {
            string strMeta = Path.Combine(strDir, FolderMeta);
            XElement x = ReadXml(strMeta);
            if (x == null)
            {
                lock (objLock)
                {
                    x = ReadXml(strMeta);
                    if (x == null)
                    {
                        OlItemType enmItemType = enmType ?? OlItemType.olMailItem;
                        if (enmType == null)
                        {
                            XElement xParent = ReadXml(Path.Combine(Path.GetDirectoryName(strDir), FolderMeta));
                            if (xParent != null && xParent.Element("DefaultItemType") != null && xParent.Element("DefaultFolder") == null)
                                Enum.TryParse((string)xParent.Element("DefaultItemType"), out enmItemType);
                        }
                        x = new XElement("Folder",
                            new XElement("EntryID", NewId()),
                            new XElement("Name", strName ?? UnescapeName(Path.GetFileName(strDir))),
                            new XElement("DefaultItemType", enmItemType.ToString()),
                            new XElement("CreationTime", FormatValue(DateTime.Now)));
                        WriteXml(strMeta, x);
                    }
                }
            }
            string strId = (string)x.Element("EntryID");
            if (!string.IsNullOrEmpty(strId)) lock (dicFolderPaths) dicFolderPaths[strId] = strDir;
            return x;
        }

        /// <summary>The directory of the folder with this EntryID (any store), or null.</summary>
        internal static string FolderDirFromId(string strEntryID)
        {
            if (string.IsNullOrEmpty(strEntryID)) return null;
            string strDir;
            lock (dicFolderPaths)
            {
                if (dicFolderPaths.TryGetValue(strEntryID, out strDir) && Directory.Exists(strDir))
                {
                    XElement x = ReadXml(Path.Combine(strDir, FolderMeta));
                    if (x != null && string.Equals((string)x.Element("EntryID"), strEntryID, StringComparison.OrdinalIgnoreCase)) return strDir;
                }
            }
            foreach (string strStore in StoreDirs())
            {
                string strFound = ScanFolders(strStore, strEntryID);
                if (strFound != null) return strFound;
            }
            return null;
        }

        private static string ScanFolders(string strDir, string strEntryID)
        {
            XElement x = EnsureFolderMeta(strDir, null, null);
            if (string.Equals((string)x.Element("EntryID"), strEntryID, StringComparison.OrdinalIgnoreCase)) return strDir;
            foreach (string strSub in SubFolderDirs(strDir))
            {
                string strFound = ScanFolders(strSub, strEntryID);
                if (strFound != null) return strFound;
            }
            return null;
        }

        /// <summary>The file of the item with this EntryID in a store (all stores when strStoreDir is null), or null.</summary>
        internal static string ItemFileFromId(string strEntryID, string strStoreDir)
        {
            if (string.IsNullOrEmpty(strEntryID) || !IsItemId(strEntryID)) return null;
            IEnumerable<string> lstStores = strStoreDir != null ? new[] { strStoreDir } : (IEnumerable<string>)StoreDirs();
            foreach (string strStore in lstStores)
            {
                string[] arr = Directory.GetFiles(strStore, strEntryID + ".xml", SearchOption.AllDirectories);
                if (arr.Length > 0) return arr[0];
            }
            return null;
        }
        #endregion

        #region Names and ids
        internal static string NewId()
        {
            lock (objLock)
            {
                long lngTicks = DateTime.UtcNow.Ticks;
                if (lngTicks <= lngLastTicks) lngTicks = lngLastTicks + 1;
                lngLastTicks = lngTicks;
                byte[] arr = new byte[8];
                objRandom.NextBytes(arr);
                return "00000000" + lngTicks.ToString("X16") + BitConverter.ToString(arr).Replace("-", "");
            }
        }

        internal static bool IsItemId(string str)
        {
            if (str == null || str.Length != 40) return false;
            foreach (char c in str) if (!((c >= '0' && c <= '9') || (c >= 'A' && c <= 'F'))) return false;
            return true;
        }

        /// <summary>A folder name as a directory name: characters a file system refuses become %XX.</summary>
        internal static string EscapeName(string strName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strName ?? "")
            {
                if (c == '%' || c == '/' || c == '\\' || c == ':' || c == '*' || c == '?' || c == '"' || c == '<' || c == '>' || c == '|' || c < ' ')
                    sb.Append('%').Append(((int)c).ToString("X2"));
                else sb.Append(c);
            }
            string str = sb.ToString();
            if (str.StartsWith(".")) str = "%2E" + str.Substring(1);
            return str.Length == 0 ? "%20" : str;
        }

        internal static string UnescapeName(string str)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                int intCode;
                if (str[i] == '%' && i + 2 < str.Length && int.TryParse(str.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intCode))
                { sb.Append((char)intCode); i += 2; }
                else sb.Append(str[i]);
            }
            return sb.ToString();
        }
        #endregion

        #region Files
        internal static XElement ReadXml(string strPath, bool blnPreserveWhitespace = false)
        {
            for (int intTry = 0; intTry < 20; intTry++)
            {
                try
                {
                    if (!File.Exists(strPath)) return null;
                    string strText = File.ReadAllText(strPath, Encoding.UTF8);
                    if (strText.Trim().Length == 0) return null;
                    return XElement.Parse(strText, blnPreserveWhitespace ? LoadOptions.PreserveWhitespace : LoadOptions.None);
                }
                catch (IOException) { Thread.Sleep(25); }
                catch (UnauthorizedAccessException) { Thread.Sleep(25); }
                catch (System.Xml.XmlException) { return null; }
            }
            return null;
        }

        /// <summary>Writes through a temporary file and a rename, so another process never reads half a file.</summary>
        internal static void WriteXml(string strPath, XElement x)
        {
            string strTemp = Path.Combine(Path.GetDirectoryName(strPath), "." + Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(strTemp, new XDocument(new XDeclaration("1.0", "utf-8", null), x).Declaration + Environment.NewLine + x.ToString(), new UTF8Encoding(false));
            for (int intTry = 0; ; intTry++)
            {
                try
                {
                    if (File.Exists(strPath)) File.Replace(strTemp, strPath, null);
                    else File.Move(strTemp, strPath);
                    return;
                }
                catch (IOException)
                {
                    if (intTry > 20) { try { File.Delete(strPath); File.Move(strTemp, strPath); } catch { } return; }
                    Thread.Sleep(25);
                }
            }
        }

        /// <summary>Gives hand-dropped item files (not named by an EntryID) an EntryID by renaming them.</summary>
        internal static void NormalizeItemFiles(string strDir)
        {
            if (!Directory.Exists(strDir)) return;
            foreach (string strFile in Directory.GetFiles(strDir, "*.xml"))
            {
                string strName = Path.GetFileNameWithoutExtension(strFile);
                if (strName.StartsWith(".") || IsItemId(strName)) continue;
                XElement x = ReadXml(strFile);
                if (x == null) continue;
                string strId = (string)x.Element("EntryID");
                if (string.IsNullOrEmpty(strId) || !IsItemId(strId) || File.Exists(Path.Combine(strDir, strId + ".xml"))) strId = NewId();
                try { File.Move(strFile, Path.Combine(strDir, strId + ".xml")); } catch (IOException) { }
            }
        }

        /// <summary>The item files of a folder directory, oldest EntryID first.</summary>
        internal static List<string> ItemFiles(string strDir)
        {
            NormalizeItemFiles(strDir);
            if (!Directory.Exists(strDir)) return new List<string>();
            return Directory.GetFiles(strDir, "*.xml").Where(f => IsItemId(Path.GetFileNameWithoutExtension(f))).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToList();
        }

        internal static void CopyDirectory(string strFrom, string strTo, bool blnNewIds)
        {
            Directory.CreateDirectory(strTo);
            foreach (string strFile in Directory.GetFiles(strFrom))
            {
                string strName = Path.GetFileName(strFile);
                if (strName.EndsWith(".tmp")) continue;
                if (blnNewIds && strName == FolderMeta)
                {
                    XElement x = ReadXml(strFile);
                    if (x != null) { x.SetElementValue("EntryID", NewId()); x.SetElementValue("DefaultFolder", null); WriteXml(Path.Combine(strTo, strName), x); continue; }
                }
                if (blnNewIds && IsItemId(Path.GetFileNameWithoutExtension(strName))) strName = NewId() + ".xml";
                File.Copy(strFile, Path.Combine(strTo, strName), true);
            }
            foreach (string strSub in SubFolderDirs(strFrom))
                CopyDirectory(strSub, Path.Combine(strTo, Path.GetFileName(strSub)), blnNewIds);
        }

        internal static string UniqueDir(string strParent, string strName)
        {
            string strDir = Path.Combine(strParent, EscapeName(strName));
            for (int i = 2; Directory.Exists(strDir); i++) strDir = Path.Combine(strParent, EscapeName(strName + " (" + i + ")"));
            return strDir;
        }
        #endregion

        #region Values
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        internal static string FormatValue(object obj)
        {
            if (obj == null || obj is System.Reflection.Missing || obj is DBNull) return "";
            if (obj is DateTime) return ((DateTime)obj).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (obj is bool) return ((bool)obj) ? "true" : "false";
            if (obj is Enum) return obj.ToString();
            if (obj is IFormattable) return ((IFormattable)obj).ToString(null, CultureInfo.InvariantCulture);
            return obj.ToString();
        }

        internal static DateTime ParseDate(string str)
        {
            DateTime dt;
            if (string.IsNullOrEmpty(str)) return NoDate;
            if (DateTime.TryParseExact(str, new[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt)) return dt;
            if (DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt)) return dt;
            if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dt)) return dt;
            try { return DateTime.Parse(str, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime(); } catch { return NoDate; }
        }

        internal static double ParseDouble(string str)
        {
            double dbl;
            if (double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out dbl)) return dbl;
            if (double.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out dbl)) return dbl;
            return 0;
        }

        internal static bool ParseBool(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            str = str.Trim();
            return str.Equals("true", StringComparison.OrdinalIgnoreCase) || str == "1" || str == "-1" || str.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }

        internal static T ParseEnum<T>(string str, T tDefault) where T : struct
        {
            T t;
            if (string.IsNullOrEmpty(str)) return tDefault;
            if (Enum.TryParse(str.Trim(), true, out t)) return t;
            return tDefault;
        }

        /// <summary>Typed value of a stored text for a user property type.</summary>
        internal static object TypedValue(string str, OlUserPropertyType enmType)
        {
            switch (enmType)
            {
                case OlUserPropertyType.olDateTime: return ParseDate(str);
                case OlUserPropertyType.olNumber:
                case OlUserPropertyType.olCurrency:
                case OlUserPropertyType.olDuration:
                    return ParseDouble(str);
                case OlUserPropertyType.olInteger:
                case OlUserPropertyType.olPercent:
                    return (int)ParseDouble(str);
                case OlUserPropertyType.olYesNo: return ParseBool(str);
                default: return str ?? "";
            }
        }

        internal static string HtmlToText(string strHtml)
        {
            if (string.IsNullOrEmpty(strHtml)) return "";
            string str = System.Text.RegularExpressions.Regex.Replace(strHtml, @"<(script|style|head)[^>]*>.*?</\1>", "", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            str = System.Text.RegularExpressions.Regex.Replace(str, @"<br\s*/?>|</p>|</div>|</tr>|</h\d>", "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            str = System.Text.RegularExpressions.Regex.Replace(str, "<[^>]*>", "");
            return System.Net.WebUtility.HtmlDecode(str).Trim();
        }

        internal static string RtfToText(string strRtf)
        {
            if (string.IsNullOrEmpty(strRtf) || !strRtf.TrimStart().StartsWith("{\\rtf")) return strRtf ?? "";
            string str = System.Text.RegularExpressions.Regex.Replace(strRtf, @"\{\\\*[^{}]*(\{[^{}]*\}[^{}]*)*\}", "");
            str = System.Text.RegularExpressions.Regex.Replace(str, @"\{\\(fonttbl|colortbl|stylesheet|info)[^{}]*(\{[^{}]*\}[^{}]*)*\}", "");
            str = System.Text.RegularExpressions.Regex.Replace(str, @"\\(par|line)\b ?", "\n");
            str = System.Text.RegularExpressions.Regex.Replace(str, @"\\'([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            str = System.Text.RegularExpressions.Regex.Replace(str, @"\\[a-zA-Z]+-?\d* ?", "");
            str = str.Replace("\\{", "\u0001").Replace("\\}", "\u0002").Replace("{", "").Replace("}", "").Replace("\u0001", "{").Replace("\u0002", "}").Replace("\\\\", "\\");
            return str.Trim();
        }

        internal static string TextToHtml(string strText)
        {
            return "<html><body>" + System.Net.WebUtility.HtmlEncode(strText ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>") + "</body></html>";
        }
        #endregion
    }
}
