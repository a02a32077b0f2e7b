namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Different logging levels that are based on log4net's levels
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// Logging is off
        /// </summary>
        NoLogging = int.MaxValue,
        /// <summary>
        /// When this state is used we want to log everything - and add Trace and Debug log versions 
        /// to needed places to catch path of code
        /// </summary>
        All = 0,
        /// <summary>
        /// Trace log version is used when we need to catch case of code
        /// </summary>
        Trace = 1,
        /// <summary>
        /// Debug log version is lower level version of log that do not have capacity of Info
        /// </summary>
        Debug = 2,
        /// <summary>
        /// Information log level may be used for verbose testing and troubleshooting of the issues
        /// </summary>
        Information = 3,
        /// <summary>
        /// Warning log log level may be used to log that something is wrong but that does not necessary bring system 
        /// to the state that requires immediate attension
        /// </summary>
        Warning = 4,
        /// <summary>
        /// Error log level will be used to log all bad situations and events that looks as software issue
        /// </summary>
        Error = 5,
        /// <summary>
        /// Fatal log level logs if critical error occured and (may) cause software to exit
        /// </summary>
        Fatal = 6        
    }
}
