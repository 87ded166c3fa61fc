using System;

namespace KBaseCommonCodes
{
    /// <summary>
    /// Plain data for one knowledge base type. A type belongs to one category through its
    /// CategoryID; articles keep only the TypeID and are linked by the type name stored on the post.
    /// </summary>
    public class cType
    {
        public int TypeID { get; set; }
        public string Type { get; set; }
        public int CategoryID { get; set; }
        public string Description { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool Deleted { get; set; }
    }
}
