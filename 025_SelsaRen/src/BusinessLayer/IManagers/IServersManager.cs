using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Machines;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Sidebar;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Web.Model.PresentationModel.PurgeData;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Web.Model.PresentationModel.Activity;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPlan;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats;

namespace SelsaRen.BusinessLayer.IManagers
{
    /// <summary>
    /// Methods that retrieves, updates and deletes the model for monitored servers.
    /// </summary>
    public interface IServersManager
    {
        #region Server Machines

        /// <summary>
        /// Gets all machines which contains servers.
        /// </summary>
        /// <returns>Returns collection of machines.</returns>
        MachineViewModel GetServerMachine(Guid id);

        /// <summary>
        /// Gets all servers for a specfic group.
        /// </summary>
        /// <param name="groupId">Group identifier.</param>
        /// <returns>Returns collection of servers for selected group.</returns>
        List<MonitorServer> GetGroupServers(Guid groupId);
        /// <summary>
        /// Gets all servers.
        /// </summary>
        /// <returns>Returns collection of servers.</returns>
        List<MonitorServer> GetServers();
        /// <summary>
        /// Gets side bar data.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Returns collection of side bar items for selected user.</returns>
        List<SidebarItem> GetSideBarData(Guid userId);

        #endregion


        #region Server Info

        /// <summary>
        /// Get server info by server id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns collection containing server info.</returns>
        ServerViewModel GetServerInfo(Guid id);

        /// <summary>
        /// Gets the server details.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns model containing info and details about specified server.</returns>
        ServerDetailsModel GetServerDetails(Guid id);

        /// <summary>
        /// Gets the server availability data.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns model containing info and details about availability for specified server.</returns>
        ServerDetailsModel GetServerAvailabilityData(Guid id);
        #endregion


        #region Server Group Info

        /// <summary>
        /// Gets the server group information.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="userId">User identifier</param>
        /// <returns>Returns collection containing server group info.</returns>
        ServerGroupViewModel GetServerGroupInfo(Guid groupId, Guid userId);

        /// <summary>
        /// Gets the server group information.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns>Returns collection containing server group info.</returns>
        ServerGroupViewModel GetServerGroupChartsInfo(Guid groupId);

        #endregion


        #region Sub-System Detail

        /// <summary>
        /// Gets the configs ids for sub-system details.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Returns collection of measurement configs ids.</returns>
        List<List<Guid>> GetConfigsIdsForSubSystemDetails(SubsystemDetailsConfigsRequest request);

        /// <summary>
        /// Gets a single sub-system detail.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Returns the sub-system detail.</returns>
        SubsystemDetail GetSubsystemDetail(SingleSubsytemDetailRequest request);

        #endregion


        #region Sever - Wait Stats

        /// <summary>
        /// Get wait stats by date.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Returns model containing wait stats and wait type stats.</returns>
        WaitStatsViewModel GetWaitStats(WaitStatsDetailsRequest request);
        #endregion

        /// <summary>
        /// Gets the default group identifier.
        /// </summary>
        /// <returns>Return default group identifier.</returns>
        Guid GetDefaultGroupId();


        /// <summary>
        /// Gets all group from database.
        /// </summary>
        /// <returns>Return collection of groups available.</returns>
        GroupsViewModel GetGroups();

        /// <summary>
        /// Adds the service.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        ServiceViewModel AddService(ServiceViewModel model);

        /// <summary>
        /// Checks the type of the server cloud.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        ServiceViewModel CheckServerCloudType(ServiceViewModel model);

        /// <summary>
        /// Checks the service is a deployment master or Cluster node
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        ServiceViewModel CheckServiceForCluster(ServiceViewModel model);
        /// <summary>
        /// Gets all machines.
        /// </summary>
        /// <returns></returns>
        List<MonitorObject> GetAllMachines();

        /// <summary>
        /// Gets all servers.
        /// </summary>
        /// <returns></returns>
        List<Server> GetAllServers();

        /// <summary>
        /// Gets all databases.
        /// </summary>
        /// <returns></returns>
        DatabasesViewModel GetAllDatabases();

        /// <summary>
        /// Gets all databases for server.
        /// </summary>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        DatabasesViewModel GetAllDatabasesForServer(Guid serverId);

        /// <summary>
        /// Gets all azure databases.
        /// </summary>
        /// <param name="serviceModel">Object containg connection params for server</param>
        /// <returns></returns>
        List<string> GetAzureDatabases(ServiceViewModel serviceModel);

        /// <summary>
        /// Gets the database information.
        /// </summary>
        /// <param name="databaseId">The database identifier.</param>
        /// <returns></returns>
        DatabaseInfoViewModel GetDatabaseInfo(Guid databaseId);

