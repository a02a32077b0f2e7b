namespace SelsaRen.Common.UI.Properties {

    internal partial class GuiStrings {

        internal static string FreeProduct {
            get {
                return ResourceManager.GetString("FreeProduct", resourceCulture);
            }
        }

        internal static string NotConnectedToServer {
            get {
                return ResourceManager.GetString("NotConnectedToServer", resourceCulture);
            }
        }

        internal static string NumberOfLicensesUsed {
            get {
                return ResourceManager.GetString("NumberOfLicensesUsed", resourceCulture);
            }
        }

        internal static string LisensedToCaption {
            get {
                return ResourceManager.GetString("LisensedToCaption", resourceCulture);
            }
        }

        internal static string EvaluationCaption {
            get {
                return ResourceManager.GetString("EvaluationCaption", resourceCulture);
            }
        }

        internal static string ExpiresIn {
            get {
                return ResourceManager.GetString("ExpiresIn", resourceCulture);
            }
        }

        internal static string Preview {
            get {
                return ResourceManager.GetString("Preview", resourceCulture);
            }
        }

        internal static string TrialPeriodHasExpired {
            get {
                return ResourceManager.GetString("TrialPeriodHasExpired", resourceCulture);
            }
        }

        internal static string StandardVersion {
            get {
                return ResourceManager.GetString("StandardVersion", resourceCulture);
            }
        }

        internal static string ProfessionalVersion {
            get {
                return ResourceManager.GetString("ProfessionalVersion", resourceCulture);
            }
        }

        internal static string NetworkErrorActivateManually {
            get {
                return ResourceManager.GetString("NetworkErrorActivateManually", resourceCulture);
            }
        }

        internal static string SupportExpireEarly {
            get {
                return ResourceManager.GetString("SupportExpireEarly", resourceCulture);
            }
        }

        internal static string SupportExpired {
            get {
                return ResourceManager.GetString("SupportExpired", resourceCulture);
            }
        }

        internal static string SupportExpiredLate {
            get {
                return ResourceManager.GetString("SupportExpiredLate", resourceCulture);
            }
        }

        internal static string ManualActivationToolTip {
            get {
                return ResourceManager.GetString("ManualActivationToolTip", resourceCulture);
            }
        }

        internal static string Activate {
            get {
                return ResourceManager.GetString("Activate", resourceCulture);
            }
        }

        internal static string Activated {
            get {
                return ResourceManager.GetString("Activated", resourceCulture);
            }
        }

        internal static string Reactivate {
            get {
                return ResourceManager.GetString("Reactivate", resourceCulture);
            }
        }

        internal static string ReactivatePrompt {
            get {
                return ResourceManager.GetString("ReactivatePrompt", resourceCulture);
            }
        }

        internal static string EnterValidActivationKey {
            get {
                return ResourceManager.GetString("EnterValidActivationKey", resourceCulture);
            }
        }

        internal static string DefaultMailClientErrorContactMail {
            get {
                return ResourceManager.GetString("DefaultMailClientErrorContactMail", resourceCulture);
            }
        }

        internal static string NoCodeEntered {
            get {
                return ResourceManager.GetString("NoCodeEntered", resourceCulture);
            }
        }

        internal static string InvalidActivationCode {
            get {
                return ResourceManager.GetString("InvalidActivationCode", resourceCulture);
            }
        }

        internal static string SuccessfullyDeactivated {
            get {
                return ResourceManager.GetString("SuccessfullyDeactivated", resourceCulture);
            }
        }

        internal static string TrialDaysLeftActivate {
            get {
                return ResourceManager.GetString("TrialDaysLeftActivate", resourceCulture);
            }
        }

        internal static string TrialExpiredActivate {
            get {
                return ResourceManager.GetString("TrialExpiredActivate", resourceCulture);
            }
        }

        internal static string UpdateCheckFailed {
            get {
                return ResourceManager.GetString("UpdateCheckFailed", resourceCulture);
            }
        }

        internal static string UpdaterWebErrorMessage {
            get {
                return ResourceManager.GetString("UpdaterWebErrorMessage", resourceCulture);
            }
        }

        internal static string ContactRenewEarly {
            get {
                return ResourceManager.GetString("ContactRenewEarly", resourceCulture);
            }
        }

        internal static string ContactRenewExpired {
            get {
                return ResourceManager.GetString("ContactRenewExpired", resourceCulture);
            }
        }

        internal static string ContactRenewLate {
            get {
                return ResourceManager.GetString("ContactRenewLate", resourceCulture);
            }
        }

        internal static string UpdaterXmlParsingError {
            get {
                return ResourceManager.GetString("UpdaterXmlParsingError", resourceCulture);
            }
        }
    }
}
