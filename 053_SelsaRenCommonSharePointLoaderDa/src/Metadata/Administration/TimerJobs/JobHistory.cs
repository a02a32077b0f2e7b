/*
 * Records one history entry of a timer job: the id of its job definition and its RunningJobStatus
 * value.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class JobHistory : BaseMetadata
    {
        internal JobHistory(object spObject) : base(spObject)
        {
        }

        public Guid JobDefinitionId
        {
            get;
            internal set;
        }

        public RunningJobStatus Status
        {
            get;
            internal set;
        }
    }
}
