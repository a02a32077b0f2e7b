namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents connectivity central server report.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ConnectivityCentralReport : AlertReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectivityCentralReport" /> class.
        /// </summary>
        /// <param name="monitor">The monitor.</param>
        public ConnectivityCentralReport(ConnectivityMonitorCentral monitor)
        {
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            // Cloned so that filling the template leaves the monitor's options untouched.
            Options = monitor.ReportOptions.Clone();

            Options.FillInTheReport(monitor);
        }
    }
}
