using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace bs365
{
    /// <summary>
    /// A list of texts keyed by their lower-case form, stored as one text with "||" between the
    /// entries and shown in a combo box or list.
    /// </summary>
    public class cSimpleList
    {
        #region Members

        /// <summary>Separator between the entries in the stored text.</summary>
        public const string strSeparator = "||";

        #endregion

        #region Properties

        /// <summary>The entries: lower-case text -> text.</summary>
        public Dictionary<string, string> DicList { get; set; }

        #endregion

        #region Constructor

        public cSimpleList()
        {
            DicList = new Dictionary<string, string>();
        }

        #endregion

        #region Methods

        /// <summary>Fills the list from its stored text (replacing the entries).</summary>
        public void fromString(string strText)
        {
            if (!cCommonFunctions.LogAndCheck("fromString", "bs365.cSimpleList")) return;
            try
            {
                DicList.Clear();
                if (string.IsNullOrEmpty(strText)) return;
                foreach (string strValue in strText.Split(new[] { strSeparator }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string strEntry = strValue.Trim();
                    if (strEntry != "") DicList[strEntry.ToLower()] = strEntry;
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Shows the entries in a combo box or list (emptied first) and selects strSelectedItem.</summary>
        public void AddToComboOrList(Control objControl, string strSelectedItem)
        {
            if (!cCommonFunctions.LogAndCheck("AddToComboOrList", "bs365.cSimpleList")) return;
            try
            {
                cCommonFunctions.FillControl(objControl, DicList.Values, strSelectedItem, true);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>Fills the list from the items of a combo box or list (replacing the entries).</summary>
        public void FromComboOrList(Control objControl)
        {
            if (!cCommonFunctions.LogAndCheck("FromComboOrList", "bs365.cSimpleList")) return;
            try
            {
                DicList.Clear();
                System.Collections.IEnumerable colItems = null;
                if (objControl is ComboBox) colItems = ((ComboBox)objControl).Items;
                else if (objControl is ListBox) colItems = ((ListBox)objControl).Items;
                else if (objControl is ListView)
                {
                    foreach (ListViewItem objItem in ((ListView)objControl).Items)
                    {
                        if (!string.IsNullOrEmpty(objItem.Text)) DicList[objItem.Text.ToLower()] = objItem.Text;
                    }
                }
                if (colItems != null)
                {
                    foreach (object objItem in colItems)
                    {
                        string strEntry = Convert.ToString(objItem);
                        if (!string.IsNullOrEmpty(strEntry)) DicList[strEntry.ToLower()] = strEntry;
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        /// <summary>The stored text: the entries with "||" between them.</summary>
        public override string ToString()
        {
            return string.Join(strSeparator, DicList.Values);
        }

        #endregion
    }
}
