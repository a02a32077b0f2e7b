/*
 * Links a routing rule to the machine pool it points at, held as a RoutingMachinePool object.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class RoutingRule : BaseMetadata
    {
        internal RoutingRule(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public RoutingMachinePool MachinePool
        {
            get;
            internal set;
        }
    }
}
