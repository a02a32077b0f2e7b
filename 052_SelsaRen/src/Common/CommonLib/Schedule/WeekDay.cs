/*
 * Flags enum with one bit per day, so days combine with |; Mon | Wed has the value 5.
 */
using System;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// identifier for a weekday
    /// </summary>
    /// ------------------------------------------------------------------
    [Flags]
    public enum WeekDay
    {
        /// <summary>
        /// No day selected; it is also the value of an empty combination.
        /// </summary>
        None = 0,

        Mon = 0x0001,
        Tue = 0x0002,
        Wed = 0x0004,
        Thu = 0x0008,
        Fri = 0x0010,
        Sat = 0x0020,
        Sun = 0x0040
    }
}
