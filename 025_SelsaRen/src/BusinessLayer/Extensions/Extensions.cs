/*
 * Extension helpers that compare warning levels by their numeric enum values, map an alert view's
 * alert counts to a single warning level, and attach the machine's current UTC offset to a
 * DateTime.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using System;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.BusinessLayer.Extensions
{
    public static class Extensions
    {
        public static bool WarningLevelHigherThen(this WarningLevel sourceLevel, WarningLevel targetLevel)
        {
            if (sourceLevel == targetLevel)
                return false;

            // The comparison is strict, so two equal levels return false before this line is
            // reached.
            if (Convert.ToInt32(sourceLevel) > Convert.ToInt32(targetLevel))
                return true;
            else
                return false;
        }

        public static WarningLevel GetWarningLevel(this MonitorAlertView alert)
        {
            // The most severe non-zero count decides the result. For example, 0 high, 2 medium and
            // 5 low alerts give YellowMedium.
            if (alert.HighAlerts > 0)
                return WarningLevel.RedHigh;

            if (alert.MediumAlerts > 0)
                return WarningLevel.YellowMedium;

            if (alert.LowAlerts > 0)
                return WarningLevel.GreenLow;

            return WarningLevel.Green;
        }

        public static DateTimeOffset ToServiceDateTimeOffset(this DateTime date)
        {
            // The kind is cleared because the DateTimeOffset constructor throws for a Utc or Local
            // kind whose offset disagrees with the one supplied.
            date = DateTime.SpecifyKind(date, DateTimeKind.Unspecified);

            // This is the offset in effect now, not the offset on the given date.
            TimeSpan currentOffset = DateTimeOffset.Now.Offset;

            var result = new DateTimeOffset(date, currentOffset);

            return result;
        }
    }
}
