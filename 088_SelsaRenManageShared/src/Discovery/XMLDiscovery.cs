using System.Collections.Generic;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Shared.Discovery
{
    /// <summary>
    /// One entry of the discovery results file (DiscoveryServers.xml): the servers a discovery job found and the folder they go to.
    /// </summary>
    public class XMLDiscovery
    {
        public int JobId { get; set; }

        public List<ServerInstance> NewFoundServers { get; set; } = new List<ServerInstance>();

        public string Folder { get; set; }
    }
}
