#region Using directives

using System;

#endregion

namespace SelsaRen.Discover.UI.Enums
{
    /// <summary>
    /// Diffenrent kinds of notifications
    /// </summary>
    [Flags]
    public enum NotificationEvent
    {
        /// <summary>
        /// Signals that no notification is needed
        /// </summary>
        None = 0,
        /// <summary>
        /// Signals that scanning of the enviroment have started
        /// </summary>
        ScanStarted = 1,
        /// <summary>
        /// Signals that scanning of the enviorment have finished
        /// </summary>
        ScanFinished = 2,
        /// <summary>
        /// Signals that scanning process found a new SQL Server instance
        /// </summary>
        NewServerFound = 4,
        /// <summary>
        /// Signals that scanning process have failed
        /// </summary>
        Failed = 8
    }
}
