/*
 * Builds view models for a monitoring web front end from data fetched through
 * Communication.Invoke: a server's host machine, server lists, a sidebar tree of groups and
 * servers with alert counts, user display options, and server detail and availability models.
 * GetSideBarData drives the sidebar. It finds the default group and fetches all alert summaries
 * once, then GetServersAndGroupsInGroup and GetServersAndGroups recurse through the child groups.
 * Along the way each server is checked against the user's permissions with GetAvailableServers and
 * hidden according to the options from GetCurrentOptions via IsFiltered. setAlertsCount then walks
 * the finished tree so each group carries the summed counts of its visible descendants. Most
 * public methods catch exceptions, log only the message, and return null or an empty or partial
 * model instead of throwing.
 */
using System;
using SelsaRen.Common.Logging;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Machines;
using SelsaRen.Monitor.Web.Model.PresentationModel.Options;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Web.Model.PresentationModel.Sidebar;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        #region Public methods

        /// <summary>
        /// Get server machine 
        /// </summary>
        /// <param name="id">Server id as Guid format</param>
        /// <returns>Machine model</returns>
        public MachineViewModel GetServerMachine(Guid id)
        {
            try
            {
                // A missing server or machine raises an exception that the catch below turns into
                // a null result, so callers must check for null rather than expect an exception.
                var server = Communication.Invoke.GetServerById(id);
                if (server == null)
                {
                    throw new Exception(string.Format("Server with id {0} does not exist.", id));
                }

            // For a standalone server, ParentId is used as the machine id. For a failover cluster
            // it is replaced by the id returned from the cluster-node lookup before the machine is
            // fetched.
            var machineId = server.ParentId;

            if (SharedHelpers.IsFailoverCluster(server.IsClustered))
            {
                machineId = Communication.Invoke.GetMonitorServerClusterNodeMachineIds(server);
            }
            
            var machine = Communication.Invoke.GetMachineById(machineId);
            if (machine == null)
            {
                throw new Exception(string.Format("Machine with id {0} does not exist.", server.ParentId));
            }
            return new MachineViewModel { Name = machine.MachineName, Id = machine.Id, Enabled = machine.Enabled, Ip = machine.IP};
            }
            catch(Exception ex)
            {
                // Only the exception message is logged. Missing data and communication failures
                // both end in the same null return.
                Logger.Error("Error while getting machine for server: {0}", ex.Message);
                return null;
            }
        }

        public List<MonitorServer> GetGroupServers(Guid groupId)
        {
            try
            {
                // On failure an empty list is returned, so a caller cannot tell an error from a
                // group without servers.
                return Communication.Invoke.GetServersByGroupId(groupId, false).ToList();
            }
            catch(Exception ex)
            {
                Logger.Error("Error while getting servers for group: {0}", ex.Message);
                return new List<MonitorServer>();
            }
        }

        /// <summary>
        /// Get servers 
        /// </summary>
        /// <returns>List of Monitor servers</returns>
        public List<MonitorServer> GetServers()
        {
            try
            {
                // As with GetGroupServers, a failure is reported only in the log and yields an
                // empty list.
                return Communication.Invoke.GetAllServers().ToList();

            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting servers: {0}", ex.Message);
                return new List<MonitorServer>();
            }
        }

        /// <summary>
        /// Get side bar data
        /// </summary>
        /// <param name="userId">Current user id</param>
        /// <returns>List of side bar items</returns>
        public List<SidebarItem> GetSideBarData(Guid userId)
        {
            try
            {
                var allGroups = Communication.Invoke.GetAllGroups();
                // The tree is rooted at the first group flagged IsDefault. Without one, the
                // sidebar comes back empty.
                var rootGroup = allGroups.FirstOrDefault(x => x.IsDefault);
                if (rootGroup == null)
                {
                    throw new Exception("Default group does not exist!");
                }
            // Alert summaries are fetched once here and passed down the whole recursion, so every
            // server is matched against the same snapshot.
            var alerts = Communication.Invoke.GetAllAlertsSummary(null).ToList();
            // The result holds a single top-level item, the default group, and all other groups
            // and servers hang below it through Items.
            var groups = new List<SidebarItem>()
            {
                GetServersAndGroupsInGroup(rootGroup, alerts, userId)
            };
            // Group totals are computed only after the full tree exists, because each group's
            // count is the sum of its finished subtree.
            return setAlertsCount(groups);
            }
            catch(Exception ex)
            {
                Logger.Error("Error while getting side bar data: {0}", ex.Message);
                return new List<SidebarItem>();
            }
        }

        /// <summary>
        /// Get available servers
        /// </summary>
        /// <param name="userId">Current user id</param>
        /// <param name="serverId">Server id</param>
        /// <returns>True if server is available for current user otherwise false</returns>
        public bool GetAvailableServers(Guid userId, Guid serverId)
        {
            // An empty permission list means no restriction, so every server is available.
            // Otherwise only the server ids in the list are.
            var user = Communication.Invoke.GetUserById(userId);
            if (user.Permissions<List<Guid>>().IsNullOrEmpty())
            {
                return true;
            }
            return user.Permissions<List<Guid>>().Contains(serverId);
        }

        /// <summary>
        /// Is filtered
        /// </summary>
        /// <param name="model">User option model</param>
        /// <param name="item">Sidebar item</param>
        /// <returns>True if item is filtered otherwise false</returns>
        public bool IsFiltered(OptionsModel model, SidebarItem item)
        {
            try
            {
                // Only server items and always-on group items are subject to filtering. Ordinary
                // groups are never hidden here.
                if (!item.IsServer && !item.IsAlwaysOn)
            {
                return false;
            }

                // The rules are checked in order and the first match hides the item. For example,
                // an enabled online server with High 0, Medium 0, Low 2 passes the first three
                // checks, then is hidden at the low-alert rule when LowAlertsShown is false. Any
                // item with a high alert is hidden only by the disabled or offline rules.
                if (!item.IsEnabled && !model.DisabledServersShown)
            {
                return true;
            }
                if (item.ServerStatus == ServerStatusEnum.Offline && !model.OfflineServersShown)
            {
                return true;
            }
            if (!item.HasAlerts && !model.NoAlertsShown)
            {
                return true;
            }
            if (item.HasAlerts && item.AlertsCount.HighAlertCount == 0 &&
                item.AlertsCount.MediumAlertCount == 0 && item.AlertsCount.LowAlertCount > 0 && !model.LowAlertsShown)
            {
                return true;
            }
            if (item.HasAlerts && item.AlertsCount.HighAlertCount == 0 &&
                item.AlertsCount.MediumAlertCount > 0 && !model.MediumAlertsShown)
            {
                return true;
            }
            return false;
            }
           catch (Exception ex)
            {
                // Any error, such as a null AlertsCount on an item with alerts, leaves the item
                // visible by returning false.
                Logger.Error("Error while filtering side bar data: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Gets the current options.
        /// </summary>
        /// <returns>The current options.</returns>
        /// <param name="userId">Current user id</param>
        public OptionsModel GetCurrentOptions(Guid userId)
        {
            try
            {
                // An empty user id is rejected and, like any other failure, the method returns
                // null.
                if (userId == Guid.Empty)
                {
                    throw new Exception("User id should not be null or empty.");
                }
                // The user's stored options string is deserialized. A null result is replaced by a
                // fresh UserOptions, so a user with nothing saved gets its default values.
                var res = UserOptionsExporter.Deserialize<UserOptions>(Communication.Invoke.GetUserById(userId).Options);
                if (res == null)
                {
                    res = new UserOptions();
                }

            return new OptionsModel()
            {
                UserId = userId,
                Theme = res.Theme,
                MediumAlertsShown = res.MediumAlertsShown,
                LowAlertsShown = res.LowAlertsShown,
                NoAlertsShown = res.NoAlertsShown,
                DisabledServersShown = res.DisabledServersShown,
                OfflineServersShown = res.OfflineServersShown,
                SortedBySeverity = res.SortedBySeverity,
                IdleTimeout = res.IdleTimeout
            };
            }
            catch(Exception ex)
            {
                // A null result here makes GetServersAndGroupsInGroup skip both filtering and name
                // sorting.
                Logger.Error("Error while getting current theme model: {0}", ex.Message);
                return null;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Replaces each top-level item's count with the recursive total of its subtree.
        /// </summary>
        private List<SidebarItem> setAlertsCount(List<SidebarItem> sidebarList)
        {
            foreach (var item in sidebarList)
            {
                item.AlertsCount = getChildrenAlertsCount(item);
            }
            return sidebarList;
        }

        /// <summary>
        /// Starts from the item's own counts, treating a null AlertsCount as zero, and adds each
        /// child's total. The result is written back to every node it visits. For example, a group
        /// with a null count holding a server (1,0,2) and a subgroup whose server has (0,3,0) ends
        /// with the subgroup at (0,3,0) and the group at (1,3,2). Only visible items are in Items,
        /// so hidden servers add nothing.
        /// </summary>
        private AlertsCount getChildrenAlertsCount(SidebarItem parentItem)
        {
            int highAlertCount = 0;
            int mediumAlertCount = 0;
            int lowAlertCount = 0;
            if (parentItem.AlertsCount != null)
            {
                highAlertCount = parentItem.AlertsCount.HighAlertCount;
                mediumAlertCount = parentItem.AlertsCount.MediumAlertCount;
                lowAlertCount = parentItem.AlertsCount.LowAlertCount;
            }
            if (parentItem.Items != null)
            {
                foreach (var item in parentItem.Items)
                {
                    var res = getChildrenAlertsCount(item);
                    highAlertCount += res.HighAlertCount;
                    mediumAlertCount += res.MediumAlertCount;
                    lowAlertCount += res.LowAlertCount;
                }
            }
            var returnValue = new AlertsCount
            {
                HighAlertCount = highAlertCount,
                MediumAlertCount = mediumAlertCount,
                LowAlertCount = lowAlertCount,
            };
            parentItem.AlertsCount = returnValue;
            return returnValue;
        }

        /// <summary>
        /// Child groups are those whose GroupId equals parentId. The full group list is fetched
        /// again for each group in the recursion. Null results, which are hidden always-on groups,
        /// are left out of the list.
        /// </summary>
        private List<SidebarItem> GetServersAndGroups(Guid parentId, List<MonitorAlertSummary> alerts, Guid userId = default(Guid))
        {
            var returnList = new List<SidebarItem>();
            var groups = Communication.Invoke.GetAllGroups().Where(x => x.GroupId == parentId).ToList();

            foreach (var group in groups)
            {
                var groupItem = GetServersAndGroupsInGroup(group, alerts, userId);
                if (groupItem != null)
                {
                    returnList.Add(groupItem);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Builds one group node. Options are loaded only for a non-default user id, and they are
        /// loaded again for every group in the recursion. With no options, nothing is filtered and
        /// items keep their source order.
        /// </summary>
        private SidebarItem GetServersAndGroupsInGroup(MonitorGroup group, List<MonitorAlertSummary> alerts, Guid userId = default(Guid))
        {
            OptionsModel optionsModel = null;
            if (userId != default(Guid))
            {
                optionsModel = GetCurrentOptions(userId);
            }
            var filtered = false;
            var servers = new List<SidebarItem>();
            var filteredItems = new List<SidebarItem>();
            foreach (var server in group.GetServers())
            {
                // Servers the user has no permission for are left out entirely. They appear
                // neither in the visible items nor in the always-on totals below.
                if (GetAvailableServers(userId, server.Id))
                {
                    // An always-on server that has availability replicas is skipped inside an
                    // ordinary group. It is shown only under a group tied to an availability
                    // group. The replica list is fetched again for each such server.
                    if (SharedHelpers.IsAlwaysOnClustered(server.IsClustered))
                    {
                        if (group.AvailabilityGroupId == null && !Communication.Invoke.GetAllAvailabilityReplicas().Where(x => x.ParentId == server.Id).ToList().IsNullOrEmpty())
                        {
                        continue;
                        }
                    }
                    // filtered is shared with the always-on group check further down, so it is
                    // reset for every server.
                    filtered = false;
                    var serverAlerts = server.GetServerAlerts(alerts);
                    var serverModel = new SidebarItem
                    {
                        Id = server.Id,
                        Name = SharedHelpers.GetServerFullName(server),
                        IsServer = true,
                        HasAlerts = serverAlerts.TotalAlerts > 0,
                        ServerStatus = server.GetServerStatus(),
                        GroupId = server.GroupId,
                        IsEnabled = server.Enabled,
                        IsAlwaysOn = SharedHelpers.IsAlwaysOnClustered(server.IsClustered),
                        AlertsCount = new AlertsCount()
                        {
                            HighAlertCount = serverAlerts.HighAlerts,
                            MediumAlertCount = serverAlerts.MediumAlerts,
                            LowAlertCount = serverAlerts.LowAlerts,
                        },
                        IsDefaultGroup = server.GroupId == GetDefaultGroupId(),
                        IsFailover = SharedHelpers.IsFailoverCluster(server.IsClustered),
                        IsAzureSqlDatabase = server.IsAzureSqlDatabase,
                        IsAzureManagedInstance = server.IsAzureManagedInstance,
                        IsAmazonRds = server.IsAmazonRds,
                        CanRemoveServer = server.IsClustered.GetIntValue() != 1
                    };
                    
                    // servers collects every permitted server, including hidden ones, and feeds
                    // the always-on group status and totals. filteredItems holds only the visible
                    // ones.
                    servers.Add(serverModel);

                    if (optionsModel != null)
                    {
                        filtered = IsFiltered(optionsModel, serverModel);
                    }

                    if (!filtered)
                    {
                        filteredItems.Add(serverModel);
                    }

                    // Unless severity sorting is on, the visible servers end up ordered by name.
                    // With it on, they keep the order from group.GetServers().
                    if (optionsModel != null && !optionsModel.SortedBySeverity)
                    {
                        filteredItems = filteredItems.OrderBy(i => i.Name).ToList();
                    }
                }
            }
            // Child groups are built recursively and appended after this group's servers, so
            // servers always come before subgroups in Items.
            var groups = GetServersAndGroups(group.Id, alerts, userId);
            if (optionsModel != null && !optionsModel.SortedBySeverity)
            {
                groups = groups.OrderBy(i => i.Name).ToList();
            }

            filteredItems.AddRange(groups);

            // A group is tied to an availability group when AvailabilityGroupId is set. Its
            // enabled state comes from that availability group and defaults to true when none is
            // found.
            MonitorAvailabilityGroup ag = null;
            if (group.AvailabilityGroupId != null)
            {
                ag = Communication.Invoke.GetAllAvailabilityGroups()
               .FirstOrDefault(
                   i => i.GroupId == group.AvailabilityGroupId);
            }

            // CanRemoveServer is false only when the visible items consist of exactly one item and
            // that item is always-on.
            var groupModel = new SidebarItem
            {   
                Id = group.Id,
                Name = group.Name,
                IsServer = false,
                IsEnabled = ag == null || ag.Enabled,
                Items = filteredItems,
                IsAlwaysOn = group.AvailabilityGroupId != null,
                GroupId = group.GroupId,
                IsDefaultGroup = group.Id == GetDefaultGroupId(),
                IsFailover = false,
                IsAzureSqlDatabase = false,
                IsAzureManagedInstance = false,
                IsAmazonRds = false,
                CanRemoveServer = !filteredItems.Exists(m => m.IsAlwaysOn && filteredItems.Count == 1)
            };

            // An always-on group with members is summarised like a server: it is Offline if any
            // member is offline, otherwise it takes the highest status value. Its alert counts are
            // summed over all permitted members, hidden ones included. For example, online members
            // with (0,1,0) and (0,0,3) give (0,1,3), and the group is hidden when
            // MediumAlertsShown is false.
            if (groupModel.IsAlwaysOn && servers.Any())
            {
                groupModel.ServerStatus = servers.Any(i => i.ServerStatus == ServerStatusEnum.Offline) ? ServerStatusEnum.Offline : servers.Max(i => i.ServerStatus);
                groupModel.HasAlerts = servers.Any(i => i.HasAlerts);
                groupModel.AlertsCount = new AlertsCount()
                {
                    HighAlertCount = servers.Sum(i => i.AlertsCount.HighAlertCount),
                    MediumAlertCount = servers.Sum(i => i.AlertsCount.MediumAlertCount),
                    LowAlertCount = servers.Sum(i => i.AlertsCount.LowAlertCount),
                };
                
                if (optionsModel != null)
                {
                    filtered = IsFiltered(optionsModel, groupModel);
                }
                // The members' counts serve the filter only: setAlertsCount adds them to the
                // group later, so the group's own count is left empty, as for other groups.
                groupModel.AlertsCount = null;

                // A hidden always-on group returns null, which GetServersAndGroups drops. A group
                // with no permitted members skips this block and is never hidden.
                if (filtered)
                {
                    return null;
                }
            }

            return groupModel;
        }

        /// <summary>
        /// Gets the server details.
        /// </summary>
        /// <returns>The server details.</returns>
        /// <param name="id">The identifier.</param>
        public ServerDetailsModel GetServerDetails(Guid id)
        {
            // An empty id yields a model holding only the default detail entries and no ServerId.
            if (id == Guid.Empty)
            {
                return new ServerDetailsModel { Details = SelsaRen.BusinessLayer.Extensions.MonitorServerExtensions.GetServerDetailsDefaults(null) };
            }
            else
            {
                var server = Communication.Invoke.GetServerById(id);
                return new ServerDetailsModel
                {
                    ServerId = server.Id,
                    Details = server.GetServerDetailsValues()
                };
            }
        }

        /// <summary>
        /// Gets the server availability data.
        /// </summary>
        /// <returns>The server details.</returns>
        /// <param name="id">The identifier.</param>
        public ServerDetailsModel GetServerAvailabilityData(Guid id)
        {
            // The model starts with empty chart lists, so an empty id or a failure still returns
            // non-null lists. On success, ServerOnlineData is null when there are no measurements
            // for today.
            var model = new ServerDetailsModel { ServerOnlineData = new List<PieChartData>(), SystemOnlineData = new List<PieChartData>() };
            try
            {
                if (id == Guid.Empty)
                {
                    return model;
                }
                else
                {
                    var server = Communication.Invoke.GetServerById(id);
                    model = new ServerDetailsModel
                    {
                        ServerId = server.Id,
                        ServerOnlineData = GetServerOnlineData(server),
                        SystemOnlineData = GetSystemOnlineData(server),
                    };
                    return model;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting server availabiliti pie data: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Gets the server information.
        /// </summary>
        /// <returns>The server information.</returns>
        /// <param name="id">The identifier.</param>
        public ServerViewModel GetServerInfo(Guid id)
        {
            // The model is pre-filled with the id and empty chart lists. On a missing server or
            // any failure, the caller gets this partial model with ServerName, Details and
            // Mesurements unset.
            var model = new ServerViewModel { ServerId = id, ServerOnlineData = new List<PieChartData>(), SystemOnlineData = new List<PieChartData>()};
            try
            {
                var server = Communication.Invoke.GetServerById(id);
                if(server == null)
                {
                    Logger.Error("Server with id {0} does not exist.", id);
                    throw new Exception(string.Format("Server with id {0} not exist.", id));
                }
            
                model.ServerName = SharedHelpers.GetServerFullName(server);
                model.Details = server.GetServerDetailsDefaults();
                model.Mesurements = getServerMesurements(server);
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting server info: {0}", ex.Message);
                return model;
            }
        }

        /// <summary>
        /// Counts availability samples from midnight of the server's current date up to now, as
        /// reported by the monitoring server. Each slice is a number of samples, not a duration.
        /// For example, 90 online samples and 6 offline samples give slices of 90 and 6.
        /// </summary>
        private List<PieChartData> GetServerOnlineData(MonitorServer server)
        {
            var now = Communication.Invoke.GetCurrentServerDateTime();
            var availabilities = Communication.Invoke.GetMeasuredValuesByFilter(server.Id, MeasurementGuid.SqlServerAvailability, new DateFilter(now.Date, now), false).ToList();

            // With no samples today, the result is null rather than an empty list.
            if (!availabilities.Any())
            {
                return null;
            }
                        
            // Samples whose value is neither the Online nor the Offline code fall into neither
            // slice, so the two slices can total fewer than the samples fetched.
            var online = availabilities.Where(x => x.Value == (double?)ServerAvailability.Online.GetIntValue()).ToList();
            var offline = availabilities.Where(x => x.Value == (double?)ServerAvailability.Offline.GetIntValue()).ToList();
            
            return new List<PieChartData>
            {
                new PieChartData
                {
                    Name = "Online",
                    Y = online.ToList().Count,
                },
                new PieChartData
                {
                    Name = "Offline",
                    Y = offline.ToList().Count,
                }
            };

        }
        #endregion

    }
}
