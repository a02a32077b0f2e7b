/*
 * Renders all chart points as one pie series whose name, also used as the subtitle, is the first
 * non-empty template or non-template label, depending on IsTemplate. When no point has such a
 * label, the chart is marked as having no data and no series is added. Fixed palettes apply for
 * only two specific metrics.
 */
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Pie Chart class
    /// </summary>
    public class PieChart : Chart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public PieChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Build subtitle.
        /// </summary>
        public override void BuildSubtitle()
        {
            // Points with empty or null labels are skipped when picking the text; if none has one,
            // the subtitle becomes null.
            HighchartConfig.Subtitle.Text = IsTemplate
                ? ChartPoints.FirstOrDefault(cp => !string.IsNullOrEmpty(cp.TemplateSerie?.ToString()))?.TemplateSerie.ToString()
                : ChartPoints.FirstOrDefault(cp => !string.IsNullOrEmpty(cp.NonTemplateSerie?.ToString()))?.NonTemplateSerie.ToString();
        }

        /// <summary>
        /// Loads chart colors.
        /// </summary>
        public override void SetColors()
        {
            // Only the first metric is checked; other metrics leave Colors unchanged.
            if (Metrics.FirstOrDefault()?.Id == Shared.MeasurementGuid.AlertSeverityStatistics)
            {
                HighchartConfig.Colors = HCColors.AlertSeverityStatisticsColors;
            }
            else if (Metrics.FirstOrDefault()?.Id == Shared.MeasurementGuid.SQLServerAvailability)
            {
                HighchartConfig.Colors = HCColors.SQLServerAvailabilityColors;
            }
        }

        /// <summary>
        /// Loads and sets chart series data.
        /// </summary>
        public override void SetSeries()
        {
            string seriesName = IsTemplate ? ChartPoints.FirstOrDefault(cp => !string.IsNullOrEmpty(cp.TemplateSerie?.ToString()))?.TemplateSerie.ToString()
                                           : ChartPoints.FirstOrDefault(cp => !string.IsNullOrEmpty(cp.NonTemplateSerie?.ToString()))?.NonTemplateSerie.ToString();

            // An empty ChartPoints list also ends here, with HasData false and no series.
            if (string.IsNullOrEmpty(seriesName))
            {
                HasData = false;
                return;
            }

            // Every point becomes an [X, Y] slice, including points whose own label is empty; X is
            // the slice name and Y its value.
            HighchartConfig.Series.Add(new HighchartModels.HCData
                                            {
                                                Name = seriesName,
                                                Type = "pie",
                                                Data = ChartPoints.Select(cp => new List<object>
                                                                                    {
                                                                                        cp.X,
                                                                                        cp.Y,
                                                                                    }).ToList()
                                            });
        }

        #endregion
    }
}
