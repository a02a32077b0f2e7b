/*
 * Message carrying one InstanceStatus. The KnownType attributes let a data contract serializer
 * accept the auditing and central subclasses in that property.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Audit.Shared.SystemStatus;

namespace SelsaRen.Audit.Shared.Messages
{
    [Serializable]
    [KnownType(typeof (AuditingInstanceStatus))]
    [KnownType(typeof (CentralInstanceStatus))]
    public class CommAlertsGetInstanceStatus : CommMessageBase
    {
        /// <summary>
        /// Leaves InstanceStatus null.
        /// </summary>
        public CommAlertsGetInstanceStatus()
        {
        }

        public CommAlertsGetInstanceStatus(InstanceStatus instanceStatus)
        {
            InstanceStatus = instanceStatus;
        }

        public InstanceStatus InstanceStatus { get; set; }
    }
}
