/*
 * Gathers timer job type names as string constants so callers compare against one spelling. Most
 * values equal their constant names, but both FileFragments values carry an SP prefix that their
 * names lack.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
	public static class JobDefinitionTypeNames
	{
        public const string AnalyticsJobDefinition = "AnalyticsJobDefinition";

        public const string FileFragmentsTableCleanupJobDefinition = "SPFileFragmentsTableCleanupJobDefinition";

        public const string FileFragmentsUserDataDeletionJob = "SPFileFragmentsUserDataDeletionJob";

        public const string UnifiedGroupContentDbOperationsJob = "UnifiedGroupContentDbOperationsJob";

        public const string UserProfileImportJob = "UserProfileImportJob";

        public const string WSSProfilePerDbSyncJob = "WSSProfilePerDbSyncJob";

        public const string WSSProfileSyncAlertJob = "WSSProfileSyncAlertJob";

        public const string WSSProfileSyncJob = "WSSProfileSyncJob";
	}
}
