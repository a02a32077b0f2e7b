using System.Reflection;
using SelsaRen.Comply.Shared.Configuration;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Communication
{
	using System;

	/// <summary>
	/// Client communication identifier.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude=true, ApplyToMembers=true)]
	public class CentralCommunicationId: CommunicationId
	{
		/// <summary>
		/// Constructs internal structure needed by communication layer.
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="port"></param>
		/// <returns></returns>
		public CentralCommunicationId(string serverName, int port)
		{
			CodeContract.ArgumentNotNull(serverName, "serverName");
			CodeContract.ArgumentConditionIsTrue(port > 0, "port must be greater than zero");

			ServerName = serverName;
			Port = port;

			Id = "Central";
		}

		public static CentralCommunicationId GetFromConfig()
		{
			var cfg = SystemConfig.Read();
			return new CentralCommunicationId(cfg.CentralHostName, cfg.CentralPort);
		}

		/// <summary>
		/// Port of the communication
		/// </summary>
		public int Port { get; private set; }
	}
}
