using System;

namespace SelsaRen.Manage.UI.Classes.Enums
{
    /// <summary>
    /// Specifies whether an object should be added, edited, or deleted.
    /// Default value is Add
    /// </summary>
    public enum AddEditDeleteCloneEnums
    {
        /// <summary>
        /// Being the first member, Add is the value 0 and therefore the default.
        /// </summary>
        Add,
        Edit,
        Delete,
        Clone
    }

    /// <summary>
    /// The connection mode of XPageManager
    /// </summary>
    public enum ConnectionMode
    {
        Server,
        Crd,
        EditServer,
        EditCrd
    }

    public enum DashboardChartEnums
    {
        Snapshot,
        Server
    }

    /// <summary>
    /// Values are powers of two so several events can be combined in one value.
    /// </summary>
    [Flags]
    public enum NotificationEvent
    {
        None = 0,
        ScanStarted = 1,
        ScanFinished = 2,
        NewServerFound = 4
    }

    public enum Severity
    {
        /// <summary>
        /// Numeric order follows severity, so higher values compare as more severe.
        /// </summary>
        High = 2,
        Medium = 1,
        Low = 0
    }
}
