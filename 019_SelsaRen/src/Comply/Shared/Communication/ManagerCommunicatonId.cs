using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;

    [Serializable]
    [Obfuscation(Exclude=true, ApplyToMembers=true)]
    public class ManagerCommunicatonId : CommunicationId
	{
		/// <summary>
		/// Constructs internal structure needed by communication layer.
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public ManagerCommunicatonId(string serverName)
		{
            SelsaRen.Comply.Shared.Helpers.CodeContract.ArgumentNotNull(serverName, "serverName");

			ServerName = serverName;
			Id = "SelsaRenManager";
		}
	}
}
