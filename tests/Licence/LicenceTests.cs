/*
 * Tests the trial and licence status. AsNewProduct runs each check under a product registry name
 * of its own and then deletes that name's key under the current user, so the machine's record
 * starts empty and is gone after. The first test runs SetupRegistration against a new help desk
 * and Outlook folder and reads the first-start date kept in a hidden item of the root folder. The
 * second gives dates straight to GetRegStatus. The third checks a made-up key.
 */
using System;
using System.Globalization;
using bs365;
using LORDEVO.Tests.Common;
using LORDEVOCommonCodes;
using Microsoft.Win32;
using Xunit;

namespace LORDEVO.Tests.Licence
{
    /// <summary>S15: trial from the first start, expiry, and the key check.</summary>
    [Collection("Outlook")]
    public class LicenceTests
    {
        /// <summary>Runs a check under a product name of its own, so this machine's record of it is new and is removed after.</summary>
        static void AsNewProduct(Action objCheck)
        {
            // The "N" format gives the GUID as 32 hex digits without hyphens, so every run gets a
            // new product name.
            string strProduct = "LORDEVOTest" + Guid.NewGuid().ToString("N");
            cCommonFunctions.strProductRegistryName = strProduct;
            try
            {
                objCheck();
            }
            finally
            {
                // The name is cleared first, and the local copy is used to delete the key; passing
                // false means no exception is thrown if the key was never created.
                cCommonFunctions.strProductRegistryName = "";
                Registry.CurrentUser.DeleteSubKeyTree(cCommonFunctions.strMakerRegistryPath + "\\" + strProduct, false);
            }
        }

        /// <summary>
        /// Reads the stored client date-time property from the root folder's settings item; it is
        /// an empty string before a first start, as the next test asserts.
        /// </summary>
        static string RecordedDate()
        {
            return new cRedemption().GetPropertyFromOutlookHiddenField(cCommonVariables.oufRoot.EntryID, "PFHelpDesk Settings object", "IPM.Note.CB.Config", "LORDEVO13ClientDateTime", cCommonVariables.oufRoot.StoreID);
        }

        [Fact]
        public void ANewInstallationReadsTrialAndRecordsToday()
        {
            AsNewProduct(() =>
            {
                HelpDeskPlace.NewHelpDesk();
                HelpDeskPlace.NewOutlookFolder();
                Assert.Equal("", RecordedDate());
                cSettings objSettings = cCommonVariables.objCommonSettings;
                objSettings.SetupRegistration(false);
                Assert.Equal(cCommonFunctions.RegStatus.Trial, objSettings.RegistgrationStatus);
                string strRecorded = RecordedDate();
                // Only the prefix is compared, a UTC date in invariant yyyy-MM-dd, so the time
                // part written after it does not matter.
                Assert.StartsWith(DateTime.UtcNow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), strRecorded);

                // The next start keeps the first start's date.
                objSettings.SetupRegistration(false);
                Assert.Equal(cCommonFunctions.RegStatus.Trial, objSettings.RegistgrationStatus);
                // A second SetupRegistration call must leave the recorded value unchanged.
                Assert.Equal(strRecorded, RecordedDate());
            });
        }

        [Fact]
        public void ATrialPastItsYearOrWithAnUnreadableDateReadsExpired()
        {
            // The status decision SetupRegistration takes from the date in the hidden item.
            AsNewProduct(() =>
            {
                cCommonVariables.setLangObject();
                string strElevenMonths = DateTime.UtcNow.AddMonths(-11).ToString(cRegistration.strDateFormat, CultureInfo.InvariantCulture);
                string strOverAYear = DateTime.UtcNow.AddYears(-1).AddDays(-1).ToString(cRegistration.strDateFormat, CultureInfo.InvariantCulture);
                // A start after today is not a trial.
                cRegistration objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                // A fresh cRegistration is made for each call, so Clientdatetime and StatusMessage
                // can be read for that call alone.
                Assert.Equal(cCommonFunctions.RegStatus.Expired, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", "2099-01-01", false)));

                objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                Assert.Equal(cCommonFunctions.RegStatus.Trial, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", strElevenMonths, false)));

                objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                Assert.Equal(cCommonFunctions.RegStatus.Expired, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", strOverAYear, false)));
                // The expired start date is handed back, and the status message is the text given
                // to the constructor.
                Assert.Equal(strOverAYear, objReg.Clientdatetime);
                Assert.Equal(cCommonVariables.objLang.LNGONEYEAROLD, objReg.StatusMessage);

                // A cleared hidden item does not start a new trial: this machine kept the first date.
                objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                // This and the next check rely on the over-a-year call above having run under the
                // same product name; moved before it, they would test nothing about the kept date.
                Assert.Equal(cCommonFunctions.RegStatus.Expired, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", "", false)));

                // Nor does a later date written into it: the earliest start known is handed back.
                objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                Assert.Equal(cCommonFunctions.RegStatus.Expired, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", DateTime.UtcNow.ToString(cRegistration.strDateFormat, CultureInfo.InvariantCulture), false)));
                // Given today's date, the earlier over-a-year date is still handed back.
                Assert.Equal(strOverAYear, objReg.Clientdatetime);

                objReg = new cRegistration(cCommonVariables.objLang.LNGONEYEAROLD);
                // Text that is not a date reads as expired.
                Assert.Equal(cCommonFunctions.RegStatus.Expired, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus("", "", "not a date", false)));
            });
        }

        [Fact]
        public void AKeyIsRefusedByTheLicenceServer()
        {
            AsNewProduct(() =>
            {
                const string strKey = "XXX-0000-0000-0000-0000-0000";
                // The validation client is expected to refuse the key for this product name.
                Assert.Equal(cValidationClient.KeyCheckResult.Refused, new cValidationClient().ValidateKey("LORDEVO", strKey, "owner@example.org", cCommonFunctions.strProductRegistryName));
                cRegistration objReg = new cRegistration("");
                // GetRegStatus with that key and true as its last argument must not give the
                // licensed status.
                Assert.NotEqual(cCommonFunctions.RegStatus.licensed, cCommonFunctions.RegStatusStringtoObject(objReg.GetRegStatus(strKey, "owner@example.org", "", true)));
            });
        }
    }
}
