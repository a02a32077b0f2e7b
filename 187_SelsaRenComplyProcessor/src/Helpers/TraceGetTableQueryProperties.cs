using System.Globalization;

namespace SelsaRen.Comply.Processor.Helpers
{
	/// <summary>
	/// Columns defined and returned by ::fn_trace_gettable() system function
	/// </summary>
	internal static class TraceGetTableQueryProperties
	{
		/// <summary>
		/// The start time the event begins (if available)
		/// </summary>
		internal const int START_TIME = 0;

		/// <summary>
		/// The trace event class capturing the event (if available).
		/// </summary>
		internal const int EVENT_CLASS = 1;

		/// <summary>
		/// The trace event subclass capturing the event (if available)
		/// </summary>
		internal const int EVENT_SUB_CLASS = 2;

		/// <summary>
		/// Name of the SQL Server instance where the event occurred (if available)
		/// </summary>
		internal const int SERVER_NAME = 3;

		/// <summary>
		/// SQL Server-client application that created the connection to the instance of SQL Server (if available). 
		/// This column is populated with the values passed by the application rather than the displayed name 
		/// of the program.
		/// </summary>
		internal const int APPLICATION_NAME = 4;

		/// <summary>
		/// Client workstation name (if available)
		/// </summary>
		internal const int CLIENT_HOST_NAME = 5;

		/// <summary>
		/// Security login name of the connection submitting the event (if available). 
		/// This name is in the form of DOMAIN\username for Windows NT® integrated security and is in the form of username for SQL Server security.
		/// </summary>
		internal const int LOGIN_NAME = 6;

		/// <summary>
		/// SQL Server security identification number (SID) for the security login name of the connection submitting the event (if available).
		/// </summary>
		internal const int LOGIN_SID = 7;

		/// <summary>
		/// Name of the database in use when SQL Server traced the event (if available)
		/// </summary>
		internal const int DATABASE_NAME = 8;

		/// <summary>
		/// ID of the database specified by the USE database_name statement, or, by default, ID of the database set for the connection by SQL Server (if available).
		/// </summary>
		internal const int DATABASE_ID = 9;

		/// <summary>
		/// Success or failure of the event; success = 1, failure = 0
		/// </summary>
		internal const int SUCCESS = 10;

		/// <summary>
		/// Whether the event occurred on a system process; 1 = system, 0 = user.
		/// </summary>
		internal const int IS_SYSTEM = 11;

		/// <summary>
		/// Type of object (if available)
		/// </summary>
		internal const int OBJECT_TYPE = 12;

		/// <summary>
		/// ID of the object being referenced (if available)
		/// </summary>
		internal const int OBJECT_ID = 13;

		/// <summary>
		/// Schema name of the object being referenced (if available)
		/// </summary>
		internal const int OBJECT_SCHEMA_NAME = 14;

		/// <summary>
		/// Object name referenced in the event (if available)
		/// </summary>
		internal const int OBJECT_NAME = 15;

		/// <summary>
		/// Retrieves the system-assigned ID of the transaction (if available).
		/// </summary>
		internal const int TRANSACTION_ID = 16;

		/// <summary>
		/// Contains the text value available in the trace as Transact-SQL statement or as a 7.0 stored procedure call, or as SQL batch, lock escalation, or attention event 
		/// (if available). The trace statistics queue writer retrieves the data from here.
		/// </summary>
		internal const int TEXT_DATA = 17;

		/// <summary>
		/// The time at which the event ended (if available). This value is not captured for existing starting events; such as SQL:BatchStarting.
		/// </summary>
		internal const int END_TIME = 18;

		/// <summary>
		/// Displays how long the event took to execute, in milliseconds. This column is not populated by starting events, such as SP:Starting, 
		/// SQL:BatchStarting, and SP:StmtStarting; all other event classes populate this column.
		/// </summary>
		internal const int DURATION = 19;

		/// <summary>
		/// Login name of the client session. This might be different from LoginName for connection pooling.
		/// </summary>
		internal const int SESSION_LOGIN_NAME = 20;

		/// <summary>
		/// Error number of the given event
		/// </summary>
		internal const int ERROR = 21;

		/// <summary>
		/// Name of the source server; populated only if the event occurs as a result of a distributed query.
		/// </summary>
		internal const int LINKED_SERVER_NAME = 22;

		/// <summary>
		/// Name of the saved login name being changed (if available).
		/// </summary>
		internal const int TARGET_LOGIN_NAME = 23;

		/// <summary>
		/// SQL Server security ID (SID) of the saved login name being changed (if available)
		/// </summary>
		internal const int TARGET_LOGIN_SID = 24;

