/*
 * Two plain data holders with no logic of their own. CheckListProperties describes one checklist
 * entry by ID, name, position in sequence and checked state, and TimeProperties records a duration
 * against a user and an ID.
 */
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using OutSpro = Microsoft.SharePoint.Client;
using Microsoft.Office.Interop.Outlook;
using bs365;
namespace SyvaNia
{
    public class CheckListProperties
    {
        private int iID;
        private string strName;
        private int iSequence;
        private bool bChecked;

        public int ID
        {
            get { return iID; }
            set { iID = value; }
        }

        public string Name
        {
            get { return strName; }
            set { strName = value; }
        }

        /// <summary>
        /// Sequence is not validated, so duplicate or negative values are kept as given.
        /// </summary>
        public int Sequence
        {
            get { return iSequence; }
            set { iSequence = value; }
        }

        public bool Checked
        {
            get { return bChecked; }
            set { bChecked = value; }
        }

        public CheckListProperties()
        {
            // A new entry starts unchecked.
            Checked = false;
        }
    }

    public class TimeProperties
    {
        private int iID;
        private string strUser;
        private double dDuration;

        public int ID
        {
            get { return iID; }
            set { iID = value; }
        }

        public string User
        {
            get { return strUser; }
            set { strUser = value; }
        }

        /// <summary>
        /// The duration is stored as a double, and no unit or range is enforced here.
        /// </summary>
        public double Duration
        {
            get { return dDuration; }
            set { dDuration = value; }
        }

        public TimeProperties()
        {
        }
    }
}
