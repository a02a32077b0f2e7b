namespace SelsaRen.Common.CommonLib.Schedule
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// specifies the schedule type for a monthly schedule
    /// </summary>
    /// ------------------------------------------------------------------
    public enum MonthlySheduleType
    {
        /// <summary>
        /// A monthly schedule is specified by specifying a day of the month
        /// </summary>
        OnMonthDay,
        /// <summary>
        /// a monthly schedule is specified by specifying a segment of the month and a week day
        /// </summary>
        OnMonthSegmentWeekDay
    }
}
