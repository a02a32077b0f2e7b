/*
 * A status line chart: the constructor points the inherited query at the status-line data function
 * instead of the pie-chart one, leaving the query unchanged if that name is absent. Its y axis
 * shows one tick per distinct status value, labelled with that status's converted text.
 */
using SelsaRen.Monitor.Reporting.Helper;
using SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using SelsaRen.Monitor.Reporting.Model.XmlNodes;
using SelsaRen.Monitor.Reporting.Types;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Chart
{
    public class StatusLineChart : LineBarChart
    {
        public StatusLineChart(ChartNode chartNode, ReportParameters reportParams) 
            : base(chartNode, reportParams)
        {
            Query = Query.Replace("[fnRMeasuredValuesPieChart]", "[fnRMeasuredValuesStatusLineChart]");
        }

        public override void SetYAxes()
        {
            // Y must be a boxed double, or the unboxing cast throws. The cast to int truncates, so
            // 2.7 lands on tick 2.
            var ticks = ChartPoints.Select(cp => (int)(double)cp.Y).Distinct().ToList();
            ticks.Sort();
            var convertedValues = new List<string>();
            // Each tick takes its label from the first point with that value. Points Y 3.0
            // "Warning", 1.0 "OK" and 3.0 give ticks [1, 3] and labels ["OK", "Warning"]. A null
            // YValueConverted throws here.
            ticks.ForEach(t => convertedValues.Add(ChartPoints.FirstOrDefault(cp => (int)(double)cp.Y == t).YValueConverted.ToString()));

            var yAxis = new HCYAxis
            {
                TickPositions = ticks,
                ValuesConverted = convertedValues
            };

            HighchartConfig.YAxis.Add(yAxis);
        }
    }
}
