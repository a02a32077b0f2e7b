using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.WaitTypes;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods for Metrics Model that retrieves, updates and deletes the model.
    /// </summary>
    public interface IMetricsManager
    {
        #region Metrics

        /// <summary>
        /// Gets all metrics.
        /// </summary>
        /// <returns>Returns an enumerable collection of all the available metrics.</returns>
        IEnumerable<MetricsViewModel> GetAllMetrics();
        #endregion


        #region Metrics - Devices

        /// <summary>
        /// Gets all devices and disabled devices by server id.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <param name="addMissing"></param>
        /// <returns>Returns metrics view model containing collection of devices.</returns>
        DevicesViewModel GetAllDevicesByServer(Guid selectedServer, bool addMissing);

        /// <summary>
        /// Update Devices collections.
        /// </summary>
        /// <param name="devicesViewModel">The devices view model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateDevicesModel(DevicesViewModel devicesViewModel);
        #endregion


        #region Metrics - Databases

        /// <summary>
        /// Gets all databases and disabled databases by server id.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <param name="addMissing"></param>
        /// <returns>Returns metrics model containing collection of databases by server id.</returns>
        DatabaseViewModel GetAllDatabasesByServer(Guid selectedServer, bool addMissing);

        /// <summary>
        /// Update Databases collections.
        /// </summary>
        /// <param name="databaseViewModel">The database view model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateDatabasesModel(DatabaseViewModel databaseViewModel);
        #endregion


        #region Metrics - Index Defragmentation

        /// <summary>
        /// Gets the indexes minimum size by server.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <returns>Returns model containing indexes list and databes with indexes list.</returns>
        IndexesMinSizeModel GetIndexesMinSizeByServer(Guid selectedServer);

        /// <summary>
        /// Gets a yes/no flag for the given server rather than a count or percentage. Callers that
        /// poll it can tell only which of two states the index work is in, not how far along it is.
        /// </summary>
        bool GetIndexUpdateProgressForServer(Guid selectedServer);

        /// <summary>
        /// Update indexes min size.
        /// </summary>
        /// <param name="indexesMinSizeModel">The indexes minimum size model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateIndexesMinSizeModel(IndexesMinSizeModel indexesMinSizeModel);
        #endregion


        #region Metrics - Queries

        /// <summary>
        /// Gets all queries collections and queries values by server id.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <returns>Returns model containing queries collection and queries values and deadlock config.</returns>
        QueriesViewModel GetQueriesByServer(Guid selectedServer);

        /// <summary>
        /// Gets the deadlock configuration by server.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <returns> Returns model containing deadlock config for server.</returns>
        DeadlocksViewModel GetDeadlockConfigByServer(Guid selectedServer);

        /// <summary>
        /// Update queries model.
        /// </summary>
        /// <param name="queriesViewModel">The queries view model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateQueriesModel(QueriesViewModel queriesViewModel);

        /// <summary>
        /// Update deadlocks model.
        /// </summary>
        /// <param name="deadlocksViewModel">The deadlock view model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateDeadlocksModel(DeadlocksViewModel deadlocksViewModel);

        #endregion


        #region Metrics - MeasurementConfigs

        /// <summary>
        ///  Get all measurement configs by server.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Returns collection of measurement configs.</returns>
        IEnumerable<MetricsViewModel> GetAllMeasurementConfigsByServer(MetricsQueryViewModel query);

        /// <summary>
        ///  Get all measurement configs by group.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns>Returns collection of measurement configs.</returns>
        IEnumerable<MetricsViewModel> GetAllMeasurementConfigsByGroup(MetricsQueryViewModel query);

        /// <summary>
        /// Get sub measurement configs.
        /// </summary>
        /// <param name="measurmentConfigId">The measurment configuration unique identifier.</param>
        /// <returns>Returns collection of sub measurment configs.</returns>
        IEnumerable<MetricsViewModel> GetAllSubMeasurmentConfigs(Guid measurmentConfigId);

        #endregion


        #region Metrics - Base - lines

        /// <summary>
        /// Gets the base lines by server.
        /// </summary>
        /// <param name="selectedServer">The selected server.</param>
        /// <returns>Returns model containing base lines, base lines metrics and server dates.</returns>
        BaseLinesViewModel GetBaseLinesByServer(Guid selectedServer);

        /// <summary>
        /// Gets a yes/no flag for the given server, in the same form as the index progress check.
        /// It gives no measure of how much of the baseline update is done, so repeated calls are
        /// the only way to notice a change.
        /// </summary>
        bool GetBaselinesUpdateProgressForServer(Guid selectedServer);

        /// <summary>
        /// Update Base-Lines collections.
        /// </summary>
        /// <param name="baseLineCalculateModel">The base line model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateBaseLinesModel(BaseLineCalculateModel baseLineCalculateModel);

        /// <summary>
        /// Gets the measurement by base line configuration identifier.
        /// </summary>
        /// <param name="configId">The configuration identifier.</param>
        /// <returns>Returns metric type model.</returns>
        MetricsTypeModel GetMeasurementByBaseLineConfigId(Guid configId);

        /// <summary>
        /// Gets the metric configuration by source and metric identifier.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <param name="metricId">The metric identifier.</param>
        /// <returns></returns>
        MetricConfigModel GetMetricConfigBySourceAndMetricId(Guid sourceId, Guid metricId);

        /// <summary>
        /// Ges the devices for server and measurement.
        /// </summary>
        /// <param name="configId">The configuration identifier.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        List<MonitorObject> GeDevicesForServerAndMeasurement(Guid configId, Guid serverId);

        /// <summary>
        /// Gets the wait stats for server with baselines.
        /// </summary>
        /// <param name="configId">The configuration identifier.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        List<MonitorObject> GetWaitStatsForServerWithBaselines(Guid configId, Guid serverId);

        /// <summary>
        /// Gets the base line configuration values by identifier.
        /// </summary>
        /// <param name="configId">The configuration identifier.</param>
        /// <param name="sourceId">The source identifier.</param>
        /// <returns>Returns model containing all values for base line.</returns>
        BaseLineConfigViewModel GetBaseLineConfigValuesById(Guid configId, Guid? sourceId);

        /// <summary>
        ///  Update base line configuration values model.
        /// </summary>
        /// <param name="baseLineConfigViewModel">The base line configuration view model.</param>
        /// <returns>Returns hub action result containing success or false information.</returns>
        HubActionResult UpdateBaseLineConfigValuesModel(BaseLineConfigViewModel baseLineConfigViewModel);
        #endregion
      
        #region Metrics - Email notofications

        /// <summary>
        /// Gets all email profiles.
        /// </summary>
        /// <returns>Returns collection of email profiles.</returns>
        EmailProfileViewModel GetAllEmailProfiles();

        #endregion


        #region Metrics - Shared update

        /// <summary>
        /// Updates the measurement configs.
        /// </summary>
        /// <param name="metrics">The metrics.</param>
        /// <returns></returns>
        HubActionResult UpdateMeasurementConfigs(MetricsUserPermissions metrics);
        #endregion


        #region Metrics - Shared RestoreDefault

        /// <summary>
        /// Restores the defaults.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        HubActionResult RestoreDefaults(Guid? groupId, Guid? serverId);

        #endregion
        
        /// <summary>
        /// Updates the Wait types.
        /// </summary>
        /// <param name="waitstats">The waitstats collection.</param>
        /// <returns></returns>
        HubActionResult UpdateWaitTypes(List<ConfigWaitTypesGridData> waitstats);

        /// <summary>
        /// Returns the same row type that UpdateWaitTypes accepts. A caller can load this list,
        /// edit the rows and pass it back without converting anything.
        /// </summary>
        List<ConfigWaitTypesGridData> GetAllWaitTypes();

        /// <summary>
        /// Restores the Wait types default.
        /// </summary>
        /// <returns></returns>
        HubActionResult RestoreWaitTypeDefaults();
    }
}
