    

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// On which level to log exceptions
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// No log file is created.
        /// </summary>
        NoLogging = int.MaxValue,

        /// <summary>
        /// Log all files.
        /// </summary>
        All=0,

        /// <summary>
        /// Log trace and above.
        /// </summary>
        Trace,

        /// <summary>
        /// Log debug and above.
        /// </summary>
        Debug,

        /// <summary>
        /// Log information and above.
        /// </summary>
        Information,

        /// <summary>
        /// Log warnings and above.
        /// </summary>
        Warning,

        /// <summary>
        /// Log errors and above.
        /// </summary>
        Error,

        /// <summary>
        /// Log fatal exceptions.
        /// </summary>
        Fatal,
    }
}
