/*
 * Holds one metric's monitoring and alert configuration for a named source, identified by both a
 * config Guid and a metric Guid. Alerting is described by a single-character operator, a threshold
 * counter, three nullable threshold levels and a baseline flag.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricConfigModel
    {
        public bool MonitoringEnabled { set; get; }
        public Guid ConfigId { set; get; }
        public Guid MetricId { set; get; }
        public string SourceName { get; set; }
        public bool TriggersAlert { set; get; }
        public bool AlertEnabled { set; get; }
        public char AlertOperator { set; get; }
        public int AlertThresholdCounter { set; get; }
        public double? AlertThresholdValueLow { set; get; }
        public double? AlertThresholdValueMedium { set; get; }
        public double? AlertThresholdValueHigh { set; get; }
        public bool AlertUsingBaselines { set; get; }
    }
}
