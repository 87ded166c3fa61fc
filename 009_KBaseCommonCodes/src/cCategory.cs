/*
 * Plain data holder for one category: an integer ID, a name, a description, created and modified
 * dates, and a deleted flag, with no logic.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Outlook;

namespace KBaseCommonCodes
{
    public class cCategory
    {
        public int CategoryID { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool Deleted { get; set; }
    }
}
