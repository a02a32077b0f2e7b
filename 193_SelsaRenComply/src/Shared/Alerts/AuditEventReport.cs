namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the report for audit event monitor.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AuditEventReport : AlertReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditEventReport"/> class. 
        /// </summary>
        /// <param name="monitor">The monitor from which to take the data for report.</param>
        public AuditEventReport(AuditEventMonitor monitor)
        {
            // Report ids and names follow the monitor at the moment the report is built.
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            // Cloned so that filling the template below does not write event values into the
            // monitor's own options.
            Options = monitor.ReportOptions.Clone();

            // With no matched event, the report uses the current time and an empty event id, as
            // the EventId member describes.
            if (monitor.AuditEventData != null)
            {
                TriggeredOn = monitor.AuditEventData.StartTime;
                EventId = monitor.AuditEventData.EventId;
            }
            else
            {
                TriggeredOn = DateTimeOffset.Now;
                EventId = Guid.Empty;
            }

            // Filled last, after the event data is in place, since the placeholders are read from
            // the monitor.
            Options.FillInTheReport(monitor);
        }
    }
}
