/*
 * Maps SharePoint database type names to display text and to the loader's own DatabaseType values.
 * The constants hold each type's full namespace-qualified name, and both dictionaries are keyed by
 * that same string, so a name read from a farm can be looked up in either one. The two lookups
 * differ in coverage. The label dictionary has a key for all 22 constants, but the category
 * dictionary has only 17, so code that needs both must handle a name found in one and not the
 * other.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
        /// <summary>
        /// Every member is static. The dictionaries are built once, when the type first
        /// initializes, and each is a single shared instance, so every caller reads, and can
        /// change, the same objects.
        /// </summary>
        public static class DatabaseTypes
        {
            /// <summary>
            /// The constants and the dictionary keys below are separate string literals. Changing a
            /// value here does not update either dictionary, so both must be edited together for
            /// lookups with the constant to keep matching.
            /// </summary>
            public const string ApplicationRegistryServiceDatabase = "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryServiceDatabase";
            public const string AppManagementServiceDatabase = "Microsoft.SharePoint.AppManagement.AppManagementServiceDatabase";
            public const string BdcServiceDatabase = "Microsoft.SharePoint.BusinessData.SharedService.BdcServiceDatabase";
            public const string BIMonitoringServiceDatabase = "Microsoft.PerformancePoint.Scorecards.BIMonitoringServiceDatabase";
            public const string ConfigurationDatabase = "Microsoft.SharePoint.Administration.SPConfigurationDatabase";
            public const string MetadataWebServiceDatabase = "Microsoft.SharePoint.Taxonomy.MetadataWebServiceDatabase";
            public const string ProfileDatabase = "Microsoft.Office.Server.Administration.ProfileDatabase";
            /// <summary>
            /// The last segment of this name, QueueDatabase, is the same as the one in
            /// TranslationQueueDatabase. Only the namespace tells the two apart, which is why every
            /// lookup here uses the full name.
            /// </summary>
            public const string QueueDatabase = "Microsoft.Office.Word.Server.Service.QueueDatabase";
            public const string SearchAdminDatabase = "Microsoft.Office.Server.Search.Administration.SearchAdminDatabase";
            public const string SearchAnalyticsReportingDatabase = "Microsoft.Office.Server.Search.Administration.SearchAnalyticsReportingDatabase";
            public const string SearchGathererDatabase = "Microsoft.Office.Server.Search.Administration.SearchGathererDatabase";
            public const string SearchLinksDatabase = "Microsoft.Office.Server.Search.Administration.SearchLinksDatabase";
            public const string SearchPropertyStoreDatabase = "Microsoft.Office.Server.Search.Administration.SearchPropertyStoreDatabase";
            public const string SecureStoreServiceDatabase = "Microsoft.Office.SecureStoreService.Server.SecureStoreServiceDatabase";
            public const string SocialDatabase = "Microsoft.Office.Server.Administration.SocialDatabase";
            public const string SPContentDatabase = "Microsoft.SharePoint.Administration.SPContentDatabase";
            public const string SPUsageDatabase = "Microsoft.SharePoint.Administration.SPUsageDatabase";
            public const string StateDatabase = "Microsoft.Office.Server.Administration.StateDatabase";
            public const string SynchronizationDatabase = "Microsoft.Office.Server.Administration.SynchronizationDatabase";
            /// <summary>
            /// The constant name is not the type's short name, which is QueueDatabase, as on the
            /// Word entry. Match this by its full value.
            /// </summary>
            public const string TranslationQueueDatabase = "Microsoft.Office.TranslationServices.QueueDatabase";
            public const string WebAnalyticsStagerDatabase = "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsStagerDatabase";
            public const string WebAnalyticsWarehouseDatabase = "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsWarehouseDatabase";

            /// <summary>
            /// Gives the display label for each database type name. The default comparer is ordinal
            /// and case-sensitive, so a name with different casing is not found. The indexer throws
            /// KeyNotFoundException for an unlisted name, while TryGetValue returns false. A
            /// repeated key in this initializer throws while the type initializes, so the first
            /// access to a static field fails with TypeInitializationException.
            /// </summary>
            public static System.Collections.Generic.Dictionary<string, string> UserFriendlyDatabaseNames = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Microsoft.Office.Server.Administration.StateDatabase", "State" },
                { "Microsoft.Office.SecureStoreService.Server.SecureStoreServiceDatabase", "Secure Store" },
                { "Microsoft.Office.Word.Server.Service.QueueDatabase", "Word Automation" },
                { "Microsoft.Office.Server.Administration.SocialDatabase", "User Profile: Social" },
                { "Microsoft.Office.Server.Search.Administration.SearchAnalyticsReportingDatabase", "Search Service: Analytics Reporting Store" },
                { "Microsoft.SharePoint.BusinessData.SharedService.BdcServiceDatabase", "BDC" },
                { "Microsoft.SharePoint.Administration.SPConfigurationDatabase", "Configuration" },
                { "Microsoft.PerformancePoint.Scorecards.BIMonitoringServiceDatabase", "PerformancePoint" },
                { "Microsoft.Office.Server.Search.Administration.SearchGathererDatabase", "Search Service: Crawl Store" },
                { "Microsoft.SharePoint.AppManagement.AppManagementServiceDatabase", "App Management" },
                { "Microsoft.SharePoint.Administration.SPContentDatabase", "Content" },
                { "Microsoft.Office.Server.Search.Administration.SearchAdminDatabase", "Search Service: Administration" },
                { "Microsoft.SharePoint.Taxonomy.MetadataWebServiceDatabase", "Managed Metadata" },
                { "Microsoft.Office.TranslationServices.QueueDatabase", "Translation" },
                { "Microsoft.Office.Server.Administration.ProfileDatabase", "User Profile" },
                { "Microsoft.Office.Server.Administration.SynchronizationDatabase", "User Profile: Sync" },
                { "Microsoft.Office.Server.Search.Administration.SearchLinksDatabase", "Search Service: Links Store" },
                { "Microsoft.Office.Server.Search.Administration.SearchPropertyStoreDatabase", "Search Service: Property Store" },
                { "Microsoft.Office.Server.ApplicationRegistry.SharedService.ApplicationRegistryServiceDatabase", "Application Registry" },
                { "Microsoft.SharePoint.Administration.SPUsageDatabase", "WSS Logging" },
                { "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsWarehouseDatabase", "Web Analytics: Reporting" },
                { "Microsoft.Office.Server.WebAnalytics.Administration.WebAnalyticsStagerDatabase", "Web Analytics: Staging" }
            };

            /// <summary>
            /// Holds 17 of the 22 names. ApplicationRegistryServiceDatabase,
            /// SearchPropertyStoreDatabase, SPUsageDatabase and both web analytics databases have
            /// no entry. For example, indexing with the SPUsageDatabase name throws
            /// KeyNotFoundException, while UserFriendlyDatabaseNames returns "WSS Logging" for the
            /// same key. Use TryGetValue wherever such a name can occur.
            /// </summary>
            public static System.Collections.Generic.Dictionary<string, Data.Metadata.Administration.Database.DatabaseType> DatabaseTypesMapping = new System.Collections.Generic.Dictionary<string, Data.Metadata.Administration.Database.DatabaseType>
            {
                { "Microsoft.Office.Server.Administration.StateDatabase", Data.Metadata.Administration.Database.DatabaseType.State },
                { "Microsoft.Office.SecureStoreService.Server.SecureStoreServiceDatabase", Data.Metadata.Administration.Database.DatabaseType.SecureStore },
                { "Microsoft.Office.Word.Server.Service.QueueDatabase", Data.Metadata.Administration.Database.DatabaseType.WordAutomation },
                { "Microsoft.Office.Server.Administration.SocialDatabase", Data.Metadata.Administration.Database.DatabaseType.UserProfileSocial },
                { "Microsoft.Office.Server.Search.Administration.SearchAnalyticsReportingDatabase", Data.Metadata.Administration.Database.DatabaseType.SearchServiceAnalyticsReportingStore },
                { "Microsoft.SharePoint.BusinessData.SharedService.BdcServiceDatabase", Data.Metadata.Administration.Database.DatabaseType.BDC },
                { "Microsoft.SharePoint.Administration.SPConfigurationDatabase", Data.Metadata.Administration.Database.DatabaseType.Configuration },
                { "Microsoft.PerformancePoint.Scorecards.BIMonitoringServiceDatabase", Data.Metadata.Administration.Database.DatabaseType.PerformancePoint },
                { "Microsoft.Office.Server.Search.Administration.SearchGathererDatabase", Data.Metadata.Administration.Database.DatabaseType.SearchServiceCrawlStore },
                { "Microsoft.SharePoint.AppManagement.AppManagementServiceDatabase", Data.Metadata.Administration.Database.DatabaseType.AppManagement },
                { "Microsoft.SharePoint.Administration.SPContentDatabase", Data.Metadata.Administration.Database.DatabaseType.Content },
                { "Microsoft.Office.Server.Search.Administration.SearchAdminDatabase", Data.Metadata.Administration.Database.DatabaseType.SearchServiceAdministration },
                { "Microsoft.SharePoint.Taxonomy.MetadataWebServiceDatabase", Data.Metadata.Administration.Database.DatabaseType.ManagedMetadata },
                { "Microsoft.Office.TranslationServices.QueueDatabase", Data.Metadata.Administration.Database.DatabaseType.Translation },
                { "Microsoft.Office.Server.Administration.ProfileDatabase", Data.Metadata.Administration.Database.DatabaseType.UserProfile },
                { "Microsoft.Office.Server.Administration.SynchronizationDatabase", Data.Metadata.Administration.Database.DatabaseType.UserProfileSync },
                { "Microsoft.Office.Server.Search.Administration.SearchLinksDatabase", Data.Metadata.Administration.Database.DatabaseType.SearchServiceLinksStore }
            };
        }
}
