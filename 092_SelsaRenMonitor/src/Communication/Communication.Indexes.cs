using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Common;
using Dapper;
using System.Transactions;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        public string GetIndexDetails(MonitorIndex index, Guid measurementId)
        {
            try
            {
                MonitorDatabase db = MonitorCache.Cache.Databases.GetById(index.ParentId);
                MonitorServer sr = MonitorCache.Cache.Servers.GetById(db.ParentId);
                MonitorMeasurement measurment = MonitorCache.Cache.Measurments.GetById(measurementId);
                // Any failure, including a database or server missing from the cache, is logged
                // and returns null rather than throwing.
                return MonitorDataManager.QueryIndexDetails(sr, db, index, measurment);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Gets indexes for specified server, by size numbers taken from server settings page
        /// </summary>
        /// <param name="databases">IDs of databases to be queried</param>
        public IEnumerable<MonitorIndex> GetIndexesWithSpecifiedSizeForDatabases(IEnumerable<Guid> databases)
        {
            var result = new List<MonitorIndex>();

            try
            {
                // The server is taken from the first database only, so all IDs must belong to one
                // server. An empty list makes First throw, and missing index settings throw on
                // MinimumIndexSize; both are logged and return an empty list.
                var db = MonitorCache.Cache.Databases.GetById(databases.First());
                var serverId = db.ParentId;
                MonitorIndexSettings settings = MonitorCache.Cache.IndexSettings.Values.FirstOrDefault(i => i.ServerId == serverId);

                result = MonitorDataManager.GetIndexesWithSpecifiedUsedSpace(databases, settings.MinimumIndexSize).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to collect indexes: {0}.", ex.Message);
            }

            return result;
        }

        public bool HasIndexesForDatabases(IEnumerable<Guid> databases)
        {
            bool retVal = false;
            try
            {
                // Uses only the cache. True when at least one cached index belongs to a listed
                // database, enabled or not; failures yield false.
                int count = MonitorCache.Cache.Indexes.Values.Where(i => databases.Contains(i.ParentId)).ToList().Count;
                if (count > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to collect all indexes with configs: {0}.", ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Gets all enabled indexes for specified server
        /// (methid uses local cache rather then querying servers)
        /// </summary>
        /// <param name="databases">IDs of databases to be queried</param>
        public IEnumerable<MonitorIndex> GetAllIndexesWithConfigsForDatabases(IEnumerable<Guid> databases)
        {
            var result = new List<MonitorIndex>();

            try
            {
                // Disabled indexes are left out; a failure returns an empty list, not null.
                result = MonitorCache.Cache.Indexes.Values.Where(i => databases.Contains(i.ParentId) && i.Enabled).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to collect all indexes with configs: {0}.", ex.Message);
            }

            return result;
        }

        /// <summary>
        /// Gets existing indexes config from server
        /// (indexes are querried from servers and if desired updated on server data)
        /// </summary>
        /// <param name="serverId"></param>
        public IEnumerable<MonitorIndex> GetExistingIndexesForServer(Guid serverId, bool addMissing = false)
        {
            //create result
            var result = new List<MonitorIndex>();
            var sr = MonitorCache.Cache.Servers.GetById(serverId);
            var serverDatabases = GetExistingDatabasesForServer(sr, addMissing);

            // Null means there is no database config at all, which callers can tell apart from an
            // empty index list.
            if (serverDatabases == null)
            {
                //there is no database measurement config - so no index activations hence no indexes
                return null;
            }

            // Computed before the try so the catch block can still fall back to cached indexes.
            var enabledDatabaseIds = serverDatabases.Where(i => i.Enabled).Select(i => i.Id).ToList();

            try
            {
                if (addMissing)
                {
                    List<MonitorIndex> toAdd = new List<MonitorIndex>();
                    List<MonitorIndex> toDelete = new List<MonitorIndex>();
                    List<MonitorIndex> allIndexes = new List<MonitorIndex>();

                    //collect all existing DBs from local cache
                    var localDbs = MonitorCache.Cache.Databases.GetAllByParent(serverId).Where(i => i.Enabled).ToList();

                    //get all indexes from db side for all databases for that server
                    allIndexes = MonitorDataManager.QueryDatabaseIndexes(sr, localDbs).ToList();

                    // Only enabled cached databases are queried, and the existing set covers only
                    // those databases, so cached indexes of a database that was not queried are
                    // left alone. Matching uses the DatabaseId, TableId and IndexId triple.
                    allIndexes = MonitorDataManager.QueryIndexParentDatabases(serverDatabases, allIndexes).ToList();

                    //get all indexes from local side for all queried databases from that server
                    var existing = MonitorCache.Cache.Indexes.Values.Where(i => localDbs.Select(j => j.Id).Contains(i.ParentId)).ToList();

                    //get all indexes from that server that exist in server and not in local
                    toAdd = allIndexes.Where(i => !existing.Any(e => e.DatabaseId == i.DatabaseId
                        && e.TableId == i.TableId
                        && e.IndexId == i.IndexId)).ToList();

                    //get all indexes from that server that exist in db and not in server
                    toDelete = existing.Where(i => !allIndexes.Any(e => e.DatabaseId == i.DatabaseId
                        && e.TableId == i.TableId
                        && e.IndexId == i.IndexId)).ToList();

                    // Inserts and deletes commit together within a 15-minute limit. If anything
                    // throws before Complete, the scope rolls back and the catch returns the last
                    // saved cache.
                    using (var scope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 15, 0)))
                    {
                        if (toAdd.Count() > 0)
                        {
                            Logger.Info("Adding {0} index(es)", toAdd.Count());
                            // Newly found indexes are always stored enabled.
                            toAdd.ForEach(i => i.Enabled = true);
                            MonitorCache.Cache.Indexes.BulkInsert(toAdd);
                        }

                        if (toDelete.Count > 0)
                        {
                            //Configs should already be deleted with 'DeleteSource' call
                            Logger.Info("Removing {0} index(es)", toDelete.Count());
                            MonitorCache.Cache.Indexes.Delete(toDelete);
                            // Index rows are deleted first, then each index's source data, all
                            // inside the same scope.
                            toDelete.ToList().ForEach(i => DeleteSource(i.Id));
                        }
                        scope.Complete();
                    }
                    // The cache is refreshed only after the scope has been disposed, so the reload
                    // sees committed rows, and only when something changed.
                    if (toAdd.Count > 0 || toDelete.Count > 0)
                    {
                        Logger.Info("Index changes for the server: {0}", sr.Id);
                        RefreshCache(Dirty.Indexes | Dirty.Measurements | Dirty.Dashboards | Dirty.Configs);
                    }

                }

                //pull from local cache (last saved config).
                result = MonitorCache.Cache.Indexes.Values.Where(i => enabledDatabaseIds.Contains(i.ParentId)).ToList();
            }
            catch (Exception ex)
            {
                // Errors are never rethrown here; the caller still gets the last saved config.
                Logger.Error("An error ocurred while trying to collect all indexes from server {0}: {1}.", serverId, ex.Message);
                //pull from local cache (last saved config).
                result = MonitorCache.Cache.Indexes.Values.Where(i => enabledDatabaseIds.Contains(i.ParentId)).ToList();
            }
            return result;
        }

        /// <summary>
        /// Gets count of indexes that match criteria of minimum size for enabled databases of the server
        /// </summary>
        /// <param name="serverId">ID of the server whose databases are queried</param>
        /// <param name="minimumSize">minimum size of index to be counted</param>
        public int? GetIndexCountLargerThanSpecifiedSizeForServer(Guid serverId, double minimumSize)
        {
            try
            {
                var sr = MonitorCache.Cache.Servers.GetById(serverId);

                var localActiveDbs = MonitorCache.Cache.Databases.GetAllByParent(serverId).Where(i => i.Enabled).ToList();

                // Null signals failure and is distinct from a real count of 0.
                return MonitorDataManager.QueryIndexCountThatMatchCriteria(sr, localActiveDbs, minimumSize);
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to get number of indexes larger than {0}: {1}.", minimumSize, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Adds and enables all available and enables indexes for every parent database that is enabled
        /// </summary>
        /// <param name="serverId"></param>
        public HubActionResult AddAndEnableIndexesForServer(Guid serverId, double indexSize)
        {
            try
            {
                // The progress flag is set before syncing and cleared in finally on every path.
                // The sync runs outside the transaction below. A null sync result makes ToList
                // throw, which is reported as AnErrorOccurred.
                UpdateProgressDictionary(m_indexUpdateProgressDictionary, serverId, true);
                //update index config and collect all current indexes
                List<MonitorIndex> currentIndexes = GetExistingIndexesForServer(serverId, true).ToList();

                using (var scope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 15, 0)))
                {
                    List<MonitorMeasurementConfig> indexConfigForServer = GetIndexConfigsForServer(serverId);
                    // Configs are added only when the server has none at all; a partial set is not
                    // topped up.
                    if (indexConfigForServer == null || indexConfigForServer.Count() == 0)
                    {
                        Logger.Info("Adding database indexes configuration");

                        //add 'database indexes' measurments configs for all collected indexes, so they are also collected on the poll
                        List<MonitorMeasurementConfig> configsToAdd = new List<MonitorMeasurementConfig>();

                        // New configs are inserted disabled, with changeEnabled set.
                        configsToAdd.AddRange(
                            MonitorCache.Cache.GetMissingConfigForSource(
                                serverId
                                , MeasurementType.Indexes
                                , changeEnabled: true
                                , enabled: false
                                , appliesTo: SelsaRen.Monitor.Shared.CRD.Types.ClusterType.NoCluster));

                        MonitorCache.Cache.Configs.InsertInto(configsToAdd);
                    }

                    Logger.Info("Saving index settings");

                    // SaveIndexSettings rethrows on failure, so Complete is skipped and the config
                    // insert rolls back with it.
                    SaveIndexSettings(serverId, true, indexSize);

                    scope.Complete();
                }

                //refresh cache
                RefreshCache(Dirty.Indexes | Dirty.Measurements | Dirty.Dashboards | Dirty.Configs);

                Logger.Info("Index monitoring for server {0} is enabled", serverId);
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to collect all indexes from server {0}: {1}.", serverId, ex.Message);
                Logger.Exception(ex);
                return new HubActionResult(HubActionResultCode.AnErrorOccurred, ex.Message);
            }
            finally
            {
                UpdateProgressDictionary(m_indexUpdateProgressDictionary, serverId, false);
            }
        }

        /// <summary>
        /// Removes indexes and disables index monitoring
        /// </summary>
        /// <param name="serverId"></param>
        public HubActionResult RemoveAndDisableIndexesForServer(Guid serverId)
        {
            try
            {
                //disable index monitoring
                using (var scope = new TransactionScope())
                {
                    Logger.Info("Saving index settings");
                    // Only the settings flag changes here; index rows and configs stay. No size is
                    // passed, so the stored minimum size is kept.
                    SaveIndexSettings(serverId, false);

                    scope.Complete();
                }

                //refresh cache
                RefreshCache(Dirty.Indexes);

                Logger.Info("Index monitoring for server {0} is disabled", serverId);
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception ex)
            {
                Logger.Error("An error ocurred while trying to remove all indexes data from server {0}: {1}.", serverId, ex.Message);
                Logger.Exception(ex);
                return new HubActionResult(HubActionResultCode.AnErrorOccurred, ex.Message);
            }
        }

        /// <summary>
        /// Gets measurment configs for all index measurments for given server
        /// </summary>
        /// <param name="serverId"></param>
        private List<MonitorMeasurementConfig> GetIndexConfigsForServer(Guid serverId)
        {
            // This is a deferred query, so Contains below re-enumerates the index measurements for
            // each config.
            var indexMeasurementsIds = MonitorCache.Cache.Measurments.GetMeasurmentsByType(MeasurementType.Indexes).Select(i => i.Id);

            return MonitorCache.Cache.Configs.Values.Where(i => i.SourceId == serverId && indexMeasurementsIds.Contains(i.MeasurementId)).ToList();
        }

        /// <summary>
        /// Saves index setting, if index setting aren't already saved it creates the record
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="isIndexMonitoringEnabled"></param> 
        private void SaveIndexSettings(Guid serverId, bool isIndexMonitoringEnabled, double? indexSize = null)
        {
            try
            {
                // The new Guid is kept only when the server has no settings record yet.
                var inputIndexSettings = new MonitorIndexSettings()
                {
                    Id = Guid.NewGuid(),
                    ServerId = serverId,
                    IndexMonitoringEnabled = isIndexMonitoringEnabled
                };

                var existingIndexSettings = MonitorCache.Cache.IndexSettings.Values.FirstOrDefault(i => i.ServerId == serverId);

                if (existingIndexSettings != null)
                {
                    inputIndexSettings.Id = existingIndexSettings.Id;
                    // A null size keeps the stored minimum; a value such as 10 replaces it.
                    inputIndexSettings.MinimumIndexSize = indexSize == null ? existingIndexSettings.MinimumIndexSize : indexSize.Value;
                    MonitorCache.Cache.IndexSettings.Update(inputIndexSettings); //update index parameters
                }
                else
                {
                    // With no size given, a new record gets a minimum of 5.
                    inputIndexSettings.MinimumIndexSize = indexSize == null ? 5 : indexSize.Value;
                    MonitorCache.Cache.IndexSettings.InsertInto(inputIndexSettings); //add index parameters
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred during index setting saving: {0}", ex.Message);
                // Rethrown so an enclosing TransactionScope is not completed.
                throw;
            }
        }

        public MonitorIndexSettings GetIndexSettingsForServer(Guid serverId)
        {
            try
            {
                // Null both when the server has no settings and on failure.
                return MonitorCache.Cache.IndexSettings.Values.FirstOrDefault(i => i.ServerId == serverId);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        public double? GetIndexSize(Guid indexId)
        {
            try
            {
                var usedSpace = GetLastMeasuredValueForMeasurement(indexId, MeasurementGuid.UsedSpace);
                var unusedSpace = GetLastMeasuredValueForMeasurement(indexId, MeasurementGuid.UnusedSpace);
                // Size is used plus unused space, e.g. 3.5 + 0.5 = 4.0. It is null if either last
                // value is missing.
                return usedSpace?.Value != null && unusedSpace?.Value != null ? usedSpace.Value + unusedSpace.Value : null;
            }
            catch (Exception e)
            {
                Logger.Error("Error appears when getting index size for {0}: {1}", indexId, e.Message);
            }
            return null;
        }

    }
}
