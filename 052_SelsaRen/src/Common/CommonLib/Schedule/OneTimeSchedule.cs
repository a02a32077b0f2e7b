using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class representing a one time only schedule
    /// </summary>
    [DataContract]
    public class OneTimeSchedule : ScheduleInfo
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="occursOn">Date and time for a fixed event</param>
        public OneTimeSchedule(DateTime occursOn)
        {
            // Stored as given, including its time of day.
            OccursOn = occursOn;
        }

        /// <summary>
        /// One time scheduler description
        /// </summary>
        public override string Description
        {
            get
            {
                return "Occurs on " + OccursOn.Date.ToShortDateString() + " at " +
                       OccursOn.ToLongTimeString();
            }
        }

        #region Properties
        /// <summary>
        /// Fixed occurance date and time of an event
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime OccursOn { get; private set; }
        #endregion Properties

        /// <summary>
        /// Negative once OccursOn has passed. No check is made here.
        /// </summary>
        public override TimeSpan GetNextInterval()
        {
            return OccursOn - DateTime.Now;
        }
    }
}
