/*
 * Chart configuration for subtitle, axes and series. Colors references the shared HCColors.Colors
 * list, not a copy.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCConfig
    {
        public HCSubtitle Subtitle { get; set; } = new HCSubtitle();
        public List<string> Colors { get; set; } = HCColors.Colors;
        public HCXAxis XAxis { get; set; }
        public List<HCYAxis> YAxis { get; set; } = new List<HCYAxis>();
        public List<HCData> Series { get; set; } = new List<HCData>();
    }
}
