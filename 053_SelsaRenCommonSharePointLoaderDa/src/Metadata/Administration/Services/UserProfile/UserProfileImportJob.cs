/*
 * Timer job metadata for the profile import. It adds two lists of strings, full import and full
 * sync, and a list of synchronization run statuses, all assigned after construction.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class UserProfileImportJob : JobDefinition
    {
        public UserProfileImportJob(object spObject)
            : base(spObject)
        {
        }

        public List<string> RunAsFullImport { get; internal set; }

        public List<string> RunAsFullSync { get; internal set; }

        public List<SynchronizationRunStatus> SynchronizationStatus { get; internal set; }
    }
}
