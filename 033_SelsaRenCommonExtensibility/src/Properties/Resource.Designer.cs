namespace SelsaRen.Common.Extensibility.Properties
{
    using System.Diagnostics;
    using System.ComponentModel;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.Extensibility.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string COMPANY_NAME {
            get {
                return ResourceManager.GetString("COMPANY_NAME", resourceCulture);
            }
        }
        
        internal static string CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string HIGHLIGHTING_TAG {
            get {
                return ResourceManager.GetString("HIGHLIGHTING_TAG", resourceCulture);
            }
        }
        
        internal static string QUERYPLAN_CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("QUERYPLAN_CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string RESULTS_CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("RESULTS_CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string SQL_CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("SQL_CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string SSMS_CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("SSMS_CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string TEXT_DOCUMENT {
            get {
                return ResourceManager.GetString("TEXT_DOCUMENT", resourceCulture);
            }
        }
        
        internal static string VS_CONTEXT_MENU_ID {
            get {
                return ResourceManager.GetString("VS_CONTEXT_MENU_ID", resourceCulture);
            }
        }
        
        internal static string WPF_TEXT_VIEW {
            get {
                return ResourceManager.GetString("WPF_TEXT_VIEW", resourceCulture);
            }
        }
        
        internal static string WPF_TEXT_VIEW_FRAMEWORK_ELEMENT {
            get {
                return ResourceManager.GetString("WPF_TEXT_VIEW_FRAMEWORK_ELEMENT", resourceCulture);
            }
        }
        
        internal static string WPF_TEXT_VIEW_PROPERTY {
            get {
                return ResourceManager.GetString("WPF_TEXT_VIEW_PROPERTY", resourceCulture);
            }
        }
    }
}
