/*
 * Adds to the job definition a list of excluded-account pattern strings, which this type stores
 * but does not evaluate.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class WSSProfileSyncJobDefinition : JobDefinition
    {
        public WSSProfileSyncJobDefinition(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public List<string> ExcludedAccountsRegex
        {
            get;
            internal set;
        }
    }
}
