namespace SelsaRen.SourceControl.Mercurial.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GUIStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GUIStrings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.SourceControl.Mercurial.Properties.GUIStrings", typeof(GUIStrings).Assembly);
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
        internal static string AUTH_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("AUTH_ACCESS_DENIED", resourceCulture);
            }
        }
        internal static string BRANCH_NAME_INVALID {
            get {
                return ResourceManager.GetString("BRANCH_NAME_INVALID", resourceCulture);
            }
        }
        internal static string CHECKIN_MERGE_ERROR {
            get {
                return ResourceManager.GetString("CHECKIN_MERGE_ERROR", resourceCulture);
            }
        }
        internal static string CHECKIN_PULL_ERROR {
            get {
                return ResourceManager.GetString("CHECKIN_PULL_ERROR", resourceCulture);
            }
        }
        internal static string EMPTY_SOURCE_ERROR {
            get {
                return ResourceManager.GetString("EMPTY_SOURCE_ERROR", resourceCulture);
            }
        }
        internal static string FAILED_TO_ADD_KEYS_TO_PAGEANT {
            get {
                return ResourceManager.GetString("FAILED_TO_ADD_KEYS_TO_PAGEANT", resourceCulture);
            }
        }
        internal static string MERGE_BRANCH_COMMENT {
            get {
                return ResourceManager.GetString("MERGE_BRANCH_COMMENT", resourceCulture);
            }
        }
        internal static string MERGE_BRANCH_FAILED {
            get {
                return ResourceManager.GetString("MERGE_BRANCH_FAILED", resourceCulture);
            }
        }
        internal static string MERGE_NOT_NEEDED {
            get {
                return ResourceManager.GetString("MERGE_NOT_NEEDED", resourceCulture);
            }
        }
        internal static string OLD_MERCURIAL_VERSION_ERROR {
            get {
                return ResourceManager.GetString("OLD_MERCURIAL_VERSION_ERROR", resourceCulture);
            }
        }
        internal static string PAGEANT_NOT_FOUND {
            get {
                return ResourceManager.GetString("PAGEANT_NOT_FOUND", resourceCulture);
            }
        }
        internal static string PROJECT_NOT_EXIST {
            get {
                return ResourceManager.GetString("PROJECT_NOT_EXIST", resourceCulture);
            }
        }
        internal static string UNKNOWN_MERCURIAL_VERSION {
            get {
                return ResourceManager.GetString("UNKNOWN_MERCURIAL_VERSION", resourceCulture);
            }
        }
    }
}
