/*
 * Adds to a content database job definition a list of document types to leave out, stored as
 * strings.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class FileFragmentsTableCleanupJobDefinition : ContentDatabaseJobDefinition
    {
        public FileFragmentsTableCleanupJobDefinition(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public List<string> DocTypesToExclude
        {
            get; internal set;
        }
    }
}
