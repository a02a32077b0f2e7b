/*
 * Holds per-server index monitoring settings as a serializable data contract record: whether index
 * monitoring is on, and a minimum index size.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorIndexSettings : MonitorPoco<MonitorIndexSettings>
    {
        /// <summary>
        /// Unlike the other records, Id here also carries Updatable.
        /// </summary>
        [DataMember]
        [Updatable]
        public override Guid Id { get; set; }
        [DataMember]
        [Updatable]
        public Guid ServerId { get; set; }
        [DataMember]
        [Updatable]
        public bool IndexMonitoringEnabled { get; set; }
        [DataMember]
        [Updatable]
        public double MinimumIndexSize { get; set; }
        public MonitorIndexSettings()
        {
        }

        public static string TABLE_NAME = "SelsaRen.MonitorIndexSettings";
    }
}
