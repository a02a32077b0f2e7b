/*
 * Supplies a server manager with cluster-node discovery, group selection and database views, and
 * reaches every remote store and target server through Communication.Communication.Invoke.
 * InitializeNodes discovers the members of a failover cluster or availability group listener.
 * AlwaysOnGroup picks or builds the group they belong to, and NodeToServer turns each node into a
 * MonitorServer record. SplitServerName splits "machine\instance" names for it. The database
 * methods filter, order and format what the store returns, and most public methods log and return
 * an empty list or null instead of throwing.
 */
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using Communication = SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Web.Model.PresentationModel.Service;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// Builds one node per cluster member with a fresh Guid id. A null server, or a server that
        /// is neither a failover cluster nor an availability group listener, yields an empty list.
        /// </summary>
        private List<ServiceNodeModel> InitializeNodes(MonitorServer server = null)
        {
            var nodes = new List<ServiceNodeModel>();

            try
            {
                if (server != null)
                {
                    List<string> members = null;
                    // Failover members become FailoverNode entries parented to the cluster's id.
                    // Listener members keep the server's own cluster type and get no parent.
                    if (server.IsClustered.IsFailoverCluster())
                    {
                        members = Communication.Communication.Invoke.GetFailoverInfo(server).ToList();
                    }
                    else if (server.IsClustered == ClusterType.AlwaysOnAvGroupListener)
                    {
                        // Returns the availability group's members. Only the listener case asks
                        // for them here.
                        members = Communication.Communication.Invoke.GetAgInfo(server, true, null).ToList();
                    }

                    if (members != null)
                    {
                        foreach (var member in members)
                        {
                            var machineName = ResolveIp(server, member);

                            // The password is decrypted into the node model here, and NodeToServer
                            // encrypts it again when the node is turned back into a server record.
                            nodes.Add(
                                    new ServiceNodeModel
                                    {
                                        Id = Guid.NewGuid(),
                                        ServerName = member,
                                        MachineName = machineName,
                                        UserName = server.Username,
                                        Password = server.Password.DecryptPassword() ,
                                        ClusterType = server.IsClustered.IsFailoverCluster() ? ClusterType.FailoverNode : server.IsClustered,
                                        ClusterParent = server.IsClustered.IsFailoverCluster() ? (Guid?)server.Id : null
                                    }
                            );
                        }
                    }
                }

                return nodes;
            }
            catch (Exception ex)
            {
                Logger.Error("Error when trying to initialize nodes list: {0}", ex.Message);

                // A failure mid-loop still returns the nodes added before it, so callers can get a
                // partial list rather than an empty one.
                return nodes;
            }
        }

        /// <summary>
        /// Deletes the group only if the store still has it, so calling this for an id that was
        /// never saved does nothing.
        /// </summary>
        private void DeleteNewGroup(Guid groupId)
        {
            var groupToDelete = Communication.Communication.Invoke.GetGroupById(groupId);
            if (groupToDelete != null)
            {
                Communication.Communication.Invoke.DeleteGroups(new List<MonitorGroup>{ groupToDelete });
            }
        }

        /// <summary>
        /// Chooses the group a server's nodes belong to. A null server, or one that is not AlwaysOn
        /// clustered and has no group id, gets the default group. A failover cluster gets its
        /// existing group by GroupId. Both lookups return null if nothing matches. Every other
        /// server gets a new, unsaved group, and createNewGroup tells the caller to persist it.
        /// </summary>
        private MonitorGroup AlwaysOnGroup(MonitorServer server, out bool createNewGroup)
        {
            // Cleared first so that every early return reports that no group was created.
            createNewGroup = false;
            var groups = Communication.Communication.Invoke.GetAllGroups();

            if (server == null || (server != null && !server.IsClustered.IsAlwaysOnClustered() && server.GroupId == Guid.Empty))
            {
                //default group
                return groups.FirstOrDefault(group => group.IsDefault);
            }

            // This check runs only after the default-group case, so a failover cluster reaches it
            // only if it is AlwaysOn clustered or already has a GroupId.
            if (server.IsClustered.IsFailoverCluster())
            {
                return groups.FirstOrDefault(group => group.Id == server.GroupId);
            }

            // An empty listener id is stored as a null AvailabilityGroupId rather than as
            // Guid.Empty.
            var listenerId = Communication.Communication.Invoke.GetAgId(server);
            var group = new MonitorGroup()
            {
                Id = Guid.NewGuid(),
                GroupId = server.GroupId,
                GroupName = server.UserEnteredServerFullName,
                Enabled = true,
                IsDefault = false,
                AvailabilityGroupId = listenerId == Guid.Empty ? (Guid?)null : listenerId
            };

            // Only this path sets the flag, because only this group lives only in memory so far.
            createNewGroup = true;
            return group;
            
        }

        /// <summary>
        /// Merges settings shared by the whole model with the node's own identity and credentials.
        /// The server reuses node.Id, so the node and the saved server keep the same id.
        /// </summary>
        private MonitorServer NodeToServer(ServiceViewModel model, ServiceNodeModel node, Guid groupId)
        {
            var server = new MonitorServer()
            {
                Id = node.Id,
                GroupId = groupId,
                AuthenticationType = (ServerAuthenticationType)model.AuthenticationType,
                Username = node.UserName,
                Password = node.Password.EncryptPassword(),
                IsClustered = node.ClusterType,
                ClusterParent = node.ClusterParent,
                ConnectionTimeout = model.ConnectionTimeout,
                ExecutionTimeout = model.ExecutionTimeout,
                Encrypted = model.EncryptedConnection,
            };

            // MachineName comes from the node, which got it from ResolveIp, not from the split
            // below. The machine part that SplitServerName returns is discarded.
            server.MachineName = node.MachineName;

            if (node.ClusterType == ClusterType.FailoverNode)
            {
                Logger.Info("Failover node name is {0}", node.ServerName);
                // FailoverNodeName keeps the full name. For "HOST\INST", FailoverNodeName stays
                // "HOST\INST" while ServerName becomes "INST".
                server.FailoverNodeName = node.ServerName;
            }

            string serverName = string.Empty;
            string machineName = string.Empty;
            SplitServerName(node.ServerName, out serverName, out machineName);
            server.ServerName = serverName;

            return server;
        }

        /// <summary>
        /// For "HOST\INST", machineName is "HOST" and serverName is "INST". If there is more than
        /// one backslash, only the first two parts are used, so "A\B\C" gives "A" and "B". A name
        /// without a backslash is the machine name itself, and the instance becomes ".".
        /// </summary>
        private void SplitServerName(string serverFullName, out string serverName, out string machineName)
        {
            if (serverFullName.Contains('\\'))
            {
                string[] split = serverFullName.Split(new char[] { '\\' });
                machineName = split[0];
                serverName = split[1];
            }
            else
            {
                machineName = serverFullName;
                // The literal "(local)" is replaced by the local machine's real name from the
                // remote side, so the record does not store the placeholder.
                if (serverFullName == "(local)")
                {
                    machineName = Communication.Communication.Invoke.GetLocalMachineName();
                }
                serverName = ".";
            }
        }

        /// <summary>
        /// Projects each machine to an id/name pair. Any error yields an empty list, not a partial
        /// one.
        /// </summary>
        public List<MonitorObject> GetAllMachines()
        {
            try
            {
                return Communication.Communication.Invoke.GetAllMachines().Select(i => new MonitorObject(i.Id, i.MachineName)).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all machines: {0}", ex.Message);
                return new List<MonitorObject>();
            }
        }

        /// <summary>
        /// Makes one extra GetServerFullName call per server. A stored password is decrypted only
        /// when non-empty, otherwise it is null. An error on any single server discards the whole
        /// list and returns an empty one.
        /// </summary>
        public List<Server> GetAllServers()
        {
            try
            {
                return Communication.Communication.Invoke.GetAllServers().Select(i => new Server
                {
                    Id = i.Id,
                    Name = i.Name,
                    MachineName = i.MachineName,
                    ServerFullName = Communication.Communication.Invoke.GetServerFullName(i),
                    Enabled = i.Enabled,
                    ParentId = i.ParentId,
                    GroupId = i.GroupId,
                    AuthenticationType = i.AuthenticationType,
                    Username = i.Username,
                    Password = !i.Password.IsNullOrEmpty() ? i.Password.DecryptPassword() : null,
                }).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all servers: {0}", ex.Message);
                return new List<Server>();
            }
        }

        /// <summary>
        /// Lists only enabled databases: system databases first, then the rest, each group sorted
        /// by DatabaseName. For enabled master, model, "b" and "a", the result is master, model, a,
        /// b. Returns null on any error, including an unknown server id.
        /// </summary>
        public DatabasesViewModel GetAllDatabasesForServer(Guid serverId)
        {
            try
            {
                var result = new DatabasesViewModel();

                var server = Communication.Communication.Invoke.GetServerById(serverId);
                List<MonitorDatabase> databases = Communication.Communication.Invoke.GetAllDatabasesForServer(server).Where(i => i.Enabled).ToList();
                List<MonitorDatabase> systemDatabases = databases.Where(p => p.IsSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                List<MonitorDatabase> notSystemDatabases = databases.Where(p => p.IsNotSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                // Concatenating two separately sorted lists keeps the system databases above the
                // user databases regardless of their names.
                var allDatabases = systemDatabases.Concat(notSystemDatabases).ToList();

                // DatabaseViews is a lazy Select over the materialized list, so the projection
                // runs each time it is enumerated.
                result.DatabaseViews = allDatabases.Select(x => new Database()
                {
                    Id = x.Id,
                    Name = x.Name,
                    IsSystemDatabase = x.IsSystemDatabase,
                });

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all databases for server: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same filtering, ordering and mapping as the per-server method, but across every server's
        /// databases in the store.
        /// </summary>
        public DatabasesViewModel GetAllDatabases()
        {
            try
            {
                var result = new DatabasesViewModel();

                var databases = Communication.Communication.Invoke.GetAllDatabases().Where(i => i.Enabled).ToList();
                var systemDatabases = databases.Where(p => p.IsSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                var notSystemDatabases = databases.Where(p => p.IsNotSystemDatabase).OrderBy(p => p.DatabaseName).ToList();
                var allDatabases = systemDatabases.Concat(notSystemDatabases).ToList();

                result.DatabaseViews = allDatabases.Select(x => new Database()
                {
                    Id = x.Id,
                    Name = x.Name,
                    IsSystemDatabase = x.IsSystemDatabase,
                });

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all databases for server: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty list without contacting any server when the server name is missing, or
        /// when SQL Server authentication lacks a user name or password. Exceptions are not caught
        /// here and reach the caller.
        /// </summary>
        public List<string> GetAzureDatabases(ServiceViewModel model)
        {
            List<string> databases = new List<string>();
            if (string.IsNullOrEmpty(model.ServerName))
            {
                return databases;
            }
            if (model.AuthenticationType == AuthenticationType.SqlServerAccount)
            {
                if (string.IsNullOrEmpty(model.UserName) || string.IsNullOrEmpty(model.Password))
                {
                    return databases;
                }
            }
            var monitorServer = CreateMonitorServerFromServiceModel(model);
            // Ordering by !IsSystemDatabase puts system databases first, since false sorts before
            // true. Names within each group are then sorted alphabetically, and only the names are
            // returned.
            return Communication.Communication.Invoke.GetNewDatabasesForServer(monitorServer).OrderBy(i => !i.IsSystemDatabase).ThenBy(i => i.Name).Select(i => i.Name).ToList();
        }

        /// <summary>
        /// Builds the detail view for one database from the parent server's detail readings and the
        /// last stored size measurements. Returns null if the id is unknown or any step throws.
        /// </summary>
        public DatabaseInfoViewModel GetDatabaseInfo(Guid id)
        {
            try
            {
                // The fixed en-US TextInfo gives title casing that does not depend on the host
                // culture, so a recovery model of "FULL" displays as "Full".
                var textInfo = new System.Globalization.CultureInfo("en-US", false).TextInfo;

                var database = Communication.Communication.Invoke.GetDatabaseById(id);
                if (database != null)
                {
                    var server = Communication.Communication.Invoke.GetServerById(database.ParentId);

                    var recoveryModel = Communication.Communication.Invoke.GetDatabaseDetails(server, database, MeasurementGuid.DbRecoveryModel);
                    // Convert.ToDateTime turns a null detail into DateTime.MinValue. DateCreated
                    // compares against that value's string to show NA instead.
                    var timeCreated =Convert.ToDateTime(Communication.Communication.Invoke.GetDatabaseDetails(server, database, MeasurementGuid.DbCreateDate), System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat).ToString();
                    var collation = Communication.Communication.Invoke.GetDatabaseDetails(server, database,MeasurementGuid.DbCollation);
                    var compatibilityLevel = Communication.Communication.Invoke.GetDatabaseDetails(server, database, MeasurementGuid.DbCompatibilityLevel);
                    var lastFullBackupRaw = Communication.Communication.Invoke.GetDatabaseDetails(server, database, MeasurementGuid.DbLastBackup);

                    string lastFullBackup = lastFullBackupRaw;
                    string databaseStatus;
                    if (lastFullBackupRaw.IsNullOrEmpty())
                    {
                        // An empty reading shows NA for Azure SQL Database servers and "Never" for
                        // others.
                        lastFullBackup = server.IsAzureSqlDatabase ? GuiStrings.NA : "Never";
                    }
                    else
                    {
                        // The raw value is a type code and a time joined by '$'. For "D$<time>"
                        // the result is the formatted time followed by " (Full)". An unknown code
                        // leaves the time with a trailing space, and a value without '$' is shown
                        // unchanged.
                        var s = lastFullBackupRaw.Split('$');
                        if (s.Count() >= 2)
                        {
                            var type = s[0];
                            var time = Convert.ToDateTime(s[1], System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat).ToString() + " ";

                            switch (type)
                            {
                                case "I":
                                    time += "(Differential)";
                                    break;
                                case "D":
                                    time += "(Full)";
                                    break;
                                case "L":
                                    time += "(Transaction log)";
                                    break;
                            }
                            lastFullBackup = time;
                        }
                    }

                    databaseStatus = database.GetDatabaseStatus();

                    // All three sizes are labelled with the total-size measurement's unit, rounded
                    // to whole numbers. A missing last value shows NA.
                    var totalSize = Communication.Communication.Invoke.GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.DbTotalSize);
                    var totalSizeMeasurement = Communication.Communication.Invoke.GetMeasurmentById(MeasurementGuid.DbTotalSize);
                    var dataSize = Communication.Communication.Invoke.GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.DbDataSize);
                    var logSize = Communication.Communication.Invoke.GetLastMeasuredValueForMeasurement(database.Id, MeasurementGuid.DbLogSize);

                    // A compatibility level of "0" is treated like a missing one. The health image
                    // and severity come from two calls to the same helper with the same status.
                    var databaseInfo = new DatabaseInfoViewModel()
                    {
                        DatabaseName = database.DatabaseName,
                        IsSystemDatabase = database.IsSystemDatabase,
                        DatabaseStatus = databaseStatus,
                        LastBackup = lastFullBackup,
                        RecoveryModel = recoveryModel != null ? textInfo.ToTitleCase(recoveryModel.ToLower()) : GuiStrings.NA,
                        DateCreated = timeCreated == DateTime.MinValue.ToString() ? GuiStrings.NA : timeCreated,
                        Collation = collation ?? GuiStrings.NA,
                        CompatibilityLevel = compatibilityLevel != null && compatibilityLevel != "0" ? compatibilityLevel : GuiStrings.NA,
                        Alerts = database.GetDatabaseAlertsCount(),
                        DatabaseAlertsSeverity = database.GetDatabaseHealthImageAndSeverity(databaseStatus).Item2,
                        DatabaseHealth = database.GetDatabaseHealthImageAndSeverity(databaseStatus).Item1,
                        DatabaseStatusData = GetDatabaseStatusData(database),
                        TotalDatabaseSize = totalSize != null ? totalSize.Value.RoundValue(0).ToString() + " " + totalSizeMeasurement.UnitOfMeasurement : GuiStrings.NA,
                        DatabaseSize = dataSize != null ? dataSize.Value.RoundValue(0).ToString() + " " + totalSizeMeasurement.UnitOfMeasurement : GuiStrings.NA,
                        LogSize = logSize != null ? logSize.Value.RoundValue(0).ToString() + " " + totalSizeMeasurement.UnitOfMeasurement : GuiStrings.NA
                    };

                    return databaseInfo;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting database info: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Counts today's status readings per status value for a pie chart, covering the server's
        /// local midnight up to the server's current time. Readings 0, 0, 1 give two slices with
        /// counts 2 and 1. Returns null, not an empty list, when there are no readings today.
        /// </summary>
        private List<PieChartData> GetDatabaseStatusData(MonitorDatabase database)
        {

            var serverTime = Communication.Communication.Invoke.GetCurrentServerDateTime();
            var databaseStatusValues = Communication.Communication.Invoke.GetMeasuredValuesByFilter(database.Id, MeasurementGuid.DbDatabaseStatus,
                new DateFilter(serverTime.Date, serverTime),false).ToList();
            if (!databaseStatusValues.Any())
            {
                return null;
            }

            var pieDataList = new List<PieChartData>();
            // Each distinct value is cast to the DatabaseStatus enum, and its description becomes
            // the slice name.
            foreach (var databaseStatusValue in databaseStatusValues.GroupBy(i => i.Value).ToList())
            {
                if (databaseStatusValue.Any())
                {
                    pieDataList.Add(new PieChartData()
                    {
                        Name = EnumHelper.GetEnumDescription((DatabaseStatus)(int)databaseStatusValue.Key),
                        Y = databaseStatusValue.Count()
                    });
                }
            }

            return pieDataList;
        }
    }
}
