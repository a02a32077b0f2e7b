/*
 * Builds SQL Server queries that read a trace file through fn_trace_gettable, either selecting a
 * fixed set of columns or counting its rows. The ordinal constants, the SUPPORTED_TRACE_COLUMN_IDS
 * array and the SELECT list in QUERY_FORMAT all name the same 18 columns in the same order, so a
 * reader can index result columns by these constants. Each query escapes the file name before
 * formatting it into the query's string literal.
 */
using System.Globalization;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    /// <summary>
    /// Class containing properties used for trace table query creation
    /// </summary>
    internal static class TraceGetTableQueryProperties
    {
        /// <summary>
        /// Ordinals run from 0 to 17 in SELECT order, e.g. TEXTDATA is 14 and ERROR is 17; adding
        /// or moving a column means shifting every later constant, the array and the query
        /// together.
        /// </summary>
        internal const int EVENTCLASS = 0;
        internal const int EVENTSUBCLASS = EVENTCLASS + 1;
        internal const int SERVERNAME = EVENTSUBCLASS + 1;
        internal const int APPLICATIONNAME = SERVERNAME + 1;
        internal const int HOSTNAME = APPLICATIONNAME + 1;
        internal const int LOGINNAME = HOSTNAME + 1;
        internal const int DATABASENAME = LOGINNAME + 1;
        internal const int DATABASEID = DATABASENAME + 1;
        internal const int OBJECTID = DATABASEID + 1;
        internal const int OBJECTTYPE = OBJECTID + 1;
        internal const int PARENTNAME = OBJECTTYPE + 1;
        internal const int OBJECTNAME = PARENTNAME + 1;
        internal const int OWNERNAME = OBJECTNAME + 1;
        internal const int TRANSACTIONID = OWNERNAME + 1;
        internal const int TEXTDATA = TRANSACTIONID + 1;
        internal const int STARTTIME = TEXTDATA + 1;
        internal const int DURATION = STARTTIME + 1;
        internal const int ERROR = DURATION + 1;

        /// <summary>
        /// Holds one entry per ordinal, so SUPPORTED_TRACE_COLUMN_IDS[OBJECTTYPE] is
        /// TraceColumnId.ObjectType.
        /// </summary>
        internal static readonly TraceColumnId[] SUPPORTED_TRACE_COLUMN_IDS = new TraceColumnId[] 
		{ 
            TraceColumnId.EventClass,
            TraceColumnId.EventSubClass,
            TraceColumnId.ServerName,
			TraceColumnId.ApplicationName,
            TraceColumnId.HostName,
            TraceColumnId.LoginName,
			TraceColumnId.DatabaseName,
            TraceColumnId.DatabaseId,
            TraceColumnId.ObjectId,
            TraceColumnId.ObjectType,							
            TraceColumnId.ParentName,
            TraceColumnId.ObjectName,
			TraceColumnId.OwnerName,
			TraceColumnId.TransactionId,
            TraceColumnId.TextData,
            TraceColumnId.StartTime,
            TraceColumnId.Duration,
			TraceColumnId.Error
		};

        private static readonly string COUNT_QUERY_FORMAT = @"
SELECT COUNT(*)
FROM ::fn_trace_gettable('{0}', 1)";

        internal const string QUERY_FORMAT = @"
SELECT	
	EventClass,
	EventSubClass,
	ISNULL(ServerName, @@SERVERNAME) AS ServerName,
	ApplicationName,
	HostName,
	LoginName,
	ISNULL(DatabaseName, DB_NAME(DatabaseID)) AS DatabaseName,
	DatabaseId,
	ObjectId,
	ObjectType,
	ParentName,
	ObjectName,
	OwnerName,
	TransactionId,
	TextData,
	StartTime,
	Duration,
	Error FROM ::fn_trace_gettable('{0}', 1)
";
        /// <summary>
        /// Creates the query used for trace table query creation
        /// </summary>
        /// <param name="traceFileName">Trace file name</param>
        internal static string GenerateQuery(string traceFileName)
        {
            return string.Format(CultureInfo.InvariantCulture, QUERY_FORMAT,
                EscapeLiteral(traceFileName));
        }

        /// <summary>
        /// Returns a query that yields a single COUNT(*) value for the same file and the same
        /// fn_trace_gettable arguments as GenerateQuery.
        /// </summary>
        internal static string GenerateCountQuery(string traceFileName)
        {
            return string.Format(CultureInfo.InvariantCulture, COUNT_QUERY_FORMAT, EscapeLiteral(traceFileName));
        }

        private static string EscapeLiteral(string value)
        {
            // Doubling each single quote keeps the name inside the quoted literal, e.g.
            // O'Brien.trc becomes O''Brien.trc; a null name passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
