using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.Discovery
{
    /// <summary>
    /// One entry of the discovery audit file: the servers a scheduled discovery job has found.
    /// </summary>
    public class XMLDiscoveryAudit
    {
        public int JobId { get; set; }

        public List<string> Servers { get; set; } = new List<string>();
    }
}
