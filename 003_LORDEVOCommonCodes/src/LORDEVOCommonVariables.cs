using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using bs365;

namespace LORDEVOCommonCodes
{
    #region "cFAQ"

    // A single help desk Frequently Asked Question template
    public class cFAQ
    {
        public int TemplateID;
        public string TemplateTitle;
        public string TemplateBody;
    }
    /// <summary>
    /// Public dictionary containing all the FAQs. Primaarily used byy FolderHelpDesk Client to assit customers with their support process.
    /// </summary>
    public class cFAQs
    {

        public Dictionary<string, cFAQ> DicList = new Dictionary<string, cFAQ>();

        /// <summary>
        /// Calls the method in the DataLayer dll form the database.
        /// </summary>
        public void FromDatabase()
        {
            // Returns early without loading when LogAndCheck reports false.
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "LORDEVOCommoncodes.cFAQs", "", ""))
                return;

            try
            {
                //Call the method to go and get the FAQ values from the LORDEVO database.
                cCommonVariables.objDataLayer.GetAllFAQ();
                // FromDatabase reorders the shared settings instance's list, not this instance's
                // DicList, so it has effect only when called on that shared object or when
                // GetAllFAQ fills it.
                if (cCommonVariables.objCommonSettings.objFAQs.DicList != null)
                {
                    // OrderBy then ToDictionary rebuilds the dictionary so enumeration follows
                    // TemplateID, e.g. IDs 3, 1, 2 come back as 1, 2, 3; an empty list is left as
                    // it is.
                    if (cCommonVariables.objCommonSettings.objFAQs.DicList.Count > 0)
                        cCommonVariables.objCommonSettings.objFAQs.DicList = cCommonVariables.objCommonSettings.objFAQs.DicList.OrderBy(o => o.Value.TemplateID).ToDictionary(f => f.Key, f => f.Value);
                }
            }
            catch (Exception ex)
            {
                // Failures are handed to the error handler and not rethrown, so callers cannot
                // tell a failed load from an empty one.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
    }
    #endregion
    #region "Attachments"
    public class cLORDEVOAttachment : cAttachment
    {

        public cCommonVariables.AttachmentType LORDEVOAttachmentType { get; set; }

        public cLORDEVOAttachment()
        {
            LORDEVOAttachmentType = cCommonVariables.AttachmentType.TicketAttachment;
        }

        /// <summary>
        /// Copies the base attachment fields onto a new object that is marked as a ticket
        /// attachment by the parameterless constructor.
        /// </summary>
        public cLORDEVOAttachment(cAttachment objAttach)
            : this()
        {
            AttachmentData = objAttach.AttachmentData;
            AttachmentID = objAttach.AttachmentID;
            AttachmentName = objAttach.AttachmentName;
            AttachmentPath = objAttach.AttachmentPath;
            InlineImageId = objAttach.InlineImageId;
            Isinline = objAttach.Isinline;
        }

    }
    #endregion
    /// <summary>
    /// Name of executables for simpliciy.
    /// </summary>
    public sealed class cExeNames
    {
        /// <summary>
        /// These are display names, not file names.
        /// </summary>
        public const string LORDEVOCleanSubFolders = "Folder HelpDesk Clean Sub Folders";
        public const string SelteRexs = "FolderHelpDesk Client Tools";
        public const string LORDEVOInstaller = "Folder HelpDesk Installer";
        public const string LORDEVOSettings = "Folder HelpDesk Settings";
        public const string LORDEVOSynch = "Folder HelpDesk Synch";
        public const string LORDEVOExampleData = "Folder HelpDesk Example Data";
        public const string LORDEVOExcelReport = "Folder HelpDesk Excel Report";

    }
}
