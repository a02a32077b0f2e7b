/*
 * Measures one metric for every tracked index across several databases, turning each
 * database-level query row into a result that belongs to a single index. For each available
 * database source it runs the description's query, sums rows per table and index, and keeps only
 * indexes in the active set built from the constructor's list. Each index gets a lazily created
 * config, cloned from the parent config but pointing at that index's IndexSource. Results are
 * reported only for indexes whose recorded used space exceeds the configured minimum, and all
 * results of one pass share a timestamp in one CombinedResult.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class IndexMeasurement : MeasurementBase
    {
        /// <summary>
        /// Active indexes keyed by database, table and index id; query rows for any other index are
        /// skipped.
        /// </summary>
        private Dictionary<IndexKey, MonitorIndex> m_activeindexes;
        /// <summary>
        /// Per-index configs are cached on first use, so later passes reuse the same config and the
        /// same IndexSource object.
        /// </summary>
        private Dictionary<IndexKey, MeasurementConfig> m_activeConfigs;

        List<DatabaseSource> m_databaseSources;
        List<IndexSource> m_indexSources;
        private MonitorIndexSettings m_indexSettings;
        private int m_execTimeout;

        public IndexMeasurement(MeasurementConfig config, List<DatabaseSource> dbSources, List<MonitorIndex> indexes, List<IndexSource> indexSources, MonitorIndexSettings indexSettings, int execTimeout)
            : base(config)
        {
            m_databaseSources = dbSources;
            m_indexSources = indexSources;
            m_indexSettings = indexSettings;
            m_activeindexes = indexes.ToDictionary(key => new IndexKey(key), val => val);
            m_activeConfigs = new Dictionary<IndexKey, MeasurementConfig>();
            m_execTimeout = execTimeout;
        }

        protected IEnumerable<T> Query<T>(DatabaseSource dbSource)
        {
            IEnumerable<T> result = null;
            var query = $"" + Config.MeasurmentDesc.Tag;
            // The database id goes in as the dbId parameter, and m_execTimeout is handed to the
            // call as its execution timeout.
            using (var conn = new Sql.SqlServerConnection(dbSource.ConnectionParams as Sql.SqlConnectionParams))
                result = conn.QueryWithExecTimeout<T>(query, new { dbId = dbSource.DatabaseId }, m_execTimeout);

            if (result == null)
                Logger.Warning("Query for measurement {0} returned a null recordset for database {1} on server {2}", Config.MeasurmentDesc.Name, dbSource.Name, Source.NameWithParent);

            return result;
        }

        private MeasurementConfig GetOrCreateConfig(IndexKey key, MonitorIndex index)
            => m_activeConfigs.FindOrCreate(key, () =>
         {
             var indexConfig = new MeasurementConfig();
             indexConfig.Update(Config);
             // First throws if no IndexSource has the index's Id. Update copies the parent config
             // except ConfigOptions, and Source is then replaced with the index's own source.
             indexConfig.Source = m_indexSources.First(i => i.Id == index.Id);
             return indexConfig;
         });

        public override ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;

            var time = DateTimeOffset.Now;

            var results = new List<ResultBase>();
            IEnumerable<IndexMultiQuery> queryResult = null;

            foreach (var dbSource in m_databaseSources)
            {
                try
                {
                    if (!dbSource.CheckAvailable())
                        continue;

                    // An unreachable database is skipped, and a query failure is logged and
                    // skipped, so the remaining databases are still measured.
                    queryResult = this.Query<IndexMultiQuery>(dbSource);
                }
                catch (Exception e)
                {
                    Logger.Error("Error occurred while quering measurement {0} for database {1} and server {2}: {3}", Desc.Tag, dbSource.Name, Source.NameWithParent, e.Message);
                    continue;
                }

                if (queryResult == null)
                    continue;

                // Rows with the same table and index id are merged by summing Value, so two rows
                // of 10 and 15 for one index become a single row of 25.
                queryResult = queryResult.GroupBy(i => new { i.TableId, i.IndexId }).Select(g => new IndexMultiQuery() { IndexId = g.Key.IndexId, TableId = g.Key.TableId, Value = g.Sum(i => i.Value) }).ToList();
                foreach (var q in queryResult)
                {
                    var key = new IndexKey(dbSource.DatabaseId, q);
                    MonitorIndex index = null;
                    if (!m_activeindexes.TryGetValue(key, out index))
                        continue;

                    var indexConfig = GetOrCreateConfig(key, index);
                    var indexSource = indexConfig.Source as IndexSource;

                    // The UsedSpace measurement stores its value on the cached IndexSource, and
                    // the check below reads that stored value, so other measurements report for an
                    // index only once UsedSpace has been recorded on that source object.
                    if ((Desc.Id == Shared.MeasurementGuid.UsedSpace))
                        indexSource.UsedSpace = q.Value;

                    // Reports only when used space is known and above MinimumIndexSize: with a
                    // minimum of 100, values of 50 or 100 are skipped and 200 is reported.
                    if (indexSource.UsedSpace.HasValue && !(indexSource.UsedSpace <= m_indexSettings.MinimumIndexSize))
                    {
                        ResultBase result = new SimpleResult() { Id = Guid.NewGuid(), Config = indexConfig, MeasuredAt = time, Value = q.Value };
                        result = CalculateResult(result);
                        results.Add(result);
                    }
                }
            }
            return new CombinedResult(results);
        }

        protected override ResultBase TakeMeasurment() => null;

        internal class IndexKey : IEquatable<IndexKey>
        {
            public IndexKey(MonitorIndex index)
            {
                DatabaseId = index.DatabaseId;
                TableId = index.TableId;
                IndexId = index.IndexId;
            }

            public IndexKey(int dbId, IndexMultiQuery query)
            {
                DatabaseId = dbId;
                TableId = query.TableId;
                IndexId = query.IndexId;
            }

            public int DatabaseId { get; set; }
            public int TableId { get; set; }
            public int IndexId { get; set; }

            public bool Equals(IndexKey other)
                => DatabaseId == other.DatabaseId
                && TableId == other.TableId
                && IndexId == other.IndexId;

            public override bool Equals(object other) => Equals(other as IndexKey);

            /// <summary>
            /// Sums the three ids, so keys (1,2,3) and (3,2,1) share a hash of 6 and are told apart
            /// by Equals; equal keys always hash alike.
            /// </summary>
            public override int GetHashCode() => DatabaseId.GetHashCode() + TableId.GetHashCode() + IndexId.GetHashCode();
        }
    }
}
