/*
 * Serves the monitoring API under api/servers. Each action takes its input from route segments or
 * the request body, passes it to one injected manager, and wraps the manager's return value in an
 * HTTP response. Write actions first check the isReader flag set in the constructor; when it is
 * true they skip the manager and send back noAdminRights. Resolving a single alert is the
 * exception: readers are sent to comment saving instead. Only the two SQL Server discovery actions
 * do work of their own, dropping names that are already monitored.
 */
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Activity;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Machines;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Web.Model.PresentationModel.PurgeData;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPerfomance;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Web.Model.PresentationModel.Sidebar;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats;
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace SelsaRen.Api.api
{
    /// <summary>
    /// Authorize covers every action here, so an unauthenticated request is turned away before any
    /// action runs. Each Route template is joined to the prefix, so "getServerInfo/{serverId}" is
    /// reached as api/servers/getServerInfo/{serverId}.
    /// </summary>
    [System.Web.Http.Authorize]
    [RoutePrefix("api/servers")]
    public class ServersController : BaseApiController
    {
        /// <summary>
        /// _serversManager serves most actions. _queryWaitsManager serves the query-wait,
        /// blocking-chain and SQL-text routes, and _alertsManager serves alerts, deadlocks and
        /// action profiles. The other three each back exactly one action: query performance, email
        /// profiles and help content.
        /// </summary>
        private readonly IServersManager _serversManager;
        private readonly IQueryWaitsManager _queryWaitsManager;
        private readonly IAlertsManager _alertsManager;
        private readonly IQueryPerfomanceManager _queryPerfomanceManager;
        private readonly IMetricsManager _metricsManager;
        private readonly ITooltipManager _tooltipManager;


        /// <summary>
        /// The managers are stored as given, with no null check, so a missing manager shows up only
        /// when an action that uses it runs.
        /// </summary>
        public ServersController(IServersManager serversManager,
            IQueryWaitsManager queryWaitsManager,
            IAlertsManager alertsManager,
            IQueryPerfomanceManager queryPerfomanceManager,
            IMetricsManager metricsManager,
            ITooltipManager tooltipManager)
        {
            _serversManager = serversManager;
            _queryWaitsManager = queryWaitsManager;
            _alertsManager = alertsManager;
            _queryPerfomanceManager = queryPerfomanceManager;
            _metricsManager = metricsManager;
            _tooltipManager = tooltipManager;
            // The role is checked once, here, and the stored result is read by every gated action
            // on this instance rather than checked again per call.
            this.isReader = this.IsInReaderRole();
        }

        [System.Web.Http.HttpGet]
        [Route("getPurgeDataInfo")]
        public HttpResponseMessage GetPurgeDataInfo()
        {
            // Returns purge information across all sources, while the next action narrows it to
            // one server id.
            var model = _serversManager.GetPurgeDataInfo();
            return CreateResponse(model);
        }

        [System.Web.Http.HttpGet]
        [Route("getPurgeDataInfoForServer/{serverId}")]
        public HttpResponseMessage GetPurgeDataInfoForServer(Guid serverId)
        {
            // serverId must parse as a GUID for this route to bind.
            var model = _serversManager.GetPurgeDataOfServer(serverId);
            return CreateResponse(model);
        }

        [System.Web.Http.HttpPost]
        [Route("purgeDataFromDatabase")]
        public HttpResponseMessage PurgeDataFromDatabase(PurgeDataViewModel query)
        {
            // The conditional operator evaluates only one branch, so for a reader the purge is
            // never started and noAdminRights becomes the response body.
            var result = isReader ? noAdminRights :  _serversManager.PurgeDataFromDatabase(query);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("savePurgeDataInfo")]
        public HttpResponseMessage SavePurgeDataInfo(PurgeDataViewModel query)
        {
            // The same reader check as the purge itself, so readers can neither run a purge nor
            // change its stored settings.
            var result = isReader ? noAdminRights : _serversManager.SavePurgeDataInfo(query);
            return CreateResponse(result);
        }


        /// <summary>
        /// serverId is typed as a string here, unlike the Guid ids elsewhere, so any segment text
        /// reaches the manager without a GUID format check; only userId is validated by binding.
        /// </summary>
        [System.Web.Http.HttpGet]
        [Route("getServerSizeInfo/{serverId}/{userId}")]
        public HttpResponseMessage getServerSizeInfo(string serverId, Guid userId)
        {
            var result = _serversManager.getServerSizeInfo(serverId, userId);
            return CreateResponse(result);
        }

        /// <summary>
        /// Unlike the other actions, this one returns the list itself, and Web API serializes it by
        /// content negotiation instead of going through CreateResponse. The empty route makes it
        /// answer GET api/servers.
        /// </summary>
        [HttpGet]
        [Route("")]
        public List<MonitorServer> Get()
        {
            return _serversManager.GetServers();
        }

        [HttpGet]
        [Route("getSidebarData/{userId}")]
        public HttpResponseMessage GetSidebarData(Guid userId)
        {
            // The sidebar items are fetched per user, so two users may get different lists for the
            // same servers.
            List<SidebarItem> result = _serversManager.GetSideBarData(userId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getServerGroupInfo/{groupId}/{userId}")]
        public HttpResponseMessage GetServerGroupInfo(Guid groupId, Guid userId)
        {
            // Takes both the group and the user, while the charts variant below takes only the
            // group.
            ServerGroupViewModel result = _serversManager.GetServerGroupInfo(groupId, userId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getServerGroupChartsInfo/{groupId}")]
        public HttpResponseMessage GetServerGroupChartsInfo(Guid groupId)
        {
            ServerGroupViewModel result = _serversManager.GetServerGroupChartsInfo(groupId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getServerInfo/{serverId}")]
        public HttpResponseMessage GetServerInfo(Guid serverId)
        {
            var result = _serversManager.GetServerInfo(serverId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getServerDetails/{serverId}")]
        public HttpResponseMessage GetServerDetails(Guid serverId)
        {
            var result = _serversManager.GetServerDetails(serverId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getServerAvailabilityData/{serverId}")]
        public HttpResponseMessage GetServerAvailabilityData(Guid serverId)
        {
            var result = _serversManager.GetServerAvailabilityData(serverId);
            return CreateResponse(result);
        }

        /// <summary>
        /// Complex-type parameters on these POST actions are bound from the request body by Web
        /// API's default rules, so the client sends the request object as JSON or form data.
        /// </summary>
        [HttpPost]
        [Route("getConfigsIdsForSubSystemDetails")]
        public HttpResponseMessage GetConfigsIdsForSubSystemDetails(SubsystemDetailsConfigsRequest request)
        {
            var result = _serversManager.GetConfigsIdsForSubSystemDetails(request);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getSubsystemDetail")]
        public HttpResponseMessage GetSubsystemDetail(SingleSubsytemDetailRequest request)
        {
            var result = _serversManager.GetSubsystemDetail(request);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getQueryPerfomance")]
        public HttpResponseMessage GetQueryPerfomance(QueryPerfomanceViewModel query)
        {

            // This is the only call into _queryPerfomanceManager, and it stays on the POST route
            // because GET getDatePickerConfiguration reuses the method name with no parameters.
            var result = _queryPerfomanceManager.GetQueryPerfomance(query);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getWaitStats")]
        public HttpResponseMessage GetWaitStats(WaitStatsDetailsRequest request)
        {
            var result = _serversManager.GetWaitStats(request);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getQueryWaitsData")]
        public HttpResponseMessage QueryWaitDataRequest(QueryWaitDataRequest request)
        {
            // The action name differs from the route, so clients use getQueryWaitsData while the
            // C# method is QueryWaitDataRequest.
            var result = _queryWaitsManager.GetQueryWaitsData(request);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getBlockingChainsByQuery/{serverId}/{queryWaitId}")]
        public HttpResponseMessage GetBlockingChainsByQuery(Guid serverId, Guid queryWaitId)
        {
            // Both ids must be valid GUIDs for the route to match and bind.
            var result = _queryWaitsManager.BlockingChainsByQuery(serverId, queryWaitId);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getQueryWaitsSingleModel")]
        public HttpResponseMessage GetQueryWaitsSingleModel(QueryWaitsSingleDataRequest request)
        {

            var result = _queryWaitsManager.GetQueryWaitsSingleModel(request);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("updateQueryWaitsSingleModel")]
        public HttpResponseMessage UpdateQueryWaitsSingleModel(QueryWaitsSingleDataRequest request)
        {
            // This takes the same request type as the read above. There is no isReader check
            // before it, so it runs for every authenticated caller.
            var result = _queryWaitsManager.UpdateQueryWaitsSingleModel(request);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("renameQuery")]
        public HttpResponseMessage RenameQuery(QuerySingleDetails request)
        {
            // Guid.Parse sits on the non-reader branch only, so a reader gets noAdminRights even
            // when QueryTextId is malformed. For other callers, a QueryTextId that is not a GUID
            // makes Guid.Parse throw FormatException, and a null one throws ArgumentNullException,
            // before the manager is reached.
            var result = isReader ? noAdminRights : _queryWaitsManager.RenameQuery(Guid.Parse(request.QueryTextId), request.LocalId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("excludeQuery/{waitsId}")]
        public HttpResponseMessage ExcludeQuery(Guid waitsId)
        {
            // Although this changes state, it is reached by GET; the reader check is what keeps
            // readers from excluding a query.
            var result = isReader ? noAdminRights : _queryWaitsManager.ExcludeQuery(waitsId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getSqlTextById/{waitsId}")]
        public HttpResponseMessage GetSqlTextById(Guid waitsId)
        {
            var result = _queryWaitsManager.GetSqlTextById(waitsId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("resolveWaitResources/{queryId}")]
        public HttpResponseMessage ResolveWaitResources(Guid queryId)
        {
            // queryId is passed straight through; how wait resources are resolved is left to the
            // manager.
            var result = _queryWaitsManager.ResolveWaitResources(queryId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getDeadlockPlan/{deadlockId}")]
        public HttpResponseMessage GetDeadlockPlan(Guid deadlockId)
        {
            // Deadlock plans come from the servers manager, not the alerts manager that lists the
            // deadlocks.
            var result = _serversManager.GetDeadlocksPlanText(deadlockId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getDatabases")]
        public HttpResponseMessage GetDatabases()
        {
            var result = _serversManager.GetAllDatabases();
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("deleteServer/{serverId}/{isAlwaysOn}")]
        public HttpResponseMessage DeleteServer(Guid serverId, bool isAlwaysOn)
        {
            // isAlwaysOn binds from the route text, so "true" or "false" (in any letter case)
            // works and other text fails binding. The flag goes to the manager unchanged.
            var result = isReader ? noAdminRights : _serversManager.DeleteServer(serverId, isAlwaysOn);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("modifyServer")]
        public HttpResponseMessage ModifyServer(ServerModifyViewModel request)
        {
            // Modification is gated like deletion, and readers get noAdminRights without the
            // manager being called.
            var result = isReader ? noAdminRights : _serversManager.ModifyServer(request);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getDatePickerConfiguration")]
        public HttpResponseMessage GetQueryPerfomance()
        {
            var result = _serversManager.GetDatePickerConfiguration();
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getCurrentServerDateTime")]
        public HttpResponseMessage GetCurrentServerDateTime()
        {
            // Returns the time as the manager reports it, so clients can line up their date ranges
            // with the server clock.
            var result = _serversManager.GetCurrentServerDateTime();
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getAlertById/{alertId}")]
        public HttpResponseMessage GetAlertById(Guid alertId)
        {

            var result = _alertsManager.GetAlertById(alertId);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getAlertsByGroup")]
        public HttpResponseMessage GetAlertsByGroup(AlertQueryViewModel query)
        {

            // Group, server and all-alert queries share one AlertQueryViewModel shape and differ
            // only in which manager method reads it.
            var result = _alertsManager.GetAlertsByGroup(query);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getAlertsByServer")]
        public HttpResponseMessage GetAlertsByServer(AlertQueryViewModel query)
        {
            var result = _alertsManager.GetAlertsByServer(query);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getDeadlocksByGroup")]
        public HttpResponseMessage GetDeadlocksByGroup(DeadlockQueryViewModel query)
        {
            // Deadlock queries use their own DeadlockQueryViewModel, both for a group and for all
            // deadlocks.
            var result = _alertsManager.GetDeadlocksByGroup(query);

            return CreateResponse(result);

        }

        [HttpPost]
        [Route("getAllDeadlocks")]
        public HttpResponseMessage GetAllDeadlocks(DeadlockQueryViewModel query)
        {
            var result = _alertsManager.GetAllDeadlocks(query);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("getAllAlerts")]
        public HttpResponseMessage GetAllAlerts(AlertQueryViewModel query)
        {
            var result = _alertsManager.GetAllAlerts(query);
            return CreateResponse(result);
        }

        [HttpPost]
        [Route("resolveAlert")]
        public HttpResponseMessage ResolveAlert(AlertDetailsViewModel query)
        {
            // Both branches call the manager with the same model. A reader's request is stored as
            // a comment through SaveComment, and only other users reach ResolveAlert.
            var result = isReader ? _alertsManager.SaveComment(query) : _alertsManager.ResolveAlert(query);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("resolveChekedAlerts")]
        public HttpResponseMessage ResolveChekedAlerts(AlertsResolveModel query)
        {
            // Bulk resolution has no comment fallback, so readers get noAdminRights. The result
            // goes through CreateInfoResponse rather than CreateResponse, unlike the other
            // actions.
            var result = isReader ? noAdminRights : _alertsManager.ResolveCheckedAlerts(query);
            return CreateInfoResponse(result);
        }

        [HttpGet]
        [Route("getAlertMetricChart/{alertId}")]
        public HttpResponseMessage GetAlertMetricChart(Guid alertId)
        {
            var result = _alertsManager.GetAlertMetricChart(alertId);
            return CreateResponse(result);
        }

        [HttpGet]
        [Route("getAlertRelatedMetricCharts/{alertId}")]
        public HttpResponseMessage GetAlertRelatedMetricCharts(Guid alertId)
        {
            // The alert's own metric chart and its related charts are separate routes, so a client
            // needs two calls to get both.
            var result = _alertsManager.GetAlertRelatedMetricCharts(alertId);
            return CreateResponse(result);
        }


        [System.Web.Http.HttpPost]
        [Route("getAzureDatabases")]
        public HttpResponseMessage GetAzureDatabases(ServiceViewModel serviceModel)
        {
            // The service description is posted in the body and handed to the manager as-is.
            var result = _serversManager.GetAzureDatabases(serviceModel);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getLocalSQLServers")]
        public HttpResponseMessage GetLocalSqlServers()
        {
            // These are names of SQL Servers found by the discovery call that are not yet
            // monitored, in the order discovery returned them.
            var availableServers = new List<string>();
            var localServers = GetSQLServers.GetLocalSQLServers(false);
            // Select is deferred, so the Count and Contains calls in the loop each walk the server
            // list again rather than a stored copy.
            var monitoredServers = _serversManager.GetServers().Select(x => x.UserEnteredServerFullName);

            foreach (var server in localServers)
            {
                // A name is kept when nothing is monitored yet or when it does not exactly match
                // any stored UserEnteredServerFullName. Contains uses case-sensitive ordinal
                // string equality. Example: discovered ["A","B","a"] with monitored ["B"] gives
                // ["A","a"]. Discovered duplicates are kept as duplicates.
                if (monitoredServers.Count() == 0 || !monitoredServers.Contains(server))
                {
                    availableServers.Add(server);
                }
            }

            return CreateResponse( availableServers);
        }

        [System.Web.Http.HttpGet]
        [Route("getAllSQLServers")]
        public HttpResponseMessage GetAllSqlServers()
        {
            var availableServers = new List<string>();
            // Same filter as the local list, but over GetAllSQLServers, which takes no argument.
            var allServers = GetSQLServers.GetAllSQLServers();
            var monitoredServers = _serversManager.GetServers().Select(x => x.UserEnteredServerFullName);


            foreach (var server in allServers)
            {
                if (monitoredServers.Count() == 0 || !monitoredServers.Contains(server))
                {
                    availableServers.Add(server);
                }
            }

            return CreateResponse(availableServers);
        }

        [System.Web.Http.HttpGet]
        [Route("getDefaultGroupId")]
        public HttpResponseMessage GetDefaultGroupId()
        {
            // The id is returned as the manager gives it; clients can use it to find the default
            // group.
            var groupId = _serversManager.GetDefaultGroupId();
            return CreateResponse( groupId);
        }

        [System.Web.Http.HttpGet]
        [Route("getGroups")]
        public HttpResponseMessage GetAllGroups()
        {
            // Returns every group, with no user parameter, unlike the per-user sidebar data.
            var result = _serversManager.GetGroups();
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("checkServerCloudType")]
        public HttpResponseMessage CheckServerCloudType(ServiceViewModel model)
        {
            // The posted service model is checked by the manager; this action adds no logic of its
            // own.
            var result = _serversManager.CheckServerCloudType(model);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("checkServiceForCluster")]
        public HttpResponseMessage CheckServiceForCluster([FromBody] ServiceViewModel service)
        {
            // FromBody forces body binding; for a complex type that is already the default.
            var result = _serversManager.CheckServiceForCluster(service);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("createService")]
        public HttpResponseMessage AddService([FromBody] ServiceViewModel query)
        {
            // An early return gives the same result as the conditional used elsewhere: readers get
            // noAdminRights, and AddService is never called.
            if(isReader)
            {
                return CreateResponse(noAdminRights);
            }

            var result = _serversManager.AddService(query);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getHelpContent/{name}")]
        public HttpResponseMessage GetHelpContent(string name)
        {
            // The route segment is the tooltip name, passed unchanged to the only use of
            // _tooltipManager.
            var content = _tooltipManager.GetTooltipContent(name);
            return CreateResponse(content);
        }

        [System.Web.Http.HttpGet]
        [Route("getAllMachines")]
        public HttpResponseMessage GetAllMachines()
        {
            // Machines and servers are separate lists from separate manager calls.
            var result = _serversManager.GetAllMachines();
            return CreateResponse(result);
        }
        [System.Web.Http.HttpGet]
        [Route("getAllServers")]
        public HttpResponseMessage GetAllServers()
        {
            var result = _serversManager.GetAllServers();
            return CreateResponse(result);
        }
        [System.Web.Http.HttpGet]
        [Route("getDatabasesForServer/{serverId}")]
        public HttpResponseMessage GetDatabasesForServer(Guid serverId)
        {
            // Lists one server's databases, while GetDatabases lists them across all servers.
            var result = _serversManager.GetAllDatabasesForServer(serverId);
            return CreateResponse(result);
        }
        [System.Web.Http.HttpGet]
        [Route("getDatabaseInfo/{databaseId}")]
        public HttpResponseMessage GetDatabaseInfo(Guid databaseId)
        {
            var result = _serversManager.GetDatabaseInfo(databaseId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getAlertActionProfiles")]
        public HttpResponseMessage GetAlertActionProfiles()
        {
            // Action profiles come from the alerts manager, while email profiles below come from
            // the metrics manager.
            var result = _alertsManager.GetAllAlertActionProfiles();
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getEmailProfiles")]
        public HttpResponseMessage GetEmailProfiles()
        {
            // This is the only call into _metricsManager in this controller.
            var result = _metricsManager.GetAllEmailProfiles();
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("updateServerCredentials")]
        public HttpResponseMessage UpdateServerCredentials(GroupServerCredentialsViewModel credentialsModel)
        {
            // Credential updates for a group are gated by the reader check, while reading a
            // server's credentials below is not.
            var result = isReader ? noAdminRights : _serversManager.UpdateServerCredentials(credentialsModel);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getServerCredentials/{serverId}")]
        public HttpResponseMessage GetServerCredentials(Guid serverId)
        {
            var result = _serversManager.GetServerCredentials(serverId);
            return CreateResponse(result);
        }


        [System.Web.Http.HttpPost]
        [Route("updateServerConnectionOptions")]
        public HttpResponseMessage UpdateServerConnectionOptions(ServerCredentialsViewModel credentialsModel)
        {
            // Connection options are gated by an early return, the same way as service creation.
            if (isReader)
            {
                return CreateResponse(noAdminRights);
            }

            var result = _serversManager.UpdateServerConnectionOptions(credentialsModel);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getFirstAndLastMeasuredDateForSource/{sourceId}")]
        public HttpResponseMessage GetFirstAndLastMeasuredDateForSource(Guid sourceId)
        {
            // The measured-date routes differ by scope: one source, one group, the first query
            // date, and the wait-stats range.
            var result = _serversManager.GetFirstAndLastMeasuredDateForSource(sourceId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getFirstAndLastMeasuredDateForGroup/{groupId}")]
        public HttpResponseMessage GetFirstAndLastMeasuredDateForGroup(Guid? groupId)
        {
            // groupId is nullable and passed to the manager unchanged.
            var result = _serversManager.GetFirstAndLastMeasuredDateForGroup(groupId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getFirstMeasuredQueryDate/{sourceId}")]
        public HttpResponseMessage GetFirstMeasuredQueryDate(Guid sourceId)
        {
            var result = _serversManager.GetFirstMeasuredQueryDate(sourceId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getFirstAndLastMeasuredWaitStatsDate/{sourceId}")]
        public HttpResponseMessage GetFirstAndLastMeasuredWaitStatsDate(Guid sourceId)
        {
            var result = _serversManager.GetFirstAndLastMeasuredWaitStatsDate(sourceId);
            return CreateResponse(result);
        }
        [System.Web.Http.HttpGet]
        [Route("getServerMachine/{id}")]
        public HttpResponseMessage GetServerMachine(Guid id)
        {
            // id identifies the server whose machine record is returned.
            var model = _serversManager.GetServerMachine(id);
            return CreateResponse(model);
        }
        [System.Web.Http.HttpGet]
        [Route("getAllMetrics")]
        public HttpResponseMessage GetAllMetrics()
        {
            // Returns the full metric list, with no server or group filter.
            var result = _serversManager.GetAllMetrics();
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getMetricsModel/{isAlwaysOn}")]
        public HttpResponseMessage GetMetricsModel(bool IsAlwaysOn)
        {
            // The route segment {isAlwaysOn} binds to IsAlwaysOn because Web API matches parameter
            // names regardless of case.
            var result = _serversManager.GetMetricsModel(IsAlwaysOn);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getCurrentServiceUser")]
        public HttpResponseMessage GetCurrentServiceUser()
        {
            // Takes no input; the manager alone decides which service user to report.
            var result = _serversManager.GetCurrentServiceUser();
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("isServerOnline/{serverId}")]
        public HttpResponseMessage IsServerOnline(Guid serverId)
        {
            // The online status comes from the manager; this action only wraps the returned value.
            var result = _serversManager.IsServerOnline(serverId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpPost]
        [Route("getActivityData")]
        public HttpResponseMessage GetActivityData(ActivityViewModel model)
        {

            // Activity is queried with a posted model, while the waiting-task, IO and
            // batch-request routes below take only a server id.
            var result = _serversManager.GetActivityData(model);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getWaitingTasksData/{serverId}")]
        public HttpResponseMessage GetWaitingTasksData(Guid serverId)
        {
            var result = _serversManager.GetWaitingTasksData(serverId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getDatabaseIOData/{serverId}")]
        public HttpResponseMessage GetDatabaseIOData(Guid serverId)
        {
            // Each per-server live-data route follows the same pattern: a Guid segment, one
            // manager call, and CreateResponse.
            var result = _serversManager.GetDatabaseIOData(serverId);
            return CreateResponse(result);
        }

        [System.Web.Http.HttpGet]
        [Route("getBatchRequestsData/{serverId}")]
        public HttpResponseMessage GetBatchRequestsData(Guid serverId)
        {
            // Batch-request data is fetched per server id, like the two routes above.
            var result = _serversManager.GetBatchRequestsData(serverId);
            return CreateResponse(result);
        }
    }
}
