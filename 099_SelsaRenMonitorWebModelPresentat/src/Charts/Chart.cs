/*
 * A named chart made of chart elements; the list starts empty, so a chart with no series is still
 * iterable.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Charts
{
    public class Chart
    {
        public Chart()
        {
            ChartElements = new List<ChartElement>();
        }

        public string Name { get; set; }
        public List<ChartElement> ChartElements { get; set; }
    }
}
