/*
 * Checks the servers a user wants to monitor and gathers what is needed to add them.
 * CheckServerMachineAvailability tests that a server can be reached, checks the credentials, works
 * out its machine name and IP, and checks license activation. PrepareServers runs that check for
 * each server, finds cached machines and duplicate servers, reads the version, system databases
 * and wait types over a connection, and builds new machine, group, cluster node and device
 * records. Each added server gets one entry at the same index in every out list, with null where
 * nothing applies. The first server that fails ends the call, and entries already added for
 * earlier servers stay in the lists.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Communication {
    public partial class Communication {

        /// <summary>
        /// Returns Ok, Warning or Error. Both out values are set to empty first, so they are
        /// defined on every early return.
        /// </summary>
        public HubActionResult CheckServerMachineAvailability(MonitorServer server, out string machineName, out string ip)
        {
            // Only the part before the first comma is used, so "sql01,1433" gives "sql01".
            var sentUserEnteredServer = server.MachineName.Split(',').First();
            machineName = string.Empty;
            ip = string.Empty;

            // An empty password is turned into null, so later code only has to tell null apart
            // from a real password.
            server.Password = string.IsNullOrEmpty(server.Password) ? null : server.Password;
            server.FixDomainForLocalServer();

            // Failover cluster nodes skip the credential test and the activation check below.
            bool isClusterNode = server.IsClustered == ClusterType.FailoverNode;

            try
            {
                string resolvedIp;
                // Failover and FailoverNode servers skip the reachability check. Every other
                // cluster type must pass it before anything else runs.
                if (server.IsClustered != ClusterType.Failover && !isClusterNode &&
                    !SharedHelpers.CheckIfServerIsAvailable(server, true))
                {
                    string message = $"Connection to the server {SharedHelpers.GetServerFullName(server)} could not be established.\nThe server does not exist or is not accessible or entered username or password is not correct";
                    return new HubActionResult(HubActionResultCode.Error, message);
                }

                //Check impersonification
                if (!isClusterNode)
                {
                    if (server.IsUsingDifferentAccount())
                    {
                        //Testing impersonification
                        Logger.Info("Testing impersonification for {0}", server.UserEnteredServerFullName);
                        if (!Impersonator.TestCredentials(server.GetUser(), server.GetDomain(), server.Password.DecryptPassword()))
                        {
                            string message = "Credentials are not valid!";
                            return new HubActionResult(HubActionResultCode.Warning, message);
                        }
                    }
                }

                // For a failover node with a known node name, the entered value is used as the IP
                // unchanged and nothing is resolved.
                if (isClusterNode && !server.FailoverNodeName.IsNullOrEmpty())
                {
                    resolvedIp = sentUserEnteredServer;
                    machineName = server.FailoverNodeName;
                }
                else
                {
                    Logger.Info("Resolving machine name and ip");
                    IPAddress parsedAddress;
                    // An entered IP must resolve to a machine name, or the server is refused with
                    // a warning. An entered name is kept even when no IP resolves, which leaves
                    // resolvedIp null.
                    if (IPAddress.TryParse(sentUserEnteredServer, out parsedAddress))
                    {
                        resolvedIp = sentUserEnteredServer;
                        if (!ResolveMachineName(server, resolvedIp, out machineName))
                        {
                            return new HubActionResult(HubActionResultCode.Warning, "Server is not added. Machine name could not be resolved.");
                        }
                    }
                    else
                    {
                        machineName = sentUserEnteredServer;
                        ResolveIpAddress(server, machineName, out resolvedIp);
                    }
                }

                // The placeholder text is what gets stored in ip. Later cache lookups then compare
                // machine IPs against this text.
                ip = resolvedIp ?? "Unable to resolve ip";
                Logger.Info("Resolved machine name:{0} and ip:{1}", machineName, ip);

                if (!isClusterNode)
                {
                    bool isAzureServer = false;
                    bool isNewMachine = false;

                    // Only Azure SQL Database servers can skip activation. They do so when a
                    // cached machine matches the name case-insensitively and the IP exactly.
                    if (server.CloudType == ServerCloudType.AzureSqlDatabase)
                    {
                        isAzureServer = true;
                        string name = machineName;
                        string address = ip;
                        MonitorMachine machine =
                            MonitorCache.Cache.Machines.Values.FirstOrDefault(x =>
                                x.MachineName.ToLower() == name.ToLower() && x.IP == address);

                        isNewMachine = (machine == null);
                    }

                    //Azure servers on an already monitored machine need no new activation
                    if (isAzureServer && !isNewMachine)
                    {
                        return new HubActionResult(HubActionResultCode.Ok);
                    }

                    //if servers are not activated
                    if (!MonitorActivation.Instance.CheckActivation(!isAzureServer && !isNewMachine))
                    {
                        string message = "The maximum number of servers reached. Please upgrade your license.";
                        return new HubActionResult(HubActionResultCode.Warning, message);
                    }
                }

                //everything checks out
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                // The exception, its stack trace and any inner exception are logged. The caller
                // only receives a generic error.
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);
                if (ex.InnerException != null) Logger.Exception(ex.InnerException);
                return new HubActionResult(HubActionResultCode.Error, $"There was an unexpected error when trying to {"check server and machine availability"}. Please consult application log for details.");
            }
        }

        /// <summary>
        /// outWaitTypes is passed by ref and only appended to, so the caller must supply a list.
        /// Every other out list is created fresh here.
        /// </summary>
        public HubActionResult PrepareServers(List<MonitorServer> servers, bool shouldAddAlwaysOn, out List<MonitorServer> outServers, out List<IEnumerable<MonitorDatabase>> outDatabases, out List<List<MonitorIndex>> outSelectedIndexes, out List<MonitorMachine> outMachines, out List<MonitorGroup> outNewGroups, out List<MonitorServerClusterNodes> outServerNodes, out List<IEnumerable<MonitorDevices>> outDevices, ref List<string> outWaitTypes, out List<bool> areNewMachines )
        {
            outServers = new List<MonitorServer>();
            outDatabases = new List<IEnumerable<MonitorDatabase>>();
            outMachines = new List<MonitorMachine>();
            outNewGroups = new List<MonitorGroup>();
            outServerNodes = new List<MonitorServerClusterNodes>();
            outDevices = new List<IEnumerable<MonitorDevices>>();
            areNewMachines = new List<bool>();
            outSelectedIndexes = new List<List<MonitorIndex>>();

            try
            {
                foreach (MonitorServer server in servers)
                {
                    bool isClusterNode = server.IsClustered == ClusterType.FailoverNode;

                    //Check server and machine availability
                    string machineName;
                    string ip;

                    // The first server that is not Ok ends the whole batch and returns that
                    // server's result.
                    var result = CheckServerMachineAvailability(server, out machineName, out ip);
                    if (result.ResultCode != HubActionResultCode.Ok)
                    {
                        Logger.Info("Server/machine {0} is not available", server.Name);
                        return result;
                    }

                    // Find already monitored machine
                    MonitorMachine monitorMachine = MonitorCache.Cache.Machines.Values.FirstOrDefault(
                        x => x.MachineName.ToLower() == machineName.ToLower() && x.IP == ip);

                    MonitorGroup newGroup = null;
                    // A server on a machine that is already monitored is attached to that machine
                    // by ParentId.
                    if (monitorMachine != null)
                        server.ParentId = monitorMachine.Id;

                    Logger.Info("Checking for duplicates {0}:{1}:{2}", ip, machineName, server.ServerName);
                    string machineNameA = SharedHelpers.GetServerFullName(server);
                    string userLabelA = server.UserEnteredServerFullName;
                    // A duplicate is a cached server with the same full name. For a non-Azure
                    // server, the same user-entered label also counts. Both comparisons ignore
                    // case.
                    MonitorServer existingServer = MonitorCache.Cache.Servers.Values.FirstOrDefault(x => SharedHelpers.GetServerFullName(x).Equals(machineNameA, StringComparison.OrdinalIgnoreCase) ||
                                                                                                          (server.CloudType != ServerCloudType.AzureSqlDatabase &&
                                                                                                              x.UserEnteredServerFullName.Equals(userLabelA, StringComparison.OrdinalIgnoreCase)
                                                                                                        )  );
                    // This warning needs both a cached machine and a duplicate. A duplicate whose
                    // machine is not cached falls through to the else branch and is prepared
                    // again.
                    if (monitorMachine != null && existingServer != null && !shouldAddAlwaysOn)
                        return new HubActionResult(HubActionResultCode.Warning, " - Instance already exists!");

                    //If this availability group server is already added, it is only updated to a node
                    if (existingServer != null && shouldAddAlwaysOn)
                    {
                        // In AlwaysOn mode, an existing AlwaysOn server is turned into an
                        // availability group node and updated in the cache. Any other duplicate is
                        // skipped without a result. Either way, no out list gets an entry for this
                        // server.
                        if ((existingServer.IsClustered == ClusterType.AlwaysOn) && server.IsClustered == ClusterType.AvailabilityGroupNode)
                        {
                            //Update existing server to always on node
                            existingServer.IsClustered = ClusterType.AvailabilityGroupNode;
                            MonitorCache.Cache.Servers.Update(existingServer);
                        }
                    }
                    else
                    {

                        // First() throws if there is no default group or the given GroupId is
                        // unknown. The catch block then turns this into an Error result.
                        MonitorGroup defaultGroup = MonitorCache.Cache.Groups.Values.Where(x => x.IsDefault).First();
                        if (server.GroupId != Guid.Empty)
                            defaultGroup = MonitorCache.Cache.Groups.Values.Where(x => x.Id == server.GroupId).First();

                        IEnumerable <MonitorDatabase> databases = null;
                        IEnumerable<string> outServerWaitTypes = null;

                        string serverVersion = string.Empty;
                        string shortServerVersion = string.Empty;

                        // check that the server version is supported
                        string errorMessage;
                        // The supported-version check opens its own connection for every server,
                        // cluster nodes included, and closes it before any further query.
                        using (ServerConnection connectionAzure = SharedHelpers.OpenNewServerConnection(server, false))
                        {
                            errorMessage = MonitorDataManager.QuerySupportedVersion(connectionAzure, null);

                            if (!string.IsNullOrEmpty(errorMessage))
                            {
                                return HubActionResult.Error(errorMessage);
                            }
                        }

                            // Non-node servers open a second connection for the queries. Cluster
                            // nodes keep an empty version, null databases and no wait types.
                            if (!isClusterNode)
                        {
                            Logger.Info("OpenNewServerConnection .....");
                            using (ServerConnection connection = SharedHelpers.OpenNewServerConnection(server, false))
                            {
                                if (connection == null)
                                {
                                    errorMessage = $"Connection to the server {SharedHelpers.GetServerFullName(server)} could not be established.\nThe server does not exist or is not accessible or entered username or password is not correct";
                                    return new HubActionResult(HubActionResultCode.Warning, errorMessage);
                                }

                                Logger.Info("Query server version");
                                serverVersion = MonitorDataManager.QueryServerVersion(connection);
                                // "9.00.1399" gives "9." as its first two characters, which ends
                                // with "." and so yields "9". "15.0.2000.5" yields "15".
                                shortServerVersion = serverVersion.EndsWith(".0.") || serverVersion.Substring(0, 2).EndsWith(".") ? serverVersion.Substring(0, 1) : serverVersion.Substring(0, 2);

                                Logger.Info("Query system databases");
                                databases = MonitorDataManager.QuerySystemDatabases(connection, shortServerVersion);

                                if (server.IsAzureSqlDatabase)
                                {
                                    // For an Azure SQL Database, only its default database is
                                    // kept.
                                    databases = databases.Where(x => x.DatabaseName == server.DefaultDatabase);
                                }

                                Logger.Info("Get available databases");

                                Logger.Info("Query server wait types");
                                outServerWaitTypes = MonitorDataManager.QueryServerWaitTypes(connection);
                            }
                        }

                        // This default group is replaced by a per-machine group for Azure servers
                        // below.
                        server.GroupId = defaultGroup.Id;
                        server.ServerVersion = serverVersion;

                        bool isNewMachine = monitorMachine == null;
                        // areNewMachines gets an entry only for servers added in this branch, so
                        // it lines up with the other out lists.
                        areNewMachines.Add(isNewMachine);

                        IEnumerable<MonitorDevices> devices = new List<MonitorDevices>();
                        MonitorServerClusterNodes serverClusterNodes = null;
                        if (isNewMachine) //generate machine and add to list
                        {
                            Logger.Info("Creating machine");
                            // A new machine's name is stored in upper case. The machine is
                            // disabled when the server is a failover cluster.
                            monitorMachine = new MonitorMachine
                            {
                                Id = Guid.NewGuid(),
                                ParentId = defaultGroup.Id,
                                Enabled = (!server.IsClustered.IsFailoverCluster()),
                                MachineName = machineName.ToUpper(),
                                IP = ip,
                                Username = server.Username,
                                Password = server.Password
                            };

                            if (!server.IsClustered.IsFailoverCluster() && server.CloudType != ServerCloudType.AzureSqlDatabase)
                            {
                                Logger.Info("Query devices for machine");
                                devices = SharedHelpers.QueryMachineDevice(monitorMachine).ToList();

                                // A physical disk is enabled only if its name contains a colon, so
                                // "C:" is enabled and a name without a colon is disabled.
                                devices.Where(d => d.DeviceType == MonitorDeviceType.PhysicalDisk)
                                    .Foreach(disk => disk.Enabled = disk.DeviceName.Contains(":"));
                            }
                        }

                        if (server.CloudType == ServerCloudType.AzureSqlDatabase)
                        {
                            // Azure servers are grouped by machine name, matched
                            // case-insensitively. A missing group is created under the default
                            // group and only returned in outNewGroups, not written to the cache.
                            MonitorGroup group = MonitorCache.Cache.Groups.Values.FirstOrDefault(x => x.GroupName.ToLower() == machineName.ToLower());
                            if (group == null)
                            {
                                newGroup = new MonitorGroup
                                {
                                    Id = Guid.NewGuid(),
                                    GroupId = defaultGroup.Id,
                                    GroupName = machineName.ToUpper(),
                                    Enabled = true
                                };
                            }

                            server.GroupId = group == null ? newGroup.Id : group.Id;
                        }

                        //failover cluster: cluster node instance
                        if (server.IsClustered == ClusterType.FailoverNode)
                        {
                            // ClusterParent must have a value here. If it does not, .Value throws
                            // and the whole call returns an Error result.
                            serverClusterNodes = new MonitorServerClusterNodes
                            {
                                Id = Guid.NewGuid(),
                                MachineId = monitorMachine.Id,
                                ServerId = server.ClusterParent.Value
                            };
                        }

                        // These appends keep index i of every out list pointing at the same
                        // server.
                        outServers.Add(server);
                        outDatabases.Add(databases);
                        outMachines.Add(monitorMachine);
                        outNewGroups.Add(newGroup);
                        outServerNodes.Add(serverClusterNodes);
                        outDevices.Add(devices);

                        // Wait types from all servers go into the one shared list, with no
                        // duplicate removal.
                        if (!outServerWaitTypes.IsNullOrEmpty())
                        {
                            outWaitTypes.AddRange(outServerWaitTypes);
                        }
                    }
                }

                // Ok is returned once every server has been checked. That includes servers that
                // were skipped or only updated.
                return new HubActionResult (HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                Logger.Error(ex.StackTrace);
                if (ex.InnerException != null) Logger.Exception(ex.InnerException);
                return new HubActionResult (HubActionResultCode.Error, $"There was an unexpected error when trying to {"collect server details"}. Please consult application log for details.");
            }
        }

    }
}
