using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Reply that carries a zipped log archive from one instance.
    /// </summary>
    [Serializable]
    public class CommLogsAuditingResponse : CommMessageBase
    {
        /// <summary>
        /// Needed to build the message without arguments; both properties stay null.
        /// </summary>
        public CommLogsAuditingResponse()
        {
        }

        /// <summary>
        /// Instance id of sender of logs
        /// </summary>
        public InstanceId InstanceId { get; set; }

        /// <summary>
        /// Zipped auditing logs
        /// </summary>
        public byte[] ZippedLogs { get; set; }

        /// <summary>
        /// Constructor for CommLogsAuditingResponse
        /// </summary>
        /// <param name="instanceId">Instance id of sender of logs</param>
        /// <param name="zippedLogs">Zipped auditing logs</param>
        public CommLogsAuditingResponse(InstanceId instanceId, byte[] zippedLogs) 
        {
            // Tells which instance the logs came from when several instances reply.
            this.InstanceId = instanceId;
            // The byte array is stored by reference, not copied.
            this.ZippedLogs = zippedLogs;
        }
    }
}
