/*
 * Buffers monitoring results and alerts from any thread and, on one long-running background loop,
 * writes them to the monitor database, archives old measured values and triggers automatic
 * purging. Producers call AddResult and AddAlerts. Start runs MainLoop, which builds the wait-type
 * name map once and then repeats a write pass, an archive pass and a sleep until Stop cancels the
 * token. Each write pass swaps out the pending bags, sorts results by concrete type into per-table
 * lists, and inserts each list in bulk or row by row depending on its size. Insert and compression
 * counts accumulate in a statistics object that is logged and reset roughly hourly.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitoring.Dapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Monitor.Crd.Api
{
    public class MonitorDatabaseManager
    {
        /// <summary>
        /// MassInsertData bulk-copies only when the count is greater than this, so a single row
        /// uses a regular insert and two or more rows go through SqlBulkCopy.
        /// </summary>
        private const int MINIMUM_ITEMS_FOR_BULK_INSERT = 1;

        /// <summary>
        /// One shared instance, created lazily on first access through m_instance.
        /// </summary>
        public static MonitorDatabaseManager Instance
        {
            get { return m_instance.Value; }
        }

        public static event EventHandler<EventArgs<bool>> OnDataPurged;

        public static event EventHandler<EventArgs<byte[]>> OnNewAlerts;

        public static event EventHandler<EventArgs<byte[]>> OnNewData;

        /// <summary>
        /// Null results are ignored. WriteResultsToDatabase swaps the bag out, so a result added
        /// while a pass runs is normally handled by the next pass.
        /// </summary>
        public void AddResult(ResultBase result)
        {
            if (result == null) return;
            s_measuredResults.Add(result);
        }

        public void AddAlerts(MonitorAlert alert)
        {
            if (alert == null) return;
            s_alerts.Add(alert);
        }

        /// <summary>
        /// The interval is in milliseconds, because MainLoop passes it to Thread.Sleep after
        /// subtracting the archive time in ms. The token is also given to StartNew, so if it is
        /// already cancelled the task does not start.
        /// </summary>
        public void Start(int interval)
        {
            m_interval = interval;

            Task.Factory.StartNew(MainLoop, m_mainLoopCancel.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Only requests cancellation. MainLoop checks the token at the top of each iteration, so
        /// it stops after the current write, archive and sleep finish.
        /// </summary>
        public void Stop()
        {
            m_mainLoopCancel.Cancel();
        }

        private readonly CancellationTokenSource m_mainLoopCancel = new CancellationTokenSource();
        /// <summary>
        /// Despite the prefix, these are instance fields. They are not readonly because
        /// WriteResultsToDatabase replaces them with Interlocked.Exchange.
        /// </summary>
        private ConcurrentBag<ResultBase> s_measuredResults = new ConcurrentBag<ResultBase>();
        private ConcurrentBag<MonitorAlert> s_alerts = new ConcurrentBag<MonitorAlert>();

        /// <summary>
        /// Both start at construction time. m_lastLogTime drives the hourly logging flag, and
        /// m_archiveTime controls when archiving may run again.
        /// </summary>
        private DateTimeOffset m_lastLogTime = DateTimeOffset.Now;
        private DateTimeOffset m_archiveTime = DateTimeOffset.Now;
        /// <summary>
        /// Rows passed to the archive procedure per call. It starts at the cap of 100 and is
        /// adjusted between 2 and 100 by ArchiveMeasuredValues.
        /// </summary>
        private int m_maxArchiveCount = 100;

        /// <summary>
        /// Plain metric results carry no wait type, so WaitTypeId stays null and ValueChanged is
        /// false.
        /// </summary>
        private static MonitorMeasuredValue Convert(SimpleResult result)
        {
            var measuredValue = new MonitorMeasuredValue
            {
                Id = result.Id,
                MeasuredAt = result.MeasuredAt,
                MeasurementId = result.Config.MeasurmentDesc.Id,
                SourceId = result.Config.Source.Id,
                Value = result.Value,
                ValueChanged = false,
                WaitTypeId = null
            };

            return measuredValue;
        }

        /// <summary>
        /// Produces one row per wait-type entry, keyed by wait type name. Entries whose name is not
        /// in s_waitTypesByName are dropped, and all of them are dropped before Initialize has run.
        /// </summary>
        private static IEnumerable<MonitorMeasuredValue> Convert(WaitStatsResult result)
        {
            var results = new List<MonitorMeasuredValue>();

            foreach (var item in result.Values)
            {
                if (s_waitTypesByName.ContainsKey(item.Key))
                {
                    var waitTypeId = s_waitTypesByName[item.Key];
                    results.Add(new MonitorMeasuredValue
                    {
                        Id = item.Value.Id,
                        MeasuredAt = item.Value.MeasuredAt,
                        MeasurementId = result.Config.MeasurmentDesc.Id,
                        SourceId = result.Config.Source.Id,
                        Value = item.Value.Value,
                        WaitTypeId = waitTypeId
                    });
                }
            }

            return results;
        }

        private static IEnumerable<MonitorMeasuredValue> ConvertFromSimpleResult(IEnumerable<ResultBase> results)
        {
            // Each child result is passed through the SimpleResult overload of Convert.
            return results.Select(p => Convert(p as SimpleResult));
        }

        private static List<MonitorDeadlock> ConvertDeadlocks(List<DeadlockCatched> deadlocks)
        {
            // A null or empty list yields an empty list, so the caller can always AddRange the
            // result.
            if (deadlocks.IsNullOrEmpty())
            {
                return new List<MonitorDeadlock>();
            }

            return deadlocks.Select(deadlock => new MonitorDeadlock
            {
                Id = deadlock.Id,
                SourceId = deadlock.SourceId,
                DatabaseNameId = deadlock.DatabaseId,
                TimeRaised = deadlock.TimeRaised,
                PlanXdl = deadlock.PlanXdl
            }).ToList();
        }

        private enum CrdMapping
        {
            MonitorMeasuredValue,
            CombinedResult,
            WaitStats,
            QueryWaits,
            QueryPlans,
            Unknown,
            Deadlocks
        }

        /// <summary>
        /// Checks run in order and the first match wins, so a result that satisfies several is
        /// checks gets the earliest mapping. Unmatched types map to Unknown, which no case in the
        /// write loop handles.
        /// </summary>
        private static CrdMapping GetCrdType(ResultBase result)
        {
            if (result is QueryWaitsResult) return CrdMapping.QueryWaits;
            if (result is DeadlocksResult) return CrdMapping.Deadlocks;
            if (result is SimpleResult) return CrdMapping.MonitorMeasuredValue;
            if (result is CombinedResult) return CrdMapping.CombinedResult;
            if (result is WaitStatsResult) return CrdMapping.WaitStats;
            return CrdMapping.Unknown;
        }

        /// <summary>
        /// Initialize replaces this map as a whole rather than changing it in place. The
        /// WaitStatsResult overload of Convert reads it.
        /// </summary>
        private static Dictionary<string, Guid> s_waitTypesByName = new Dictionary<string, Guid>();

        /// <summary>
        /// Builds the name-to-id map from the cached wait types. ToDictionary throws if two wait
        /// types share a name. It runs once at the start of MainLoop, so wait types added to the
        /// cache later are not seen.
        /// </summary>
        private static void Initialize()
        {
            s_waitTypesByName = MonitorCache.Cache.WaitTypes.Values.ToDictionary(
                key => key.WaitTypeName,
                val => val.Id
            );
        }

        /// <summary>
        /// The sequence is enumerated by Any, Count and then the chosen insert method, so a lazy
        /// sequence is evaluated several times. Example: 1 item goes to InsertDataRegular and 5
        /// items go to BulkInsertData.
        /// </summary>
        public static void MassInsertData<T>(SqlConnection conn, string tableName, IEnumerable<T> results)
        {
            //do not do anything if results is empty
            if (results == null || !results.Any())
                return;

            //make sure that there is enough data to insert.
            if (results.Count() > MINIMUM_ITEMS_FOR_BULK_INSERT)
            {
                BulkInsertData(conn, tableName, results);
                return;
            }

            InsertDataRegular(conn, tableName, results);
        }

        /// <summary>
        /// Inserts data via regular insert
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <param name="results"></param>
        public static void InsertDataRegular<T>(SqlConnection conn, string tableName, IEnumerable<T> results)
        {
            //do not do anything if results is empty
            if (results == null || !results.Any())
            {
                return;
            }

            // The statement is looked up by the static type T, not by each element's runtime type,
            // so T must be registered in s_typeInsertTypes. Rows are executed one at a time, so
            // one failing row does not stop the rest.
            var insertType = PocoTableNameResolver.s_typeInsertTypes[typeof(T)];
            foreach (var result in results)
            {
                //yeah, ignore exceptions
                try
                {
                    conn.Execute(insertType, result);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Inserts data via bulk copy
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="conn"></param>
        /// <param name="tableName"></param>
        /// <param name="results"></param>
        public static void BulkInsertData<T>(SqlConnection conn, string tableName, IEnumerable<T> results)
        {
            //do not do anything if results is empty
            if (results == null || !results.Any())
            {
                return;
            }

            // With UseInternalTransaction, each batch of 1000 rows commits in its own transaction,
            // so a failure partway through can leave earlier batches written.
            using (var bulk = new SqlBulkCopy(conn, SqlBulkCopyOptions.UseInternalTransaction, null))
            {
                bulk.DestinationTableName = tableName;
                bulk.BatchSize = 1000;
                bulk.EnableStreaming = true;
                try
                {
                    //mapping
                    foreach (var prop in PocoTableNameResolver.s_typeProperties[typeof(T)])
                    {
                        bulk.ColumnMappings.Add(prop.Name, prop.Name);
                    }

                    // The adapter presents the objects as a data reader, which lets WriteToServer
                    // stream them without building a DataTable.
                    using (var reader = new PocoToDataReaderAdapter<T>(results))
                    {
                        try
                        {
                            bulk.WriteToServer(reader);
                        }
                        catch (Exception exception)
                        {
                            // WriteToServer failures are logged with the full exception. Failures
                            // while adding mappings or creating the reader reach the outer
                            // handler, which logs only the message.
                            Logger.Exception(exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error("Exception while trying to save measurements to database. Message: {0}", exception.Message);
                }
            }
        }

        private int m_interval;
        private bool m_timeToLog;

        /// <summary>
        /// Counters for one logging period. WriteResultsToDatabase and ArchiveMeasuredValues add to
        /// them, and they are cleared after each hourly log line.
        /// </summary>
        public class DatabaseStatistic
        {
            public DatabaseStatistic()
            {
                ResetStatistics();
            }

            public void ResetStatistics()
            {
                Metrics = 0;
                Alerts = 0;
                Queries = 0;
                TSql = 0;
                Logins = 0;
                Plans = 0;
                Deadlocks = 0;
                SuccessfulCompressions = 0;
                FailedCompressions = 0;
                TotalCompressed = 0;
            }

            public int Metrics { get; set; }
            public int Alerts { get; set; }
            public int Queries { get; set; }
            public int TSql { get; set; }
            /// <summary>
            /// Incremented by the number of query lookup info rows written, not by login results.
            /// </summary>
            public int Logins { get; set; }
            public int Plans { get; set; }
            public int Deadlocks { get; set; }
            public int SuccessfulCompressions { get; set; }
            public int FailedCompressions { get; set; }
            public int TotalCompressed { get; set; }

            public string FullStatsText => $"Metrics: {Metrics}; Alerts: {Alerts}; Queries: {Queries}; TSql: {TSql}; Plans: {Plans}; Logins: {Logins}; Deadlocks: {Deadlocks}; Successful compressions: {SuccessfulCompressions}; Failed compressions: {FailedCompressions}; Total compressed: {TotalCompressed};";
        }

        private DatabaseStatistic m_dbstats = new DatabaseStatistic();

        /// <summary>
        /// Every write pass depends on this. When it returns false, nothing is swapped out, so
        /// queued results and alerts stay in the bags for a later pass.
        /// </summary>
        private bool CheckActivation()
        {
            return MonitorActivation.Instance.CheckActivation();
        }

        private static readonly Lazy<MonitorDatabaseManager> m_instance =
            new Lazy<MonitorDatabaseManager>(() => new MonitorDatabaseManager());

        /// <summary>
        /// An exception from a pass is logged and the loop continues. Because the sleep is inside
        /// the try, an exception makes the next pass start without sleeping.
        /// </summary>
        private void MainLoop()
        {
            Initialize();
            while (!m_mainLoopCancel.Token.IsCancellationRequested)
            {
                try
                {
                    //Write all results to database
                    WriteResultsToDatabase();

                    //archive complete hours and complete archive days
                    var archiveStartTime = ArchiveMeasuredValues();

                    // ArchiveMeasuredValues returns its own duration, so the pause is shortened by
                    // that amount and clamped at zero. Example: an interval of 60000 with 1500 ms
                    // of archiving sleeps 58500 ms. Time spent writing is not subtracted.
                    Thread.Sleep(Math.Max(0, m_interval - archiveStartTime));
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }

        private void WriteResultsToDatabase()
        {
            if (!CheckActivation())
            {
                return;
            }

            try
            {
                //check if its to to log
                m_timeToLog = (DateTimeOffset.Now - m_lastLogTime).Hours >= 1;
                // The flag is computed once per pass, after the activation check.
                // ArchiveMeasuredValues reads the same value later in this iteration.
                if (m_timeToLog)
                {
                    m_lastLogTime = DateTimeOffset.Now;
                }

                //get all data
                var results = Interlocked.Exchange(ref s_measuredResults, new ConcurrentBag<ResultBase>());
                var alerts = Interlocked.Exchange(ref s_alerts, new ConcurrentBag<MonitorAlert>());

                //no results available to insert. exit
                if (results.IsNullOrEmpty() && alerts.IsNullOrEmpty())
                {
                    return;
                }

                using (var crdConnection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
                {
                    try
                    {
                        var measuredValues = new List<MonitorMeasuredValue>();
                        var queryWaits = new List<MonitorQueryWaits>();
                        var queryTexts = new List<MonitorQueryText>();
                        var queryPlans = new List<MonitorQueryPlan>();
                        var queryLookupInfo = new List<MonitorQueryLookupInfo>();
                        var deadlocks = new List<MonitorDeadlock>();
                        // Results are sorted into one list per destination table. Unknown results
                        // match no case and are not written.
                        foreach (var result in results)
                        {
                            var type = GetCrdType(result);
                            switch (type)
                            {
                                case CrdMapping.MonitorMeasuredValue:
                                    measuredValues.Add(Convert(result as SimpleResult));
                                    break;
                                case CrdMapping.CombinedResult:
                                    measuredValues.AddRange(ConvertFromSimpleResult((result as CombinedResult).Values));
                                    break;
                                case CrdMapping.WaitStats:
                                    measuredValues.AddRange(Convert(result as WaitStatsResult));
                                    break;
                                // One query-waits result feeds four tables at once: waits, SQL
                                // texts, plans and lookup info.
                                case CrdMapping.QueryWaits:
                                    queryWaits.AddRange((result as QueryWaitsResult).Queries);
                                    queryTexts.AddRange((result as QueryWaitsResult).SqlTexts);
                                    queryPlans.AddRange((result as QueryWaitsResult).Plans);
                                    queryLookupInfo.AddRange((result as QueryWaitsResult).LookupInfo);
                                    break;
                                case CrdMapping.Deadlocks:
                                    // A deadlocks result contributes both a measured value row and
                                    // its captured deadlock rows.
                                    measuredValues.Add(Convert(result as SimpleResult));
                                    deadlocks.AddRange(ConvertDeadlocks((result as DeadlocksResult).Deadlocks));
                                    break;
                            }
                        }


                        // Tables are written in this fixed order on one connection. An exception
                        // escaping an insert skips the remaining inserts and the cache update and
                        // is logged below. Counters add the list sizes whether or not the rows
                        // were stored.
                        MassInsertData(crdConnection, MonitorMeasuredValue.TABLE_NAME, measuredValues);
                        m_dbstats.Metrics += measuredValues.Count;
                        MassInsertData(crdConnection, MonitorAlert.TABLE_NAME, alerts);
                        m_dbstats.Alerts += alerts.Count;

                        MassInsertData(crdConnection, MonitorQueryText.TABLE_NAME, queryTexts);
                        m_dbstats.TSql += queryTexts.Count;
                        MassInsertData(crdConnection, MonitorQueryPlan.TABLE_NAME, queryPlans);
                        m_dbstats.Plans += queryPlans.Count;
                        MassInsertData(crdConnection, MonitorQueryWaits.TABLE_NAME, queryWaits);
                        m_dbstats.Queries += queryWaits.Count;
                        MassInsertData(crdConnection, MonitorQueryLookupInfo.TABLE_NAME, queryLookupInfo);
                        m_dbstats.Logins += queryLookupInfo.Count;
                        MassInsertData(crdConnection, MonitorDeadlock.TABLE_NAME, deadlocks);
                        m_dbstats.Deadlocks += deadlocks.Count;

                        //Add measured values to LastMeasuredValue list:
                        MonitorCache.Cache.AddOrUpdateLastMeasuredValue(measuredValues);
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }

                // With no results, only the alerts that were already swapped out are written, and
                // the pass returns here. Purging and hourly logging are also skipped on this pass.
                if (results.IsNullOrEmpty())
                {
                    return;
                }

                ProcessAutomaticDataPurging();

                // The log line covers everything counted since the last reset, including
                // compression counts added by ArchiveMeasuredValues.
                if (m_timeToLog)
                {
                    Logger.Info($"Writing to database occurred. {m_dbstats.FullStatsText}");
                    //reset db stats
                    m_dbstats.ResetStatistics();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("An exception happened while inserting measured values into the database: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the time spent on the archiving, in milliseconds
        /// </summary>
        /// <returns></returns>
        private int ArchiveMeasuredValues()
        {
            // Every path, including early exits and failures, returns the elapsed milliseconds so
            // that MainLoop can subtract them from the interval.
            var startMethodTime = DateTimeOffset.Now;
            //check if its too soon to archive
            if (startMethodTime < m_archiveTime.TruncateDay())
            {
                if (m_timeToLog)
                {
                    Logger.Info("Skipping data compression");
                }

                return DateTimeOffset.Now.DifferenceInMilliseconds(startMethodTime);
            }

            //set next archive time
            m_archiveTime = startMethodTime;

            try
            {
                var queryTextArchive = "EXEC [SelsaRen].[sprocArchiveMeasuredValues] ";
                var query = "SELECT TOP 1 [MeasuredAt] FROM [SelsaRen].[MonitorMeasuredValues] ORDER BY [MeasuredAt] ASC";
                using (var crdConnection = SharedHelpers.GetOpenSelsaRenMonitorConnection())
                {
                    // This is the oldest stored measured value. On an empty table, FirstOrDefault
                    // gives default(DateTimeOffset), which is earlier than any truncated day, so
                    // the archive call still runs.
                    var minDateTime = crdConnection.Query<DateTimeOffset>(query).FirstOrDefault();
                    // If no row older than the start of today remains, archiving is finished for
                    // the day.
                    if (minDateTime >= startMethodTime.TruncateDay())
                    {
                        if (m_timeToLog)
                        {
                            Logger.Info("Data compression done for today");
                        }

                        m_archiveTime = m_archiveTime.AddDays(1);
                        return DateTimeOffset.Now.DifferenceInMilliseconds(startMethodTime);
                    }

                    //archive next couple data
                    if (m_timeToLog)
                    {
                        Logger.Info("Compessing data");
                    }

                    // The row count is appended to the procedure call as its argument.
                    crdConnection.Execute(queryTextArchive + m_maxArchiveCount);
                    m_dbstats.SuccessfulCompressions++;
                    // TotalCompressed adds the requested count, not a count reported back by the
                    // procedure.
                    m_dbstats.TotalCompressed += m_maxArchiveCount;

                    // Success grows the batch by 10%, rounded up and capped at 100. From 2 it goes
                    // 3, 4, 5, 6, 7, 8, 9, 10, 11. At 100, ceil(110) is clamped back to 100.
                    m_maxArchiveCount = Math.Min(100, (int)Math.Ceiling(m_maxArchiveCount * 1.10)); //max is 100
                }

                return DateTimeOffset.Now.DifferenceInMilliseconds(startMethodTime);
            }
            catch (Exception ex)
            {
                // Failure halves the batch with truncation and a floor of 2: 100, 50, 25, 12, 6,
                // 3, 2. For 3, 3 * 0.5 = 1.5 truncates to 1 and is raised to 2.
                m_maxArchiveCount = Math.Max(2, (int)(m_maxArchiveCount * 0.50));
                m_dbstats.FailedCompressions++;
                Logger.Error("An exception happened while compressing measured values: " + ex.Message);

                return DateTimeOffset.Now.DifferenceInMilliseconds(startMethodTime);
            }
        }

        /// <summary>
        /// Purges at most once every two hours, measured from ServiceOptions.DateOfLastPurging. A
        /// stored value equal to the fixed DateTime in the check turns automatic purging off
        /// entirely.
        /// </summary>
        public static void ProcessAutomaticDataPurging()
        {
            var dateOfLastPurging = ServiceOptions.Instance.DateOfLastPurging;

            if ((dateOfLastPurging != new DateTime(1, 1, 1, 1, 0, 0)) && ((DateTime.Now - dateOfLastPurging) >= new TimeSpan(2, 0, 0)))
            {
                var isSuccessful = MonitorDataManager.QueryPurgeDataForAllDatabases();

                if (isSuccessful)
                {
                    ServiceOptions.Instance.DateOfLastPurging = DateTime.Now;
                    ServiceOptions.Instance.Save();
                    Logger.Info("Automatic data purging executed successfully at " + DateTime.Now.ToString("t") + ". Data will be purged again in 2 hours.");
                }
                else
                {
                    // Backdating by one hour makes the two-hour check pass again about an hour
                    // later. A failed purge is therefore retried sooner than a successful one is
                    // repeated.
                    ServiceOptions.Instance.DateOfLastPurging = DateTime.Now.AddHours(-1);
                    ServiceOptions.Instance.Save();
                    Logger.Error("Automatic data purging has not been executed successfully.");
                }

                // Both measured value caches are cleared after every attempt, whether or not it
                // succeeded.
                MonitorCache.Cache.LastMeasuredValue.Clear();
                MonitorCache.Cache.FirstMeasuredValue.Clear();
            }
        }

        /// <summary>
        /// These static events pass a null sender, and when no handler is subscribed the call does
        /// nothing.
        /// </summary>
        public static void NotifyDataIsPurged(bool isSuccessful)
        {
            if (OnDataPurged != null)
            {
                OnDataPurged(null, new EventArgs<bool>(isSuccessful));
            }
        }

        public static void NotifyNewAlerts(byte[] data)
        {
            if (OnNewAlerts != null)
            {
                OnNewAlerts(null, new EventArgs<byte[]>(data));
            }
        }

        public static void NotifyNewData(byte[] data)
        {
            if (OnNewData != null)
            {
                OnNewData(null, new EventArgs<byte[]>(data));
            }
        }
    }
}
