// Strongly typed access to the GuiStrings resource (GuiStrings.resx beside this file); only the members the code uses.
namespace SelsaRen.DataDiff.Properties {
    internal class GuiStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.DataDiff.Properties.GuiStrings", typeof(GuiStrings).Assembly);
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

        internal static string FileSaveProjectAs {
            get {
                return ResourceManager.GetString("FileSaveProjectAs", resourceCulture);
            }
        }
    }
}
