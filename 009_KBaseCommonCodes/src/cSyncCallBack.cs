namespace KBaseCommonCodes
{
    /// <summary>
    /// What a sync or a change reports back through KBaseSyncCallBack.txt: whether the settings
    /// changed, whether a full sync was done, and the articles that changed.
    /// </summary>
    public class cSyncCallBack
    {
        public bool IsSettingChanged { get; set; }
        public bool IsSyncAllDone { get; set; }
        public cArticle[] objArticleProp { get; set; }

        /// <summary>
        /// Starts with no changes: both flags false and an empty article array, so a callback
        /// written without articles still holds an array.
        /// </summary>
        public cSyncCallBack()
        {
            IsSettingChanged = false;
            IsSyncAllDone = false;
            objArticleProp = new cArticle[0];
        }
    }
}
