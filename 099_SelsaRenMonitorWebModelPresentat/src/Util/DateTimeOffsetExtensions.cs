using System;

namespace SelsaRen.Monitor.Web.Model.Util
{
    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// The same day, at the clock time of <paramref name="time"/>.
        /// </summary>
        public static DateTimeOffset SetTime(this DateTimeOffset value, DateTimeOffset time)
        {
            return new DateTimeOffset(value.Date + time.TimeOfDay, value.Offset);
        }
    }
}
