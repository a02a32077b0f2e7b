using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Event.Mappings;

namespace SelsaRen.Audit.Processor.Distributed
{
	public class TraceCollectingManger
	{
		/// <summary>
		/// The connection string and server name are passed in; the server name is copied onto
		/// every event.
		/// </summary>
		public static List<TraceEvent> GetEventsFromTrace(string traceFileName, string traceConnectionString, string serverName)
		{
			var query = TraceGetTableQueryProperties.GenerateQuery(traceFileName);
			return SqlHelper.GetData(traceConnectionString, query, r => TraceCollectingManger.CreateTraceEvent(r, serverName))
			.ToList();
		}

		public static List<TraceFileInfo> GetUncollectedTraceFiles(string activeTraceFolder, string connectionString)
		{
			var result = new List<TraceFileInfo>();

			var possibleFinishedTraceFiles = TraceProperties.GetPossibleFinishedTraceFiles(activeTraceFolder);
			// Returning here when there are no candidate files avoids opening a SQL connection.
			if (possibleFinishedTraceFiles.Count() == 0)
				return result;

			using (var sqlConnection = SqlHelper.TryOpenConnection(connectionString))
			{
				// If the connection cannot be opened, no files are returned, so the collector just
				// retries on a later call.
				if (sqlConnection == null)
					return result;

				// Retrieve list on currently running complying traces
				var activeTraces = TraceProperties.GetPossibleComplyTracesInfo(sqlConnection).Select(p => p.fileName).ToList();

				// Get list of traces excluding running complying only traces
				var newFinished = possibleFinishedTraceFiles.Where(f => !activeTraces.Contains(f, StringComparer.InvariantCultureIgnoreCase)).ToList();

				// If any new finished types have been found. Use it. Otherwise use all active (upgraded) complying traces.  As soon as a new trace file is created
				// the active, complying traces, will then be converted into non-complying files and we will be able to start reading from it
				// using the other branch in this IF

				var traces = activeTraces;
				// Files from active traces are marked as not finished, so callers must not treat
				// them as complete.
				var isFinished = false;
				if (newFinished.Count > 0)
				{
					traces = newFinished;
					isFinished = true;
				}

				foreach (var trace in traces)
				{
					result.Add(new TraceFileInfo() { FileName = trace, IsFinishedTrace = isFinished, CreateTime = File.GetCreationTime(trace) });
				}

				return result;
			}
		}

		private static TraceEvent CreateTraceEvent(SqlDataReader r, string serverName)
		{
			var tr = new TraceEvent();
			tr.ServerName = serverName;

			// Column positions must match the column order in the query from
			// TraceGetTableQueryProperties; the ordinals are not in sequence, for example
			// StartTime is 15.
			tr.EventClass = (TraceEventId?)(r.GetValue(0) as int?);
			// A NULL subclass becomes 0, while the other numeric columns stay nullable.
			tr.EventSubClass = r.GetValue(1) as int? ?? 0;
			tr.StartTime = r.GetValue(15) as DateTime?;
			tr.Duration = r.GetValue(16) as int?;

			tr.ApplicationName = r.GetValue(3) as string;
			tr.HostName = r.GetValue(4) as string;
			tr.LoginName = r.GetValue(5) as string;
			// Get DB Name from CurrentDB or Database name. Is still best effort type data, with some cases, the kind of 
			// stuff the tracing system can't respond to, e.g. Query Using outside context of specific DB, but no DB specified in query.
			// To avoid tracing the whole look-up environment needed for every context switch, just accept this limitation.
			tr.DatabaseName = r.GetValue(6) as string;
			tr.DatabaseId = r.GetValue(7) as int?;
			tr.ObjectId = r.GetValue(8) as int?;

			// Sometimes Trace reports object types that just don't exist. This is expected behaviour
			// http://technet.microsoft.com/en-us/library/ms190764(v=sql.105).aspx http://msdn.microsoft.com/en-us/library/ee286778(v=sql.110).aspx#objtype
			tr.ObjectType = GetObjectType(r.GetValue(9) as int?);

			tr.ParentName = r.GetValue(10) as string;
			tr.OwnerName = r.GetValue(12) as string;
			tr.ObjectName = r.GetValue(11) as string;
			tr.TransactionId = r.GetValue(13) as long?;
			tr.TextData = r.GetValue(14) as string;
			tr.Error = r.GetValue(17) as int?;
			tr.SessionLoginName = r.GetValue(18) as string;
			tr.Success = r.GetValue(19) as int?;
			tr.ColumnPermissions = r.GetValue(20) as int?;
			tr.Permissions = r.GetValue(21) as long?;

			// Map to the original login for Ch and I
			if (tr.EventClass == TraceEventId.ChangeDatabaseOwner)
			{
				tr.LoginName = tr.SessionLoginName;
			}

			return TruncateStringData(tr);
		}

		private static SqlObjectType GetObjectType(int? objectType)
		{
			if (!objectType.HasValue)
			{
				return SqlObjectType.Unknown;
			}

			var objectTypeValue = SqlObjectType.Unknown;
			// Unknown trace object types fall back to Unknown, because TryGetValue leaves the
			// preset value when there is no match.
			TraceObjectTypeToObjectType.TryGetValue(objectType.Value, out objectTypeValue);
			return objectTypeValue;
		}

		/// <summary>
		/// Truncate if needed
		/// </summary>
		private static string TruncateString(string value, int size)
		{
			if (value != null && value.Length > size)
			{
				// The result has size - 1 characters, not size; for a 250-character value with
				// size 200 this gives 199.
				return value.Substring(0, size - 1);
			}
			return value;
		}

		/// <summary>
		/// Client and ApplicationName can only be 200 chars
		/// </summary>
		private static TraceEvent TruncateStringData(TraceEvent tr)
		{
			tr.ApplicationName = TraceCollectingManger.TruncateString(tr.ApplicationName, 200);
			tr.HostName = TraceCollectingManger.TruncateString(tr.HostName, 200);
			return tr;
		}
	}
}
