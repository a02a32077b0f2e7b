using System.Globalization;

namespace SelsaRen.Audit.Processor.Distributed.Trace
{
    /// <summary>
    /// Maps SQL Server trace properties as they are defined in the select column list.
    /// </summary>
    public static class TraceGetTableQueryProperties
    {
        /// <summary>
        /// Zero-based ordinals into QUERY_FORMAT's select list; changing that column order requires
        /// renumbering these to match.
        /// </summary>
        internal const int APPLICATIONNAME = 3;
        internal const int COLUMNPERMISSIONS = 20;
        internal const int DATABASEID = 7;
        internal const int DATABASENAME = 6;
        internal const int DURATION = 16;
        internal const int ERROR = 17;
        internal const int EVENTCLASS = 0;
        internal const int EVENTSUBCLASS = 1;
        internal const int HOSTNAME = 4;
        internal const int LOGINNAME = 5;
        internal const int OBJECTID = 8;
        internal const int OBJECTNAME = 11;
        internal const int OBJECTTYPE = 9;
        internal const int OWNERNAME = 12;
        internal const int PARENTNAME = 10;
        internal const int PERMISSIONS = 21;
        /// <summary>
        /// The second argument 1 reads only the named file, not any rollover files that follow it.
        /// </summary>
        private static readonly string COUNT_QUERY_FORMAT = 
            @"
SELECT COUNT(*)
FROM ::fn_trace_gettable('{0}', 1)";
        internal const int SERVERNAME = 2;
        internal const int SESSIONLOGINNAME = 18;
        internal const int STARTTIME = 15;
        internal const int SUCCESS = 19;
        /// <summary>
        /// Lists the same 22 columns in the same order as QUERY_FORMAT, e.g. TextData at 14 and
        /// TransactionId at 13.
        /// </summary>
        internal static readonly TraceColumnId[] SUPPORTED_TRACE_COLUMN_IDS =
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
            TraceColumnId.Error,
            TraceColumnId.SessionLoginName,
            TraceColumnId.Success,
            TraceColumnId.ColumnPermissions,
            TraceColumnId.Permissions
        };
        /// <summary>
        /// ISNULL fills ServerName and DatabaseName from the current connection when the trace did
        /// not record them.
        /// </summary>
        internal const string QUERY_FORMAT =
            @"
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
	Error,
	SessionLoginName,
	Success,
	ColumnPermissions,
	Permissions FROM ::fn_trace_gettable('{0}', 1)
";
        internal const int TEXTDATA = 14;
        internal const int TRANSACTIONID = 13;

        /// <summary>
        /// Returns a formatted query which counts the number of records in the trace file.
        /// </summary>
        /// <param name="traceFileName">The trace file which will be used.</param>
        /// <returns>A formatted count query string.</returns>
        public static string GenerateCountQuery(string traceFileName)
        {
            // The file name is embedded as a quoted literal, so single quotes must be doubled
            // first.
            return string.Format(CultureInfo.InvariantCulture, COUNT_QUERY_FORMAT, EscapeSqlLiteral(traceFileName));
        }

        /// <summary>
        /// Returns a formatted query which will select all trace properties contained in each of the supported trace columns.
        /// </summary>
        /// <param name="traceFileName">The trace file which will be used.</param>
        /// <returns>A formatted select column list query string.</returns>
        public static string GenerateQuery(string traceFileName)
        {
            return string.Format(CultureInfo.InvariantCulture, QUERY_FORMAT, EscapeSqlLiteral(traceFileName));
        }

        /// <summary>
        /// Doubles single quotes, e.g. O'Brien becomes O''Brien; null stays null, which
        /// string.Format renders as an empty name.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
