namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using SelsaRen.Comply.Shared.Alerts.Monitors;

    /// <summary>
    /// Represents the report for SQL Server connectivity monitor.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SqlConnectivityReport : AlertReport
    {
        /// <param name="monitor">The monitor from which to take the data for report.</param>
        /// <param name="toggled">True for the report that the connection is back.</param>
        public SqlConnectivityReport(SqlConnectivityMonitor monitor, bool toggled)
        {
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            Options = !toggled ? monitor.ReportOptions.Clone() : monitor.ToggledReportOptions.Clone();

            Options.FillInTheReport(monitor);
        }
    }
}
