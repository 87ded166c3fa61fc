/*
 * Groups three constant text-file names, one each for the sync, add/edit and settings callback
 * files, in a sealed class with no state or behavior.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace KBaseCommonCodes
{
    public sealed class CallBackFiles
    {
        public const string KBaseSyncCallBack = "KBaseSyncCallBack.txt";
        public const string KBaseAddEditCallBack = "KBaseAddEditCallBack.txt";
        public const string KBaseSettingsCallBack = "KBaseSettingsCallBack.txt";
    }
}
