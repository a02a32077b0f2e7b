/*
 * Service definition whose topology load first runs the inherited load and then fills Instances
 * with DistributedCacheServiceInstance wrappers. ServiceHelper.InitInstances builds these wrappers
 * from the same source object.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class DistributedCacheService : WindowsService
    {
        public DistributedCacheService(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// Gets the instances.
        /// </summary>
        /// <value>The instances.</value>
        [Topology]
        [Ignore]
        public override List<ServiceInstanceMetadata> Instances { get; internal set; }

        /// <summary>
        /// Loads the topology.
        /// </summary>
        /// <param name="spObject">The sp object.</param>
        public override void LoadTopology(object spObject)
        {
            // The inherited load runs first, so the Instances assignment below comes last and
            // overwrites anything set earlier in the call.
            base.LoadTopology(spObject);

            this.Instances = ServiceHelper.InitInstances<DistributedCacheServiceInstance>(spObject);
        }
    }
}
