using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.PocoObjects;


namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        /// <summary>
        /// Searches the cached indexes by Id and returns null when none match.
        /// </summary>
        public MonitorIndex GetIndexById(Guid id)
        {
            return MonitorCache.Cache.Indexes.Values.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Returns the earliest measured query date for the server, or the current time if it has
        /// none.
        /// </summary>
        public DateTimeOffset GetFirstMeasuredQueryDateForServer(Guid serverId)
        {
            try
            {
                DateTimeOffset result = MonitorDataManager.QueryFirstMeasuredQueryDateForServer(serverId);
                // MinValue from the data manager means nothing has been measured yet, so the
                // current time is returned instead. MinValue is returned only when the query
                // fails, which lets callers tell "no data" apart from "error".
                if (result == DateTimeOffset.MinValue)
                    result = DateTimeOffset.Now;

                return result;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return DateTimeOffset.MinValue;
            }
        }

        /// <summary>
        /// Retrieves query plan XML based on the given id
        /// </summary>
        /// <param name="id">Query plan element id</param>
        public string GetQueryPlanXML(Guid id)
        {
            try
            {
                return MonitorDataManager.GetQueryPlanXML(id);
            }
            catch (Exception ex)
            {
                Logger.Error($"Problem retrieving all GetQueryPlanXML waits info: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Retrieves query plan XML from the server based on the given plan handle
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <param name="planhandle">plan handle</param>
        public string GetQueryPlanXMLFromServer(Guid serverId, string planhandle)
        {
            try
            {
                // If no cached server matches, server is null and it is still passed to the data
                // manager.
                var server = MonitorCache.Cache.Servers.Values.FirstOrDefault(x => x.Id == serverId);
                return MonitorDataManager.GetQueryPlanXML(server, planhandle);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving all GetQueryPlanXML waits info: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Retrieves all info about specific queries from server 
        /// </summary>
        /// <param name="server">Server object</param>
        /// <param name="numberOfQueries">Number of queries to be queried</param>
        /// <param name="showAllQueries">Show more than one instance of the same query?</param>        
        public IEnumerable<MonitorQueryValue> GetQueryInfo(MonitorServer server, MonitorDatabase database, int numberOfQueries ,bool showAllQueries)
        {                
            try
            {
                return MonitorDataManager.QueryAllQueriesForSpecificServer(server, database, numberOfQueries, showAllQueries);                
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving all query info: {0}", exc.Message);
                // Callers always get a non-null sequence, and it is empty on failure.
                return new List<MonitorQueryValue>();
            }
        }

        /// <summary>
        /// Retrieves all info about current active processes from server 
        /// </summary>  
        /// <param name="server">Server object</param>        
        public IEnumerable<MonitorActiveProcesses> GetActiveProcesses(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryAllActiveProcesses(server);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving all active processes: {0}", exc.Message);
                return new List<MonitorActiveProcesses>();
            }            
        }

        /// <summary>
        /// Retrieves all info about active expensive queries from server 
        /// </summary>     
        /// <param name="server">Server object</param>   
        public IEnumerable<MonitorActiveExpensiveQueries> GetActiveExpensiveQueries(MonitorServer server)
        {            
            try
            {
                return MonitorDataManager.QueryAllActiveExpensiveQueries(server);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving active expensive queries: {0}", exc.Message);
                return new List<MonitorActiveExpensiveQueries>();
            }            
        }

        /// <summary>
        /// Retrieves all info about resource waits from server 
        /// </summary>    
        /// <param name="server">Server object</param>
        public IEnumerable<MonitorResourceWaits> GetResourceWaits(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryResourceWaits(server);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving resource waits: {0}", exc.Message);
                return new List<MonitorResourceWaits>();
            }            
        }

        /// <summary>
        /// Retrieves all query infos for specified sql handle and timespan
        /// </summary>
        /// <returns>List of Query infos</returns>
        public List<MonitorQueryWaits> GetQueryWaits(byte[] sqlHandle, DateTimeOffset from, DateTimeOffset to)
        {            
            try
            {
                // The handle is matched together with the from–to window.
                return MonitorDataManager.QueryAllQueriesForSqlHandle(sqlHandle, from, to);
            }
            catch (Exception ex)
            {
                Logger.Error($"Problem retrieving query waits: {ex.Message}");
                return new List<MonitorQueryWaits>();
            }
        }

        /// <summary>
        /// Retrieves query id associated with the query specified by sql handle
        /// </summary>
        public Guid GetQueryIdByHandle(byte[] sqlHandle)
        {            
            try
            {
                return MonitorDataManager.GetQueryIdByHandle(sqlHandle);
            }
            catch (Exception ex)
            {
                Logger.Error($"Problem retrieving query id: {ex.Message}");
                // On failure a fresh random Guid is returned, not Guid.Empty, so it matches no
                // stored query. Callers cannot tell this apart from a real id.
                return Guid.NewGuid();
            }
        }

        /// <summary>
        /// Finds specific stored queries
        /// </summary>
        /// <param name="queryValues">Provide list with the following parameters: id(Optional), sqlText(MANDATORY), sqlQueryHash, sqlRowCount, sqlCreateDate</param>
        public List<MonitorQueryValue> FindStoredQueryWaits(List<MonitorQueryValue> queryValues)
        {                        
            // Per the summary, sqlText is mandatory on every item.
            try
            {
                return MonitorDataManager.FindStoredQueryWaits(queryValues);
            }
            catch (Exception exc)
            {
                Logger.Error($"Problem occured while checking the query: {exc.Message}");
                // On failure every input item gets Guid.Empty as its id and the same list is
                // returned. This changes the caller's objects in place.
                queryValues.ForEach(q => { q.Id = Guid.Empty; });
                return queryValues;
            }
        }

        /// <summary>
        /// Retrieves all wait query text from the database
        /// </summary>  
        /// <param name="id">Query id</param>  
        /// <param name="start">Start of fragment</param>  
        /// <param name="end">End of fragment</param>        
        public MonitorQueryText GetQueryText(Guid id, int start, int end)
        {           
            try
            {
                // start and end mark the fragment of the query text to return.
                return MonitorDataManager.GetQueryText(id, start, end);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving all query text: {0}", exc.Message);
                // On failure an empty MonitorQueryText is returned rather than null.
                return new MonitorQueryText();
            }
        }

        public MonitorQueryWaits GetQueryBySPID(MonitorServer server, int spid, DateTimeOffset start, DateTimeOffset end)
        {
            try
            {
                // Null on failure. A query that found nothing may also come back as null.
                return MonitorDataManager.QueryBySPID(server, spid, start, end);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem GetQueryBySPID: {0}", exc.Message);

                return null;
            }
        }

        /// <summary>
        /// Includes a specific wait query from the querying database
        /// </summary>      
        /// <param name="queries">List of query instances to be included</param> 
        public HubActionResult IncludeQuery(IEnumerable<MonitorQueryText> queries)
        {
            try
            {
                // Queries are updated one at a time. If one fails, the ones before it stay
                // included and the rest are skipped, yet an error result is returned for the whole
                // batch.
                foreach (var query in queries)
                {
                    MonitorDataManager.UpdateQuery(query, true);
                }
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem IncludeQuery: {0}", exc.Message);
                // A failure reports Unknown with the exception message, while ExcludeQuery reports
                // Invalid.
                return new HubActionResult(HubActionResultCode.Unknown, exc.Message);
            }
            finally
            {
                // The cache is refreshed whether the update succeeded or not, so it matches
                // whatever part of the change reached the database.
                RefreshCache();
            }
        }

        /// <summary>
        /// Excludes a specific wait query from the querying database
        /// </summary>     
        /// <param name="queryText">Query to be excluded</param> 
        public HubActionResult ExcludeQuery(MonitorQueryText queryText)
        {
            try
            {
                // false marks the query as excluded, and true in IncludeQuery marks it as
                // included.
                MonitorDataManager.UpdateQuery(queryText, false);
                return new HubActionResult(HubActionResultCode.Ok);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem ExcludeQuery : {0}", exc.Message);
                return new HubActionResult(HubActionResultCode.Invalid, exc.Message);
            }
            finally
            {
                // The cache is refreshed on every outcome, the same as in IncludeQuery.
                RefreshCache();
            }
        }

        /// <summary>
        /// Retrieves list of excluded queries for provided server
        /// </summary>        
        /// <param name="m_serverId">Server id</param>
        public IEnumerable<MonitorQueryText> GetExcludedQueries(Guid m_serverId)
        {
            try
            {
                // Errors are logged and fall through to the empty list returned below.
                return MonitorDataManager.GetExcludedQueries(m_serverId);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving excluded queries: {0}", exc.Message);
            }
            return new List<MonitorQueryText>();
        }

        /// <summary>
        /// Resolves wait resource
        /// </summary>        
        /// <param name="server">server to query</param> 
        /// <param name="waitResource">wait resource to resolve</param> 
        public string ResolveWaitResource(MonitorServer server, string waitResource)
        {
            try
            {
                return MonitorDataManager.ResolveWaitResource(server, waitResource);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving all query waits info: {0}", exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Retrieves query settings for current source (server)
        /// </summary>
        /// <param name="sourceId">Source (server) id</param>      
        public MonitorMeasurementConfig GetQuerySettingsForSource(Guid sourceId)
        {
            try
            {
                // Only the config for the QueryWaitStats measurement counts as the query settings.
                // Null means the source has none.
                return MonitorCache.Cache.Configs.Values.FirstOrDefault(i => i.SourceId == sourceId && i.MeasurementId == MeasurementGuid.QueryWaitStats);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return null;
            }
        }

        /// <summary>
        /// Gets MonitorQueryLookupInfo value row by Id
        /// </summary>
        public MonitorQueryLookupInfo GetMonitorQueryLookupInfo(Guid id)
        {
            try
            {
                // Errors are logged and fall through to the null returned below.
                return MonitorDataManager.GetMonitorQueryLookupInfo(id);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem with retrieving MonitorQueryLookupInfo by id: {0}", exc.Message);
            }
            return null;
        }

        /// <summary>
        /// Gets MonitorQueryWaits values from server
        /// </summary>
        public IEnumerable<MonitorQueryWaits> GetQueryWaits(MonitorServer server, DateTimeOffset from, DateTimeOffset to, int option)
        {
            return GetQueryWaits(server, from, to, option, false);
        }

        public IEnumerable<MonitorQueryWaits> GetQueryWaits(MonitorServer server, DateTimeOffset from, DateTimeOffset to, int option, bool cumulative)
        {
            try
            {
                // option and cumulative are passed on as they are, and their meaning is set by the
                // data manager.
                return MonitorDataManager.QueryAllWaitsQueriesForSpecificServer(server, from, to, option, cumulative);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving all query waits info: {0}", exc.Message);
                return new List<MonitorQueryWaits>();
            }
        }

        /// <summary>
        /// Gets MonitorQueryWaits value from database
        /// </summary>
        public IEnumerable<MonitorQueryWaits> GetQueryWaitsSingleHistory(MonitorQueryWaits query, DateTimeOffset @from, DateTimeOffset to)
        {            
                try
                {
                    return MonitorDataManager.QueryWaitHistory(query, from, to);
                }
                catch (Exception exc)
                {
                    Logger.Error("Problem retrieving GetQueryWaitsSingleHistory : {0}", exc.Message);
                    return new List<MonitorQueryWaits>();
                }
        }

        /// <summary>
        /// Gets TOP 10 queries based on group id
        /// </summary>
        /// <param name="groupId">Group id</param>        
        public IEnumerable<MonitorQueryWaits> GetTop10QueriesDataForGroup(Guid groupId)
        {
            try
            {
                return MonitorDataManager.GetTop10QueriesDataForGroup(groupId);
            }
            catch (Exception exc)
            {
                Logger.Error("Problem retrieving GetTop10QueriesDataForGroup : {0}", exc.Message);
                return new List<MonitorQueryWaits>();
            }
        }

        /// <summary>
        /// Gets list of MonitorQueryWaits root query blockers
        /// </summary>
        public List<MonitorQueryWaits> GetBlockingChains(MonitorServer server, DateTimeOffset dateFrom, DateTimeOffset dateTo)
        {
            try
            {
                // The result is materialized inside the try, so errors raised during deferred
                // enumeration are also caught here.
                return MonitorDataManager.GetBlockingChains(server, dateFrom, dateTo).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorQueryWaits>();
            }
        }

        /// <summary>
        /// Gets list of MonitorQueryWaits root query blockers by blocked query id
        /// </summary>
        public List<MonitorQueryWaits> GetBlockingChainsByQuery(Guid serverId, Guid queryWaitsId)
        {
            try
            {
                // The result is materialized inside the try here too, so errors raised while
                // enumerating are logged and give an empty list.
                return MonitorDataManager.GetBlockingChainsByQuery(serverId, queryWaitsId).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorQueryWaits>();
            }
        }

        /// <summary>
        /// Gets first and last measured date for server
        /// </summary>
        public Tuple<DateTimeOffset, DateTimeOffset> GetFirstAndLastMeasuredDateForServer(Guid serverId)
        {
            try
            {
                return MonitorDataManager.QueryFirstAndLastMeasuredDateForServer(serverId);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets first and last measured date for group
        /// </summary>
        public Tuple<DateTimeOffset, DateTimeOffset> GetFirstAndLastMeasuredDateForGroup(Guid? groupId = null)
        {
            try
            {
                List<Guid> sources;
                // An id that matches a server is treated as a single source. Otherwise a set id is
                // treated as a group and expands to its servers. No id at all means every server.
                if (groupId.HasValue && GetServerById(groupId.Value) != null)
                    sources = new List<Guid> { groupId.Value };
                else if (groupId.HasValue)
                    sources = GetServersByGroupId(groupId.Value).Select(i => i.Id).ToList();
                else sources = GetAllServers().Select(i => i.Id).ToList();

                // When the group has no servers, an empty list is passed on; what it returns for
                // that is up to the data manager.
                return MonitorDataManager.QueryFirstAndLastMeasuredDateForGroup(sources);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets last measured value for source and measurement
        /// </summary>
        /// <param name="sourceId">Source id</param>
        /// <param name="measurementId">Measurement id</param>        
        public MonitorMeasuredValue GetLastMeasuredValueForMeasurement(Guid sourceId, Guid measurementId)
        {
            try
            {
                // The cache is read first, and the database is queried only on a miss.
                var lastValue = MonitorCache.Cache.GetLastMeasuredValue(sourceId, measurementId);
                if (lastValue == null)
                {
                    lastValue = MonitorDataManager.QueryLastMeasuredValueForMeasurement(sourceId, measurementId);
                    // The fetched value is cached so later calls skip the query. A null result
                    // from the query is still wrapped in a list and handed to the cache.
                    MonitorCache.Cache.AddOrUpdateLastMeasuredValue(new List<MonitorMeasuredValue> { lastValue });
                }

                return lastValue;
            }
            catch (Exception e)
            {
                Logger.Error("Error while quering last measured value for measurement id {0}, source id {1}: {2}", measurementId, sourceId, e.Message);
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets measured value for specific id
        /// </summary>        
        public MonitorMeasuredValue GetMeasuredValueById(DateTimeOffset time, Guid sourceId, Guid measurementId, Guid id)
        {
            try
            {
                return MonitorDataManager.QueryMeasuredValueById(time, sourceId, measurementId, id);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets measured values for Source, Measurement Time filter with different period
        /// </summary>
        public IEnumerable<MonitorMeasuredValue> GetMeasuredValuesByFilter(Guid sourceId, Guid measurementId, DateFilter filter, bool IsAlertChart = false)
        {
            try
            {
                return MonitorDataManager.QueryMeasuredValuesByFilter(sourceId, measurementId, filter, IsAlertChart);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Null on failure, so callers must check for it before enumerating.
                return null;
            }
        }

        /// <summary>
        /// Gets waitstats measured values for Source, Measurement Time filter and list of waittype ids with different period
        /// </summary>
        /// <param name="sourceId">Source id</param>
        /// <param name="waitTypeIds">Measurement waittype id</param>        
        /// <param name="filter">Time filter</param>
        public IEnumerable<MonitorMeasuredValue> GetWaitStatsMeasuredValuesByFilter(Guid sourceId, List<Guid> waitTypeIds, DateFilter filter)
        {
            try
            {
                return MonitorDataManager.QueryWaitStatsMeasuredValuesByFilter(sourceId, waitTypeIds, filter);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // Null on failure, so callers must check for it before enumerating.
                return null;
            }
        }

        /// <summary>
        /// Gets system availability measured values for failover, Measurement Time filter with different period
        /// </summary>          
        public IEnumerable<MonitorMeasuredValue> GetSystemAvailabilityMeasuredValuesForFailover(Guid sourceId, DateFilter filter)
        {
            try
            {
                // These node ids are enumerated again for each config checked by Contains, because
                // the sequence is never materialized.
                var failoverNodeIds = SharedHelpers.GetAllClusterNodesByServer(sourceId).Select(i => i.Id);

                // Min throws InvalidOperationException when no config matches any cluster node.
                // The catch then logs the error and returns null instead of a list.
                var period = MonitorCache.Cache.Configs.Values.Where(i => failoverNodeIds.Contains(i.SourceId)).Min(i => i.Period);

                // The shortest period among the node configs is passed on as an int, so any
                // fractional part of Period is cut off. For example, 2.7 becomes 2.
                return MonitorDataManager.QuerySystemAvailabilityMeasuredValuesForFailover(sourceId, filter, (int)period);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Retrieves all info about waiting taks from server 
        /// </summary> 
        /// <param name="server">Server object</param>   
        public MonitorMeasuredValue GetWaitingTasks(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryWaitingTasks(server);
            }
            catch (Exception exc)
            {
                Logger.Error($"Problem retrieving waiting tasks query: {exc.Message}");
                // On failure a default MonitorMeasuredValue is returned rather than null, so
                // callers get an empty object.
                return new MonitorMeasuredValue();
            }            
        }

        /// <summary>
        /// Retrieves all info about database io from server 
        /// </summary>   
        /// <param name="server">Server object</param>
        public MonitorMeasuredValue GetDatabaseIOData(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryDatabaseIO(server);
            }
            catch (Exception exc)
            {
                Logger.Error($"Problem retrieving database I/O query: {exc.Message}");
                // On failure a default value is returned rather than null.
                return new MonitorMeasuredValue();
            }           
        }

        /// <summary>
        /// Retrieves all info about batch requests from server 
        /// </summary> 
        /// <param name="server">Server object</param>       
        public MonitorMeasuredValue GetBatchRequests(MonitorServer server)
        {
            try
            {
                return MonitorDataManager.QueryBatchRequests(server);
            }
            catch (Exception exc)
            {
                Logger.Error($"Problem retrieving batch requests query: {exc.Message}");
                // On failure a default value is returned rather than null.
                return new MonitorMeasuredValue();
            }            
        }

        /// <summary>
        /// Gets alerts by server and measurement type
        /// </summary>
        /// <param name="serverId">Server id</param>
        /// <param name="type">Measurement type</param>        
        public IEnumerable<MonitorAlert> GetServerAlertsByType(Guid serverId, MeasurementType type)
        {
            try
            {
                return MonitorDataManager.GetServerAlertsByType(serverId, type);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return new List<MonitorAlert>();
            }
        }

        /// <summary>
        /// Gets alerts for sources and measurements
        /// </summary>
        public IEnumerable<MonitorAlert> GetAlertsForConfigs(IEnumerable<MonitorMeasurementConfig> configs)
        {
            try
            {
                // Sources and measurements are de-duplicated on their own. Alerts come back for
                // every source and measurement pair, including pairs that no single config held.
                var sources = configs.Select(i => i.SourceId).Distinct().ToList();
                // configs is enumerated twice, so a lazy sequence is evaluated twice.
                var measurements = configs.Select(i => i.MeasurementId).Distinct().ToList();
                return MonitorDataManager.GetAlertsForSourcesAndMeasurements(sources, measurements);
            }
            catch (Exception e)
            {
                // Errors here return null rather than an empty list, unlike GetServerAlertsByType.
                Logger.Error("Error collecting alerts by configs {0}", e.Message);
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets alerts for server and measurements
        /// </summary>
        public IEnumerable<MonitorAlert> GetAlertsForGroupOrServerMeasurements(MonitorGroup group, MonitorServer server, List<Guid> metricIds)
        {
            try
            {
                var configs = GetAllMonitorMeasurementConfigsByGroupOrServer(group, server);
                // Only the sources come from the configs. The measurements come straight from
                // metricIds.
                var sources = configs.Select(i => i.SourceId).Distinct().ToList();
                return MonitorDataManager.GetAlertsForSourcesAndMeasurements(sources, metricIds);
            }
            catch (Exception e)
            {
                Logger.Error("Error collecting alerts by measurements and server/group {0}", e.Message);
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets alert by alert id
        /// </summary>
        /// <param name="alertId">Alert id</param>                
        public MonitorAlert GetAlertById(Guid alertId)
        {
            try
            {
                return MonitorDataManager.GetAlertById(alertId);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        /// <summary>
        /// Gets all alerts for servers of group or availability group
        /// </summary>
        /// <param name="group">Group or availability group</param>
        public IEnumerable<MonitorAlert> GetAllGroupAlertsSingle(MonitorGroup group)
        {
            try
            {
                IEnumerable<MonitorServer> replicas;

                // A plain group takes its servers straight from the cache by GroupId. An
                // availability group takes them from the replicas of that availability group, each
                // replica's ParentId giving the server id.
                if (group.AvailabilityGroupId == null)
                    replicas = MonitorCache.Cache.Servers.Values.Where(i => i.GroupId == group.Id)
                        .ToList();
                else
                {
                    // This query is lazy and runs again for every server tested by Contains below.
                    // The ToList that follows makes sure that happens once, while building
                    // replicas.
                    IEnumerable<Guid> replicasIds = MonitorCache.Cache.AvailabilityReplicas.Values
                        .Where(i => i.AvailabilityGroupId == group.AvailabilityGroupId)
                        .Select(i => i.ParentId);
                    replicas = MonitorCache.Cache.Servers.Values.Where(i => replicasIds.Contains(i.Id))
                        .ToList();
                }

                var sourceIds = new List<Guid>();
                // One server can yield several source ids, so sourceIds may hold more entries than
                // there are replicas.
                foreach (var server in replicas)
                    sourceIds.AddRange(GetAllServerSourceIds(server));

                // Source ids are joined into one literal list of the form ('a', 'b'), so each Guid
                // renders as its 36-character string in quotes. An empty list would give "('')",
                // so the call is skipped and an empty list is returned instead.
                return sourceIds.Count > 0
                           ? MonitorDataManager.GetAllServerAlertsSingle("('" + string.Join("', '", sourceIds.ToArray()) + "')")
                           : new List<MonitorAlert>();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlert>();
            }
        }
    }
}
