/*
 * Baseline statistics for one measurement and source at an hour of day and day of week, plus the
 * concrete hour they are applied to.
 */
using SelsaRen.Monitor.Shared;
using System;

namespace SelsaRen.Monitor.Crd.Api
{
    [Serializable]
    public class MeasurementBaselineValue : MonitorBaselineValue
    {
        public MeasurementBaselineValue()
        {
        }

        /// <summary>
        /// Copies every baseline field and stamps it with dateHour, so one baseline can be
        /// projected onto several specific hours.
        /// </summary>
        public MeasurementBaselineValue(
            MonitorBaselineValue baselineValue,
            DateTimeOffset dateHour)
        {
            Id = baselineValue.Id;
            SourceId = baselineValue.SourceId;
            MeasurementId = baselineValue.MeasurementId;
            HourOfDay = baselineValue.HourOfDay;
            DayOfWeek = baselineValue.DayOfWeek;
            Average = baselineValue.Average;
            Min = baselineValue.Min;
            Max = baselineValue.Max;
            StdDeviation = baselineValue.StdDeviation;
            DateHour = dateHour;
        }

        public DateTimeOffset DateHour { get; set; }
    }
}
