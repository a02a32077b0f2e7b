/*
 * Carries the form fields of a custom metric definition: the server and group it targets as
 * strings, its name, description, unit and percent-scale flag, the query text and return type, and
 * its alert setup with a position, an alert period and three nullable threshold levels. Category,
 * return type, position and periods are plain ints whose meaning lives in the code that reads
 * them.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class CustomMetricViewModel
    {
        public CustomMetricViewModel()
        {
        }

        public Guid MetricId { get; set; }
        public string SelectedServer { get; set; }
        public string SelectedGroup { get; set; }
        public string MetricName { get; set; }
        public string Description { get; set; }
        public int Category { get; set; }
        public string Unit { get; set; }
        public bool UsePersentScale { get; set; }
        public string Type { get; set; }
        public string Metric { get; set; }
        public string QueryText { get; set; }
        public int MetricReturnType { get; set; }
        public bool TriggerAlerts { get; set; }
        public int TriggerAlertsPositon { get; set; }
        public double? AlertThresholdValueLow { get; set; }
        public double? AlertThresholdValueMedium { get; set; }
        public double? AlertThresholdValueHigh { get; set; }
        public int AlertPeriod { get; set; }
        public int Period { get; set; }
    }
}
