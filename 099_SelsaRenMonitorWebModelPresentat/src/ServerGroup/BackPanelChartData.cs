/*
 * Pairs two named charts: a query chart with QueryWaitsDataItem rows and a wait chart with
 * WaitStatsDataItem rows.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class BackPanelChartData
    {
        public string QueryChartName { get; set; }

        public List<QueryWaitsDataItem> QueryChartData { get; set; }

        public string WaitChartName { get; set; }

        public List<WaitStatsDataItem> WaitStatsData { get; set; }
    }
}
