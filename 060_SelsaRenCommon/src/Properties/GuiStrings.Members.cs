namespace SelsaRen.Common.UI.Properties {

    internal partial class GuiStrings {

        /// <summary>
        ///   Looks up a localized string similar to Abort.
        /// </summary>
        internal static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retry.
        /// </summary>
        internal static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ignore.
        /// </summary>
        internal static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The {0} field cannot be empty..
        /// </summary>
        internal static string EmptyField {
            get {
                return ResourceManager.GetString("EmptyField", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value of the {0} field is not valid..
        /// </summary>
        internal static string InvalidFieldValue {
            get {
                return ResourceManager.GetString("InvalidFieldValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Application (client) ID of the application registered in Azure Active Directory..
        /// </summary>
        internal static string ApplicationIdInfoTipDescription {
            get {
                return ResourceManager.GetString("ApplicationIdInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The redirect URL registered for the application in Azure Active Directory..
        /// </summary>
        internal static string RedirectURLInfoTipDescription {
            get {
                return ResourceManager.GetString("RedirectURLInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;href=https://learn.microsoft.com/azure/active-directory/develop/quickstart-register-app&gt;How to register an application in Azure Active Directory&lt;/href&gt;.
        /// </summary>
        internal static string AzureAppRegistrationLink {
            get {
                return ResourceManager.GetString("AzureAppRegistrationLink", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sends anonymous usage statistics that help to improve the product. No personal data or database content is sent..
        /// </summary>
        internal static string TelemetryTooltip {
            get {
                return ResourceManager.GetString("TelemetryTooltip", resourceCulture);
            }
        }
    }
}
