/*
 * Reads SQL Server trace rows into TraceEvent objects and picks which trace files are ready to
 * collect. GetUncollectedTraceFiles compares the trace files found in the active trace folder with
 * the files of traces still running on the server. It reports the finished ones, or the active
 * ones when none are finished. GetEventsFromTrace runs the query built for one file and turns each
 * row into a TraceEvent through CreateTraceEvent, which also shortens long strings. All methods
 * are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class TraceCollectingManger
    {
        #region Trace manipulation

        /// <summary>
        /// Each row of the query generated for traceFileName becomes a TraceEvent stamped with
        /// serverName, and the rows are materialized into a list before returning.
        /// </summary>
        public static List<TraceEvent> GetEventsFromTrace(string traceFileName, string traceConnectionString, string serverName)
        {
            return
                    SqlHelper.GetData(traceConnectionString,
                    // query part
                    TraceGetTableQueryProperties.GenerateQuery(traceFileName),
                    // command part
                    r => CreateTraceEvent(r, serverName))
                    .ToList();
        }


        #endregion

        /// <summary>
        /// An empty result covers both a connection that cannot be opened and a folder with no
        /// candidate files.
        /// </summary>
        public static IEnumerable<TraceFileInfo> GetUncollectedTraceFiles(string activeTraceFolder, string connectionString)
        {
            var uncollectedTraceFiles = new List<TraceFileInfo>();

            var tuple = SqlHelper.TryOpenConnection(connectionString);
            // Item1 tells whether the connection opened, and Item3 holds that connection, which
            // the using block below disposes.
            if (!tuple.Item1)
            {
                return uncollectedTraceFiles;
            }

            using (var conn = tuple.Item3)
            {
                // #1 take all possible trace files files 
                var possibleFinishedTraceFiles = TraceProperties.GetPossibleFinishedTraceFiles(activeTraceFolder);
                if (possibleFinishedTraceFiles.Count() == 0)
                {
                    return uncollectedTraceFiles;
                }

                // #2 get active trace files that are selected via trace with id from processed trace file,
                // there will be already active new trace files, so is not good to perform it at the start of the process 
                List<string> activeTraces = TraceProperties
                    .GetPossibleComplyTracesInfo(conn)
                    .Select(p => p.fileName).ToList();

                // #3 remove from possible trace files those that are still active
                var finishedTraceFiles =
                    possibleFinishedTraceFiles
                        .Where(
                            f =>
                                !activeTraces.Contains(f, StringComparer.InvariantCultureIgnoreCase)
                            );
                // Each remaining file counts as finished, and its creation time is read from the
                // file system, so fileName is used as a path here.
                foreach (var fileName in finishedTraceFiles)
                {
                    uncollectedTraceFiles.Add(new TraceFileInfo()
                    {
                        FileName = fileName,
                        IsFinishedTrace = true,
                        CreateTime = File.GetCreationTime(fileName)
                    });

                }
                // Active files are returned only when nothing is finished, flagged IsFinishedTrace
                // = false. With folder files A and B both active, A and B come back unfinished.
                // With folder files A, B and C and only A and B active, only C is returned.
                if (uncollectedTraceFiles.Count == 0)
                {
                    foreach (var fileName in activeTraces)
                    {
                        uncollectedTraceFiles.Add(new TraceFileInfo()
                        {
                            FileName = fileName,
                            IsFinishedTrace = false,
                            CreateTime = File.GetCreationTime(fileName)
                        });
                    }
                }
                return uncollectedTraceFiles;
            }
        }

        /// <summary>
        /// Columns are read with 'as' casts, so a DBNull or a value of another type gives null
        /// instead of throwing.
        /// </summary>
        private static TraceEvent CreateTraceEvent(SqlDataReader r, string serverName)
        {

            var traceEvent = new TraceEvent() { ServerName = serverName };
            // EventClass is cast to the enum only when the column holds an int, and otherwise
            // stays null.
            traceEvent.EventClass  = r.GetValue(TraceGetTableQueryProperties.EVENTCLASS) as int? != null ? (TraceEventId)(r.GetValue(TraceGetTableQueryProperties.EVENTCLASS) as int?) : (TraceEventId?)null;
            // A missing subclass becomes 0 rather than null.
            traceEvent.EventSubClass = (r.GetValue(TraceGetTableQueryProperties.EVENTSUBCLASS) as int?) ?? 0;
            // The implicit DateTime-to-DateTimeOffset conversion takes its offset from the value's
            // Kind.
            traceEvent.StartTime = r.GetValue(TraceGetTableQueryProperties.STARTTIME) as DateTime? != null
                                       ? (DateTimeOffset)(r.GetValue(TraceGetTableQueryProperties.STARTTIME) as DateTime?)
                                       : (DateTimeOffset?)null;
            traceEvent.Duration = r.GetValue(TraceGetTableQueryProperties.DURATION) as int?;
            traceEvent.ApplicationName = r.GetValue(TraceGetTableQueryProperties.APPLICATIONNAME) as string;
            traceEvent.HostName = r.GetValue(TraceGetTableQueryProperties.HOSTNAME) as string;
            traceEvent.LoginName = r.GetValue(TraceGetTableQueryProperties.LOGINNAME) as string;
            traceEvent.DatabaseName = r.GetValue(TraceGetTableQueryProperties.DATABASENAME) as string;
            traceEvent.DatabaseId = r.GetValue(TraceGetTableQueryProperties.DATABASEID) as int?;
            traceEvent.ObjectId = r.GetValue(TraceGetTableQueryProperties.OBJECTID) as int?;
            traceEvent.ObjectType = Mappings.GetObjectType(r.GetValue(TraceGetTableQueryProperties.OBJECTTYPE) as int?);
            traceEvent.ParentName = r.GetValue(TraceGetTableQueryProperties.PARENTNAME) as string;
            traceEvent.OwnerName = r.GetValue(TraceGetTableQueryProperties.OWNERNAME) as string;
            traceEvent.ObjectName = r.GetValue(TraceGetTableQueryProperties.OBJECTNAME) as string;
            traceEvent.TransactionId = r.GetValue(TraceGetTableQueryProperties.TRANSACTIONID) as long?;
            traceEvent.TextData = r.GetValue(TraceGetTableQueryProperties.TEXTDATA) as string;
            traceEvent.Error = r.GetValue(TraceGetTableQueryProperties.ERROR) as int?;
            traceEvent.SessionLoginName = r.GetValue(18) as string;
            traceEvent.Success = r.GetValue(19) as int?;
            traceEvent.ColumnPermissions = r.GetValue(20) as int?;
            traceEvent.Permissions = r.GetValue(21) as long?;

            // if EventClass is Audit Login -> need to assign to LoginName SessionLoginName
            // http://msdn.microsoft.com/en-us/library/ms190989(v=sql.105).aspx#remarks
            if (traceEvent.EventClass == TraceEventId.AuditLogin)
            {
                traceEvent.LoginName = traceEvent.SessionLoginName;
            }
            // Shortening runs after the login swap, on the finished event.
            return TruncateStringData(traceEvent);
        }

        /// <summary>
        /// Only ApplicationName and HostName are shortened, with a limit of 200, and the same
        /// object is changed in place and returned.
        /// </summary>
        private static TraceEvent TruncateStringData(TraceEvent tr)
        {
            tr.ApplicationName = TruncateString(tr.ApplicationName, 200);
            tr.HostName = TruncateString(tr.HostName, 200);
            return tr;
        }

        private static string TruncateString(string value, int size)
        {
            // Null values and values no longer than size are returned unchanged.
            if ((value != null) && (value.Length > size))
            {
                return value.Substring(0, size - 1);
            }
            return value;
        }
    }
}
