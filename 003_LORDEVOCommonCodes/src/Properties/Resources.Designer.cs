namespace LORDEVOCommonCodes.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LORDEVOCommonCodes.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// The help desk's language pack. The original was stored encoded and is not part of this
        /// build: the resource is empty, so every phrase reads as its key.
        /// </summary>
        internal static string PFHD
        {
            get
            {
                return ResourceManager.GetString("PFHD", resourceCulture);
            }
        }

        /// <summary>
        /// The add-in updater that cClientTool writes into the network folder.
        /// </summary>
        internal static byte[] SelteRexUpdater
        {
            get
            {
                object obj = ResourceManager.GetObject("SelteRexUpdater", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LORDEVOLogo
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOLogo", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap LICENCELOGO
        {
            get
            {
                object obj = ResourceManager.GetObject("LICENCELOGO", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _1024X768
        {
            get
            {
                object obj = ResourceManager.GetObject("_1024X768", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap _48x48_LORDEVO
        {
            get
            {
                object obj = ResourceManager.GetObject("_48x48_LORDEVO", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon LORDEVO_32bit
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVO_32bit", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Icon LisenceIcon
        {
            get
            {
                object obj = ResourceManager.GetObject("LisenceIcon", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
