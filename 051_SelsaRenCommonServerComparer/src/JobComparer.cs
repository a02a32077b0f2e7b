/*
 * Compares two jobs. The base comparer sets the outcome, and the result is tagged as a job. When
 * that outcome is Equal, the job's own settings are checked by name on the result. The job's steps
 * and schedules are then handed to collection comparers from ComparerFactory. Those child results
 * are appended directly to the shared options.Resultset during this call, while the job's own
 * result, carrying its property checks, is returned to the caller.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two Job instances
    /// </summary>
    public class JobComparer : BaseComparer<Job>
    {
        /// <summary>
		/// Compares the source Job against the target Job
        /// </summary>
        public override ComparedObject CompareObjects(Job master, Job target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // The result's Type is set at once without a null check, so the base must return an
            // object whenever at least one side is non-null.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.JOB;

            // Child steps and schedules are compared only when the job is present on both sides.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareString("Category", result, options);
                // CategoryType is checked as a Byte here, whereas JobCategoryComparer checks its
                // own CategoryType property as a CategoryType value.
                CompareProps<Byte>("CategoryType", result);
                CompareProps<Int32>("CurrentRunRetryAttempt", result);
                CompareProps<JobExecutionStatus>("CurrentRunStatus", result);
                CompareString("CurrentRunStep", result, options);
                CompareProps<DateTime>("DateCreated", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<CompletionAction>("DeleteLevel", result);
                CompareString("Description", result, options);
                CompareProps<CompletionAction>("EmailLevel", result);
                CompareProps<CompletionAction>("EventLogLevel", result);
                CompareProps<Boolean>("HasSchedule", result);
                CompareProps<Boolean>("HasServer", result);
                CompareProps<Boolean>("HasStep", result);
                CompareProps<Boolean>("IsEnabled", result);
                CompareProps<Guid>("JobID", result);
                CompareProps<JobType>("JobType", result);
                CompareProps<DateTime>("LastRunDate", result);
                CompareProps<CompletionResult>("LastRunOutcome", result);
                CompareProps<CompletionAction>("NetSendLevel", result);
                CompareProps<DateTime>("NextRunDate", result);
                CompareProps<Int32>("NextRunScheduleID", result);
                CompareString("OperatorToEmail", result, options);
                CompareString("OperatorToNetSend", result, options);
                CompareString("OperatorToPage", result, options);
                CompareString("OriginatingServer", result, options);
                CompareString("OwnerLoginName", result, options);
                CompareProps<CompletionAction>("PageLevel", result);
                CompareProps<Int32>("StartStepID", result);
                CompareProps<Int32>("VersionNumber", result);
                CompareProps<Int32>("CategoryID", result);
                // compare the job steps
                if (false == options.IgnoreObjectType[ObjectType.JOBSTEP]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(JobStepCollection)).CompareObjects(master.JobSteps, target.JobSteps, options));
                // compare the job schedules
                if (false == options.IgnoreObjectType[ObjectType.JOBSCHEDULE]) options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(JobScheduleCollection)).CompareObjects(master.JobSchedules, target.JobSchedules, options));
                // Each child kind above can be skipped on its own through
                // options.IgnoreObjectType. Name is checked after them, so any step and schedule
                // results are already in options.Resultset before this job's Name difference is
                // recorded on result.
                CompareString("Name", result, options);
            } 
            // When the base outcome is not Equal, neither steps nor schedules are compared, so a
            // job in that state yields just this one result and adds nothing to Resultset.
            return result;
		}
    }
}
