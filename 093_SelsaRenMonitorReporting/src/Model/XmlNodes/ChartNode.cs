/*
 * A chart element read from the report XML, with attributes for its type, filters, resources and
 * sources, and the data source query as its inner text. Validate rejects a blank query. Compute
 * builds one chart model from the metric of the first resource plus the chart Type, and adds it to
 * the context's report items.
 */
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    public class ChartNode : NodeBase, IReportItemNode
    {
        [XmlAttribute]
        public string Name { get; set; } = string.Empty;
        public ChartNode()
        {
        }

        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public ChartType Type { get; set; }

        [XmlAttribute]
        public FilterOptions FilterOptions { get; set; }

        [XmlAttribute]
        public int ResourcesCategory { get; set; }

        [XmlAttribute]
        public List<Guid> Resources { get; set; }

        [XmlAttribute]
        public List<Guid> Sources { get; set; }

        [XmlAttribute]
        public string WaitType { get; set; }

        [XmlAttribute]
        public int AlertState { get; set; }

        [XmlAttribute]
        public int AlertSeverity { get; set; }

        [XmlAttribute]
        public int Fragmentation { get; set; }

        /// <summary>
        /// The element's inner text becomes the query; Validate treats whitespace-only text the
        /// same as missing text.
        /// </summary>
        [XmlText]
        public string DataSourceQuery { get; set; }

        public override void Validate()
        {
            if (string.IsNullOrWhiteSpace(DataSourceQuery))
            {
                throw new ApplicationException("Data source cannot be empty");
            }
        }

        public override void Compute(HtmlContext context, ReportParameters reportParams)
        {
            context.ReportItems.Add(DetermineChartModel(reportParams));
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. A missing or categorical
        /// metric always yields CategoricalChart, even when Type is Pie. Pie comes next, then a
        /// Line chart whose metric has CategoryId 20, then any metric with CategoryId 26. Anything
        /// else gets LineBarChart, so a non-Line chart with CategoryId 20 falls through to the
        /// later checks.
        /// </summary>
        private Chart DetermineChartModel(ReportParameters reportParams)
        {
            // An empty Resources list makes FirstOrDefault pass Guid.Empty to the lookup; a null
            // Resources list makes FirstOrDefault throw ArgumentNullException.
            MonitorCustomReportsTypes metric = ReportGenerator.Messenger.GetCustomReportMetric(Resources.FirstOrDefault());

            if (metric == null || metric.Categorical)
            {
                return new CategoricalChart(this, reportParams);
            }
            if(Type == ChartType.Pie)
            {
                return new PieChart(this, reportParams);
            }
            if(Type == ChartType.Line && metric?.CategoryId == 20)
            {
                return new StatusLineChart(this, reportParams);
            }
            if(metric?.CategoryId == 26)
            {
                return new MetricTimeCompareChart(this, reportParams);
            }
            return new LineBarChart(this, reportParams);
        }
    }
}
