/*
 * Describes a timer job currently in progress: its job definition and that definition's id and
 * title, the server name, service and web application ids, start time, status, progress percentage
 * and an optional target instance id.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class RunningJob : BaseMetadata
    {
        internal RunningJob(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Reference to the full definition, alongside the separate JobDefinitionId and
        /// JobDefinitionTitle values; each has its own setter, so one may be set without the
        /// others.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JobDefinition JobDefinition
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid JobDefinitionId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string JobDefinitionTitle
        {
            get;
            internal set;
        }

        public int PercentageDone
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ServerName
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid ServiceId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public DateTime	StartTime
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public RunningJobStatus Status
        {
            get;
            internal set;
        }

        /// <summary>
        /// Nullable, so a job with no target instance keeps null instead of an empty Guid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Guid? TargetInstanceId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid WebApplicationId
        {
            get;
            internal set;
        }
    }
}
