namespace SelsaRen.Audit.Shared.Event
{
    /// <summary>
    /// Work sleeve event sources
    /// </summary>
    public enum EventSources
    {
        /// <summary>
        /// Trace
        /// </summary>
        Trace,
        /// <summary>
        /// Internal
        /// </summary>
        Internal,
        /// <summary>
        /// Before after
        /// </summary>
        BeforeAfter
    }
}
