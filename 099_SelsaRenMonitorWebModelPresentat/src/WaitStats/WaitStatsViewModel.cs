/*
 * Holds three views of the wait statistics: chart elements, grid rows and pie slices.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats
{
    public class WaitStatsViewModel
    {
       public WaitStatsViewModel()
        {
            // All three lists start empty, so an empty result shows as empty collections, not
            // null.
            ChartElements = new List<ChartElement>();
            WaitStatsGridData = new List<WaitStatGridData>();
            WaitStatsPieChartData = new List<WaitStatsPieChartData>();
        }
        public List<ChartElement> ChartElements { get; set; }

        public List<WaitStatGridData> WaitStatsGridData { get; set; }

        public List<WaitStatsPieChartData> WaitStatsPieChartData { get; set; }
    }
}
