/*
 * Installer identity: the given server name with fixed id "Installer", without argument checks.
 */
using System;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class InstallerCommunicationId : CommunicationId
	{
		public InstallerCommunicationId(string serverName)
		{
			this.ServerName = serverName;
			this.Id = "Installer";
		}
	}
}
