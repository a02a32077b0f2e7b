/*
 * Turns a WeekDay flag value into either the index of its earliest set day, counting Monday as 0,
 * or a readable list of day names; MonthlySchedule's description calls the list form with ',' as
 * the separator.
 */
using System;

namespace SelsaRen.Common.CommonLib.Schedule
{
    public static class WeekDayEnumExtension
    {
        /// <summary>
        /// Gets the index number of a defined value
        /// </summary>
        public static int IndexOf(this WeekDay dayOfWeek)
        {
            // Checks run from Monday to Sunday and the first match wins, so a combined value such
            // as Mon|Wed gives 0 and Wed|Sun gives 2; a value with none of these flags gives -1.
            if (dayOfWeek.HasFlag(WeekDay.Mon))
                return 0;
            else if (dayOfWeek.HasFlag(WeekDay.Tue))
                return 1;
            else if (dayOfWeek.HasFlag(WeekDay.Wed))
                return 2;
            else if (dayOfWeek.HasFlag(WeekDay.Thu))
                return 3;
            else if (dayOfWeek.HasFlag(WeekDay.Fri))
                return 4;
            else if (dayOfWeek.HasFlag(WeekDay.Sat))
                return 5;
            else if (dayOfWeek.HasFlag(WeekDay.Sun))
                return 6;
            else
                return -1;
        }

        /// <summary>
        /// Converts an instance of the <see cref="WeekDay"/> enum to string
        /// </summary>
        /// <param name="dayOfWeek">Value to be converted to string</param>
        /// <param name="separator">Separator used between weekdays of the same week</param>
        public static string ToString(this WeekDay dayOfWeek, char separator)
        {
            // Each set day adds a leading space, its name and the separator, and the final
            // separator is then trimmed: Mon|Fri with ',' becomes " Monday, Friday", keeping the
            // leading space, and a value with no days becomes an empty string.
            string weekDaySeparated = string.Empty;

            if (dayOfWeek.HasFlag(WeekDay.Mon))
                weekDaySeparated += string.Format(" Monday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Tue))
                weekDaySeparated += string.Format(" Tuesday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Wed))
                weekDaySeparated += string.Format(" Wednesday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Thu))
                weekDaySeparated += string.Format(" Thursday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Fri))
                weekDaySeparated += string.Format(" Friday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Sat))
                weekDaySeparated += string.Format(" Saturday{0}", separator);

            if (dayOfWeek.HasFlag(WeekDay.Sun))
                weekDaySeparated += string.Format(" Sunday{0}", separator);

            weekDaySeparated = weekDaySeparated.TrimEnd(separator);

            return weekDaySeparated;
        }
    }
}
