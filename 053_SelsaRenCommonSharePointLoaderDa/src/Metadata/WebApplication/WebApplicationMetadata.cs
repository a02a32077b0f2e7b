/*
 * Builds a read-only snapshot of one SharePoint web application's configuration for the loader.
 * The constructor runs after the PersistedBaseItem base constructor and adds the
 * dead-site-deletion timer job, the external URL zone, per-zone user policies, marketplace and
 * app-catalog settings, and the default time zone. Most members are plain holders with internal
 * setters. The computed properties derive values on each read from the Properties and
 * BaseProperties bags, the policy list, the cached quota template and the dead-site job.
 * LoadTopology and LoadJobHistoryEntries fill the heavier collections only when callers invoke
 * them, separately from construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Code.Extension;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Quota;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Settings;
using SelsaRen.Common.SharePointLoader.Data.Settings.Administration;
using SelsaRen.Common.SharePointLoader.Data.Settings.Monitoring;
using SelsaRen.Common.SharePointLoader.Data.Settings.Utilities;
using SelsaRen.Common.SharePointLoader.Data.Settings.Language;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using TimeZone = SelsaRen.Common.SharePointLoader.Data.Settings.Language.TimeZone;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication
{
    /// <summary>
    /// Metadata object for the SharePoint Web Application persisted object
    /// </summary>
    public class WebApplicationMetadata : PersistedBaseItem
    {
        /// <summary>
        /// Backing cache for QuotaTemplate. It stays null until a lookup succeeds, so a failed
        /// lookup is retried on the next read.
        /// </summary>
        private QuotaTemplate quotaTemplate;

        /// <summary>
        /// SharePoint web application object type
        /// </summary>
        /// <param name="spObject">SharePoint Web application object</param>
        internal WebApplicationMetadata(object spObject) : base(spObject)
        {
            // The cast yields null for any object that is not an SPWebApplication. In that case
            // the timer-job and external-zone steps below are skipped.
            SPWebApplication o = spObject as SPWebApplication;
            if (o != null)
            {
                //Timer Jobs
                foreach (SPJobDefinition jd in o.JobDefinitions)
                {
                    // Only the job with this exact name is kept. The loop stops at the first
                    // match, and the result feeds every UnusedSiteCollectionSchedule* property.
                    // When no job matches, JobDeadSiteDelete stays null and those properties fall
                    // back to false, 0 or an empty string.
                    if(jd.Name == "job-dead-site-delete")
                    {
                        JobDeadSiteDelete = new JobDefinition(jd);
                        break;
                    }
                }
                // External URL
                if(o.ExternalUrlZone != null)
                {
                    // The SharePoint zone is converted by name, case-insensitively. For example,
                    // SPUrlZone.Extranet becomes the UrlZone member named Extranet, so UrlZone
                    // must have a member with each name that can occur. When no external zone is
                    // configured, ExternalUrlZone stays null.
                    ExternalUrlZone = (UrlZone) Enum.Parse(typeof(UrlZone), o.ExternalUrlZone.Value.ToString(), true);
                }
            }

            // Any entries Policies holds when the constructor body starts are labelled "(All
            // Zones)". This must happen before the zone-specific entries are appended, otherwise
            // those would be relabelled too.
            foreach(Policy p in this.Policies)
            {
                p.ZoneName = "(All Zones)";
            }
            // Policies
            Policies.AddRange(ProcessPolicies(o.ZonePolicies(SPUrlZone.Custom), SPUrlZone.Custom));
            // Each zone's policies are appended in turn, each entry tagged with its zone name. The
            // same user can therefore appear several times, once per zone.
            Policies.AddRange(ProcessPolicies(o.ZonePolicies(SPUrlZone.Default), SPUrlZone.Default));
            Policies.AddRange(ProcessPolicies(o.ZonePolicies(SPUrlZone.Extranet), SPUrlZone.Extranet));
            Policies.AddRange(ProcessPolicies(o.ZonePolicies(SPUrlZone.Internet), SPUrlZone.Internet));
            Policies.AddRange(ProcessPolicies(o.ZonePolicies(SPUrlZone.Intranet), SPUrlZone.Intranet));


            // Market Place
            InitMarketPlaceSettings(o);
            // Nothing in this constructor assigns DefaultTimeZone, so it must already hold a value
            // here. When the value is -1, the lookup is skipped and DefaultTimeZoneInfo stays
            // unset.
            if (DefaultTimeZone != -1)
            {
                InitDefaultTimeZone();
            }
        }

        /// <summary>
        /// Filled by LoadTopology, which chooses the Central Administration subtype for the
        /// administration web application.
        /// </summary>
        [Topology]
        [Ignore]
        public WebService WebService { get; internal set; }

        public bool AlertsEnabled { get; internal set; }

        public bool AlertsLimited { get; internal set; }

        public int AlertsMaximum { get; internal set; }

        public bool AllowAccessToWebPartCatalog { get; internal set; }

        public bool AllowContributorsToEditScriptableParts { get; internal set; }

        public bool AllowDesigner { get; internal set; }

        public List<string> AllowedInlineDownloadedMimeTypes { get; internal set; }

        public bool AllowMasterPageEditing { get; internal set; }

        public bool AllowOMCodeOverrideThrottleSettings { get; internal set; }

        public bool AllowPartToPartCommunication { get; internal set; }

        public bool AllowRevertFromTemplate { get; internal set; }

        public List<AlternateUrlMetadata> AlternateUrls { get; internal set; }

        public ResourceTrackingSettings AnonymousResourceTrackingSettings { get; internal set; }

        public AppCatalog AppCatalog { get; internal set; }

        public BaseMetadata ApplicationManagementInfo { get; internal set; }

        public ApplicationPool ApplicationPool { get; internal set; }

        public BasePermissions ApplicationPrincipalMaxRights { get; internal set; }

        public ResourceTrackingSettings AppResourceTrackingSettings { get; internal set; }

        public List<Ace<AppUserRights>> AppUserAcl { get; internal set; }

        public bool AutomaticallyDeleteUnusedSiteCollections { get; internal set; }

        public List<string> BlockedFileExtensions { get; internal set; }

        public List<string> BlockedViewAuditFileExtensions { get; internal set; }

        public bool BrowserCEIPEnabled { get; internal set; }

        public BrowserFileHandling BrowserFileHandling { get; internal set; }

        [Obsolete("This property is obsolete. All data is cleaned up at write-time.")]
        public List<string> CellStorageDataCleanupExcludedDocTypes { get; internal set; }

        [Obsolete("This property is obsolete. All data is cleaned up at write-time.")]
        public List<string> CellStorageUserDataDeleteIncludedDocTypes { get; internal set; }

        [Obsolete("This property is obsolete. All data is cleaned up at write-time.")]
        public long CellStorageUserDataDeleteSizeThreshold { get; internal set; }

        public bool ChangeLogExpirationEnabled { get; internal set; }

        public TimeSpan ChangeLogRetentionPeriod { get; internal set; }

        public ClientCallableSettings ClientCallableSettings { get; internal set; }

        public BaseMetadata CompatibilityRange { get; internal set; }

        /// <summary>
        /// Combines the external zone with that zone's alternate URL, for example "Extranet
        /// (&lt;uri&gt;)". Returns "(none)" when ExternalUrlZone has no value. When several
        /// alternate URLs share the zone, the first one in AlternateUrls is used.
        /// </summary>
        public string ConfigureCrossFirewallAccessZone
        {
            get
            {
                if (ExternalUrlZone.HasValue)
                {
                    AlternateUrlMetadata ami =
                        AlternateUrls
                            .Where(au => au.UrlZone == ExternalUrlZone.Value)
                            .FirstOrDefault();
                    return string.Format("{0} ({1})", 
                        ExternalUrlZone.Value.ToString(), 
                        ami.Uri);
                }
                return "(none)";
            }
        }

        [Topology]
        public List<ContentDatabase> ContentDatabases { get; internal set; }

        /// <summary>
        /// Static, so a single value is shared by every instance. Nothing in this class assigns it.
        /// </summary>
        public static WebApplicationMetadata Context { get; internal set; }

        public uint DailyStartUnthrottledPrivilegedOperationsHour { get; internal set; }

        public uint DailyStartUnthrottledPrivilegedOperationsMinute { get; internal set; }

        public uint DailyUnthrottledPrivilegedOperationsDuration { get; internal set; }

        protected virtual internal string[] DatabaseRoles { get; internal set; }

        public DataRetrievalProvider DataRetrievalProvider { get; internal set; }

        /// <summary>
        /// Numeric SharePoint time-zone ID, matched against SPTimeZone.ID in InitDefaultTimeZone.
        /// </summary>
        internal int DefaultTimeZone { get; set; }

        public TimeZone DefaultTimeZoneInfo { get; internal set; }

        public bool DocumentConversionsEnabled { get; internal set; }

        public Guid DocumentConversionsLoadBalancerServerId { get; internal set; }

        public string DocumentConversionsLoadBalancerUrl { get; internal set; }

        public string DocumentConversionsSchedule { get; internal set; }

        public List<DocumentConverter> DocumentConverters { get; internal set; }

        public bool EmailToNoPermissionWorkflowParticipantsEnabled { get; internal set; }

        public List<string> EnabledClaimProviders { get; internal set; }

        public bool EventHandlersEnabled { get; internal set; }

        public EventThrottling EventThrottlingInfo { get; internal set; }

        /// <summary>
        /// Nullable: null means the web application has no external URL zone.
        /// ConfigureCrossFirewallAccessZone checks this before formatting.
        /// </summary>
        public UrlZone? ExternalUrlZone { get; internal set; }

        public bool ExternalWorkflowParticipantsEnabled { get; internal set; }

        [Topology]
        public List<FeatureDefinitionMetadata> FeatureDefinitions { get; internal set; }

        public List<FeatureMetadata> Features { get; internal set; }

        public List<string> FileSavePostProcessExtensions { get; internal set; }

        public FormDigestSettings FormDigestSettings { get; internal set; }

        /// <summary>
        /// Same value as SecurityValidation. Both read FormDigestSettings on every access.
        /// </summary>
        public bool FormDigestSettingsEnabled 
        { 
            get 
            { return FormDigestSettings.Enabled; 
            } 
        }

        public bool FormDigestSettingsExpires 
        { 
            get 
            { return FormDigestSettings.Expires; 
            } 
        }

        public TimeSpan FormDigestSettingsTimeout 
        { 
            get 
            { return FormDigestSettings.Timeout; 
            } 
        }

        /// <summary>
        /// Reads the "FormsServiceProxyEnable" entry of Properties and returns false when the key
        /// is absent. A present value is cast directly to bool.
        /// </summary>
        public bool FormsServiceProxyEnabled
        {
            get
            {
                object value = Properties["FormsServiceProxyEnable"];
                return value != null ? (bool) value : false;
            }
        }

        /// <summary>
        /// Same pattern as FormsServiceProxyEnabled, using the "FormsServiceProxyForIWEnable" key.
        /// </summary>
        public bool FormsServiceProxyForIWEnabled
        {
            get
            {
                object value = Properties["FormsServiceProxyForIWEnable"];
                return value != null ? (bool) value : false;
            }
        }

        public HttpStrictTransportSecuritySettings HttpStrictTransportSecuritySettings { get; internal set; }

        public HttpThrottleSettings HttpThrottleSettings { get; internal set; }

        public Dictionary<UrlZone, IISSettings> IisSettings { get; internal set; }

        public bool InheritDataRetrievalSettings { get; internal set; }

        public IPAddressAccessControlSettings IPAddressAccessControlSettings { get; internal set; }

        public bool IsAdministrationWebApplication { get; internal set; }

        /// <summary>
        /// Set by the constructor from the job named "job-dead-site-delete". It is null when the
        /// web application has no such job.
        /// </summary>
        public JobDefinition JobDeadSiteDelete { get; internal set; }

        [Topology]
        [Ignore]
        public List<JobDefinition> JobDefinitions { get; internal set; }

        [Topology]
        [Ignore]
        public List<JobHistory> JobHistoryEntries { get; internal set; }

        public DirectoryInfo[] LocalPaths { get; internal set; }

        public MarketplaceSettings MarketplaceSettings { get; internal set; }

        public int MaximumFileSize { get; internal set; }

        public Dictionary<string, int> MaximumFileSizePerExtension { get; internal set; }

        public uint MaxItemsPerThrottledOperation { get; internal set; }

        public uint MaxItemsPerThrottledOperationOverride { get; internal set; }

        public uint MaxItemsPerThrottledOperationWarningLevel { get; set; }

        public uint MaxQueryLookupFields { get; internal set; }

        public uint MaxUniquePermScopesPerList { get; internal set; }

        public bool MetaWeblogAuthenticationEnabled { get; set; }

        public bool MetaWeblogEnabled { get; internal set; }

        public List<BaseMetadata> MimeMappings { get; internal set; }

        [Ignore]
        internal bool NeedsUpgradeIncludeChildren { get; set; }

        /// <summary>
        /// Returns the quota template's invited-user maximum, or 0 when no default quota template
        /// resolves.
        /// </summary>
        public int NumberOfInvitedUsers
        {
            get
            {
                if(this.QuotaTemplate != null)
                {
                    return this.QuotaTemplate.InvitedUserMaximumLevel;
                }
                return 0;
            }
        }

        public ODBSettings ODBSettings { get; internal set; }

        public OfficeExtensionSettings OfficeExtensionSettings { get; internal set; }

        public List<OfficialFileHost> OfficialFileHosts { get; internal set; }

        public Uri OfficialFileUrl { get; internal set; }

        // Outbound Mail
        public int OutboundMailCodePage { get; internal set; }

        public bool OutboundMailEnableSsl { get; internal set; }

        public int OutboundMailPort { get; internal set; }

        public string OutboundMailReplyToAddress { get; internal set; }

        public string OutboundMailSenderAddress { get; internal set; }

        public OutboundMailServiceInstance OutboundMailServiceInstance { get; internal set; }

        public MobileMessagingAccount OutboundMmsServiceAccount { get; internal set; }

        public MobileMessagingAccount OutboundSmsServiceAccount { get; internal set; }

        public PeoplePickerSettings PeoplePickerSettings { get; internal set; }

        public List<BaseMetadata> Permissions { get; internal set; }

        public List<Policy> Policies { get; internal set; }

        public bool PolicyLoggingEnabled { get; internal set; }

        public List<PolicyRole> PolicyRoles { get; internal set; }

        /// <summary>
        /// True when any policy in any zone, including the "(All Zones)" entries, is for the
        /// super-reader account and has a FullRead role binding. UserName is compared with ==,
        /// which is an ordinal, case-sensitive comparison. The loop does not stop early, so the
        /// first match and the last match give the same result.
        /// </summary>
        public bool PortalSuperReadeHasFullRead
        {

            get
            {
                bool retVal = false;
                string portalSuperReaderAccount = PortalSuperReaderAccount;
                foreach (Policy p in this.Policies)
                {
                    if (p.UserName == portalSuperReaderAccount)
                    {
                        if (p.PolicyRoleBindings.Any(x => x.Type == PolicyRoleType.FullRead))
                        {
                            retVal = true;
                        }
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Convert.ToString turns a missing (null) property into an empty string, so this never
        /// returns null.
        /// </summary>
        public string PortalSuperReaderAccount
        {
            get
            {
                return Convert.ToString(Properties["portalsuperreaderaccount"]);
            }
        }

        public string PortalSuperUserAccount
        {
            get
            {
                return Convert.ToString(Properties["portalsuperuseraccount"]);
            }
        }

        /// <summary>
        /// Mirrors PortalSuperReadeHasFullRead for the super-user account, requiring a FullControl
        /// role binding instead of FullRead.
        /// </summary>
        public bool PortalSuperUserHasFullControl
        {

            get
            {
                bool retVal = false;
                string portalSuperUserAccount = PortalSuperUserAccount;
                foreach (Policy p in this.Policies)
                {
                    if (p.UserName == portalSuperUserAccount)
                    {
                        if (p.PolicyRoleBindings.Any(x => x.Type == PolicyRoleType.FullControl))
                        {
                            retVal = true;
                        }
                    }
                }
                return retVal;
            }
        }

        public List<Prefix> Prefixes { get; internal set; }

        public bool PresenceEnabled { get; internal set; }

        /// <summary>
        /// Resolved lazily on first read. The "DefaultQuotaTemplate" base property supplies a
        /// template name, which is looked up in the farm web service's quota template collection.
        /// If the property is missing or empty, the farm has no templates, or the name matches
        /// none, the getter returns null and repeats the lookup on the next access.
        /// </summary>
        public QuotaTemplate QuotaTemplate
        {
            get
            {
                if (this.quotaTemplate == null)
                {
                    BaseProperty bp =
                        this.BaseProperties
                            .Where(a => a.Name == "DefaultQuotaTemplate")
                            .FirstOrDefault();
                    if (bp != null && bp.Value != null && !string.IsNullOrEmpty(bp.Value.ToString()))
                    {
                        SPQuotaTemplateCollection qt = SPFarm.Local.Services.GetValue<SPWebService>().QuotaTemplates;
                        if (qt != null && qt.Count > 0)
                        {
                            SPQuotaTemplate spqt = qt[bp.Value.ToString()];
                            if (spqt != null)
                            {
                                this.quotaTemplate = new QuotaTemplate(spqt);
                            }
                        }
                    }
                }
                return this.quotaTemplate;
            }
        }

        public bool RecycleBinCleanupEnabled { get; internal set; }

        public bool RecycleBinEnabled { get; internal set; }

        public int RecycleBinRetentionPeriod { get; internal set; }

        public RequestManagementSettings RequestManagementSettings { get; internal set; }

        public bool RequireContactForSelfServiceSiteCreation { get; internal set; }

        public BasePermissions RightsMask { get; internal set; }

        [Topology]
        public List<RunningJob> RunningJobs { get; internal set; }

        public bool ScopeExternalConnectionsToSiteSubscriptions { get; internal set; }

        /// <summary>
        /// Derived from the quota. For example, a quota of 50 gives true and a quota of 0 gives
        /// false.
        /// </summary>
        public bool SecondStageRecycleBin
        {
            get { return SecondStageRecycleBinQuota > 0;  }
        }

        public int SecondStageRecycleBinQuota { get; internal set; }

        /// <summary>
        /// Alias of FormDigestSettingsEnabled. This and the two following properties dereference
        /// FormDigestSettings directly.
        /// </summary>
        public bool SecurityValidation 
        { 
            get 
            {
                return this.FormDigestSettings.Enabled; 
            } 
        }

        public bool SecurityValidationExpires 
        { 
            get 
            {
                return this.FormDigestSettings.Expires; 
            } 
        }

        public TimeSpan SecurityValidationTimeout 
        { 
            get 
            {
                return this.FormDigestSettings.Timeout; 
            } 
        }

        public bool SelfServiceCreateIndividualSite { get; internal set; }

        public string SelfServiceCreationParentSiteUrl { get; internal set; }

        public string SelfServiceCreationQuotaTemplate { get; internal set; }

        public bool SelfServiceSiteCreationEnabled { get; internal set; }

        public string SelfServiceSiteCustomFormUrl { get; internal set; }

        public bool SendLoginCredentialsByEmail { get; internal set; }

        public bool SendUnusedSiteCollectionNotifications { get; internal set; }

        public ServiceApplicationProxyGroup ServiceApplicationProxyGroup { get; internal set; }

        public List<BaseMetadata> ServiceAssociations { get; internal set; }

        public SharePointDesignerSettings SharePointDesignerInfo { get; internal set; }

        public bool ShowStartASiteMenuItem { get; internal set; }

        public bool ShowURLStructure { get; internal set; }

        public Dictionary<UrlZone, List<Uri>> SiteDataServers { get; internal set; }

        public ResourceTrackingSettings SiteResourceTrackingSettings { get; internal set; }

        [Topology]
        public List<SiteMetadata> Sites { get; internal set; }

        public ResourceTrackingSettings SiteSubscriptionResourceTrackingSettings { get; internal set; }

        public List<SiteSubscriptionMetadata> SiteSubscriptions { get; internal set; }

        public SiteUpgradeThrottleSettings SiteUpgradeThrottleSettings { get; internal set; }

        /// <summary>
        /// The storage limits come from the resolved default quota template, with 0 when no
        /// template resolves. The same fallback applies to StorageWarningLevel.
        /// </summary>
        public long StorageMaximumLevel 
        {
            get
            {
                if (this.QuotaTemplate != null)
                {
                    return this.QuotaTemplate.StorageMaximumLevel;
                }
                return 0;
            }
        }

        public long StorageWarningLevel 
        {
            get
            {
                if (this.QuotaTemplate != null)
                {
                    return this.QuotaTemplate.StorageWarningLevel;
                }
                return 0;
            }
        }

        public bool SyndicationEnabled { get; internal set; }

        public bool UnthrottledPrivilegedOperationWindowEnabled { get; internal set; }

        /// <summary>
        /// True only when the dead-site job was found and is not disabled.
        /// </summary>
        public bool UnusedSiteCollectionScheduleActive
        {
            get
            {
                return this.JobDeadSiteDelete != null && this.JobDeadSiteDelete.IsDisabled == false;
            }
        }

        /// <summary>
        /// Gives the begin hour only when the job's schedule is a DailySchedule. A missing job or
        /// any other schedule type yields 0, the same value as a daily schedule that starts at hour
        /// 0.
        /// </summary>
        public int UnusedSiteCollectionScheduleHour
        {
            get
            {
                if (this.JobDeadSiteDelete != null)
                {
                    DailySchedule dsc = this.JobDeadSiteDelete.Schedule as DailySchedule;
                    if (dsc != null)
                    {
                        return dsc.BeginHour;
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// Same rules as UnusedSiteCollectionScheduleHour, but reads BeginMinute.
        /// </summary>
        public int UnusedSiteCollectionScheduleMinute
        {
            get
            {
                if (this.JobDeadSiteDelete != null)
                {
                    DailySchedule dsc = this.JobDeadSiteDelete.Schedule as DailySchedule;
                    if (dsc != null)
                    {
                        return dsc.BeginMinute;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Gives the runtime class name of the schedule, for example "DailySchedule". Returns an
        /// empty string when there is no dead-site job.
        /// </summary>
        public string UnusedSiteCollectionScheduleType
        {
            get
            {
                if (this.JobDeadSiteDelete != null)
                {
                    return this.JobDeadSiteDelete.Schedule.GetType().Name;
                }
                return string.Empty;
            }
        }

        public TimeSpan UnusedSiteNotificationPeriod { get; internal set; }

        public int UnusedSiteNotificationsBeforeDeletion { get; internal set; }

        /// <summary>
        /// Prefers the Default-zone alternate URL and otherwise takes the first entry in
        /// AlternateUrls. Returns an empty string when the list is null or empty.
        /// </summary>
        public string Url
        {
            get
            {
                if(
                    this.AlternateUrls == null ||
                    this.AlternateUrls.Count == 0)
                {
                    return string.Empty;
                }
                var dummy = this.AlternateUrls
                            .Where(u => u.UrlZone == UrlZone.Default)
                            .FirstOrDefault();
                if (dummy != null)
                {
                    return dummy.Uri.ToString();
                }
                return this.AlternateUrls.First().Uri.ToString();
            }
        }

        public bool UserDefinedWorkflowsEnabled { get; internal set; }

        public ResourceTrackingSettings UserResourceTrackingSettings { get; internal set; }

        public ResourceTrackingSettings UserResourceTrackingSettings2 { get; internal set; }

        public UserSettingsProvider UserSettingsProvider { get; internal set; }

        /// <summary>
        /// True only when a quota template resolves and its UserCodeMaximumLevel is greater than 0.
        /// </summary>
        public bool UserWarningEmailStorage 
        { 
            get 
            {
                return this.QuotaTemplate != null && this.QuotaTemplate.UserCodeMaximumLevel > 0;
            } 

        }

        [Topology]
        public List<WebConfigModification> WebConfigModifications { get; internal set; }

        public List<string> WebFileExtensions { get; internal set; }

        #region Methods

        /// <summary>
        /// Loads the job history entries
        /// </summary>
        public void LoadJobHistoryEntries()
        {
            // The list is replaced on every call rather than appended to, so repeated calls do not
            // duplicate entries. If the web application cannot be found by Id, the list stays
            // empty.
            JobHistoryEntries = new List<JobHistory>();
            // The web application is looked up again from the content service by this object's Id,
            // because this class holds only the Id and not the live SPWebApplication.
            SPWebApplication tmp = SPWebService.ContentService.WebApplications[this.Id];
            if (tmp != null && tmp.JobHistoryEntries != null)
            {
                foreach (SPJobHistory jh in tmp.JobHistoryEntries)
                {
                    JobHistoryEntries.Add(new JobHistory(jh));
                }
            }
        }

        /// <summary>
        /// Loads the topology of a Web application
        /// </summary>
        /// <param name="spObject">The Web application object</param>
        public override void LoadTopology(object spObject)
        {
            // The base work runs first. After that, spObject is cast directly, so a
            // non-SPWebApplication argument throws here instead of being skipped as in the
            // constructor.
            base.LoadTopology(spObject);
            SPWebApplication wa = (SPWebApplication)spObject;

            // The administration web application gets the Central Administration wrapper. Every
            // other web application gets the plain WebService wrapper.
            if (wa is SPAdministrationWebApplication)
            {
                WebService = new CentralAdministrationWebService(wa.WebService);
            }
            else
            {
                WebService = new WebService(wa.WebService);
            }

            // Job definitions are rebuilt from scratch on each call. JobDefinitionHelper resolves
            // each SharePoint job into the metadata type returned for it.
            JobDefinitions = new List<JobDefinition>();
            if ((object)wa.JobDefinitions != null)
            {
                foreach (
                    SPJobDefinition tmpJobDefinition in wa.JobDefinitions)
                {
                    JobDefinitions.Add(JobDefinitionHelper.ResolveJobDefinition(tmpJobDefinition));
                }
            }

            // Sites are created only when absent, so sites already gathered survive a repeated
            // LoadTopology call.
            if (Sites == null)
            {
                Sites = new List<SiteMetadata>();
            }

            // Must be reset before ProcessFeatureDefinitions, which only appends to this list.
            // Without the reset, repeated calls would duplicate entries, and a null list would
            // throw.
            FeatureDefinitions = new List<FeatureDefinitionMetadata>();

            ProcessFeatureDefinitions(wa);
        }

        /// <summary>
        /// Reads the time-zone catalogue from the root web of the first site in the first Central
        /// Administration web application. It stops at the first zone whose ID equals
        /// DefaultTimeZone. If no ID matches, DefaultTimeZoneInfo stays unset.
        /// </summary>
        void InitDefaultTimeZone()
        {
            SPWebApplication spWebApp =
                SPWebService.AdministrationService.WebApplications.First();
            if (spWebApp != null)
            {
                SPSite site = spWebApp.Sites.First();
                if (site != null)
                {
                    SPRegionalSettings tmpSettings = site.RootWeb.RegionalSettings;
                    if (tmpSettings != null)
                    {
                        foreach (SPTimeZone tmpTZ in tmpSettings.TimeZones)
                        {
                            if (tmpTZ.ID == DefaultTimeZone)
                            {
                                DefaultTimeZoneInfo = new TimeZone(tmpTZ);
                                break;
                            }
                        }
                    }

                    // The SPSite obtained from the Sites collection is disposed once its regional
                    // settings have been read.
                    site.Dispose();
                }
            }
        }

        void InitMarketPlaceSettings(SPWebApplication spWebApp)
        {
            try
            {
                // Marketplace settings  

                const string assemblyString = "Microsoft.SharePoint, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
                SPFarm fm = SPFarm.Local;
                Assembly sharePointAssemlby = Assembly.Load(string.Format(assemblyString, fm.BuildVersion.Major));

                Type spMarketType = sharePointAssemlby.GetType("Microsoft.SharePoint.Marketplace.SPMarketplaceSettings");
                // SPMarketplaceSettings is created through its non-public instance constructor,
                // which takes the web application, and is wrapped into MarketplaceSettings.
                var spMarketSettings = Activator.CreateInstance(spMarketType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { spWebApp }, null);
                MarketplaceSettings = new MarketplaceSettings(spMarketSettings);
                try
                {
                    // The reflected object is disposed once it has been wrapped. Any error from
                    // that call is swallowed, so it cannot prevent the settings below from
                    // loading.
                    spMarketType.GetMethod("Dispose", BindingFlags.Instance | BindingFlags.Public).Invoke(spMarketSettings, null);
                }
                catch
                {
                }

                // OfficeExtensionSettings is created through the same non-public constructor
                // pattern with the web application as its argument.
                var officeExtSettings = Activator.CreateInstance(sharePointAssemlby.GetType("Microsoft.SharePoint.Marketplace.OfficeExtensionSettings"), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { spWebApp }, null);
                OfficeExtensionSettings = new OfficeExtensionSettings(officeExtSettings);

                // The app catalog is read only when the marketplace reports an existing host site.
                // Otherwise AppCatalog stays unset.
                if (MarketplaceSettings.HostSiteExist)
                {
                    var appCatalog = Activator.CreateInstance(
                        sharePointAssemlby.GetType("Microsoft.SharePoint.Marketplace.CorporateCuratedGallery.SPCorporateCuratedGalleryManager"),
                        BindingFlags.Instance | BindingFlags.NonPublic,
                        null,
                        new object[] { spWebApp },
                        null);
                    AppCatalog = new AppCatalog(appCatalog);
                }
            }
            catch (Exception exc)
            {
                // Any failure in these reflective steps is logged and not rethrown. The properties
                // not yet assigned when the failure occurred stay unset, and construction
                // continues.
                Logger.Exception(exc);
            }
        }

        /// <summary>
        /// Processes the feature definitions
        /// </summary>
        /// <param name="spWebApp">The webapplication object</param>
        void ProcessFeatureDefinitions(SPWebApplication spWebApp)
        {
            // Collects only farm feature definitions scoped to WebApplication, then annotates each
            // one against the farm's solutions and this web application's activated features.
            SPFarm farm = SPFarm.Local;
            foreach (SPFeatureDefinition fd in farm.FeatureDefinitions)
            {
                if (fd.Scope == SPFeatureScope.WebApplication)
                {
                    FeatureDefinitions.Add(new FeatureDefinitionMetadata(fd));
                }
            }

            foreach (FeatureDefinitionMetadata fmd in FeatureDefinitions)
            {
                // Flags are reset first so each definition starts as not custom, inactive and
                // without a solution name before the checks below.
                fmd.IsCustom = false;
                fmd.IsActive = false;
                fmd.SolutionName = string.Empty;

                // A definition counts as custom only when it names a solution and the farm still
                // contains that solution. An empty SolutionId, or an ID the farm cannot find,
                // leaves IsCustom false.
                if (fmd.SolutionId != Guid.Empty)
                {
                    SPSolution solution = farm.Solutions[fmd.SolutionId];
                    if (solution != null)
                    {
                        fmd.IsCustom = true;
                        fmd.SolutionName = solution.Name;
                    }
                }
                // A non-null entry in the web application's Features collection for this
                // definition's ID means the feature is activated here.
                if (spWebApp.Features[fmd.Id] != null)
                {
                    fmd.IsActive = true;
                }
            }
        }

        /// <summary>
        /// Processes the policies for a spolicycollection for a specific url zone
        /// </summary>
        /// <param name="col">the policy collection</param>
        /// <param name="zone">The spurlzone all the current policies where applied to</param>
        /// <returns>List of policy user rights settings</returns>
        IEnumerable<Policy> ProcessPolicies(SPPolicyCollection col, SPUrlZone zone)
        {
            // Wraps every policy of one zone's collection, labelling each with the zone's enum
            // name, for example "Extranet". The result is materialised as a list before it is
            // returned.
            var policies = new List<Policy>();
            foreach (Microsoft.SharePoint.Administration.SPPolicy policy in col)
            {
                var sp = new Policy(policy) { ZoneName = zone.ToString() };
                policies.Add(sp);
            }
            return policies;
        }

        #endregion

    }
}
