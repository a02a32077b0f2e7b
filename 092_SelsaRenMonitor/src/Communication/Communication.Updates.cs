/*
 * Applies edits from the hub to the monitor's stored entities: databases, devices, email and SMTP
 * settings, groups, maintenance periods, servers, availability groups and users. Each handler
 * writes through the MonitorCache.Cache collections, then calls RefreshCache with the Dirty flag
 * for the area it changed. Errors come back to the caller as a HubActionResult of Ok, Failed or
 * Error rather than as exceptions; UpdateServerVersion is the one public method here without its
 * own catch. Batch writes that must land together run inside a TransactionScope, and the cache
 * refresh runs only after that scope has been disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SelsaRen.Monitor.Shared;
using System.Transactions;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// Index data is gathered only for enabled databases, but every database passed in, enabled
        /// or not, is written. The database rows and their configs are saved in one transaction.
        /// </summary>
        public HubActionResult UpdateDatabases(Guid serverId, IEnumerable<MonitorDatabase> databases)
        {
            try
            {
                // The null checks elsewhere in this class show that GetById can return null for an
                // unknown id. If it does, reading server.Id below throws, and the catch turns that
                // into an Error result.
                MonitorServer server = MonitorCache.Cache.Servers.GetById(serverId);
                // Materialised once, so Count and the two index queries all work on the same list.
                var databasesToQuery = databases.Where(i => i.Enabled).ToList();
                var indexes = new List<MonitorIndex>();

                var indexSettings = GetIndexSettingsForServer(server.Id);

                // If there are no enabled databases, no index settings, or index monitoring is
                // turned off, indexes stays an empty list rather than null. UpdateDatabaseConfigs
                // still runs, but with no indexes.
                if (databasesToQuery.Count() > 0 && indexSettings != null && indexSettings.IndexMonitoringEnabled)
                {
                    Logger.Info("Querying database indexes");

                    indexes = MonitorDataManager.QueryDatabaseIndexes(server, databasesToQuery).ToList();

                    // The second query takes the first query's result and replaces it, so these
                    // two calls must keep this order.
                    indexes = MonitorDataManager.QueryIndexParentDatabases(databasesToQuery, indexes).ToList();
                }

                // Required joins an ambient transaction if there is one, or starts a new one. The
                // timeout is 15 minutes (0 hours, 15 minutes, 0 seconds), much longer than the
                // default used by the other handlers.
                using (var transaction =
                    new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 15, 0)))
                {
                    MonitorCache.Cache.Databases.Update(databases);
                    UpdateDatabaseConfigs(databases, indexes);

                    // Without Complete, disposing the scope rolls back both the database update
                    // and the config update.
                    transaction.Complete();
                }

                RefreshCache(Dirty.Databases);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                // Only the exception message is logged here, unlike
                // UpdateEmailProfilesAndSmtpSettings, which also logs the full exception.
                Logger.Error("Problem when trying to update databases: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "update databases"));
            }
        }

        /// <summary>
        /// Devices and their configs are saved together in one transaction using the default scope
        /// options. The machine lookup runs only after that transaction has committed.
        /// </summary>
        public HubActionResult UpdateDevices(Guid machineId, List<MonitorDevices> devices)
        {
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    MonitorCache.Cache.Devices.Update(devices);

                    UpdateDeviceConfigs(devices);

                    scope.Complete();
                }

                RefreshCache(Dirty.Devices);

                // First throws when no cached server has ParentId equal to machineId. The catch
                // then returns Failed with that message, even though the devices were already
                // committed.
                var machine = MonitorCache.Cache.Servers.Values
                    .First(i => i.ParentId == machineId);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem updating devices: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed, exception.Message);
            }
        }

        /// <summary>
        /// The steps run in a fixed order: upsert SMTP settings, upsert profiles, remove profiles,
        /// remove SMTP settings. So profile changes made in the same call are issued before any
        /// SMTP setting is checked for references.
        /// </summary>
        public HubActionResult UpdateEmailProfilesAndSmtpSettings(
            IEnumerable<MonitorEmailProfile> updatedEmailProfiles,
            IEnumerable<Guid> removedEmailProfiles, 
            IEnumerable<MonitorSmtpSettings> updatedSmtpSettings,
            IEnumerable<Guid> removedSmtpSettings)
        {
            HubActionResult result;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    // Upsert: an id the cache does not know is inserted, and a known id is
                    // updated. For example, a new setting whose GetById returns null goes to
                    // InsertInto.
                    foreach (var setting in updatedSmtpSettings)
                    {
                        if (MonitorCache.Cache.SMTPSettings.GetById(setting.Id) == null)
                        {
                            MonitorCache.Cache.SMTPSettings.InsertInto(setting);
                        }
                        else
                        {
                            MonitorCache.Cache.SMTPSettings.Update(setting);
                        }
                    }

                    foreach (var profile in updatedEmailProfiles)
                    {
                        if (MonitorCache.Cache.EmailProfiles.GetById(profile.Id) == null)
                        {
                            MonitorCache.Cache.EmailProfiles.InsertInto(profile);
                        }
                        else
                        {
                            MonitorCache.Cache.EmailProfiles.Update(profile);
                        }
                    }

                    // Ids with no cached profile are skipped without error.
                    foreach (var emailProfileId in removedEmailProfiles)
                    {
                        var emailProfile = MonitorCache.Cache.EmailProfiles.GetById(emailProfileId);

                        if (emailProfile != null)
                        {
                            // The inner ToList fixes the matching pairs before the Select clears
                            // EmailProfileId on each action. The outer ToList forces that Select
                            // to run now, so the cleared objects exist before Update receives
                            // them.
                            var alertActions = MonitorCache.Cache.AlertActions.Where(i => i.Value.EmailProfileId == emailProfileId).ToList().Select(i =>
                            {
                                i.Value.EmailProfileId = null;
                                return i.Value;
                            }).ToList();

                            MonitorCache.Cache.AlertActions.Update(alertActions);
                            // The alert actions are detached first, so no saved action still
                            // points at the profile being deleted.
                            MonitorCache.Cache.EmailProfiles.Delete(emailProfile);
                        }
                    }
                    foreach (var smtpId in removedSmtpSettings)
                    {

                        var smtpSetting = MonitorCache.Cache.SMTPSettings.GetById(smtpId);

                        if (smtpSetting != null)
                        {
                            // Returning from inside the using disposes the scope without Complete.
                            // Every write made earlier in this call is rolled back, RefreshCache
                            // is skipped, and Failed is returned.
                            if (MonitorCache.Cache.EmailProfiles.Values.Any(i => i.SmtpSettingsId == smtpId))
                            {
                                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed,
                                    "The selected SMTP provider could not be deleted because it is assigned to other email profiles");
                            }
                            else
                            {
                                MonitorCache.Cache.SMTPSettings.Delete(smtpSetting);
                            }
                        }
                    }

                    scope.Complete();
                }

                // Email and SMTP changes are refreshed under the Alerts area.
                RefreshCache(Dirty.Alerts);

                result = new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem updating email profile and smtp settings in EmailSettings service: {0}", exception.Message);
                Logger.Exception(exception);

                // The inner string.Format has no arguments, so it returns its text unchanged.
                result = new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", string.Format("update email profiles")));
            }

            return result;
        }

        public HubActionResult UpdateGroups(IEnumerable<MonitorGroup> groups)
        {
            try
            {
                // default group shouldn't be updated
                MonitorCache.Cache.Groups.Update(groups.Where(group => !group.IsDefault).ToList());

                // The refresh runs even when every group passed in was the default group and
                // nothing was written.
                RefreshCache(Dirty.Groups);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem when trying to update group: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "update group"));
            }
        }

        /// <summary>
        /// Only periods that already exist are updated; an unknown id returns Failed with the
        /// period's name. The catch returns Error without logging.
        /// </summary>
        public HubActionResult UpdateMaintenancePeriod(MonitorMaintenancePeriod maintenancePeriod)
        {
            try
            {
                if (MonitorCache.Cache.Maintanance.GetById(maintenancePeriod.Id) == null)
                {
                    return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed,
                       string.Format("Maintenance period {0} doesn't exists in the database.", maintenancePeriod.MaintenancePeriodName));
                }
                else
                {
                    MonitorCache.Cache.Maintanance.Update(maintenancePeriod);

                    // The log line reports SourceId as the server the period belongs to.
                    Logger.Info("Maintenance period {0} is updated for server {1}. {2}", maintenancePeriod.Id, maintenancePeriod.SourceId, maintenancePeriod.Description);

                    RefreshCache(Dirty.Maintenance);
                    return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
                }
            }
            catch (Exception)
            {
                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", 
                    string.Format("modify a maintenance period {0}", maintenancePeriod.MaintenancePeriodName)));
            }
        }

        public HubActionResult UpdateQueryName(Guid queryTextId, string queryName)
        {
            try
            {
                // The data manager's own result is returned unchanged; only thrown exceptions
                // become Failed, carrying the raw message.
                return MonitorDataManager.UpdateQueryName(queryTextId, queryName);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem UpdateQueryName: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed, exception.Message);
            }
        }

        public HubActionResult UpdateServer(MonitorServer server, bool isEditAccount = false)
        {
            try
            {
                // Connection and credential checks happen only when an account is being edited on
                // a non-clustered server. Clustered servers, and calls with isEditAccount false,
                // go straight to the update.
                if (isEditAccount && server.IsClustered == ClusterType.NoCluster)
                {
                    // Reachability is tested first, so an unreachable server reports the
                    // connection message and never reaches the credential test.
                    if (!server.CheckIfServerIsAvailable(true))
                    {
                        string errorMessage =
                            string.Format(
                                "Connection to the server {0} could not be established.\n" +
                                "The server does not exist or is not accessible or entered username or password is not correct",
                                SharedHelpers.GetServerFullName(server));

                        return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed, errorMessage);
                    }

                    // Credentials are tested only when the server uses a separate account; the
                    // stored password is decrypted just for this test.
                    if (server.IsUsingDifferentAccount() && !Impersonator.TestCredentials(server.GetUser(), server.GetDomain(), server.Password.DecryptPassword()))
                    {
                        return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed, "Credentials are not valid!");
                    }
                }
                MonitorCache.Cache.Servers.Update(server);

                // A single server edit refreshes the Groups area, the same flag UpdateServers
                // uses.
                RefreshCache(Dirty.Groups);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem when trying to manage SQL Server credentials: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Failed,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "manage SQL Server credentials"));
            }
        }

        /// <summary>
        /// Shared by UpdateServerVersion and ModifyAvailabilityGroup. Its error text says "update
        /// group" whichever caller triggered it.
        /// </summary>
        public HubActionResult UpdateServers(IEnumerable<MonitorServer> servers)
        {
            try
            {
                MonitorCache.Cache.Servers.Update(servers);

                RefreshCache(Dirty.Groups);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem when trying to update group: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "update group"));
            }
        }

        /// <summary>
        /// There is no catch here, so a failure to open the connection or read the version reaches
        /// the caller. The version is set on the passed object before it is saved, and the result
        /// of UpdateServers is discarded.
        /// </summary>
        public void UpdateServerVersion(MonitorServer server)
        {
            using (ServerConnection conn = SharedHelpers.GetOpenServerConnection(server))
            {
                server.ServerVersion = MonitorDataManager.QueryServerVersion(conn);
                UpdateServers(new List<MonitorServer>() { server });
            }
        }

        /// <summary>
        /// Maps the group to its availability group id, toggles the availability group and its
        /// replicas, then works out again whether each failover server or failover node should be
        /// enabled.
        /// </summary>
        public HubActionResult ModifyAvailabilityGroup(Guid groupId, bool enabled)
        {
            try
            {
                // If no group has this id, FirstOrDefault yields null, reading AvailabilityGroupId
                // throws, and the catch returns Error. A missing availability group fails the same
                // way at the Enabled assignment below.
                var agId = MonitorCache.Cache.Groups.Values.FirstOrDefault(x => x.Id == groupId).AvailabilityGroupId;

                var agGroup = MonitorCache.Cache.AvailabilityGroups.Values.FirstOrDefault(x => x.GroupId == agId);

                // Where is deferred, so these sequences are evaluated each time they are
                // enumerated, not at this line.
                var agReplicas = MonitorCache.Cache.AvailabilityReplicas.Values.Where(x => x.AvailabilityGroupId == agId);

                var agDatabases = MonitorCache.Cache.AvailabilityDatabases.Values.Where(x => x.AvailabilityGroupId == agId);

                // Matches both failover cluster instances and failover nodes. The query is
                // enumerated by Foreach and again by UpdateServers.
                var clusteredServers = MonitorCache.Cache.Servers.Values.Where(x => x.IsClustered == ClusterType.Failover
                            || x.IsClustered == ClusterType.FailoverNode);

                agGroup.Enabled = enabled;
                agReplicas.Foreach(x => x.Enabled = enabled);

                MonitorCache.Cache.AvailabilityGroups.Update(agGroup);
                MonitorCache.Cache.AvailabilityReplicas.Update(agReplicas);

                // The Groups refresh happens before the servers are checked against
                // GetAllEnabled(true).
                RefreshCache(Dirty.Groups);

                clusteredServers.Foreach(x =>
                {
                    // A server stays enabled only if at least one enabled replica has it as
                    // parent. For example, a node whose two replicas were both just disabled has a
                    // count of 0 and becomes disabled.
                    if (MonitorCache.Cache.AvailabilityReplicas.GetAllEnabled(true)
                    .Where(s => s.ParentId == x.Id).ToList().Count == 0)
                    {
                        x.Enabled = false;
                    }
                    else
                    {
                        x.Enabled = true;
                    }
                });

                // UpdateServers refreshes Groups a second time, and any non-Ok result from it is
                // passed back unchanged.
                var updateResult = UpdateServers(clusteredServers);

                if (updateResult.ResultCode != SelsaRen.Monitor.Shared.HubActionResultCode.Ok)
                {
                    return updateResult;
                }

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem when trying to update availability group: {0}", exception.Message);

                return new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", "update group"));
            }
        }

        /// <summary>
        /// All inserts, updates and deletions share one transaction. Because updates run before
        /// removals, an id that appears in both lists ends up deleted.
        /// </summary>
        public HubActionResult UpdateUsers(IEnumerable<MonitorUser> usersToUpdate, IEnumerable<Guid> usersToRemove)
        {
            HubActionResult result;
            try
            {
                using (TransactionScope scope = new TransactionScope())
                {
                    foreach (var user in usersToUpdate)
                    {
                        if (MonitorCache.Cache.Users.GetById(user.Id) == null)
                        {
                            MonitorCache.Cache.Users.InsertInto(user);
                        }
                        else
                        {
                            MonitorCache.Cache.Users.Update(user);
                        }
                    }
                    foreach (var userToRemove in usersToRemove)
                    {
                        var user = MonitorCache.Cache.Users.GetById(userToRemove);
                        // Ids with no cached user are skipped without error.
                        if (user != null) MonitorCache.Cache.Users.Delete(user);
                    }

                    scope.Complete();
                }
                // The People area is refreshed only after the transaction scope has been disposed.
                RefreshCache(Dirty.People);

                result = new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Ok);
            }
            catch (Exception exception)
            {
                Logger.Error("Problem occurred while adding new user: {0}", exception.Message);
                Logger.Exception(exception);

                result = new HubActionResult(SelsaRen.Monitor.Shared.HubActionResultCode.Error,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.", string.Format("add new user")));
            }

            return result;
        }

        /// <summary>
        /// Sets the in-progress flag for a server, adding the key on first use. An existing key is
        /// simply overwritten, so calling this twice for one server leaves a single entry holding
        /// the latest value.
        /// </summary>
        private void UpdateProgressDictionary(Dictionary<Guid, bool> progressDictionary, Guid serverId,
                                                     bool inProgress)
        {
            if (progressDictionary.ContainsKey(serverId))
            {
                progressDictionary[serverId] = inProgress;
            }
            else
            {
                progressDictionary.Add(serverId, inProgress);
            }
        }
    }
}
