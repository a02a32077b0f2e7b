/*
 * Serializable message carrying one InstanceStatus, filled by the second constructor or by the
 * setter.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.SystemStatus;

namespace SelsaRen.Comply.Shared.Messages
{
    /// <summary>
    /// The KnownType entries let a data contract serializer accept CentralInstanceStatus and
    /// AuditingInstanceStatus objects in the InstanceStatus property.
    /// </summary>
    [Serializable]
    [KnownType(typeof(CentralInstanceStatus))]
    [KnownType(typeof(AuditingInstanceStatus))]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommAlertsGetInstanceStatus : CommMessageBase
    {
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
