using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Abstract class for holding common members for all recurring schedule types
    /// </summary>
    [DataContract]
    public abstract class RecurringSchedule : ScheduleInfo
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="dailyOccurance">Daily recurrance object</param>
        /// <param name="duration">Schedule duration</param>
        public RecurringSchedule(DailyOccurance dailyOccurance, Duration duration)
        {
            // Both parts are required because every recurring calculation reads them.
            DailyOccurance = dailyOccurance ?? throw new ArgumentNullException("DailyOccurance parameter null.");

            Duration = duration ?? throw new ArgumentNullException("Duration parameter null.");
        }

        #region Properties
        /// <summary>
        /// Daily recurrance object containing smaller intervals within a day
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DailyOccurance DailyOccurance { get; private set; }

        /// <summary>
        /// Time duration of the schedule (start and end date)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Duration Duration { get; private set; }
        #endregion Properties
    }
}
