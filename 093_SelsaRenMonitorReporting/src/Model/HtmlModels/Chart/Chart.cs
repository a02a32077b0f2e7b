/*
 * Turns a report chart definition into HTML and Highcharts script. The constructor copies the
 * node's settings, and ExecuteQuery runs the query into ChartPoints or clears HasData. ToHtml and
 * ToScript both check HasData first. ToScript then runs BuildHighchart, whose virtual hooks fill
 * HighchartConfig from ChartPoints and Metrics. It emits a chart call aimed at the div ToHtml
 * wrote.
 */
using SelsaRen.Monitor.Reporting.Helper;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    public abstract class Chart : ReportItem
    {
        public ChartType Type { get; set; }

        public HCConfig HighchartConfig { get; set; } = new HCConfig();
        public List<ChartPoint> ChartPoints { get; set; } = new List<ChartPoint>();
        public List<MetricProps> Metrics { get; set; }

        public Chart(ChartNode chartNode, ReportParameters reportParams)
        {
            Type = chartNode.Type;
            // A chart with no sources, or whose first source is the empty Guid, is flagged as a
            // template.
            IsTemplate = chartNode.Sources.IsNullOrEmpty() || chartNode.Sources.FirstOrDefault() == Guid.Empty;
            // Name is resolved while ReportParams is still unset, so the resolver receives
            // reportParams directly.
            Name = this is CategoricalChart ? ResolveTableCategoricalName(chartNode, reportParams) : chartNode.Name;
            Query = GetItemQuery(chartNode);
            ReportParams = reportParams;
            Metrics = chartNode.Resources.Select(r => new MetricProps(r)).ToList();
        }

        public override string ToHtml()
        {
            if (!HasData)
            {
                return NoDataItem();
            }

            // The inner div carries Id, which the script from ToScript targets.
            return $@"<div class=""k-block report-chart-container""><div id=""{Id}"" class=""report-chart""></div></div>";
        }

        public override string ToScript()
        {
            if (!HasData)
            {
                return string.Empty;
            }

            BuildHighchart();

            // The config JSON is wrapped in a script constructor named after the concrete class,
            // for example new StatusLineChart(...).
            return $@"Highcharts.chart('{Id}', new {GetType().Name}({HighchartConfig.ToJson()}));";
        }

        public override void ExecuteQuery()
        {
            try
            {
                DataSourceHelper.PrepareQuery(Query, ReportParams.Parameters, out Dictionary<string, object> preparedParams, out string preparedQuery);
                var records = DataSourceHelper.FetchDataAsDictionaries(preparedQuery, preparedParams, false);

                // On a null or empty result, ChartPoints keeps its earlier value.
                if (records.IsNullOrEmpty())
                {
                    HasData = false;
                    return;
                }

                ChartPoints = records.Select(r => new ChartPoint(r)).ToList();
            }
            catch (Exception e)
            {
                Logger.Error($"Failed to generate chart report item: {e.Message}");
                HasData = false;
            }
        }

        /// <summary>
        /// Runs the hooks in a fixed order, with series last after the axes. Each ToScript call
        /// repeats it, and hooks such as StatusLineChart.SetYAxes append to the config, so render
        /// the script once per chart.
        /// </summary>
        public void BuildHighchart()
        {
            BuildSubtitle();
            SetColors();
            SetXAxis();
            SetYAxes();
            SetSeries();
        }

        /// <summary>
        /// The base hooks do nothing; subclasses override the ones their chart type needs.
        /// </summary>
        public virtual void BuildSubtitle()
        {

        }

        public virtual void SetColors()
        {
            
        }

        public virtual void SetXAxis()
        {
            
        }

        public virtual void SetYAxes()
        {
            
        }

        public virtual void SetSeries()
        {
            
        }
    }
}
