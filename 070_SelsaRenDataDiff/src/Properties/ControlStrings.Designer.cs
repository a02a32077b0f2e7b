// Strongly typed access to the ControlStrings resource (ControlStrings.resx beside this file); only the members the code uses.
namespace SelsaRen.DataDiff.Properties {
    internal class ControlStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.DataDiff.Properties.ControlStrings", typeof(ControlStrings).Assembly);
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

        internal static string ExecutingScript {
            get {
                return ResourceManager.GetString("ExecutingScript", resourceCulture);
            }
        }

        internal static string ExecutionFinished {
            get {
                return ResourceManager.GetString("ExecutionFinished", resourceCulture);
            }
        }

        internal static string RunningScriptDotted {
            get {
                return ResourceManager.GetString("RunningScriptDotted", resourceCulture);
            }
        }
    }
}
