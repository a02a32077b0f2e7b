/*
 * Alert grouped by measurement, with source and server identity, per-severity counts, a checked
 * flag and the date raised. Unlike the other records here, it has no DataContract or DataMember
 * attributes and uses DateTime rather than DateTimeOffset.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Shared
{
    public class MonitorGroupedAlert : MonitorPoco<MonitorGroupedAlert>
    {
        public string Comment { get; set; }

        public string Description { get; set; }

        public override Guid Id { get; set; }

        public Guid MeasurementId { get; set; }

        public int MeasurementGroup { get; set; }

        public int MeasurementType { get; set; }

        public string Name { get; set; }

        public Guid SourceId { get; set; }

        public string SourceName { get; set; }

        public DateTime DateRaised { get; set; }

        public int HighAlerts { get; set; }

        public int MediumAlerts { get; set; }

        public int LowAlerts { get; set; }

        public Guid ServerId { get; set; }

        public bool Checked { get; set; }

        public MonitorGroupedAlert() { }
    }
}
