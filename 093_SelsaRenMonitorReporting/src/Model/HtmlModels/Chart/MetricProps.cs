/*
 * Describes how one metric is drawn: series type, step flag, y-axis type and percent flag. Without
 * further data these stay spline on a linear axis. The Guid constructor resolves the name through
 * a callback, with "" as the fallback. It then fetches the custom metric's settings and maps its
 * raw line and axis codes onto the enums to override those defaults.
 */
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Types;
using System;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    public class MetricProps
    {
        public MetricProps()
        {
            
        }

        public MetricProps(string name)
        {
            Name = name ?? String.Empty;
        }

        public MetricProps(Guid metricId)
        {
            Id = metricId;
            Name = ReportGenerator.ResolveMetricIdCallback(Id) ?? "";
            GenerateMetricData(metricId);
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public int AxisId { get; set; }
        public string AxisType { get; set; } = "linear";
        public string Type { get; set; } = "spline";
        public bool Step { get; set; }
        public bool Prc { get; set; }

        private void GenerateMetricData(Guid metricId)
        {
            var customMetric = ReportGenerator.Messenger.GetCustomReportMetric(metricId);
            
            // Only a step line type changes anything; it becomes a "line" series with Step set.
            // Other codes keep "spline".
            SetLineType((HCLineType)customMetric.LineType);

            SetAxisType((HCYAxisType)customMetric.YAxisType);
            // Both setters test the same axis value, so at most one of them acts: logarithmic sets
            // AxisType alone, while percentage also sets Prc.
            SetPercent((HCYAxisType)customMetric.YAxisType);
        }

        private void SetLineType(HCLineType lineType)
        {
            if (lineType == HCLineType.Step)
            {
                Type = "line";
                Step = true;
            }
        }

        private void SetAxisType(HCYAxisType axisType)
        {
            if (axisType == HCYAxisType.Logarithmic)
            {
                AxisType = "logarithmic";
            }
        }

        private void SetPercent(HCYAxisType axisType)
        {
            if (axisType == HCYAxisType.Percentage)
            {
                AxisType = "percentage";
                Prc = true;
            }
        }
    }
}
