using System;

using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;

namespace SelsaRen.Monitor.Core.Measurements
{
    /// <summary>
    /// The SourceStatusMeasurement measures wether a source (which may be the
    /// the SqlServer itself or any other source associated with it) is
    /// available or not.
    ///
    /// It will generate a 0 or 1 result.
    /// </summary>
    public class SourceStatusMeasurement : MeasurementBase
    {
        public SourceStatusMeasurement(MeasurementConfig config) : base(config)
        {
        }

        /// <summary>
        /// The status measurement will always run as it is checking the
        /// source availability.
        /// </summary>
        protected override bool IsMeasurementAvailable => true;

        protected override ResultBase TakeMeasurment()
        {
            try
            {
                var result = Config.Source.CheckAvailable();
                // A failure is not reported when the parent is itself unavailable, so only the top
                // unreachable source yields a 0.
                if (!result && Config.Source.Parent != null && !Config.Source.Parent.IsAvailableWithParent)
                {
                    return null;
                }

                return CreateResult(result ? 1 : 0, DateTimeOffset.Now);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        public override ResultBase CreateResult(double? value, DateTimeOffset measuredAt)
        {
            // Each status result gets a fresh Guid.
            return new ChangedResult
            {
                Value = value,
                MeasuredAt = measuredAt,
                Id = Guid.NewGuid(),
                Config = Config
            };
        }
    }
}
