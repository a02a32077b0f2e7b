/*
 * Static colour palettes for Highcharts: a general series palette, smaller fixed lists for
 * specific alert and availability charts, and opacity variants of one blue for time comparison.
 * The lists are settable and shared across the process, so any change to one is seen by every
 * later reader.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public static class HCColors
    {
        /// <summary>
        /// Hex colour strings applied to series in order. HCConfig uses this same list instance as
        /// its default.
        /// </summary>
        public static List<string> Colors { get; set; } = new List<string>
        {
            "#2B579A", "#9BBB59", "#F79646", "#C0504D", "#4BACC6",
            "#C3D69B", "#8064A2", "#FAC08F", "#7F7F7F", "#D99694",
            "#794044", "#81a313", "#4b122e", "#836f5b", "#9a6054",
            "#794044",
            "#ff7373",
            "#faebd7",
            "#ffc3a0",
            "#fa8072",
            "#800000",
            "#ffb6c1",
            "#f08080",
            "#cbbeb5",
            "#c39797",
            "#01deff",
            "#6b2593",
            "#ff00ff",
            "#1ef1cc",
            "#90d3bf",
            "#bdecae",
            "#087fa1",
            "#6272a4",
            "#0c574d",
            "#70aaab",
            "#ec7a37",
            "#ace0e1",
            "#b8b8b8",
            "#e3fdff",
            "#81a313",
            "#99ffff",
            "#90d3bf",
            "#836f5b",
            "#088163",
        };

        public static List<string> AverageAlertResolutionTime { get; set; } = new List<string>{"#E84A3A", "#FEAE01", "#5A8AB3", "#2B579A"};
        public static List<string> AlertSeverityStatisticsColors { get; set; } = new List<string> {
            "#E84A3A", "#FEAE01", "#2B579A"
    };
        public static List<string> SQLServerAvailabilityColors { get; set; } = new List<string> { "#E84A3A", "#2B579A" };

        /// <summary>
        /// The same blue at full opacity, then twice at half opacity.
        /// </summary>
        public static List<string> MetricTimeCompare { get; set; } = new List<string> {
            "rgba(43, 87, 154, 1)", "rgba(43, 87, 154, 0.5)",
            "rgba(43, 87, 154, 0.5)"
    };
    }
}
