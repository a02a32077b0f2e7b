namespace SelsaRen.SourceControlTool
{
    using System.Diagnostics;

    using SelsaRen.SourceControl.SC;

    using Properties;

    /// <summary>
    /// Static flags and paths shared across the application. Callers set and read them directly.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Represents the value of repository working copy path
        /// </summary>
        private static string s_configPath;

        /// <summary>
        /// Gets or sets a bool value to flag if autocommit is refreshed.
        /// </summary>
        public static bool RefreshAc { get; set; }

        /// <summary>
        /// Gets or sets a bool value to flag if metadata is reloaded.
        /// </summary>
        public static bool ReloadMetadata { get; set; }

        /// <summary>
        /// Gets or sets a value that represents the active database
        /// </summary>
        public static string ActiveDatabase { get; set; }

        /// <summary>
        /// Gets or sets a bool value to flag shortcut reload
        /// </summary>
        public static bool ReloadShortcuts { get; set; }

        /// <summary>
        /// Gets a value that represents the repository working copy path
        /// </summary>
        public static string RepositoryWorkingCopy
        {
            get
            {
                // Resolved on first read and cached. An empty result is looked up again on the
                // next read.
                if (string.IsNullOrEmpty(s_configPath))
                {
                    s_configPath = LogHelper.GetSettingsFolder();
                }

                return s_configPath;
            }
        }

        /// <summary>
        /// Show help contents page in default browser
        /// </summary>
        public static void ShowMainHelpContents()
        {
            // Passing a URL to Process.Start hands it to the shell, which opens the default
            // browser. The same applies to the methods below.
            Process.Start(HelpStrings.HELP_ONLINE_LOCATION);
        }

        /// <summary>
        /// Opens SupportCenter page in default browser
        /// </summary>
        public static void ShowSupportCenter()
        {
            Process.Start(HelpStrings.HELP_SUPPORT_CENTER);
        }

        /// <summary>
        /// Opens Product Page in default browser
        /// </summary>
        public static void ShowProductPage()
        {
            Process.Start(HelpStrings.PRODUCT_PAGE_URL);
        }

        /// <summary>
        /// Opens Contact Us Page in default browser
        /// </summary>
        public static void ShowContactUsPage()
        {
            Process.Start(HelpStrings.CONTACT_US_URL);
        }
    }
}
