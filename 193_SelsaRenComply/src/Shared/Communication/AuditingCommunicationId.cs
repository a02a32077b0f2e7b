/*
 * Identifies an auditing instance endpoint: the server name is the instance's host name and the id
 * is a fixed prefix plus the instance name formatted for communication ids, and equality compares
 * those two parts.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class AuditingCommunicationId : CommunicationId
    {
        public AuditingCommunicationId(InstanceName fullInstanceName)
        {
            this.FullInstanceName = fullInstanceName;
            this.ServerName = fullInstanceName.HostName;
            this.Id = "AuditingInstance.{0}".FormatWith(FullInstanceName.GetSqlInstanceNameForCommunicationId());
        }

        public InstanceName FullInstanceName { get; set; }
    }
}
