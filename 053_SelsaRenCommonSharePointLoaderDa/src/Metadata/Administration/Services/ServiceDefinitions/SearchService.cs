/*
 * Extends WindowsService for the search service, adding proxy, contact and performance settings
 * plus typed topology lists. LoadTopology runs the inherited one-argument loader for spObject. It
 * then fills Applications with SearchServiceApplication entries, Instances with
 * SearchServiceInstance entries and JobDefinitions from ServiceHelper, in that order. This class
 * does not assign SearchApplications, SearchServiceApplications, SiteHitRules or the scalar
 * settings.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Net;
using System.Security.Principal;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class SearchService : WindowsService
    {
        #region Constructors

        public SearchService(object spObject) : base(spObject)
        {
        }

        #endregion


        #region Properties
        /// <summary>
        /// Typed as the general ServiceApplication list, even though LoadTopology fills it with
        /// SearchServiceApplication items.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }
        public string ContactEmail { get; internal set; }
        [Topology]
        [Ignore]
        public override List<ServiceInstanceMetadata> Instances { get; internal set; }
        [Topology]
        [Ignore]
        public override List<JobDefinition> JobDefinitions { get; internal set; }
        public SearchPerformanceLevel PerformanceLevel { get; internal set; }
        public ProxyType ProxyType { get; internal set; }
        /// <summary>
        /// Carries Topology but not Ignore, unlike the three overridden lists; it shares its
        /// element type with SearchServiceApplications.
        /// </summary>
        [Topology]
        public List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.SearchServiceApplication> SearchApplications { get; internal set; }
        [Topology]
        public List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.SearchServiceApplication> SearchServiceApplications { get; internal set; }
        public List<SiteHitRule> SiteHitRules { get; internal set; }
        public WebProxy WebProxy { get; internal set; }

        #endregion

        #region Functions
        public override void LoadTopology(object spObject)
        {
            // Called without an includeApplications flag, so the one-argument ServiceMetadata
            // version runs, since WindowsService does not override it.
            base.LoadTopology(spObject);

            this.Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.SearchServiceApplication>(spObject);

            this.Instances = ServiceHelper.InitInstances<SearchServiceInstance>(spObject);
            // Job definitions are loaded here, whereas TimerService loads them only through its
            // separate LoadJobDefinitions method.
            this.JobDefinitions = ServiceHelper.InitJobDefinitions(spObject);
        }
        #endregion
    }
}
