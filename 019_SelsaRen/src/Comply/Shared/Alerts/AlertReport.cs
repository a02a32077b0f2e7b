/*
 * Holds one triggered alert as a data-contract object and converts it into an AlertReportEntity.
 * The default constructor stamps the report with the current local time and gives it default
 * options and an instance id, and callers then fill in the alert and event ids. ToEntity copies
 * the fields across and flattens Options and InstanceId into plain values.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public class AlertReport : IExtensibleDataObject
    {
        public AlertReport()
        {
            // DateTime.Now is local time, so the DateTimeOffset carries the machine's local UTC
            // offset.
            TriggeredOn = new DateTimeOffset(DateTime.Now);

            // Severity is not set in this initializer, so it keeps the enum's default value until
            // a caller replaces Options.
            Options = new AlertReportOptions
            {
                EmailTo = @"receiver@mailadress.com",
                NotificationOptions = InformMe.ByEmail | InformMe.ThroughGui,
                ShouldBeAggregated = true,
                UserTitle = "n/a",
                UserSummary = "n/a"
            };

            InstanceId = new InstanceId(new InstanceName("uninitialized!"));
        }

        [DataMember]
        public Guid AlertId { get; set; }

        [DataMember]
        public string AlertName { get; set; }

        [DataMember]
        public Guid EventId { get; set; }

        [DataMember]
        public InstanceId InstanceId { get; set; }

        [DataMember]
        public AlertReportOptions Options { get; set; }

        [DataMember]
        public DateTimeOffset? TriggeredOn { get; set; }

        /// <summary>
        /// Through IExtensibleDataObject, this keeps data members this contract does not know, so
        /// they survive a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Options and InstanceId are read directly, so both must be non-null. Summary is always
        /// empty, and a new Id is made on each call, so two calls give two entities with different
        /// Ids.
        /// </summary>
        public AlertReportEntity ToEntity()
        {
            var entity = new AlertReportEntity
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

            return entity;
        }
    }
}
