/*
 * Builds the view model for one server group page. It loads the group hierarchy and fetches alert
 * summaries once, then subtracts status-alert counts from the performance counter and cluster
 * instance totals. It then walks every group returned by GetGroupWithChildrenGroups and builds one
 * ServerInformation row per server. Servers in child groups tied to an availability group are
 * folded into a single AlwaysOn row per group, added only when the user's permission list is empty
 * or holds one of its servers. The rows are sorted by severity, and any exception is logged and
 * turns the whole result into null.
 */
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// This class manages all server operations
    /// </summary>
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// This method returns the information for the server group
        /// </summary>
        /// <param name="groupId">Group unique identifier</param>
        /// <param name="userId">User unique identifier</param>
        public ServerGroupViewModel GetServerGroupInfo(Guid groupId, Guid userId)
        {
            try
            {
                // A single helper instance serves the whole call and is reused for group names and
                // hierarchy models of every row.
                GroupHelpers groupHelpers = new GroupHelpers();
                ServerGroupViewModel serverGroupViewModel = new ServerGroupViewModel
                {
                    GroupId = groupId,
                    GroupInformationList = groupHelpers.GetGroupHierarchy(groupId)
                };
                // Any IsRunnable value other than true marks the trial as expired.
                serverGroupViewModel.isTrialExpired = SelsaRen.Monitor.Shared.MonitorActivation.Instance.IsRunnable != true;

                // Both alert lists are fetched once and reused for every server in every group, so
                // lookups inside the loops make no further alert calls.
                List<MonitorAlertSummary> allAlerts = Communication.Invoke.GetAllAlertsSummaryByCategory(null).ToList();
                List<MonitorAlertSummary> statusAlerts = Communication.Invoke.GetStatusAlertSummary().ToList();
                // Status low and high counts are taken out of the matching totals in place, so the
                // category fields below exclude status counts for the two handled measurement
                // types, while StatusAlert reports them separately.
                allAlerts = FilterStatusAlerts(allAlerts, statusAlerts);

                // Collects the final rows across all groups: plain servers directly, and one
                // combined row for each availability group.
                List<ServerInformation> serverInformationList = new List<ServerInformation>();
                foreach (MonitorGroup group in groupHelpers.GetGroupWithChildrenGroups(groupId))
                {
                    // Rows for the current group are gathered here only when that group has an
                    // AvailabilityGroupId; they are aggregated after the server loop.
                    List<ServerInformation> agServerInformationList = new List<ServerInformation>();
                    // A child group with an availability group id is resolved through its
                    // availability group, while the requested group itself is always read by its
                    // group id, even when it has an availability group id.
                    IEnumerable<MonitorServer> servers = (group.AvailabilityGroupId.HasValue && group.Id != groupId) ? Communication.Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value).ToList() : Communication.Invoke.GetServersByGroupId(group.Id, true);

                    string defaultInstanceName = ExternalInfo.Instance.MonitorServerName;
                    // When the server whose entered full name equals the monitor's own server name
                    // is in the list, it is moved to the front; only the first such match is
                    // moved.
                    if (servers.ToList().Where(s => s.UserEnteredServerFullName == defaultInstanceName).Count() != 0)
                    {
                        MonitorServer firstServer = servers.Where(s => s.UserEnteredServerFullName == defaultInstanceName).FirstOrDefault();
                        List<MonitorServer> serverList = servers.ToList();
                        int firstServerIndex = serverList.IndexOf(firstServer);
                        serverList.RemoveAt(firstServerIndex);
                        serverList.Insert(0, firstServer);
                        servers = serverList;
                    }

                    Communication.Invoke.GetAllGroups();
                    groupHelpers.GetGroupWithChildrenGroups(groupId);
                    foreach (MonitorServer server in servers)
                    {
                        // The summed alerts drive the panel warning level and level value of this
                        // row.
                        MonitorAlertSummary sumAlerts = allAlerts.SumAlertSummary(server);

                        // Every row gets the same two chart slots, named from the shared GUI
                        // strings; no chart data is loaded here.
                        List<Chart> charts = new List<Chart>();
                        charts.Add(new Chart { Name = SelsaRen.Monitor.Shared.Properties.GuiStrings.Top10Queries });
                        charts.Add(new Chart { Name = SelsaRen.Monitor.Shared.Properties.GuiStrings.Top10WaitTypes });

                        ServerInformation serverInformation = new ServerInformation
                        {
                            Id = server.Id,
                            Instance = SharedHelpers.GetServerFullName(server),
                            DatabasesCount = Communication.Invoke.GetAllDatabasesForServer(server).Count(),
                            ServerVersion = GetServerVersonInfo(server.ServerVersion),
                            StatusAlert = statusAlerts.FindAlertSummary(server),
                            System = server.IsAzure ? allAlerts.FindAlertSummary(server, MeasurementType.AzureMachine) : allAlerts.FindAlertSummary(server, MeasurementType.PerformanceCounter),
                            SqlServer = allAlerts.FindAlertSummary(server, MeasurementType.ClusterInstance),
                            Databases = allAlerts.FindAlertSummary(server, MeasurementType.Database),
                            Query = allAlerts.FindAlertSummary(server, MeasurementType.WaitStats),
                            Waits = allAlerts.FindAlertSummary(server, MeasurementType.WaitStats),
                            ServerStatus = (int)server.GetServerStatus(),
                            ParentGroupName = Communication.Invoke.GetGroupById(server.GroupId).Name,
                            GroupName = groupHelpers.GetServerFullGroupName(groupId, server.GroupId),
                            Group = groupHelpers.GetGroupHierarchyModel(server.GroupId),
                            PanelWarningLevel = sumAlerts.GetWarningLevel(),
                            PanelLevelValue = sumAlerts.GetLevelValue(true),
                            IsFailover = SharedHelpers.IsFailoverCluster(server.IsClustered),
                            IsAzureSqlDatabase = server.IsAzureSqlDatabase,
                            IsAzureManagedInstance = server.IsAzureManagedInstance,
                            IsAmazonRds = server.IsAmazonRds,
                            Charts = charts
                        };

                        if (string.IsNullOrEmpty(serverInformation.ServerVersion))
                            serverInformation.ServerVersion = GetServerVersonInfo(server.ServerVersion);

                        MonitorAlertSummary sumServerAlert = allAlerts.SumAlertSummary(server);
                        // The status sum feeds only the low and high checks below, so status
                        // alerts can raise severity to 1 or 3 but never to 2.
                        MonitorAlertSummary sumServerStatusAlert = statusAlerts.SumAlertSummary(server);
                        // Later checks override earlier ones, so the highest level present wins:
                        // for example low 2, medium 0, high 1 gives 3, and low 0, medium 1, high 0
                        // gives 2.
                        serverInformation.AlertSeverity = 0;
                        serverInformation.AlertSeverity = sumServerAlert.LowAlerts > 0 || sumServerStatusAlert.LowAlerts > 0 ? 1 : serverInformation.AlertSeverity;
                        serverInformation.AlertSeverity = sumServerAlert.MediumAlerts > 0 ? 2 : serverInformation.AlertSeverity;
                        serverInformation.AlertSeverity = sumServerAlert.HighAlerts > 0 || sumServerStatusAlert.HighAlerts > 0 ? 3 : serverInformation.AlertSeverity;

                        serverInformation.Enabled = server.Enabled;
                        // The counts come from allAlerts after status counts were subtracted, so
                        // they exclude those status counts.
                        serverInformation.AlertHighCount = sumServerAlert.HighAlerts;
                        serverInformation.AlertMediumCount = sumServerAlert.MediumAlerts;
                        serverInformation.AlertLowCount = sumServerAlert.LowAlerts;
                        // Used as the secondary sort key when rows share the same AlertSeverity.
                        serverInformation.NumberOfAlertsWithHighestSeverity = GetNumberOfAlertsWithHighestSeverity(serverInformation);

                        // Rows of availability group members are held back and merged into one row
                        // after this loop instead of being listed individually.
                        if (group.AvailabilityGroupId != null)
                        {
                            agServerInformationList.Add(serverInformation);
                        }
                        else
                        {
                            // The lookup stays null unless the server is AlwaysOn clustered, and
                            // then holds the replicas whose ParentId is this server.
                            IEnumerable<MonitorAvailabilityReplica> parentAvailabilityGroup = null;
                            if (SharedHelpers.IsAlwaysOnClustered(server.IsClustered) && group.AvailabilityGroupId == null)
                            {
                                parentAvailabilityGroup = Communication.Invoke.GetAllAvailabilityReplicas().Where(x => x.ParentId == server.Id);
                            }

                            // Only when IsNullOrEmpty holds for the lookup is the server listed on
                            // its own, so servers that parent replicas get no row from this group.
                            if (parentAvailabilityGroup.IsNullOrEmpty())
                            {
                                serverInformationList.Add(serverInformation);
                            }
                        }
                    }

                    // After all servers of an availability group are built, they are collapsed
                    // into one row, but only if at least one row was produced.
                    if (group.AvailabilityGroupId != null)
                    {
                        if (agServerInformationList.Any())
                        {
                            // The availability group record supplies the Enabled flag of the
                            // combined row.
                            MonitorAvailabilityGroup availabilityGroup = Communication.Invoke.GetAllAvailabilityGroups().FirstOrDefault(x => x.GroupId == group.AvailabilityGroupId);

                            List<Guid> userPermissions = Communication.Invoke.GetUserById(userId).Permissions<List<Guid>>();
                            // RemoveAll returns how many of the group's server ids appear in the
                            // user's permission list; only that count is used later.
                            List<Guid> serversIds = Communication.Invoke.GetServersByAvailabilityGroupId(group.AvailabilityGroupId.Value).ToList().Select(s => s.Id).ToList();
                            int removedServers = 0;
                            if (!userPermissions.IsNullOrEmpty())
                            {
                                removedServers = serversIds.RemoveAll(a => userPermissions.Contains(a));
                            }

                            // The combined row starts from zeroed counts and empty summaries so
                            // the loop below can accumulate into them.
                            ServerInformation serverInformation = new ServerInformation
                            {
                                Id = group.Id,
                                Instance = group.Name,
                                DatabasesCount = 0,
                                AlertSeverity = 0,
                                ServerStatus = 0,
                                AlertHighCount = 0,
                                AlertMediumCount = 0,
                                AlertLowCount = 0,
                                ServerOnlinePercentage = 0,
                                SystemOnlinePercentage = 0,
                                IsAlwaysOn = true,
                                Enabled = availabilityGroup.Enabled,
                                StatusAlert = new MonitorAlertSummary(),
                                Databases = new MonitorAlertSummary(),
                                System = new MonitorAlertSummary(),
                                SqlServer = new MonitorAlertSummary(),
                                Query = new MonitorAlertSummary(),
                                Waits = new MonitorAlertSummary()
                            };

                            MonitorAlertSummary serverAlerts = new MonitorAlertSummary();
                            // Counts add up, while ServerStatus and AlertSeverity keep the
                            // maximum; for example replicas with 4 and 6 databases and severities
                            // 1 and 3 give 10 databases and severity 3. ServerVersion ends up as
                            // the last replica's value.
                            agServerInformationList.ForEach(x =>
                            {
                                serverInformation.DatabasesCount += x.DatabasesCount;
                                serverInformation.ServerVersion = x.ServerVersion;
                                serverInformation.ServerStatus = serverInformation.ServerStatus > x.ServerStatus ? serverInformation.ServerStatus : x.ServerStatus;
                                serverInformation.AlertHighCount += x.AlertHighCount;
                                serverInformation.AlertMediumCount += x.AlertMediumCount;
                                serverInformation.AlertLowCount += x.AlertLowCount;
                                serverInformation.AlertSeverity = serverInformation.AlertSeverity > x.AlertSeverity ? serverInformation.AlertSeverity : x.AlertSeverity;
                                serverInformation.StatusAlert.SetAgAlertSummary(x.StatusAlert);
                                serverInformation.Databases.SetAgAlertSummary(x.Databases);
                                serverInformation.System.SetAgAlertSummary(x.System);
                                serverInformation.SqlServer.SetAgAlertSummary(x.SqlServer);
                                serverInformation.Query.SetAgAlertSummary(x.Query);
                                serverInformation.Waits.SetAgAlertSummary(x.Waits);
                                // A stub server carrying only the replica's Id is enough to sum
                                // that replica's alerts from allAlerts; the totals drive the panel
                                // level of the combined row.
                                serverAlerts.SetAgAlertSummary(allAlerts.SumAlertSummary(new MonitorServer {Id = x.Id}));
                            });

                            serverInformation.NumberOfAlertsWithHighestSeverity += GetNumberOfAlertsWithHighestSeverity(serverInformation);
                            serverInformation.PanelWarningLevel = serverAlerts.GetWarningLevel();
                            serverInformation.PanelLevelValue = serverAlerts.GetLevelValue(true);
                            // Group names and the hierarchy model come from the availability
                            // group's parent group, not from a member server.
                            serverInformation.ParentGroupName = Communication.Invoke.GetGroupById(group.GroupId).Name;
                            serverInformation.GroupName = groupHelpers.GetServerFullGroupName(groupId, group.GroupId);
                            serverInformation.Group = groupHelpers.GetGroupHierarchyModel(group.GroupId);

                            // The combined row is listed when the user has no permission entries,
                            // or when at least one of its servers is in that list.
                            if (userPermissions.IsNullOrEmpty() || removedServers > 0)
                                serverInformationList.Add(serverInformation);
                        }
                    }
                }
                // Rows sort by severity, then by the count of alerts at the highest severity, both
                // descending; when no row was built the list is set to null rather than left
                // empty.
                serverGroupViewModel.ServerInformationList = serverInformationList.Any() ? serverInformationList.OrderByDescending(i => i.AlertSeverity).ThenByDescending(i => i.NumberOfAlertsWithHighestSeverity).ToList() : null;
                return serverGroupViewModel;
            }
            catch (Exception ex)
            {
                // Any failure, including one from a single server or group lookup, discards the
                // whole model, so callers receive null and must handle it.
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Filter status alerts by subtracting number of status alert summaries from total alert summaries
        /// </summary>
        /// <param name="totalAlerts">All alert summaries</param>
        /// <param name="statusAlerts">Status alert summaries</param>
        /// <returns>Filtered alert summaries without status alerts</returns>
        private List<MonitorAlertSummary> FilterStatusAlerts(List<MonitorAlertSummary> totalAlerts, List<MonitorAlertSummary> statusAlerts)
        {
            // Only these two measurement types have status counts subtracted; summaries of other
            // types are left unchanged.
            List<MeasurementType> measurementTypes = new List<MeasurementType> { MeasurementType.ClusterInstance, MeasurementType.PerformanceCounter };

            // A server listed more than once in statusAlerts is handled only once. Each pass uses
            // the first matching status summary.
            foreach (Guid serverId in statusAlerts.Select(o => o.ServerId).Distinct())
            {
                foreach (MeasurementType type in measurementTypes)
                {
                    // A server with no total summary of this type is skipped, since there is
                    // nothing to subtract from.
                    if (totalAlerts.Where(o => o.ServerId == serverId && o.Type == type).Count() != 0)
                    {
                        int lowAlerts = 0;
                        int highAlerts = 0;
                        // When there is no status summary for this server and type, the
                        // subtraction uses zero and leaves the totals as they were.
                        if (statusAlerts.Where(o => o.ServerId == serverId && o.Type == type).Count() > 0)
                        {
                            lowAlerts = statusAlerts.Where(o => o.ServerId == serverId && o.Type == type).FirstOrDefault().LowAlerts;
                            highAlerts = statusAlerts.Where(o => o.ServerId == serverId && o.Type == type).FirstOrDefault().HighAlerts;
                        }
                        // Only the first total summary matching the server and type is adjusted,
                        // and the change is made on that object inside totalAlerts.
                        MonitorAlertSummary alert = totalAlerts.Where(o => o.ServerId == serverId && o.Type == type).FirstOrDefault();
                        // Results are clamped at zero: total low 5 and high 2 minus status low 3
                        // and high 4 give low 2 and high 0. Medium counts are not touched.
                        alert.LowAlerts = Math.Max(0, alert.LowAlerts - lowAlerts);
                        alert.HighAlerts = Math.Max(0, alert.HighAlerts - highAlerts);
                    }
                }
            }
            // The same list passed in is returned, now holding the adjusted counts.
            return totalAlerts;
        }
    }
}
