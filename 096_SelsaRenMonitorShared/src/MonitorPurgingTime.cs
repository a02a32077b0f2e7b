/*
 * Per-source purge settings. A master AutomatedPurgingOn flag is followed by an on flag and a
 * period value for each of alerts, measured values, query waits and deadlocks. All are marked
 * Updatable.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorPurgingTime : MonitorPoco<MonitorPurgingTime>, ISource
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember, Updatable] public bool AutomatedPurgingOn { get; set; }
        [DataMember, Updatable] public bool AlertsPeriodOn { get; set; }
        [DataMember, Updatable] public bool MeasuredValuesPeriodOn { get; set; }
        [DataMember, Updatable] public bool QueryWaitsPeriodOn { get; set; }
        [DataMember, Updatable] public bool DeadlocksPeriodOn { get; set; }
        /// <summary>
        /// Each period value starts at DEFAULT_DAYS, which is 30, on a newly constructed instance.
        /// </summary>
        [DataMember, Updatable] public int AlertsPeriodValue { get; set; } = DEFAULT_DAYS;
        [DataMember, Updatable] public int MeasuredValuesPeriodValue { get; set; } = DEFAULT_DAYS;
        [DataMember, Updatable] public int QueryWaitsPeriodValue { get; set; } = DEFAULT_DAYS;
        [DataMember, Updatable] public int DeadlocksPeriodValue { get; set; } = DEFAULT_DAYS;

        public static string TABLE_NAME = "SelsaRen.MonitorPurgingTime";

        private static int DEFAULT_DAYS = 30;
    }
}
