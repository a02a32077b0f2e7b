/*
 * Adds to a content database job definition a list of document types to include, stored as
 * strings; the database name comes from the base constructor.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class FileFragmentsUserDataDeletionJob : ContentDatabaseJobDefinition
    {
        public FileFragmentsUserDataDeletionJob(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public List<string> DocTypesToInclude
        {
            get; internal set;
        }
    }
}
