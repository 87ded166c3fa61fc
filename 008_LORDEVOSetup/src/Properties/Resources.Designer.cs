namespace LORDEVOSetup.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LORDEVOSetup.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static byte[] LORDEVOInstaller {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstaller"))); }
        }
        
        internal static byte[] LORDEVOInstaller1 {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstaller1"))); }
        }
        
        internal static byte[] LORDEVOInstaller64 {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstaller64"))); }
        }
        
        internal static byte[] LORDEVOInstaller641 {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstaller641"))); }
        }
        
        internal static byte[] LORDEVOInstallerLoader {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstallerLoader"))); }
        }
        
        internal static byte[] LORDEVOInstallerLoader1 {
            get { return ((byte[])(ResourceManager.GetObject("LORDEVOInstallerLoader1"))); }
        }
    }
}
