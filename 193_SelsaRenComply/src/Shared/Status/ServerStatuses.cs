namespace SelsaRen.Comply.Shared.Status
{
    /// <summary>
    /// Current server status 
    /// </summary>
    public enum ServerStatuses : int
    {
        /// <summary>
        /// Explicit values keep the stored or transmitted number fixed if members are reordered.
        /// </summary>
        Stopped = 0,
        Running = 1,
    }

}
