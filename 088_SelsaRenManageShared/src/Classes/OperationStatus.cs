/*
 * A data-contract record of one operation's progress and outcome: start and end times, a message,
 * percent done, a JobResultEnum result and an SPID. All six properties are DataMembers, so all of
 * them serialize.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Classes
{
    /// <summary>
    /// Describes the status of an operation
    /// </summary>
    [DataContract]
    public class OperationStatus
    {
        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int PercentDone { get; set; }

        [DataMember]
        public JobResultEnum Result { get; set; }

        [DataMember]
        public int SPID { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }
    }
}
