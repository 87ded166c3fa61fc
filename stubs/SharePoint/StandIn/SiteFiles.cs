// Stands in for the SharePoint client library (Microsoft.SharePoint.Client): plays the
// server's part for plain web requests (WebClient, WebRequest) to a site a ClientContext was
// opened on in this process: a GET of an attachment's address returns the file kept on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Microsoft.SharePoint.Client.StandIn
{
    internal static class SiteFiles
    {
        private static readonly Dictionary<string, string> dicSites = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object objLock = new object();

        public static void Register(string strUrl, string strSiteFolder)
        {
            lock (objLock)
            {
                if (dicSites.ContainsKey(strUrl)) return;
                dicSites[strUrl] = strSiteFolder;
                WebRequest.RegisterPrefix(strUrl + "/", new Creator());
            }
        }

        /// <summary>The file an address names: site/Lists/list/Attachments/item id/file name.</summary>
        public static string FileOf(Uri objUri)
        {
            string strAddress = Uri.UnescapeDataString(objUri.GetLeftPart(UriPartial.Path));
            string strSite = null;
            string strFolder = null;
            lock (objLock)
            {
                foreach (KeyValuePair<string, string> kvp in dicSites)
                {
                    if (strAddress.StartsWith(kvp.Key + "/", StringComparison.OrdinalIgnoreCase) && (strSite == null || kvp.Key.Length > strSite.Length))
                    {
                        strSite = kvp.Key;
                        strFolder = kvp.Value;
                    }
                }
            }
            if (strSite == null) return null;
            string[] arrParts = strAddress.Substring(strSite.Length + 1).Split('/');
            int intId;
            if (arrParts.Length != 5 || !string.Equals(arrParts[0], "Lists", StringComparison.OrdinalIgnoreCase)
                || !string.Equals(arrParts[2], "Attachments", StringComparison.OrdinalIgnoreCase) || !int.TryParse(arrParts[3], out intId))
            {
                return null;
            }
            SiteData objSite = SiteStore.Read(strFolder);
            if (objSite == null) return null;
            ListData objList = objSite.Lists.Find(l => string.Equals(l.UrlName, arrParts[1], StringComparison.OrdinalIgnoreCase));
            if (objList == null) return null;
            string strFile = Path.Combine(SiteStore.AttachmentFolder(strFolder, objList.Id, intId), arrParts[4]);
            return System.IO.File.Exists(strFile) ? strFile : null;
        }

        private class Creator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return new SiteFileRequest(uri);
            }
        }

        private class SiteFileRequest : WebRequest
        {
            private readonly Uri objUri;
            private WebHeaderCollection objHeaders = new WebHeaderCollection();

            public SiteFileRequest(Uri uri)
            {
                objUri = uri;
                Method = "GET";
            }

            public override Uri RequestUri { get { return objUri; } }
            public override string Method { get; set; }
            /// <summary>
            /// Credentials, PreAuthenticate, Proxy and Timeout are stored but never read, so a
            /// request succeeds without any sign-in or time limit, where a real SharePoint server
            /// asks for authentication.
            /// </summary>
            public override ICredentials Credentials { get; set; }
            public override bool UseDefaultCredentials { get; set; }
            public override bool PreAuthenticate { get; set; }
            public override IWebProxy Proxy { get; set; }
            public override int Timeout { get; set; } = 100000;
            public override string ContentType { get; set; }
            public override long ContentLength { get; set; }
            public override string ConnectionGroupName { get; set; }
            public override WebHeaderCollection Headers { get { return objHeaders; } set { objHeaders = value; } }

            public override WebResponse GetResponse()
            {
                if (!string.Equals(Method, "GET", StringComparison.OrdinalIgnoreCase))
                {
                    throw new WebException("The remote server returned an error: (405) Method Not Allowed.", WebExceptionStatus.ProtocolError);
                }
                string strFile = FileOf(objUri);
                if (strFile == null)
                {
                    // Unlike HttpWebRequest, whose protocol-error WebException carries the
                    // server's HttpWebResponse in Response, these exceptions have a null Response,
                    // so a caller that reads the status code from ex.Response finds nothing.
                    throw new WebException("The remote server returned an error: (404) Not Found.", WebExceptionStatus.ProtocolError);
                }
                return new SiteFileResponse(objUri, System.IO.File.ReadAllBytes(strFile));
            }
        }

        private class SiteFileResponse : WebResponse
        {
            private readonly Uri objUri;
            private readonly byte[] arrContent;
            private readonly WebHeaderCollection objHeaders = new WebHeaderCollection();

            public SiteFileResponse(Uri uri, byte[] content)
            {
                objUri = uri;
                arrContent = content;
            }

            public override Uri ResponseUri { get { return objUri; } }
            /// <summary>
            /// Headers stays empty, while a real HTTP response carries headers such as
            /// Content-Length; callers get the length and type only from these two properties.
            /// </summary>
            public override long ContentLength { get { return arrContent.Length; } set { } }
            public override string ContentType { get { return "application/octet-stream"; } set { } }
            public override WebHeaderCollection Headers { get { return objHeaders; } }

            public override Stream GetResponseStream()
            {
                return new MemoryStream(arrContent, false);
            }

            public override void Close()
            {
            }
        }
    }
}
