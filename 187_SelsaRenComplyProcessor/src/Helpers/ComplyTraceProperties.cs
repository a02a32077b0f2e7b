using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// The server-side trace of the processor: how its files are named, which traces of the server
    /// are its own, which events each audited category needs, and the scripts and calls that
    /// create, configure and filter the trace and mark its start and stop in it.
    /// </summary>
    internal static class ComplyTraceProperties
    {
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

        private const string GENERATE_EVENT_QUERY = "EXEC sp_trace_generateevent @eventid, @userinfo";

        private const string SET_FILTER_QUERY = "EXEC sp_trace_setfilter @traceId, @columnId, @logicalOperator, @comparisonOperator, @value";

        // sp_trace_setfilter operators: logical 0 = AND; comparison 1 = not equal, 7 = NOT LIKE
        private const int LOGICAL_AND = 0;
        private const int COMPARISON_NOT_EQUAL = 1;
        private const int COMPARISON_NOT_LIKE = 7;

        /// <summary>
        /// The event the processor writes into its own trace to mark where auditing starts and
        /// stops.
        /// </summary>
        private const TraceEventId START_STOP_EVENT_ID = TraceEventId.UserConfigurable0;

        /// <summary>
        /// Events kept whatever the configuration: the processor's own start and stop marks,
        /// changes to traces, and server starts and stops show when auditing was interfered with.
        /// </summary>
        private static readonly TraceEventId[] ALWAYS_INCLUDED_EVENT_IDS = new[]
        {
            START_STOP_EVENT_ID,
            TraceEventId.AuditServerAlterTraceEvent,
            TraceEventId.AuditServerStartsAndStops
        };

        private static readonly Dictionary<SqlOperationCategory, TraceEventId[]> EVENTS_PER_CATEGORY = new Dictionary<SqlOperationCategory, TraceEventId[]>
        {
            { SqlOperationCategory.Dml, new[] { TraceEventId.SQLStmtCompleted, TraceEventId.SPStmtCompleted } },
            { SqlOperationCategory.Query, new[] { TraceEventId.SQLStmtCompleted, TraceEventId.SPStmtCompleted } },
            { SqlOperationCategory.Execute, new[] { TraceEventId.RPCCompleted, TraceEventId.SPCompleted } },
            { SqlOperationCategory.Ddl, new[] { TraceEventId.ObjectCreated, TraceEventId.ObjectDeleted, TraceEventId.ObjectAltered } },
            { SqlOperationCategory.SecurityAuditing, new[]
                {
                    TraceEventId.AuditLogin, TraceEventId.AuditLogout, TraceEventId.AuditLoginFailed,
                    TraceEventId.AuditDatabaseScopeGdrEvent, TraceEventId.AuditSchemaObjectGdrEvent, TraceEventId.AuditAddLoginEvent,
                    TraceEventId.AuditLoginGdrEvent, TraceEventId.AuditLoginChangePropertyEvent, TraceEventId.AuditLoginChangePasswordEvent,
                    TraceEventId.AuditAddLogintoServerRoleEvent, TraceEventId.AuditAddDBUserEvent, TraceEventId.AuditAddMembertoDBRoleEvent,
                    TraceEventId.AuditAddRoleEvent, TraceEventId.AuditAppRoleChangePasswordEvent, TraceEventId.AuditStatementPermissionEvent,
                    TraceEventId.AuditDatabasePrincipalManagementEvent, TraceEventId.AuditServerPrincipalImpersonationEvent,
                    TraceEventId.AuditDatabasePrincipalImpersonationEvent
                } },
            { SqlOperationCategory.BackupRestore, new[] { TraceEventId.AuditBackupRestoreEvent } },
            { SqlOperationCategory.Error, new[] { TraceEventId.ExceptionClass, TraceEventId.UserErrorMessage } }
        };

        /// <summary>
        /// A new trace file name in <paramref name="traceFolder"/>, unique by time and a random part.
        /// </summary>
        internal static string GenerateUniqueFileName(string traceFolder)
        {
            string name = TRACE_FILE_PREFIX + DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + "_" + Guid.NewGuid().ToString("N") + TRACE_FILE_EXTENSION;
            return Path.Combine(traceFolder, name);
        }

        /// <summary>
        /// The server's traces that write to one of the processor's files, of the central or of
        /// the auditing processor (their folders are told apart by the Central folder).
        /// </summary>
        internal static IEnumerable<TraceGetInfoQuery.TraceInfo> GetPossibleComplyTracesInfo(SqlConnection connection, bool isCentral)
        {
            return TraceGetInfoQuery.GetCurrentTraces(connection)
                .Where(t => !string.IsNullOrEmpty(t.fileName)
                    && Path.GetFileName(t.fileName).StartsWith(TRACE_FILE_PREFIX, StringComparison.OrdinalIgnoreCase)
                    && IsCentralFolder(t.fileName) == isCentral)
                .ToList();
        }

        private static bool IsCentralFolder(string fileName)
        {
            var folder = Path.GetDirectoryName(fileName) ?? string.Empty;
            return folder.Split('\\', '/').Any(part => string.Equals(part, "Central", StringComparison.OrdinalIgnoreCase));
        }

        internal static bool IsAlwaysIncludedEvent(TraceEventId eventId)
        {
            return ALWAYS_INCLUDED_EVENT_IDS.Contains(eventId);
        }

        /// <summary>
        /// Converts a number read from the server into the enum <typeparamref name="T"/>; false when
        /// the enum has no such member.
        /// </summary>
        internal static bool TryConvertValueToEnum<T>(int value, out T result) where T : struct
        {
            if (Enum.IsDefined(typeof(T), value))
            {
                result = (T)Enum.ToObject(typeof(T), value);
                return true;
            }
            result = default(T);
            return false;
        }

        internal static TraceEventId ConvertValueToEnum(int value)
        {
            TraceEventId result;
            if (!TryConvertValueToEnum(value, out result))
            {
                throw new ArgumentOutOfRangeException("value", value, "Unknown trace event class");
            }
            return result;
        }

        /// <summary>
        /// Script creating a trace that writes to <paramref name="fileName"/> (given without
        /// extension); it returns one row: the return code and the new trace id.
        /// </summary>
        internal static string GenerateTraceCreateScript(string fileName, bool shutdownOnError)
        {
            int options = TRACE_FILE_ROLLOVER | (shutdownOnError ? SHUTDOWN_ON_ERROR : 0);
            return string.Format(CultureInfo.InvariantCulture, CREATE_TRACE_QUERY_FORMAT,
                fileName == null ? null : fileName.Replace("'", "''"), options, MAX_FILE_SIZE_MB);
        }

        /// <summary>
        /// Script turning on the events of the audited categories and the always-included events,
        /// each with the columns the processor reads back from the trace. A server of unknown
        /// version gets the same events.
        /// </summary>
        internal static string GenerateConfigurationScript(SqlVersion sqlVersion, int traceId, IEnumerable<SqlOperationCategory> categories)
        {
            var eventIds = new List<TraceEventId>(ALWAYS_INCLUDED_EVENT_IDS);
            foreach (var category in categories.Distinct())
            {
                TraceEventId[] categoryEvents;
                if (EVENTS_PER_CATEGORY.TryGetValue(category, out categoryEvents))
                {
                    eventIds.AddRange(categoryEvents);
                }
            }

            var sb = new StringBuilder();
            sb.AppendLine("DECLARE @on BIT");
            sb.AppendLine("SET @on = 1");
            foreach (TraceEventId eventId in eventIds.Distinct())
            {
                foreach (TraceColumnId column in TraceGetTableQueryProperties.SUPPORTED_TRACE_COLUMN_IDS)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "EXEC sp_trace_setevent {0}, {1}, {2}, @on", traceId, (int)eventId, (int)column);
                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keeps the processor's own statements out of its trace (by application name), and on
        /// the central instance those against the central repository database as well.
        /// </summary>
        internal static void SetupTraceFilter(SqlConnection connection, int traceId, bool isCentralInstance, Configuration configuration)
        {
            SetFilter(connection, traceId, TraceColumnId.ApplicationName, COMPARISON_NOT_LIKE, SelsaRen.Common.Misc.SelsaRenProductIdExtensions.ProductName(SelsaRen.Common.Misc.SelsaRenProductId.Audit) + "%");
            if (isCentralInstance)
            {
                SetFilter(connection, traceId, TraceColumnId.DatabaseName, COMPARISON_NOT_EQUAL, DefaultConfigurationValues.CENTRAL_REPOSITORY_DATABASE_DB_NAME);
            }
        }

        private static void SetFilter(SqlConnection connection, int traceId, TraceColumnId column, int comparison, string value)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = SET_FILTER_QUERY;
                command.Parameters.AddWithValue("@traceId", traceId);
                command.Parameters.AddWithValue("@columnId", (int)column);
                command.Parameters.AddWithValue("@logicalOperator", LOGICAL_AND);
                command.Parameters.AddWithValue("@comparisonOperator", comparison);
                command.Parameters.AddWithValue("@value", value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the start or stop mark, with its text, into the running traces of the server.
        /// </summary>
        internal static void GenerateStartStopEvent(SqlConnection connection, string text)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = GENERATE_EVENT_QUERY;
                command.Parameters.AddWithValue("@eventid", (int)START_STOP_EVENT_ID);
                command.Parameters.AddWithValue("@userinfo", text != null && text.Length > 128 ? text.Substring(0, 128) : (object)text ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}
