using System;
using System.Net.Http;
using System.Web.Http;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Controller to handle API requests for Metrics
    /// </summary>
    [RoutePrefix("api/metrics")]
    [Authorize]
    public class MetricsController : BaseApiController
    {
        private readonly IMetricsManager _metricsManager;
        private readonly IServersManager _serversManager;

        /// <summary>
        /// Metrics controller constructor
        /// </summary>
        public MetricsController(IMetricsManager metricsManager, IServersManager serversManager)
        {
            _metricsManager = metricsManager;
            _serversManager = serversManager;
            isReader = IsInReaderRole();
        }

        /// <summary>
        /// Get all metrics
        /// </summary>
        [Route("getAllMetrics")]
        [HttpGet]
        public HttpResponseMessage GetAllMetrics()
        {
            var result = _metricsManager.GetAllMetrics();

            return CreateResponse(result);
        }

        #region Devices
        /// <summary>
        /// Get devices configuration for selected server
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        /// <param name="addMissing">Add server devices if missing in configuration list</param>
        [Route("getAllDevicesByServer/{selectedServer}/{addMissing}")]
        [HttpGet]
        public HttpResponseMessage GetAllDevicesByServer(System.Guid selectedServer, bool addMissing)
        {
            var result = _metricsManager.GetAllDevicesByServer(selectedServer, addMissing);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update devices configuration for selected server
        /// </summary>
        /// <param name="query">Database configuration values</param>
        [Route("UpdateDevicesModel")]
        [HttpPost]
        public HttpResponseMessage UpdateDevicesModel(DevicesViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateDevicesModel(query);

            return CreateResponse(result);
        }
        #endregion

        #region Databases
        /// <summary>
        /// Returns collection of databases configuration for selected server
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        /// <param name="addMissing">Add server database if missing in configuration list</param>
        [Route("getAllDatabasesByServer/{selectedServer}/{addMissing}")]
        [HttpGet]
        public HttpResponseMessage GetAllDatabasesByServer(Guid selectedServer, bool addMissing)
        {
            var result = _metricsManager.GetAllDatabasesByServer(selectedServer, addMissing);

            return CreateResponse(result);
        }

        /// <summary>
        /// Updates DatabaseModel objects for selected server
        /// </summary>
        /// <param name="query">Database configuration values</param>
        [Route("updateDatabasesModel")]
        [HttpPost]
        public HttpResponseMessage UpdateDatabasesModel(DatabaseViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateDatabasesModel(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get min size for indexes on database for selected server
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        [Route("getIndexesMinSizeByServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetIndexesMinSizeByServer(Guid selectedServer)
        {
            var result = _metricsManager.GetIndexesMinSizeByServer(selectedServer);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get flag for indexes for index maintenance update in progress
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        [Route("getIndexUpdateProgressForServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetIndexUpdateProgressForServer(Guid selectedServer)
        {
            var result = _metricsManager.GetIndexUpdateProgressForServer(selectedServer);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update min size for databases 
        /// </summary>
        /// <param name="query">Database indexes configuration values</param>
        [Route("updateIndexesMinSizeModel")]
        [HttpPost]
        public HttpResponseMessage UpdateIndexesMinSizeModel(IndexesMinSizeModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateIndexesMinSizeModel(query);

            return CreateResponse(result);
        }
        #endregion

        /// <summary>
        /// Get config for Queries for selected server
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        [Route("getQueriesByServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetQueriesByServer(Guid selectedServer)
        {
            var result = _metricsManager.GetQueriesByServer(selectedServer);

            return CreateResponse(result);
        }

        #region Queries

        /// <summary>
        /// Update Queries config
        /// </summary>
        /// <param name="query">Query configuration values</param>
        [Route("updateQueriesModel")]
        [HttpPost]
        public HttpResponseMessage UpdateQueriesModel(QueriesViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateQueriesModel(query);

            return CreateResponse(result);
        }
        #endregion

        /// <summary>
        /// Get config for Deadlocks for selected server
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        /// <returns>DeadlocksViewModel</returns>
        [Route("getDeadlocksByServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetDeadlocksByServer(Guid selectedServer)
        {
            var result = _metricsManager.GetDeadlockConfigByServer(selectedServer);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update Deadlocks config
        /// </summary>
        /// <param name="query">Deadlock configuration values</param>
        [Route("updateDeadlocksModel")]
        [HttpPost]
        public HttpResponseMessage UpdateDeadlocksModel(DeadlocksViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateDeadlocksModel(query);

            return CreateResponse(result);
        }

        #region Baselines
        /// <summary>
        /// Returns list of BaseLine config by Server Id
        /// </summary>
        /// <param name="selectedServer">Selected server object</param>
        /// <returns>List of BaseLine config</returns>
        [Route("getBaseLinesByServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetBaseLinesByServer(Guid selectedServer)
        {
            var result = _metricsManager.GetBaseLinesByServer(selectedServer);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get flag for baselines for baseline calculation in progress
        /// </summary>
        /// <param name="selectedServer">Server id</param>
        [Route("getBaselinesUpdateProgressForServer/{selectedServer}")]
        [HttpGet]
        public HttpResponseMessage GetBaselinesUpdateProgressForServer(Guid selectedServer)
        {
            var result = _metricsManager.GetBaselinesUpdateProgressForServer(selectedServer);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update BaseLines config
        /// </summary>
        /// <param name="query">Baseline configuration values</param>
        [Route("updateBaseLinesModel")]
        [HttpPost]
        public HttpResponseMessage UpdateBaseLinesModel(BaseLineCalculateModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateBaseLinesModel(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get baseline global and custom values configuration data by configuration id
        /// </summary>
        /// <param name="configId">Configuration Id</param>
        [Route("getMeasurementByBaseLineConfigId/{configId}")]
        [HttpGet]
        public HttpResponseMessage GetMeasurementByBaseLineConfigId(Guid configId)
        {
            var result = _metricsManager.GetMeasurementByBaseLineConfigId(configId);

            return CreateResponse(result);
        }
        #endregion

        /// <summary>
        /// Get measurement config for appropriate source and metric
        /// </summary>
        /// <param name="sourceId">Source id</param>
        /// <param name="metricId">Metric id</param>
        [Route("getMetricConfigBySourceAndMetricId/{sourceId}/{metricId}")]
        [HttpGet]
        public HttpResponseMessage GetMetricConfigBySourceAndMetricId(Guid sourceId, Guid metricId)
        {
            var result = _metricsManager.GetMetricConfigBySourceAndMetricId(sourceId, metricId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get devices collection for configuration in metric grid
        /// </summary>
        /// <param name="configId">Configuration Id</param>
        /// <param name="serverId">Server Id</param>
        [Route("geDevicesForServerAndMeasurement/{configId}/{serverId}")]
        [HttpGet]
        public HttpResponseMessage GeDevicesForServerAndMeasurement(Guid configId, Guid serverId)
        {
            var result = _metricsManager.GeDevicesForServerAndMeasurement(configId, serverId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get wait stats collection for configuration in metric grid
        /// </summary>
        /// <param name="configId">Configuration Id</param>
        /// <param name="serverId">Server Id</param>
        [Route("getWaitStatsForServerWithBaselines/{configId}/{serverId}")]
        [HttpGet]
        public HttpResponseMessage GetWaitStatsForServerWithBaselines(Guid configId, Guid serverId)
        {
            var result = _metricsManager.GetWaitStatsForServerWithBaselines(configId, serverId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get baseline values for configuration
        /// </summary>
        /// <param name="configId">Configuration Id</param>
        /// <param name="sourceId">Selected global or db object</param>
        [Route("getBaseLineConfigValuesById/{configId}/{sourceId}")]
        [HttpGet]
        public HttpResponseMessage GetBaseLineConfigValuesById(Guid configId, Guid? sourceId)
        {
            var result = _metricsManager.GetBaseLineConfigValuesById(configId, sourceId);

            return CreateResponse(result);
        }

        /// <summary>
        /// Update baseline configuration values
        /// </summary>
        /// <param name="query">Baseline configuration values</param>
        [Route("updateBaseLineConfigValuesModel")]
        [HttpPost]
        public HttpResponseMessage UpdateBaseLineConfigValuesModel(BaseLineConfigViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateBaseLineConfigValuesModel(query);

            return CreateResponse(result);
        }

        #region MetricsConfig
        /// <summary>
        /// Returns collection of Metrics models
        /// </summary>
        /// <param name="query">Metrics query criteria</param>
        [Route("getMetricsByServer")]
        [HttpPost]
        public HttpResponseMessage GetMetricsByServer(MetricsQueryViewModel query)
        {
            var result = _metricsManager.GetAllMeasurementConfigsByServer(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Returns collection of Metrics models
        /// </summary>
        /// <param name="query">Metrics query criteria</param>
        [Route("getMetricsByGroup")]
        [HttpPost]
        public HttpResponseMessage GetMetricsByGroup(MetricsQueryViewModel query)
        {
            var result = _metricsManager.GetAllMeasurementConfigsByGroup(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Save Metrics config
        /// </summary>
        /// <param name="query">Metrics selection configuration values</param>
        [Route("updateMetrics")]
        [HttpPost]
        public HttpResponseMessage UpdateMetrics(MetricsUserPermissions query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateMeasurementConfigs(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Get all child sub metrics for selected metric
        /// </summary>
        /// <param name="measurmentConfigId">Selected Metric config id</param>
        [Route("getAllSubMetrics/{measurmentConfigId}")]
        [HttpGet]
        public HttpResponseMessage GetAllSubMetrics(Guid measurmentConfigId)
        {
            var result = _metricsManager.GetAllSubMeasurmentConfigs(measurmentConfigId);

            return CreateResponse(result);
        }
        #endregion

        /// <summary>
        /// Restore all default settings for selected server
        /// </summary>
        /// <param name="query">Metrics query criteria</param>
        [Route("restoreDefaults")]
        [HttpPost]
        public HttpResponseMessage RestoreDefaults(MetricsQueryViewModel query)
        {
            var result = isReader ? noAdminRights : _metricsManager.RestoreDefaults(query.GroupId, query.ServerId);

            return CreateResponse(result);
        }

        #region WaitTypes
        /// <summary>
        /// Get wait type global data
        /// </summary>
        [Route("getAllWaitTypes")]
        [HttpGet]
        public HttpResponseMessage GetAllWaitTypes()
        {
            var result = _metricsManager.GetAllWaitTypes();

            return CreateResponse(result);
        }

        /// <summary>
        /// Update global wait type data
        /// </summary>
        /// <param name="query">Wait type global values</param>
        [Route("updateWaitTypes")]
        [HttpPost]
        public HttpResponseMessage UpdateWaitTypes(System.Collections.Generic.List<SelsaRen.Monitor.Web.Model.PresentationModel.WaitTypes.ConfigWaitTypesGridData> query)
        {
            var result = isReader ? noAdminRights : _metricsManager.UpdateWaitTypes(query);

            return CreateResponse(result);
        }

        /// <summary>
        /// Restore wait type defaults
        /// </summary>
        [Route("restoreWaitTypesDefaults")]
        [HttpGet]
        public HttpResponseMessage RestoreWaitTypesDefaults()
        {
            var result = isReader ? noAdminRights : _metricsManager.RestoreWaitTypeDefaults();

            return CreateResponse(result);
        }
        #endregion
    }
}
