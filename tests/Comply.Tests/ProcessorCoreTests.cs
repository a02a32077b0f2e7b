using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Alerts;
using Xunit;

namespace Comply.Tests
{
    public class ProcessorCoreTests
    {
        private abstract class TestManager : ManagerActor
        {
            protected TestManager() : base(null)
            {
            }
        }

        private class TestAlertsActor : AlertsActor<TestManager>
        {
            public int Stops;
            public int Resumes;

            public TestAlertsActor() : base(null)
            {
            }

            public override bool AuditingIsRunningOnThisInstance
            {
                get { return Stops == Resumes; }
            }

            public override Task PerformRegularAlertingTasks()
            {
                return Task.FromResult(0);
            }

            public override void ResumeAuditingProcess()
            {
                Resumes++;
            }

            public override void StopAuditingProcess()
            {
                Stops++;
            }

            public AlertReport Check(DiskSpaceMonitor monitor)
            {
                return CheckDiskSpace(monitor, Path.GetTempPath());
            }
        }

        private static DiskSpaceMonitor Monitor()
        {
            return new DiskSpaceMonitor(long.MaxValue, DiskSpaceUnit.Kilobyte)
            {
                InstanceId = new InstanceId(new InstanceName("SQLHOST", "AUDITED"))
            };
        }

        [Fact]
        public void Actor_RunsAnInvokedCallOnItsOwnMessagePumpAndHandsBackTheResult()
        {
            var actor = new Actor();
            actor.Start();
            try
            {
                var result = actor.Invoke(() => Thread.CurrentThread.Name);

                Assert.True(result.Wait(10000));
                Assert.EndsWith("message pump", result.Result);
                Assert.True(actor.IsRunning);
            }
            finally
            {
                actor.Stop();
            }
            Assert.False(actor.IsRunning);
        }

        [Fact]
        public void DiskSpaceAlert_StopsAuditingBelowTheMinimumAndResumesOnceSpaceIsBack()
        {
            var actor = new TestAlertsActor();
            var monitor = Monitor();

            var low = actor.Check(monitor);

            Assert.IsType<DiskSpaceReport>(low);
            Assert.True(monitor.IsTooggled);
            Assert.Equal(1, actor.Stops);
            Assert.Contains(monitor.Id, actor.AlertsThatStoppedThisInstance);
            Assert.Null(actor.Check(monitor));

            monitor.MinimumSpace = 0;
            var back = actor.Check(monitor);

            Assert.StartsWith("Free space is again available", back.Options.UserSummary);
            Assert.False(monitor.IsTooggled);
            Assert.Equal(1, actor.Resumes);
            Assert.Empty(actor.AlertsThatStoppedThisInstance);
        }

        [Fact]
        public void DiskSpaceAlert_WhenSpaceIsBackWhileAnotherAlertStillHoldsAuditingStopped_DoesNotResume()
        {
            var actor = new TestAlertsActor();
            var monitor = Monitor();
            actor.Check(monitor);
            var otherBlocker = Guid.NewGuid();
            actor.AlertsThatStoppedThisInstance.Add(otherBlocker);

            monitor.MinimumSpace = 0;
            actor.Check(monitor);

            Assert.Equal(0, actor.Resumes);
            Assert.Equal(new[] { otherBlocker }, actor.AlertsThatStoppedThisInstance);
        }

        [Fact]
        public void Package_WhoseBytesWereChangedAfterSaving_IsRefused()
        {
            // The key material is missing from the sources; any salt does for a round trip.
            var key = typeof(SelsaRen.Comply.Shared.ComplyKey).GetField("m_cachedDecodedKey", BindingFlags.NonPublic | BindingFlags.Static);
            var savedKey = key.GetValue(null);
            key.SetValue(null, new byte[] { 7, 1, 9, 3 });
            try
            {
                var package = new SelsaRen.Comply.Processor.Package { ServerName = "SQLHOST" };
                var bytes = package.SaveToByteArry();

                Assert.Equal(package.Id, SelsaRen.Comply.Processor.Package.LoadFromByteArray(bytes).Id);

                bytes[System.Text.Encoding.ASCII.GetString(bytes).IndexOf("SQLHOST")] = (byte)'T';
                Assert.Throws<InvalidDataException>(() => SelsaRen.Comply.Processor.Package.LoadFromByteArray(bytes));
            }
            finally
            {
                key.SetValue(null, savedKey);
            }
        }

        [Fact]
        public void DiskSpaceAlert_ThatMayNotStopAuditing_OnlyReports()
        {
            var actor = new TestAlertsActor();
            var monitor = Monitor();
            monitor.ShouldStopAuditingOnLowSpace = false;

            Assert.NotNull(actor.Check(monitor));
            Assert.Equal(0, actor.Stops);
            Assert.Empty(actor.AlertsThatStoppedThisInstance);
        }
    }
}
