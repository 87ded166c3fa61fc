// Stand-in for Add-in Express (AddinExpress.OL), not the real thing:
// the base of the add-in's forms that live in Outlook's windows. A plain Form: the forms manager
// creates it and places it in the window its manager item names.
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
    public class ADXOlForm : Form
    {
        /// <summary>The module of the add-in the form belongs to.</summary>
        public ADXAddinModule AddinModule { get; internal set; }

        /// <summary>The item window (Outlook stand-in Inspector) the form is shown in.</summary>
        internal object InspectorObj { get; set; }
    }
}
