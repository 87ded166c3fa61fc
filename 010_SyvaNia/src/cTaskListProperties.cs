using Microsoft.SharePoint.Client;

namespace SyvaNia
{
    public class cTaskListProperties
    {
        public int ID { get; set; }
        public string GUID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// This class holds the values to recreate the old task lists into RENTERA new lists
    /// </summary>
    public class TaskListMapping
    {
        public bool IsChanged { get; set; }
        public string NewlistName { get; set; }
        public string NewListGUID { get; set; }
        public string KTMCTID { get; set; }
        public Folder ListRootFolder { get; set; }
        public ContentTypeCollection OldListContentTypes { get; set; }
    }
}
