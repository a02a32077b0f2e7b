/*
 * Serializable row of alert counts by severity for one source and measurement, over the range from
 * FromTime to ToTime.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorAlertView : MonitorPoco<MonitorAlertView>, ISource
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public Guid MeasurementId { get; set; }
        [DataMember] public DateTimeOffset FromTime { get; set; }
        [DataMember] public DateTimeOffset ToTime { get; set; }
        [DataMember] public virtual int LowAlerts { get; set; }
        [DataMember] public virtual int MediumAlerts { get; set; }
        [DataMember] public virtual int HighAlerts { get; set; }
        /// <summary>
        /// Not a DataMember, so it is computed from the three counts, including any overrides,
        /// rather than serialized.
        /// </summary>
        public virtual int TotalAlerts => LowAlerts + MediumAlerts + HighAlerts;

        public static string TABLE_NAME = "SelsaRen.MonitorAlertsMainView";
    }
}
