/*
 * Wraps a list of HCData points, starting empty.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.HighchartModels
{
    public class HCSeries
    {
        public List<HCData> Data { get; set; } = new List<HCData>();
    }
}
