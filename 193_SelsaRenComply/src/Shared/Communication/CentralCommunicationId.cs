using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Communication
{
    [Obfuscation(Exclude = true,ApplyToMembers = true)]
    [Serializable]
    public class CentralCommunicationId : CommunicationId
    {
        /// <summary>
	      /// Connected to Central
        /// </summary>
        /// <param name="serverName">IP address or hostname or DNS name of the service</param>
        /// <param name="port">Port over which connection is made</param>
        public CentralCommunicationId(string serverName, int port)
        {
            CodeContract.ArgumentNotNull(serverName, "serverName");
            CodeContract.ArgumentConditionIsTrue(port > 0, "port must be greater than zero");
            this.ServerName = serverName;
            this.Port = port;
            this.Id = "Central";
        }

        public static CentralCommunicationId GetFromConfig()
        {
            var cfg = SystemConfig.Read();
            return new CentralCommunicationId(cfg.CentralHostName, cfg.CentralPort);
        }
        public int Port { get; private set; }
    }
}
