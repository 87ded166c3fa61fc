using System;

namespace bs365
{
    /// <summary>
    /// A person known to the help desk (caller, Outlook contact, SharePoint user).
    /// </summary>
    public class cUser
    {
        #region Properties

        public long ID { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public string Telephone { get; set; }

        public string Category { get; set; }

        public string Comment { get; set; }

        #endregion

        #region Constructor

        public cUser()
        {
            FullName = "";
            Email = "";
            Telephone = "";
            Category = "";
            Comment = "";
        }

        #endregion
    }
}
