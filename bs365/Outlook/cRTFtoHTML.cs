/*
 * Reads an item's HTML body through its Redemption safe item and rewrites the src values of its
 * img tags with one shared regex and a match evaluator per method.
 * GetHTMLBodyWithBase64fromRTFEmail embeds "cid:" images as base64 data, going through attachment
 * files saved in a temporary folder that is deleted afterwards. ChangeHTMLTOOutlookHTML goes the
 * other way: existing local image files become "cid:" references, and the attachments the caller
 * must add are returned. ChangeHTMLImageTOInlineImage repoints "cid:" references that do not match
 * any attachment's content id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>
    /// HTML of items whose body is rich text (Redemption gives it as HTML), and the ways inline
    /// images travel: as attachments shown through "cid:" references, as base64 data in the HTML,
    /// or as local files.
    /// </summary>
    public class cRTFtoHTML
    {
        #region Members

        /// <summary>
        /// Group pre is the tag up to and including "src=", q is the optional opening quote, and
        /// src is the value up to the same quote. For &lt;img width=10 src="cid:a.png@01D2"&gt;
        /// this gives pre "&lt;img width=10 src=", q a double quote and src "cid:a.png@01D2".
        /// Replacements write pre and then the new value, always in double quotes.
        /// </summary>
        private static readonly Regex rgxImageSource = new Regex(@"(?<pre><img\b[^>]*?\bsrc\s*=\s*)(?<q>[""']?)(?<src>[^""'\s>]+)\k<q>", RegexOptions.IgnoreCase);

        #endregion

        #region Body

        /// <summary>The HTML body of an item (or of its safe item); Redemption turns a rich text body into HTML.</summary>
        public string GetHTMLBodyfromRTFEmail(object objItem)
        {
            // When the check fails, the caller gets an empty body rather than null.
            if (!cCommonFunctions.LogAndCheck("GetHTMLBodyfromRTFEmail", "bs365.cRTFtoHTML", "", "")) return "";
            try
            {
                Redemption.SafeItem objSafe = ToSafe(objItem);
                if (objSafe == null) return "";
                return objSafe.HTMLBody ?? "";
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return "";
            }
        }

        /// <summary>The HTML body of an item with its inline images ("cid:" attachments) put into the HTML as base64 data.</summary>
        public string GetHTMLBodyWithBase64fromRTFEmail(object objItem)
        {
            if (!cCommonFunctions.LogAndCheck("GetHTMLBodyWithBase64fromRTFEmail", "bs365.cRTFtoHTML", "", "")) return "";
            try
            {
                Redemption.SafeItem objSafe = ToSafe(objItem);
                if (objSafe == null) return "";
                string strHTML = objSafe.HTMLBody ?? "";
                // Without attachments or any "cid:" text nothing can be embedded, so the HTML is
                // returned unchanged.
                if (objSafe.Attachments.Count == 0 || strHTML.IndexOf("cid:", StringComparison.OrdinalIgnoreCase) < 0) return strHTML;
                // Lookup is case-insensitive, and when two attachments share a content id the
                // later one wins.
                Dictionary<string, Redemption.RDOAttachment> dicByCid = new Dictionary<string, Redemption.RDOAttachment>(StringComparer.OrdinalIgnoreCase);
                foreach (Redemption.RDOAttachment objAttachment in objSafe.Attachments)
                {
                    if (!string.IsNullOrEmpty(objAttachment.ContentID)) dicByCid[objAttachment.ContentID] = objAttachment;
                }
                // A fresh GUID subfolder per call keeps saved files from colliding with files of
                // other calls; the finally block removes it.
                string strTempFolder = Path.Combine(Path.GetTempPath(), "bs365Inline", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(strTempFolder);
                try
                {
                    return rgxImageSource.Replace(strHTML, objMatch =>
                    {
                        string strSource = objMatch.Groups["src"].Value;
                        if (!strSource.StartsWith("cid:", StringComparison.OrdinalIgnoreCase)) return objMatch.Value;
                        Redemption.RDOAttachment objAttachment;
                        // Substring(4) drops "cid:", so "cid:a.png@01D2" looks up "a.png@01D2"; an
                        // unknown id leaves the tag as it was.
                        if (!dicByCid.TryGetValue(strSource.Substring(4), out objAttachment)) return objMatch.Value;
                        // The GUID name keeps the attachment's extension, which ImageMimeType then
                        // reads from the attachment's own file name.
                        string strFile = Path.Combine(strTempFolder, Guid.NewGuid().ToString("N") + Path.GetExtension(objAttachment.FileName));
                        objAttachment.SaveAsFile(strFile);
                        string strData = "data:" + ImageMimeType(objAttachment.FileName) + ";base64," + Convert.ToBase64String(File.ReadAllBytes(strFile));
                        return objMatch.Groups["pre"].Value + "\"" + strData + "\"";
                    });
                }
                finally
                {
                    // A failed delete is ignored so that cleanup cannot replace the finished HTML
                    // with an error.
                    try { Directory.Delete(strTempFolder, true); } catch { }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                // Any failure gives an empty string, not partly converted HTML.
                return "";
            }
        }

        #endregion

        #region Inline images

        /// <summary>
        /// Turns the images of an HTML text that are local files (as GetImagesFromHTMLBase64 leaves
        /// them) into "cid:" references and returns those files as inline attachments, by name.
        /// </summary>
        public Dictionary<string, cAttachment> ChangeHTMLTOOutlookHTML(ref string strHTML)
        {
            // The dictionary is created before the check so every exit returns a dictionary, empty
            // when nothing was converted.
            Dictionary<string, cAttachment> dicAttachments = new Dictionary<string, cAttachment>(StringComparer.OrdinalIgnoreCase);
            if (!cCommonFunctions.LogAndCheck("ChangeHTMLTOOutlookHTML", "bs365.cRTFtoHTML", "", "")) return dicAttachments;
            try
            {
                if (string.IsNullOrEmpty(strHTML)) return dicAttachments;
                // strHTML is passed by ref, so the caller's variable receives the rewritten HTML.
                strHTML = rgxImageSource.Replace(strHTML, objMatch =>
                {
                    string strSource = objMatch.Groups["src"].Value;
                    string strPath = strSource;
                    if (strPath.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    {
                        try { strPath = new Uri(strPath).LocalPath; } catch { return objMatch.Value; }
                    }
                    // Only local files that exist are converted; cid, data and http or https
                    // sources stay as they are.
                    if (strPath.StartsWith("cid:", StringComparison.OrdinalIgnoreCase) || strPath.StartsWith("data:", StringComparison.OrdinalIgnoreCase) ||
                        strPath.StartsWith("http", StringComparison.OrdinalIgnoreCase) || !File.Exists(strPath)) return objMatch.Value;
                    string strName = Path.GetFileName(strPath);
                    // Keys are file names, so C:\A\logo.png and D:\B\logo.png both become
                    // "cid:logo.png", and only the first path is attached.
                    if (!dicAttachments.ContainsKey(strName))
                    {
                        cAttachment objAttachment = new cAttachment();
                        objAttachment.AttachmentID = strName;
                        objAttachment.AttachmentName = strName;
                        objAttachment.AttachmentPath = strPath;
                        objAttachment.Isinline = true;
                        objAttachment.InlineImageId = strName;
                        dicAttachments.Add(strName, objAttachment);
                    }
                    // The reference uses the file name, which is also the attachment's
                    // InlineImageId, so tag and attachment match.
                    return objMatch.Groups["pre"].Value + "\"cid:" + strName + "\"";
                });
                return dicAttachments;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                // An exception thrown during Replace leaves strHTML as it was, but the dictionary
                // may still hold attachments found before the failure.
                return dicAttachments;
            }
        }

        /// <summary>
        /// Lets the images of an item's HTML (made from rich text) show: every "cid:" reference is
        /// pointed at the content id of the attachment it means (Outlook's "image001.png@..." ids
        /// become the attachment's). With blnSave the item is saved.
        /// </summary>
        public void ChangeHTMLImageTOInlineImage(object objItem, bool blnSave)
        {
            if (!cCommonFunctions.LogAndCheck("ChangeHTMLImageTOInlineImage", "bs365.cRTFtoHTML", "", "")) return;
            try
            {
                Redemption.SafeItem objSafe = ToSafe(objItem);
                // Without attachments no reference can be repointed, and the item is not saved
                // either.
                if (objSafe == null || objSafe.Attachments.Count == 0) return;
                string strHTML = objSafe.HTMLBody ?? "";
                List<string> lstContentIDs = new List<string>();
                foreach (Redemption.RDOAttachment objAttachment in objSafe.Attachments)
                {
                    if (!string.IsNullOrEmpty(objAttachment.ContentID)) lstContentIDs.Add(objAttachment.ContentID);
                }
                bool blnChanged = false;
                string strNewHTML = rgxImageSource.Replace(strHTML, objMatch =>
                {
                    string strSource = objMatch.Groups["src"].Value;
                    if (!strSource.StartsWith("cid:", StringComparison.OrdinalIgnoreCase)) return objMatch.Value;
                    string strCid = strSource.Substring(4);
                    // A reference that already names an attachment's content id is left alone.
                    if (lstContentIDs.Exists(c => string.Equals(c, strCid, StringComparison.OrdinalIgnoreCase))) return objMatch.Value;
                    int intAt = strCid.IndexOf('@');
                    // The part from '@' on is cut off, so "image001.png@01D2ABCD" gives
                    // "image001.png". When '@' is the first character, the whole id is kept.
                    string strBare = intAt > 0 ? strCid.Substring(0, intAt) : strCid;
                    string strFound = lstContentIDs.Find(c => string.Equals(c, strBare, StringComparison.OrdinalIgnoreCase));
                    // When an attachment's content id equals the bare name, the tag is rewritten
                    // to "cid:" plus that content id; otherwise it stays.
                    if (strFound == null) return objMatch.Value;
                    blnChanged = true;
                    return objMatch.Groups["pre"].Value + "\"cid:" + strFound + "\"";
                });
                // The new body is written through the original item, not the safe item, and only
                // when at least one reference changed.
                if (blnChanged)
                {
                    ((dynamic)objItem).HTMLBody = strNewHTML;
                }
                // Saving depends only on blnSave, so the item is saved even when no reference
                // changed.
                if (blnSave)
                {
                    ((dynamic)objItem).Save();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Helpers

        /// <summary>The safe item of an item, or the safe item itself.</summary>
        private static Redemption.SafeItem ToSafe(object objItem)
        {
            // A null item gives null, and every caller then returns its empty result.
            if (objItem == null) return null;
            if (objItem is Redemption.SafeItem) return (Redemption.SafeItem)objItem;
            // GetSafeItem returns null for item types other than mail, post, appointment, task and
            // meeting, so those items count as having no body.
            return new cRedemption().GetSafeItem(objItem) as Redemption.SafeItem;
        }

        /// <summary>The MIME type of an image file by its extension.</summary>
        private static string ImageMimeType(string strFileName)
        {
            // The extension is compared in lower case, and a null extension becomes "".
            switch ((Path.GetExtension(strFileName) ?? "").ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                case ".bmp": return "image/bmp";
                case ".svg": return "image/svg+xml";
                case ".tif":
                case ".tiff": return "image/tiff";
                // Unknown or missing extensions fall back to PNG, so "photo.webp" is labelled
                // image/png.
                default: return "image/png";
            }
        }

        #endregion
    }
}
