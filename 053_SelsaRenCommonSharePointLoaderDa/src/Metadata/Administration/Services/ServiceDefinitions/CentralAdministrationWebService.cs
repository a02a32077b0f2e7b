/*
 * Extends WebService for the central administration service, adding several internal settings and
 * a WebApplications list built as AdministrationWebApplicationMetadata entries. LoadTopology runs
 * WebService's one-argument loader for spObject first. It then replaces WebApplications with the
 * list that ServiceHelper.InitWebApplications builds from the same object. Nothing in this class
 * assigns the five internal settings, and they are excluded from code coverage.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Settings.Administration;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class CentralAdministrationWebService : WebService
    {
        #region Constructors

        public CentralAdministrationWebService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// This setting is internal, with an internal setter, and marked Ignore, like the four
        /// settings after it, so only this assembly can read or write them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool CacheSiteLookup { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal int CorporateCuratedGalleryAppQueryInterval { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal DeveloperDashboardSettings DeveloperDashboardSettings { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal RequestRoutingMode RequestRoutingMode { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool SupportMultipleAppDomains { get; set; }

        /// <summary>
        /// Declares a new list of WebApplicationMetadata objects,
        /// which holds information about the administration web applications.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication.WebApplicationMetadata> WebApplications { get; set; }
        
        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // Base loading runs first, so the assignment below is the last write to
            // WebApplications in this method.
            base.LoadTopology(spObject);
            // Builds AdministrationWebApplicationMetadata items, though the property is typed as
            // the general WebApplicationMetadata list.
            WebApplications = ServiceHelper.InitWebApplications<AdministrationWebApplicationMetadata>(spObject);
        }

        #endregion
    }
}
