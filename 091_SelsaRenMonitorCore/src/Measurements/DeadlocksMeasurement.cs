/*
 * Counts deadlocks recorded by a SQL Server extended-event session since the previous poll and
 * ties each one to a monitored database. The query text from the measurement description has its
 * placeholders filled with the server id, the file-reading function and the configured event name,
 * and then runs with LastMeasuredTime as a parameter. Each row's deadlock XML is searched for a
 * database id, which the lookup built in the constructor maps to a monitored database. Rows that
 * map to none are dropped before counting.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Monitor.Core.Measurements
{
    public class DeadlocksMeasurement : SqlMeasurement
    {
        /// <summary>
        /// Passed to the query as a parameter; it starts at construction time and moves to the
        /// newest TimeRaised seen, so it advances only when rows come back.
        /// </summary>
        private DateTimeOffset LastMeasuredTime { get; set; } = DateTimeOffset.Now;

        private Dictionary<int, MonitorDatabase> m_databases = new Dictionary<int, MonitorDatabase>();
        public DeadlocksMeasurement(MeasurementConfig config, List<MonitorDatabase> dbs)
            : base(config)
        {
            try
            {
                // Duplicate DatabaseId entries keep their first occurrence so ToDictionary cannot
                // throw on a repeated key; any exception still leaves an empty lookup.
                var distinctDbs = dbs.GroupBy(o => o.DatabaseId).Select(g => g.First());
                m_databases = distinctDbs.ToDictionary(key => key.DatabaseId, val => val);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                m_databases = new Dictionary<int, MonitorDatabase>();
            }
        }

        public override ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;
            try
            {
                var queryWithParams = Config.MeasurmentDesc.Tag;
                // %ExtendedEvent% gets the event's description plus "*.xel" as a file pattern,
                // while %ExtendedEvent2008% gets the bare description; a ConfigOptions that is not
                // DeadlockConfigOptions ends in the catch below and a null result.
                queryWithParams = queryWithParams.Replace("%ServerId%", Config.Source.Id.ToString())
                 .Replace("%SelectFrom%", "sys.fn_xe_file_target_read_file")
                 .Replace("%ExtendedEvent%", EnumHelper.GetEnumDescription((Config.ConfigOptions as DeadlockConfigOptions).Event) + "*.xel")
                 .Replace("%ExtendedEvent2008%", EnumHelper.GetEnumDescription((Config.ConfigOptions as DeadlockConfigOptions).Event));

                MeasuredAt = DateTimeOffset.Now;
                var result = new DeadlocksResult()
                {
                    Id = Guid.NewGuid(),
                    MeasuredAt = MeasuredAt,
                    Value = 0.0,
                    Config = Config
                };
                var sessionDeadlocks = Query<DeadlockCatched>(queryWithParams, new { LastMeasuredTime }).ToList();
                // No rows yields a result with Value 0 and leaves LastMeasuredTime unchanged.
                if (!sessionDeadlocks.Any())
                    return result;

                LastMeasuredTime = sessionDeadlocks.Max(i => i.TimeRaised);
                var count = sessionDeadlocks.Count;
                sessionDeadlocks.ForEach(d => d.DatabaseId = ExtractDatabaseId(d.PlanXdl));
                sessionDeadlocks = sessionDeadlocks.Where(d => d.DatabaseId != Guid.Empty).ToList();
                // Value counts only attributed deadlocks: 5 rows, 2 of which carry an unknown
                // dbid, give Value 3 and a log line reading "3 of 5".
                result.Value = sessionDeadlocks.Count;
                result.Deadlocks = sessionDeadlocks;
                Logger.Info($"Successfully caught {sessionDeadlocks.Count} of {count} deadlocks on {Config.Source.NameWithParent}");
                return result;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return null;
            }
        }

        private Guid ExtractDatabaseId(string deadlockPlan)
        {
            // Takes the first dbid="..." attribute in the XML; if none matches or it is not an
            // integer, dbId stays 0 and is looked up as 0, and an id with no entry returns
            // Guid.Empty.
            int.TryParse(Regex.Match(deadlockPlan, "dbid=\"(.+?)\"").Groups[1].Value, out int dbId);
            m_databases.TryGetValue(dbId, out MonitorDatabase database);
            return database?.Id ?? Guid.Empty;
        }
    }
}
