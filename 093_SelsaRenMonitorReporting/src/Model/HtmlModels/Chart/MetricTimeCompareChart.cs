/*
 * Compares one metric across several time ranges on the line or bar layout. SetYAxes replaces
 * Metrics with a single metric resolved from the first point's template label, then builds axes
 * through the base class. SetSeries first rewrites each point's range label to two MM/dd/yyyy
 * dates. It then emits one series per selected start time whose label begins with that date, in
 * the order of the selected start times.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using System.Linq;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Metric Time Compare Chart Class
    /// </summary>
    public class MetricTimeCompareChart: LineBarChart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public MetricTimeCompareChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Build subtitle.
        /// </summary>
        public override void BuildSubtitle()
        {
            // Template labels hold two parts joined by " - "; only the text before the first
            // separator is shown.
            if (IsTemplate)
            {
                //Two values are combined to a  one like start and end time.
                //"Show first start time and details below".
                HighchartConfig.Subtitle.Text = ChartPoints.FirstOrDefault()?.TemplateSerie.ToString().Split(" - ").FirstOrDefault();
            }
            else
            {
                HighchartConfig.Subtitle.Text = ChartPoints.FirstOrDefault()?.TemplateSerie.ToString();
            }
        }

        /// <summary>
        /// Loads chart colors.
        /// </summary>
        public override void SetColors()
        {
            // Always uses the time-compare palette, whatever the metric.
            HighchartConfig.Colors = HCColors.MetricTimeCompare;
        }

        public override void SetYAxes()
        {
            // The same first-part text is treated as the metric name and resolved to an id. Any
            // earlier Metrics list is discarded, so every series shares this one metric and its
            // single axis.
            string templateName = ChartPoints.FirstOrDefault()?.TemplateSerie.ToString().Split(" - ").FirstOrDefault();
            Guid metricId = ReportGenerator.ResolveMetricNameCallback(templateName);
            Metrics = new List<MetricProps> { new MetricProps(metricId) };

            base.SetYAxes();
        }

        /// <summary>
        /// Loads and sets chart series data.
        /// </summary>
        public override void SetSeries()
        {
            ProcessTimeComparisonLegend();

            foreach (var startTime in ReportParams.SelectedStartTimeExpoprt)
            {
                // The quoted slashes keep '/' literal whatever the culture's date separator,
                // matching the labels rewritten by ProcessTimeComparisonLegend; the query is
                // deferred and reruns for each use below.
                var chartPoint = ChartPoints.Where(cp => cp.NonTemplateSerie.ToString()
                                                                            .Split(" - ").FirstOrDefault() == startTime.ToString("MM'/'dd'/'yyyy"));
                
                if (!chartPoint.IsNullOrEmpty())
                {
                    var cpName = chartPoint.FirstOrDefault().TemplateSerie.ToString();
                    var nonTemplateName = chartPoint.FirstOrDefault().NonTemplateSerie.ToString();
                    var metricName = chartPoint.FirstOrDefault().MetricName;
                    var metricProps = Metrics.FirstOrDefault(m => m.Name == metricName)?.JsonClone();
                    // A start time whose points name a metric not in Metrics adds no series.
                    if (metricProps == null)
                        continue;

                    // ToList holds the same point objects, so the logarithmic adjustment also
                    // changes them for the Select below.
                    CheckLogarithmicValues(metricProps, chartPoint.ToList());

                    HighchartConfig.Series.Add(new HighchartModels.HCData
                    {
                            Name = nonTemplateName,
                            Type = Type == ChartType.Bar ? "column" : metricProps.Type,
                            Step = metricProps.Step,
                            YAxis = metricProps.AxisId,
                            Data = chartPoint.Select(cp => new System.Collections.Generic.List<object>
                            {
                                cp.X,
                                cp.Y,
                            }).ToList()
                    });
                }
            }
        }

        /// <summary>
        /// Each NonTemplateSerie must contain " - " with at least two parts, or ElementAt(1)
        /// throws; a part that fails to parse is written as the default DateTimeOffset's date.
        /// </summary>
        private void ProcessTimeComparisonLegend()
        {
            foreach (var chartPoint in ChartPoints)
            {
                var sline = chartPoint.NonTemplateSerie.ToString().Split(" - ");
                System.DateTimeOffset.TryParse(sline.ElementAt(0), out var startDate);
                System.DateTimeOffset.TryParse(sline.ElementAt(1), out var endDate);
                sline[0] = startDate.ToString("MM'/'dd'/'yyyy");
                sline[1] = endDate.ToString("MM'/'dd'/'yyyy");
                chartPoint.NonTemplateSerie = string.Join(" - ", sline);
            }
        }

        #endregion
    }
}
