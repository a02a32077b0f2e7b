/*
 * Builds line or bar charts over time: the x axis spans the selected export start and end, metrics
 * are grouped into one y axis per axis type, and chart points are grouped into series bound to
 * those axes. SetSeries reads the AxisId that SetYAxes writes onto each metric, so axes must be
 * set before series. Zero values on logarithmic metrics are raised to a small positive number
 * before points are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Line Chart class
    /// </summary>
    public class LineBarChart : Chart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public LineBarChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Loads chart x axis
        /// </summary>
        public override void SetXAxis()
        {
            // Only the first selected start and end times bound the axis, both as Unix
            // milliseconds.
            HighchartConfig.XAxis = new HCXAxis()
                                                    {
                                                        Min = ReportParams.SelectedStartTimeExpoprt.FirstOrDefault().ToUnixTimeMilliseconds(),
                                                        Max = ReportParams.SelectedEndTimeExport.FirstOrDefault().ToUnixTimeMilliseconds()
                                                    };
        }

        /// <summary>
        /// Loads chart y axes
        /// </summary>
        public override void SetYAxes()
        {
            var odd = 0;
            // GroupBy keeps first-seen order, so metrics typed linear, logarithmic, linear give
            // two axes: index 0 for both linear metrics and index 1 for the logarithmic one.
            var groups = Metrics.GroupBy(m => m.AxisType);
            foreach (var group in groups)
            {
                var axis = new HCYAxis
                                {
                                    Type = group.Key,
                                    Opposite = odd.Odd()
                                };
                // Setting EndOnTick false stops a logarithmic axis from stretching its end out to
                // the next tick.
                if (group.Select(l => l.AxisType).FirstOrDefault() == "logarithmic")
                {
                    axis.EndOnTick = false;
                }

                // The first metric of the group decides: if its Prc is set, the whole axis is
                // fixed to 0–100.
                if (group.Select(m => m.Prc).FirstOrDefault())
                {
                    axis.Min = 0;
                    axis.Max = 100;
                }                

                HighchartConfig.YAxis.Add(axis);
                // Every metric in the group records this axis index, which SetSeries later copies
                // into YAxis.
                group.ToList().ForEach(m => m.AxisId = odd);
                odd++;
            }

            // With no metrics a single default axis is still added, so the chart is not left
            // without a y axis.
            if (!HighchartConfig.YAxis.Any())
            {
                HighchartConfig.YAxis.Add(new HCYAxis());
            }
        }

        /// <summary>
        /// Loads and sets chart series data.
        /// </summary>
        public override void SetSeries()
        {
            // One series per distinct NonTemplateSerie; its name is the TemplateSerie of the first
            // point when IsTemplate, else the group key.
            foreach (var serie in ChartPoints.GroupBy(cp => cp.NonTemplateSerie))
            {
                var seriesName = serie.ToList().FirstOrDefault()?.TemplateSerie.ToString();
                var nonTemplateName = serie.Key.ToString();
                var metricName = serie.ToList().FirstOrDefault()?.MetricName;
                var tempSerie = serie.ToList();
                // The metric is matched by name and taken through JsonClone; a group whose metric
                // name matches none is dropped.
                var metricProps = Metrics.FirstOrDefault(m => m.Name == metricName)?.JsonClone();
                if (metricProps == null)
                    continue;

                CheckLogarithmicValues(metricProps, tempSerie);

                // Bar charts force every series to column; otherwise the metric's own Type and
                // Step apply, and points become [X, Y] pairs.
                HighchartConfig.Series.Add(new HighchartModels.HCData
                {
                    Name = IsTemplate ? seriesName : nonTemplateName,
                    Type = Type == ChartType.Bar ? "column" : metricProps.Type,
                    Step = metricProps.Step,
                    YAxis = metricProps.AxisId,
                    Data = tempSerie.Select(cp => new System.Collections.Generic.List<object>
                                                    {
                                                        cp.X,
                                                        cp.Y
                                                    })
                                                    .ToList()
                });
            }
        }

        /// <summary>
        /// This only applies when the metric's AxisType is "logarithmic". Points are changed in place,
        /// and every Y becomes a double: 0 turns into 0.00001 and 3 into 3.0.
        /// </summary>
        protected void CheckLogarithmicValues(MetricProps metricProps, IEnumerable<ChartPoint> serie)
        {
            if(metricProps.AxisType != "logarithmic")
                return;

            //Logarithmic axis does not work with 0 values
            foreach (var cp in serie)
            {
                var doubleY = Convert.ToDouble(cp.Y);
                cp.Y = doubleY == 0 ? 0.00001 : doubleY;
            }            
        }
        #endregion
    }
}
