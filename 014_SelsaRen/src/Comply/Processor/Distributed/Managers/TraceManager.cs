/*
 * Controls one server-side SQL Server trace through scripts built by TraceProperties. StartTrace
 * creates the trace and stores its TraceId, configures the chosen events and optional column
 * filters, then starts it. StopTrace and RemoveTrace later act on that stored id. The static
 * methods remove traces by id, or remove every trace that GetPossibleComplyTracesInfo reports.
 * Each operation opens its own connection, and a nonzero status code raises TraceException.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Managers
{
    public class TraceManager
    {
        public TraceManager(string targetSqlServerConnection, string targetTraceFileName, TraceEventId[] traceEventIds,
            TraceFilterParameter[] filterParameters)
        {
            TargetSqlServerConnection = targetSqlServerConnection;
        	TargetTraceFileName = targetTraceFileName;
            FilterParameters = filterParameters;
            TraceEventIds = traceEventIds;
        }

        public string TargetSqlServerConnection { get; private set; }
        public string TargetTraceFileName { get; private set; }
        public TraceEventId[] TraceEventIds { get; private set; }
        public TraceFilterParameter[] FilterParameters { get; private set; }

        /// <summary>
        /// Stays 0 until StartTrace creates a trace, so StopTrace or RemoveTrace called before then
        /// run with id 0.
        /// </summary>
        public int TraceId { get; private set; }

        /// <summary>
        /// Sends the stop script on this connection, then calls RemoveTrace, which opens a second
        /// connection and sends the stop script again before closing the trace.
        /// </summary>
        public void StopTrace()
        {
            using (var con = SqlHelper.OpenConnection(TargetSqlServerConnection))
            {
                var result = (int)SqlHelper.ExecuteScalar(con, TraceProperties.GenerateTraceStopScript(TraceId), SqlHelper.COMMAND_TIMEOUT);
                if (result != 0) throw new TraceException(MiscFormatting.FormatWith("Trace stop error: {0}", result));

                RemoveTrace();
            }
        }

        public void StartTrace()
        {
            try
            {
                // Clears any trace still held under the current TraceId. Errors are ignored, for
                // example on a first start when no trace exists yet.
                RemoveTrace();
            }
            catch
            {
                // no previously configured traces detected
            }

            // Drops the extension but keeps the folder, so "C:\T\audit.trc" becomes "C:\T\audit".
            var newFileName = Path.Combine(Directory.GetParent(TargetTraceFileName).FullName,
                                           Path.GetFileNameWithoutExtension(TargetTraceFileName));
            using (var con = SqlHelper.OpenConnection(TargetSqlServerConnection))
            {
                // Expects one row holding a status code and the new trace id. First throws if no
                // row comes back. The timeout here is a fixed 30 rather than COMMAND_TIMEOUT.
                var result = SqlHelper
                    .GetData(con, TraceProperties.GenerateTraceCreateScript(newFileName, false), r => new { Result = r.GetInt32(0), TraceId = r.GetInt32(1) }, 30)
                    .First();
                if (result.Result != 0) throw new TraceException(MiscFormatting.FormatWith("Create trace failed {0}", result.Result));

                TraceId = result.TraceId;
                SqlHelper.ExecuteQuery(con, TraceProperties.GenerateConfigurationScript(TraceId, TraceEventIds), SqlHelper.COMMAND_TIMEOUT);
                // Filters are logged and applied only when at least one is given. A null or empty
                // array leaves the trace unfiltered.
                if (FilterParameters != null && FilterParameters.Any())
                {
                    var filterScriptList = FilterParameters.Select(p => MiscFormatting.FormatWith("{0} {1} {2} {3}", p.LogicalOperation, p.ColumnId, p.ComparisonOperation, p.Value)).ToList();
                    LogHelper.Log("Explicit filter on trace {0} is set. Filter conditions: {1}", TraceId, string.Join(" ", filterScriptList));
                    TraceProperties.SetupTraceFilterOnColumns(con, TraceId, FilterParameters);
                }
                else
                {
                    LogHelper.Log("Explicit filter on trace {0} is not specified - raw trace is generated", TraceId);
                }

                var startResult = (int)SqlHelper.ExecuteScalar(con, TraceProperties.GenerateTraceStartScript(TraceId), SqlHelper.COMMAND_TIMEOUT);
                if (startResult != 0) throw new TraceException(MiscFormatting.FormatWith("Trace start error: {0}", startResult));
            }
        }

        public void RemoveTrace()
        {
            RemoveTrace(TargetSqlServerConnection, TraceId);
        }

		#region public static methods

		/// <summary>
		/// Removes the traces one at a time. The first removal that fails throws, and any traces
		/// after it are left in place.
		/// </summary>
		public static void RemoveAllActiveTraces(string connectionString)
		{
			using (var con = SqlHelper.OpenConnection(connectionString))
			{
                var possibleTraceInfo = TraceProperties.GetPossibleComplyTracesInfo(con).ToList();
                foreach (var traceInfo in possibleTraceInfo)
                {
                    RemoveTrace(connectionString, traceInfo.id);
                }
			}
		}

        /// <summary>
        /// Only the stop result is checked; the result of the close script is ignored.
        /// </summary>
        public static void RemoveTrace(string connectionString, int traceId)
        {
            using (var con = SqlHelper.OpenConnection(connectionString))
            {
                var result = (int)SqlHelper.ExecuteScalar(con, TraceProperties.GenerateTraceStopScript(traceId), SqlHelper.COMMAND_TIMEOUT);
                if (result != 0) throw new TraceException(MiscFormatting.FormatWith("Trace stop error: {0}", result));

                SqlHelper.ExecuteScalar(con, TraceProperties.GenerateTraceCloseScript(traceId), SqlHelper.COMMAND_TIMEOUT);
            }
        }

		#endregion
	}
}
