// Stands in for the online help desk's web host: the web site where callers leave tickets, which
// the sync program polls (LORDEVOCommonCodes.cLORDEVOOnline). It serves a folder as the web root on
// 127.0.0.1: GET returns its files (checkMonitorToken.xml, masterTicket.xml, <n>.xml, uploads/...),
// and the pages the sync program posts to do their work on that folder:
//   setMonitoringFlag.aspx?Flag=<n>      keeps the flag in checkMonitorToken.xml
//   removeMasterXML.aspx?id=<a*b>        removes masterTicket.xml, the ticket files it lists and the named uploads
//   LORDEVOSetCategories.aspx?id=<a*b>   stores the problem types in categories.xml
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace OnlineHelpDesk
{
    public class cOnlineHelpDeskHost
    {
        public const string MONITORTOKENFILE = "checkMonitorToken.xml";
        public const string MASTERFILE = "masterTicket.xml";
        public const string CATEGORIESFILE = "categories.xml";
        public const string UPLOADSFOLDER = "uploads";

        private HttpListener objListener;
        private Thread thrServe;
        private string strWebRoot;

        #region Start and stop

        /// <summary>Serves strRoot at http://127.0.0.1:intPort/ until Stop.</summary>
        public void Start(string strRoot, int intPort)
        {
            strWebRoot = Path.GetFullPath(strRoot);
            objListener = new HttpListener();
            objListener.Prefixes.Add("http://127.0.0.1:" + intPort + "/");
            objListener.Start();
            thrServe = new Thread(Serve) { IsBackground = true, Name = "OnlineHelpDesk" };
            thrServe.Start();
        }

        public void Stop()
        {
            if (objListener == null)
                return;
            objListener.Close();
            thrServe.Join(5000);
            objListener = null;
        }

        private void Serve()
        {
            while (objListener != null && objListener.IsListening)
            {
                HttpListenerContext objContext;
                try
                {
                    objContext = objListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(objContext);
                }
                catch (Exception ex)
                {
                    Reply(objContext.Response, 500, "text/plain", Encoding.UTF8.GetBytes("ERROR " + ex.Message));
                }
            }
        }

        #endregion

        #region Requests

        private void Answer(HttpListenerContext objContext)
        {
            HttpListenerRequest objRequest = objContext.Request;
            string strPath = Uri.UnescapeDataString(objRequest.Url.AbsolutePath).Trim('/');
            // The sync program writes some page addresses with a double slash.
            while (strPath.Contains("//"))
                strPath = strPath.Replace("//", "/");
            string strId = objRequest.QueryString["id"] ?? "";

            switch (strPath.ToLowerInvariant())
            {
                case "setmonitoringflag.aspx":
                    SetMonitoringFlag(objRequest.QueryString["Flag"]);
                    break;
                case "removemasterxml.aspx":
                    RemoveMasterXML(strId);
                    break;
                case "lordevosetcategories.aspx":
                    SetCategories(strId);
                    break;
                default:
                    SendFile(objContext.Response, strPath);
                    return;
            }
            Reply(objContext.Response, 200, "text/plain", Encoding.UTF8.GetBytes("SUCCESS"));
        }

        private void SendFile(HttpListenerResponse objResponse, string strPath)
        {
            string strFile = Path.GetFullPath(Path.Combine(strWebRoot, strPath.Replace('/', Path.DirectorySeparatorChar)));
            if (!strFile.StartsWith(strWebRoot + Path.DirectorySeparatorChar) || !File.Exists(strFile))
            {
                Reply(objResponse, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                return;
            }
            string strType = Path.GetExtension(strFile).Equals(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml" : "application/octet-stream";
            Reply(objResponse, 200, strType, File.ReadAllBytes(strFile));
        }

        private static void Reply(HttpListenerResponse objResponse, int intStatus, string strType, byte[] arrBody)
        {
            objResponse.StatusCode = intStatus;
            objResponse.ContentType = strType;
            objResponse.ContentLength64 = arrBody.Length;
            objResponse.OutputStream.Write(arrBody, 0, arrBody.Length);
            objResponse.Close();
        }

        #endregion

        #region Pages

        /// <summary>The flag is the value the sync program reads back from checkMonitorToken.xml.</summary>
        private void SetMonitoringFlag(string strFlag)
        {
            int intFlag = Convert.ToInt32(strFlag);
            new XElement("MonitorToken", new XElement("Token", new XElement("Flag", intFlag))).Save(Path.Combine(strWebRoot, MONITORTOKENFILE));
        }

        /// <summary>
        /// The master list's entries each hold the number of a ticket file first; those files and the
        /// list go, with the uploaded attachments named in the '*' separated id.
        /// </summary>
        private void RemoveMasterXML(string strId)
        {
            string strMaster = Path.Combine(strWebRoot, MASTERFILE);
            if (File.Exists(strMaster))
            {
                foreach (XElement objEntry in XDocument.Load(strMaster).Root.Elements())
                {
                    XElement objNumber = objEntry.Elements().FirstOrDefault();
                    if (objNumber != null)
                        File.Delete(Path.Combine(strWebRoot, Path.GetFileName(objNumber.Value.Trim() + ".xml")));
                }
                File.Delete(strMaster);
            }
            foreach (string strName in strId.Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries))
            {
                File.Delete(Path.Combine(strWebRoot, UPLOADSFOLDER, Path.GetFileName(strName)));
            }
        }

        /// <summary>The problem types ('*' separated) the web form offers, kept in categories.xml.</summary>
        private void SetCategories(string strId)
        {
            new XElement("Categories", strId.Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries).Select(strType => new XElement("Category", strType))).Save(Path.Combine(strWebRoot, CATEGORIESFILE));
        }

        #endregion
    }
}
