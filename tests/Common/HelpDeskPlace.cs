using System;
using System.IO;
using bs365;
using LORDEVOCommonCodes;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace LORDEVO.Tests.Common
{
    /// <summary>
    /// A new help desk set up as the sync program starts one: language, settings of a new network
    /// folder, its Access database, the connection and the lists read from it.
    /// </summary>
    static class HelpDeskPlace
    {
        public static string NewHelpDesk()
        {
            string strPath = TestPlace.NewFolder();
            cCommonVariables.setLangObject();
            cCommonVariables.oufRoot = null;
            cCommonVariables.objCommonSettings = new cSettings();
            cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
            Assert.True(new cCreateLORDEVODatabase(strPath).CreateAccessDatabase());
            cCommonVariables.objCommonSettings.SetupConnection(false);
            cCommonVariables.objCommonSettings.GetSettings(false, false, true);
            return strPath;
        }

        /// <summary>A new help-desk folder in the Outlook stand-in's store, as oufRoot.</summary>
        public static Outlook.MAPIFolder NewOutlookFolder()
        {
            if (cCommonFunctions.OutlookApp == null)
            {
                cCommonFunctions.OutlookApp = new Outlook.Application();
            }
            Outlook.MAPIFolder oufInbox = cCommonFunctions.OutlookApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            cCommonVariables.oufRoot = oufInbox.Folders.Add("HelpDesk " + Guid.NewGuid().ToString("N"));
            return cCommonVariables.oufRoot;
        }
    }
}
