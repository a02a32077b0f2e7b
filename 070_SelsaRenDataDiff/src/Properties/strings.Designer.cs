// Strongly typed access to the strings resource (strings.resx beside this file); only the members the code uses.
namespace SelsaRen.DataDiff.Properties {
    internal class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.DataDiff.Properties.strings", typeof(strings).Assembly);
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

        internal static string BackupsetCannotBeUsed {
            get {
                return ResourceManager.GetString("BackupsetCannotBeUsed", resourceCulture);
            }
        }

        internal static string DefaultDateFormatString {
            get {
                return ResourceManager.GetString("DefaultDateFormatString", resourceCulture);
            }
        }

        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        internal static string FormatOfBackupFileIsNotRecognized {
            get {
                return ResourceManager.GetString("FormatOfBackupFileIsNotRecognized", resourceCulture);
            }
        }

        internal static string IncompleteMetadataError {
            get {
                return ResourceManager.GetString("IncompleteMetadataError", resourceCulture);
            }
        }

        internal static string NoDboRightsCli {
            get {
                return ResourceManager.GetString("NoDboRightsCli", resourceCulture);
            }
        }

        internal static string NoDboRightsGui {
            get {
                return ResourceManager.GetString("NoDboRightsGui", resourceCulture);
            }
        }

        internal static string ReloadingFolder {
            get {
                return ResourceManager.GetString("ReloadingFolder", resourceCulture);
            }
        }

        internal static string SpecifiedCollationCannotBeNull {
            get {
                return ResourceManager.GetString("SpecifiedCollationCannotBeNull", resourceCulture);
            }
        }

        internal static string UnsupportedBackupFileFormat {
            get {
                return ResourceManager.GetString("UnsupportedBackupFileFormat", resourceCulture);
            }
        }
    }
}
