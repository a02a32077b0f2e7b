using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Processor.Distributed.Managers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    /// <summary>
    /// Server-side trace definitions of the distributed processor: how its trace files are named,
    /// which of the server's traces are its own, which events a set of operations needs, and the
    /// scripts that create, configure, start, stop and close a trace.
    /// </summary>
    public static class TraceProperties
    {
        #region Fields

        /// <summary>
        /// Every trace file the processor creates starts with this prefix, which is how its traces
        /// are told apart from the other traces of the server.
        /// </summary>
        internal const string TRACE_FILE_PREFIX = "ComplyTrace_";
        internal const string TRACE_FILE_EXTENSION = ".trc";

        // sp_trace_create options: 2 = TRACE_FILE_ROLLOVER, 4 = SHUTDOWN_ON_ERROR
        private const int TRACE_FILE_ROLLOVER = 2;
        private const int SHUTDOWN_ON_ERROR = 4;
        private const int MAX_FILE_SIZE_MB = 5;

        private const string CREATE_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
DECLARE @TraceID INT
DECLARE @maxfilesize BIGINT
SET @maxfilesize = {2}
EXEC @rc = sp_trace_create @TraceID OUTPUT, {1}, N'{0}', @maxfilesize, NULL
SELECT @rc, ISNULL(@TraceID, 0);
";

        private const string SET_STATUS_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, {1}
SELECT @rc;
";

        private const string SET_FILTER_QUERY = "EXEC sp_trace_setfilter @traceId, @columnId, @logicalOperator, @comparisonOperator, @value";

        /// <summary>
        /// Events traced whatever the configuration: changes to traces and server starts and stops
        /// show when auditing itself was tampered with.
        /// </summary>
        public static readonly TraceEventId[] ALWAYS_INCLUDED_SERVER_EVENT_IDS = new TraceEventId[]
        {
            TraceEventId.AuditServerAlterTraceEvent,
            TraceEventId.AuditServerStartsAndStops
        };

        public static readonly TraceEventId[] ALWAYS_INCLUDED_DATABASE_EVENT_IDS = new TraceEventId[]
        {
            TraceEventId.AuditServerAlterTraceEvent
        };

        #endregion Fields

        #region Trace files

        /// <summary>
        /// A new trace file name in <paramref name="traceFolder"/>, unique by time and a random part.
        /// </summary>
        public static string GenerateUniqueFileName(string traceFolder)
        {
            string name = TRACE_FILE_PREFIX + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N") + TRACE_FILE_EXTENSION;
            return Path.Combine(traceFolder, name);
        }

        /// <summary>
        /// The processor's trace files lying in <paramref name="traceFolder"/>; those the server
        /// still writes to are among them.
        /// </summary>
        public static IEnumerable<string> GetPossibleFinishedTraceFiles(string traceFolder)
        {
            if (string.IsNullOrEmpty(traceFolder) || !Directory.Exists(traceFolder))
            {
                return new string[0];
            }
            return Directory.GetFiles(traceFolder, TRACE_FILE_PREFIX + "*" + TRACE_FILE_EXTENSION);
        }

        /// <summary>
        /// The traces defined on the server whose file is one of the processor's.
        /// </summary>
        internal static IEnumerable<TraceGetInfoQuery.TraceInfo> GetPossibleComplyTracesInfo(SqlConnection connection)
        {
            return TraceGetInfoQuery.GetCurrentTraces(connection)
                .Where(t => IsComplyTraceFile(t.fileName))
                .ToList();
        }

        internal static bool IsComplyTraceFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && Path.GetFileName(fileName).StartsWith(TRACE_FILE_PREFIX, StringComparison.OrdinalIgnoreCase);
        }

        #endregion Trace files

        #region Events

        /// <summary>
        /// The trace events through which the given operations are seen.
        /// </summary>
        public static IEnumerable<TraceEventId> GetTraceEvents(IEnumerable<OperationType> operations)
        {
            var wanted = new HashSet<OperationType>(operations);
            var result = new List<TraceEventId>();
            foreach (OperationMap map in Mappings.OperationMapList ?? new List<OperationMap>())
            {
                if (wanted.Contains(map.Operation) && map.TraceGroups != null)
                {
                    result.AddRange(map.TraceGroups.Select(g => g.TraceEventClass));
                }
            }
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Converts a number read from the server into the enum <typeparamref name="T"/>; false when
        /// the enum has no such member.
        /// </summary>
        public static bool TryConvertValueToEnum<T>(int value, out T result) where T : struct
        {
            if (Enum.IsDefined(typeof(T), value))
            {
                result = (T)Enum.ToObject(typeof(T), value);
                return true;
            }
            result = default(T);
            return false;
        }

        #endregion Events

        #region Scripts

        /// <summary>
        /// Script creating a trace that writes to <paramref name="fileName"/> (given without
        /// extension); it returns one row: the return code and the new trace id.
        /// </summary>
        public static string GenerateTraceCreateScript(string fileName, bool shutdownOnError)
        {
            int options = TRACE_FILE_ROLLOVER | (shutdownOnError ? SHUTDOWN_ON_ERROR : 0);
            return string.Format(CultureInfo.InvariantCulture, CREATE_TRACE_QUERY_FORMAT,
                fileName == null ? null : fileName.Replace("'", "''"), options, MAX_FILE_SIZE_MB);
        }

        /// <summary>
        /// Script turning on, for each event, the columns the processor reads back from the trace.
        /// </summary>
        public static string GenerateConfigurationScript(int traceId, IEnumerable<TraceEventId> traceEventIds)
        {
            var sb = new StringBuilder();
            sb.AppendLine("DECLARE @on BIT");
            sb.AppendLine("SET @on = 1");
            foreach (TraceEventId eventId in traceEventIds.Distinct())
            {
                TraceColumnId[] columns;
                if (!TraceEventColumns.ColumnsPerEvent.TryGetValue(eventId, out columns))
                {
                    columns = TraceGetTableQueryProperties.SUPPORTED_TRACE_COLUMN_IDS;
                }
                foreach (TraceColumnId column in columns)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "EXEC sp_trace_setevent {0}, {1}, {2}, @on", traceId, (int)eventId, (int)column);
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        public static string GenerateTraceStartScript(int traceId)
        {
            return string.Format(CultureInfo.InvariantCulture, SET_STATUS_QUERY_FORMAT, traceId, 1);
        }

        public static string GenerateTraceStopScript(int traceId)
        {
            return string.Format(CultureInfo.InvariantCulture, SET_STATUS_QUERY_FORMAT, traceId, 0);
        }

        public static string GenerateTraceCloseScript(int traceId)
        {
            return string.Format(CultureInfo.InvariantCulture, SET_STATUS_QUERY_FORMAT, traceId, 2);
        }

        #endregion Scripts

        #region Filters

        /// <summary>
        /// Limits the trace to events of the given databases.
        /// </summary>
        public static void SetupDatabaseNameFilter(SqlConnection connection, int traceId, IEnumerable<string> databaseNames)
        {
            SetupTraceFilterOnColumns(connection, traceId, databaseNames
                .Select(name => new TraceFilterParameter(TraceColumnId.DatabaseName, TraceFilterLogicalOperator.Or, TraceFilterComparisonOperator.Equal, name)));
        }

        /// <summary>
        /// Sets one trace filter for each parameter, in order.
        /// </summary>
        public static void SetupTraceFilterOnColumns(SqlConnection connection, int traceId, IEnumerable<TraceFilterParameter> filterParameters)
        {
            foreach (TraceFilterParameter parameter in filterParameters)
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = SET_FILTER_QUERY;
                    command.Parameters.AddWithValue("@traceId", traceId);
                    command.Parameters.AddWithValue("@columnId", (int)parameter.ColumnId);
                    command.Parameters.AddWithValue("@logicalOperator", (int)parameter.LogicalOperation);
                    command.Parameters.AddWithValue("@comparisonOperator", (int)parameter.ComparisonOperation);
                    command.Parameters.AddWithValue("@value", parameter.Value ?? DBNull.Value);
                    command.ExecuteNonQuery();
                }
            }
        }

        #endregion Filters
    }

    /// <summary>
    /// The trace events each SQL Server version can trace.
    /// </summary>
    public static class SqlVersionTraceProperties
    {
        public static readonly Dictionary<SqlVersion, HashSet<TraceEventId>> EventsPerVersion = CreateEventsPerVersion();

        private static Dictionary<SqlVersion, HashSet<TraceEventId>> CreateEventsPerVersion()
        {
            var allEvents = new HashSet<TraceEventId>(Enum.GetValues(typeof(TraceEventId)).Cast<TraceEventId>());
            var result = new Dictionary<SqlVersion, HashSet<TraceEventId>>();
            foreach (SqlVersion version in Enum.GetValues(typeof(SqlVersion)))
            {
                result[version] = allEvents;
            }
            return result;
        }
    }
}
