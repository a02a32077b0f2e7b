/*
 * Serializable message pairing an InstanceId with a byte array of zipped logs. The two-argument
 * constructor stores that array as given, and the empty constructor leaves both members at their
 * defaults.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommLogsAuditingResponse : CommMessageBase
    {
        public InstanceId InstanceId { get; set; }
        public byte[] ZippedLogs { get; set; }

        public CommLogsAuditingResponse()
        { }

        public CommLogsAuditingResponse(InstanceId instanceId, byte[] zippedLogs)
        {
            InstanceId = instanceId;
            ZippedLogs = zippedLogs;
        }
    }
}
