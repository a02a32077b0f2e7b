using System;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// Defines the monthly segment of a schedule
    /// </summary>
    /// ------------------------------------------------------------------
	[Flags]
    public enum MonthlySegment
    {
        /// <summary>
        /// First week in the month
        /// </summary>
        First = 0x00000001,
        /// <summary>
        /// Second week in the month
        /// </summary>
        Second = 0x00000002,
        /// <summary>
        /// Thrid week in the month
        /// </summary>
        Third = 0x00000004,
        /// <summary>
        /// Fourth week of the month
        /// </summary>
        Fourth = 0x00000008,
        /// <summary>
        /// Last week of the month
        /// </summary>
        Last = 0x00000010
    }
}
