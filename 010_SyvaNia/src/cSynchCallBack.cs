/*
 * Holds the data carried with a synchronisation callback, namely an array of task properties, a
 * sync type, a unique value string and several flags, and has no behaviour of its own.
 */
namespace SyvaNia
{
    public class cSynchCallBack
    {
        public bool IsSettingChanged
        {
            get;
            set;
        }
        public cTaskProperties[] objTaskProp
        {
            get;
            set;
        }
        public string Uniqevalue
        {
            get;
            set;
        }
        public bool IsSingleEdit
        {
            get;
            set;
        }
        /// <summary>
        /// Reads and writes the public field _CallFromExampleData, so setting either one changes
        /// both; it starts as false.
        /// </summary>
        public bool CallFromExampledata
        {
            get
            {
                return _CallFromExampleData;
            }
            set
            {
                _CallFromExampleData = value;
            }
        }
        public bool _CallFromExampleData = false;
        public RENTERAStatic.SyncType SynchType
        {
            get;
            set;
        }
        public bool IsConverted = false;
    }
}
