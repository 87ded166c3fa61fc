namespace LORDEVOCommonCodes
{
    using System;
    using System.Diagnostics;
    using Microsoft.Office.Interop.Outlook;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using bs365;
    using Exception = System.Exception;

    public partial class cRootExplorer
    {
        #region Constants

        /// <summary>
        /// File in the application folder remembering the shared sent folder (the sent folder of
        /// the store holding the help-desk folder) as "EntryID@bz365@StoreID".
        /// </summary>
        private const string SharedSentFolderInfoFile = "LORDEVOSharedSentFolder.txt";

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the explorer the help desk runs in. The add-in (blnAddin true) creates one on every
        /// folder switch and ends nothing; the sync program (false) ends with Outlook: when this
        /// explorer closes, when Outlook quits, and when no explorer shows the help-desk folder
        /// any more (objLORDEVOExp_FolderSwitch).
        /// </summary>
        public cRootExplorer(Explorer objExplorer, bool blnAddin)
        {
            if (!cCommonFunctions.LogAndCheck("cRootExplorer", "LORDEVOCommonCodes.cRootExplorer")) return;
            try
            {
                objLORDEVOExp = objExplorer;
                Addin = blnAddin;
                if (!Addin && objLORDEVOExp != null)
                {
                    explorerEvents = (ExplorerEvents_10_Event)objLORDEVOExp;
                    explorerEvents.Close += new ExplorerEvents_10_CloseEventHandler(explorerEvents_Close);
                    explorerEvents.FolderSwitch += new ExplorerEvents_10_FolderSwitchEventHandler(objLORDEVOExp_FolderSwitch);
                    ((Outlook.ApplicationEvents_11_Event)cCommonFunctions.OutlookApp).Quit += new Outlook.ApplicationEvents_11_QuitEventHandler(cRootExplorer_Quit);
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Sent folders

        /// <summary>
        /// Finds (or creates) the help desk's own sent folder under the help-desk folder
        /// (oufLORDEVOSentItems, where outgoing ticket mails are saved) and watches it, so a sent
        /// ticket mail is stored with its ticket (oisPFHDSentItems_ItemAdd). Also watches the sent
        /// folder of the store holding the help-desk folder, whose ticket mails are moved into the
        /// help desk's sent folder (OisSharedSentFolder_ItemAdd). Each folder is watched once per
        /// instance, so repeated calls add no second handler.
        /// </summary>
        public void SetupSentLORDEVO()
        {
            if (!cCommonFunctions.LogAndCheck("SetupSentLORDEVO", "LORDEVOCommonCodes.cRootExplorer")) return;
            try
            {
                if (cCommonVariables.oufRoot == null)
                {
                    return;
                }

                if (oufLORDEVOSentItems == null)
                {
                    oufLORDEVOSentItems = cCommonFunctions.GetSubFolder(cCommonVariables.oufRoot, cCommonVariables.LORDEVO_SENT_FOLDER_NAME);
                    if (oufLORDEVOSentItems == null)
                    {
                        oufLORDEVOSentItems = cCommonVariables.oufRoot.Folders.Add(cCommonVariables.LORDEVO_SENT_FOLDER_NAME, OlDefaultFolders.olFolderInbox);
                    }
                }

                if (oufLORDEVOSentItems != null && oisLORDEVOSentItems == null)
                {
                    oisLORDEVOSentItems = oufLORDEVOSentItems.Items;
                    oisLORDEVOSentItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(oisPFHDSentItems_ItemAdd);
                }

                if (oufLORDEVOSentItems != null && oisSharedSentFolder == null)
                {
                    MAPIFolder oufShared = GetSharedSentFolder();
                    if (oufShared != null)
                    {
                        if (oufShared.EntryID != oufLORDEVOSentItems.EntryID)
                        {
                            oisSharedSentFolder = oufShared.Items;
                            oisSharedSentFolder.ItemAdd += new ItemsEvents_ItemAddEventHandler(OisSharedSentFolder_ItemAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// The sent folder of the help-desk folder's store: read from the remembered file when it
        /// is in that store, else looked up and remembered ("-" when the store has none).
        /// </summary>
        private MAPIFolder GetSharedSentFolder()
        {
            if (!cCommonFunctions.LogAndCheck("GetSharedSentFolder", "LORDEVOCommonCodes.cRootExplorer")) return null;
            try
            {
                string strInfoPath = cCommonFunctions.GetPath(cCommonVariables.AppFolderName, SharedSentFolderInfoFile);
                MAPIFolder oufShared = GetFolderFromExistingInfo(strInfoPath);
                if (oufShared != null && oufShared.StoreID == cCommonVariables.oufRoot.StoreID)
                {
                    return oufShared;
                }

                oufShared = null;
                try
                {
                    oufShared = cCommonVariables.oufRoot.Store.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
                }
                catch
                {
                }
                if (oufShared != null)
                {
                    WriteSentFolderInfo(oufShared.EntryID, oufShared.StoreID, strInfoPath);
                }
                else
                {
                    WriteSentFolderInfo("", cCommonVariables.oufRoot.StoreID, strInfoPath);
                }
                return oufShared;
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
