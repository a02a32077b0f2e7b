using System;

namespace SelsaRen.Common.Discovery.Enums
{
    /// <summary>
    /// State of the search for an instance
    /// </summary>
    [Flags]
    public enum SearchState
    {
        IpDiscovered = 1,
        DomainDiscovered = 2,
        PortSeaching = 4,
        TryToConnect = 8,
        RegistryDiscovered = 16,
        Canceled = 32,
        Finished = 64
    }
}
