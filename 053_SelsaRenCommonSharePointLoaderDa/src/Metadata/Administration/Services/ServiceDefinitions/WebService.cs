/*
 * Describes a SharePoint web service as ServiceMetadata through a broad set of settings,
 * collections and topology links. The constructor only hands the wrapped object to the base class
 * and assigns none of the properties declared here. Every setter except the one on WebApplications
 * is internal. Properties marked Ignore are either internal or point to other services, and the
 * internal ones are also excluded from code coverage.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Quota;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Settings.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class WebService : ServiceMetadata
    {
        public WebService(object spObject) : base(spObject)
        {
        }

#region Properties

        /// <summary>
        /// Typed as CentralAdministrationWebService; like ContentService, it carries both Topology
        /// and Ignore.
        /// </summary>
        [Topology, Ignore]
        public CentralAdministrationWebService AdministrationService { get; internal set; }

        public AntivirusSettings AntivirusSettings { get; internal set; }

        public List<ApplicationPool> ApplicationPools { get; internal set; }

        public BackgroundFileSyncThrottlingSettings BackgroundFileSyncThrottlingSettings { get; internal set; }

        /// <summary>
        /// The property is internal, so it is invisible outside the assembly, and
        /// ExcludeFromCodeCoverage keeps it out of coverage results.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]
        internal bool BrowserCEIPEnabled { get; set; }

        public ClientRequestServiceSettings ClientRequestServiceSettings { get; internal set; }

        [Topology, Ignore]
        public WebService ContentService { get; internal set; }

        [Topology]
        public DatabaseServiceInstance DefaultDatabaseInstance { get; internal set; }

        public TimeSpan DenyPermissionsMaskRefreshInterval { get; internal set; }

        public DeveloperDashboardSettings DeveloperDashboardSettings { get; internal set; }

        public TimeSpan DynamicClaimCacheTimeout { get; internal set; }

        public ExternalApplicationSettings ExternalApplicationSettings { get; internal set; }
        /// <summary>
        /// Typed as object, so the value is stored without any provider-specific type.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]

        internal object ExternalSiteMapProvider { get; set; }

        [Topology]
        public List<FeatureMetadata> Features { get; internal set; }

        public FileNotFoundErrorThrottlingSettings FileNotFoundErrorThrottlingSettings { get; internal set; }

        /// <summary>
        /// Marked Obsolete without a message, so any use of it in code compiles with a warning.
        /// </summary>
        [Obsolete]
        [ExcludeFromCodeCoverage, Ignore]

        internal FileOperationSetting FileOperationSettings { get; set; }

        public List<Prefix> HostHeaderPrefixes { get; internal set; }

        public HtmlTransformSettings HtmlTransformSettings { get; internal set; }

        public BaseMetadata IncomingEmailAccountToModifyAD { get; internal set; }

        public IrmSettings IrmSettings { get; internal set; }

        public MembershipUserKeyType MembershipUserKeyType { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal bool NeedsUpgradeIncludeChildren { get; set; }

        public Dictionary<string, DocumentParser> PluggableParsers { get; internal set; }

        public List<QuotaTemplate> QuotaTemplates { get; internal set; }

        public List<Type> RegisteredDatabaseExtensionTypes { get; internal set; }

        public RemoteEventServiceSettings RemoteEventServiceSettings { get; internal set; }

        public RequestRoutingMode RequestRoutingMode { get; internal set; }

        public RestrictedObjectModel RestrictedObjectModel { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal object SiteCreationProvider { get; set; }

        public TimeSpan SiteSubscriptionCacheRefreshInterval { get; internal set; }

        public TimeSpan SMTPTimeout { get; internal set; }

        public TimeSpan TokenTimeout
        {
            get;
            internal set;
        }

        /// <summary>
        /// Marked Obsolete with a message, so reading it from code compiles with that message as a
        /// warning.
        /// </summary>
        [Obsolete("Deprecated method. Do not use except for upgrade scenarios.")]
        public UsageSettings UsageSettings { get; internal set; }

        public Dictionary<string, WcfServiceSettings> WcfServiceSettings { get; internal set; }

        /// <summary>
        /// This property overrides the base member and, unlike the other public properties, has a
        /// public setter, so any caller may replace the list.
        /// </summary>
        [Topology]
        public override List<WebApplicationMetadata> WebApplications { get; set; }

        [Topology]
        public List<WebConfigModification> WebConfigModifications { get; internal set; }

        public List<BaseMetadata> WellKnownAppPrincipals { get; internal set; }

        public TimeSpan WorkflowTimeoutMinutes { get; internal set; }

#endregion

        /// <summary>
        /// The body is empty, so calling this method changes no property.
        /// </summary>
        internal void LoadStaticServices()
        {
        }
    }
}
