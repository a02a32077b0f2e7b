namespace SelsaRen.Monitor.Shared.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GuiStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GuiStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Monitor.Shared.Properties.GuiStrings", typeof(GuiStrings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activation required.
        /// </summary>
        public static string ActivationRequired {
            get {
                return ResourceManager.GetString("ActivationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        public static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Availability group detected.
        /// </summary>
        public static string AGNotification {
            get {
                return ResourceManager.GetString("AGNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least 7 days of data is required for calculating the baselines.
        /// </summary>
        public static string AtLeast7DaysOfDataIsRequiredForCalculatingTheBaselines {
            get {
                return ResourceManager.GetString("AtLeast7DaysOfDataIsRequiredForCalculatingTheBaselines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection to the server {0} could not be established.
        /// </summary>
        public static string ConnectionCouldNotBeEstablished {
            get {
                return ResourceManager.GetString("ConnectionCouldNotBeEstablished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Day.
        /// </summary>
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disables server alerts.
        /// </summary>
        public static string DisablesServerAlerts {
            get {
                return ResourceManager.GetString("DisablesServerAlerts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disables server monitoring.
        /// </summary>
        public static string DisablesServerMonitoring {
            get {
                return ResourceManager.GetString("DisablesServerMonitoring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable index monitoring in the server settings.
        /// </summary>
        public static string EnableIndexMonitoring {
            get {
                return ResourceManager.GetString("EnableIndexMonitoring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A comment is required to resolve alerts.
        /// </summary>
        public static string ErrorForceCommentsIsOn {
            get {
                return ResourceManager.GetString("ErrorForceCommentsIsOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failover cluster instance detected. Review nodes for monitoring.
        /// </summary>
        public static string FailoverClusterInstanceDetectedReviewNodesForMonitoring {
            get {
                return ResourceManager.GetString("FailoverClusterInstanceDetectedReviewNodesForMonitoring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failover cluster detected.
        /// </summary>
        public static string FailoverNotification {
            get {
                return ResourceManager.GetString("FailoverNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP address is not valid.
        /// </summary>
        public static string IPAdressNotValid {
            get {
                return ResourceManager.GetString("IPAdressNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index monitoring is disabled.
        /// </summary>
        public static string IndexMonitoringIsDisabled {
            get {
                return ResourceManager.GetString("IndexMonitoringIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} is not a valid email address.
        /// </summary>
        public static string IsNotAValidEmailAddress {
            get {
                return ResourceManager.GetString("IsNotAValidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your licence supports {0} servers.
        /// </summary>
        public static string LicenceSupport {
            get {
                return ResourceManager.GetString("LicenceSupport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month on.
        /// </summary>
        public static string MonthOn {
            get {
                return ResourceManager.GetString("MonthOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name is required.
        /// </summary>
        public static string NameIsRequired {
            get {
                return ResourceManager.GetString("NameIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No alerts selected.
        /// </summary>
        public static string NoAlertsSelected {
            get {
                return ResourceManager.GetString("NoAlertsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No available indexes.
        /// </summary>
        public static string NoAvailableIndexes {
            get {
                return ResourceManager.GetString("NoAvailableIndexes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No available indexes of the minimum size {0}.
        /// </summary>
        public static string NoAvailableIndexesWithSpecifiedSize {
            get {
                return ResourceManager.GetString("NoAvailableIndexesWithSpecifiedSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No server is selected.
        /// </summary>
        public static string NoServerIsSelected {
            get {
                return ResourceManager.GetString("NoServerIsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurs every {0} {1} at {2} and ends at {3}. Schedule will be used {4}.
        /// </summary>
        public static string OccursEvery01At2AndEndsAt3ScheduleWillBeUsed4 {
            get {
                return ResourceManager.GetString("OccursEvery01At2AndEndsAt3ScheduleWillBeUsed4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Occurs on {0} at {1} and finishes on {2} at {3}.
        /// </summary>
        public static string OccursOn0At1AndFinishesOn2At3 {
            get {
                return ResourceManager.GetString("OccursOn0At1AndFinishesOn2At3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Primary.
        /// </summary>
        public static string Primary {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The repository database is not available.
        /// </summary>
        public static string RepositoryDown {
            get {
                return ResourceManager.GetString("RepositoryDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolving.
        /// </summary>
        public static string Resolving {
            get {
                return ResourceManager.GetString("Resolving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary.
        /// </summary>
        public static string Secondary {
            get {
                return ResourceManager.GetString("Secondary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Server name is required.
        /// </summary>
        public static string ServerNameIsRequired {
            get {
                return ResourceManager.GetString("ServerNameIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set a different minimum index size.
        /// </summary>
        public static string SetDifferentMinimumIndexSize {
            get {
                return ResourceManager.GetString("SetDifferentMinimumIndexSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server authentication requires a user name and a password.
        /// </summary>
        public static string SqlServerAuthTypeUserAndPassError {
            get {
                return ResourceManager.GetString("SqlServerAuthTypeUserAndPassError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ending date and time must be after the starting date and time.
        /// </summary>
        public static string StartingAndEndingDateTimeError {
            get {
                return ResourceManager.GetString("StartingAndEndingDateTimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to starting on {0}.
        /// </summary>
        public static string StartingOn0 {
            get {
                return ResourceManager.GetString("StartingOn0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A test message was sent to {0}.{1}.
        /// </summary>
        public static string TestMessageWasSent {
            get {
                return ResourceManager.GetString("TestMessageWasSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The changes made are not saved.
        /// </summary>
        public static string TheChangesMadeAreNotSaved {
            get {
                return ResourceManager.GetString("TheChangesMadeAreNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 queries.
        /// </summary>
        public static string Top10Queries {
            get {
                return ResourceManager.GetString("Top10Queries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 wait types.
        /// </summary>
        public static string Top10WaitTypes {
            get {
                return ResourceManager.GetString("Top10WaitTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The trial has expired. Please activate the product.
        /// </summary>
        public static string TrialHasExpiredPlease {
            get {
                return ResourceManager.GetString("TrialHasExpiredPlease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validation failed for email profile {0}:
        /// </summary>
        public static string ValidationFailedForEmailProfile {
            get {
                return ResourceManager.GetString("ValidationFailedForEmailProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select at least one day of the week.
        /// </summary>
        public static string WeekDayNotSelectedError {
            get {
                return ResourceManager.GetString("WeekDayNotSelectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Week on.
        /// </summary>
        public static string WeekOn {
            get {
                return ResourceManager.GetString("WeekOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copyright © SelsaRen.
        /// </summary>
        public static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer service.
        /// </summary>
        public static string CustomerServiceLink {
            get {
                return ResourceManager.GetString("CustomerServiceLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation.
        /// </summary>
        public static string Evaluation {
            get {
                return ResourceManager.GetString("Evaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expires in {0} day{1}.
        /// </summary>
        public static string ExpiresIn {
            get {
                return ResourceManager.GetString("ExpiresIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License agreement.
        /// </summary>
        public static string LicenseAgreementLink {
            get {
                return ResourceManager.GetString("LicenseAgreementLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed to {0}.
        /// </summary>
        public static string LicensedTo {
            get {
                return ResourceManager.GetString("LicensedTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Azure servers used/allowed: {0}.
        /// </summary>
        public static string NumberOfAzureServersUsedAllowed {
            get {
                return ResourceManager.GetString("NumberOfAzureServersUsedAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Servers used/allowed: {0}.
        /// </summary>
        public static string NumberOfServersUsedAllowed {
            get {
                return ResourceManager.GetString("NumberOfServersUsedAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product activated.
        /// </summary>
        public static string ProductActivated {
            get {
                return ResourceManager.GetString("ProductActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending the logs failed.
        /// </summary>
        public static string SendLogsMessageFailed {
            get {
                return ResourceManager.GetString("SendLogsMessageFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logs were sent.
        /// </summary>
        public static string SendLogsMessageSuccess {
            get {
                return ResourceManager.GetString("SendLogsMessageSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The trial period has expired.
        /// </summary>
        public static string TrialPeriodExpired {
            get {
                return ResourceManager.GetString("TrialPeriodExpired", resourceCulture);
            }
        }
    }
}
