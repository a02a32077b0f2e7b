using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class depicting the time duration of a schedule
    /// </summary>
    [DataContract]
    public class Duration
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public Duration()
        {
            // The start defaults to the current moment, time included. No end date means the
            // schedule never expires.
            StartDate = DateTime.Now;
            EndDate = null;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="startDate">Date in the future when the schedule starts</param>
        /// <param name="endDate">Date in the future when the schedule ends</param>
        public Duration(DateTime startDate, DateTime? endDate = null)
        {
            StartDate = startDate;
            EndDate = endDate;
        }

        /// <summary>
        /// Schedule duration description
        /// </summary>
        public string Description
        {
            get
            {
                // Only dates are shown. The times of start and end are left out.
                if (EndDate == null)
                    return "Schedule will be used starting on " + StartDate.ToShortDateString() + ".";
                else
                    return "Schedule will be used between " + StartDate.ToShortDateString() + " and " + EndDate.Value.ToShortDateString() + ".";
            }
        }

        #region Properties
        /// <summary>
        /// Ending date for the schedule to run (include time, otherwise it'll be run at midnight!!!)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Starting date for the schedule to run (include time, otherwise it'll be run at midnight!!!)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime StartDate { get; set; }
        #endregion Properties
    }
}
