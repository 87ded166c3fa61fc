// Stand-in for Redemption (the MAPI wrapper library used by the help desk), not the real thing:
// the loader that creates Redemption's objects. The real loader loads the library from the file
// named in DllLocation32Bit/DllLocation64Bit; here the objects are in this assembly, so the paths
// are only kept.
namespace Redemption
{
    public static class RedemptionLoader
    {
        #region Library location (kept only)
        /// <summary>Path of the 32-bit library; kept so the code that sets it runs.</summary>
        public static string DllLocation32Bit { get; set; }

        /// <summary>Path of the 64-bit library; kept so the code that sets it runs.</summary>
        public static string DllLocation64Bit { get; set; }
        #endregion

        #region Object creation
        public static RDOSession new_RDOSession() { return new RDOSession(); }
        public static MAPITable new_MAPITable() { return new MAPITable(); }
        public static SafeMailItem new_SafeMailItem() { return new SafeMailItem(); }
        public static SafePostItem new_SafePostItem() { return new SafePostItem(); }
        public static SafeAppointmentItem new_SafeAppointmentItem() { return new SafeAppointmentItem(); }
        public static SafeTaskItem new_SafeTaskItem() { return new SafeTaskItem(); }
        public static SafeMeetingItem new_SafeMeetingItem() { return new SafeMeetingItem(); }
        #endregion
    }
}
