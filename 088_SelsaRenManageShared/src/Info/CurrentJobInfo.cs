/*
 * Carries a job's ID, start and end times and percent done as a data contract; any member left at
 * its default value is omitted when serialized.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class CurrentJobInfo
    {
        [DataMember(EmitDefaultValue = false)]
        public int JobID { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime StartTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime EndTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int PercentDone { get; set; }
    }
}
