/*
 * Holds the settings for one discovery scan as plain get/set properties with no checks: domain
 * credentials, an IP range kept as text, a port range as integers, and on/off flags that pick
 * which scans run.
 */
namespace SelsaRen.Manage.UI.Classes
{
    public class DiscoveryOptions
    {
        public DiscoveryOptions()
        { }

        public string DomainLogin { get; set; }

        public string DomainName { get; set; }

        public string DomainPassword { get; set; }

        public bool DomainScanEnabled { get; set; }

        public string IpRangeFrom { get; set; }

        public string IpRangeTo { get; set; }

        public bool IpScanEnabled { get; set; }

        /// <summary>
        /// Both port bounds are zero until set, and nothing here ensures From is not above To.
        /// </summary>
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

        public bool isDomainScan { get; set; }
    }
}
