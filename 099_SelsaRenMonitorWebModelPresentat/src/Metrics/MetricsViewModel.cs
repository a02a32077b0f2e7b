/*
 * Holds one metric's configuration: its alert thresholds, operator and links to alert action and
 * email profiles. From MetricId and GroupId it derives whether the metric is a status, used space
 * or wait statistics metric, and whether it supports baselines.
 */
using SelsaRen.Monitor.Shared.Classes;
using System;
using System.Linq;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricsViewModel
    {
        public bool EditingEnabled { get; set; }
        public Guid ConfigId { get; set; }
        public Guid MetricId { get; set; }
        public string Group { get; set; }
        public int? GroupId { get; set; }
        public string Name { get; set; }
        public bool TriggersAlert { get; set; }
        public bool AlertEnabled { get; set; }
        public char AlertOperator { get; set; }
        public int AlertThresholdCounter { get; set; }
        public double? AlertThresholdValueLow { get; set; }
        public double? AlertThresholdValueMedium { get; set; }
        public double? AlertThresholdValueHigh { get; set; }
        public long DefaultPeriod { get; set; }
        public bool IsCustom { get; set; }
        public bool UsePercentScale { get; set; }
        public bool AlertUsingBaselines { get; set; }
        public Guid? AlertActionProfileId { get; set; }
        public Guid? EmailProfileId { get; set; }
        public Guid? ParentId { get; set; }
        public bool HasSubMetrics { get; set; }
        public bool IsOverridden { get; set; }
        public bool IsValid { get; set; }
        /// <summary>
        /// Status metrics form a shared set, so this check uses Contains; the used space and wait
        /// statistics checks compare MetricId with a single shared id.
        /// </summary>
        public bool IsStatusMetric => SelsaRen.Monitor.Shared.MeasurementGuid.StatusMetrics.Contains(MetricId);
        public bool IsUsedSpaceMetric => MetricId == SelsaRen.Monitor.Shared.MeasurementGuid.UsedSpace;
        public bool IsWaitStatsMetric => MetricId == SelsaRen.Monitor.Shared.MeasurementGuid.SqlWaitStats;
        /// <summary>
        /// GroupId is nullable, and a null GroupId makes every comparison false, so the result is
        /// false. For example, GroupId 2 with a non status metric gives true, while GroupId 8 with
        /// a status metric gives false.
        /// </summary>
        public bool SupportBaselines => (GroupId <= 3 || GroupId == 8 || GroupId == 10 || GroupId == 11) && !SelsaRen.Monitor.Shared.MeasurementGuid.StatusMetrics.Contains(MetricId);
    }
}
