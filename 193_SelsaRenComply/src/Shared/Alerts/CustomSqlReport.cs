namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;
    using SelsaRen.Comply.Shared.Alerts.Monitors;

    /// <summary>
    /// Represents the report for custom SQL monitor: its script's result, or its error.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CustomSqlReport : AlertReport
    {
        /// <param name="monitor">The monitor from which to take the data for report.</param>
        public CustomSqlReport(CustomSqlAlertMonitor monitor)
        {
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            Options = (monitor.ScriptErrorMessage != null ? monitor.ToggledReportOptions : monitor.ReportOptions).Clone();

            Options.FillInTheReport(monitor);
        }
    }
}
