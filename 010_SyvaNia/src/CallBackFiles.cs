/*
 * Holds five fixed text-file names as public string constants, with no state or behavior.
 */
namespace SyvaNia
{
    public sealed class CallBackFiles
    {
        public const string RENTERASyncCallBack = "RENTERASyncCallBack.txt";
        public const string RENTERAAddEditCallBack = "RENTERAAddEditCallBack.txt";
        public const string RENTERASettingsCallBack = "RENTERASettingsCallBack.txt";
        /// <summary>
        /// Unlike the other callback names, this value does not end in CallBack.
        /// </summary>
        public const string RENTERALoaderCallBack = "RENTERALoader.txt";
        public const string UpgradeDone = "UpgradeDone.txt";
    }
}
