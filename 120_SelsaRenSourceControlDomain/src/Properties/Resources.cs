namespace SelsaRen.SourceControl.Domain.Properties
{
    /// <summary>
    /// The domain's fixed texts.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The marker every dedicated-model framework object carries in its name.</summary>
        internal static string UNIQUE_FO_NAME_VALUE => "SelsaRen_SourceControl";

        internal static string CUSTOM_SCRIPTS => "CustomScripts";

        /// <summary>The start of SQL Server's message when a login cannot open the database.</summary>
        internal static string SQL_LOGIN_FAILED => "Cannot open database \"{0}\" requested by the login.";
    }
}
