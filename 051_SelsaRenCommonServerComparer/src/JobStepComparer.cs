using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two JobStep instances
    /// </summary>
    public class JobStepComparer : BaseComparer<JobStep>
    {
        /// <summary>
		/// Compares the source JobStep against the target JobStep
        /// </summary>
        public override ComparedObject CompareObjects(JobStep master, JobStep target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // Steps reach here from the job comparer, only for jobs present on both sides.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.JOBSTEP;

            // The property checks are skipped unless both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareString("Command", result, options);
                CompareProps<Int32>("CommandExecutionSuccessCode", result);
                CompareString("DatabaseName", result, options);
                CompareString("DatabaseUserName", result, options);
                CompareProps<Int32>("ID", result);
                CompareProps<JobStepFlags>("JobStepFlags", result);
                // The last-run values hold execution history, so they can differ without any
                // change to the step's definition.
                CompareProps<DateTime>("LastRunDate", result);
                CompareProps<Int32>("LastRunDuration", result);
                CompareProps<CompletionResult>("LastRunOutcome", result);
                CompareProps<Int32>("LastRunRetries", result);
                CompareProps<StepCompletionAction>("OnFailAction", result);
                // OnFailStep and OnSuccessStep hold step IDs, so renumbered steps show differences
                // here and in ID.
                CompareProps<Int32>("OnFailStep", result);
                CompareProps<StepCompletionAction>("OnSuccessAction", result);
                CompareProps<Int32>("OnSuccessStep", result);
                CompareProps<OSRunPriority>("OSRunPriority", result);
                CompareString("OutputFileName", result, options);
                CompareString("ProxyName", result, options);
                CompareProps<Int32>("RetryAttempts", result);
                CompareProps<Int32>("RetryInterval", result);
                CompareString("Server", result, options);
                // SubSystem is compared as an enum, so a step that moves between subsystems shows
                // here as well as through Command.
                CompareProps<AgentSubSystem>("SubSystem", result);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}
