namespace SelsaRen.Comply.Shared.Alerts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the report for crd size monitor.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrdSizeReport : AlertReport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CrdSizeReport" /> class.
        /// </summary>
        /// <param name="monitor">The monitor from which to take the data for report</param>
        /// <param name="toggled">True if monitor is triggered for the first time, false if
        /// it was already in toggled mode.</param>
        public CrdSizeReport(CrdSizeMonitor monitor, bool toggled = false)
        {
            AlertId = monitor.Id;
            AlertName = monitor.Name;
            InstanceId = monitor.InstanceId;
            // The toggled flag chooses the back-to-normal options; each set is cloned so the
            // monitor's templates stay unfilled.
            Options = !toggled ? monitor.ReportOptions.Clone() : monitor.ToggledReportOptions.Clone();

            Options.FillInTheReport(monitor);
        }
    }
}
