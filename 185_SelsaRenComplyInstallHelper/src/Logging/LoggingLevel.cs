namespace SelsaRen.Comply.Install.Helper.Logging
{
    /// <summary>
    /// Defines logging level.
    /// </summary>
    /// <remarks>Explicit numbers are assigned to
    /// demonstrate compatibility with log4net and
    /// Jakarta.</remarks>
    public enum LoggingLevel
    {
        /// <summary>
        /// Do not log events
        /// </summary>
        NoLogging = int.MaxValue,

        /// <summary>
        /// Logs all events
        /// </summary>
        All = 0,

        /// <summary>
        /// Traces up to assembly entry method
        /// </summary>
        Trace = 1,

        /// <summary>
        /// Prints informational messages that support debugging
        /// </summary>
        Debug = 2,

        /// <summary>
        /// Prints informational messages that support tracking 
        /// </summary>
        Information = 3,

        /// <summary>
        /// Prints warning messages
        /// </summary>
        Warning = 4,

        /// <summary>
        /// Logs error messages
        /// </summary>
        Error = 5,

        /// <summary>
        /// Logs fatal errors
        /// </summary>
        Fatal = 6
    }
}
