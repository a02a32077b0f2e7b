/*
 * Settings bag for a discovery run: which scans are enabled, plus the domain credentials, IP range
 * and port range they use. CreateDetails reads the enable flags and shows the range and domain
 * values only when the matching flag is true.
 */
namespace SelsaRen.Discover.UI.Classes
{
    public class DiscoveryOptions
    {
        public DiscoveryOptions()
        {

        }

        public string DomainLogin { get; set; }
        public string DomainName { get; set; }
        public string DomainPassword { get; set; }
        public bool DomainScanEnabled { get; set; }
        public string IpRangeFrom { get; set; }
        public string IpRangeTo { get; set; }
        public bool IpScanEnabled { get; set; }
        public int PortRangeFrom { get; set; }
        public int PortRangeTo { get; set; }
        public bool PortScanEnabled { get; set; }
        public bool ScmScanEnabled { get; set; }
        public bool SsrpScanEnabled { get; set; }
        public bool WmiScanEnabled { get; set; }


        public bool SQLScanEnabled { get; set; }
        public bool SSASScanEnabled { get; set; }
        public bool SSISScanEnabled { get; set; }
        public bool SSRSScanEnabled { get; set; }

        public bool AddPortsRegistry { get; set; }
        /// <summary>
        /// CreateDetails decides on the domain rows from DomainScanEnabled and never reads this
        /// flag.
        /// </summary>
        public bool isDomainScan { get; set; }
    }
}
