using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services
{
    /// <summary>
    /// Describes one service provisioned on one server, with the links for the actions that can be
    /// run on it.
    /// </summary>
    public class ServiceInstanceMetadata : PersistedBaseItem
    {
        internal ServiceInstanceMetadata(object spObject)
            : base(spObject)
        {
            // The as-cast keeps construction from failing when the object is not a service
            // instance; ServerName then stays null.
            SPServiceInstance spServiceInstance = spObject as SPServiceInstance;
            // An instance without a server leaves ServerName null rather than throwing.
            if (spServiceInstance != null && spServiceInstance.Server != null)
            {
                this.ServerName = spServiceInstance.Server.Name;
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public string Instance { get; internal set; }

        /// <summary>
        /// Link to Manage action
        /// </summary>
        public ActionLink ManageLink { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool NeedsUpgrade { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool NeedsUpgradeIncludeChildren { get; set; }

        /// <summary>
        /// Link to Provision action
        /// </summary>
        public ActionLink ProvisionLink { get; internal set; }

        /// <summary>
        /// Yes/No, Indicates update field Status when using Start/stop service instance on server within central administration.
        /// 1 => ProvisionLink.DisplayName = YES
        /// 0 => ProvisionLink.DisplayName = NO
        /// </summary>
        public bool ProvisionUpdateStatus { get; internal set; }

        /// <summary>
        /// Link to Reprovision action
        /// </summary>
        public ActionLink ReprovisionLink { get; internal set; }

        /// <summary>
        /// Gets the roles of the service instance
        /// </summary>
        /// <value>The roles.</value>
        [Obsolete("Roles have been deprecated.")]
        public List<string> Roles { get; internal set; }

        /// <summary>
        /// Gets the server
        /// </summary>
        [Topology]
        public ServerMetadata Server { get; internal set; }

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        /// <value>The name of the server.</value>
        public string ServerName { get; internal set; }

        /// <summary>
        /// Gets the service.
        /// </summary>
        [Topology]
        [Ignore]
        public ServiceMetadata Service { get; internal set; }

        /// <summary>
        /// Not tied to ServiceMetadata.SystemService; each type keeps its own value.
        /// </summary>
        public bool SystemService { get; internal set; }

        /// <summary>
        /// Link to UnProvision action
        /// </summary>
        public ActionLink UnprovisionLink { get; internal set; }

        /// <summary>
        /// Loads the topology.
        /// </summary>
        /// <param name="spObject">The sp object.</param>
        public override void LoadTopology(object spObject)
        {
            // The base topology load comes before the service is resolved, matching the order used
            // by the other metadata types.
            base.LoadTopology(spObject);

            // Unlike the constructor, this is a direct cast, so an object of another type throws
            // InvalidCastException here; only null passes through.
            SPServiceInstance spServiceInstance = (SPServiceInstance)spObject;

            if (spServiceInstance != null && spServiceInstance.Service != null)
            {
                // The owning service is resolved through the helper instead of being built here,
                // and is marked Ignore to keep it out of the instance's own output.
                this.Service = ServiceHelper.ResolveService(spServiceInstance.Service);
            }
        }
    }
}
