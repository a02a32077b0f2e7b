namespace SelsaRen.Common.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GuiStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GuiStrings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.Properties.GuiStrings", typeof(GuiStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string DefaultBugsMail {
            get {
                return ResourceManager.GetString("DefaultBugsMail", resourceCulture);
            }
        }
        
        internal static string ErrorAttachmentToBig {
            get {
                return ResourceManager.GetString("ErrorAttachmentToBig", resourceCulture);
            }
        }
        
        internal static string ErrorSendingMailFailedCloseDefaultMail {
            get {
                return ResourceManager.GetString("ErrorSendingMailFailedCloseDefaultMail", resourceCulture);
            }
        }
        
        internal static string SqlServerNotSupportedOfferUpgrade {
            get {
                return ResourceManager.GetString("SqlServerNotSupportedOfferUpgrade", resourceCulture);
            }
        }
    }
}
