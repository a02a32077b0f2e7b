using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services
{
    /// <summary>
    /// Holds information about SharePoint service
    /// (including binding Service => Service Application if exists, Service Job Definitions and Web Application)
    /// </summary>
    public abstract class ServiceBaseMetadata : PersistedBaseItem
    {
        public ServiceBaseMetadata(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// Service Application that is using current service
        /// </summary>
        [Topology]
        public abstract List<ServiceApplication> Applications { get; internal set; }

        /// <summary>
        /// Provisioned service on specific server
        /// </summary>
        [Topology]
        public abstract List<ServiceInstanceMetadata> Instances { get; internal set; }

        /// <summary>
        /// Service Timer Jobs
        /// </summary>
        [Topology]
        public abstract List<JobDefinition> JobDefinitions { get; internal set; }

        /// <summary>
        /// Web Application that is using current service
        /// </summary>
        [Topology]
        public abstract List<WebApplicationMetadata> WebApplications { get; set; }
        
        /// <summary>
        /// Loads the metadata topology.
        /// </summary>
        /// <param name="spObject">The sp object.</param>
        public override void LoadTopology(object spObject)
        {
            // The base call runs first so the shared persisted fields are loaded before this
            // type's own topology is added.
            base.LoadTopology(spObject);

            // A non-service object yields null here, and LoadApplications then returns an empty
            // list instead of throwing.
            SPService spService = spObject as SPService;

            // Applications is always replaced with a new list, so anything assigned before this
            // call is discarded.
            this.Applications = LoadApplications(spService);
        }

        /// <summary>
        /// Loads the topology.
        /// </summary>
        /// <param name="spObject">The sp object.</param>
        /// <param name="includeApplications">if set to <c>true</c> [include applications].</param>
        public virtual void LoadTopology(object spObject, bool includeApplications)
        {
            // This overload skips this class's LoadTopology(object) and calls the base one
            // directly, so application loading is governed only by the flag.
            base.LoadTopology(spObject);

            // When false, Applications keeps whatever value it already had, which may be null.
            if (includeApplications)
            {
                SPService spService = spObject as SPService;

                this.Applications = LoadApplications(spService);
            }
        }

        /// <summary>
        /// Builds one ServiceApplication wrapper per application of the service; the result is
        /// never null.
        /// </summary>
        private List<ServiceApplication> LoadApplications(SPService spService)
        {
            List<ServiceApplication> result = new List<ServiceApplication>();

            // A null service or a null Applications collection both give an empty list.
            if (spService != null && spService.Applications != null)
            {
                foreach (SPServiceApplication app in spService.Applications)
                {
                    ServiceApplication application = new ServiceApplication(app);
                    result.Add(application);
                }
            }
            return result;
        }
    }
}
