/*
 * Two helpers over the shared settings: RefreshSettigs reloads the problem type, caller,
 * responsible and status lists from the database, and IsExampleDataExist reports whether any
 * settings list already holds entries. Both check LogAndCheck first and hand exceptions to
 * cErrorHandling instead of rethrowing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;

namespace LORDEVOExampleDataLoader
{
    public class cMain
    {
        public void RefreshSettigs()
        {
            if (!cCommonFunctions.LogAndCheck("RefreshSettigs", "LORDEVOExampleDataLoader.cMain", "", "")) return;
            // All four refreshes share this try block, so one that throws leaves the lists after
            // it unrefreshed.
            try
            {
                //call routines that shuold get data from database
                cCommonVariables.objCommonSettings.objProblemTypes.FromDatabase();
                cCommonVariables.objCommonSettings.Callers.FromDatabase();
                cCommonVariables.objCommonSettings.Responsibles.FromDatabase();
                cCommonVariables.objCommonSettings.objStatuses.FromDatabase();
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// Returns true when at least one checked list has entries, and false when LogAndCheck
        /// fails or settings is null. It also returns false when any checked list or its DicList is
        /// null, because that access throws into the catch.
        /// </summary>
        public bool IsExampleDataExist()
        {
            if (!cCommonFunctions.LogAndCheck("IsExampleDataExist", "LORDEVOExampleDataLoader.cMain", "", "")) return false;

            try
            {
                // do checks if data exist in the loaded settings
                var blnDataExist = false;

                if (cCommonVariables.objCommonSettings != null)
                {
                    if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count > 0) { blnDataExist = true; }                       
                    if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.Count > 0) { blnDataExist = true; }                        
                    if (cCommonVariables.objCommonSettings.Callers.DicList.Count > 0) { blnDataExist = true; }     
                    // EmailFolders counts as data only above one entry, so a single folder alone
                    // does not make this true.
                    if (cCommonVariables.objCommonSettings.EmailFolders.DicList.Count > 1) { blnDataExist = true; }                       
                    if (cCommonVariables.objCommonSettings.Responsibles.DicList.Count > 0) { blnDataExist = true; }                      
                    if (cCommonVariables.objCommonSettings.objStatuses.DicList.Count > 0) { blnDataExist = true; }                      
                    if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count > 0) { blnDataExist = true; }                      
                }
                return blnDataExist;
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }


    }
}
