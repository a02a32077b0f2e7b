using System;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Wraps one agent job schedule, copying its settings into fields when it is built; later edits
    /// to the properties change only these copies, not the wrapped schedule.
    /// </summary>
    public class SQLJobSchedule
    {
        /// <summary>
        /// Frequency type codes, relative-interval codes and sub-day codes share one int space, so
        /// the same number means different things per group, e.g. 4 is both FrequencyDaily and
        /// FrequencyRelativeThird.
        /// </summary>
        public const int FrequencyDaily = 4;
        public const int FrequencyMonthly = 16;
        public const int FrequencyMonthlyRelative = 32;
        public const int FrequencyRelativeFirst = 1;
        public const int FrequencyRelativeFourth = 8;
        public const int FrequencyRelativeLast = 16;
        public const int FrequencyRelativeSecond = 2;
        public const int FrequencyRelativeThird = 4;
        public const int FrequencySubTypeHour = 8;
        public const int FrequencySubTypeMinute = 4;
        public const int FrequencySubTypeOnce = 1;
        public const int FrequencyWeekly = 8;

        /// <summary>
        /// Stores the latest date on which job may execute.
        /// </summary>
        private DateTime activeEndDate;

        /// <summary>
        /// Stores the latest time on which job may execute.
        /// </summary>
        private DateTime activeEndTimeOfDay;

        /// <summary>
        /// Stores the earliest date on which job may execute.
        /// </summary>
        private DateTime activeStartDate;

        /// <summary>
        /// Stores the earliest time on which job may execute.
        /// </summary>
        private DateTime activeStartTimeOfDay;

        /// <summary>
        /// Stores the frequency interval.
        /// </summary>
        private int frequencyInterval;

        /// <summary>
        /// Stores how often,based on FrequencyType value, that the job occurs.
        /// </summary>
        private int frequencyRecurrenceFactor;

        /// <summary>
        /// Stores when each month job occurs.
        /// </summary>
        private int frequencyRelativeInterval;

        /// <summary>
        /// Stores how often job occurs during scheduled day.
        /// </summary>
        private int frequencySubDay;

        /// <summary>
        /// Stores how often job occurs during subday frequency.
        /// </summary>
        private int frequencySubDayInterval;

        /// <summary>
        /// Stores how often the job occurs.
        /// </summary>
        private int frequencyType;

        private JobSchedule jobSchedule;

        /// <summary>
        /// Stores the schedule name.
        /// </summary>
        private string name;


        /// <summary>
        /// The name falls back to the schedule key when the schedule has no name of its own.
        /// </summary>
        public SQLJobSchedule (JobSchedule jobSchedule)
        {
            this.jobSchedule = jobSchedule;
            if (jobSchedule.Name.HasLength ())
                name = jobSchedule.Name;
            else
                name = jobSchedule.Key;
            // Enum-typed frequency settings are stored as their int values so they can be compared
            // with the constants above.
            frequencyType = Convert.ToInt32 (jobSchedule.FrequencyType);
            frequencyInterval = jobSchedule.FrequencyInterval;
            frequencyRecurrenceFactor = jobSchedule.FrequencyRecurrenceFactor;
            frequencyRelativeInterval = Convert.ToInt32 (jobSchedule.FrequencyRelativeInterval);
            activeStartTimeOfDay = jobSchedule.ActiveStartTimeOfDay;
            activeEndTimeOfDay = jobSchedule.ActiveEndTimeOfDay;
            frequencySubDay = Convert.ToInt32 (jobSchedule.FrequencySubDay);
            frequencySubDayInterval = jobSchedule.FrequencySubDayInterval;
            activeStartDate = jobSchedule.ActiveStartDate;
            activeEndDate = jobSchedule.ActiveEndDate;
        }

        /// <summary>
        /// Gets or sets the activeEndDate value.
        /// </summary>
        /// <value>The ActiveEndDate value.</value>
        public DateTime ActiveEndDate
        {
            get { return activeEndDate; }
            set { activeEndDate = value; }
        }

        /// <summary>
        /// Gets or sets activeEndTimeOfDay value.
        /// </summary>
        /// <value>ActiveEndTimeOfDay value.</value>
        public DateTime ActiveEndTimeOfDay
        {
            get { return activeEndTimeOfDay; }
            set { activeEndTimeOfDay = value; }
        }

        /// <summary>
        /// Gets or sets activeStartDate value.
        /// </summary>
        /// <value>ActiveStartDate value.</value>
        public DateTime ActiveStartDate
        {
            get { return activeStartDate; }
            set { activeStartDate = value; }
        }

        /// <summary>
        /// Gets or sets activeStartTimeOfDay value.
        /// </summary>
        /// <value>ActiveStartTimeOfDay value.</value>
        public DateTime ActiveStartTimeOfDay
        {
            get { return activeStartTimeOfDay; }
            set { activeStartTimeOfDay = value; }
        }

        /// <summary>
        /// Gets or sets frequencyInterval value.
        /// </summary>
        /// <value>FrequencyInterval value.</value>
        public int FrequencyInterval
        {
            get { return frequencyInterval; }
            set { frequencyInterval = value; }
        }

        /// <summary>
        /// Gets or sets frequencyRecurrenceFactor value.
        /// </summary>
        /// <value>FrequencyRecurrenceFactor value.</value>
        public int FrequencyRecurrenceFactor
        {
            get { return frequencyRecurrenceFactor; }
            set { frequencyRecurrenceFactor = value; }
        }

        /// <summary>
        /// Gets or sets frequencyRelativeInterval value.
        /// </summary>
        /// <value>FrequencyRelativeInterval value.</value>
        public int FrequencyRelativeInterval
        {
            get { return frequencyRelativeInterval; }
            set { frequencyRelativeInterval = value; }
        }

        /// <summary>
        /// Gets or sets frequencySubDay value.
        /// </summary>
        /// <value>FrequencySubDay value.</value>
        public int FrequencySubDay
        {
            get { return frequencySubDay; }
            set { frequencySubDay = value; }
        }

        /// <summary>
        /// Gets or sets frequencySubDayInterval value.
        /// </summary>
        /// <value>FrequencySubDayInterval value.</value>
        public int FrequencySubDayInterval
        {
            get { return frequencySubDayInterval; }
            set { frequencySubDayInterval = value; }
        }

        /// <summary>
        /// Gets or sets frequencyType value.
        /// </summary>
        /// <value>FrequencyType value.</value>
        public int FrequencyType
        {
            get { return frequencyType; }
            set { frequencyType = value; }
        }

        /// <summary>
        /// Gets the underlying job schedule.
        /// </summary>
        /// <value>SQLDMOJobScheduler.</value>
        public JobSchedule SQLDMOJobScheduler
        {
            get { return jobSchedule; }
        }

        /// <summary>
        /// Gets or sets the name value.
        /// </summary>
        /// <value>The name value.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Formats an date stored in an int value.
        /// </summary>
        /// <param name="val">Source value.</param>
        /// <returns>Date value.</returns>
        private DateTime FormatDate (int val)
        {
            // Expects an eight-digit yyyymmdd value, e.g. 20240315 becomes "03/15/2024" and is
            // parsed with US culture so month comes first; fewer than eight digits makes the
            // substrings overlap or throw.
            string dateVal = val.ToString ();

            string strDate = dateVal.Substring (4, 2) + "/" + dateVal.Substring (dateVal.Length - 2, 2) + "/" +
                             dateVal.Substring (0, 4);

            // Fixing the culture keeps parsing independent of the machine's regional settings.
            var ci = new System.Globalization.CultureInfo ("en-us", true);
            return DateTime.Parse (strDate, ci);
        }

        /// <summary>
        /// Formats a time stored in an int value.
        /// </summary>
        /// <param name="val">Source value.</param>
        /// <returns>Time value.</returns>
        private DateTime FormatTime (int val)
        {
            // Pads to six digits as hhmmss, e.g. 93000 becomes "093000" and then "09:30:00"; the
            // result carries the current date with that time.
            string timeVal = val.ToString ("000000");

            return Convert.ToDateTime (timeVal.Substring (0, 2) + ":" + timeVal.Substring (2, 2) + ":" +
                                       timeVal.Substring (timeVal.Length - 2, 2));
        }
    }
}
