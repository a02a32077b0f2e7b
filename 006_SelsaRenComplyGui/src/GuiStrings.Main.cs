namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The main screen's texts (the .resx is missing), worded from their names.
    /// </summary>
    internal static partial class GuiStrings
    {
        internal static string MainWindow_NoLogsFound { get { return "No logs were found."; } }
        internal static string MainWindow_OpenLogsFolder { get { return "The logs were collected.{0}Do you want to open the logs folder?"; } }
        internal static string DoYouReallyWantToStopAuditingOnServer0 { get { return "Do you really want to stop auditing on server {0}?"; } }
        internal static string AddAuditingInstance { get { return "Add auditing instance"; } }
        internal static string RemoveDistributeComplyFromServer0 { get { return "Remove auditing from server {0}?"; } }
        internal static string FailedToRemoveServer { get { return "Failed to remove the server."; } }
        internal static string VerifyDataIntegrity { get { return "Verify data integrity"; } }
        internal static string WebUnableToOpenBrowserWithAddress { get { return "Unable to open the browser with the web reports' address."; } }
        internal static string ArchivingDialogTitle { get { return "Archiving"; } }
        internal static string CouldNotStartCollectingLogsMakeSureThereAreServersToCollectFrom { get { return "Could not start collecting logs. Make sure there are servers to collect from."; } }
    }
}
