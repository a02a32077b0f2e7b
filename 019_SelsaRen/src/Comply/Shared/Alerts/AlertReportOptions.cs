/*
 * Holds the data-contract delivery and display settings of an alert report. Clone gives a shallow
 * copy, and UpdateSettings copies in only the delivery settings from another instance.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public class AlertReportOptions : IExtensibleDataObject
    {
        public AlertReportOptions()
        {
            // Only GUI notification is on by default. Severity, the flags and the strings keep
            // their type defaults.
            NotificationOptions = InformMe.ThroughGui;
        }

        [DataMember]
        public string EmailTo { get; set; }

        [DataMember]
        public InformMe NotificationOptions { get; set; }

        [DataMember]
        public Severity Severity { get; set; }

        [DataMember]
        public bool ShouldBeAggregated { get; set; }

        [DataMember]
        [Obsolete("Use Alert object Description property")]
        public string Summary { get; set; }

        [DataMember]
        public bool ThrottleReports { get; set; }

        [DataMember]
        public string UserSummary { get; set; }

        [DataMember]
        public string UserTitle { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// A memberwise copy is enough here because every member is a string, enum or bool. The
        /// ExtensionData reference is shared with the original.
        /// </summary>
        public AlertReportOptions Clone()
        {
            return (AlertReportOptions)this.MemberwiseClone();
        }

        /// <summary>
        /// Severity, UserTitle, UserSummary and Summary are left unchanged. Passing null throws a
        /// NullReferenceException on the first read.
        /// </summary>
        public void UpdateSettings(AlertReportOptions reportOptions)
        {
            NotificationOptions = reportOptions.NotificationOptions;
            ShouldBeAggregated = reportOptions.ShouldBeAggregated;
            ThrottleReports = reportOptions.ThrottleReports;
            EmailTo = reportOptions.EmailTo;
        }
    }
}
