using System.Windows.Forms;
using DevExpress.XtraCharts;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// The charts of the statistics controls: lines of StatisticsEntryModel values (DateTime, Value) over time.
    /// </summary>
    internal static class StatisticsCharts
    {
        public static ChartControl CreateTimeChart(string title, params string[] seriesNames)
        {
            var chart = new ChartControl { Dock = DockStyle.Fill };
            chart.Titles.Add(new ChartTitle { Text = title });
            foreach (string name in seriesNames)
            {
                var series = new Series(name, ViewType.Line)
                {
                    ArgumentDataMember = "DateTime",
                    ArgumentScaleType = ScaleType.DateTime
                };
                series.ValueDataMembers.Add("Value");
                chart.Series.Add(series);
            }
            return chart;
        }
    }
}
