using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Scheduler;
using Xunit;

namespace Monitor.Tests
{
    public class SharedRulesTests
    {
        // Cloud servers up to the licence number are free; only the excess counts as regular licences.
        [Fact]
        public void CloudServersBeyondTheLicenceNumberUseRegularLicences()
        {
            var counter = new LicenseCounter(5) { Regular = 3 };
            for (int i = 0; i < 7; i++)
                counter.AddLicense(false);

            Assert.Equal(5, counter.UsedLicenses);
            Assert.Equal(5, counter.UsedAzureLicenses);
            Assert.Equal(6, counter.AddLicense(true).UsedLicenses);
        }

        [Fact]
        public void MeasurementGuidsMapToTheirFamilyAndBack()
        {
            Assert.Equal(MeasurementType.PerformanceCounter, MonitorMeasurements.GetMonitorType(MeasurementGuid.PcProcessorPercentageProcessorTime));
            Assert.Equal(MeasurementType.SqlServer, MonitorMeasurements.GetMonitorType(MeasurementGuid.SqlBatchRequestsPerSec));
            Assert.Equal(MeasurementType.Database, MonitorMeasurements.GetMonitorType(MeasurementGuid.DbLogSize));
            Assert.Equal(MeasurementType.Indexes, MonitorMeasurements.GetMonitorType(MeasurementGuid.AvgFragmentationInPercent));
            Assert.Equal(MeasurementType.Unknown, MonitorMeasurements.GetMonitorType(Guid.Empty));

            foreach (var guid in new[] { MeasurementGuid.PcSystemProcessorQueueLength, MeasurementGuid.PcProcessorPercentageProcessorTime, MeasurementGuid.PcNetworkInterfaceBytesTotalPerSec })
                Assert.Equal(guid, MonitorMeasurements.GetGuid(MonitorMeasurements.GetPcMeasurementType(guid)));

            Assert.Equal(MeasurementGroup.Disk, MonitorMeasurements.GetMeasurementGroup(MeasurementGuid.PcLogicalDiskPercentageFreeSpace));
        }

        // The weekly maintenance schedule compares these names with DateTime.DayOfWeek and starts from the first,
        // counting Monday as day 1 and Sunday as day 7.
        [Fact]
        public void WeekDayFlagsGiveTheDayNamesOfTheScheduleMondayFirst()
        {
            var days = MonitorMaintenancePeriod.PopulateDaysOfWeekList(DaysOfWeek.Sunday | DaysOfWeek.Monday | DaysOfWeek.Friday);

            Assert.Equal(new List<string> { DayOfWeek.Monday.ToString(), DayOfWeek.Friday.ToString(), DayOfWeek.Sunday.ToString() }, days);
            Assert.Equal(1, MonitorMaintenancePeriod.StringDayOfWeekToInt(days[0]));
            Assert.Empty(MonitorMaintenancePeriod.PopulateDaysOfWeekList(DaysOfWeek.None));
        }

        // A period with an end date is active only up to its daily end time, not until the end date's time.
        [Fact]
        public void MaintenancePeriodWithAnEndDateEndsAtItsDailyEndTime()
        {
            var period = new MonitorMaintenancePeriod { EndTime = new DateTimeOffset(2024, 6, 30, 12, 0, 0, TimeSpan.Zero) };
            var start = new DateTimeOffset(2024, 6, 10, 11, 0, 0, TimeSpan.Zero);

            Assert.True(period.IsCurrentlyActive(start.AddMinutes(30), start));
            Assert.False(period.IsCurrentlyActive(start.AddHours(2), start));
        }

        // 1 June 2024 is a Saturday: the first Saturday of the month is the 1st itself.
        [Fact]
        public void FirstWeekdayOfTheMonthCanBeTheFirst()
        {
            var period = new MonitorMaintenancePeriod { WeekOfMonth = 1, DayOfWeekOfMonth = 6 };

            Assert.Equal(0, period.CalculateDaysToAdd(new DateTimeOffset(2024, 6, 1, 0, 0, 0, TimeSpan.Zero)));
        }

        // Day 31 falls on the last day of a shorter target month.
        [Fact]
        public void MonthlyPeriodOnThe31stRunsOnTheLastDayOfAShorterMonth()
        {
            int interval = 1;
            var target = DateTimeOffset.Now.AddMonths(interval);
            while (DateTime.DaysInMonth(target.Year, target.Month) == 31)
                target = DateTimeOffset.Now.AddMonths(++interval);
            var period = new MonitorMaintenancePeriod { ScheduleType = ScheduleType.MultipleTime, FrequencyType = FrequencyType.Monthly, FrequencyInterval = interval, DayOfMonth = 31 };

            Assert.Equal(DateTime.DaysInMonth(target.Year, target.Month), period.CalculateNextMaintenancePeriodTime(out bool active).Day);
        }

        [Fact]
        public void DelayedAlertMailWaitsTheGivenMinutesAfterTheLastOne()
        {
            var last = DateTimeOffset.Now.AddMinutes(-5);
            var action = new MonitorAlertAction { EmailFrequencyType = EmailFrequencyType.NumberOfMinutes, NumberOfMinutes = 15, LastEmailScheduledTime = last };

            Assert.Equal(last.AddMinutes(15), action.NextSendEmailTime);

            action.LastEmailScheduledTime = DateTimeOffset.Now.AddMinutes(-30);
            Assert.True(action.NextSendEmailTime > DateTimeOffset.Now.AddMinutes(-1));

            action.EmailFrequencyType = EmailFrequencyType.Ignore;
            Assert.Equal(DateTimeOffset.MinValue, action.NextSendEmailTime);
        }
    }
}
