using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Shared.Discovery
{
    /// <summary>
    /// How a registered server was found: the instance, with its address and credentials.
    /// </summary>
    [DataContract]
    public class DiscoveryParams
    {
        public DiscoveryParams(ServerInstance serverInstance)
        {
            ServerInstance = serverInstance;
        }

        [DataMember(EmitDefaultValue = false)]
        public ServerInstance ServerInstance { get; set; }
    }
}
