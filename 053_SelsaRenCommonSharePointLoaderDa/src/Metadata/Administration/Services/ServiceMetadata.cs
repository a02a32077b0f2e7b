using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services
{
    /// <summary>
    /// A concrete farm service whose type name is swapped for a friendly name when it is built.
    /// </summary>
    public class ServiceMetadata : ServiceBaseMetadata
    {
        internal ServiceMetadata(object spObject)
            : base(spObject)
        {
            // The as-cast passes null to the helper when the object is not an SPService.
            this.TypeName = ServiceHelper.GetServiceFriendlyName(spObject as SPService);
        }

        /// <summary>
        /// Gets the applications.
        /// </summary>
        [Topology]
        public override List<ServiceApplication> Applications { get; internal set; }

        /// <summary>
        /// Indicates whether is service auto provision or not.
        /// </summary>
        public bool AutoProvision { get; internal set; }

        /// <summary>
        /// Nullable, so a service with no minimum-role compliance value can be told apart from
        /// false.
        /// </summary>
        public bool? CompliantWithMinRole { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool EnableHostHeaderSiteBasedSchemeSelection { get; set; }

        /// <summary>
        /// Instances of current service.
        /// </summary>
        [Topology]
        public override List<ServiceInstanceMetadata> Instances { get; internal set; }

        /// <summary>
        /// Service Timer Job.
        /// </summary>
        [Topology]
        public override List<JobDefinition> JobDefinitions { get; internal set; }

        /// <summary>
        /// Gets or sets the job history entries.
        /// </summary>
        /// <value>The job history entries.</value>
        [Ignore]
        [Topology]
        public List<JobHistory> JobHistoryEntries { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal int MaxListsAccessedByApp { get; set; }

        /// <summary>
        /// Indicates if the service is required.
        /// </summary>
        public bool Required { get; internal set; }

        /// <summary>
        /// Marked Topology but not Ignore, unlike JobHistoryEntries.
        /// </summary>
        [Topology]
        public List<RunningJob> RunningJobs { get; internal set; }

        /// <summary>
        /// Indicates wether service is system or not.
        /// </summary>
        public bool SystemService { get; internal set; }

        [Topology]
        public override List<WebApplicationMetadata> WebApplications { get; set; }

        /// <summary>
        /// Rebuilds the job history on demand from the local farm, looking the service up by this
        /// item's Id.
        /// </summary>
        public void LoadJobHistoryEntries()
        {
            // The list is always recreated, so repeated calls never add duplicates and an unknown
            // service gives an empty list.
            this.JobHistoryEntries = new List<JobHistory>();

            // This needs access to the local farm at call time and does not use the object passed
            // to the constructor.
            SPService spService = SPFarm.Local.Services[this.Id];

            if (spService != null && spService.JobHistoryEntries != null)
            {
                foreach (SPJobHistory entry in spService.JobHistoryEntries)
                {
                    this.JobHistoryEntries.Add(new JobHistory(entry));
                }
            }
        }
    }
}
