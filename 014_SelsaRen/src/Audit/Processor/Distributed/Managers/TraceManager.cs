/*
 * Manages one trace on a target server connection. StartTrace first tries to remove the trace
 * under the current TraceId and ignores any failure. It then runs a create script, keeps the
 * returned id in TraceId, applies the event configuration and any column filters, and starts the
 * trace. StopTrace and RemoveTrace act on whatever TraceId holds, which is 0 until a create
 * succeeds. Any nonzero script result becomes a TraceException.
 */
using System.Data.Common;
using System.Linq;
using SelsaRen.Audit.Processor.Distributed.TargetDataLayer;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Processor.Distributed.Trace.Audit;

namespace SelsaRen.Audit.Processor.Distributed.Managers
{
	public class TraceManager
	{
		public TraceManager(string targetSqlServerConnection, string targetTraceFileName, TraceEventId[] traceEventIds, TraceFilterParameter[] filterParameters)
		{

			TargetSqlServerConnection = targetSqlServerConnection;
			TargetTraceFileName = targetTraceFileName;
			FilterParameters = filterParameters;
			TraceEventIds = traceEventIds;
		}

		public TraceFilterParameter[] FilterParameters { get; private set; }

		public string TargetSqlServerConnection { get; private set; }

		public string TargetTraceFileName { get; private set; }

		public TraceEventId[] TraceEventIds { get; private set; }

		public int TraceId { get; private set; }

		/// <summary>
		/// The trace list is read into memory with ToList before any removal runs. Each removal
		/// opens its own connection while cn stays open. The first failure throws and leaves the
		/// remaining traces in place.
		/// </summary>
		public static void RemoveAllActiveTraces(string connectionString)
		{
			using (var cn = SqlHelper.OpenConnection(connectionString))
			{
				foreach (var trace in TraceProperties.GetPossibleComplyTracesInfo(cn).ToList())
				{
					RemoveTrace(connectionString, trace.id);
				}
			}
		}

		public static void RemoveTrace(string connectionString, int traceId)
		{
			using (var cn = SqlHelper.OpenConnection(connectionString))
			{
				// Close is only sent after stop returns 0; a nonzero stop result throws and skips
				// the close.
				var stopped = (int) SqlHelper.ExecuteScalar(cn, TraceProperties.GenerateTraceStopScript(traceId), 120);
				if (stopped != 0)
				{
					throw new TraceException($"Trace stop error: {stopped}");
				}
				SqlHelper.ExecuteScalar(cn, TraceProperties.GenerateTraceCloseScript(traceId), 120);
			}
		}

		public void RemoveTrace()
		{
			RemoveTrace(TargetSqlServerConnection, TraceId);
		}

		public void StartTrace()
		{
			// On a first start TraceId is still 0, so this removal can fail; the exception is
			// swallowed so the start can go on.
			try
			{
				RemoveTrace();
			}
			catch
			{
				// Maybe there is no trace started - do nothing
			}

			// Drops the extension but keeps the parent directory, e.g. C:\logs\audit.trc becomes
			// C:\logs\audit.
			var traceNoExt = System.IO.Path.Combine(System.IO.Directory.GetParent(TargetTraceFileName).FullName, System.IO.Path.GetFileNameWithoutExtension(TargetTraceFileName));

			using (var cn = SqlHelper.OpenConnection(TargetSqlServerConnection))
			{
				// Column 0 of the first row is the result code and column 1 the new id; First
				// throws if the script returns no rows.
				var result = SqlHelper.GetData(cn, TraceProperties.GenerateTraceCreateScript(traceNoExt, false), r => new { Result = r.GetInt32(0), TraceId = r.GetInt32(1) }, 30).First();

				if (result.Result != 0)
				{
					throw new TraceException($"Create trace failed {result.Result}");
				}

				// TraceId changes only after a zero result, so a failed create leaves the previous
				// id.
				TraceId = result.TraceId; // if create is ok - get id
				
				var script = TraceProperties.GenerateConfigurationScript(TraceId, TraceEventIds);

				SqlHelper.ExecuteQuery(cn, script, 120);

				if (FilterParameters != null && FilterParameters.Any())
				{
					var user = FilterParameters.Select(p => $"{p.LogicalOperation} {p.ColumnId} {p.ComparisonOperation} {p.Value}").ToList();
					Logger.Info("Explicit filter on trace {0} is set. Filter conditions: {1}", TraceId, string.Join(" ", user));

					TraceProperties.SetupTraceFilterOnColumns(cn, TraceId, FilterParameters);

				}
				else
				{
					Logger.Info("Explicit filter on trace {0} is not specified - raw trace is generated", TraceId);
				}

				// The start runs last, after the configuration and filters are in place.
				var started = (int) SqlHelper.ExecuteScalar(cn, TraceProperties.GenerateTraceStartScript(TraceId), 120);

				if (started != 0)
				{
					throw new TraceException($"Trace start error: {started}");
				}
			}
		}

		public void StopTrace()
		{
			using (var cn = SqlHelper.OpenConnection(TargetSqlServerConnection))
			{
				var stopped = (int) SqlHelper.ExecuteScalar(cn, TraceProperties.GenerateTraceStopScript(TraceId), 120);
				if (stopped != 0)
				{
					throw new TraceException($"Trace stop error: {stopped}");
				}
				// RemoveTrace sends the stop again before the close, so the trace is stopped
				// twice.
				RemoveTrace();
			}
		}
	}
}
