namespace SelsaRen.Common.UpdaterService.Properties
{
    internal static class GuiStrings
    {
        internal static string CancelDownload { get { return "Do you want to cancel the download?"; } }
        internal static string CheckingForANewVersion { get { return "Checking for a new version..."; } }
        internal static string ThisIsAFreeUpgrade { get { return "This is a free upgrade."; } }
        internal static string EligibilityWarning { get { return "This is a major upgrade: check that your license covers it, or contact {0}."; } }
        internal static string NewVersionIsAvailable { get { return "A new {0} version {1}.{2} is available."; } }
        internal static string Major { get { return "major"; } }
        internal static string Minor { get { return "minor"; } }
        internal static string CurrentVersion { get { return "Your current version is {0}.{1}."; } }
        internal static string YouHaveTheLatestVersion { get { return "You have the latest version."; } }
        internal static string DownloadingTheNewVersion { get { return "Downloading the new version..."; } }
    }
}
