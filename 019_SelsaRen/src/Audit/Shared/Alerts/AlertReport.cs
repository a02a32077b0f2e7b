/*
 * Holds one triggered alert as a data contract: ids, alert name, originating instance, report
 * options and trigger time. The constructor fills defaults, which the monitors overwrite with
 * object initializers. ToEntity then flattens the report into an AlertReportEntity for storage.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Represents a single alert "report" that is inserted into central repository.
    /// </summary>
    /// <remarks>We've named it "report" to make a distinction from alert class.</remarks>
    [DataContract]
    public class AlertReport : IExtensibleDataObject
    {
        public AlertReport()
        {
            // Uses the local clock and offset at construction time. DataMonitor overrides this
            // with the audit event's start time.
            TriggeredOn = new DateTimeOffset(DateTime.Now);
            Options = new AlertReportOptions()
            {
                EmailTo = "receiver@mailaddress.example",
                NotificationOptions = InformMe.ThroughGui | InformMe.ByEmail,
                ShouldBeAggregated = true,
                UserTitle = "n/a",
                UserSummary = "n/a"
            };
            InstanceId = new InstanceId(new InstanceName(), true);
        }

        [DataMember]
        public Guid AlertId { get; set; }
        [DataMember]
        public string AlertName { get; set; }
        [DataMember]
        public Guid EventId { get; set; }
        /// <summary>
        /// Not a DataMember. It holds members the DataContractSerializer did not recognise, so they
        /// survive a read-then-write round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
        [DataMember]
        public InstanceId InstanceId { get; set; }
        [DataMember]
        public AlertReportOptions Options { get; set; }
        /// <summary>
        /// Time when this alert report is triggered.
        /// </summary>
        [DataMember]
        public DateTimeOffset? TriggeredOn { get; set; }
        
        public AlertReportEntity ToEntity()
        {
            // Needs non-null Options and InstanceId, or this throws. Summary is always empty, and
            // Id is a new Guid on every call, so two calls give two distinct entities.
            AlertReportEntity result = new AlertReportEntity()
            {
                AlertName = AlertName,
                Severity = (int)Options.Severity,
                TriggeredOn = TriggeredOn,            
                ComplyInstanceName = InstanceId.GetFriendlyName(),
                Summary = string.Empty,
                UserTitle = Options.UserTitle,
                UserSummary = Options.UserSummary,
                Id = Guid.NewGuid(),
                AlertId = AlertId,
                EventId = EventId
            };
            return result;
        }
    }
}
