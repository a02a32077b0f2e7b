namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Unprocessed operations types
    /// </summary>
    public enum UnprocessedOperations
    {
        /// <summary>
        /// Represents unprocessed error trace
        /// </summary>
        Error = 10000,
        /// <summary>
        /// Represents all others types of trace
        /// </summary>
        Other = 10001
    }
}
