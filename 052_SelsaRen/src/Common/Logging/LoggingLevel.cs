#region Used namespaces

using System.Diagnostics;
using SelsaRen.Common.Misc;

#endregion

namespace SelsaRen.Common.Logging
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// defines the level of priority of a logged message
    /// </summary>
    /// ------------------------------------------------------------------
    public enum LoggingLevel
    {
        #region Enumerations

        /// <summary>
        /// This level is above all others, so no messages are logged
        /// </summary>
        NoLogging = int.MaxValue,

        /// <summary>
        /// The name older callers use for NoLogging
        /// </summary>
        None = NoLogging,

        /// <summary>
        /// This level means, that all messages will be logged
        /// </summary>
        All = 0, //All messages are logged

        /// <summary>
        /// Higher level than all
        /// </summary>
        Trace = 1, //Logs every user interaction with program (progress, UI messages)

        /// <summary>
        /// Higher level than Trace
        /// </summary>
        Debug = 2, //Tracks all debug information and attempting of action

        /// <summary>
        /// The name the monitor updater uses for Debug
        /// </summary>
        DebugPlus = Debug,

        /// <summary>
        /// Highter level than Debug
        /// </summary>
        Information = 3, //Normal flow information

        /// <summary>
        /// The name older callers use for Information
        /// </summary>
        Info = Information,

        /// <summary>
        /// Highter level than Info
        /// </summary>
        UiMessage = 4, // Logs every message seen to user

        /// <summary>
        /// Highter level than UiMessage
        /// </summary>
        Warning = 5, //Warnings

        /// <summary>
        /// Highter level than Warning
        /// </summary>
        Error = 6, //Contains mainly catch and handle exceptions

        /// <summary>
        /// Higher level than Error
        /// </summary>
        Fatal = 7

        #endregion
    }
}
