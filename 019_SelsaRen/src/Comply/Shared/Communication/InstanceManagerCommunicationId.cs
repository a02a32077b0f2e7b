using System.Reflection;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;

	/// <summary>
	/// Client communication identifier.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class InstanceManagerCommunicationId : CommunicationId
	{
		/// <summary>
		/// Constructs internal structure needed by communication layer.
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public InstanceManagerCommunicationId(string serverName)
		{
			ServerName = serverName;
			Id = "InstanceManager";
		}
	}
}
