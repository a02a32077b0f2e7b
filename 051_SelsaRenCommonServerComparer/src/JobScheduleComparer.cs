using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two JobSchedule instances
    /// </summary>
    public class JobScheduleComparer : BaseComparer<JobSchedule>
    {
        /// <summary>
		/// Compares the source JobSchedule against the target JobSchedule
        /// </summary>
        public override ComparedObject CompareObjects(JobSchedule master, JobSchedule target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // Schedules are compared both under each job and as shared schedules under the job
            // server, through this same comparer.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.JOBSCHEDULE;

            // The property checks run only when both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareProps<DateTime>("ActiveEndDate", result);
                // Start and end times of day are TimeSpan values, while the active dates are
                // DateTime values; each is compared separately.
                CompareProps<TimeSpan>("ActiveEndTimeOfDay", result);
                CompareProps<DateTime>("ActiveStartDate", result);
                CompareProps<TimeSpan>("ActiveStartTimeOfDay", result);
                CompareProps<DateTime>("DateCreated", result);
                CompareProps<Int32>("FrequencyInterval", result);
                CompareProps<Int32>("FrequencyRecurrenceFactor", result);
                CompareProps<FrequencyRelativeIntervals>("FrequencyRelativeIntervals", result);
                CompareProps<Int32>("FrequencySubDayInterval", result);
                CompareProps<FrequencySubDayTypes>("FrequencySubDayTypes", result);
                CompareProps<FrequencyTypes>("FrequencyTypes", result);
                CompareProps<Boolean>("IsEnabled", result);
                // JobCount depends on how many jobs use the schedule, so a shared schedule can
                // differ here while its timing is identical.
                CompareProps<Int32>("JobCount", result);
                // ScheduleUid is a per-server Guid and usually differs between servers.
                CompareProps<Guid>("ScheduleUid", result);
                CompareProps<Int32>("ID", result);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}
