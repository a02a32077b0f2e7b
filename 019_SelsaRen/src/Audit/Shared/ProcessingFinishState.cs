namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Represents end state from processing of the package
    /// </summary>
    public enum ProcessingFinishState
    {
        /// <summary>
        /// Normal state
        /// </summary>
        Normal,
        /// <summary>
        /// If events in package are unsupported
        /// </summary>
        Unsupported,
        /// <summary>
        /// Occurs if triggers returned errors
        /// </summary>
        Exception,
        /// <summary>
        /// If time for processing this package is too long 
        /// </summary>
        TimeOut
    }
}
