/*
 * One Highcharts series. Data holds each point as its own list of values. YAxis defaults to 0, the
 * first y axis, and the series shows in the legend by default.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCData
    {
        public List<List<object>> Data { get; set; } = new List<List<object>>();

        public string Name { get; set; } = string.Empty;
        public string Type { get; set; }
        public object YAxis { get; set; } = 0;
        public bool ShowInLegend { get; set; } = true;
        public HCDataMarker Marker { get; set; } = new HCDataMarker();
        public bool Step { get; set; } = false;
    }
}