        /// <summary>
        /// Update server credentials
        /// </summary>
        /// <param name="serverCredentials"></param>
        /// <returns></returns>
        HubActionResult UpdateServerCredentials(GroupServerCredentialsViewModel serverCredentials);

        /// <summary>
        /// Get currrent server credentials
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        GroupServerCredentialsViewModel GetServerCredentials(Guid serverId);

        /// <summary>
        /// Updates the server connection options for specific server.
        /// </summary>
        /// <param name="serverCredentials">The server credentials.</param>
        /// <returns></returns>
        HubActionResult UpdateServerConnectionOptions(ServerCredentialsViewModel serverCredentials);

        /// <summary>
        /// Gets the date picker configuration.
        /// </summary>
        /// <returns></returns>
        object GetDatePickerConfiguration();

        /// <summary>
        /// Gets the current server date time.
        /// </summary>
        /// <returns></returns>
        DateTime GetCurrentServerDateTime();

        /// <summary>
        /// Deletes the server.
        /// </summary>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        HubActionResult DeleteServer(Guid serverId, bool isAlwaysOn);

        /// <summary>
        /// Modifies the server.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        HubActionResult ModifyServer(ServerModifyViewModel model);

        /// <summary>
        /// Gets the first and last measured date for source.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <returns></returns>
        FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredDateForSource(Guid sourceId);

        /// <summary>
        /// Gets the first and last measured date for group.
        /// </summary>
        /// <param name="groupId">The group identifier.</param>
        /// <returns></returns>
        FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredDateForGroup(Guid? groupId);

        /// <summary>
        /// Gets the first date of waits stats.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <returns></returns>
        FirstAndLastMeasuredDateModel GetFirstMeasuredQueryDate(Guid sourceId);

        /// <summary>
        /// Gets the first and last measured wait stats date for source.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <returns>Returns Object with Last and first measured dates for waitStats on a server.</returns>
        FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredWaitStatsDate(Guid sourceId);

        /// <summary>
        /// Gets all metrics.
        /// </summary>
        /// <returns></returns>
        List<MonitorObject> GetAllMetrics();

        /// <summary>
        /// Gets the metrics model.
        /// </summary>
        /// <param name="IsAlwaysOn">if set to <c>true</c> [is always on].</param>
        /// <returns></returns>
        List<MetricModel> GetMetricsModel(bool IsAlwaysOn);

        /// <summary>
        /// Gets the query plan text.
        /// </summary>
        /// <param name="queryPlanVm"></param>
        /// <returns></returns>
        string GetQueryPlanText(QueryPlanViewModel queryPlanVm);

        /// <summary>
        /// Gets the Deadlocks plan text.
        /// </summary>
        /// <param name="deadlockId"></param>
        /// <returns></returns>
        string GetDeadlocksPlanText(Guid deadlockId);

        /// <summary>
        /// Gets the current service user.
        /// </summary>
        /// <returns></returns>
        HubActionResult GetCurrentServiceUser();

        /// <summary>
        /// Determines whether [is server online] [the specified server identifier].
        /// </summary>
        /// <param name="serverId">The server identifier.</param>
        /// <returns></returns>
        HubActionResult IsServerOnline(Guid serverId);

        /// <summary>
        /// Gets the activity data.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        ActivityViewModel GetActivityData(ActivityViewModel model);

        /// <summary>
        /// Gets the waiting tasks data.
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        ChartValue GetWaitingTasksData(Guid serverId);

        /// <summary>
        /// Gets the database io stall data.
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        ChartValue GetDatabaseIOData(Guid serverId);

        /// <summary>
        /// Gets the batch requests data.
        /// </summary>
        /// <param name="serverId"></param>
        /// <returns></returns>
        ChartValue GetBatchRequestsData(Guid serverId);

        /// <summary>
        /// Purges the data from database.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        HubActionResult PurgeDataFromDatabase(PurgeDataViewModel model);


        /// <summary>
        /// Return general settings for server.
        /// </summary>
        /// <returns></returns>
        PurgeDataViewModel GetPurgeDataInfo();


        /// <summary>
        /// Return settings for server with serverId
        /// </summary>
        /// <param name="serverId">The server identifier</param>
        /// <returns></returns>
        PurgeDataViewModel GetPurgeDataOfServer(Guid serverId);


        /// <summary>
        /// Saves Purge data info data for server.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        HubActionResult SavePurgeDataInfo(PurgeDataViewModel model);


        /// <summary>
        /// Gets the storage data
        /// </summary>
        /// <param name="serverId">The server identifier</param>
        /// <returns></returns>
        int[] getServerSizeInfo(string serverId, Guid userId);
    }
}
