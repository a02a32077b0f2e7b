using System;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Shared.Interfaces
{
    /// <summary>
    /// What the report engine reads from the monitor's cache.
    /// </summary>
    public interface IReportingMessenger
    {
        MonitorCustomReportsTypes GetCustomReportMetric(Guid metricId);

        MonitorMachine GetMachineById(Guid id);

        MonitorDatabase GetDatabaseById(Guid databaseId);

        MonitorServer GetServerById(Guid serverId);

        Theme GetCurrentUserTheme(string username);
    }
}
