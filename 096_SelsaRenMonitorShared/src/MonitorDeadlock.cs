/*
 * Serializable record of one deadlock for a source and database name Guid, holding the time it was
 * raised and the PlanXdl text.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorDeadlock : MonitorPoco<MonitorDeadlock>, ISource
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public Guid DatabaseNameId { get; set; }
        [DataMember] public DateTimeOffset TimeRaised { get; set; }
        [DataMember] public string PlanXdl { get; set; }

        public static string TABLE_NAME = "[SelsaRen].[MonitorDeadlocks]";
    }
}
