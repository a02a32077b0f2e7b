using System;
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using Xunit;

namespace Monitor.Tests
{
    public class MeasurementTests
    {
        // A measurement whose samples the test gives through CreateResult/CalculateResult.
        private sealed class GivenSamples : MeasurementBase
        {
            public GivenSamples(MeasurementSettings flags)
                : base(new MeasurementConfig { Id = Guid.NewGuid(), MeasurmentDesc = new MeasurementDesc { Id = Guid.NewGuid(), Flags = flags, Tag = "" } })
            {
            }

            protected override ResultBase TakeMeasurment() => null;

            public double? Sample(double value, DateTimeOffset at) => (CalculateResult(CreateResult(value, at)) as SimpleResult)?.Value;

            public string Period(DateTimeOffset previous, DateTimeOffset at)
            {
                PreviousResult = CreateResult(0, previous);
                MeasuredAt = at;
                Desc.Tag = "SELECT 3 / %Period%";
                return ReplacePeriodTag();
            }
        }

        private static readonly DateTimeOffset T0 = new DateTimeOffset(2024, 5, 1, 10, 0, 0, TimeSpan.Zero);

        [Fact]
        public void CumulativeCounterGivesRatePerSecondFromTheSecondSample()
        {
            var m = new GivenSamples(MeasurementSettings.CumulativeSingle);

            Assert.Null(m.Sample(1000, T0));
            Assert.Equal(2.0, m.Sample(1060, T0.AddSeconds(30)));
            Assert.Equal(0.5, m.Sample(1090, T0.AddSeconds(90)));
        }

        [Fact]
        public void CumulativeCounterThatFallsBackReportsNothingAndRestartsFromTheNewValue()
        {
            var m = new GivenSamples(MeasurementSettings.CumulativeSingle);
            m.Sample(5000, T0);

            Assert.Null(m.Sample(200, T0.AddSeconds(60)));
            Assert.Equal(1.0, m.Sample(260, T0.AddSeconds(120)));
        }

        [Fact]
        public void CumulativeCounterReportedAlwaysGivesTheRawIncrease()
        {
            var m = new GivenSamples(MeasurementSettings.CumulativeSingle | MeasurementSettings.ReportAlways);
            m.Sample(10, T0);

            Assert.Equal(25.0, m.Sample(35, T0.AddSeconds(60)));
        }

        // The period goes into the measurement's SQL, so it is written with a dot whatever the service's culture.
        [Fact]
        public void PeriodIsWrittenWithADotUnderACommaCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("SELECT 3 / 1.5", new GivenSamples(MeasurementSettings.Simple).Period(T0, T0.AddSeconds(1.5)));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PlainValueIsReportedAsMeasured()
        {
            var m = new GivenSamples(MeasurementSettings.Simple);

            Assert.Equal(42.0, m.Sample(42, T0));
        }

        [Fact]
        public void ReplicaAvailabilityModeIsShownUnderTheServersModeName()
        {
            // The value is shown through the mode's name: with a second name on the value the shown text
            // depended on which name the runtime picked.
            Assert.Equal("ASYNCHRONOUS_COMMIT", SharedHelpers.GetDisplayedValue(MeasurementGuid.AvailabilityReplicaAvailabilityMode, 0, Guid.Empty));
            Assert.Equal("SYNCHRONOUS_COMMIT", SharedHelpers.GetDisplayedValue(MeasurementGuid.AvailabilityReplicaAvailabilityMode, 1, Guid.Empty));
        }
    }
}
