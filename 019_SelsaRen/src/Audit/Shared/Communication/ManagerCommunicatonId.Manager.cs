/*
 * Manager identity whose id appends the current process id, so two manager processes on one server
 * get distinct ids.
 */
using System;
using SelsaRen.Audit.Shared.Helpers;

namespace SelsaRen.Audit.Shared.Communication
{
	[Serializable]
	public class ManagerCommunicatonId : CommunicationId
	{
		public ManagerCommunicatonId(String serverName)
		{
			CodeContract.ArgumentNotNull(serverName, "serverName");

			this.ServerName = serverName;
			this.Id = "SelsaRenManager" + System.Diagnostics.Process.GetCurrentProcess().Id;
		}
	}
}
