/*
 * A plain holder for a property name, its value and an IsFound flag, with only auto-properties and
 * an empty constructor.
 */
using System.Windows.Forms;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using bs365;


namespace LORDEVOCommonCodes
{
    public class cPropertybag
    {
        public string PropertyName {get; set;}
        public string PropertyValue {get; set;}
        public bool IsFound { get; set; }

        public cPropertybag()
        {
        }
    }
}
