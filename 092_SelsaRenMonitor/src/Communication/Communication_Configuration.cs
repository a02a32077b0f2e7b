/*
 * Restores wait types to their system defaults and reads wait types and users from the shared
 * monitor cache. Restoring rebuilds each default wait type, compares it with the cached copy,
 * writes back only the ones that differ, then refreshes the waits in the cache. Reading supported
 * wait types first fills in a missing server version by querying the server once, then filters by
 * that version. Failures are logged and turned into an error result, a broader fallback list or
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        #region WAIT TYPES LIST ACTIONS ##############################################################
        /// <summary>
        /// Restores the wait types defaults.
        /// </summary>
        public HubActionResult RestoreWaitTypesDefaults()
        {
            try
            {
                var systemDefaults = GetAllWaitTypes();
                var entitiesForUpdate = new List<MonitorWaitType>();

                foreach (var defaultWaitType in systemDefaults)
                {
                    // Excluded is the inverse of IsImportant, so after a restore every
                    // non-important wait type is hidden (IsImportant false gives Excluded true).
                    var updatedWaitType = new MonitorWaitType
                    {
                        Id = defaultWaitType.Id,
                        Description = defaultWaitType.Description, 
                        WaitCategoryId = defaultWaitType.WaitCategoryId, 
                        SupportedSQLServerVersion = defaultWaitType.SupportedSQLServerVersion, 
                        WaitTypeName = defaultWaitType.WaitTypeName, 
                        IsImportant = defaultWaitType.IsImportant,
                        Excluded = !defaultWaitType.IsImportant,
                    };

                    var cashedWaitType = MonitorCache.Cache.WaitTypes.GetById(defaultWaitType.Id);

                    // Unchanged wait types are skipped, so Update receives only differing entries,
                    // and an empty list when nothing changed.
                    if (!cashedWaitType.Equals(updatedWaitType))
                        entitiesForUpdate.Add(updatedWaitType);
                }

                MonitorCache.Cache.WaitTypes.Update(entitiesForUpdate);
                // The waits are refreshed only after the update, so the refresh sees the restored
                // values.
                this.RefreshCache(Dirty.Waits);

                Logger.Info("Wait types defaults have been restored.");
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("Error appeared while restoring wait types to default values: {0}", ex.Message);
                // Failures come back as an Error result carrying the message instead of being
                // thrown.
                return new HubActionResult(HubActionResultCode.Error, ex.Message);
            }
        }
        #endregion

        #region GET METHODS ##########################################################################
        /// <summary>
        /// Gets all supported wait types for given source.
        /// </summary>
        public IEnumerable<MonitorWaitType> GetAllSupportedWaitTypes(Guid sourceId)
        {
            try
            {
                var server = MonitorCache.Cache.Servers.GetById(sourceId);
                // The version is queried only when missing and stored in the cache, so later calls
                // skip opening a connection.
                if (server.ServerVersion == null)
                {
                    using (var conn = server.GetOpenServerConnection())
                    {
                        server.ServerVersion = MonitorDataManager.QueryServerVersion(conn);
                        MonitorCache.Cache.Servers.Update(server);
                    }
                }

                // A wait type with no version limit is always kept; otherwise it needs a limit at
                // or below the server's number, so a limit of 13 on server 12 is dropped.
                return MonitorCache.Cache.WaitTypes.Values.Where(i => !i.Excluded && (!i.SupportedSQLServerVersion.HasValue || i.SupportedSQLServerVersion.Value <= Convert.ToInt32(server.ServerVersionNumber)));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // The fallback drops the version check and returns every non-excluded wait type.
                return MonitorCache.Cache.WaitTypes.Values.Where(i=> !i.Excluded);
            }
        }
        /// <summary>
        ///  Gets all users.
        /// </summary>
        /// <param name="currentUserRole">Current user role</param>
        /// <param name="currentUserUsername">Current user username</param>
        public IEnumerable<MonitorUser> GetAllUsers(string currentUserRole = null, string currentUserUsername = null)
        {
            try
            {
                // A limited user sees only the entry matching their username; any other role,
                // including null, gets all users.
                return currentUserRole == UserRole.LimitedUser.ToString() ?
                    MonitorCache.Cache.Users.Values.Where(x => currentUserUsername == x.Username)
                    : MonitorCache.Cache.Users.Values;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all users from UserSettings hub: {0}", ex.Message);
                return null;
            }
        }
        #endregion
    }
}
