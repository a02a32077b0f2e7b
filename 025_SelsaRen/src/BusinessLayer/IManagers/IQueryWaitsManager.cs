using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods that retrieves model for query waits.
    /// </summary>
    public interface IQueryWaitsManager
    {
        /// <summary>
        /// Gets the query waits data.
        /// </summary>
        /// <param name="request">The model.</param>
        /// <returns>Returns collection of the query waits.</returns>
        QueryWaitGridDataViewModel GetQueryWaitsData(QueryWaitDataRequest request);

        /// <summary>
        /// Takes both the server and the query wait identifier, so the result is scoped to one
        /// server. The rows use the same grid type as the main query waits grid.
        /// </summary>
        List<QueryWaitGridData> BlockingChainsByQuery(Guid serverId, Guid queryWaitsId);

        /// <summary>
        /// Looks up the text by the query wait identifier, not by the query text identifier that
        /// RenameQuery takes.
        /// </summary>
        string GetSqlTextById(Guid waitsId);

        /// <summary>
        /// Takes a query identifier and returns a lazily typed sequence. Callers that read it more
        /// than once should materialize it first.
        /// </summary>
        IEnumerable<WaitResource> ResolveWaitResources(Guid queryId);

        /// <summary>
        /// Gets the query waits by date.
        /// </summary>
        /// <param name="request">The model</param>
        /// <returns>The query wait by date.</returns>
        QueryWaitsSingleViewModel GetQueryWaitsSingleModel(QueryWaitsSingleDataRequest request);

        /// <summary>
        /// Update query waits by date.
        /// </summary>
        /// <param name="request">The model</param>
        /// <returns>The query wait by date.</returns>
        QueryWaitsSingleViewModel UpdateQueryWaitsSingleModel(QueryWaitsSingleDataRequest request);

        /// <summary>
        /// Renames the query.
        /// </summary>
        /// <param name="localId">A friendly name for query.</param>
        /// <returns></returns>
        HubActionResult RenameQuery(Guid queryTextId, string localId);


        /// <summary>
        /// Excludes the query.
        /// </summary>
        /// <param name="waitsId">The queryWait's identifier.</param>
        /// <returns></returns>
        HubActionResult ExcludeQuery(Guid waitsId);
    }
}
