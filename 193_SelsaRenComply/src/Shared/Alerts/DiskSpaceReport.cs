namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the report for disk space monitor.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DiskSpaceReport : AlertReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSpaceReport"/> class. 
        /// </summary>
        /// <param name="monitor">The monitor from which to take the data for report.</param>
        /// <param name="toggled">if set to <c>true</c> [toggled].</param>
        public DiskSpaceReport(DiskSpaceMonitor monitor, bool toggled = false)
        {
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            // When toggled, the toggled options are used, with their own severity and notification
            // settings.
            Options = !toggled ? monitor.ReportOptions.Clone() : monitor.ToggledReportOptions.Clone();

            Options.FillInTheReport(monitor);
        }
    }
}
