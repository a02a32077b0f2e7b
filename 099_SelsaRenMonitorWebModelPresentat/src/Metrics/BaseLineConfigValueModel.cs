/*
 * Holds one baseline row for a source, with its average, min, max and standard deviation,
 * optionally keyed to an hour of day and a day of week. It also holds the plotted max, min and
 * date that the line chart draws. The statistics and keys are nullable so a missing value stays
 * empty; the Line fields are not nullable and default to zero and DateTime.MinValue.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    /// <summary>
    /// Represents Baseline as line chart
    /// </summary>
    public class BaseLineConfigValueModel
    {
        #region Properties

        public Guid Id { set; get; }
        public Guid SourceId { get; set; }
        public double? Average { set; get; }
        public double? Min { set; get; }
        public double? Max { set; get; }
        public double? StdDeviation { set; get; }
        public int? HourOfDay { set; get; }
        public int? DayOfWeek { set; get; }

        // Line chart data
        public double LineMax { set; get; }
        public double LineMin { set; get; }
        public DateTime LineDate { set; get; }

        /// <summary>
        /// Display text for the day; nothing here keeps it in step with DayOfWeek, so whoever fills
        /// the model sets both.
        /// </summary>
        public string DayOfWeekName { set; get; }

        #endregion
    }
}
