#region Using directives


#endregion

namespace SelsaRen.Discover.UI.Enums
{
    /// <summary>
    /// Different kind of authentication when connecting to a SQL Server
    /// </summary>
    public enum ServerAuthentication
    {
        /// <summary>
        /// Windows authentication when connecting to a SQL Server
        /// </summary>
        Windows,
        /// <summary>
        /// The user has to suppy user name and password
        /// </summary>
        SqlServer
    }
}
