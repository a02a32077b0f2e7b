using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Monitor.Shared;
using System;
using System.Linq;
using System.Collections.Generic;

using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Core.Measurements
{
    /// <summary>
    /// An executing query, collecting its wait types, resource usage and blocking chain over several captures
    /// </summary>
    public class ExecutingQuery
    {
        /// <summary>
        /// The thread with Ecid 0, chosen once on the first capture that contains it; it collects
        /// the maximum values and is returned by CompleteQuery.
        /// </summary>
        private MonitorQueryWaits m_Query;
        /// <summary>
        /// Elapsed time at the previous capture, so each capture adds only the time since the last
        /// one.
        /// </summary>
        private long m_previousWaitTime;

        public List<Guid> HeadBlockers { get; set; } = new List<Guid>();
        public List<ExecutingQuery> BlockingChildren { get; set; } = new List<ExecutingQuery>();

        public ExecutingQuery() { }
        public Guid Id => m_Query?.Id ?? Guid.Empty;
        public DateTimeOffset MeasuredAt => m_Query.MeasuredAt;
        public int SPID => m_Query.SPID;
        public int CurrentBlockedSPID => m_currentBlockedSPID;
        public bool HeadBlockerChecked { get; set; }

        private Dictionary<int, List<MonitorQuerySingle>> m_waitCollection = new Dictionary<int, List<MonitorQuerySingle>>();
        private Dictionary<string, string> m_blockedResources;
        private Dictionary<string, int> m_blockedSPIDs;

        /// <summary>
        /// int.MinValue means no blocking SPID seen yet; matching current and previous values means
        /// the chain did not change.
        /// </summary>
        private int m_previousBlockedSPID = int.MinValue;
        private int m_currentBlockedSPID = int.MinValue;

        public List<MonitorQueryLookupInfo> Lookups { get; set; }

        private void SetUpOriginalQuery(List<MonitorQueryWaits> queries)
        {
            if ((m_Query != null) || (queries == null))
                return;

            // Only Ecid 0 is taken as the parent; if no such row is present, later captures try
            // again.
            m_Query = queries.FirstOrDefault(q => q.Ecid == 0);
            if (m_Query == null)
                return;

            m_Query.Id = Guid.NewGuid();
            m_previousWaitTime = m_Query.ElapsedTime;
        }

        /// <summary>
        /// Store all wait types, calculate blockers and update blob wait values if needed
        /// </summary>
        /// <param name="queries"></param>
        public void AddQuery(List<MonitorQueryWaits> queries)
        {
            try
            {
                SetUpOriginalQuery(queries);
                // A null list throws inside the try and is only logged.
                foreach (var query in queries)
                {
                    UpdateQueryWait(query);
                    if (query.Ecid == 0)
                        UpdateBlocking(query);

                    AddQueryValues(query);
                }
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Update query blob wait values
        /// </summary>
        /// <param name="query"></param>
        private void AddQueryValues(MonitorQueryWaits query)
        {
            if ((m_Query == null) || (query == null))
                return;

            // Each counter keeps the largest value seen over all threads and captures.
            m_Query.CPUTime = Math.Max(query.CPUTime, m_Query.CPUTime);
            m_Query.ElapsedTime = Math.Max(query.ElapsedTime, m_Query.ElapsedTime);
            m_Query.LogicalReads = Math.Max(query.LogicalReads, m_Query.LogicalReads);
            m_Query.LogicalWrites = Math.Max(query.LogicalWrites, m_Query.LogicalWrites);
            m_Query.PhysicalReads = Math.Max(query.PhysicalReads, m_Query.PhysicalReads);
            m_Query.IO = Math.Max(query.IO, m_Query.IO);
            m_Query.RowCount = Math.Max(query.RowCount, m_Query.RowCount);
        }

        /// <summary>
        /// Updates query waits values by storing each unique wait type and its collective time
        /// </summary>
        /// <param name="query"></param>
        private void UpdateQueryWait(MonitorQueryWaits query)
        {
            if (query.WaitTypeName.IsNullOrEmpty())
                return;

            // Wait type 70 is named explicitly.
            if (query.WaitType == 70) //Translation for dm exec query waits
                query.WaitTypeName = "UMSTHREAD";

            var waits = m_waitCollection.FindOrCreate(query.Ecid);
            var lastWait = waits.LastOrDefault();
            // A new entry starts only when the wait type differs from the last one for that
            // thread, e.g. A, A, B, A gives three entries.
            if ((lastWait == null) || (lastWait.WaitTypeName != query.WaitTypeName))
            {
                lastWait = new MonitorQuerySingle();
                waits.Add(lastWait);
            }

            lastWait.WaitTypeName = query.WaitTypeName;
            lastWait.CPUTime = query.CPUTime;
            // Delta since the previous capture of any thread, since m_previousWaitTime is shared
            // across Ecids.
            lastWait.WaitTime += (query.ElapsedTime - m_previousWaitTime);
            m_previousWaitTime = query.ElapsedTime;
        }

        internal MonitorQueryWaits CompleteQuery(Guid SourceId, Dictionary<LookupKey, MonitorQueryLookupInfo> info, Dictionary<int, MonitorDatabase> databases, int queryStoreMinimum, HashSet<string> waitTypes)
        {
            var waits = CalculateWaits(m_waitCollection);
            var waitTime = waits.Sum(x => x.WaitTime);

            // With IgnoreQueryFilter off, a query whose wait total is no more than
            // queryStoreMinimum is dropped unless it is a head blocker.
            if (!ServiceOptions.Instance.IgnoreQueryFilter && (waits == null || (waitTime <= queryStoreMinimum && !m_Query.HeadBlocker)))
                return null;

            if (!ServiceOptions.Instance.IgnoreQueryFilter && HasExcludedWaitTypes(waits, waitTypes, queryStoreMinimum))
                return null;

            if (!ServiceOptions.Instance.IgnoreQueryFilter && !ServiceOptions.Instance.CaptureQueriesWithZeroHandle && m_Query.SqlHandle.IsZero())
                return null;

            databases.TryGetValue(m_Query.DatabaseId, out MonitorDatabase databaseInfo);

            m_Query.SourceId = SourceId;
            m_Query.SingleWaits = string.Join(",", waits.OrderByDescending(x => x.WaitTime).Select(p => p.ToCRD()).ToArray());
            m_Query.WaitTime = waitTime;
            // Elapsed time is rebuilt as computed waits plus CPU time, replacing the maximum kept
            // by AddQueryValues.
            m_Query.ElapsedTime = waitTime + m_Query.CPUTime;
            m_Query.ApplicationNameId = FindOrCreateLookUp(SourceId, m_Query.ApplicationName, LookupKey.LookupType.ApplicationName, info);
            m_Query.HostNameId = FindOrCreateLookUp(SourceId, m_Query.HostName, LookupKey.LookupType.HostName, info);
            m_Query.LoginNameId = FindOrCreateLookUp(SourceId, m_Query.LoginName, LookupKey.LookupType.LoginName, info);

            m_Query.DatabaseNameId = databaseInfo?.Id ?? Guid.Empty;
            m_Query.DatabaseName = databaseInfo?.DatabaseName ?? "";

            m_Query.WaitSPIDS = GetBlockedSPIDs();
            m_Query.WaitResource = GetBlockedResources();
            // Blockers builds up as " id1 id2", so the leading space is cut.
            m_Query.Blockers = string.IsNullOrEmpty(m_Query.Blockers) ? null : m_Query.Blockers.TrimStart(' '); //Remove a leading space
            m_Query.HeadBlockerIds = HeadBlockers.IsNullOrEmpty() ? null : string.Join(" ", HeadBlockers);

            return m_Query;
        }

        /// <summary>
        /// Take stored wait types, summarise them by up to their parent query thread and remove the cpu time.
        /// </summary>
        /// <param name="m_waitCollection"></param>
        /// <returns></returns>
        private List<MonitorQuerySingle> CalculateWaits(Dictionary<int, List<MonitorQuerySingle>> m_waitCollection)
        {
            var result = new List<MonitorQuerySingle>();
            foreach (var wait in m_waitCollection)
            {
                //Parent query, set the wait time
                if (wait.Key == 0)
                {
                    long elapsedRunningTime = 0;
                    long cpuTimeDone = 0;
                    foreach (var thread in wait.Value)
                    {
                        // Stored WaitTime and CPUTime are running totals; this turns them into
                        // per-entry deltas, e.g. totals 100 then 250 with CPU 40 then 90 give
                        // waits 60 and 100.
                        var currentElapsedRunningTime = thread.WaitTime - elapsedRunningTime;
                        var currentCpuTimeDone = thread.CPUTime - cpuTimeDone;

                        var currentWaitTime = currentElapsedRunningTime - currentCpuTimeDone;

                        elapsedRunningTime = thread.WaitTime;
                        cpuTimeDone = thread.CPUTime;

                        // This rewrites the stored entries, so it is meant to run once per query.
                        // Wait times are clamped at zero.
                        thread.WaitTime = Math.Max(0, currentWaitTime);
                    }

                    // The entries are summed per wait type.
                    result = wait.Value.
                        GroupBy(x => x.WaitTypeName).
                        Select(g => new MonitorQuerySingle { WaitTypeName = g.Key, WaitTime = g.Sum(x => x.WaitTime) }).
                        ToList();
                }
            }

            return result;
        }

        private bool HasExcludedWaitTypes(IEnumerable<MonitorQuerySingle> result, HashSet<string> includedWaitTypes, int queryStoreMinimum)
        {
            if (includedWaitTypes == null || result == null)
            {
                Common.Logging.Logger.Error(includedWaitTypes == null ? "Included wait type is null" : "Result is null");
                return false;
            }

            // Returns true when none of the query's wait types are included, or when the included
            // ones add up to no more than queryStoreMinimum.
            var includedQueryWaitTypes = includedWaitTypes.Intersect(result.Select(i => i.WaitTypeName));
            if (includedQueryWaitTypes.IsNullOrEmpty())
                return true; //There are no wait types related to this query which we want to analyse

            if (result.Where(i => includedQueryWaitTypes.Contains(i.WaitTypeName)).ToList().Sum(x => x.WaitTime) <= queryStoreMinimum)
                return true;
            else
                return false;
        }

        #region LookupTables

        /// <summary>
        /// Turn a list of blocked resources into a CSV
        /// </summary>
        /// <returns></returns>
        private string GetBlockedResources()
        {
            if (m_blockedResources == null)
                return null;

            return string.Join(",", m_blockedResources.Values.ToArray());
        }

        /// <summary>
        /// Turn a list of blocked SPIDS into a CSV
        /// </summary>
        /// <returns></returns>
        private string GetBlockedSPIDs()
        {
            if (m_blockedSPIDs == null)
                return null;

            return string.Join(",", m_blockedSPIDs.Values.ToArray());
        }

        /// <summary>
        /// Search for or create a new lookup entry for a given name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        private Guid FindOrCreateLookUp(Guid sourceId, string name, LookupKey.LookupType type, Dictionary<LookupKey, MonitorQueryLookupInfo> info)
        {
            var lookupKey = new LookupKey(name, (int)type);

            // A change in count shows the factory ran, so only new lookups are recorded in Lookups
            // for saving.
            var before = info.Count;
            var lookUp = info.FindOrCreate(lookupKey, () =>
                {
                    var newLookup = new MonitorQueryLookupInfo();
                    newLookup.Id = Guid.NewGuid();
                    newLookup.Name = name;
                    newLookup.Type = (int)type;
                    newLookup.SourceId = sourceId;
                    newLookup.Enabled = true; //this is defunct but make sure its enabled regardless
                    return newLookup;
                });

            var after = info.Count;
            if (before != after)
            {
                if (Lookups == null)
                    Lookups = new List<MonitorQueryLookupInfo>();

                Lookups.Add(lookUp);
            }

            return lookUp.Id;
        }

        internal void UpdateBlocking(MonitorQueryWaits query)
        {
            if (query.Blocked <= 0) //The documentation states blockers will be negative, this isn't the case.
                return;

            if (m_blockedResources == null)
            {
                m_blockedResources = new Dictionary<string, string>();
                m_blockedSPIDs = new Dictionary<string, int>();
            }

            if (query.WaitResource != null)
            {
                // Keyed by blocking SPID plus resource, so the same pair seen again is stored
                // once.
                var key = $"{query.Blocked}{query.WaitResource}";
                m_blockedResources[key] = query.WaitResource;
                m_blockedSPIDs[key] = query.Blocked;
                // Set only when WaitResource is given; without it the blocking SPID is not
                // tracked.
                m_currentBlockedSPID = query.Blocked;
            }
        }

        /// <summary>
        /// Process a blockers chain, remember that source machines work at different speeds so you can't guarantee in one query capture that all blockers/head blockers will be correctly identified
        /// also the recusion stops when there is no current blocking list which shouldn't be affected by the call stack queries list
        /// </summary>
        /// <param name="executingQueries"></param>
        internal void UpdateBlocking(List<ExecutingQuery> executingQueries)
        {
            //Blocking chain for this query hasn't changed, blame the last query in the blocking chain that was a head blocker
            if (m_currentBlockedSPID == m_previousBlockedSPID)
            {
                // When the chain is unchanged, the last known head blocker is reused; an empty
                // list gives Guid.Empty, which AddHeadBlockerId ignores.
                AddHeadBlockerId(HeadBlockers.LastOrDefault());
                return;
            }

            try
            {
                m_previousBlockedSPID = m_currentBlockedSPID;
                var headblocker = executingQueries.FirstOrDefault(q => q.SPID == m_currentBlockedSPID);
                if (headblocker == null)
                    return;

                m_Query.Blockers += $" {headblocker.Id}";

                // A blocker not yet resolved keeps this query as a child, which gets its head
                // blocker later through AddHeadBlockerId.
                if (!headblocker.HeadBlockerChecked)
                    headblocker.BlockingChildren.Add(this);
                else
                    AddHeadBlockerId(headblocker.HeadBlockers.Last());
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                return;
            }
        }

        /// <summary>
        /// Given a list of current blocked SPIDs use this to identify if this query is a headblocker and then assign the correct ids.
        /// You have to actively compare as per other block comments.
        /// </summary>
        /// <param name="executingQueries"></param>
        internal void CheckHeadBlocker(List<ExecutingQuery> executingQueries)
        {
            //Already done
            if (!string.IsNullOrEmpty(m_Query.Blockers))
                return;

            if (m_Query.HeadBlocker)
            {
                AddHeadBlockerId(m_Query.Id);
                return;
            }

            try
            {
                // Head blocker means some executing query is currently blocked by this SPID.
                m_Query.HeadBlocker = executingQueries.Select(q => q.CurrentBlockedSPID).Contains(m_Query.SPID); //This is in the list of blockers and not a blocked SPID
                if (m_Query.HeadBlocker && HeadBlockers.IsNullOrEmpty()) //Already has the full chain but may not exist in executing queries yet
                    AddHeadBlockerId(m_Query.Id);
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
            }
        }

        private void AddHeadBlockerId(Guid headBlockerId, int counter = 1)
        {
            // Depth is logged every 100 levels of recursion down the chain.
            if (counter % 100 == 0)
                Common.Logging.Logger.Info($"Query waits measurement recursion is raised: {counter}"); //This might be expected - just clearing out the blocking chain entity
            
            // Once checked, a query takes no further head blocker; this is what stops recursion
            // when a chain loops.
            if (HeadBlockerChecked || (headBlockerId == Guid.Empty))
            {
                BlockingChildren.Clear();
                return;
            }

            if (!HeadBlockers.Contains(headBlockerId))
                HeadBlockers.Add(headBlockerId);

            // Marked before recursing so a cycle of children returns at the check above.
            HeadBlockerChecked = true;
            BlockingChildren.ForEach(q => q.AddHeadBlockerId(headBlockerId, counter + 1));
            BlockingChildren.Clear();
        }
        #endregion
    }
}
