using System;
using SelsaRen.Common.CommonLib.Schedule;
using Xunit;

namespace Common.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void MonthlyOnThe31st_FallsOnTheLastDayOfA30DayMonth()
        {
            // Next year's April (30 days), so the date lies ahead whatever today is.
            var april = new DateTime(DateTime.Now.Year + 1, 4, 1);
            var schedule = new MonthlySchedule(31, 1, new DailyOccurance(new Time(9, 0, 0)), new Duration(april));

            var next = DateTime.Now + schedule.GetNextInterval();

            Assert.InRange(next, new DateTime(april.Year, 4, 30, 8, 59, 55), new DateTime(april.Year, 4, 30, 9, 0, 5));
        }

        [Fact]
        public void EveryFewWeeks_APeriodEndingInJanuary_RunsInThatPeriodNotAYearLater()
        {
            // Started a week ago, every day at 9:00, with a period that runs past 31 December.
            var start = DateTime.Now.Date.AddDays(-7);
            int weeks = (new DateTime(start.Year, 12, 31) - start).Days / 7 + 1;
            var everyDay = WeekDay.Mon | WeekDay.Tue | WeekDay.Wed | WeekDay.Thu | WeekDay.Fri | WeekDay.Sat | WeekDay.Sun;
            var schedule = new WeeklySchedule(weeks, everyDay, new DailyOccurance(new Time(9, 0, 0)), new Duration(start));

            var next = DateTime.Now + schedule.GetNextInterval();

            Assert.InRange(next, DateTime.Now.AddSeconds(-5), start.AddDays(7 * (weeks + 1)));
        }
    }
}
