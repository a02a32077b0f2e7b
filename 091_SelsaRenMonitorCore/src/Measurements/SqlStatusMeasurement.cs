/*
 * Reports one numeric SQL status value per poll as a ChangedResult, or nothing when the query
 * returns no value.
 */
using System;
using SelsaRen.Monitor.Core.Results;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class SqlStatusMeasurement : SqlMeasurement
    {
        public SqlStatusMeasurement(MeasurementConfig config)
            : base(config)
        {
        }

        /// <summary>
        /// Each result gets a new Guid and carries the current config.
        /// </summary>
        public override ResultBase CreateResult(double? value, DateTimeOffset measuredAt)
        {
            return new ChangedResult
                   {
                       Value = value,
                       MeasuredAt = measuredAt,
                       Id = Guid.NewGuid(),
                       Config = Config
                   };
        }

        protected override ResultBase TakeMeasurment()
        {
            // The time is taken before the query runs. A null value yields no result, and nothing
            // is recorded.
            DateTimeOffset measuredAt = DateTimeOffset.Now;
            double? value = QuerySingle(false);

            if (value == null)
                return null;

            return CreateResult(value, measuredAt);
        }
    }
}
