using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class representing a daily occurance
    /// </summary>
    [DataContract]
    public class DailyOccurance
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public DailyOccurance(Time onceAt)
        {
            OnceAt = onceAt;

            Type = DailyOccuranceType.OnceAt;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="everyCountTime">Run every (hours, minutes, seconds)</param>
        /// <param name="startAtTime">Starting at</param>
        /// <param name="endAtTime">Ending at</param>
        public DailyOccurance(Time everyCountTime, Time startAtTime, Time endAtTime)
        {
            EveryCountTime = everyCountTime;
            // A null start means midnight.
            StartAtTime = startAtTime == null ? new Time(0, 0, 0) : startAtTime;
            // A null end, or an end of midnight, means 23:59:59, so the window spans the whole
            // day.
            EndAtTime = endAtTime == null || endAtTime.Equals(new Time(0, 0, 0)) ? new Time(23, 59, 59) : endAtTime;

            Type = DailyOccuranceType.EveryTime;
        }

        /// <summary>
        /// Daily occurance description
        /// </summary>
        public string Description
        {
            get
            {
                string description = string.Empty;

                if (Type == DailyOccuranceType.OnceAt)
                {
                    description = string.Format("at {0}", OnceAt.ToLongTimeString());
                }
                else
                {
                    description = string.Format("{0} between {1} and {2}",
                            EveryCountTime.ToSentenceTimeString(),
                            StartAtTime.ToLongTimeString(),
                            EndAtTime.ToLongTimeString());
                }

                return description;
            }
        }

        #region Properties
        /// <summary>
        /// End at time
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Time EndAtTime { get; private set; }

        /// <summary>
        /// Run every (hours, minutes, seconds)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Time EveryCountTime { get; private set; }

        /// <summary>
        /// Run once at
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Time OnceAt { get; private set; }

        /// <summary>
        /// Start at time
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Time StartAtTime { get; private set; }

        /// <summary>
        /// Type of daily occurance (once or recurring)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DailyOccuranceType Type { get; private set; }

        #endregion Properties

        /// <summary>
        /// Gets the date in the future when the schedule will occur.
        /// </summary>
        /// <param name="date">Date as the starting point to calculate the next scheduling time-interval</param>
        public bool GetTimeIntervalForDate(DateTime date, out TimeSpan time)
        {
            // True means this date is discarded and the caller must try a later date. time is set
            // in every case.
            if (Type == DailyOccuranceType.OnceAt)
            {
                return GetFixedTimeInterval(date, out time);
            }

            return GetRecurringTimeInterval(date, out time);
        }

        /// <summary>
        /// Get a daily fixed occurance time in the future
        /// </summary>
        /// <param name="date">Date for the daily occurance out of which we need to calculate fixed interval</param>
        /// <param name="time">Time in the daily occurance out of which we need to calculate fixed interval</param>
        private bool GetFixedTimeInterval(DateTime date, out TimeSpan time)
        {
            // time is set before the checks so the out value exists even when the date is
            // discarded.
            time = OnceAt.ToTimeSpan();

            // Past dates are discarded. Future dates are always accepted at OnceAt.
            if (date < DateTime.Now.Date)
            {
                //discard
                return true;
            }
            else if (date == DateTime.Now.Date)
            {
                // Today is accepted only if OnceAt has not passed yet.
                if (time < DateTime.Now.TimeOfDay)
                {
                    //discard
                    return true;
                }
            }

            //return if valid
            return false;
        }

        /// <summary>
        /// Gets a daily recurring occurance time in the future
        /// </summary>
        /// <param name="date">Date for the daily occurance out of which we need to calculate recurring interval</param>
        /// <param name="time">Time for the daily occurance out of which we need to calculate recurring interval</param>
        /// <remarks>
        /// Everyting would be well and easy if it weren't for the due times.
        /// </remarks>
        private bool GetRecurringTimeInterval(DateTime date, out TimeSpan time)
        {
            time = StartAtTime.ToTimeSpan();

            // Past dates are discarded. Future dates get the start time.
            if (date < DateTime.Now.Date)
            { 
                return true;
            }
            else if (date == DateTime.Now.Date)
            {
                //keep incrementing the time interval until we're in the future
                while (time < DateTime.Now.TimeOfDay)
                {
                    time = time + EveryCountTime.ToTimeSpan();
                }
                //verify that the time is in the specified range
                if ((time > TimeSpan.FromDays(1)) ||
                    (time > EndAtTime.ToTimeSpan()))
                {
                    //discard
                    return true;
                }
            }

            //return if valid
            return false;
        }
    }
}
