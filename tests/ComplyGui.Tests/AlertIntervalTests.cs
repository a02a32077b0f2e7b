using System;
using System.Linq;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Alerts;
using Xunit;

namespace ComplyGui.Tests
{
    public class AlertIntervalTests
    {
        [Fact]
        public void CheckIntervalPreviewsTenRunsAndLeavesTheAlertsTimerAsItWas()
        {
            var start = new DateTime(2026, 3, 1, 22, 30, 0, DateTimeKind.Local);
            var timer = new AlertTimer(new DateTimeOffset(start), TimeSpan.FromMinutes(5));
            var model = new DateTimeSpanViewModel(timer);

            model.RepeatIntervalUnit = TimeUnit.Hour;
            model.RepeatIntervalLength = 2;
            model.PickedDateTime = start.AddDays(1);

            var runs = model.PreviewValues.Select(v => v.LocalDateTime).ToList();
            Assert.Equal(10, runs.Count);
            Assert.Equal(start.AddDays(1), runs[0]);
            Assert.Equal(start.AddDays(1).AddHours(18), runs[9]);
            Assert.Equal(start.AddDays(1), model.Model.TargetTime.LocalDateTime);
            Assert.Equal(TimeSpan.FromMinutes(5), model.Model.TimeSpan);
            Assert.Equal(start, timer.TargetTime.LocalDateTime);
        }
    }
}
