/*
 * Holds the baseline settings for one measurement on one server as a serializable data contract
 * record. It carries an optional date window in FromDate and ToDate and a flag for automatic
 * calculation.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorBaselineConfig : MonitorPoco<MonitorBaselineConfig>
    {
        [DataMember]
        public override Guid Id { get; set; }
        [DataMember]
        [Updatable]
        public Guid ServerId { get; set; }
        [DataMember]
        [Updatable]
        public Guid MeasurementId { get; set; }
        /// <summary>
        /// Nullable, so either end of the window can be left open.
        /// </summary>
        [DataMember]
        [Updatable]
        public DateTimeOffset? FromDate { get; set; }
        [DataMember]
        [Updatable]
        public DateTimeOffset? ToDate { get; set; }
        [DataMember]
        public bool AutomaticCalculation { get; set; }
        public MonitorBaselineConfig()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorBaselineConfigs";
    }
}
