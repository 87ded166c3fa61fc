/*
 * Groups four boolean flags for settings, status, database connection and syncing all articles;
 * each starts false until set.
 */
namespace KBaseCommonCodes
{
    public class cSettingsCallBack
    {
        public bool IsSettingsChanged { get; set; }
        public bool IsStatusChanged { get; set; }
        
        public bool IsConnectedToDB { get; set; }
        public bool SyncAllArticles { get; set; }
    }
}
