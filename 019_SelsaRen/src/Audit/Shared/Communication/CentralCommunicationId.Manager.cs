/*
 * Identity of the central endpoint: a fixed id "Central" with a non-null server name and a port
 * above zero, which the client combines into its net.tcp address.
 */
using System;
using SelsaRen.Audit.Shared.Helpers;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class CentralCommunicationId : CommunicationId
	{
		public CentralCommunicationId(string serverName, Int32 port)
		{
			CodeContract.ArgumentNotNull(serverName, "serverName");
			CodeContract.ArgumentConditionIsTrue(port > 0, "port must be greater than zero");
			this.ServerName = serverName;
			this.Port = port;
			this.Id = "Central";
		}

		public Int32 Port { get; private set; }
	}
}
