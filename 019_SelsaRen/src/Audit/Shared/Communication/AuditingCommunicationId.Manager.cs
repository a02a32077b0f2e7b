/*
 * Communication identity for an auditing instance: the host name becomes the server name, and the
 * id is "AuditingInstance." followed by the value GetSqlInstanceNameForCommunicationId returns for
 * that instance.
 */
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class AuditingCommunicationId : CommunicationId
	{
		public AuditingCommunicationId(InstanceName fullInstanceName)
		{
			FullInstanceName = fullInstanceName;
			ServerName = fullInstanceName.HostName;
			Id = String.Format("{0}.{1}", "AuditingInstance", FullInstanceName.GetSqlInstanceNameForCommunicationId());

		}

		public InstanceName FullInstanceName { get; set; }
	}
}
