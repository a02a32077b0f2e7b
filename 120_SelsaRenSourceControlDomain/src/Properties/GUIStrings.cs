namespace SelsaRen.SourceControl.Domain.Properties
{
    /// <summary>
    /// The domain's texts shown to the user.
    /// </summary>
    internal static class GUIStrings
    {
        internal static string BUILT_IN_TOOL => "Integrated";

        internal static string SQL_FORMATTED_LOGIN_FAILED => "The login failed for the database {0}.";

        internal static string LOG_ERROR_FORMATING_SERVER_NAME => "The server name {0} could not be formatted.";

        internal static string SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT => "Creating the synchronization script...";
    }
}
