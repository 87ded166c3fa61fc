/*
 * Tests bs365 helpers directly, without Outlook. The SQL quoting and date-literal helpers build
 * statements that run against a fresh Access file. Alias names of the connection-type enum compare
 * equal. A master connection string converts to one for a named database. A phrase that the
 * language pack lacks reads as its own key.
 */
using System;
using System.Data;
using System.IO;
using bs365;
using Xunit;

namespace LORDEVO.Tests.bs365Tests
{
    /// <summary>The rules bs365's core helpers carry for the jobs.</summary>
    public class CoreRulesTests
    {
        [Fact]
        public void SqlTextHelpersRunOnTheAccessDatabase()
        {
            // A name with a quote and a date literal, as the parts build their SQL, find the row again.
            string strDb = Path.Combine(TestPlace.NewFolder(), "core.mdb");
            cDataBaseCommands objDb = new cDataBaseCommands(cCommonFunctions.GetAccessConnectionString(strDb));
            DateTime dteWhen = new DateTime(2026, 3, 14, 9, 26, 53);
            // Both statements are expected to return 0 from ExecuteCommand here; any other value
            // fails the test before the query runs.
            Assert.Equal(0, objDb.ExecuteCommand("CREATE TABLE tblCallers (ID COUNTER PRIMARY KEY, CallerName TEXT(255), Created DATETIME)"));
            // The helper escapes the quote inside the name, so it cannot end the SQL literal
            // early.
            Assert.Equal(0, objDb.ExecuteCommand("INSERT INTO tblCallers (CallerName, Created) VALUES ('" +
                cCommonFunctions.GetSafeDBInsertCommand("O'Brien") + "', " + cCommonFunctions.GetAccessDateFormat(dteWhen) + ")"));
            // The lower-case name and the same date literal find the stored row; the date matches
            // to the second.
            DataTable objTable = objDb.GetDataTable("SELECT CallerName FROM tblCallers WHERE Created = " +
                cCommonFunctions.GetAccessDateFormat(dteWhen) + " AND CallerName = '" + cCommonFunctions.GetSafeDBInsertCommand("o'brien") + "'");
            // The stored value keeps its original case and its single quote.
            Assert.Equal("O'Brien", objTable.Rows[0][0]);
            // For the SQL-text form, the helper quotes the date and writes it as year-month-day
            // and hours-minutes-seconds.
            Assert.Equal("'2026-03-14 09:26:53'", cCommonFunctions.GetSQLDateFormat(dteWhen));
        }

        [Fact]
        public void ConnectionNamesMeetAndMasterConnectionNamesTheDatabase()
        {
            // Enum names that compare equal are aliases of one value; the last check shows that
            // different types stay apart.
            Assert.Equal(cConnectionInfo.DBConnectionType.Access, cConnectionInfo.DBConnectionType.MSAccess);
            Assert.Equal(cConnectionInfo.DBConnectionType.OleDb, cConnectionInfo.DBConnectionType.dbtAccess);
            Assert.Equal(cConnectionInfo.DBConnectionType.SQLServer, cConnectionInfo.DBConnectionType.sqlType);
            Assert.Equal(cConnectionInfo.DBConnectionType.MSSharePoint, cConnectionInfo.DBConnectionType.SharePoint);
            Assert.NotEqual(cConnectionInfo.DBConnectionType.Access, cConnectionInfo.DBConnectionType.SQLServer);
            // The master catalog in the connection string is replaced by the given database name.
            string strConnection = cCommonFunctions.ConvertMasterConnectionToDatabaseConnection(
                "Data Source=.\\SQLEXPRESS;Initial Catalog=master;Integrated Security=True", "FolderHelpDesk");
            Assert.Contains("Initial Catalog=FolderHelpDesk", strConnection);
            Assert.DoesNotContain("master", strConnection);
        }

        [Fact]
        public void APhraseThePackLacksReadsAsItsKey()
        {
            clsMultiLang objLang = new clsMultiLang("");
            objLang.subReadPhrases(objLang.fncGetlocalLanguage());
            // A missing phrase reads as its key, instead of failing or coming back empty.
            Assert.Equal("LNGSAVE", objLang.Phrases["LNGSAVE"].LangPhrase);
        }
    }
}
