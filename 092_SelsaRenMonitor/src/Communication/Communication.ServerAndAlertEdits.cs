/*
 * Edits monitored servers, alerts, measurement configs and service options by reading and writing
 * the shared MonitorCache.Cache and delegating to MonitorDataManager, the scheduler (m_schedular)
 * and ServiceOptions.Instance. Methods that change cached servers, machines, devices or configs
 * finish with one RefreshCache call carrying a Dirty flag that names what was touched. Exceptions
 * are caught in the public methods and turned into a HubActionResult or a false return, so callers
 * see a result code rather than a throw. RestoreDefaultConfiguration depends on a private helper
 * that walks a group tree, or takes one server, to collect the configs it resets.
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

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// The {0} placeholder takes a short verb phrase naming the failed action, e.g. "purge data
        /// from database" gives "...when trying to purge data from database. Please consult...".
        /// </summary>
        private const string GenericErrorMessage = "There was an unexpected error when trying to {0}. Please consult application log for details.";
        private const string TestAlertActionErrorMessage = "An error occurred while testing the alert action: {0}";

        /// <summary>
        /// Replaces the cached server with the passed one, then adjusts the deadlock event, copies
        /// credentials to the parent machine, and for NtAuth servers seeds devices and machine
        /// configs before refreshing the cache. In the shown code isEditAccount only suppresses the
        /// rescheduling log line.
        /// </summary>
        public HubActionResult ModifyServer(MonitorServer server, bool isEditAccount = false)
        {
            try
            {
                var oldServer = MonitorCache.Cache.Servers.GetById(server.Id);
                // An unknown id stops the edit before anything is written, and is returned as
                // NotFound rather than Error.
                if (oldServer == null)
                {
                    Logger.Error("Server not found :{0}", SharedHelpers.GetServerFullName(server));
                    Logger.Error("Server with id {0} not found in dictionary with specified keys: {1} and values {2}", server.Id, MonitorCache.Cache.Servers.Keys, MonitorCache.Cache.Servers.Values);
                    return new HubActionResult(HubActionResultCode.NotFound, string.Format("An error occured when updating server {0}.", SharedHelpers.GetServerFullName(server)));
                }

                // The parent machine is the first cached machine whose Id equals the server's
                // ParentId.
                var parentMachine = MonitorCache.Cache.Machines.Values.Where(machine => machine.Id == server.ParentId).FirstOrDefault();

                // The update happens before the deadlock event changes, so anything those calls
                // read from the cache sees the new server state.
                MonitorCache.Cache.Servers.Update(server);

                try
                {
                    // The second argument to Stop is true only for a disabled server whose
                    // deadlock stats are enabled, and to Start only for an enabled server with
                    // them enabled; e.g. a disabled server with stats enabled gives Stop true and
                    // Start false.
                    var statConfig = GetMonitorMeasurementConfig(server.Id, MeasurementGuid.DeadlockStats);

                    StopSelsaRenDeadlockEvent(server, !server.Enabled && statConfig.Enabled);
                    StartSelsaRenDeadlockEvent(server, server.Enabled && statConfig.Enabled);
                }
                catch (Exception exc)
                {
                    // This inner catch keeps an extended-event failure from aborting the rest of
                    // the edit; it is only logged.
                    Logger.Error(string.Format("Failed to alter SelsaRenDeadlock extended event on {0}: {1}", SharedHelpers.GetServerFullName(server), exc));
                }

                // When either credential differs, both are copied onto the parent machine so the
                // machine record carries the server's account.
                if (server.Username != parentMachine.Username || server.Password != parentMachine.Password)
                {
                    parentMachine.Username = server.Username;
                    parentMachine.Password = server.Password;
                    MonitorCache.Cache.Machines.Update(parentMachine);
                }

                if (!isEditAccount)
                    Logger.Info("Rescheduling all measurements for server {0} due to a change in its machine, server name or status.", server.Id);

                if (server.AuthenticationType == ServerAuthenticationType.NtAuth)
                {
                    Logger.Info("Query devices for machine");
                    var devices = MonitorCache.Cache.Devices.GetAllByParent(parentMachine.Id);
                    // Devices are queried from the machine only when the server is not a failover
                    // cluster and the cache holds no devices under that machine; existing devices
                    // are reused as they are.
                    if (!SharedHelpers.IsFailoverCluster(server.IsClustered) && devices.IsNullOrEmpty())
                    {
                        devices = SharedHelpers.QueryMachineDevice(parentMachine);
                        // Of the discovered volumes, only those whose name contains a colon start
                        // enabled; e.g. "C:\" is enabled and a volume name with no colon is not.
                        devices
                            .Where(d => d.DeviceType == MonitorDeviceType.Volume)
                            .Foreach(disk => disk.Enabled = disk.DeviceName.Contains(":"));
                        MonitorCache.Cache.Devices.InsertInto(devices);
                    }
                    Logger.Info("Adding machine configuration");
                    // The server's cluster type is passed only for failover clusters; anything
                    // else is sent as ClusterType.NoCluster.
                    var missingConfigForMachines = MonitorCache.Cache.GetMissingConfigForSource(parentMachine.Id, MeasurementType.Machine, true, false, SharedHelpers.IsFailoverCluster(server.IsClustered) ? server.IsClustered : ClusterType.NoCluster, devices, false, false);

                    // Whatever configs the cache reports as missing for the machine are added
                    // here.
                    MonitorCache.Cache.Configs.InsertInto(missingConfigForMachines);
                }

                // One refresh covers every cache area this method may have written: servers,
                // machines, devices and machine configs.
                RefreshCache(Dirty.SingleLocationMsSqlServersDownMachinesDevicesMachineConfigs);

                return new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                // Any other exception is logged in full and reported as Error, with the server id
                // in the message.
                return new HubActionResult(HubActionResultCode.Error, string.Format(GenericErrorMessage, string.Format("modify a server {0}", server.Id)));
            }
        }

        /// <summary>
        /// Purges via the data manager; a success with numberOfDays equal to 0 also resets the
        /// scheduler's alert counter. A false result and an exception both return the same Error
        /// message.
        /// </summary>
        public HubActionResult PurgeDataFromDatabase(int numberOfDays)
        {
            try
            {
                if (MonitorDataManager.QueryPurgeDataFromDatabase(numberOfDays))
                {
                    if (numberOfDays == 0)
                    {
                        m_schedular.ResetAlertCounter();
                    }
                    return new HubActionResult(HubActionResultCode.OK);
                }
                return new HubActionResult(HubActionResultCode.Error, string.Format(GenericErrorMessage, "purge data from database"));
            }
            catch (Exception)
            {
                return new HubActionResult(HubActionResultCode.Error, string.Format(GenericErrorMessage, "purge data from database"));
            }
            finally
            {
                // The finally block clears the first and last measured value caches on every path,
                // success, failure or exception.
                MonitorCache.Cache.LastMeasuredValue.Clear();
                MonitorCache.Cache.FirstMeasuredValue.Clear();
            }
        }


        public bool ResolveSelectedAlerts(MonitorAlert alert)
        {
            // Wraps one alert in a list and passes its own comment, resolve time, state (cast to
            // int) and user, with overwriteComment set to true.
            return ResolveSelectedAlerts(new List<MonitorAlert>() { alert }, alert.Comment, alert.TimeResolved, (int)alert.State, alert.UserResolved, true);
        }

        public bool ResolveSelectedAlerts(List<MonitorAlert> alerts, string comment, DateTimeOffset? timeResolved, int state, string user, bool overwriteComment = false)
        {
            try
            {
                // Exceptions become false and only their message is logged.
                return MonitorDataManager.ResolveSelectedAlerts(alerts, comment, timeResolved, state, user, overwriteComment);
            }
            catch (Exception exception)
            {
                Logger.Error("An exception occurred while resolving alerts: {0}", exception.Message);
                return false;
            }
        }
        public bool SaveComment(MonitorAlert alert)
        {
            // Single-alert overload; it forwards to the list version.
            return SaveComment(new List<MonitorAlert>() { alert });
        }

        public bool SaveComment(List<MonitorAlert> alerts)
        {
            try
            {
                return MonitorDataManager.SaveComment(alerts);
            }
            catch (Exception exception)
            {
                Logger.Error("An exception occurred while resolving alerts: {0}", exception.Message);
                return false;
            }
        }

        public bool MarkAlertAsRead(Guid alertId)
        {
            try
            {
                // Unlike the resolve and comment methods, this logs the whole exception, not just
                // its message.
                return MonitorDataManager.MarkAlertAsRead(alertId);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds each config found for the server or group from its measurement's defaults,
        /// keeping Id, SourceId, MeasurementId, Config and AlertOperator, forcing Enabled to true
        /// and clearing the action profile.
        /// </summary>
        public HubActionResult RestoreDefaultConfiguration(MonitorGroup group, MonitorServer server)
        {
            try
            {
                var configs = GetAllMonitorMeasurementConfigsByGroupOrServer(group, server);

                List<MonitorMeasurementConfig> toUpdate = new List<MonitorMeasurementConfig>();
                // Status measurements are excluded, so configs that belong to them find no match
                // below and are left unchanged.
                var measurments = MonitorCache.Cache.Measurments.Values.Where(x => x.Type != MeasurementType.Status).ToList();

                foreach (var config in configs)
                {
                    var measurment = measurments.FirstOrDefault(i => i.Id == config.MeasurementId);

                    if (measurment != null)
                    {
                        MonitorMeasurementConfig newConfig = new MonitorMeasurementConfig()
                        {
                            Id = config.Id,
                            SourceId = config.SourceId,
                            MeasurementId = config.MeasurementId,
                            Config = config.Config,
                            AlertOperator = config.AlertOperator,
                            AlertEnabled = measurment.AlertEnabled,
                            AlertThresholdCounter = measurment.AlertThresholdCounter,
                            AlertThresholdValueHigh = measurment.AlertThresholdValueHigh,
                            AlertThresholdValueLow = measurment.AlertThresholdValueLow,
                            AlertThresholdValueMedium = measurment.AlertThresholdValueMedium,
                            Period = measurment.DefaultPeriod,
                            Enabled = true,
                            AlertActionProfileId = null,
                            AlertUsingBaselines = measurment.AlertUsingBaselines
                        };

                        var record = MonitorCache.Cache.Configs.GetById(config.Id);

                        // Only configs whose rebuilt form differs from the cached record are
                        // queued, so an already-default config causes no write.
                        if (!record.Equals(newConfig))
                        {
                            toUpdate.Add(newConfig);
                        }
                    }
                }

                // The update can receive an empty list when nothing changed; Configs is refreshed
                // either way.
                MonitorCache.Cache.Configs.Update(toUpdate);

                RefreshCache(Dirty.Configs);

                Logger.Info("Alert measurement configs have been changed. Resetting the alert states and counters.");

                return new HubActionResult(HubActionResultCode.OK);
            }
            catch (Exception e)
            {
                Logger.Error("Error appeared while restoring metric configuration to default values: {0}", e.Message);
                // Failures, including ones rethrown by the collecting helper, come back as Error
                // carrying the exception message.
                return new HubActionResult(HubActionResultCode.Error, e.Message);
            }
        }

        /// <summary>
        /// A non-null server takes precedence over the group; with both null no source ids are
        /// gathered and the result is empty. For a group, the ids of the group and every descendant
        /// group are collected along with the source ids of all servers found under them.
        /// </summary>
        private IEnumerable<MonitorMeasurementConfig> GetAllMonitorMeasurementConfigsByGroupOrServer(MonitorGroup group, MonitorServer server)
        {
            try
            {
                List<Guid> sourceIds = new List<Guid>();
                List<MonitorServer> servers = new List<MonitorServer>();
                if (server != null)
                {
                    servers.Add(server);
                }
                else if (group != null)
                {
                    sourceIds.Add(group.Id);
                    servers.AddRange(GetAllChildGroupsAndServers(group, sourceIds));
                }

                foreach (var srv in servers)
                {
                    sourceIds.AddRange(GetAllServerSourceIds(srv));
                }

                var allConfigs = GetAllMonitorMeasurementConfigs().ToList();
                var measurements = GetAllSupportedMeasurements();
                List<MonitorMeasurementConfig> returnValue = new List<MonitorMeasurementConfig>();

                foreach (var sourceId in sourceIds)
                {
                    // The server parameter is reused here; for an id that is not a server, such as
                    // a group id, the lookup yields null and parentId becomes Guid.Empty.
                    server = MonitorCache.Cache.Servers.GetById(sourceId);
                    var parentId = server != null ? server.ParentId : Guid.Empty;
                    var nodes = SharedHelpers.GetAllClusterNodesByServer(sourceId);

                    // A config is kept if it belongs to the source itself, is a non-Config entry
                    // of the parent, is a Config entry of the parent for a Machine measurement, or
                    // is a Config Machine entry of a disabled cluster node. The same config can be
                    // added more than once when several source ids share a parent.
                    returnValue.AddRange(allConfigs.ToList()
                        .Where(i => i.SourceId == sourceId ||
                        (!i.Config && i.SourceId == parentId) ||
                        (i.Config && i.SourceId == parentId && measurements.Single(j => j.Id == i.MeasurementId).Type == MeasurementType.Machine) ||
                        (!nodes.IsNullOrEmpty() && i.Config && nodes.Any(j => !j.Enabled && j.Id == i.SourceId) && measurements.Single(j => j.Id == i.MeasurementId).Type == MeasurementType.Machine)).ToList());
                }
                return returnValue;
            }
            catch (Exception e)
            {
                Logger.Error("Problem with retrieving all measurement configs on server or group level and their children: {0}", e.Message);
                throw;
            }
        }

        /// <summary>
        /// Recursive depth-first walk: each child group's id is appended to the caller's sourceIds
        /// list, and the servers of the group and all its descendants are returned.
        /// </summary>
        private static List<MonitorServer> GetAllChildGroupsAndServers(MonitorGroup group, List<Guid> sourceIds)
        {
            List<MonitorServer> servers = new List<MonitorServer>();
            // A group with no AvailabilityGroupId owns the servers whose ParentId is the group;
            // otherwise it owns the servers whose replica id belongs to a replica of that
            // availability group.
            if (group.AvailabilityGroupId == null)
            {
                servers = MonitorCache.Cache.Servers.Values.Where(i => i.ParentId == group.Id).ToList();
            }
            else
            {
                var replicasIds = MonitorCache.Cache.AvailabilityReplicas.Values.Where(i => i.AvailabilityGroupId == group.AvailabilityGroupId).Select(i => i.Id);
                servers = MonitorCache.Cache.Servers.Values.Where(i => i.AvailabilityReplicaId.HasValue && replicasIds.Contains(i.AvailabilityReplicaId.Value)).ToList();
            }
            foreach (MonitorGroup g in MonitorCache.Cache.Groups.Values.Where(i => i.ParentId == group.Id).ToList())
            {
                sourceIds.Add(g.Id);
                servers.AddRange(GetAllChildGroupsAndServers(g, sourceIds));
            }
            return servers;
        }

        /// <summary>
        /// Collects the ids of a group, its servers and all descendant groups and servers, with the
        /// same server selection rule as GetAllChildGroupsAndServers. The recursive call appends to
        /// the same list it is given.
        /// </summary>
        public List<Guid> GetGroupsAndServersIds(MonitorGroup group, List<Guid> sourceIds)
        {
            List<MonitorServer> servers = new List<MonitorServer>();
            if (group.AvailabilityGroupId == null)
            {
                servers = MonitorCache.Cache.Servers.Values.Where(i => i.ParentId == group.Id).ToList();
            }
            else
            {
                var replicasIds = MonitorCache.Cache.AvailabilityReplicas.Values.Where(i => i.AvailabilityGroupId == group.AvailabilityGroupId).Select(i => i.Id);
                servers = MonitorCache.Cache.Servers.Values.Where(i => i.AvailabilityReplicaId.HasValue && replicasIds.Contains(i.AvailabilityReplicaId.Value)).ToList();
            }
            if (servers.Count != 0)
            {
                foreach (var srv in servers)
                {
                    sourceIds.Add(srv.Id);
                }
            }


            if (group != null)
            {
                sourceIds.Add(group.Id);
                foreach (MonitorGroup g in MonitorCache.Cache.Groups.Values.Where(i => i.ParentId == group.Id).ToList())
                {
                    sourceIds.Add(g.Id);
                    // servers keeps growing across child groups, so earlier ids are re-added on
                    // each pass; the Distinct at the end removes the repeats.
                    servers.AddRange(GetServersByGroupId(g.Id, false));

                    foreach (var srv in servers)
                    {
                        sourceIds.Add(srv.Id);
                    }
                    sourceIds.AddRange(GetGroupsAndServersIds(g, sourceIds));
                }
            }
            // The returned list is a new distinct copy; the list passed in still holds every id
            // appended, repeats included.
            return sourceIds = sourceIds.Distinct().ToList();
        }

        public void SetServiceOptionsValues(int amountOfDays, DateTime? dateOfLastPurging = null)
        {
            // A missing purge date defaults to the current local time.
            if (dateOfLastPurging == null)
                dateOfLastPurging = DateTime.Now;
            ServiceOptions.Instance.AmountOfDaysToPurgeAutomatic = amountOfDays;
            ServiceOptions.Instance.DateOfLastPurging = dateOfLastPurging.Value;
            // Save runs after both values are set, so they are persisted together.
            ServiceOptions.Instance.Save();
        }

        public void SetAlertOptions(bool forceCommentsOnResolve, bool generateReportOnResolve, Guid emailProfile)
        {
            ServiceOptions.Instance.ForceCommentsOnResolve = forceCommentsOnResolve;
            ServiceOptions.Instance.GenerateReportOnResolve = generateReportOnResolve;
            ServiceOptions.Instance.EmailProfileId = emailProfile;
            // The three alert options are assigned first and then persisted with a single Save
            // call.
            ServiceOptions.Instance.Save();
        }

        public HubActionResult TestAlertAction(MonitorAlertAction alertAction, string[] paramValues, Guid? sourceId = null)
        {
            try
            {
                string exceptionMessage;

                // The scheduler returns false and fills exceptionMessage when the test fails; that
                // message is wrapped in TestAlertActionErrorMessage.
                if (m_schedular.TestAlertAction(alertAction, out exceptionMessage, paramValues, sourceId))
                {
                    return new HubActionResult(HubActionResultCode.OK);
                }
                else
                {
                    return new HubActionResult(HubActionResultCode.NotFound, string.Format(TestAlertActionErrorMessage, exceptionMessage));
                }
            }
            catch (Exception ex)
            {
                // A thrown exception is reported with the same NotFound code and message format as
                // a failed test.
                return new HubActionResult(HubActionResultCode.NotFound, string.Format(TestAlertActionErrorMessage, ex.Message));
            }
        }
    }
}
