using System;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>Where the help-desk folder is: its ids, its Outlook path and the network path of its data.</summary>
    public class cOutlookFolder
    {
        #region Properties

        /// <summary>EntryID of the folder.</summary>
        public string EntrryID { get; set; }

        /// <summary>StoreID of the folder's store.</summary>
        public string StoreID { get; set; }

        /// <summary>Outlook path of the folder ("\\Store\Folder\Sub").</summary>
        public string FolderPath { get; set; }

        /// <summary>Folder (on the network) holding the help desk's programs and data.</summary>
        public string NetworkPath { get; set; }

        /// <summary>Name of the folder.</summary>
        public string Name { get; set; }

        #endregion

        #region Constructor

        public cOutlookFolder()
        {
            EntrryID = "";
            StoreID = "";
            FolderPath = "";
            NetworkPath = "";
            Name = "";
        }

        #endregion

        #region Methods

        /// <summary>The Outlook folder: by its ids, else by its path; null when it cannot be found.</summary>
        public Outlook.MAPIFolder GetFolder()
        {
            if (!cCommonFunctions.LogAndCheck("GetFolder", "bs365.cOutlookFolder", "", FolderPath)) return null;
            try
            {
                cOutlookCode objOutlookCode = new cOutlookCode();
                return objOutlookCode.trytoLoadFolderbyIDorPath(EntrryID, StoreID, FolderPath);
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
