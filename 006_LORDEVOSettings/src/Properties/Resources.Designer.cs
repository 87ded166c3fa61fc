namespace LORDEVOSettings.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LORDEVOSettings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        internal static global::System.Drawing.Bitmap _1024X768 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_1024X768", resourceCulture))); }
        }
        
        internal static global::System.Drawing.Bitmap _600x3902 {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_600x3902", resourceCulture))); }
        }
        
        internal static global::System.Drawing.Bitmap LORDEVO_image {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LORDEVO_image", resourceCulture))); }
        }
        
        internal static global::System.Drawing.Bitmap LORDEVO_logo {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LORDEVO_logo", resourceCulture))); }
        }
    }
}
