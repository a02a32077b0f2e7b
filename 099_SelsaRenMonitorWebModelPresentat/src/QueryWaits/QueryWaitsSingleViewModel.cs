/*
 * Gathers what the single-query waits view shows: three chart series, the query details, the query
 * text, and two wait breakdowns as pie chart data, SelectedWaitStats and WaitStats.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitsSingleViewModel
    {
        public QueryWaitsSingleViewModel()
        {
        }

        /// <summary>
        /// Every member is initialized, so a new instance never exposes null collections, details
        /// or text.
        /// </summary>
        public List<ChartElement> QueryWaitsInfoChartElements { get; set; } =
            new List<ChartElement>();

        public List<ChartElement> TotalWaitsChartElements { get; set; } =
            new List<ChartElement>();

        public List<ChartElement> RowProcessedChartElements { get; set; } =
            new List<ChartElement>();

        public QuerySingleDetails SingleQueryDetails { get; set; } =
            new QuerySingleDetails();

        public string QueryText { get; set; } = String.Empty;

        public List<PieChartData> SelectedWaitStats { set; get; } =
            new List<PieChartData>();

        public List<PieChartData> WaitStats { set; get; } = new List<PieChartData>();
    }
}
