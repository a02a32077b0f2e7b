/*
 * Y-axis settings. TickPositions and ValuesConverted are parallel lists, where the label at each
 * index belongs to the tick at that index, and EndOnTick defaults to true.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCYAxis
    {
        public bool Opposite { get; set; }
        public object Title { get; set; }
        public string Type { get; set; }
        public object Min { get; set; }
        public object Max { get; set; }
        public bool EndOnTick { get; set; } = true;
        public List<int> TickPositions { get; set; }
        public List<string> ValuesConverted { get; set; }
    }
}
