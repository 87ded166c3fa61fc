// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): where and how a
// site is kept on disk. Root folder: environment variable SHAREPOINT_STUB_ROOT, else
// ~/.sharepoint-stub; one folder per site address made file-safe, holding site.xml and the
// list items' attachment files (Attachments/<list id>/<item id>/<file>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Microsoft.SharePoint.Client.StandIn
{
    internal static class SiteStore
    {
        private static readonly XmlSerializer objSerializer = new XmlSerializer(typeof(SiteData));
        private const string strSiteFile = "site.xml";

        public static string RootFolder
        {
            get
            {
                string strRoot = Environment.GetEnvironmentVariable("SHAREPOINT_STUB_ROOT");
                if (string.IsNullOrEmpty(strRoot))
                {
                    strRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sharepoint-stub");
                }
                return strRoot;
            }
        }

        /// <summary>The site address without a trailing slash, as the store names it.</summary>
        public static string NormalizeUrl(string strUrl)
        {
            return (strUrl ?? "").Trim().TrimEnd('/');
        }

        /// <summary>Folder of a site: its address, lower case, with every character other than
        /// a letter, digit, '.' or '-' turned into '_'.</summary>
        public static string SiteFolder(string strUrl)
        {
            StringBuilder sbName = new StringBuilder();
            foreach (char c in NormalizeUrl(strUrl).ToLowerInvariant())
            {
                sbName.Append(char.IsLetterOrDigit(c) || c == '.' || c == '-' ? c : '_');
            }
            return Path.Combine(RootFolder, sbName.ToString());
        }

        public static string AttachmentFolder(string strSiteFolder, Guid guidList, int intItemId)
        {
            return Path.Combine(Path.Combine(Path.Combine(strSiteFolder, "Attachments"), guidList.ToString("N")), intItemId.ToString());
        }

        /// <summary>Takes the site's lock file; other processes wait until it is released.</summary>
        public static IDisposable Lock(string strSiteFolder)
        {
            Directory.CreateDirectory(strSiteFolder);
            string strLock = Path.Combine(strSiteFolder, ".lock");
            DateTime dtGiveUp = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    return new FileStream(strLock, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException)
                {
                    if (DateTime.Now > dtGiveUp) throw;
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>Reads the site; null when it was never written.</summary>
        public static SiteData Read(string strSiteFolder)
        {
            string strFile = Path.Combine(strSiteFolder, strSiteFile);
            for (int intTry = 0; ; intTry++)
            {
                if (!File.Exists(strFile)) return null;
                try
                {
                    using (FileStream objStream = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        return (SiteData)objSerializer.Deserialize(objStream);
                    }
                }
                catch (Exception)
                {
                    // A writer of another process may be replacing the file just now.
                    if (intTry >= 40) throw;
                    Thread.Sleep(50);
                }
            }
        }

        public static void Write(string strSiteFolder, SiteData objSite)
        {
            Directory.CreateDirectory(strSiteFolder);
            string strFile = Path.Combine(strSiteFolder, strSiteFile);
            string strTemp = strFile + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (XmlWriter objWriter = XmlWriter.Create(strTemp, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
            {
                objSerializer.Serialize(objWriter, objSite);
            }
            if (File.Exists(strFile))
            {
                File.Replace(strTemp, strFile, null);
            }
            else
            {
                File.Move(strTemp, strFile);
            }
        }

        /// <summary>A site as it is before anything was done on it: the built-in site columns
        /// and the content types Item and Task.</summary>
        public static SiteData NewSite(string strUrl)
        {
            SiteData objSite = new SiteData();
            objSite.Url = NormalizeUrl(strUrl);
            Uri objUri;
            objSite.Title = Uri.TryCreate(objSite.Url, UriKind.Absolute, out objUri) && objUri.Segments.Length > 1
                ? Uri.UnescapeDataString(objUri.Segments[objUri.Segments.Length - 1].TrimEnd('/'))
                : objSite.Url;
            foreach (string strName in new[] { "Title", "Priority", "Status", "PercentComplete", "AssignedTo", "TaskGroup", "Body", "StartDate", "DueDate" })
            {
                objSite.Fields.Add(BuiltInField(strName, Guid.Empty));
            }
            objSite.ContentTypes.Add(new ContentTypeData { Id = "0x01", Name = "Item", Group = "List Content Types", FieldLinks = new List<string> { "Title" } });
            objSite.ContentTypes.Add(new ContentTypeData
            {
                Id = "0x0108",
                Name = "Task",
                Group = "List Content Types",
                FieldLinks = new List<string> { "Title", "Priority", "Status", "PercentComplete", "AssignedTo", "TaskGroup", "Body", "StartDate", "DueDate", "Predecessors" }
            });
            return objSite;
        }

        #region Built-in fields and list templates

        /// <summary>The fields SharePoint puts on lists by itself, by internal name. The ids are
        /// derived from the name so a field keeps its id wherever it is added.</summary>
        public static FieldData BuiltInField(string strName, Guid guidOwnList)
        {
            FieldData objField = new FieldData { InternalName = strName, StaticName = strName, Group = "Base Columns" };
            // These ids are not SharePoint's fixed built-in field ids. Each byte of "builtin:" +
            // name is XORed into byte i % 16, so a name gives the same Guid on every call,
            // whatever list it is added to.
            byte[] arrBytes = new byte[16];
            byte[] arrName = Encoding.UTF8.GetBytes("builtin:" + strName);
            for (int i = 0; i < arrName.Length; i++) arrBytes[i % 16] ^= arrName[i];
            objField.Id = new Guid(arrBytes);
            switch (strName)
            {
                case "ID": objField.Title = "ID"; objField.TypeAsString = "Counter"; objField.ReadOnlyField = true; objField.Indexed = true; break;
                case "ContentTypeId": objField.Title = "Content Type ID"; objField.TypeAsString = "ContentTypeId"; objField.Hidden = true; break;
                case "Title": objField.Title = "Title"; objField.TypeAsString = "Text"; objField.Required = true; break;
                case "Modified": objField.Title = "Modified"; objField.TypeAsString = "DateTime"; objField.ReadOnlyField = true; objField.DisplayFormat = 1; break;
                case "Created": objField.Title = "Created"; objField.TypeAsString = "DateTime"; objField.ReadOnlyField = true; objField.DisplayFormat = 1; break;
                case "Author": objField.Title = "Created By"; objField.TypeAsString = "User"; objField.ReadOnlyField = true; break;
                case "Editor": objField.Title = "Modified By"; objField.TypeAsString = "User"; objField.ReadOnlyField = true; break;
                case "Attachments": objField.Title = "Attachments"; objField.TypeAsString = "Attachments"; break;
                case "Priority":
                    objField.Title = "Priority"; objField.TypeAsString = "Choice";
                    objField.Choices = new List<string> { "(1) High", "(2) Normal", "(3) Low" };
                    objField.DefaultValue = "(2) Normal";
                    break;
                case "Status":
                    objField.Title = "Status"; objField.TypeAsString = "Choice";
                    objField.Choices = new List<string> { "Not Started", "In Progress", "Completed", "Deferred", "Waiting on someone else" };
                    objField.DefaultValue = "Not Started";
                    break;
                case "PercentComplete": objField.Title = "% Complete"; objField.TypeAsString = "Number"; break;
                case "AssignedTo": objField.Title = "Assigned To"; objField.TypeAsString = "User"; break;
                case "TaskGroup": objField.Title = "Task Group"; objField.TypeAsString = "User"; break;
                case "Body": objField.Title = "Description"; objField.TypeAsString = "Note"; objField.RichText = true; objField.NumberOfLines = 15; break;
                case "StartDate": objField.Title = "Start Date"; objField.TypeAsString = "DateTime"; break;
                case "DueDate": objField.Title = "Due Date"; objField.TypeAsString = "DateTime"; break;
                case "Predecessors":
                    objField.Title = "Predecessors"; objField.TypeAsString = "LookupMulti"; objField.AllowMultipleValues = true;
                    objField.LookupList = guidOwnList.ToString("B"); objField.LookupField = "Title";
                    break;
                default: objField.Title = strName; objField.TypeAsString = "Text"; break;
            }
            return objField;
        }

        /// <summary>A new list of the given template (107 tasks; any other number a custom list).</summary>
        public static ListData NewList(string strTitle, string strDescription, int intTemplate)
        {
            ListData objList = new ListData();
            objList.Id = Guid.NewGuid();
            objList.Title = strTitle;
            objList.UrlName = strTitle;
            objList.Description = strDescription ?? "";
            objList.BaseTemplate = intTemplate;
            objList.CreatedTicks = DateTime.UtcNow.Ticks;
            List<string> lstFields = new List<string> { "ID", "ContentTypeId", "Title", "Modified", "Created", "Author", "Editor", "Attachments" };
            List<string> lstViewFields = new List<string> { "Attachments", "LinkTitle" };
            ContentTypeData objCT;
            // Only 107 is told apart: every other template number, 101 (document library) among
            // them, gets a custom list's fields, Item content type and view.
            if (intTemplate == 107)
            {
                lstFields.AddRange(new[] { "Priority", "Status", "PercentComplete", "AssignedTo", "TaskGroup", "Body", "StartDate", "DueDate", "Predecessors" });
                lstViewFields = new List<string> { "Checkmark", "LinkTitle", "AssignedTo", "Status", "Priority", "DueDate", "PercentComplete" };
                objCT = new ContentTypeData { Id = "0x0108", Name = "Task", Group = "List Content Types", FieldLinks = new List<string> { "Title", "Priority", "Status", "PercentComplete", "AssignedTo", "TaskGroup", "Body", "StartDate", "DueDate", "Predecessors" } };
            }
            else
            {
                objCT = new ContentTypeData { Id = "0x01", Name = "Item", Group = "List Content Types", FieldLinks = new List<string> { "Title" } };
            }
            foreach (string strName in lstFields)
            {
                objList.Fields.Add(BuiltInField(strName, objList.Id));
            }
            objCT.Id = objCT.Id + "00" + Guid.NewGuid().ToString("N").ToUpperInvariant();
            objList.ContentTypes.Add(objCT);
            objList.Views.Add(new ViewData { Id = Guid.NewGuid(), Title = "All Items", DefaultView = true, ViewFields = lstViewFields, ViewQuery = "<OrderBy><FieldRef Name=\"ID\" /></OrderBy>" });
            return objList;
        }

        #endregion

        #region Lookups

        public static ListData FindList(SiteData objSite, Guid guidId)
        {
            return objSite.Lists.Find(l => l.Id == guidId);
        }

        public static ListData FindListByTitle(SiteData objSite, string strTitle)
        {
            return objSite.Lists.Find(l => string.Equals(l.Title, strTitle, StringComparison.OrdinalIgnoreCase));
        }

        public static ListData GetList(SiteData objSite, Guid guidId, string strTitle)
        {
            ListData objList = guidId != Guid.Empty ? FindList(objSite, guidId) : FindListByTitle(objSite, strTitle);
            if (objList == null)
            {
                throw new ServerException("List '" + (guidId != Guid.Empty ? guidId.ToString() : strTitle) + "' does not exist at site with URL '" + objSite.Url + "'.", "System.ArgumentException");
            }
            return objList;
        }

        /// <summary>A field by internal name first, then by title (as GetByInternalNameOrTitle).</summary>
        public static FieldData FindField(List<FieldData> lstFields, string strName)
        {
            FieldData objField = lstFields.Find(f => f.InternalName == strName);
            if (objField == null) objField = lstFields.Find(f => string.Equals(f.InternalName, strName, StringComparison.OrdinalIgnoreCase));
            if (objField == null) objField = lstFields.Find(f => string.Equals(f.Title, strName, StringComparison.OrdinalIgnoreCase));
            return objField;
        }

        public static UserData FindUser(SiteData objSite, int intId)
        {
            return objSite.Users.Find(u => u.Id == intId);
        }

        /// <summary>A list's own content types and the site's, first by id then by name.</summary>
        public static ContentTypeData FindContentType(List<ContentTypeData> lstTypes, string strIdOrName)
        {
            ContentTypeData objCT = lstTypes.Find(c => string.Equals(c.Id, strIdOrName, StringComparison.OrdinalIgnoreCase));
            if (objCT == null) objCT = lstTypes.Find(c => string.Equals(c.Name, strIdOrName, StringComparison.OrdinalIgnoreCase));
            return objCT;
        }

        /// <summary>The internal name SharePoint derives from a display name: characters other
        /// than letters, digits and '_' are written as _xHHHH_, the whole cut to 32 characters,
        /// and made unique in the collection by a trailing number.</summary>
        public static string MakeInternalName(string strName, List<FieldData> lstExisting)
        {
            StringBuilder sbName = new StringBuilder();
            foreach (char c in strName ?? "")
            {
                if ((c < 128 && char.IsLetterOrDigit(c)) || c == '_') sbName.Append(c);
                else sbName.Append("_x").Append(((int)c).ToString("x4")).Append('_');
            }
            string strBase = sbName.ToString();
            if (strBase.Length > 32) strBase = strBase.Substring(0, 32);
            if (strBase.Length == 0) strBase = "Field";
            string strResult = strBase;
            int intNext = 0;
            while (lstExisting.Exists(f => string.Equals(f.InternalName, strResult, StringComparison.OrdinalIgnoreCase)))
            {
                strResult = strBase + intNext;
                intNext++;
            }
            return strResult;
        }

        #endregion

        #region Change log

        public static void RecordChange(ListData objList, int intItemId, ChangeType enmType)
        {
            objList.ChangeCounter++;
            objList.Changes.Add(new ChangeData { Number = objList.ChangeCounter, ItemId = intItemId, Type = (int)enmType, TimeTicks = DateTime.UtcNow.Ticks });
        }

        /// <summary>The token of a change: "1;3;list id;ticks of the change;change number", the
        /// same text for the same change each time it is asked for.</summary>
        public static string ChangeTokenString(ListData objList, long lngNumber)
        {
            ChangeData objChange = objList.Changes.Find(c => c.Number == lngNumber);
            long lngTicks = objChange != null ? objChange.TimeTicks : objList.CreatedTicks;
            return "1;3;" + objList.Id.ToString() + ";" + lngTicks + ";" + lngNumber;
        }

        /// <summary>The change number a token string carries (its last part); -1 when it has none.</summary>
        public static long ChangeNumberOfToken(string strToken)
        {
            if (string.IsNullOrEmpty(strToken)) return -1;
            string[] arrParts = strToken.Split(';');
            long lngNumber;
            if (long.TryParse(arrParts[arrParts.Length - 1], out lngNumber)) return lngNumber;
            return -1;
        }

        #endregion
    }
}
