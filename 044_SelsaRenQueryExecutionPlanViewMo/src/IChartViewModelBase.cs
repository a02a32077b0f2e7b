namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Interface for charts contained in Query Store and Open Query Store dashboards.
    /// </summary>
    public interface IChartViewModelBase
    {
        /// <summary>
        /// Sets the chart visibility.
        /// </summary>
        /// <param name="chartName">Name of the chart.</param>
        /// <param name="visible">if set to <c>true</c> chart is visible.</param>
        void SetChartVisible(string chartName, bool visible);
    }
}
