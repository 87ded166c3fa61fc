/*
 * Tests the knowledge base data layer against two stores: an Access database file created for the
 * test, and SharePoint lists with SHAREPOINT_STUB_ROOT pointed at a fresh folder. UseConnection
 * replaces the static settings and the data layer in cCommonVariables, so calling it again gives
 * the same starting point as a new program start. Each test writes a category, a type and an
 * article, then reads them back through a new data layer. The Access test then deletes all three.
 * Any state a test relies on must be set after its last UseConnection call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using bs365;
using KBaseCommonCodes;
using Xunit;

namespace LORDEVO.Tests.KBase
{
    /// <summary>L2: articles, categories and types on the knowledge base's own stores.</summary>
    [Collection("KBase")]
    public class KBaseTests
    {
        /// <summary>
        /// Rebuilds every shared object the data layer uses: the language object, new settings with
        /// the given connection type and path, empty category and type stores, and an empty
        /// custom-property dictionary. The cDataLayer is created last, after the settings it
        /// belongs with are in place.
        /// </summary>
        static void UseConnection(cConnectionInfo.DBConnectionType objType, string strPath)
        {
            cCommonVariables.setLangObject();
            cCommonVariables.objCommonSettings = new cCommonSettings();
            cCommonVariables.objCommonSettings.objConnectionInfo = new cConnectionInfo();
            cCommonVariables.objCommonSettings.objConnectionInfo.ConnectionType = objType;
            cCommonVariables.objCommonSettings.objConnectionInfo.StrConnectionDBPath = strPath;
            // The stores start empty, so nothing added under an earlier connection carries over.
            cCommonVariables.objCommonSettings.objCategories = new cCaterories();
            cCommonVariables.objCommonSettings.objTypes = new cTypes();
            cCommonVariables.objDicCustomsUserProperties = new Dictionary<string, string>();
            cCommonVariables.ObjDataLayer = new cDataLayer();
        }

        /// <summary>
        /// Builds an unsaved article under the given category and type IDs, which should be the IDs
        /// of a stored category and type. Both tests read back its subject.
        /// </summary>
        static cArticle NewArticle(int intCategoryID, int intTypeID)
        {
            cArticle objArticle = new cArticle();
            objArticle.Subject = "Printer offline";
            objArticle.Description = "<p>Switch it off and on.</p>";
            objArticle.CategoryID = intCategoryID;
            objArticle.TypeID = intTypeID;
            objArticle.CreatedBy = "tester";
            objArticle.CreatedDate = DateTime.Now;
            objArticle.ModifiedDate = DateTime.Now;
            return objArticle;
        }

        [Fact]
        public void ArticleCategoryAndTypeAreAddedEditedAndDeletedInTheDatabase()
        {
            string strDb = Path.Combine(TestPlace.NewFolder(), "KBase.mdb");
            // The .mdb is created at the path first; the connection string is then built from that
            // same path.
            Assert.True(new cCreateKBaseAccessDatabase().CreateDatabase(strDb));
            UseConnection(cConnectionInfo.DBConnectionType.MSAccessDatabase, cCommonFunctions.GetAccessConnectionString(strDb));
            // Connect and VerifyDataBase must both succeed before anything is written.
            Assert.True(cCommonVariables.ObjDataLayer.Connect());
            Assert.True(cCommonVariables.ObjDataLayer.VerifyDataBase());

            cCaterories objCategories = cCommonVariables.objCommonSettings.objCategories;
            objCategories.AddEditCategory(new cCategory { Category = "Hardware", Description = "Devices" });
            // The lookup uses a lower-case name for a category stored as "Hardware", so the test
            // expects name lookup to ignore case and the stored category to have an ID above zero.
            cCategory objCategory = objCategories.GetCategoryPropertyByName("hardware");
            Assert.True(objCategory.CategoryID > 0);
            objCategory.Description = "Devices and cables";
            // Saving the category again after it has an ID is expected to edit it, and the new
            // description is checked after the reopen.
            objCategories.AddEditCategory(objCategory);

            cTypes objTypes = cCommonVariables.objCommonSettings.objTypes;
            objTypes.AddEditType(new cType { Type = "Printer", CategoryID = objCategory.CategoryID });
            Assert.True(objTypes.IsTypeExists("Printer", "Hardware"));
            // A type is found by its own name together with its category's name.
            cType objType = objTypes.GetTypePropertyByName("Printer", "Hardware");

            // The returned article carries the ID it was stored under; the input article is not
            // checked.
            cArticle objSaved = cCommonVariables.ObjDataLayer.AddEditArticle(NewArticle(objCategory.CategoryID, objType.TypeID), TestPlace.NewFolder(), false);
            Assert.True(objSaved.ArticleID > 0);

            // Read back through a new data layer, as the next start would.
            UseConnection(cConnectionInfo.DBConnectionType.MSAccessDatabase, cCommonFunctions.GetAccessConnectionString(strDb));
            // The category, type and article dictionaries are keyed by ID, so the IDs from the
            // first connection find the rows again.
            Assert.Equal("Devices and cables", cCommonVariables.ObjDataLayer.GetCategories()[objCategory.CategoryID].Description);
            Assert.Equal("Printer", cCommonVariables.ObjDataLayer.GetTypes()[objType.TypeID].Type);
            Assert.Equal("Printer offline", cCommonVariables.ObjDataLayer.GetArticles()[objSaved.ArticleID].Subject);

            // Deletion runs article, type, category, the reverse of the order they were created
            // in.
            Assert.True(cCommonVariables.ObjDataLayer.DeleteArticle(objSaved.ArticleID));
            Assert.True(cCommonVariables.ObjDataLayer.DeleteType(objType));
            Assert.True(cCommonVariables.ObjDataLayer.DeleteCategory(objCategory.CategoryID, objCategory.Category));
            Assert.False(cCommonVariables.ObjDataLayer.GetCategories().ContainsKey(objCategory.CategoryID));
        }

        [Fact]
        public void AnArticleIsAddedAndReadBackOnSharePointLists()
        {
            // The variable is set before the connection is made, so every list the test uses lives
            // in a fresh folder.
            Environment.SetEnvironmentVariable("SHAREPOINT_STUB_ROOT", TestPlace.NewFolder());
            UseConnection(cConnectionInfo.DBConnectionType.SharePoint, "http://localhost/sites/kbase");
            // Credentials are set after UseConnection because it creates a new connection-info
            // object without them.
            cCommonVariables.objCommonSettings.objConnectionInfo.DBUserName = "tester";
            cCommonVariables.objCommonSettings.objConnectionInfo.DBPassword = "secret";
            Assert.True(cCommonVariables.ObjDataLayer.Connect());
            // The lists must exist before the internal names can be read from them.
            Assert.True(cCommonVariables.ObjDataLayer.CreateSPList());
            // The lists' internal field names go into the settings, as the KBase settings keep them.
            cCommonVariables.ObjDataLayer.FillInterNameDictionaries();

            // On SharePoint the category and type are added through the data layer, and their
            // returned IDs are what the type and article refer to.
            cCategory objCategory = cCommonVariables.ObjDataLayer.AddEditCategory(new cCategory { Category = "Network" });
            cType objType = cCommonVariables.ObjDataLayer.AddEditType(new cType { Type = "VPN", CategoryID = objCategory.CategoryID });
            cArticle objSaved = cCommonVariables.ObjDataLayer.AddEditArticle(NewArticle(objCategory.CategoryID, objType.TypeID), TestPlace.NewFolder(), false);
            Assert.True(objSaved.ArticleID > 0);

            // The settings are kept because UseConnection replaces them and
            // FillInterNameDictionaries is not run again; the three internal-name dictionaries are
            // copied over by hand.
            cCommonSettings objKept = cCommonVariables.objCommonSettings;
            UseConnection(cConnectionInfo.DBConnectionType.SharePoint, "http://localhost/sites/kbase");
            cCommonVariables.objCommonSettings.objDicInternalArticleName = objKept.objDicInternalArticleName;
            cCommonVariables.objCommonSettings.objDicInternalCategoryName = objKept.objDicInternalCategoryName;
            cCommonVariables.objCommonSettings.objDicInternalTypeName = objKept.objDicInternalTypeName;
            cCommonVariables.objCommonSettings.objConnectionInfo.DBUserName = "tester";
            // Only the user name is set again before this connect; the password is not.
            Assert.True(cCommonVariables.ObjDataLayer.Connect());
            // SharePoint articles are read through the sync, a first sync taking them all.
            Dictionary<int, cArticle> objDicArticles = cCommonVariables.ObjDataLayer.GetLatestArticles(objCategory.CategoryID, objType.TypeID, DateTime.MinValue, true);
            // The result is keyed by article ID, so the ID from the first connection finds the
            // article.
            Assert.Equal("Printer offline", objDicArticles[objSaved.ArticleID].Subject);
        }
    }
}
