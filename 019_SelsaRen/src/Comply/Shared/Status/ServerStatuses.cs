namespace SelsaRen.Comply.Shared.Status
{
    /// <summary>
    /// Server statuses for logical servers
    /// </summary>
    public enum ServerStatuses
    {
        /// <summary>
        /// Stopped is 0, so a status that was never set reads as stopped.
        /// </summary>
        Stopped,
        Running,
    }
}
