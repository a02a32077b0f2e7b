using System;
using System.IO;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Available frequency types
    /// </summary>
    [DataContract]
    [KnownType(typeof(OneTimeSchedule))]
    [KnownType(typeof(RecurringSchedule))]
    [KnownType(typeof(DailySchedule))]
    [KnownType(typeof(WeeklySchedule))]
    [KnownType(typeof(MonthlySchedule))]
    public abstract class ScheduleInfo
    {
        #region Methods (abstract)
        /// <summary>
        /// Get the description of a schedule
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Get the next occurance date for the schedule
        /// </summary>
        public abstract TimeSpan GetNextInterval();
        #endregion
    }

    /// <summary>
    /// Copy builds a deep copy by a DataContract round trip. Derived schedules survive it only
    /// through the KnownType list on ScheduleInfo.
    /// </summary>
    public static class ScheduleInfoExtension
    {
        #region Methods
        /// <summary>
        /// Method copies the schedule
        /// </summary>
        public static ScheduleInfo Copy(this ScheduleInfo objSource)
        {
            using (var dest = new MemoryStream())
            {
                var serializer = new DataContractSerializer(typeof(ScheduleInfo));
                serializer.WriteObject(dest, objSource);
                // The stream must be rewound before reading back what was just written.
                dest.Position = 0;
                return (ScheduleInfo)serializer.ReadObject(dest);
            }
        }
        #endregion Methods
    }
}
