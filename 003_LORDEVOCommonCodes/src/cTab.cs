/*
 * Plain property bag describing one tab: its caption, user control name, list and advanced flags,
 * whether events are enabled, and an attached cSimpleList.
 */
using bs365;
using instance = bs365.cControlsInstance;
using functions = bs365.cCommonFunctions;
using system = System;
using ErrorHandler = bs365.cErrorHandling;

using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;



namespace LORDEVOCommonCodes
{
    public class cTab
    {
        public string TabCaption { get; set; }
        public string TabUsrControl { get; set; }
        public bool HasExcelList { get; set; }
        public bool EventsEnabled { get; set; }
        /// <summary>
        /// Set independently of the SimpleList flag; nothing here ties the two together.
        /// </summary>
        public bs365.cSimpleList objSimpleList { get; set; }
        public bool SimpleList { get; set; }
        public bool Advanced { get; set; }
    }
}
