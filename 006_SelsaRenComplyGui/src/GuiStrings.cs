namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The console's texts (its GuiStrings.resx is missing): the members the built screens read.
    /// </summary>
    internal static class GuiStrings
    {
        internal static string Cancel { get { return "Cancel"; } }
        internal static string Close { get { return "Close"; } }
        internal static string OK { get { return "OK"; } }
        internal static string Apply { get { return "Apply"; } }
        internal static string Previous { get { return "Previous"; } }
        internal static string Next { get { return "Next"; } }
        internal static string GettingDatabasesListFormTheServer { get { return "Getting the list of databases from the server..."; } }
        internal static string SystemConfigIsMissingPleaseContactSupport { get { return "The system configuration is missing. Please contact support."; } }
        internal static string ThereAreNoMoreLeftDatabasesToAddForAuditing { get { return "There are no more databases left to add for auditing."; } }
        internal static string ProgressBarText { get { return "{0} of {1}"; } }
        internal static string FilterSettingsHasBeenChanged { get { return "Filter settings changed - Apply or Cancel"; } }
        internal static string AllServersAreRunningFine { get { return "All servers are running fine."; } }
        internal static string ActivationExpiredMessage { get { return "The activation has expired."; } }
        internal static string DoYouReallyWantToCancelDataIntegrityCheck { get { return "Do you really want to cancel the data integrity check?"; } }
        internal static string CheckingDataIntegrityIsATimeConsumingProcess { get { return "Checking data integrity is a time consuming process..."; } }
        internal static string DataIntegrity_TamperDetected { get { return "Tampering detected: {0} tampered entities."; } }
        internal static string DataIntegrity_TamperNotDetected { get { return "No tampering detected."; } }
    }
}
