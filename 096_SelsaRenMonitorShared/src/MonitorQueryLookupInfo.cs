/*
 * Serializable lookup entry that names an item for a source, with an integer Type code and an
 * Enabled flag.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorQueryLookupInfo : MonitorPoco<MonitorQueryLookupInfo>
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public Guid SourceId { get; set; }
        [DataMember] public int Type { get; set; }
        [DataMember] public bool Enabled { get; set; }

        public static string TABLE_NAME = "SelsaRen.MonitorQueryLookupInfo";
    }
}
