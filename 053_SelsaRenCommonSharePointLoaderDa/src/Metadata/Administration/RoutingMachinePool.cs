/*
 * Groups routing target machines into a pool, listing each as a RoutingMachineInfo together with a
 * ping availability threshold held as a double.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class RoutingMachinePool : PersistedBaseItem
    {
        internal RoutingMachinePool(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public List<RoutingMachineInfo> MachineTargets
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public double PingAvailabilityThreshold
        {
            get;
            internal set;
        }
    }
}
