using System;

namespace SelsaRen.Common.CommonLib.Schedule
{
    public static class MonthlySegmentEnumExtension
    {
        /// <summary>
        /// Gets the index number of a defined value
        /// </summary>
        public static int IndexOf(this MonthlySegment monthlySegment)
        {
            // The first set flag wins and gives 0 to 4. -1 means no flag is set.
            if (monthlySegment.HasFlag(MonthlySegment.First))
                return 0;
            else if (monthlySegment.HasFlag(MonthlySegment.Second))
                return 1;
            else if (monthlySegment.HasFlag(MonthlySegment.Third))
                return 2;
            else if (monthlySegment.HasFlag(MonthlySegment.Fourth))
                return 3;
            else if (monthlySegment.HasFlag(MonthlySegment.Last))
                return 4;
            else
                return -1;
        }

        /// <summary>
        /// Converts an instance of the <see cref="MonthlySegment"/> enum to string
        /// </summary>
        /// <param name="monthlySegment">Value to be converted to string</param>
        /// <param name="separator">Separator used between weeks of the same month</param>
        public static string ToString(this MonthlySegment monthlySegment, char separator)
        {
            string weekDaySeparated = string.Empty;

            // Example: First|Last with ',' gives "first,last".
            if (monthlySegment.HasFlag(MonthlySegment.First))
                weekDaySeparated += string.Format("first{0}", separator);

            if (monthlySegment.HasFlag(MonthlySegment.Second))
                weekDaySeparated += string.Format("second{0}", separator);

            if (monthlySegment.HasFlag(MonthlySegment.Third))
                weekDaySeparated += string.Format("third{0}", separator);

            if (monthlySegment.HasFlag(MonthlySegment.Fourth))
                weekDaySeparated += string.Format("fourth{0}", separator);

            if (monthlySegment.HasFlag(MonthlySegment.Last))
                weekDaySeparated += string.Format("last{0}", separator);

            // Removes the separator left after the last name.
            weekDaySeparated = weekDaySeparated.TrimEnd(separator);

            return weekDaySeparated;
        }
    }
}
