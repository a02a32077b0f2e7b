namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// MS SQL Server statuses
    /// </summary>
    public enum ServerStatus
    {
        /// <summary>
        /// Zero value, so a new status reads as Connecting.
        /// </summary>
        Connecting,
        Online,
        Offline,
        Refreshing,
        LoginError,
        Unknown,
        Checking
    }
}
