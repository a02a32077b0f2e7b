/*
 * Holds one schedule column: a day with begin and end strings, set once in the constructor and
 * read back only through three static getters.
 */
namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class SheduleColumn
    {
        private readonly string begin;
        private readonly string day;
        private readonly string end;

        internal SheduleColumn(string day, string begin, string end)
        {
            this.day = day;
            this.begin = begin;
            this.end = end;
        }

        /// <summary>
        /// The getters take the column as their argument, so they fit where a one-argument accessor
        /// method group is wanted. A null column throws.
        /// </summary>
        internal static string GetBegin(SheduleColumn column)
        {
            return column.begin;
        }

        internal static string GetDay(SheduleColumn column)
        {
            return column.day;
        }

        internal static string GetEnd(SheduleColumn column)
        {
            return column.end;
        }
    }
}
