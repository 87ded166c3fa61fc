/*
 * Keeps a set of responsibles keyed by full name and moves them between delimited text, a combo
 * box and the shared data layer. cResponsible.FromString parses one row, cResponsibles.FromString
 * splits text into rows and fills DicList, and FromDatabase passes this instance to
 * cCommonVariables.objDataLayer.GetResponsibles. ToDatabase loads the stored set into a second
 * instance, then adds, updates or deletes stored rows so that the store matches DicList. The
 * lookups by ID or name, the random pick and the combo fill all read DicList, and every public
 * method returns early when cCommonFunctions.LogAndCheck returns false and hands any exception to
 * cErrorHandling.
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
    /// One responsible person. FromString never sets ID, so ID stays 0 until the data layer or a
    /// caller assigns it.
    /// </summary>
    public class cResponsible
    {

        public int ID { get; set; }
        public string FullName { get; set; }
        public decimal Rate { get; set; }
        public string Email { get; set; }
        public string ColorCode { get; set; }

        /// <summary>
        /// Uses @~@ as the separator if it appears anywhere in the row, and ';' otherwise. Fields
        /// 0, 1, 3 and 4 become FullName, Email, Rate and ColorCode, and field 2 is not read.
        /// Convert.ToDecimal parses with the current culture, so "12,5" and "12.5" give different
        /// results depending on the locale.
        /// </summary>
        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "LORDEVOCommonCodes.cResponsible")) return;
            try
            {
                string[] vals;
                if (StringToParse.Contains("@~@"))
                    vals = System.Text.RegularExpressions.Regex.Split(StringToParse, "@~@");
                else
                    vals = System.Text.RegularExpressions.Regex.Split(StringToParse, ";");

                // A row with two or three fields sets FullName and Email, then the read of index 3
                // throws and is caught.
                if (vals.Length > 1)
                {
                    this.FullName = vals[0];
                    this.Email = vals[1];
                    this.Rate = Convert.ToDecimal(vals[3]);
                    if (vals.Length > 4) this.ColorCode = vals[4];
                }
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
    }

    public class cResponsibles
    {
        /// <summary>
        /// Keyed by FullName with the default case-sensitive comparer, and ToDatabase looks entries
        /// up by that name.
        /// </summary>
        public Dictionary<string, cResponsible> DicList { get; set; }

        public cResponsibles()
        {
            DicList = new Dictionary<string, cResponsible>();
        }


        /// <summary>
        /// Every split element is parsed, so a final row without a trailing line break is kept.
        /// Duplicate names keep the first row, and a row without a name is skipped.
        /// </summary>
        public void FromString(string StringToParse)
        {
            if (!cCommonFunctions.LogAndCheck("FromString", "PFHDCommonCodes.cProjects")) return;
            // A null StringToParse throws at Split and is caught, which leaves DicList empty
            // rather than keeping its earlier entries.
            DicList = new Dictionary<string, cResponsible>();
            try
            {
                cResponsible objT;
                // Each newline character splits on its own, and the empty elements that CR LF
                // pairs produce are skipped by the check below.
                string[] allRows = StringToParse.Split(Environment.NewLine.ToCharArray());
                for (int i = 0; i <= allRows.GetUpperBound(0); i++)
                {
                    if (!String.IsNullOrEmpty(allRows[i]))
                    {
                        objT = new cResponsible();
                        objT.FromString(allRows[i]);
                        if (objT.FullName != null && !DicList.ContainsKey(objT.FullName))
                            DicList.Add(objT.FullName, objT);
                    }
                }

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);

            }
        }


        public void FromDatabase()
        {
            if (!cCommonFunctions.LogAndCheck("FromDatabase", "LORDEVOCommonCodes.cResponsibles")) return;

            try
            {
                // The call is made without checking objDataLayer. A null data layer throws here,
                // and the catch hands the exception to cErrorHandling.
                cCommonVariables.objDataLayer.GetResponsibles(this);

            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        

        /// <summary>
        /// Matches stored responsibles to DicList by full name, case-sensitively. Differing records
        /// are updated with the local object, unknown names are inserted as a copy, and stored
        /// names missing locally are deleted by their stored ID after all adds and updates. A
        /// renamed person therefore becomes one insert plus one delete.
        /// </summary>
        public void ToDatabase()
        {
            cResponsibles ExistingRecords = new cResponsibles();
            cResponsible objResponsibleIn  = null;
            cResponsible objResponsibleOut = null;

            if (!cCommonFunctions.LogAndCheck("ToDatabase", "LORDEVOCommonCodes.cResponsibles")) return;

            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                ExistingRecords.FromDatabase();

                if (this.DicList != null)
                {
                    foreach (KeyValuePair<string, cResponsible> cResponsible in this.DicList)
                    {
                        objResponsibleIn = this.DicList[cResponsible.Value.FullName];

                        if (ExistingRecords.DicList.ContainsKey(objResponsibleIn.FullName))
                        {
                            if (cCommonVariables.objDataLayer != null)
                            {
                                // The JSON covers ID, FullName, Rate, Email and ColorCode. For
                                // example, a rate of 40 stored against 45 locally triggers
                                // AddEditResponsible, while identical records cause no write.
                                string Strings1 = js.Serialize(ExistingRecords.DicList[objResponsibleIn.FullName]);
                                string Strings2 = js.Serialize(objResponsibleIn);

                                if (Strings2 != Strings1)
                                    cCommonVariables.objDataLayer.AddEditResponsible(objResponsibleIn);
                            }
                        }
                        else
                        {
                            // The copy keeps ID at its default of 0, so the local ID is not sent.
                            objResponsibleOut = new cResponsible();
                            objResponsibleOut.FullName = objResponsibleIn.FullName;
                            objResponsibleOut.Rate = objResponsibleIn.Rate;
                            objResponsibleOut.Email = objResponsibleIn.Email;
                            objResponsibleOut.ColorCode = objResponsibleIn.ColorCode;

                            if (cCommonVariables.objDataLayer != null)
                                cCommonVariables.objDataLayer.AddEditResponsible(objResponsibleOut);
                        }
                    }

                    if (ExistingRecords.DicList != null)
                    {
                        foreach (string strKey in ExistingRecords.DicList.Keys)
                        {
                            objResponsibleIn = ExistingRecords.DicList[strKey];
                            if (!this.DicList.ContainsKey(objResponsibleIn.FullName))
                            {
                                if (cCommonVariables.objDataLayer != null)
                                    cCommonVariables.objDataLayer.DeleteResponsible(objResponsibleIn.ID);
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
        /// Next(0, Count) excludes Count, so with two entries i is 0 or 1. An empty list returns a
        /// placeholder with a sample name and email and a rate of 0, and a null DicList throws,
        /// after which the catch returns a blank cResponsible. Only a false LogAndCheck returns
        /// null.
        /// </summary>
        public cResponsible RandomResponsible()
        {
            cResponsible objResponsible = new cResponsible();
            Random rr;
            int i;

            if (!cCommonFunctions.LogAndCheck("RandomResponsible", "LORDEVOCommonCodes.cResponsibles")) return null;

            
            try
            {
                rr = new Random();

                if (this.DicList.Count > 0)
                {
                    i = rr.Next(0, this.DicList.Count);
                    if (i < 0) i = 0;
                    objResponsible = this.DicList.ElementAtOrDefault(i).Value;
                }
                else
                {

                    objResponsible.Email = "test@helpdesk.example";
                    objResponsible.FullName = "Sample Person";
                    objResponsible.Rate = 0;
                }

                return objResponsible;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return objResponsible = new cResponsible();
            }
        }


        /// <summary>
        /// An intID of 0 or less skips the scan and returns a blank cResponsible. Otherwise the
        /// method returns the first entry with that ID, or a blank one if none matches, and only a
        /// caught exception returns null.
        /// </summary>
        public cResponsible GetResponsibleFromID(int intID)
        {
            if (!cCommonFunctions.LogAndCheck("GetResponsibleFromID", "LORDEVOCommonCodes.cResponsibles")) return null;
            try {
                cResponsible objR = new cResponsible();
                if (intID > 0)
                {
                    foreach (cResponsible cR in this.DicList.Values)
                    {
                        if (cR.ID == intID)
                        {
                            objR = cR;
                            break;
                        }
                    }
                }
                return objR;
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
                return null;
            }
        
        }

        /// <summary>
        /// Serializes all entries to JSON for cCommonFunctions.AddToComboBoxOrList. fld.Name is
        /// FullName when bEmails is true and Email otherwise.
        /// </summary>
        public void AddToComboOrList(ComboBox cmbCombo, bool bEmails)
        {
            if (!cCommonFunctions.LogAndCheck("AddToComboOrList", "LORDEVOCommonCodes.cResponsibles")) return;
            try
            {
                string strRows = "";
                JavaScriptSerializer js = new JavaScriptSerializer();
                strRows = js.Serialize(this.DicList.Values);
                cFieldNameProperties fld = new cFieldNameProperties();
                if (bEmails) fld.Name = "FullName";
                else fld.Name = "Email";
                cCommonFunctions.AddToComboBoxOrList(cmbCombo, strRows, "", fld, true);
            }
            catch (Exception ex)
            {
                cErrorHandling err = new cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Compares against every key case-insensitively by lowering both sides. A null name or a
        /// null DicList throws, and the catch returns false.
        /// </summary>
        public Boolean IsResponsibleExist(string ResponsibleName)
        {
            if (!cCommonFunctions.LogAndCheck("IsResponsibleExist", "LORDEVOCommonCodes.cResponsibles")) return false;
            try
            {
                foreach (KeyValuePair<string, cResponsible> objp in this.DicList)
                {
                    if (ResponsibleName.ToLower() == objp.Key.ToLower())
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
