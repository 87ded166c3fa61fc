// Stand-in support for Outlook's object model (not the real thing), compiled INTO each part that
// releases Outlook objects (not into the stand-in itself): under Mono, Marshal.ReleaseComObject
// throws ArgumentException for any object that is not a COM object, and the stand-in's Outlook
// objects are plain managed objects. This source-level System.Runtime.InteropServices.Marshal
// takes precedence over mscorlib's inside the part (warning CS0436, silenced in the build): its
// ReleaseComObject/FinalReleaseComObject pass real COM objects on and return 0 for managed ones;
// the other members the code uses are handed to mscorlib's Marshal unchanged.
using System;
using System.Reflection;

namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        private static readonly Type typReal = typeof(object).Assembly.GetType("System.Runtime.InteropServices.Marshal");

        private static object Call(string strName, Type[] arrTypes, object[] arrArgs)
        {
            MethodInfo mi = typReal.GetMethod(strName, BindingFlags.Public | BindingFlags.Static, null, arrTypes, null);
            try { return mi.Invoke(null, arrArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException ?? ex; }
        }

        public static bool IsComObject(object o)
        {
            return (bool)Call("IsComObject", new[] { typeof(object) }, new[] { o });
        }

        public static int ReleaseComObject(object o)
        {
            if (o == null || !IsComObject(o)) return 0;
            return (int)Call("ReleaseComObject", new[] { typeof(object) }, new[] { o });
        }

        public static int FinalReleaseComObject(object o)
        {
            if (o == null || !IsComObject(o)) return 0;
            return (int)Call("FinalReleaseComObject", new[] { typeof(object) }, new[] { o });
        }

        public static IntPtr GetIUnknownForObject(object o)
        {
            return (IntPtr)Call("GetIUnknownForObject", new[] { typeof(object) }, new[] { o });
        }

        public static object GetObjectForIUnknown(IntPtr pUnk)
        {
            return Call("GetObjectForIUnknown", new[] { typeof(IntPtr) }, new object[] { pUnk });
        }

        public static int QueryInterface(IntPtr pUnk, ref Guid iid, out IntPtr ppv)
        {
            object[] arrArgs = { pUnk, iid, IntPtr.Zero };
            int intResult = (int)Call("QueryInterface", new[] { typeof(IntPtr), typeof(Guid).MakeByRefType(), typeof(IntPtr).MakeByRefType() }, arrArgs);
            ppv = (IntPtr)arrArgs[2];
            return intResult;
        }

        public static int Release(IntPtr pUnk)
        {
            return (int)Call("Release", new[] { typeof(IntPtr) }, new object[] { pUnk });
        }
    }
}
