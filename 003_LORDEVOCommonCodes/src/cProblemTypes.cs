/*
 * Keeps a set of problem types keyed by description and moves them between delimited text, a combo
 * box and the shared data layer. cProblemType.FromString parses one row, and
 * cProblemTypes.FromString splits text into rows and fills DicList; FromDatabase instead passes
 * this instance to cCommonVariables.objDataLayer. ToDatabase loads the stored set into a second
 * instance, then adds, updates or deletes stored rows so that the store matches DicList. The
 * lookups, the random pick and the combo fill all read DicList. Each public method returns early
 * with nothing, "", null or false when cCommonFunctions.LogAndCheck returns false, and it hands
 * any exception to cErrorHandling instead of rethrowing.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using bs365;


namespace LORDEVOCommonCodes
{
    /// <summary>
    /// One problem type. FromString never sets ID, so ID stays 0 until the data layer or a caller
    /// assigns it.
    /// </summary>
    public class cProblemType
    {

        public string ProblemDescription { get; set; }
        public string ProblemCategory { get; set; }
        public int DefaultMinutes { get; set; }
        public int ID { get; set;}
        public string ColorCode { get; set; }

        
        /// <summary>
        /// The row uses @~@ as its separator if that text appears anywhere in it, and ';'
        /// otherwise. Fields 0, 1, 3 and 4 become description, category, minutes and color, and
        /// field 2 is not read. For example, "Printer jam;Hardware;x;15;red" gives DefaultMinutes
        /// 15 and ColorCode "red".
        /// </summary>
        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "LORDEVOCommonCodes.cProblemType"))  return;
            try
            {
                string[] vals;
                if (StringToParse.Contains("@~@"))
                    vals = System.Text.RegularExpressions.Regex.Split(StringToParse, "@~@");
                else
                    vals = System.Text.RegularExpressions.Regex.Split(StringToParse, ";");

                // A row with only two or three fields sets description and category, and then the
                // read of index 3 throws and is caught. A single-field row sets nothing.
                if (vals.Length > 1)
                {
                    this.ProblemDescription = vals[0];
                    this.ProblemCategory = vals[1];
                    // Convert.ToInt32 throws on non-numeric text, which goes to the catch after
                    // description and category have already been assigned.
                    this.DefaultMinutes = Convert.ToInt32(vals[3]);
                    if (vals.Length > 4)
                        this.ColorCode = vals[4];
                }
            }
            catch (Exception ex)
            {
                // StackTrace(1, true) skips this method's own frame, so the trace starts at the
                // caller and includes file and line data where it is available.
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
    }

    public class cProblemTypes
    {
        /// <summary>
        /// Keyed by ProblemDescription with the default case-sensitive comparer. FromString and the
        /// lookups in ToDatabase both use the description as the key.
        /// </summary>
        public Dictionary<string, cProblemType> DicList { get; set; }


        /// <summary>
        /// Holds the last blank placeholder returned by GetProblemFromID when no ID matched.
        /// </summary>
        private cProblemType objProblem = new cProblemType();
        public cProblemTypes()
        {
            DicList = new Dictionary<string, cProblemType>();
        }

        /// <summary>
        /// Joins the distinct, non-empty descriptions with '*' in dictionary enumeration order. For
        /// example, descriptions A, empty and B give "A*B", and an empty list gives "".
        /// </summary>
        public string GetProblemTypes()
        {
            if (!cCommonFunctions.LogAndCheck("GetProblemTypes", "PFHDCommonCodes.cProblemTypes")) return "";
            try
            {
                string str;
                string strAll = "";
                // ListUsed keeps each description text only once, even if two entries carry the
                // same ProblemDescription value.
                Dictionary<string, string> ListUsed = new Dictionary<string, string>();
                foreach (KeyValuePair<string, cProblemType> objNo in DicList)
                {
                    str = objNo.Value.ProblemDescription;
                    if (!String.IsNullOrEmpty(str))
                    {
                        if (!ListUsed.ContainsKey(str))
                        {
                            ListUsed[str] = str;
                            if (string.IsNullOrEmpty(strAll))
                                strAll = str;
                            else
                                strAll += "*" + str;
                        }
                    }
                }

                return strAll;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return "";

            }

        
        }

        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "PFHDCommonCodes.cProblemTypes")) return;
            // DicList is replaced before parsing starts. A null StringToParse throws at Split and
            // is caught, which leaves DicList empty rather than keeping its earlier entries.
            DicList = new Dictionary<string, cProblemType>();
            try
            {
                cProblemType objT;
                // Each character of Environment.NewLine splits on its own, so a CR LF pair
                // produces an empty element between rows, and the empty check below skips it.
                string[] allRows = StringToParse.Split(Environment.NewLine.ToCharArray());
                // Every split element is parsed, so a final row without a trailing line break
                // is kept.
                for (int i = 0; i <= allRows.GetUpperBound(0); i++)
                {
                    if (!String.IsNullOrEmpty(allRows[i]))
                    {
                        objT = new cProblemType();
                        objT.FromString(allRows[i]);
                        // A row that failed to parse may leave ProblemDescription null; such rows
                        // are skipped. For duplicate descriptions the first row wins.
                        if (objT.ProblemDescription != null && !DicList.ContainsKey(objT.ProblemDescription))
                            DicList.Add(objT.ProblemDescription, objT);
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);

            }
        }

        /// <summary>
        /// Serializes all entries to JSON and passes that text to
        /// cCommonFunctions.AddToComboBoxOrList. fld.Name is ProblemDescription when useDescription
        /// is true and ProblemCategory otherwise.
        /// </summary>
        public void AddToComboOrList(ComboBox cmbCombo, bool useDescription)
        {
            if (!cCommonFunctions.LogAndCheck("AddToComboOrList", "PFHDCommonCodes.cProblemTypes")) return;
            try
            {
                string strRows = "";
                JavaScriptSerializer js = new JavaScriptSerializer();
                strRows = js.Serialize(this.DicList.Values);

                cFieldNameProperties fld = new cFieldNameProperties();
                if (useDescription) fld.Name = "ProblemDescription";
                else fld.Name = "ProblemCategory";
                cCommonFunctions.AddToComboBoxOrList(cmbCombo, strRows, "", fld, true);

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Looks up the description as an exact, case-sensitive key, and an unknown key gives "". A
        /// null category throws at ToString, and the catch also returns "".
        /// </summary>
        public string GetProblemCategory(string strProblemType)
        {
            if (!cCommonFunctions.LogAndCheck("GetProblemCategory", "PFHDCommonCodes.cProblemTypes")) return "";
            try
            {
                if (this.DicList.ContainsKey(strProblemType))
                    return this.DicList[strProblemType].ProblemCategory.ToString();

                return "";

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return "";
            }

        }



        /// <summary>
        /// Returns the first entry in enumeration order whose ID equals intID. If nothing matches,
        /// or the list is null or empty, it returns a new blank cProblemType with ID 0, which is
        /// also stored in objProblem, so the result is non-null unless an exception occurred.
        /// </summary>
        public cProblemType GetProblemFromID(int intID)
        {
            if (!cCommonFunctions.LogAndCheck("GetProblemFromID", "PFHDCommonCodes.cProblemTypes")) return null;
            try
            {
                if (this.DicList != null)
                {
                    if (this.DicList.Count > 0)
                    {
                        foreach (KeyValuePair<string, cProblemType> cProblem in this.DicList)
                        {
                            if (cProblem.Value.ID == intID)
                                return cProblem.Value;
                        }
                    }
                }
                return objProblem = new cProblemType();
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }

        }




        /// <summary>
        /// Matches stored problem types to DicList by description text, case-sensitively. A renamed
        /// description therefore becomes an insert of the new name plus a delete of the old row's
        /// ID.
        /// </summary>
        public void ToDatabase()
        {
            cProblemTypes ExistingRecords = new cProblemTypes();
            cProblemType objProblemIn = null;
            cProblemType objProblemOut = null;
            JavaScriptSerializer js = new JavaScriptSerializer();

            if (!cCommonFunctions.LogAndCheck("ToDatabase", "PFHDCommonCodes.cProblemTypes")) return;

            try
            {
                // ExistingRecords is a separate instance, so reading the store leaves this DicList
                // untouched.
                ExistingRecords.FromDatabase();
                if (this.DicList != null)
                {
                    foreach (KeyValuePair<string, cProblemType> cProblem in this.DicList)
                    {
                        objProblemIn = this.DicList[cProblem.Value.ProblemDescription];
                        if (ExistingRecords.DicList.ContainsKey(objProblemIn.ProblemDescription))
                        {
                            // When there is no data layer, every update, insert and delete is
                            // skipped without any error.
                            if (cCommonVariables.objDataLayer != null)
                            {
                                // The JSON comparison covers every public property, including ID,
                                // so a write happens only when some value differs. For example,
                                // equal records except for minutes 15 against 30 trigger
                                // AddEditProblemType with the local object.
                                string Strings1 = js.Serialize(ExistingRecords.DicList[objProblemIn.ProblemDescription]);
                                string Strings2 = js.Serialize(objProblemIn);

                                if (Strings2 != Strings1)
                                    cCommonVariables.objDataLayer.AddEditProblemType(objProblemIn);
                            }
                        }
                        else
                        {
                            // New entries are sent as a copy whose ID is 0, so the local object's
                            // ID is not passed along.
                            objProblemOut = new cProblemType();
                            objProblemOut.ProblemDescription = objProblemIn.ProblemDescription;
                            objProblemOut.ID = 0;
                            objProblemOut.ProblemCategory = objProblemIn.ProblemCategory;
                            objProblemOut.DefaultMinutes = objProblemIn.DefaultMinutes;
                            objProblemOut.ColorCode = objProblemIn.ColorCode;
                            if (cCommonVariables.objDataLayer != null)
                                cCommonVariables.objDataLayer.AddEditProblemType(objProblemOut);
                        }
                    }

                    // Deletes run only after all adds and updates. Each stored entry whose
                    // description is missing from DicList is deleted by its stored ID.
                    if (ExistingRecords.DicList != null)
                    {
                        foreach (string strKey in ExistingRecords.DicList.Keys)
                        {
                            objProblemIn = ExistingRecords.DicList[strKey];
                            if (!this.DicList.ContainsKey(objProblemIn.ProblemDescription))
                            {
                                if (cCommonVariables.objDataLayer != null)
                                    cCommonVariables.objDataLayer.DeleteProblemType(objProblemIn.ID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }


        /// <summary>
        /// Passes this instance to the data layer's GetProblemType. When no data layer is set,
        /// DicList keeps its current contents.
        /// </summary>
        public void FromDatabase()
        {
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "PFHDCommonCodes.cProblemTypes")) return;

            try
            {
                if (cCommonVariables.objDataLayer != null)
                    cCommonVariables.objDataLayer.GetProblemType(this);

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Next(0, Count) excludes Count, so with three entries i is 0, 1 or 2, and
        /// ElementAtOrDefault walks the enumeration to that position. A null or empty list returns
        /// a new blank cProblemType.
        /// </summary>
        public cProblemType RandomProblemType()
        {
            if (!cCommonFunctions.LogAndCheck("andomProblemType", "PFHDCommonCodes.cProblemTypes")) return null;
            try
            {
                cProblemType obj = new cProblemType();

                Random r = new Random();
                int i = 0;
                if (this.DicList != null)
                {
                    if (this.DicList.Count > 0)
                    {
                        i = r.Next(0, this.DicList.Count);
                        if (i < 0) i = 0;
                        obj = this.DicList.ElementAtOrDefault(i).Value;
                    }
                }
                return obj;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }
        }

        /// <summary>
        /// Compares against every key case-insensitively by lowering both sides, unlike the
        /// exact-key lookup in GetProblemCategory. A null ProblemType throws, and the catch returns
        /// false.
        /// </summary>
        public Boolean IsProblemTypeExist(string ProblemType)
        {
            if (!cCommonFunctions.LogAndCheck("IsProblemTypeExist", "LORDEVOCommonCodes.cProblemTypes")) return false;
            try
            {
                foreach (KeyValuePair<string, cProblemType> objp in this.DicList)
                {
                    if (ProblemType.ToLower() == objp.Key.ToLower())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return false;
            }
        }


    }
}
