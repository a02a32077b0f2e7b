namespace SelsaRen.Common.MergeDiff.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.MergeDiff.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To select this option you must specify the right tool path..
        /// </summary>
        internal static string TO_SELECT_THIS_OPTION_YOU_MUST_SPECIFY_RIGHT_TOOL_PATH {
            get {
                return ResourceManager.GetString("TO_SELECT_THIS_OPTION_YOU_MUST_SPECIFY_RIGHT_TOOL_PATH", resourceCulture);
            }
        }
    }
}
