/*
 * Gathers farm-wide settings from a SharePoint farm object into plain properties that other code
 * can read. The constructor runs a fixed sequence: it sets up the collections, maps the product
 * Guids to licence names and an edition, resolves the version name, and reads the configuration
 * database name and the content-service features. It then calls a series of Process and Load
 * methods, each of which fills one group of properties from the local farm, the web services or
 * the central administration web application. Several of these reach non-public SharePoint types
 * through reflection, loading an assembly whose version is the farm's major build number, and
 * several catch every exception so that an unavailable area leaves its property empty or null.
 * LoadTopology adds a classification of farm-scoped feature definitions on top of the base
 * topology load, and LoadAppLicenses is a separate call that fetches app licence data.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Apps;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.BackupRestore;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Platform;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.UserLicensing;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Settings.Administration;
using SelsaRen.Common.SharePointLoader.Data.Settings.Monitoring;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Backup;
using Microsoft.SharePoint.Administration.Health;
using Microsoft.SharePoint.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    /// <summary>
    /// This class holds server farm information that could be collected.
    /// The class is instantiated only if a source object model is provided from a
    /// configuration database server. Use it for as input to different output types.
    /// </summary>
    public class FarmMetadata : Administration.PersistedBaseItem
    {
        #region Constructors

        /// <summary>
        /// Expects spObject to be an SPFarm: the cast result is used directly for the configuration
        /// database name and is passed to most of the Process methods. The steps run in a fixed
        /// order, and each step writes its own properties.
        /// </summary>
        internal FarmMetadata(object spObject) : base(spObject)
        {
            // These four collections are created before any Process call, because
            // ProcessBackupAndRestore, ProcessUserLicensing and ProcessManagedAccounts only append
            // to them and never create them.
            Licenses = new List<string>();
            UserLicensing = new Dictionary<string, Dictionary<string, List<LicenseClaimInfo>>>();
            BackupRestoreHistory = new List<BackupRestoreHistoryObject>();
            ManagedAccounts = new List<ManagedAccountMetadata>();

            var farm = spObject as SPFarm;

            //extract the licences
            if (Products != null)
            {
                // Each product Guid is translated to a licence name through the
                // LicenseTypes.Licenses lookup, so Licenses keeps the same order as Products.
                foreach (var p in Products)
                {
                    Licenses.Add(LicenseTypes.Licenses[p]);
                }
            }

            // The edition is worked out from the same Products list that was used for the licence
            // names above.
            EditionName = LicenseHelper.GetFarmEdition(Products);

            //extract the name of the farm.
            FullVersionName = BuildEditionHelper.ResolveVersion(BuildVersion);

            //config database name
            ConfigurationDatabaseName = farm.Name;

            //retrieve all farm level features
            Features = new List<FeatureMetadata>();
            // Farm-level features are read from the content web service's Features collection and
            // not from the farm object itself.
            var contentServiceFeatures = SPWebService.ContentService.Features;

            if (contentServiceFeatures != null)
            {
                foreach (var feature in contentServiceFeatures)
                {
                    // Each activated feature is wrapped in a FeatureMetadata, so Features holds
                    // one entry per item in the collection.
                    Features.Add(new FeatureMetadata(feature));
                }
            }
            //diagnostics settings
            ProcessDiagnosticsSettings(farm);

            //load server health infos
            LoadServerHeathsInfo();

            //process backup and restore
            ProcessBackupAndRestore(farm);

            //process user licensing
            ProcessUserLicensing(spObject);

            //founds the farm administrators
            ProcessFarmAdministrators();

            //process managed accounts
            ProcessManagedAccounts(farm);

            //process service accounts
            ProcessServiceAccounts(farm);

            //process monitored apps
            ProcessMonitoredApps(farm);

            //Process app urls
            ProcessAppUrls(farm);

            //process content deployment settings
            ProcessContentDeploymentSettings(farm);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Holds alternate URL collection metadata. This class does not fill it.
        /// </summary>
        public List<AlternateUrlMetadata> AlternateUrlCollections { get; internal set; }

        /// <summary>
        /// Stays null until LoadAppLicenses runs. Each call to that method replaces the list.
        /// </summary>
        public List<AppLicense> AppLicenses { get; internal set; }

        /// <summary>
        /// Created anew by ProcessAppUrls, so it is non-null after construction even when none of
        /// its values could be read.
        /// </summary>
        public AppUrlsMetadata AppUrls { get; internal set; }

        public BackupRestoreConfigurationSettings BackupRestoreConfigurationSettings { get; internal set; }

        /// <summary>
        /// Filled only when the backup settings name a previous backup location. It holds one entry
        /// per history record found there.
        /// </summary>
        public List<BackupRestoreHistoryObject> BackupRestoreHistory { get; internal set; }

        public Version BuildVersion { get; internal set; }

        public string ConfigurationDatabaseName { get; internal set; }

        /// <summary>
        /// Starts empty in ProcessContentDeploymentSettings and stays empty when the Publishing
        /// assembly or its types cannot be reached.
        /// </summary>
        public List<ContentDeploymentPath> ContentDeploymentPathList { get; internal set; }

        /// <summary>
        /// Stays null when reflection fails before the content deployment configuration instance is
        /// obtained.
        /// </summary>
        public ContentDeploymentSettings ContentDeploymentSettings { get; internal set; }

        public int DaysBeforePasswordExpirationToSendEmail { get; internal set; }

        public ProcessAccount DefaultServiceAccount { get; internal set; }

        [Topology]
        public List<DiagnosticsProvider> DiagnosticsProviders { get; internal set; }

        /// <summary>
        /// Five values copied from the local diagnostics service by ProcessDiagnosticsSettings.
        /// </summary>
        public DiagnosticsServiceSettings DiagnosticsSettings { get; internal set; }

        [Ignore]
        public FarmEdition EditionName { get; internal set; }

        /// <summary>
        /// Users of the "Farm Administrators" group on the root site of the administration web
        /// application(s).
        /// </summary>
        public List<User> FarmAdministrators { get; internal set; }

        /// <summary>
        /// The subset of FeatureDefinitions whose scope is Farm. ProcessFeatures rebuilds it and
        /// sets the IsCustom, IsActive and SolutionName flags on each entry.
        /// </summary>
        public List<FeatureDefinitionMetadata> FarmFeatureDefinitions { get; internal set; }

        /// <summary>
        /// ProcessFeatures enumerates this list, so it must be set before LoadTopology reaches
        /// ProcessFeatures; a null list there would throw.
        /// </summary>
        [Topology]
        public List<FeatureDefinitionMetadata> FeatureDefinitions { get; internal set; }

        public List<FeatureMetadata> Features { get; internal set; }

        public string FullVersionName { get; internal set; }

        /// <summary>
        /// Health report list items, excluding those whose severity text contains the "All OK"
        /// marker. It stays null when the administration service has no web application.
        /// </summary>
        public List<HealthReport> HealthReports { get; internal set; }

        /// <summary>
        /// Every item of the health rules list, with no filtering. It stays null under the same
        /// condition as HealthReports.
        /// </summary>
        public List<HealthRule> HealthRules { get; internal set; }

        /// <summary>
        /// Built from the local usage manager. EnableHealthDataCollection is then overwritten from
        /// the farm's diagnostics providers.
        /// </summary>
        public UsageHealthDataCollection HealthUsageSetting { get; internal set; }

        public Dictionary<string, string> InitializationSettings { get; internal set; }

        /// <summary>
        /// Licence names derived from Products, in the same order.
        /// </summary>
        [Ignore]
        [Topology]
        public List<string> Licenses { get; internal set; }

        /// <summary>
        /// Appended to by ProcessManagedAccounts. If enumeration fails partway, the accounts read
        /// before the failure remain.
        /// </summary>
        public List<ManagedAccountMetadata> ManagedAccounts { get; internal set; }

        /// <summary>
        /// Filled only when the monitored apps helper reports a count above zero.
        /// </summary>
        public List<MonitoredAppData> MonitoredApps { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool NeedsUpgrade { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool NeedsUpgradeIncludeChildren { get; set; }

        public string PasswordChangeEmailAddress { get; internal set; }

        public int PasswordChangeGuardTime { get; internal set; }

        public int PasswordChangeMaximumTries { get; internal set; }

        /// <summary>
        /// Product Guids that the constructor reads for licence names and the edition. Nothing in
        /// this class assigns them.
        /// </summary>
        public List<Guid> Products { get; internal set; }

        [Ignore]
        internal ISet<int> ServerDebugFlags { get; set; }

        [Topology]
        public List<ServerMetadata> Servers { get; internal set; }

        /// <summary>
        /// Ordered as: the farm timer account first, then Windows services, then web application
        /// pools, then service application pools.
        /// </summary>
        public List<ServiceAccountMetadata> ServiceAccounts { get; internal set; }

        [Topology]
        public List<ServiceApplicationProxyGroup> ServiceApplicationProxyGroups { get; internal set; }

        [Topology]
        public List<ServiceProxy> ServiceProxies { get; internal set; }

        /// <summary>
        /// Replaced as a whole by LoadServices, which the constructor does not call.
        /// </summary>
        [Topology]
        [Ignore]
        public List<ServiceMetadata> Services { get; internal set; }

        public List<SiteSubscriptionMetadata> SiteSubscriptions { get; internal set; }

        [Topology]
        public List<SolutionMetadata> Solutions { get; internal set; }

        [Topology]
        public TimerService TimerService { get; internal set; }

        /// <summary>
        /// The outer key is "All" for the farm-level mappings, or a content web application's
        /// display name. The inner key is a claim mapping key, and the value is the licence claims
        /// for it.
        /// </summary>
        public Dictionary<string, Dictionary<string, List<LicenseClaimInfo>>> UserLicensing { get; internal set; }

        public bool UserLicensingEnabled { get; internal set; }

        [Topology]
        internal List<WebApplicationMetadata> WebApplications { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates an SPAppLicenseManager through reflection against the central administration
        /// root web and calls its non-public GetManageableAppLicenses. pageSize and
        /// startingLicenseNumber are passed through unchanged, together with the first sort order
        /// value and zero for includeAdmins.
        /// </summary>
        public void LoadAppLicenses(int pageSize = 2000, int startingLicenseNumber = 0)
        {
            var farm = SPFarm.Local;
            // Reset on every call, so a second call replaces earlier results instead of adding to
            // them.
            AppLicenses = new List<AppLicense>();

            //SPAppLicenseManager
            try
            {
                var assembly = Assembly.Load(String.Format("Microsoft.SharePoint, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c", farm.BuildVersion.Major));
                var searchType = assembly.GetType("Microsoft.SharePoint.SPAppLicenseManager");
                // The public instance constructor that takes an SPWeb is used, and it gets the
                // root web of the first site collection in the central administration web
                // application.
                var licenseManager = Activator.CreateInstance(searchType, BindingFlags.Public | BindingFlags.Instance, null, new object[] { SPAdministrationWebApplication.Local.Sites[0].RootWeb }, null);
                // The sort order is whichever public static field of the
                // ManageableAppLicensesSortOrder type reflection returns first.
                var sortOrder = assembly.GetType("Microsoft.SharePoint.ManageableAppLicensesSortOrder").GetFields(BindingFlags.Public | BindingFlags.Static).First().GetValue(null);
                var includeAdmins = 0;

                // The method is non-public, so it is looked up with NonPublic | Instance. Its
                // result is enumerated as a plain IEnumerable and each item is wrapped in an
                // AppLicense.
                foreach (var result in (System.Collections.IEnumerable)searchType.GetMethod("GetManageableAppLicenses",
                    BindingFlags.NonPublic | BindingFlags.Instance).Invoke(licenseManager, new object[] { false, null, pageSize, startingLicenseNumber, sortOrder, includeAdmins }))
                {
                    AppLicenses.Add(new AppLicense(result));
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the chain is logged and not rethrown, and AppLicenses
                // keeps any entries added before the failure.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// The base load runs first because ProcessFeatures reads FeatureDefinitions.
        /// </summary>
        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);
            ProcessFeatures();
        }

        #endregion

        #region Internal and Private Methods

        /// <summary>
        /// Reads the non-public UserLicenseClaimsManager property of the given object (the farm, or
        /// a web application) and then its non-public ClaimLicenseMappings. Each mapping is turned
        /// into a key string and a list of LicenseClaimInfo.
        /// </summary>
        internal Dictionary<string, List<LicenseClaimInfo>> InitUserLicensing(object spObject)
        {
            Dictionary<string, List<LicenseClaimInfo>> items = new Dictionary<string, List<LicenseClaimInfo>>();

            try
            {
                // A missing property makes GetProperty return null and the next call throw, which
                // the catch below turns into a null result.
                var licenseManager = spObject.GetType().GetProperty("UserLicenseClaimsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(spObject, null);

                // When the manager is null, the method returns an empty dictionary and not null,
                // so the caller still records an entry for this object.
                if (licenseManager != null)
                {
                    //enumerate the mappings for the license manager
                    var licenseMappings = licenseManager.GetType().GetProperty("ClaimLicenseMappings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(licenseManager, null);

                    if (licenseMappings != null)
                    {
                        foreach (var item in (System.Collections.IEnumerable)licenseMappings)
                        {
                            // Each mapping entry is read through its Key and Value properties.
                            // This works for any key/value pair shape without naming its type.
                            var itemType = item.GetType();
                            var keyProperty = itemType.GetProperty("Key");
                            var valueProperty = itemType.GetProperty("Value");

                            var keyValue = keyProperty.GetValue(item, null);
                            var valueValue = valueProperty.GetValue(item, null);

                            var lcItems = new List<LicenseClaimInfo>();

                            foreach (var lci in (System.Collections.IEnumerable)valueValue)
                            {
                                lcItems.Add(new LicenseClaimInfo(lci));
                            }

                            // Keys with no claims are left out. For example, a mapping whose value
                            // enumerates nothing adds no key.
                            if (lcItems.Count > 0)
                            {
                                // A repeated key would make Add throw, and the whole result would
                                // then become null through the catch.
                                items.Add(keyValue.ToString(), lcItems);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure discards the partial dictionary, and ProcessUserLicensing then skips
                // this object entirely.
                items = null;
            }

            return items;
        }

        internal void LoadServerHeathsInfo()
        {
            // Only the first web application of the administration service is used, cast to
            // SPAdministrationWebApplication. If there is none, both health properties stay null.
            var webApp = (SPAdministrationWebApplication)SPWebService.AdministrationService.WebApplications.FirstOrDefault();

            if (webApp != null)
            {
                HealthReports = ProcessReports(webApp.HealthReports);
                HealthRules = ProcessRules(webApp.HealthRules);
            }
        }

        /// <summary>
        /// Builds one entry per farm service, in enumeration order, holding whatever
        /// ServiceHelper.ResolveService returns for it.
        /// </summary>
        internal void LoadServices(SPFarm farm)
        {
            var serviceList = new List<ServiceMetadata>();

            foreach (SPService service in farm.Services)
            {
                ServiceMetadata serviceMetadata = null;

                serviceMetadata = ServiceHelper.ResolveService(service);

                serviceList.Add(serviceMetadata);
            }

            Services = serviceList;
        }

        internal void ProcessManagedAccounts(SPFarm farm)
        {
            try
            {
                // The enumerator is wrapped in using so it is disposed even when MoveNext throws.
                // The outer catch then ends the method with the accounts read so far.
                using (var managedAccounts = new SPFarmManagedAccountCollection(farm).GetEnumerator())
                {
                    while (managedAccounts.MoveNext())
                    {
                        var managedAccount = managedAccounts.Current;
                        this.ManagedAccounts.Add(new ManagedAccountMetadata(managedAccount));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the non-public MonitoredAppsListHelper from the AppManagement assembly against
        /// the central administration root web. It asks for AppCount first and fetches
        /// GetMonitoredAppsData only when that count is positive.
        /// </summary>
        internal void ProcessMonitoredApps(SPFarm farm)
        {
            // Created before the try so that MonitoredApps is an empty list, not null, when the
            // assembly or helper cannot be reached.
            MonitoredApps = new List<MonitoredAppData>();

            try
            {
                Type monAppsHelper = Assembly.Load(
                    String.Format(
                        "Microsoft.SharePoint.AppManagement, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c",
                        farm.BuildVersion.Major))
                    .GetType("Microsoft.SharePoint.AppManagement.MonitoredAppsListHelper");

                // Unlike the app licence manager, this helper is built through a non-public
                // constructor.
                object appHelper = Activator.CreateInstance(monAppsHelper, BindingFlags.NonPublic | BindingFlags.Instance,
                    null, new object[] { SPAdministrationWebApplication.Local.Sites[0].RootWeb }, null);

                int appCount = (int)monAppsHelper.GetProperty("AppCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(appHelper, null);

                if (appCount > 0)
                {
                    var response = monAppsHelper.GetMethod("GetMonitoredAppsData",
                        BindingFlags.NonPublic | BindingFlags.Instance).Invoke(appHelper, null);

                    foreach (var item in ((System.Collections.IEnumerable)response))
                    {
                        MonitoredApps.Add(new MonitoredAppData(item));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns each health report list item into a HealthReport, reading the values by internal
        /// field name.
        /// </summary>
        internal List<HealthReport> ProcessReports(SPHealthReportsList reports)
        {
            var items = new List<HealthReport>();

            foreach (SPListItem item in reports.Items)
            {
                // Convert.ToString gives an empty string for a missing value, so an item without a
                // severity passes the filter and is kept.
                var reportSeverity = Convert.ToString(item["HealthReportSeverity"]);
                // The filter is a substring test on the severity text, so any severity whose text
                // contains that character is skipped.
                if (!reportSeverity.Contains("4"))//do not show All OK
                {
                    var it = new HealthReport();
                    it.Category = Convert.ToString(item["HealthReportCategory"]);
                    it.Severity = reportSeverity;
                    it.Title = item.Title;
                    it.FailingServer = Convert.ToString(item["HealthReportServers"]);
                    it.FailingService = Convert.ToString(item["HealthReportServices"]);
                    // Convert.ToDateTime returns DateTime.MinValue for a null value, so a missing
                    // Modified value does not throw.
                    it.LastModified = Convert.ToDateTime(item["Modified"]);

                    items.Add(it);
                }
            }

            return items;
        }

        /// <summary>
        /// Keeps every rule. The list item ID becomes RuleNo, and missing boolean fields convert to
        /// false through Convert.ToBoolean.
        /// </summary>
        internal List<HealthRule> ProcessRules(SPHealthRulesList reports)
        {
            var items = new List<HealthRule>();

            foreach (SPListItem item in reports.Items)
            {
                var it = new HealthRule();
                it.Category = Convert.ToString(item["HealthReportCategory"]);
                it.Title = item.Title;
                it.RuleNo = item.ID;
                it.Schedule = Convert.ToString(item["HealthRuleSchedule"]);
                it.Scope = Convert.ToString(item["HealthRuleScope"]);
                it.Enabled = Convert.ToBoolean(item["HealthRuleCheckEnabled"]);
                it.RepairAuto = Convert.ToBoolean(item["HealthRuleAutoRepairEnabled"]);
                it.Version = Convert.ToString(item["HealthRuleVersion"]);

                items.Add(it);
            }

            return items;
        }

        /// <summary>
        /// Reads the app prefix from the default site subscription's non-public metadata, and the
        /// app domain from the non-public AppManagementService.Local. Either value stays unset when
        /// its source is null or reflection fails.
        /// </summary>
        private void ProcessAppUrls(SPFarm farm)
        {
            AppUrls = new AppUrlsMetadata();

            try
            {
                var subscriptionManager = SPSiteSubscriptionSettingsManager.Local;

                if (subscriptionManager != null)
                {
                    // GetMetadata is non-public and is called with the default site subscription
                    // identifier. Its Name property supplies AppPrefix.
                    var metadata = subscriptionManager.GetType().GetMethod("GetMetadata",
                        BindingFlags.NonPublic | BindingFlags.Instance).Invoke(subscriptionManager,

                        new object[] { SPSiteSubscriptionIdentifier.Default });

                    if (metadata != null)
                    {
                        AppUrls.AppPrefix = (string)metadata.GetType().GetProperty("Name", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(metadata, null);
                    }
                    Type defaultFactoryAssembly = Assembly.Load(
                        String.Format("Microsoft.SharePoint, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c",
                        farm.BuildVersion.Major)).GetType("Microsoft.SharePoint.AppManagement.AppManagementService");

                    // The getter of Local is static, so GetValue is given null as the target
                    // object.
                    var service = defaultFactoryAssembly.GetProperty("Local", BindingFlags.Static | BindingFlags.NonPublic
                        | BindingFlags.Instance).GetValue(null, null);

                    if (service != null)
                    {
                        AppUrls.AppDomain = (string)defaultFactoryAssembly.GetProperty("AppDomain", BindingFlags.NonPublic
                            | BindingFlags.Instance).GetValue(service, null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The configuration settings are created outside the try, so a failure there propagates
        /// out of the constructor. Only the history lookup is guarded.
        /// </summary>
        private void ProcessBackupAndRestore(SPFarm farm)
        {
            var backupSettings = SPBackupRestoreConfigurationSettings.CreateSettings(farm);
            BackupRestoreConfigurationSettings = new BackupRestoreConfigurationSettings(backupSettings);
            try
            {
                // History is read only from the previous backup location. With no recorded
                // location, BackupRestoreHistory stays empty.
                if (!string.IsNullOrEmpty(BackupRestoreConfigurationSettings.PreviousBackupLocation))
                {
                    //load the backups performed from the backup location
                    SPBackupRestoreHistoryList history = SPBackupRestoreConsole.GetHistory(BackupRestoreConfigurationSettings.PreviousBackupLocation);
                    if (history != null)
                    {
                        // The history list is walked by index and each record is wrapped in a
                        // BackupRestoreHistoryObject.
                        for (int i = 0; i < history.Count; i++)
                        {
                            BackupRestoreHistory.Add(new BackupRestoreHistoryObject(history[i]));
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the Publishing assembly for the farm's major version, wraps the static content
        /// deployment configuration, and copies every content deployment path. When Publishing is
        /// unavailable, the list stays empty and the settings stay null.
        /// </summary>
        private void ProcessContentDeploymentSettings(SPFarm farm)
        {
            ContentDeploymentPathList = new List<ContentDeploymentPath>();

            try
            {
                var assembly = Assembly.Load(
                    String.Format("Microsoft.SharePoint.Publishing, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c", farm.BuildVersion.Major));

                // GetInstance is static, so Invoke is given null for both the target and the
                // arguments.
                var configInstance = assembly.GetType("Microsoft.SharePoint.Publishing.Administration.ContentDeploymentConfiguration")
                                             .GetMethod("GetInstance", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                                             .Invoke(null, null);

                ContentDeploymentSettings = new ContentDeploymentSettings(configInstance);

                var paths = assembly.GetType("Microsoft.SharePoint.Publishing.Administration.ContentDeploymentPath")
                                    .GetMethod("GetAllPaths", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                                    .Invoke(null, null);

                if (paths != null)
                {
                    foreach (var item in (System.Collections.IEnumerable)paths)
                    {
                        ContentDeploymentPathList.Add(new ContentDeploymentPath(item));
                    }

                    // A second pass disposes each path through reflection, so all wrappers are
                    // built before any path is disposed.
                    foreach (var item in (System.Collections.IEnumerable)paths)
                    {
                        item.GetType().GetMethod("Dispose").Invoke(item, null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies five log settings from the local diagnostics service. It sets
        /// EnableHealthDataCollection to true when at least one farm diagnostics provider is not
        /// disabled.
        /// </summary>
        private void ProcessDiagnosticsSettings(SPFarm farm)
        {
            var diagService = SPDiagnosticsService.Local;
            DiagnosticsSettings = new DiagnosticsServiceSettings();

            DiagnosticsSettings.DaysToKeepLogs = diagService.DaysToKeepLogs;
            DiagnosticsSettings.FloodProtectionEnabled = diagService.EventLogFloodProtectionEnabled;
            DiagnosticsSettings.LogDiskSpaceUsage = diagService.LogDiskSpaceUsageGB;
            DiagnosticsSettings.LogLocation = diagService.LogLocation;
            DiagnosticsSettings.LogMaxDiskSpaceUsageEnabled = diagService.LogMaxDiskSpaceUsageEnabled;

            HealthUsageSetting = new UsageHealthDataCollection(SPUsageManager.Local);

            // Starts as false so that a farm with no providers, or with only disabled providers,
            // reports collection as off.
            HealthUsageSetting.EnableHealthDataCollection = false;
            //go trough an enable health data collection option
            foreach (SPDiagnosticsProvider item in farm.DiagnosticsProviders)
            {
                if (!item.IsDisabled)
                {
                    HealthUsageSetting.EnableHealthDataCollection = true;
                    // The first enabled provider settles the answer. For example, with three
                    // providers of which the second is enabled, the loop stops at the second with
                    // the value true.
                    break;
                }
            }
        }

        /// <summary>
        /// Walks the administration service's web applications, keeps only the administration ones,
        /// and collects the users of the "Farm Administrators" group on each root site.
        /// </summary>
        private void ProcessFarmAdministrators()
        {
            FarmAdministrators = new List<User>();

            foreach (SPWebApplication webApp in SPWebService.AdministrationService.WebApplications)
            {
                if (webApp.IsAdministrationWebApplication)
                {
                    //work with the security configuration for the administartion site collection
                    var adminAppSite = webApp.Sites["/"] as SPSite;
                    // The group is found by name, ignoring case, among the groups of the root web.
                    var adminGrp = ((System.Collections.IEnumerable)adminAppSite.RootWeb.Groups).Cast<SPGroup>().FirstOrDefault(g => string.Equals(g.Name, "Farm Administrators", StringComparison.OrdinalIgnoreCase));

                    if (adminGrp != null)
                    {
                        foreach (SPUser item in adminGrp.Users)
                        {
                            FarmAdministrators.Add(new User(item));
                        }
                    }

                    if (adminAppSite != null)
                    {
                        // The site is disposed here, after its users have been read into User
                        // objects.
                        adminAppSite.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Marks each farm-scoped feature definition as custom when its solution exists in the
        /// farm, and as active when the administration service's Features holds its Id.
        /// </summary>
        private void ProcessFeatures()
        {
            FarmFeatureDefinitions = new List<FeatureDefinitionMetadata>();
            var farm = SPFarm.Local;
            var admService = SPWebService.AdministrationService;

            //search for the farm features and check if they are activated
            foreach (var fd in FeatureDefinitions)
            {
                if (fd.Scope == FeatureScope.Farm)
                {
                    FarmFeatureDefinitions.Add(fd);
                    // The flags are reset before the checks, so a definition that was processed
                    // before cannot keep old values.
                    fd.IsCustom = false;
                    fd.IsActive = false;
                    fd.SolutionName = string.Empty;

                    // For example, a definition with SolutionId equal to Guid.Empty, or with a
                    // solution the farm does not have, ends with IsCustom false and SolutionName
                    // empty.
                    if (fd.SolutionId != Guid.Empty)
                    {
                        SPSolution solution = farm.Solutions[fd.SolutionId];
                        if (solution != null)
                        {
                            fd.IsCustom = true;
                            fd.SolutionName = solution.Name;
                        }
                    }

                    // Activation is checked against the administration service's Features, while
                    // the constructor's Features list comes from the content service.
                    if (admService.Features[fd.Id] != null)
                    {
                        fd.IsActive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a ServiceAccountMetadata from a process identity. It maps the identity type
        /// across by member name, so a name with no matching IdentityType member makes Enum.Parse
        /// throw.
        /// </summary>
        private ServiceAccountMetadata ProcessIdentity(string categoryUsedFor, string usedFor, SPProcessIdentity identity)
        {
            return new ServiceAccountMetadata()
            {
                ServiceTitle = usedFor,
                ServiceCategory = categoryUsedFor,
                CurrentIdentityType = (Administration.IdentityType)Enum.Parse(typeof(Administration.IdentityType), identity.CurrentIdentityType.ToString()),
                Username = identity.Username,
            };
        }

        /// <summary>
        /// This method has no catch, so any failure here propagates out of the constructor.
        /// </summary>
        private void ProcessServiceAccounts(SPFarm farm)
        {
            ServiceAccounts = new List<ServiceAccountMetadata>();

            //First the Farm account timer service identity
            ServiceAccounts.Add(ProcessIdentity(string.Empty, "Farm Account", farm.TimerService.ProcessIdentity));

            //now the windows service account once
            foreach (SPService service in farm.Services)
            {
                // Only Windows services are listed, and database services are excluded even though
                // they are Windows services.
                var item = service as SPWindowsService;

                if (item == null || item is SPDatabaseService)
                {
                    continue;
                }

                ServiceAccounts.Add(ProcessIdentity("Windows Service", item.TypeName, item.ProcessIdentity));
            }

            //check the farm (element-based) application pool accounts configuration  
            var farmApplicationPoolNames = new Dictionary<string, object>();

            //Look through the service which are elemen tbased SPWebApplicationService
            foreach (var service in farm.Services)
            {
                //CA is a SPWebService
                var webService = service as SPWebService;
                // Only SPWebService instances, including central administration, carry the web
                // application pools read here.
                if (webService == null)
                {
                    continue;
                }

                foreach (SPApplicationPool applicationPool in webService.ApplicationPools)
                {
                    // Pools are deduplicated by name and the first one seen is kept. For example,
                    // a pool shared by two web services produces one entry.
                    if (!farmApplicationPoolNames.ContainsKey(applicationPool.Name))
                    {
                        farmApplicationPoolNames[applicationPool.Name] = applicationPool;
                    }
                }
            }

            foreach (string farmPoolName in farmApplicationPoolNames.Keys)
            {
                // The stored pool is passed as the identity, so its name is the title and its own
                // identity type and user name fill the entry.
                ServiceAccounts.Add(ProcessIdentity("Web Application Pool", farmPoolName, farmApplicationPoolNames[farmPoolName] as SPApplicationPool));
            }


            //check the farm Service Application Pool configuration by looking in special services SPIisWebService
            farmApplicationPoolNames = new Dictionary<string, object>();

            foreach (var service in farm.Services)
            {
                //CA is a SPWebService
                var webService = service as SPIisWebService;
                if (webService == null)
                {
                    continue;
                }

                //look on all web apps once
                foreach (var serviceApplication in webService.Applications)
                {
                    //get references to application pools
                    var svcApp = serviceApplication as SPIisWebServiceApplication;
                    if (svcApp == null)
                    {
                        continue;
                    }

                    // Service application pools come only from SPIisWebServiceApplication
                    // instances that have a pool. These are deduplicated by DisplayName in a new
                    // dictionary.
                    SPIisWebServiceApplicationPool appPool = svcApp.ApplicationPool;
                    if (appPool == null)
                    {
                        continue;
                    }

                    //add this application pool to the previously parsed ones if its not already there
                    if (!farmApplicationPoolNames.ContainsKey(appPool.DisplayName))
                    {
                        farmApplicationPoolNames[appPool.DisplayName] = appPool;
                    }
                }
            }

            //Get each of the items together
            //process all identities now
            foreach (string farmPoolName in farmApplicationPoolNames.Keys)
            {
                var svcAccount = new ServiceAccountMetadata();
                svcAccount.ServiceCategory = "Service Application Pool";
                svcAccount.ServiceTitle = farmPoolName;

                var svcaPool = (SPIisWebServiceApplicationPool)farmApplicationPoolNames[farmPoolName];
                // The identity type is read by reflection, with public and non-public members both
                // allowed, and parsed by name into IdentityType.
                PropertyInfo pi = (svcaPool).GetType().GetProperty("CurrentIdentityType", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                svcAccount.CurrentIdentityType = (Administration.IdentityType)Enum.Parse(typeof(Administration.IdentityType), Convert.ToString(pi.GetValue((svcaPool), null)));

                // Username is set only for a specific-user pool. It takes the managed account's
                // user name, or an empty string when the pool has no managed account.
                if (svcAccount.CurrentIdentityType == Administration.IdentityType.SpecificUser)
                {
                    var mgdAcc = (SPManagedAccount)svcaPool.GetType().GetProperty("ManagedAccount", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(svcaPool, null);
                    if (mgdAcc != null)
                    {
                        svcAccount.Username = mgdAcc.Username;
                    }
                    else
                    {
                        svcAccount.Username = string.Empty;
                    }
                }

                ServiceAccounts.Add(svcAccount);
            }
        }

        /// <summary>
        /// Stores the farm-level claim mappings under "All", then each content web application's
        /// mappings under its display name. Objects whose mappings could not be read are skipped.
        /// </summary>
        private void ProcessUserLicensing(object spObject)
        {
            var claimMappings = InitUserLicensing(spObject);
            if (claimMappings != null)
            {
                //add all the webapps
                UserLicensing.Add("All", claimMappings);
            }

            //add all the other web apps
            foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
            {
                // A web application whose display name is already a key in UserLicensing (for
                // example a second one with the same name) would make Add throw out of the
                // constructor.
                claimMappings = InitUserLicensing(webApp);

                if (claimMappings != null)
                {
                    UserLicensing.Add(webApp.DisplayName, claimMappings);
                }
            }
        }
        #endregion
    }
}
