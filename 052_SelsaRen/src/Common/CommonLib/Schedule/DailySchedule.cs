using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class representing a daily schedule
    /// </summary>
    [DataContract]
    public class DailySchedule : RecurringSchedule
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="everyCountDays">Run every (days)</param>
        /// <param name="dailyOccurance">Daily recurrance object</param>
        /// <param name="duration">Schedule duration</param>
        public DailySchedule(int everyCountDays, DailyOccurance dailyOccurance, Duration duration)
            : base(dailyOccurance, duration)
        {
            // A step of at least one day keeps the loops below advancing.
            if (everyCountDays < 1)
                throw new ArgumentOutOfRangeException("EveryCountDay parameter must be greater then zero.");
            
            EveryCountDays = everyCountDays;
        }

        /// <summary>
        /// Daily scheduler description
        /// </summary>
        public override string Description
        {
            get
            {
                string description = string.Empty;

                description = string.Format("Occurs every {0} day(s) {1}. {2}",
                        EveryCountDays,
                        DailyOccurance.Description,
                        Duration.Description);

                return description;
            }
        }
        #region Properties
        /// <summary>
        /// Run every ? day(s)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int EveryCountDays { get; private set; }
        #endregion Properties

        /// <summary>
        /// Steps from the start date in whole intervals. Example: start on the 1st, every 3 days,
        /// today the 5th gives the 7th.
        /// </summary>
        public override TimeSpan GetNextInterval()
        {
            DateTime date = Duration.StartDate.Date;

            while (DateTime.Now.Date > date)
            {
                //advance date by defined days interval
                date += TimeSpan.FromDays(EveryCountDays);
            }

            //fetch the time
            TimeSpan time;
            // Keeps stepping while the daily occurance discards the date, e.g. when today's runs
            // have passed.
            while (DailyOccurance.GetTimeIntervalForDate(date, out time))
                date += TimeSpan.FromDays(EveryCountDays);

            //advance to the date next occurance
            date = date + time;

            // The end date is compared with the full date and time, so an end date without a time
            // cuts off at midnight.
            if (Duration.EndDate != null && date > Duration.EndDate)
                throw new InvalidOperationException("Schedule duration has expired.");
            else
                return date - DateTime.Now;
        }
    }
}
