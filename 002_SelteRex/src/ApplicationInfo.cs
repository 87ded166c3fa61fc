/*
 * Declares an interface for reporting a version string and a plain settable holder for an
 * application's version, name and short name.
 */
using System;
using System.Windows.Forms;

using AddinExpress.MSO;
using AddinExpress.OL;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Microsoft.Office.Interop;
using bs365;


namespace SelteRex
{
    public interface _Version
    {
        /// <summary>
        /// Implementers return their version as text; nothing here fixes its format.
        /// </summary>
        string GetVersion();
    }
}

namespace SelteRex.Forms
{
    public partial class frmHTMLViews : System.Windows.Forms.Form
    {
    }
    public class ApplicationInfo
    {
        public string Version { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
