/*
 * Database kinds with Unknown pinned at zero. The rest are numbered implicitly from State (1) to
 * SearchServiceAdministration (17), so inserting a member mid-list renumbers every later one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    public enum DatabaseType
    {
        Unknown = 0,
        State,
        SecureStore,
        WordAutomation,
        BDC,
        Configuration,
        PerformancePoint,
        AppManagement,
        Content,
        ManagedMetadata,
        Translation,
        UserProfile,
        UserProfileSync,
        UserProfileSocial,
        SearchServiceLinksStore,
        SearchServiceAnalyticsReportingStore,
        SearchServiceCrawlStore,
        SearchServiceAdministration
    }
}
