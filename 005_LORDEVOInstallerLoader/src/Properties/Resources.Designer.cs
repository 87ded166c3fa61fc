namespace LORDEVOInstallerLoader.Properties
{
    /// <summary>
    /// The installer's resources (Resources.resx): the program files it writes to the chosen
    /// folder, its data files, and its pictures.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LORDEVOInstallerLoader.Properties.Resources", typeof(Resources).Assembly);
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

        internal static global::System.Drawing.Bitmap _1024X768
        {
            get
            {
                object obj = ResourceManager.GetObject("_1024X768", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap arrow
        {
            get
            {
                object obj = ResourceManager.GetObject("arrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Attachment
        {
            get
            {
                object obj = ResourceManager.GetObject("Attachment", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bar_bg
        {
            get
            {
                object obj = ResourceManager.GetObject("bar_bg", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap bg
        {
            get
            {
                object obj = ResourceManager.GetObject("bg", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] bs365
        {
            get
            {
                object obj = ResourceManager.GetObject("bs365", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] bs3651
        {
            get
            {
                object obj = ResourceManager.GetObject("bs3651", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap button_bg
        {
            get
            {
                object obj = ResourceManager.GetObject("button_bg", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap button_bg_orange
        {
            get
            {
                object obj = ResourceManager.GetObject("button_bg_orange", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap cal
        {
            get
            {
                object obj = ResourceManager.GetObject("cal", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap calendar
        {
            get
            {
                object obj = ResourceManager.GetObject("calendar", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap clear_btn
        {
            get
            {
                object obj = ResourceManager.GetObject("clear_btn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Default
        {
            get
            {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }

        internal static string Default_aspx
        {
            get
            {
                return ResourceManager.GetString("Default_aspx", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap email
        {
            get
            {
                object obj = ResourceManager.GetObject("email", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap envelope
        {
            get
            {
                object obj = ResourceManager.GetObject("envelope", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string FHDDB
        {
            get
            {
                return ResourceManager.GetString("FHDDB", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap folder_help_desk
        {
            get
            {
                object obj = ResourceManager.GetObject("folder_help_desk", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap footer_left
        {
            get
            {
                object obj = ResourceManager.GetObject("footer_left", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap footer_repeat
        {
            get
            {
                object obj = ResourceManager.GetObject("footer_repeat", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap footer_right
        {
            get
            {
                object obj = ResourceManager.GetObject("footer_right", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] HtmlEditor
        {
            get
            {
                object obj = ResourceManager.GetObject("HtmlEditor", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Imp_High
        {
            get
            {
                object obj = ResourceManager.GetObject("Imp_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Imp_Low
        {
            get
            {
                object obj = ResourceManager.GetObject("Imp_Low", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Importance
        {
            get
            {
                object obj = ResourceManager.GetObject("Importance", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] Interop_SHDocVw
        {
            get
            {
                object obj = ResourceManager.GetObject("Interop_SHDocVw", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] Ionic_Zip
        {
            get
            {
                object obj = ResourceManager.GetObject("Ionic_Zip", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Resources_Extensions
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Resources_Extensions", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Memory
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Memory", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Buffers
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Buffers", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Numerics_Vectors
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Numerics_Vectors", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Runtime_CompilerServices_Unsafe
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Runtime_CompilerServices_Unsafe", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] KBaseCommonCodes
        {
            get
            {
                object obj = ResourceManager.GetObject("KBaseCommonCodes", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] KBaseCommonCodes1
        {
            get
            {
                object obj = ResourceManager.GetObject("KBaseCommonCodes1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] KTMHTMLPages
        {
            get
            {
                object obj = ResourceManager.GetObject("KTMHTMLPages", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap left_repeat
        {
            get
            {
                object obj = ResourceManager.GetObject("left_repeat", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap listArrow
        {
            get
            {
                object obj = ResourceManager.GetObject("listArrow", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap listArrow_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("listArrow_selected", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubfolders
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubfolders", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubfolders1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubfolders1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubFolders64
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubFolders64", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubFolders641
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubFolders641", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubFoldersLoader
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubFoldersLoader", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCleanSubFoldersLoader1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCleanSubFoldersLoader1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCommonCodes
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCommonCodes", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOCommonCodes1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOCommonCodes1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleData
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleData", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleData1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleData1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleData64
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleData64", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleData641
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleData641", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleDataLoader
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleDataLoader", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExampleDataLoader1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExampleDataLoader1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExcelReport
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExcelReport", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOExcelReport1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOExcelReport1", resourceCulture);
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

        internal static byte[] LORDEVOSettings
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSettings", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOSettings1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSettings1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOSynch
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSynch", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOSynch1
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSynch1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOSynch64
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSynch64", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] LORDEVOSynch641
        {
            get
            {
                object obj = ResourceManager.GetObject("LORDEVOSynch641", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static string LORDEVOTicketForm
        {
            get
            {
                return ResourceManager.GetString("LORDEVOTicketForm", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap message
        {
            get
            {
                object obj = ResourceManager.GetObject("message", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] Microsoft_IdentityModel
        {
            get
            {
                object obj = ResourceManager.GetObject("Microsoft_IdentityModel", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] Microsoft_SharePoint_Client
        {
            get
            {
                object obj = ResourceManager.GetObject("Microsoft_SharePoint_Client", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] Microsoft_SharePoint_Client_Runtime
        {
            get
            {
                object obj = ResourceManager.GetObject("Microsoft_SharePoint_Client_Runtime", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] Newtonsoft_Json
        {
            get
            {
                object obj = ResourceManager.GetObject("Newtonsoft_Json", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] ObraNia
        {
            get
            {
                object obj = ResourceManager.GetObject("ObraNia", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] ObraNia1
        {
            get
            {
                object obj = ResourceManager.GetObject("ObraNia1", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static string PFHDSetCategories
        {
            get
            {
                return ResourceManager.GetString("PFHDSetCategories", resourceCulture);
            }
        }

        internal static string PFHDSetCategories_aspx
        {
            get
            {
                return ResourceManager.GetString("PFHDSetCategories_aspx", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap PostIcon
        {
            get
            {
                object obj = ResourceManager.GetObject("PostIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PostItem
        {
            get
            {
                object obj = ResourceManager.GetObject("PostItem", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ReadMe
        {
            get
            {
                return ResourceManager.GetString("ReadMe", resourceCulture);
            }
        }

        internal static string removeMasterXML
        {
            get
            {
                return ResourceManager.GetString("removeMasterXML", resourceCulture);
            }
        }

        internal static string removeMasterXML_aspx
        {
            get
            {
                return ResourceManager.GetString("removeMasterXML_aspx", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap right_curve
        {
            get
            {
                object obj = ResourceManager.GetObject("right_curve", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap right_repeat
        {
            get
            {
                object obj = ResourceManager.GetObject("right_repeat", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap rightbtn
        {
            get
            {
                object obj = ResourceManager.GetObject("rightbtn", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] SafeBizSolutions
        {
            get
            {
                object obj = ResourceManager.GetObject("SafeBizSolutions", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] SafeBizSolutions64
        {
            get
            {
                object obj = ResourceManager.GetObject("SafeBizSolutions64", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] secman
        {
            get
            {
                object obj = ResourceManager.GetObject("secman", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] secman64
        {
            get
            {
                object obj = ResourceManager.GetObject("secman64", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] SecurityManager_2005
        {
            get
            {
                object obj = ResourceManager.GetObject("SecurityManager_2005", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] SelteRexSetup
        {
            get
            {
                object obj = ResourceManager.GetObject("SelteRexSetup", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static string setMonitoringFlag
        {
            get
            {
                return ResourceManager.GetString("setMonitoringFlag", resourceCulture);
            }
        }

        internal static string setMonitoringFlag_aspx
        {
            get
            {
                return ResourceManager.GetString("setMonitoringFlag_aspx", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap setup
        {
            get
            {
                object obj = ResourceManager.GetObject("setup", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap setup1
        {
            get
            {
                object obj = ResourceManager.GetObject("setup1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string stylesheet
        {
            get
            {
                return ResourceManager.GetString("stylesheet", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap submit
        {
            get
            {
                object obj = ResourceManager.GetObject("submit", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static byte[] System_Net_Http
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Net_Http", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static byte[] System_Web_Extensions
        {
            get
            {
                object obj = ResourceManager.GetObject("System_Web_Extensions", resourceCulture);
                return ((byte[])(obj));
            }
        }

        internal static global::System.Drawing.Bitmap Telephone
        {
            get
            {
                object obj = ResourceManager.GetObject("Telephone", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ThankYou
        {
            get
            {
                return ResourceManager.GetString("ThankYou", resourceCulture);
            }
        }

        internal static string ThankYou_aspx
        {
            get
            {
                return ResourceManager.GetString("ThankYou_aspx", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap top_banner
        {
            get
            {
                object obj = ResourceManager.GetObject("top_banner", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap top_curve
        {
            get
            {
                object obj = ResourceManager.GetObject("top_curve", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap top_repeat
        {
            get
            {
                object obj = ResourceManager.GetObject("top_repeat", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static string web
        {
            get
            {
                return ResourceManager.GetString("web", resourceCulture);
            }
        }

        internal static byte[] WYSIWYGEditor
        {
            get
            {
                object obj = ResourceManager.GetObject("WYSIWYGEditor", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
