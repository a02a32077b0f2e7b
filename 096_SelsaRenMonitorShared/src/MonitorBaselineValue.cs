/*
 * Holds one computed baseline for a measurement from a source: average, minimum, maximum and
 * standard deviation. Each statistic is nullable, so an absent value stays distinct from zero.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorBaselineValue : MonitorPoco<MonitorBaselineValue>
    {
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        public Guid SourceId { get; set; }
        [DataMember]
        public Guid MeasurementId { get; set; }
        [DataMember]
        public Guid? WaitTypeId { get; set; }
        [DataMember]
        [Updatable]
        public double? Average { get; set; }
        [DataMember]
        public double? Min { get; set; }
        [DataMember]
        public double? Max { get; set; }
        [DataMember]
        [Updatable]
        public double? StdDeviation { get; set; }
        /// <summary>
        /// HourOfDay and DayOfWeek are both nullable ints with no range check here. A value may
        /// therefore carry an hour, a weekday, both or neither.
        /// </summary>
        [DataMember]
        public int? HourOfDay { get; set; }
        [DataMember]
        public int? DayOfWeek { get; set; }

        public MonitorBaselineValue()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorBaselineValues";
    }
}
