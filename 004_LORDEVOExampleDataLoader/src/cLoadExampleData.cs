/*
 * Fills the shared settings with example callers, caller categories, problem types, statuses and
 * responsibles parsed from text resources. GetUDTs creates objCommonSettings when it is missing
 * and then runs the five loaders in turn, and each loader expects that object to exist. Each
 * loader strips two characters when the text starts with '?', splits it into lines and skips empty
 * ones. It builds one object per line, splitting on tabs where a line has several fields, and adds
 * it to a dictionary unless its key is present. Each method catches its own exceptions, so a
 * failure stops only the rest of that loader's lines.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;

namespace LORDEVOExampleDataLoader
{
    class cLoadExampleData
    {
        #region Properties

        public string[] varQuestions;

        #endregion

        #region Methods

        /// <summary>
        ///  Procedure will load example callers, caller categories, problem types, statuses and responsibles into the settings.
        /// </summary>
        public void GetUDTs()
        {
            // As in every method here, a false result from LogAndCheck makes the method return
            // without touching the settings.
            if (!cCommonFunctions.LogAndCheck("GetUDTs", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                // The loaders use objCommonSettings directly, so it is created here when missing;
                // calling a loader on its own while settings is null throws, and the exception is
                // only logged.
                if (cCommonVariables.objCommonSettings == null)
                {
                    cCommonVariables.objCommonSettings = new cSettings();
                }

                // Each loader has its own try block, so one that fails on a malformed resource
                // line does not stop the loaders after it.
                GetCallersFromResources();
                GetCallerCategoriesFroResources();
                GetProblemTypesFromResources();
                GetStatusesFromResources();
                GetResponsiblesFromResources();
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }
        /// <summary>
        /// ⚫Purpose:  This procedure will insert example callers 
        /// </summary>
        public void GetCallersFromResources()
        {
            if (!cCommonFunctions.LogAndCheck("GetCallersFromResources", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                // Each line is read as six tab-separated fields: full name, email, telephone,
                // category, responsible and comment.
                var str = Properties.Resources.Callers;                
                var varArray = new string[6];
                var strFullKey = "";
                cCaller objCallers = null;
                                
                if (cCommonVariables.objCommonSettings.Callers == null)
                {
                    cCommonVariables.objCommonSettings.Callers = new cCallersList();
                }

                // removing UTF-8 encoding tags from the beggining of the file
                if (str.Substring(0, 1) == "?") // check if the file has that UTF-8 tag.
                {
                    // Two characters are dropped here. On an empty resource the Substring(0, 1)
                    // check already throws, and the catch leaves the caller list as it was.
                    str = str.Substring(2); // remove tag from beggining of file.
                }

                // Splitting on the characters of Environment.NewLine, which is \r\n on Windows,
                // splits on \r and on \n separately: "a\r\nb" gives "a", "" and "b", and the empty
                // middle element is skipped by the check below.
                string[] strResources = str.Split(Environment.NewLine.ToCharArray());

                for (int i = 0; i < strResources.Length; i++)
                {
                    
                    // DoEvents lets the window handle pending messages between lines so the UI
                    // keeps responding during the load.
                    Application.DoEvents();

                    var strSpl = strResources[i];

                    if (!string.IsNullOrEmpty(strSpl))
                    {
                        objCallers = new cCaller();

                        // A line with fewer than six fields makes one of the indexes below throw
                        // IndexOutOfRangeException; the catch then ends the whole loop, so the
                        // remaining lines are not loaded.
                        varArray = strSpl.Split("\t".ToCharArray());

                        if (varArray[0] != null)
                        {
                            // The first field, the full name, is the dictionary key.
                            strFullKey = varArray[0];
                            objCallers.FullName = varArray[0].ToString();
                        }

                        if (varArray[1] != null)
                        {
                            objCallers.Email = varArray[1].ToString();
                        }
                        if (varArray[2] != null)
                        {
                            objCallers.Telephone = varArray[2].ToString();
                        }

                        if (varArray[3] != null)
                        {
                            objCallers.Category = varArray[3].ToString();
                        }
                        
                        if (varArray[4] != null)
                        {
                            // A literal "..." in the responsible column means no responsible and
                            // is stored as an empty string.
                            if (varArray[4] != "...")
                            {
                                objCallers.Responsible = varArray[4].ToString();
                            }
                            else
                            {
                                objCallers.Responsible = "";
                            }
                        }

                        if (varArray[5] != null)
                        {
                            objCallers.Comment = varArray[5].ToString();
                        }

                        // Every example caller gets AutoEmail set to true, whatever the file says.
                        objCallers.AutoEmail = true;

                        // With duplicate names the first line's caller is kept and later lines
                        // with that name are dropped.
                        if (cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(strFullKey) == false)
                        {
                            cCommonVariables.objCommonSettings.Callers.DicList.Add(strFullKey, objCallers);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// ⚫Purpose:  This procedure will insert example callers categories
        /// </summary>
        public void GetCallerCategoriesFroResources()
        {
            if (!cCommonFunctions.LogAndCheck("GetCallerCategoriesFroResources", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                // Only the first tab field of each line is used, as both the category name and the
                // key; any further fields are ignored.
                var str = Properties.Resources.CallerCategories;
                var varArray = new string[6];
                var strFullKey = "";
                cCallerCategory objCallerCategory = null;

                if (cCommonVariables.objCommonSettings.objCallerCategory == null)
                {
                    cCommonVariables.objCommonSettings.objCallerCategory = new cCallerCategories();
                }

                // removing UTF-8 encoding tags from the beggining of the file
                if (str.Substring(0, 1) == "?") // check if the file has that UTF-8 tag.
                {
                    str = str.Substring(2); // remove tag from beggining of file.
                }
                string[] strResources = str.Split(Environment.NewLine.ToCharArray());

                for (int i = 0; i < strResources.Length; i++)
                {
                    
                    Application.DoEvents();

                    var strSpl = strResources[i];

                    if (!string.IsNullOrEmpty(strSpl))
                    {
                        varArray = strSpl.Split("\t".ToCharArray());
                        objCallerCategory = new cCallerCategory();                        

                        // The loop visits every field but acts only at b == 0; Split returns at
                        // least one element, so strFullKey is always set from the current line.
                        for (int b = 0; b <= varArray.Length - 1; b++)
                        {
                            Application.DoEvents();
                            if (b == 0)
                            {
                                strFullKey = varArray[0];
                                objCallerCategory.CallerCategory = strFullKey;
                            }
                        }

                        // A repeated category name keeps its first entry.
                        if (cCommonVariables.objCommonSettings.objCallerCategory.DicList.ContainsKey(strFullKey) == false)
                        {
                            cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(strFullKey, objCallerCategory);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// ⚫Purpose:  This procedure will insert example problem types
        /// </summary>
        public void GetProblemTypesFromResources()
        {
            if (!cCommonFunctions.LogAndCheck("GetProblemTypesFromResources", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                // Lines hold up to three tab fields: description (the key), category and default
                // minutes; the loop stops at the line's real field count, so absent trailing
                // fields are left unset instead of throwing.
                var str = Properties.Resources.Types;
                var varArray = new string[50];

                // One Random instance serves the whole load, so successive lines draw independent
                // minute values.
                var rand = new Random();
                var strFullKey = "";
                cProblemType objProblemType = null;
                if (cCommonVariables.objCommonSettings.objProblemTypes == null)
                {
                    cCommonVariables.objCommonSettings.objProblemTypes = new cProblemTypes();
                }
                                    
                // removing UTF-8 encoding tags from the beggining of the file
                if (str.Substring(0, 1) == "?") // check if the file has that UTF-8 tag.
                {
                    str = str.Substring(2); // remove tag from beggining of file.
                }

                string[] strResources = str.Split(Environment.NewLine.ToCharArray());

                for (int i = 0; i < strResources.Length; i++)
                {
                    Application.DoEvents();
                    var strSpl = strResources[i];

                    if (!string.IsNullOrEmpty(strSpl))
                    {
                        varArray = strSpl.Split("\t".ToCharArray());
                        objProblemType = new cProblemType();
                        for (int b = 0; b < varArray.Length; b++)
                        {
                            if (b == 0)
                            {
                                strFullKey = varArray[0];
                                objProblemType.ProblemDescription = strFullKey;
                            }
                            if (b == 1)
                            {
                                objProblemType.ProblemCategory = varArray[1].ToString();
                            }

                            if (b == 2)
                            {
                                // Convert.ToInt32 throws FormatException on non-numeric or empty
                                // text, and the catch then ends the load for all remaining lines.
                                objProblemType.DefaultMinutes = Convert.ToInt32(varArray[2]);
                            }                            
                        }

                        // A DefaultMinutes of zero, for example from a third field of "0", is
                        // replaced by a random value; Next(10, 60) returns 10 to 59 because the
                        // upper bound is exclusive.
                        if (objProblemType.DefaultMinutes == 0)
                        {
                            objProblemType.DefaultMinutes = rand.Next(10, 60);
                        }

                        // The first line with a given description wins.
                        if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(strFullKey) == false)
                        {
                            cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(strFullKey, objProblemType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// ⚫Purpose:  This procedure will insert example statuses into the statuses list
        /// </summary>
        public void GetStatusesFromResources()
        {
            if (!cCommonFunctions.LogAndCheck("GetStatusesFromResources", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                var objCC = new cColorCode();
                // Each non-empty line is a whole status name; these lines are not split on tabs.
                var insStatus = Properties.Resources.Status;

                // removing UTF-8 encoding tags from the beggining of the file
                if (insStatus.Substring(0, 1) == "?") // check if the file has that UTF-8 tag.
                {
                    insStatus = insStatus.Substring(2); // remove tag from beggining of file.
                }

                string[] varSplit1 = insStatus.Split(Environment.NewLine.ToCharArray());

                cStatus objStatuses = null;


                if (cCommonVariables.objCommonSettings.objStatuses == null)
                {
                    cCommonVariables.objCommonSettings.objStatuses = new cStatuses();
                }

                // intLogNr counts non-empty lines that are reached, so blank lines leave no gap in
                // Sequence, but a duplicate name still advances it: "Open", "Open", "Closed"
                // stores Closed with Sequence 3.
                int intLogNr = 0;

                for (int i = 0; i < varSplit1.GetUpperBound(0); i++)
                {
                    Application.DoEvents();
                    var varLineInFile = varSplit1[i];

                    if (!string.IsNullOrEmpty(varLineInFile))
                    {
                        intLogNr = intLogNr + 1;

                        //flush statuses to cStatuses
                        objStatuses = new cStatus();
                        objStatuses.Status = varLineInFile;
                        objStatuses.Sequence = intLogNr;
                        // A color is fetched from the one cColorCode instance for each status,
                        // including lines later dropped as duplicates.
                        objStatuses.ColorCode = objCC.GetRGBofTopColors();

                        // A repeated status name keeps its first Sequence and color.
                        if (cCommonVariables.objCommonSettings.objStatuses.DicList.ContainsKey(varLineInFile) == false)
                        {
                            cCommonVariables.objCommonSettings.objStatuses.DicList.Add(varLineInFile, objStatuses);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>
        /// ⚫Purpose:  This procedure will insert example responsibles into the responsibles list
        /// </summary>
        public void GetResponsiblesFromResources()
        {
            if (!cCommonFunctions.LogAndCheck("GetResponsiblesFromResources", "LORDEVOExampleDataLoader.cLoadExampleData", "", "")) return;
            try
            {
                var varArray = new string[6];
                var strFullKey = "";
                cResponsible objResponsibles = null;
                // Lines hold the full name (the key), email and rate as tab-separated fields.
                var str = Properties.Resources.Responsibles;

                // removing UTF-8 encoding tags from the beggining of the file
                if (str.Substring(0, 1) == "?") // check if the file has that UTF-8 tag.
                {
                    str = str.Substring(2); // remove tag from beggining of file.
                }

                string[] strResources = str.Split(Environment.NewLine.ToCharArray());

                if (cCommonVariables.objCommonSettings.Responsibles == null)
                {
                    cCommonVariables.objCommonSettings.Responsibles = new cResponsibles();
                }

                for (int i = 0; i < strResources.Length; i++)
                {
                    Application.DoEvents();
                    var strSpl = strResources[i];

                    if (!string.IsNullOrEmpty(strSpl))
                    {
                        varArray = strSpl.Split("\t".ToCharArray());
                        objResponsibles = new cResponsible();

                        for (int b = 0; b < varArray.Length; b++)
                        {
                            Application.DoEvents();
                            if (b == 0)
                            {
                                strFullKey = varArray[0];
                                objResponsibles.FullName = strFullKey;
                            }
                            if (b == 1)
                            {
                                objResponsibles.Email = varArray[1].ToString();
                            }

                            if (b == 2)
                            {
                                // Convert.ToDecimal parses with the current culture, so a rate
                                // such as "12.5" may read differently where the comma is the
                                // decimal separator; unparseable text throws and ends the load
                                // through the catch.
                                objResponsibles.Rate = Convert.ToDecimal(varArray[2]);
                            }
                        }

                        // The first line with a given full name wins.
                        if (cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey(strFullKey) == false)
                        {
                            cCommonVariables.objCommonSettings.Responsibles.DicList.Add(strFullKey, objResponsibles);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var objErr = new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

    }

}
