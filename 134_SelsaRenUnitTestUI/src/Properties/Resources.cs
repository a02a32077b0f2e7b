using System.Drawing;

namespace SelsaRen.UnitTest.UI.Properties
{
    /// <summary>
    /// Texts and images of the Unit Test screens
    /// </summary>
    internal static class Resources
    {
        internal static string All { get { return "(All)"; } }
        internal static string COMMANDS_TO_BE_EXECUTED { get { return "The framework script will be run on the selected database. Continue?"; } }
        internal static string Error_during_DB_removing_UTE { get { return "Error while removing the database from the Unit Test Explorer"; } }
        internal static string INSTALL_FROM_WEB { get { return "Install from the web"; } }
        internal static string Install_from_filesystem { get { return "Install from a file"; } }
        internal static string New_Server { get { return "<New server...>"; } }
        internal static string Unable_to_get_versions_info { get { return "Unable to get the versions information"; } }
        internal static string Unknown_error { get { return "Unknown error"; } }

        /// <summary>
        /// The busy animation: a blank placeholder of the size shown
        /// </summary>
        internal static Image Progress { get { return new Bitmap(32, 32); } }
    }
}
