/*
 * Serializable record of one raised alert, linked by Guid to its source, measurement and measured
 * value. It carries severity, state, a checked flag, comment, description, raise time and
 * resolution details.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAlert : MonitorPoco<MonitorAlert>, ISource
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public Guid MeasurementId { get; set; }
        [DataMember] public Guid MeasuredValueId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public AlertSeverity Severity { get; set; }
        [DataMember] public bool Checked { get; set; }
        [DataMember] public AlertState State { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public DateTimeOffset TimeRaised { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Nullable, so an alert can exist with no resolution time set.
        /// </summary>
        [DataMember] public DateTimeOffset? TimeResolved { get; set; }
        [DataMember] public string UserResolved { get; set; }

        /// <summary>
        /// Schema-qualified, bracket-quoted table name for this record type.
        /// </summary>
        public static string TABLE_NAME = "[SelsaRen].[MonitorAlerts]";
    }
}
