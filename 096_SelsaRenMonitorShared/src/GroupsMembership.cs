namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Built-in Windows groups the monitoring account should belong to; each name, split into words, is a group name.
    /// </summary>
    public enum GroupsMembership
    {
        PerformanceMonitorUsers,
        PerformanceLogUsers,
        DistributedCOMUsers
    }
}
