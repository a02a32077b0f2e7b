using System;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Represents the report options for a monitor. 
    /// </summary>
    [Serializable]
    [DataContract]
    public class AlertReportOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertReportOptions"/> class.
        /// </summary>
        public AlertReportOptions()
        {
            // Gives the GUI flag even when no options are given; the email flag has to be added on
            // purpose.
            NotificationOptions = InformMe.ThroughGui;
        }

        /// <summary>
        /// Gets or sets how should the user be informed when this monitor triggers.
        /// CRD Server only. 
        /// </summary>
        [DataMember]
        public InformMe NotificationOptions { get; set; }

        /// <summary>
        /// Gets or sets whether this monitor should aggregate the reports. 
        /// </summary>
        [DataMember]
        public bool ShouldBeAggregated { get; set; }

        /// <summary>
        /// Gets or sets if reports for this monitor need to throttled.
        /// </summary>
        [DataMember]
        public bool ThrottleReports { get; set; }

        /// <summary>
        /// Gets or sets the email address to which reports for this monitor are sent. 
        /// </summary>
        [DataMember]
        public string EmailTo { get; set; }

        /// <summary>
        /// Gets or sets the title to which reports for this monitor are sent. 
        /// </summary>
        [DataMember]
        public string UserTitle { get; set; }

        /// <summary>
        /// Gets or sets the summary to which reports for this monitor are sent. 
        /// </summary>
        [DataMember]
        public string UserSummary { get; set; }

        /// <summary>
        /// Gets or sets the short summary to which reports for this monitor are sent. 
        /// </summary>
        [DataMember]
        public string Summary { get; set; }

        /// <summary>
        /// Gets or sets the severity in which reports for this monitor are reported at. 
        /// </summary>
        [DataMember]
        public Severity Severity { get; set; }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns>A copy.</returns>
        public AlertReportOptions Clone()
        {
            // A shallow copy; every member is a string, a bool or an enum, so changing the copy
            // leaves the monitor's options unchanged.
            return (AlertReportOptions)MemberwiseClone();
        }

        /// <summary>
        /// Fills variables through template.
        /// </summary>
        /// <param name="monitor">The monitor to use for filling.</param>
        public void FillInTheReport(AlertsMonitor monitor)
        {
            // Replaces the template text in place, so calling it a second time on the same object
            // has no placeholders left to fill.
            UserSummary = monitor.FillTemplate(UserSummary);
            UserTitle = monitor.FillTemplate(UserTitle);
        }

        /// <summary>
        /// Updates the monitor report settings according to the supplied ones.
        /// </summary>
        /// <param name="reportOptions">The supplied report options.</param>
        public void UpdateSettings(AlertReportOptions reportOptions)
        {
            // Copies delivery settings only; title, summary and short summary are kept so that
            // custom report text is not overwritten.
            NotificationOptions = reportOptions.NotificationOptions;
            ShouldBeAggregated = reportOptions.ShouldBeAggregated;
            ThrottleReports = reportOptions.ThrottleReports;
            EmailTo = reportOptions.EmailTo;
            Severity = reportOptions.Severity;
        }
    }
}
