/*
 * Pairs the chart elements for the query waits view with the grid rows.
 */
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitGridDataViewModel
    {
        public QueryWaitGridDataViewModel()
        {
        }

        /// <summary>
        /// Both collections start empty, so a view model with no data still yields empty lists
        /// instead of null.
        /// </summary>
        public List<ChartElement> ChartElements { get; set; } = new List<ChartElement>();

        public List<QueryWaitGridData> QueryWaitGridDataItems { set; get; } =
            new List<QueryWaitGridData>();
    }
}
