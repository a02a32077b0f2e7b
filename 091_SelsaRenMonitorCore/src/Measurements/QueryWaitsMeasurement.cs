/*
 * Tracks SQL Server queries that are waiting, across polls, and reports each one once it stops
 * appearing. Initialize loads the known lookup info, query texts and plans for the source into
 * dictionaries. Each TakeMeasurment call reads the current waits, filters them by database and
 * text, and groups them by QueryKey. It merges the groups into m_processingQueries and finishes
 * every tracked query that is no longer running. Finished queries are then linked to text and plan
 * records, which are fetched from the DMVs the first time a handle is seen and cached by
 * HandleKey. QueryKey and HandleKey provide the equality these dictionaries rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitoring.Dapper;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class QueryWaitsMeasurement : SqlMeasurement
    {
        /// <summary>
        /// Plan handle to stored plan id; cached entries hold no plan XML.
        /// </summary>
        private Dictionary<HandleKey, MonitorQueryPlan> m_queryPlans = new Dictionary<HandleKey, MonitorQueryPlan>();
        /// <summary>
        /// SQL handle to stored text id and Enabled flag; cached entries hold no SQL text.
        /// </summary>
        private Dictionary<HandleKey, MonitorQueryText> m_queryTexts = new Dictionary<HandleKey, MonitorQueryText>();
        /// <summary>
        /// Queries seen on earlier polls that have not finished yet; this state persists between
        /// polls.
        /// </summary>
        private Dictionary<QueryKey, ExecutingQuery> m_processingQueries = new Dictionary<QueryKey, ExecutingQuery>();
        /// <summary>
        /// Monitored databases by id; a wait only passes the filter if its DatabaseId is a key
        /// here.
        /// </summary>
        private Dictionary<int, MonitorDatabase> m_databases = new Dictionary<int, MonitorDatabase>();
        private HashSet<string> m_waitTypes = new HashSet<string>();
        private Dictionary<LookupKey, MonitorQueryLookupInfo> m_info = new Dictionary<LookupKey, MonitorQueryLookupInfo>();
        /// <summary>
        /// Passed to CompleteQuery as a threshold.
        /// </summary>
        private int m_minimumQueryStoreSize = 1000;

        public QueryWaitsMeasurement(MeasurementConfig config, List<MonitorDatabase> dbs, List<string> waitTypes) : base(config)
        {
            try
            {
                // Reuses the configured alert threshold as the query store size and then zeroes it
                // on the shared config.
                m_minimumQueryStoreSize      = Config.AlertThresholdCounter;
                Config.AlertThresholdCounter = 0;

                m_waitTypes = new HashSet<string>(waitTypes);
                // Duplicate DatabaseIds keep their first entry, and id 0 is dropped, so
                // ToDictionary cannot hit a duplicate key.
                var databases = dbs.GroupBy(o => o.DatabaseId).Select(g => g.First());
                m_databases = databases.Where(i => i.DatabaseId != 0).ToDictionary(key => key.DatabaseId, val => val);

                Logger.Info(String.Format("Succesfully initialized databases:({0}) waits :({1})", m_databases.Count(), m_waitTypes.Count()));
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                // After a failure both sets are empty, so no wait passes the filter unless
                // IgnoreQueryFilter is on.
                m_databases = new Dictionary<int, MonitorDatabase>();
                m_waitTypes = new HashSet<string>();
            }
        }

        /// <summary>
        /// Loads the persisted lookups for this source. A failure is logged, and any dictionary not
        /// yet reassigned keeps its previous contents.
        /// </summary>
        protected override void Initialize()
        {
            using (SqlConnection connection = GetOpenSelsaRenMonitorConnection())
            {
                try
                {
                    // ROW_NUMBER keeps one row per SourceId, Name and Type, which makes (Name,
                    // Type) unique for the source, so ToDictionary does not throw on a repeated
                    // pair.
                    m_info = connection.Query<MonitorQueryLookupInfo>(
                                                                            @"WITH CTE AS(
                                                                  SELECT [Id], [SourceId], [Name], [Type], [Enabled],
  	                                                              RN = ROW_NUMBER() OVER(PARTITION BY [SourceId],[Name],[Type] ORDER BY [SourceId]) 
                                                                  FROM [SelsaRen].[MonitorQueryLookupInfo] WITH(NOLOCK) 
                                                                  WHERE [SourceId] = @SourceId
                                                                )
                                                                SELECT [Id], [SourceId], [Name], [Type], [Enabled] FROM CTE WHERE RN = 1",
                                                                        new
                                                                        {
                                                                            SourceId = Config.Source.Id
                                                                        })
                                                .ToDictionary(key => new LookupKey(key.Name, key.Type), val => val);

                    // Keeps the row with the smallest Id for each SqlHandle, so ToDictionary sees
                    // each handle once.
                    m_queryTexts = connection.Query<MonitorQueryText>(
                                                                        @"WITH Handles as (
                                                                 SELECT [Id] , [SqlHandle] , [Enabled], ROW_NUMBER() OVER (PARTITION BY [SqlHandle] ORDER BY [Id]) rn
                                                                 FROM [SelsaRen].[MonitorQueryTexts]
	                                                             WHERE SourceId = @SourceId
                                                                )
                                                                SELECT [Id],[SqlHandle], [Enabled] FROM Handles WHERE rn = 1",
                                                                        new { SourceId = Config.Source.Id })
                                                .ToDictionary(key => new HandleKey(key.SqlHandle), val => val);

                    // Like the text load, keeps one row per PlanHandle, the one with the smallest
                    // Id.
                    m_queryPlans = connection.Query<MonitorQueryPlan>(
                                                                        @"WITH Handles as (
                                                                 SELECT [Id] , [PlanHandle] , ROW_NUMBER() OVER (PARTITION BY [PlanHandle] ORDER BY [Id]) rn
                                                                 FROM [SelsaRen].[MonitorQueryPlans]
	                                                             WHERE SourceId = @SourceId
                                                                )
                                                                SELECT [Id],[PlanHandle] FROM Handles WHERE rn = 1"
                                                                      , new { SourceId = Config.Source.Id })
                                                .ToDictionary(key => new HandleKey(key.PlanHandle), val => val);
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Returns true for a handle not yet in m_queryTexts, and otherwise the stored Enabled
        /// flag, so only known handles with Enabled false are filtered out.
        /// </summary>
        private bool ExcludedQuery(HandleKey handle)
        {
            MonitorQueryText text;
            if (!m_queryTexts.TryGetValue(handle, out text))
                return true;

            return text.Enabled;
        }

        /// <summary>
        /// Each call ends tracking for queries missing from this poll and returns their waits, or
        /// null when none finished or on error.
        /// </summary>
        protected override ResultBase TakeMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;
            try
            {
                InitializeMeasurment();
                var runningQueries =  new Dictionary<QueryKey, ExecutingQuery>();
                
                Query<MonitorQueryWaits>()
                    .Foreach(x =>
                               {
                                   // The raw timestamp is read as UTC; QueryKey copies MeasuredAt
                                   // as StartTime, so it is part of the grouping key.
                                   x.MeasuredAt = new DateTimeOffset(x.MeasuredAtDateTime, TimeSpan.Zero);
                               })
                    .Where(q => ServiceOptions.Instance.IgnoreQueryFilter
                                || m_databases.ContainsKey(q.DatabaseId) && ExcludedQuery(new HandleKey(q.SqlHandle)))
                    .GroupBy(q => new QueryKey(q), q => q)

                    .Foreach(g => AddQueries(g.Key, g.ToList(), runningQueries));
                
                List<MonitorQueryWaits> completeQueries = new List<MonitorQueryWaits>();
   
                List<MonitorQueryLookupInfo> lookups = new List<MonitorQueryLookupInfo>();
                List<QueryKey> processed = new List<QueryKey>();

                // Ordered by MeasuredAt, so completed queries are added oldest first.
                foreach (var pair in m_processingQueries.OrderBy((q) => q.Value.MeasuredAt))
                {
                    // A query still present is kept, and its blocking and head-blocker state is
                    // refreshed against every query running in this poll.
                    if (runningQueries.ContainsKey(pair.Key))
                    {
                        pair.Value.UpdateBlocking(runningQueries.Values.ToList());
                        pair.Value.CheckHeadBlocker(runningQueries.Values.ToList());
                        continue;
                    }

                    // CompleteQuery may return null; the key is still marked processed, so the
                    // entry is dropped without being reported.
                    var query = pair.Value.CompleteQuery(Config.Source.Id, m_info, m_databases, m_minimumQueryStoreSize, m_waitTypes);

                    if (query != null)
                    {
                        // Backdates by the wait: a WaitTime of 1500 ms gives a MeasuredAt 1.5 s
                        // before now.
                        query.MeasuredAt = DateTimeOffset.Now.AddMilliseconds(-query.WaitTime);
                        completeQueries.Add(query);
                        if (pair.Value.Lookups != null)
                            lookups.AddRange(pair.Value.Lookups);
                    }

                    processed.Add(pair.Key);
                }

                // Clearing the flag on running queries lets CheckHeadBlocker evaluate them again
                // next poll.
                runningQueries.Values.Foreach(q => q.HeadBlockerChecked = false);

                // Entries are removed after the loop has finished enumerating m_processingQueries.
                processed.Foreach((q)=> m_processingQueries.Remove(q));

                if (completeQueries.Count == 0)
                {
                    // Finished entries are already removed above, so nothing is reported
                    // for this poll.
                    return null;
                }

                var result = new QueryWaitsResult(Config)
                             {
                                 Queries = new List<MonitorQueryWaits>(completeQueries),
                                 LookupInfo = new List<MonitorQueryLookupInfo>(lookups)
                             };

                AssignQueryTextAndPlan(completeQueries, result);
                return result;
            }
            catch (Exception e)
            {
                // On any failure all tracking state is discarded, so queries in progress start
                // over as new on the next poll.
                m_processingQueries.Clear();
                Logger.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Merges one poll's waits for a key into its tracked entry and records the entry as
        /// running. A failure is logged and only skips this key.
        /// </summary>
        private void AddQueries(QueryKey key, List<MonitorQueryWaits> list, Dictionary<QueryKey, ExecutingQuery> running)
        {
            try
            {
                var item = m_processingQueries.FindOrCreate(key);

                item.AddQuery(list);
                // Add throws if the key already exists, which the catch turns into a log entry.
                running.Add(key, item);

                // Copies the tracked entry's Id onto this key instance.
                key.SetQueryId(item.Id);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }
       
        /// <summary>
        /// Null or empty arrays become "NULL"; otherwise uppercase hex without separators, e.g.
        /// {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        string ConvertToString(byte[] array)
        {
            if (array == null || array.Length == 0)
                return "NULL";

            return BitConverter.ToString(array).Replace("-", "");
        }

        private void PrintQuery(MonitorQueryWaits query)
        {
            Logger.Info("Query SqlHandle:0x{0} SPID:{1} StmStart:{2} StmtEnd:{3} Ecid:{4} PlanHandle:0x{5} WaitTime:{6} WaitTypeName:{7}",
                                       ConvertToString(query.SqlHandle),
                                       query.SPID, query.StmOffsetStart,
                                       query.StmOffsetEnd, query.Ecid,
                                       ConvertToString(query.PlanHandle), query.WaitTime,
                                       query.WaitTypeName);
        }

        /// <summary>
        /// Sets QueryTextId and QueryPlanId on each query. Texts and plans not yet known are
        /// fetched, cached and added to the result so they are stored once. A failure on one query
        /// is logged and the loop moves on, leaving that query's ids as they were.
        /// </summary>
        internal void AssignQueryTextAndPlan(IEnumerable<MonitorQueryWaits> queries, QueryWaitsResult result)
        {
            foreach (var query in queries)
            {
                try
                {
                    MonitorQueryText monitorText = null;
                    MonitorQueryPlan monitorPlan = null;

                    HandleKey handle = new HandleKey(query.SqlHandle);
                    HandleKey planHandle;

                    if (!m_queryTexts.TryGetValue(handle, out monitorText))
                    {
                        // The query object supplies the parameters, so its SqlHandle binds to
                        // @SqlHandle.
                        string text = Query<string>(
                                                      @"SELECT text FROM sys.dm_exec_sql_text(@SqlHandle)",
                                                      query).FirstOrDefault();

                        monitorText = new MonitorQueryText()
                                      {
                                          Id = Guid.NewGuid(),
                                          SqlHandle = query.SqlHandle,
                                          SourceId = query.SourceId,
                                          SqlText = text,
                                          Enabled = true
                                      };

                        // Only a non-empty text with a non-zero handle is reported and cached, and
                        // the cache keeps just the id and handle.
                        if (!String.IsNullOrEmpty(monitorText.SqlText) && !monitorText.SqlHandle.IsZero())
                        {
                            result.SqlTexts.Add(monitorText);
                            m_queryTexts[handle] = new MonitorQueryText()
                                                   {
                                                       Id = monitorText.Id,
                                                       SqlHandle = monitorText.SqlHandle,
                                                       Enabled = true
                                                   };
                        }
                        else
                        {
                            // An empty text or zero handle is not cached, so the same handle is
                            // fetched again on a later poll.
                            monitorText.Id = Guid.Empty;
                        }
                    }

                    if (query.PlanHandle == null)
                    {
                        // A null plan handle becomes 64 zero bytes, so HandleKey and IsZero get an
                        // array and the plan DMV is not queried.
                        query.PlanHandle = Enumerable.Repeat((byte)0, 64).ToArray();
                    }

                    planHandle = new HandleKey(query.PlanHandle);

                    if (!m_queryPlans.TryGetValue(planHandle, out monitorPlan))
                    {
                        string queryPlan = String.Empty;
                        if (!query.PlanHandle.IsZero())
                        {
                            queryPlan = Query<string>("SELECT query_plan FROM sys.dm_exec_query_plan(@PlanHandle)", query).FirstOrDefault();
                        }

                        monitorPlan = new MonitorQueryPlan()
                                      {
                                          Id = Guid.NewGuid(),
                                          PlanHandle = query.PlanHandle,
                                          SourceId = query.SourceId,
                                          PlanXml = queryPlan
                                      };

                        // As with texts, a plan is reported and cached only if it has XML and a
                        // non-zero handle; otherwise its id is reset and it is fetched again
                        // later.
                        if (!String.IsNullOrEmpty(monitorPlan.PlanXml) && !monitorPlan.PlanHandle.IsZero())
                        {
                            result.Plans.Add(monitorPlan);
                            m_queryPlans[planHandle] = new MonitorQueryPlan()
                                                          {
                                                              Id = monitorPlan.Id,
                                                              PlanHandle = monitorPlan.PlanHandle,
                                                          };
                        }
                        else
                        {
                            monitorPlan.Id = Guid.Empty;
                        }
                    }

                    // For a handle already cached, the ids come from the cached entry.
                    query.QueryPlanId = monitorPlan.Id;
                    query.QueryTextId = monitorText.Id;
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Opens a new connection to the monitor database from ExternalInfo's connection string.
        /// The caller owns and disposes it. On failure it logs and returns null.
        /// </summary>
        public static SqlConnection GetOpenSelsaRenMonitorConnection()
        {
            try
            {
                SqlConnection conn = new SqlConnection(ExternalInfo.Instance.ConnectionString);
                conn.Open();
                return conn;
            }
            catch (Exception e)
            {
                Logger.Error("Exception throw when trying to open connection to SelsaRenMonitor database. Message:{0}", e.Message);
                Logger.Exception(e);
                return null;
            }
        }
    }

    /// <summary>
    /// Identifies one executing request across polls. The grouping and m_processingQueries both
    /// rely on its Equals and GetHashCode.
    /// </summary>
    [Serializable]
    public class QueryKey : IEquatable<QueryKey>
    {
        public int SPID { get; set; }
        
        public DateTimeOffset StartTime { get; set; }
        
        public byte[] PlanHandle { get; set; }

        public int StmOffsetStart { get; set; }

        public int StmOffsetEnd { get; set; }

        public byte[] SqlHandle { get; set; }
        /// <summary>
        /// Computed once in the constructor from SqlHandle.
        /// </summary>
        private bool IsZeroHandle { get; set; }

        public int RequestId { get; set; }
        public int Ecid { get; set; }
        public Guid QueryId { get; private set; }

        public QueryKey(MonitorQueryWaits wait)
        {
            SPID = wait.SPID;
            StartTime = wait.MeasuredAt;
            PlanHandle = wait.PlanHandle;
            StmOffsetStart = wait.StmOffsetStart;
            StmOffsetEnd = wait.StmOffsetEnd;
            RequestId = wait.RequestId;
            SqlHandle = wait.SqlHandle;
            IsZeroHandle = SqlHandle.IsZero();
            Ecid = wait.Ecid;
        }

        /// <summary>
        /// Uses only SPID, StartTime and the offsets, which Equals always compares. Keys that
        /// Equals accepts through the zero-handle case therefore still hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return SPID.GetHashCode() + StartTime.GetHashCode() + StmOffsetStart + StmOffsetEnd;
        }

        public bool Equals(QueryKey key)
        {
            if (key == null)
            {
                return false;
            }

            // These fields must all match, whatever the handles and Ecid are.
            if (key.SPID != SPID ||
                key.StartTime != StartTime ||
                !key.PlanHandle.IsEqual(PlanHandle) ||
                key.StmOffsetStart != StmOffsetStart ||
                key.StmOffsetEnd != StmOffsetEnd ||
                key.RequestId != RequestId)
            {
                return false;
            }

            // If either side has a zero SqlHandle and an Ecid above 0, the keys match regardless
            // of Ecid and SqlHandle.
            if ((key.IsZeroHandle && key.Ecid > 0) || (IsZeroHandle && Ecid > 0))
            {
                return true;
            }

            // Otherwise both Ecid and the SqlHandle bytes must match.
            return (Ecid == key.Ecid && key.SqlHandle.IsEqual(SqlHandle));
        }

        internal void SetQueryId(Guid id)
        {
            QueryId = id;
        }
    }

    /// <summary>
    /// Dictionary key for a handle byte array, compared by contents instead of by reference.
    /// </summary>
    public class HandleKey : IEquatable<HandleKey>
    {
        byte[] m_handle;

        public HandleKey(byte[] handle)
        {
            m_handle = handle;
        }

        public bool Equals(HandleKey key)
        {
            if (key == null)
            {
                return false;
            }

            return key.m_handle.IsEqual(m_handle);
        }

        public override int GetHashCode()
        {
            if (m_handle == null)
            {
                return 0;
            }
            // Hashes the middle byte, e.g. index 32 of a 64-byte handle, giving values 0–255; a
            // null handle hashes to 0.
            return m_handle[m_handle.Length / 2];
        }
    }
}
