using System;

namespace SelsaRen.Common.Discovery.Enums
{
    /// <summary>
    /// Methods with which an instance was discovered
    /// </summary>
    [Flags]
    public enum DiscoveryMethod
    {
        Registry = 1,
        WMI = 2,
        SCM = 4,
        SSRP = 8,
        IpPortScan = 16,
        DomainScan = 32
    }
}
