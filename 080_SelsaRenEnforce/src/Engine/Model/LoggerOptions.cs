using System;
using System.Runtime.CompilerServices;
using SelsaRen.Enforce.Engine.Model;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Enum defines mode for log operations.
    /// </summary>
    public enum LoggerOperationType
    {
        /// <summary>
        /// Log is turned off
        /// </summary>
        DoNotLog,
        /// <summary>
        /// New log file is appended after the previous log file
        /// </summary>
        Append,
        /// <summary>
        /// Previous log file is overwritten
        /// </summary>
        Overwrite
    }

    /// <summary>
    /// Enum defines log filter type
    /// </summary>
    public enum LoggerFilterType
    {
        /// <summary>
        /// Log everything is performed during log operations
        /// </summary>
        Everything,
        /// <summary>
        /// Log only errors and traces  is performed during log operations
        /// </summary>
        ErrorsAndTraces
    }
}
