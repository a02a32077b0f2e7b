/*
 * Builds the wait-statistics view and runs the add-server workflow of the servers manager, making
 * every remote call through Monitor.Communication.Communication.Invoke. GetWaitStats reads
 * measured wait values for one server and date range and turns them into grid rows, up to 20 line
 * charts with baseline bands, and a pie of the top five categories. Adding a server is an exchange
 * in stages with the caller: CheckServerCloudType and CheckServiceForCluster probe the target,
 * with the latter returning discovered cluster nodes for review, and AddService then registers the
 * servers and any new group. CreateMonitorServerFromServiceModel is the one place where the view
 * model becomes a MonitorServer, so all three share its name splitting and password encryption.
 * When a public method catches an exception, it logs it; GetWaitStats then returns null, and the
 * others return the model.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Service;
using SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// Collects all wait values for the server in the requested range and builds grid, chart
        /// and pie data from them. Returns null on any exception, so callers must check for null
        /// before use.
        /// </summary>
        public WaitStatsViewModel GetWaitStats(WaitStatsDetailsRequest request)
        {
            try
            {
                var measuredAtFrom = request.DateFrom.ToServiceDateTimeOffset();
                var measuredAtTo = request.DateTo.ToServiceDateTimeOffset();
                var measurement = Monitor.Communication.Communication.Invoke.GetMeasurmentById(PublicConsts.WaitStats);
                var waitStatsMeasurementValues = Monitor.Communication.Communication.Invoke.GetWaitStatsMeasuredValuesByFilter(request.ServerId, null, new DateFilter(measuredAtFrom, measuredAtTo)).ToList();
                // Produces wait type ids ordered by their total measured value, largest first.
                // Because of this ordering, the 20-chart cap further down keeps the wait types
                // with the biggest totals. This is a deferred query over the already materialised
                // list.
                var groupedValues = waitStatsMeasurementValues.GroupBy(x => x.WaitTypeId).OrderByDescending(g => g.Sum(v => v.Value)).Select(i => i.Key);
                // Only wait types the server reports as supported are shown. An id with
                // measurements but no entry here is skipped by the loop.
                var waitTypes = Monitor.Communication.Communication.Invoke.GetAllSupportedWaitTypes(request.ServerId).ToList();

                var result = new WaitStatsViewModel();
                // The monitor measurement config is fetched once and reused for every baseline
                // lookup inside the loop.
                var mc = Monitor.Communication.Communication.Invoke.GetMonitorMeasurementConfig(request.ServerId, PublicConsts.WaitStats);
                var chartElementsCount = 0;
                foreach (var waitTypeId in groupedValues)
                {
                    var waitType = waitTypes.FirstOrDefault(i => i.Id == waitTypeId);
                    if (waitType == null)
                        continue;
                    // Negative values are left out of both the grid totals and the chart series.
                    var currentMeasurements = waitStatsMeasurementValues.Where(x => x.WaitTypeId == waitType.Id && x.Value >= 0).ToList();
                    if (!currentMeasurements.Any())
                    {
                        break;
                    }
                    var tooltip = ToolTipHelpers.GetHelpText(waitType.WaitTypeName);
                    var element = new WaitStatGridData
                    {
                        Name = waitType.WaitTypeName,
                        CategoryName = Helper.ConvertCategoryEnumToString((WaitCategory)waitType.WaitCategoryId),
                        HasHelpContent = !string.IsNullOrEmpty(tooltip)
                    };
                    foreach (var currentMeasurement in currentMeasurements)
                    {
                        // RoundValue yields a nullable result, and a null counts as 0. Even so, it
                        // still raises ValuesCount, so it pulls the average down.
                        element.Value += currentMeasurement.Value.RoundValue() ?? 0;
                        element.ValuesCount++;
                    }
                    // ValuesCount is at least 1 here because currentMeasurements was checked to be
                    // non-empty. For example, rounded values 10, 20 and 30 give Value 60,
                    // ValuesCount 3 and AverageTime 20.
                    double? avgVal = element.Value / element.ValuesCount;
                    element.AverageTime = avgVal.RoundValue().Value;
                    result.WaitStatsGridData.Add(element);
                    // Every qualifying wait type gets a grid row, but only the first 20 in
                    // descending-total order also get a chart. Each chart costs one extra baseline
                    // call.
                    if (chartElementsCount < 20)
                    {
                        // Baselines are requested for this wait type over the same date range as
                        // the measured values. The resulting hourly points feed both bands below.
                        var baselineInfo = Monitor.Communication.Communication.Invoke.GetBaselineValuesByFilter(mc, new DateFilter(measuredAtFrom, measuredAtTo), waitType.Id, true);

                        // The two baseline bands differ only in the numeric argument passed to
                        // GetBaselineThreshold, 3 for BaselineValues and 2 for
                        // BaselineValuesMedium. Each band turns one baseline point into a Min/Max
                        // pair dated at its local hour.
                        var chart = new ChartElement
                        {
                            Name = waitType.WaitTypeName,
                            SourceId = waitType.Id,
                            BaselineValues = new List<BaselineValue>(baselineInfo.Select(x => new BaselineValue
                            {
                                Date = x.DateHour.LocalDateTime,
                                Min = ChartHelpers.GetBaselineThreshold(measurement, x, 3, true),
                                Max = ChartHelpers.GetBaselineThreshold(measurement, x, 3, false)
                            })),
                            BaselineValuesMedium = new List<BaselineValue>(baselineInfo.Select(x => new BaselineValue
                            {
                                Date = x.DateHour.LocalDateTime,
                                Min = ChartHelpers.GetBaselineThreshold(measurement, x, 2, true),
                                Max = ChartHelpers.GetBaselineThreshold(measurement, x, 2, false)
                            }))
                        };
                        // The chart series reuses the filtered, non-negative values and converts
                        // the measurement offsets to local time for display.
                        chart.ChartValues = currentMeasurements.Select(v => new ChartValue
                        {
                            Value = v.Value.RoundValue(),
                            Date = v.MeasuredAt.LocalDateTime
                        }).ToList();

                        result.ChartElements.Add(chart);
                        chartElementsCount++;
                    }
                }
                // The pie sums grid row totals per category and keeps the five largest categories.
                // Further categories are dropped, not merged into an "other" slice.
                var data = result.WaitStatsGridData.GroupBy(x => x.CategoryName).Select(w => 
                     new WaitStatsPieChartData()
                     {
                         Value = w.Sum(t => t.Value),
                         Name = w.FirstOrDefault()?.CategoryName,
                     }).OrderByDescending(e => e.Value).Take(5).ToList();
                result.WaitStatsPieChartData.AddRange(data);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting wait stats: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the IPv4 address resolved for the node name, or an empty string when resolution
        /// yields null or throws. The exception is swallowed without logging.
        /// </summary>
        private string ResolveIp(MonitorServer server, string nodeName)
        {
            try
            {
                Monitor.Communication.Communication.Invoke.ResolveIpAddress(server, nodeName, out var ipV4);
                return ipV4 ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Check server is on cloud or not
        /// </summary>
        /// <param name="model">Server's credentials</param>
        /// <returns>returns the server 'ServerCloudType'</returns>
        public ServiceViewModel CheckServerCloudType(ServiceViewModel model)
        {
            try
            {
                // The server description is built from the model as entered, including the
                // encrypted password, so the probe uses the same connection settings a later add
                // would use.
                MonitorServer server = CreateMonitorServerFromServiceModel(model);
                ServerCloudType serverType = Monitor.Communication.Communication.Invoke.GetCloudType(server);
                Logger.Info("Server cloud type is " + serverType, Array.Empty<object>());
                model.CloudType = serverType;
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting server cloud type: {0}", ex.Message);
                // On failure CloudType keeps whatever value the model already held, and no
                // ActionResult is set.
                return model;
            }
        }

        /// <summary>
        /// Check if is Always On or Failover cluster
        /// </summary>
        /// <param name="model">hold Service Server</param>
        /// <returns>Error or Success</returns>
        public ServiceViewModel CheckServiceForCluster(ServiceViewModel model)
        {
            try
            {
                // These are the same two validations that AddService repeats, so a model that
                // passes here also passes there.
                if (string.IsNullOrEmpty(model.ServerName))
                {
                    model.ActionResult = HubActionResultHelper.ErrorAction(GuiStrings.ServerNameIsRequired);
                    return model;
                }

                if (model.AuthenticationType == AuthenticationType.SQLServerAuthentication)
                {
                    if (string.IsNullOrEmpty(model.UserName) || string.IsNullOrEmpty(model.Password))
                    {
                        model.ActionResult = HubActionResultHelper.ErrorAction(GuiStrings.SqlServerAuthTypeUserAndPassError);
                        return model;
                    }
                }

                //If the server was saved before the Id will be empty so we need to create Id for the server.
                model.Id = model.Id != Guid.Empty ? model.Id : Guid.NewGuid();

                // The Id assigned just above goes into the MonitorServer, so the probe and any
                // later AddService call on the same model share one server Id.
                MonitorServer httpServer = CreateMonitorServerFromServiceModel(model);

                // Only the part before the first comma is used as the host, so "host,1433" becomes
                // "host". A name that is not already an IP literal is resolved, and a failed
                // resolution passes an empty string on.
                var clusterName = httpServer.MachineName.Split(',').First();
                if (!System.Net.IPAddress.TryParse(clusterName, out _))
                {
                    clusterName = ResolveIp(httpServer, clusterName);
                }
                //get Always On server tuple
                var availabilityTuple = Monitor.Communication.Communication.Invoke.GetAlwaysOnTuple(httpServer, clusterName);
                //get Failover cluster
                bool? isFailoverCluster = Monitor.Communication.Communication.Invoke.IsFailoverCluster(httpServer);
                // A null answer means the failover check itself could not complete, so the method
                // stops before evaluating Always On.
                if (isFailoverCluster == null)
                {
                    model.ActionResult = HubActionResultHelper.ErrorAction(SharedHelpers.ErrorMessage);
                    return model;
                }
                var serviceChecked = false;
                // Item1 above 0 marks Always On and Item2 above 0 marks a listener. Only a
                // listener sets serviceChecked, so Always On without a listener still falls
                // through to the failover test. If that test is true, ClusterType is overwritten
                // with Failover.
                if (availabilityTuple != null && availabilityTuple.Item1 > 0)
                {
                    if (availabilityTuple.Item2 > 0)
                    {

                        serviceChecked = true;
                        model.IsListener = true;
                        Logger.Info("AlwaysOn listener detected.");
                    }
                    model.ClusterType = ClusterType.AlwaysOn;
                    httpServer.IsClustered = ClusterType.AlwaysOn;
                    Logger.Info("AlwaysOn server detected.");
                }
                if (!serviceChecked && isFailoverCluster.Value)
                {
                    serviceChecked = true;
                    model.ClusterType = ClusterType.Failover;
                    httpServer.IsClustered = ClusterType.Failover;
                    Logger.Info("Failover cluster detected.");
                }
                // For a detected cluster the method returns the discovered nodes without saving
                // anything. The caller is expected to show them and then call AddService with
                // IsClustered set.
                if (serviceChecked)
                {
                    model.ServiceNodes.AddRange(InitializeNodes(httpServer));
                    model.ActionResult = new HubActionResult(HubActionResultCode.Success, "Success");
                    model.IsClustered = true;
                    model.ClusterCaption = model.ClusterType == ClusterType.AlwaysOn ? GuiStrings.AGNotification : GuiStrings.FailoverNotification;
                    // Listing all databases is switched on only for Always On.
                    model.ShowAllDatabases = model.ClusterType == ClusterType.AlwaysOn;

                    return model;
                }

                model.IsClustered = false;
                // If no cluster is found, the server is added straight away. ClusterType may still
                // hold AlwaysOn from a listener-less Always On result, but IsClustered false sends
                // AddService down its single-server path.
                return AddService(model);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while checking service for cluster: {0}", ex.Message);
                model.ActionResult = HubActionResultHelper.ErrorAction(ex.Message);
                return model;
            }
        }

        private MonitorServer CreateMonitorServerFromServiceModel(ServiceViewModel model)
        {
            string machineName;
            string serverName;
            // SplitServerName fills the server name and the machine name from the single
            // user-entered ServerName.
            SplitServerName(model.ServerName, out serverName, out machineName);

            // The password is stored only in its EncryptPassword form. The authentication type is
            // converted by casting, so the two enums must keep matching numeric values.
            return new MonitorServer()
            {
                Id = model.Id,
                ServerName = serverName,
                Username = model.UserName,
                Password = model.Password.EncryptPassword(),
                ConnectionTimeout = model.ConnectionTimeout,
                ExecutionTimeout = model.ExecutionTimeout,
                Encrypted = model.EncryptedConnection,
                MachineName = machineName,
                AuthenticationType = (ServerAuthenticationType)model.AuthenticationType,
                IsClustered = model.ClusterType,
                DefaultDatabase = model.DefaultDatabase,
                CloudType = model.CloudType
            };
        }

        /// <summary>
        /// Adding Service depens if service is server or Always On/Failover cluster
        /// Also adding or getting the default group.
        /// </summary>
        /// <param name="model">hold Service Server</param>
        /// <returns>Error or Success</returns>
        public ServiceViewModel AddService(ServiceViewModel model)
        {
            // These locals are declared outside the try so that the catch block can remove a group
            // that was created before the failure.
            MonitorGroup newGroup = null;
            MonitorGroup alwaysOnGroup = null;
            bool isNewGroup = false;
            Guid newGroupId = Guid.Empty;

            try
            {
                HubActionResult result = new HubActionResult(HubActionResultCode.Success, "Success");

                if (string.IsNullOrEmpty(model.ServerName))
                {
                    model.ActionResult = HubActionResultHelper.ErrorAction(GuiStrings.ServerNameIsRequired);
                    return model;
                }

                if (model.AuthenticationType == AuthenticationType.SQLServerAuthentication)
                {
                    if (string.IsNullOrEmpty(model.UserName) || string.IsNullOrEmpty(model.Password))
                    {
                        model.ActionResult = HubActionResultHelper.ErrorAction(GuiStrings.SqlServerAuthTypeUserAndPassError);
                        return model;
                    }
                }

                if (string.IsNullOrEmpty(model.GroupId))
                {
                    #region Get first default Group
                    // The first group flagged IsDefault is used.
                    var defaultGroup = Monitor.Communication.Communication.Invoke.GetAllGroups().ToList()
                        .Where(group => group.IsDefault).FirstOrDefault();
                    newGroupId = defaultGroup.Id;
                    #endregion
                }
                else if (!Guid.TryParse(model.GroupId, out newGroupId))
                {
                    //user entered custom group name
                    isNewGroup = true;
                    // A GroupId that does not parse as a Guid is taken as the name of a new group.
                    // The group is created immediately, before any server is added, which is why
                    // later failure paths call DeleteNewGroup. The model's GroupId is then
                    // replaced with the new Guid string.
                    newGroupId = Guid.NewGuid();
                    newGroup = new MonitorGroup { Id = newGroupId, GroupName = model.GroupId };
                    //add new service group
                    Monitor.Communication.Communication.Invoke.AddGroups(new List<MonitorGroup> { newGroup });

                    model.GroupId = newGroupId.ToString();
                }

                //If the server was saved before the Id will be empty so we need to create Id for the server.
                model.Id = model.Id != Guid.Empty ? model.Id : Guid.NewGuid();

                MonitorServer httpServer = CreateMonitorServerFromServiceModel(model);
                httpServer.GroupId = newGroupId;

                var monitorServers = new List<MonitorServer>();
                // FailoverServers is null only on the first call for a cluster. On the follow-up
                // call after ClusterDetected it is an empty list, so the per-node failover checks
                // below are skipped.
                var defaultNode = model.FailoverServers == null;
                if (model.IsClustered)
                {
                    #region Get AlwaysOn or Failover group
                    // For clusters the Always On or failover group replaces the group chosen
                    // above, and isNewGroup now tells whether this cluster group is new.
                    alwaysOnGroup = AlwaysOnGroup(httpServer, out isNewGroup);
                    newGroupId = alwaysOnGroup.Id;
                    #endregion

                    var isAlreadyAddingServerFromAlwaysOnGroup = false;
                    if (model.ServiceNodes.Count > 0)
                    {
                        //adding server if it is Failover cluster
                        if (httpServer.IsClustered == ClusterType.Failover)
                        {
                            // For a failover cluster the cluster-level server itself is registered
                            // alongside its nodes.
                            monitorServers.Add(httpServer);
                        }
                        #region check Nodes
                        foreach (ServiceNodeModel node in model.ServiceNodes)
                        {
                            // Each node becomes its own MonitorServer in the cluster group and
                            // keeps the node's cluster type and parent.
                            var currentNode = NodeToServer(model, node, alwaysOnGroup.Id);
                            currentNode.IsClustered = node.ClusterType;
                            currentNode.ClusterParent = node.ClusterParent;
                            if (node.ClusterType == ClusterType.AlwaysOn)
                            {
                                isAlreadyAddingServerFromAlwaysOnGroup = true;
                            }
                            model.FailoverServers = model.FailoverServers ?? new List<ServiceNodeModel>();
                            //In case if server have Failover Node we don't need to check Failover status of that node, because that node already have Failover Nodes.
                            if (defaultNode && node.ClusterType != ClusterType.NoCluster)
                            {
                                // The node is probed with its own connection. Failing to reach any
                                // single node aborts the whole add with FailedToConnect, before
                                // any server is saved.
                                bool? isFailoverNode = Monitor.Communication.Communication.Invoke.IsFailoverCluster(currentNode);

                                if (isFailoverNode == null)
                                {
                                    var messageText =
                                        string.Format(GuiStrings.ConnectionCouldNotBeEstablished, currentNode.UserEnteredServerFullName);
                                    model.ActionResult = new HubActionResult(HubActionResultCode.FailedToConnect, messageText);
                                    return model;
                                }
                                if (isFailoverNode.Value)
                                {
                                    node.ClusterType = ClusterType.FailoverNode;
                                    model.FailoverServers.Add(node);
                                }
                            }
                            monitorServers.Add(currentNode);
                        }
                        #endregion
                    }
                    // Servers are saved only when at least one was collected and no node was found
                    // to be a failover node. Otherwise the else branch returns the expanded node
                    // list for review.
                    if (monitorServers.Count > 0 && model.FailoverServers != null && model.FailoverServers.Count == 0)
                    {
                        //If service is Always On adding the new alwaysOnGroup group.
                        if (isAlreadyAddingServerFromAlwaysOnGroup && isNewGroup)
                        {
                            // The cluster group is created only when it is new and at least one
                            // node is Always On. The rollback below uses the same condition.
                            Monitor.Communication.Communication.Invoke.AddGroups(new List<MonitorGroup> { alwaysOnGroup });
                        }
                        // The argument model.AddAllDatabases = true is an assignment, so it both
                        // sets the model flag and passes true.
                        result = Monitor.Communication.Communication.Invoke.AddServers(monitorServers, true, model.AddAllDatabases = true, alwaysOnGroup.AvailabilityGroupId, model.IsListener);
                        //in case if server can't be added delete group
                        if (result.ResultCode != HubActionResultCode.Success && isAlreadyAddingServerFromAlwaysOnGroup && isNewGroup)
                        {
                            DeleteNewGroup(newGroupId);
                        }
                    }
                    else
                    {
                        // Each failover node's own nodes are appended to ServiceNodes.
                        // FailoverServers is cleared so the next AddService call sees an empty,
                        // non-null list and saves directly.
                        model.FailoverServers.ForEach(x =>
                        {
                            MonitorServer currentNode = NodeToServer(model, x, alwaysOnGroup.Id);
                            model.ServiceNodes.AddRange(InitializeNodes(currentNode));
                        });
                        model.FailoverServers.Clear();
                        model.ActionResult = new HubActionResult(HubActionResultCode.ClusterDetected, GuiStrings.FailoverClusterInstanceDetectedReviewNodesForMonitoring);
                        return model;
                    }
                }
                else
                {
                    monitorServers.Add(httpServer);

                    // A standalone server is saved together with all of its databases.
                    result = Monitor.Communication.Communication.Invoke.AddServers(monitorServers, true, addAllDatabases: true);

                    //in case if server can't be added delete group
                    if (result.ResultCode != HubActionResultCode.Success)
                    {
                        if (isNewGroup)
                        {
                            DeleteNewGroup(newGroupId);
                        }
                    }
                    result.IfStatusOkAddSuccess();
                }

                model.ActionResult = result;
                return model;
            }
            catch (Exception ex)
            {
                // Rolls back a group created during this call. Which group that is depends on how
                // far the method got, since newGroupId is overwritten on the cluster path.
                if (isNewGroup)
                {
                    DeleteNewGroup(newGroupId);
                }
                Logger.Error("Error when adding server: {0}", ex.Message);
                // The message is logged first and then the full exception, so the log keeps both a
                // short line and the details.
                Logger.Exception(ex);
                model.ActionResult = HubActionResultHelper.ErrorAction(ex.Message);
                return model;
            }
        }
    }
}
