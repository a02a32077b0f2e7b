using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Health;
using Microsoft.SharePoint.Diagnostics;
using System;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides job definition helper methods
    /// </summary>
    public static class JobDefinitionHelper
    {
        /// <summary>
        /// Resolves the specified SPJobDefinition job definition to correct typed metadata object 
        /// </summary>
        /// <param name="job">SPJobDefinition to resolve</param>
        /// <returns>Job definition metadata object</returns>
        public static JobDefinition ResolveJobDefinition(SPJobDefinition job)
        {
            // Apart from the first test, only the short class name is compared, case-sensitively.
            // A subclass with a different name therefore falls through to the base JobDefinition,
            // and a same-named class from any namespace matches.
            string strjobDefinitionType = job.GetType().Name;
            JobDefinition jobDefinitionMetadata = null;

            /*Diagnostics Provider type*/
            if (job is SPDiagnosticsProvider)
            {
                // This is a type test, unlike the others. Any SPDiagnosticsProvider subclass lands
                // here, ahead of the name checks.
                jobDefinitionMetadata = new DiagnosticsProvider(job);
            }
            /*File Fragments User Data Deletion Job type*/
            else if (strjobDefinitionType.Equals("SPFileFragmentsUserDataDeletionJob"))
            {
                jobDefinitionMetadata = new FileFragmentsUserDataDeletionJob(job);
            }
            /*File Fragments Table Cleanup Job type*/
            else if (strjobDefinitionType.Equals("SPFileFragmentsTableCleanupJobDefinition"))
            {
                jobDefinitionMetadata = new FileFragmentsTableCleanupJobDefinition(job);
            }
            /*Content Database Job type*/
            else if (strjobDefinitionType.Equals("WSSProfilePerDbSyncJob") ||
                     strjobDefinitionType.Equals("UnifiedGroupContentDbOperationsJob"))
            {
                // Two job names share one metadata type.
                jobDefinitionMetadata = new ContentDatabaseJobDefinition(job);
            }
            /*Profile Synchronization Job type*/
            else if (strjobDefinitionType.Equals("WSSProfileSyncAlertJob") ||
                     strjobDefinitionType.Equals("WSSProfileSyncJob"))
            {
                jobDefinitionMetadata = new WSSProfileSyncJobDefinition(job);
            }
            /*User Profile Import Job type*/
            else if (strjobDefinitionType.Equals("UserProfileImportJob"))
            {
                jobDefinitionMetadata = new UserProfileImportJob(job);
            }
            /*Analytics job type*/
            else if (strjobDefinitionType.Equals("AnalyticsJobDefinition"))
            {
                jobDefinitionMetadata = new AnalyticsJobDefinition(job);
            }
            //Other
            else
            {
                // Unmatched jobs keep the base JobDefinition, so unknown job types still load,
                // only without type-specific details.
                jobDefinitionMetadata = new JobDefinition(job);
            }

            return jobDefinitionMetadata;
        }
    }
}
