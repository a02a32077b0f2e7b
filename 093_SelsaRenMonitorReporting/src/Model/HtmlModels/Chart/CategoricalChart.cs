/*
 * Turns each chart point into its own one-value column series, so every category gets a separate
 * legend entry and color. The subtitle is the chart's Name, and a fixed palette is used for only
 * one metric.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;


namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    /// <summary>
    /// Categorical Chart Class
    /// </summary>
    public class CategoricalChart : Chart
    {
        #region Constructor

        /// <summary>
        /// Chart objects Constructor
        /// </summary>
        public CategoricalChart(ChartNode chartNode, ReportParameters reportParams)
            : base(chartNode, reportParams)
        { }

        #endregion

        #region Methods

        public override void BuildSubtitle()
        {
            HighchartConfig.Subtitle.Text = Name;
        }

        /// <summary>
        /// Loads chart colors.
        /// </summary>
        public override void SetColors()
        {
            // Only the first metric decides; for any other metric, or none, Colors is left as it
            // was.
            if (Metrics.FirstOrDefault()?.Id == Shared.MeasurementGuid.AverageAlertResolutionTime)
            {
                HighchartConfig.Colors = HCColors.AverageAlertResolutionTime;
            }
        }

        /// <summary>
        /// Loads and sets chart series data.
        /// </summary>
        public override void SetSeries()
        {
            foreach (ChartPoint cp in ChartPoints)
            {
                // Name comes from X and the single value from Y, so three points give three series
                // of one column each.
                HighchartConfig.Series.Add(new HCData
                                                {
                                                    Name = cp?.X.ToString(),
                                                    Type = "column",
                                                    Data = new List<List<object>>{new List<object>
                                                    {
                                                        // Wrapped as one inner list holding only Y; no X is
                                                        // sent, since the series name carries the category.
                                                        cp.Y
                                                    }}
                                                });
            }
        }

        #endregion
    }
}
