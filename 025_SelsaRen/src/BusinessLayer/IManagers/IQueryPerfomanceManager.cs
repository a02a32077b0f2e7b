using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPerfomance;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods for the Quert Performance page that retrieves mode of the page.
    /// </summary>
    public interface IQueryPerfomanceManager
    {
        /// <summary>
        /// Gets the query performance.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Returns model of the query perfomance.</returns>
        QueryPerfomanceViewModel GetQueryPerfomance(QueryPerfomanceViewModel model);
    }
}
