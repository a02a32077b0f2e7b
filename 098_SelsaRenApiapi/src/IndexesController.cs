using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Indexes;
using System;
using System.Net.Http;
using System.Web.Http;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Indexes web API
    /// </summary>
    [RoutePrefix("api/indexes")]
    [Authorize]
    public class IndexesController : BaseApiController
    {
        private readonly IIndexesManager _indexesManager;

        /// <summary>
        /// Indexes API controller
        /// </summary>
        public IndexesController(IIndexesManager indexesManager)
        {
            _indexesManager = indexesManager;
        }

        /// <summary>
        /// Check are there any indexes created for the server
        /// </summary>
        /// <param name="serverId">Server identifier</param>
        [Route("indexesExistForServer/{serverId}")]
        [HttpGet]
        public HttpResponseMessage IndexesExistForServer(Guid serverId)
        {
            var result = _indexesManager.IndexesExistForServer(serverId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Returns all indexes for supplied server
        /// </summary>
        /// <param name="query">Indexes request </param>
        /// <returns>List of IndexViewModel objects</returns>
        [Route("getIndexesForServer")]
        [HttpPost]
        public HttpResponseMessage GetIndexesForServer(SearchIndexesQueryModel query)
        {
            var result = _indexesManager.GetIndexesForServer(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Returns index by ID 
        /// </summary>
        /// <param name="id">Index identifier</param>
        [Route("getIndexById/{id}")]
        [HttpGet]
        public HttpResponseMessage GetIndexById(Guid id)
        {
            var result = _indexesManager.GetIndexById(id);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get index space statistics values for chart
        /// </summary>
        /// <param name="request">Index chart request</param>
        [Route("getSpaceUsage")]
        [HttpPost]
        public HttpResponseMessage GetSpaceUsage(IndexChartRequest request)
        {
            var result = _indexesManager.GetSpaceUsage(request);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get index activity values for chart
        /// </summary>
        /// <param name="request">Index chart request</param>
        [Route("getActivity")]
        [HttpPost]
        public HttpResponseMessage GetActivity(IndexChartRequest request)
        {
            var result = _indexesManager.GetActivity(request);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get index space Average Fragmentation percentage values for chart
        /// </summary>
        /// <param name="request">Index chart request</param>
        [Route("getIndexAvgFragmentation")]
        [HttpPost]
        public HttpResponseMessage GetIndexAvgFragmentation(IndexChartRequest request)
        {
            var result = _indexesManager.GetAverageFragmentation(request);

            return CreateResponse(result);
        }
    }
}
