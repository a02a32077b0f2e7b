namespace SelsaRen.Common.CommonLib.Schedule
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// Defines the occurrence type of a daily schedule
    /// </summary>
    /// ------------------------------------------------------------------
    public enum DailyOccuranceType
    {
        /// <summary>
        /// Task will be performed once at the specified time
        /// </summary>
        OnceAt,

        /// <summary>
        /// Task will be performed every time X number of minutes/hours/days
        /// </summary>
        EveryTime
    }
}
