/*
 * Serializable alert action profile record: a Guid Id, an updatable Name and its table name.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorAlertActionProfile : MonitorPoco<MonitorAlertActionProfile>
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember, Updatable] public string Name { get; set; }

        public static string TABLE_NAME = "SelsaRen.MonitorAlertActionProfiles";
    }
}
