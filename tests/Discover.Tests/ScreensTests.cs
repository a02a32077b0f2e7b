using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Controls;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Forms;
using SelsaRen.Discover.UI.Reports.Controllers;
using SelsaRen.Discover.UI.Reports.Models;
using Xunit;

namespace Discover.Tests
{
    // The schedule goes to the program's own Schedulers.dat and to the Task Scheduler stand-in, and is deleted afterwards.
    public class ScreensTests
    {
        [Fact]
        public async Task Schedule_IsCreatedListedWithItsTaskAndDeleted()
        {
            var schedule = new SchedulerClass
            {
                ID = "DiscoverTestsScreensSchedule",
                Schedule = "Nightly scan",
                DiscoveryOptions = new DiscoveryOptions { IpScanEnabled = true, IpRangeFrom = "127.0.0.1", IpRangeTo = "127.0.0.1" },
                ScheduleInf = new OneTimeSchedule(DateTime.Now.AddDays(1)),
                ScheduleEnable = true
            };
            var tasks = new TaskSchedulerClass();
            try
            {
                // What the new-schedule dialog does on OK.
                AddSchedule.Save(schedule);

                // The schedules page lists the saved schedules that have a task, with the task's state.
                var grid = new SchedulerGrid();
                await grid.RefreshScheduler();
                SchedulerClass listed = Assert.Single(grid.Schedulers, s => s.ID == schedule.ID);
                Assert.Equal("Enabled", listed.Status);
                Assert.NotEqual("Never", listed.NextRun);
                Assert.Equal("Never", listed.LastRun);

                // The ribbon's disable button reaches the task; running it is refused here.
                tasks.StopScheduler(schedule.ID);
                await grid.RefreshScheduler();
                Assert.Equal("Disabled", grid.Schedulers.Single(s => s.ID == schedule.ID).Status);
                await Assert.ThrowsAnyAsync<Exception>(() => tasks.RunScheduler(schedule.ID));

                // What the ribbon's delete button does.
                tasks.DeleteScheduler(schedule.ID);
                SchedulerList.Instance.Delete(schedule);
                await grid.RefreshScheduler();
                Assert.DoesNotContain(grid.Schedulers, s => s.ID == schedule.ID);
                Assert.Null(new SchedulerList().Load(schedule.ID).RegisteredSchedulers.Single());
            }
            finally
            {
                tasks.DeleteScheduler(schedule.ID);
                SchedulerList.Instance.Delete(schedule);
            }
        }

        [Fact]
        public void Schedule_WhoseTaskIsGone_IsDroppedFromTheList()
        {
            var schedule = new SchedulerClass { ID = "DiscoverTestsOrphanSchedule", Schedule = "Orphan", ScheduleInf = new OneTimeSchedule(DateTime.Now.AddDays(1)) };
            try
            {
                SchedulerList.Instance.Save(schedule);

                var grid = new SchedulerGrid();
                grid.RefreshScheduler();

                Assert.DoesNotContain(grid.Schedulers, s => s.ID == schedule.ID);
                Assert.Null(new SchedulerList().Load(schedule.ID).RegisteredSchedulers.Single());
            }
            finally
            {
                SchedulerList.Instance.Delete(schedule);
            }
        }

        [Fact]
        public void MonthlySchedule_TaskRunsEveryNMonthsFromItsStartMonth()
        {
            // Every 3 months on day 5, from February: February, May, August and November.
            var schedule = new MonthlySchedule(5, 3, new DailyOccurance(new Time(2, 0, 0)), new Duration(new DateTime(2031, 2, 1)));
            var tasks = new TaskSchedulerClass();
            try
            {
                tasks.Scheduler("Discover.Tests", "Quarterly scan", DateTime.Now, "DiscoverTestsMonthlySchedule", schedule);

                // The Task Scheduler types are not handed on by 079, so the trigger is read by name.
                object definition = typeof(TaskSchedulerClass).GetField("taskDefinition").GetValue(tasks);
                var triggers = (System.Collections.IEnumerable)definition.GetType().GetProperty("Triggers").GetValue(definition);
                object trigger = Assert.Single(triggers.Cast<object>());
                Assert.Equal((short)(2 | 16 | 128 | 1024), trigger.GetType().GetProperty("MonthsOfYear").GetValue(trigger));
            }
            finally
            {
                tasks.DeleteScheduler("DiscoverTestsMonthlySchedule");
            }
        }

        [Fact]
        public void Statistics_AreExportedToCsvHtmlAndExcelXmlFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "discover-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var usage = new ServerUsageReportModel
            {
                ServerName = "SQL01\\PROD",
                MemoryUsageUnit = "MB",
                CpuStatistics = new[] { new StatisticsEntryModel { DateTime = new DateTime(2024, 3, 5, 14, 7, 0), Value = 42 } },
                RamUsagePie = new[] { new StatisticsEntryPieModel { Caption = "Available", Value = 1024 }, new StatisticsEntryPieModel { Caption = "Total", Value = 4096 } },
                DiskUsagePie = new[] { new StatisticsEntryPieModel { Caption = "Available", Value = 12 }, new StatisticsEntryPieModel { Caption = "Total", Value = 80 } }
            };
            var top10 = new Top10ReportModel
            {
                ServerName = "SQL02",
                Databases = new[] { new Top10StatisticEntry { DatabaseName = "Sales", DatabaseSize = 900 }, new Top10StatisticEntry { DatabaseName = "Stock, old", DatabaseSize = 30 } }
            };
            try
            {
                ReportController.ExportType = ExportType.ServerUsage;
                using (XtraReport report = ReportController.CreateReport(usage, top10))
                {
                    report.ExportToCsv(Path.Combine(folder, "usage.csv"));
                    report.ExportToHtml(Path.Combine(folder, "usage.html"), new HtmlExportOptions("UTF-8", "Usage"));
                }
                string csv = File.ReadAllText(Path.Combine(folder, "usage.csv"));
                Assert.Contains("ServerName,SQL01\\PROD", csv);
                Assert.Contains("Available,1024", csv);
                Assert.Contains("Total,80", csv);
                string html = File.ReadAllText(Path.Combine(folder, "usage.html"));
                Assert.Contains("<title>Usage</title>", html);
                Assert.Contains("<td>SQL01\\PROD</td>", html);
                Assert.Contains("<td>4096</td>", html);

                ReportController.ExportType = ExportType.Top10DatabasesBySize;
                using (XtraReport report = ReportController.CreateReport(usage, top10))
                {
                    report.ExportToCsv(Path.Combine(folder, "top10.csv"));
                    report.ExportToXls(Path.Combine(folder, "top10.xls"));
                }
                string[] lines = File.ReadAllLines(Path.Combine(folder, "top10.csv"));
                Assert.Contains("DatabaseName,DatabaseSize", lines);
                Assert.Contains("Sales,900", lines);
                Assert.Contains("\"Stock, old\",30", lines);
                Assert.DoesNotContain("SQL01", string.Join("\n", lines));
                string xls = File.ReadAllText(Path.Combine(folder, "top10.xls"));
                Assert.Contains("<Data ss:Type=\"String\">SQL02</Data>", xls);

                // A page with no statistics yet exports nothing.
                Assert.Null(ReportController.CreateReport(usage, null));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
