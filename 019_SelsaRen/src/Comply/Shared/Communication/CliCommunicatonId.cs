/*
 * Identifies the CLI manager endpoint on one machine by pairing a non-null server name with the
 * fixed Id "CliManager", and GetLocal builds one for the current machine name.
 */
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;

	[Serializable]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class CliCommunicatonId : CommunicationId
	{
		/// <summary>
		/// Constructs internal structure needed by communication layer.
		/// </summary>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public CliCommunicatonId(string serverName)
		{
			CodeContract.ArgumentNotNull(serverName, "serverName");

			ServerName = serverName;
			Id = "CliManager";
		}

		public static CommunicationId GetLocal()
		{
			return new CliCommunicatonId(Environment.MachineName);
		}
	}
}