		/// <summary>
		/// Name of the saved user name being changed (if available)
		/// </summary>
		internal const int TARGET_USER_NAME = 25;

		/// <summary>
		/// OFFSET column definition
		/// </summary>
		internal const int OFFSET = 26;

		/// <summary>
		/// Column order must match the index constants above, since readers use them as positions:
		/// StartTime is 0 and Offset is 26. ParentName sits at 14, the OBJECT_SCHEMA_NAME slot, so
		/// adding, removing or reordering a column here means renumbering every constant after it.
		/// </summary>
		private const string QUERY_FORMAT =
@"
SELECT
	StartTime,
	EventClass,
	EventSubClass,
	ISNULL(ServerName, @@SERVERNAME) AS ServerName,
	ApplicationName,
	HostName,
	LoginName,
	LoginSid,	
	ISNULL(DatabaseName, DB_NAME(DatabaseID)) AS DatabaseName,
	DatabaseID,
	Success,
	IsSystem,
	ObjectType,
	ObjectID,
	ParentName,
	ObjectName,
	TransactionID,
	TextData,	
	EndTime,
	Duration,
	SessionLoginName,
	Error,
	LinkedServerName,
	TargetLoginName,
	TargetLoginSid,
	TargetUserName,
	Offset
FROM ::fn_trace_gettable('{0}', 1)";

		/// <summary>
		/// Builds the per-event query for one trace file path, with the path embedded as a string
		/// literal rather than sent as a parameter.
		/// </summary>
		internal static string GenerateQuery(string traceFileName)
		{
			// The path is escaped before formatting, because braces in the template are read by
			// string.Format and a quote in the path would end the SQL literal early.
			return string.Format(CultureInfo.InvariantCulture, QUERY_FORMAT, EscapeLiteral(traceFileName));
		}

		/// <summary>
		/// Counts rows in the same file but leaves out event class 88. The main query has no such
		/// filter, so this count can be lower than the number of rows that query returns.
		/// </summary>
		private static readonly string COUNT_QUERY_FORMAT =
@"
SELECT COUNT(*)
FROM ::fn_trace_gettable('{0}', 1)
WHERE EventClass <> " + 88.ToString();


		/// <summary>
		/// Escapes the path the same way as GenerateQuery so that both queries read the same file.
		/// </summary>
		internal static string GenerateCountQuery(string traceFileName)
		{
			return string.Format(CultureInfo.InvariantCulture, COUNT_QUERY_FORMAT, EscapeLiteral(traceFileName));
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside one T-SQL string literal. For
		/// example, C:\O'Brien.trc becomes C:\O''Brien.trc.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			// A null value passes through as null; string.Format then inserts nothing, so the
			// query reads from an empty path literal.
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// This list is independent of the index constants and is not in result order. It names
		/// more columns than the query selects, such as SPID and RoleName, so it cannot be used to
		/// find positions in a result row.
		/// </summary>
		internal static readonly TraceColumnId[] SUPPORTED_TRACE_COLUMN_IDS = new[]{
			TraceColumnId.ApplicationName, TraceColumnId.BigintData1, TraceColumnId.BigintData2,
			TraceColumnId.BinaryData, TraceColumnId.ClientProcessId, TraceColumnId.ColumnPermissions,
			TraceColumnId.DatabaseId, TraceColumnId.DatabaseName, TraceColumnId.Duration, TraceColumnId.EndTime,
			TraceColumnId.Error, TraceColumnId.EventClass, TraceColumnId.EventSubClass, TraceColumnId.FileName, TraceColumnId.GUID,
			TraceColumnId.HostName, TraceColumnId.IntegerData, TraceColumnId.IntegerData2, TraceColumnId.IsSystem,
			TraceColumnId.LinkedServerName, TraceColumnId.LoginName, TraceColumnId.LoginSid, TraceColumnId.ObjectId,
			TraceColumnId.ObjectId2, TraceColumnId.ObjectName, TraceColumnId.ObjectType, TraceColumnId.OwnerID,
			TraceColumnId.OwnerName, TraceColumnId.ParentName, TraceColumnId.Permissions, TraceColumnId.RoleName,
			TraceColumnId.RowCounts, TraceColumnId.SPID, TraceColumnId.ServerName, TraceColumnId.SessionLoginName,
			TraceColumnId.Severity, TraceColumnId.SourceDatabaseID, TraceColumnId.StartTime, TraceColumnId.State,
			TraceColumnId.Success, TraceColumnId.TargetLoginName, TraceColumnId.TargetLoginSid, TraceColumnId.TargetUserName,
			TraceColumnId.TextData, TraceColumnId.TransactionId, TraceColumnId.Type, TraceColumnId.Offset
		};
	}
}
