namespace SelsaRen.BusinessLayer.IManagers
{
    using System;
    using System.Collections.Generic;
    using SelsaRen.Monitor.Web.Model.PresentationModel;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Indexes;
    using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;

    /// <summary>
    /// Interface for indexes business logic manager
    /// </summary>
    public interface IIndexesManager
    {
        /// <summary>
        /// Checks if indexes are present for server
        /// </summary>
        /// <param name="serverId">Server identifier</param>
        /// <returns>Error model</returns>
        ErrorModel IndexesExistForServer(Guid serverId);

        /// <summary>
        /// Gets the indexes for server.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Indexes for server</returns>
        IEnumerable<IndexViewModel> GetIndexesForServer(SearchIndexesQueryModel query);

        /// <summary>
        /// Gets the index by identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Index view model</returns>
        IndexViewModel GetIndexById(Guid id);

        /// <summary>
        /// Gets the average fragmentation.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Average fragmntation values as list of chart elements</returns>
        List<ChartElement> GetAverageFragmentation(IndexChartRequest request);

        /// <summary>
        /// Gets the space usage.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Space usage values as list of chart elements</returns>
        List<ChartElement> GetSpaceUsage(IndexChartRequest request);

        /// <summary>
        /// Gets the activity.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Activity values as list of chart elements</returns>
        List<ChartElement> GetActivity(IndexChartRequest request);
    }
}
