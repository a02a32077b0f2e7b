/*
 * Builds a search-oriented service definition whose Applications and Instances come from direct
 * loops over the SPService rather than from ServiceHelper. LoadTopology runs the ServiceMetadata
 * loader with includeApplications false, casts spObject to SPService, and passes it to two private
 * builders. Each builder returns a new list, which is empty when the cast fails or the collection
 * is null. Both properties are therefore non-null after LoadTopology.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class SearchQueryAndSiteSettingsService : ServiceMetadata
    {
        #region Constructors

        public SearchQueryAndSiteSettingsService(object spObject) : base(spObject)
        {

        }

        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }
        [Topology]
        [Ignore]
        public override List<ServiceInstanceMetadata> Instances { get; internal set; }

        #endregion


        #region Functions

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject, false);

            // The as cast yields null for any object that is not an SPService, and both builders
            // handle null by returning an empty list.
            SPService spService = spObject as SPService;

            Applications = LoadApplications(spService);
            Instances = LoadInstances(spService);

        }

        /// <summary>
        /// Wraps every SPServiceApplication in a SearchServiceApplication without checking its
        /// actual type. For example, a service with three applications gives three entries in
        /// enumeration order.
        /// </summary>
        private List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> LoadApplications(SPService spService)
        {
            List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> apps = new List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication>();

            #region Checks

            if (spService != null && spService.Applications != null)
            {
                foreach (SPServiceApplication app in spService.Applications)
                {
                    SearchServiceApplication search = new SearchServiceApplication(app);

                    apps.Add(search);
                }
            }

            #endregion

            return apps;
        }

        /// <summary>
        /// Mirrors LoadApplications for instances: each SPServiceInstance becomes one
        /// SearchServiceInstance from the Instances namespace, so two instances give a list of two.
        /// </summary>
        private List<ServiceInstanceMetadata> LoadInstances(SPService spService)
        {
            List<ServiceInstanceMetadata> instances = new List<ServiceInstanceMetadata>();

            #region Checks

            if (spService != null && spService.Instances != null)
            {
                foreach (SPServiceInstance instanceItem in spService.Instances)
                {
                    SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances.SearchServiceInstance ssi = new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances.SearchServiceInstance(instanceItem);

                    instances.Add(ssi);
                }
            }

            #endregion

            return instances;
        }

        #endregion
    }
}
