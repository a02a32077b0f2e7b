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

        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        internal static string SaveAs {
            get {
                return ResourceManager.GetString("SaveAs", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The {0} name cannot contain any of the following characters: \ / : * ? " &lt; &gt; |.
        /// </summary>
        internal static string IllegalCharacters {
            get {
                return ResourceManager.GetString("IllegalCharacters", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Force.
        /// </summary>
        internal static string ForceInfoTip {
            get {
                return ResourceManager.GetString("ForceInfoTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adds the /force switch: the command line runs without asking for confirmation..
        /// </summary>
        internal static string ForceInfoTipDescription {
            get {
                return ResourceManager.GetString("ForceInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Verbose.
        /// </summary>
        internal static string VerboseInfoTip {
            get {
                return ResourceManager.GetString("VerboseInfoTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adds the /verbose switch: the command line writes detailed progress to the console..
        /// </summary>
        internal static string VerboseInfoTipDescription {
            get {
                return ResourceManager.GetString("VerboseInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Redirect console output.
        /// </summary>
        internal static string OutputInfoTip {
            get {
                return ResourceManager.GetString("OutputInfoTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Adds the /out_to switch: the console output is written to the given file..
        /// </summary>
        internal static string OutputInfoTipDescription {
            get {
                return ResourceManager.GetString("OutputInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disable echo.
        /// </summary>
        internal static string DisableEchoInfoTip {
            get {
                return ResourceManager.GetString("DisableEchoInfoTip", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Starts the script with echo off, so the commands themselves are not printed..
        /// </summary>
        internal static string DisableEchoInfoTipDescription {
            get {
                return ResourceManager.GetString("DisableEchoInfoTipDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Print return code.
        /// </summary>
        internal static string ReturnAppErrorCode {
            get {
                return ResourceManager.GetString("ReturnAppErrorCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prints the return code of the command line after it ends..
        /// </summary>
        internal static string ReturnAppErrorCodeDescription {
            get {
                return ResourceManager.GetString("ReturnAppErrorCodeDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The script has been saved to:.
        /// </summary>
        internal static string BatchScriptSaved {
            get {
                return ResourceManager.GetString("BatchScriptSaved", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Directory - Password.
        /// </summary>
        internal static string ActiveDirectory_PasswordAuthentication {
            get {
                return ResourceManager.GetString("ActiveDirectory_PasswordAuthentication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Directory - Integrated.
        /// </summary>
        internal static string ActiveDirectory_IntegratedAuthentication {
            get {
                return ResourceManager.GetString("ActiveDirectory_IntegratedAuthentication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Active Directory - Universal with MFA support.
        /// </summary>
        internal static string ActiveDirectory_InteractiveAuthentication {
            get {
                return ResourceManager.GetString("ActiveDirectory_InteractiveAuthentication", resourceCulture);
            }
        }
    

        /// <summary>
        ///   Looks up a localized string similar to Enter the text to look for.
        /// </summary>
        internal static string TextBoxEmpty {
            get {
                return ResourceManager.GetString("TextBoxEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The text was not found.
        /// </summary>
        internal static string TextNotFound {
            get {
                return ResourceManager.GetString("TextNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The search reached its starting point.
        /// </summary>
        internal static string StartingPointReached {
            get {
                return ResourceManager.GetString("StartingPointReached", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} occurrence(s) replaced.
        /// </summary>
        internal static string ReplacedCount {
            get {
                return ResourceManager.GetString("ReplacedCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file has been changed. Do you want to save the changes?.
        /// </summary>
        internal static string FileChangedSave {
            get {
                return ResourceManager.GetString("FileChangedSave", resourceCulture);
            }
        }
    }
}
