/*
 * Manages SQL Server traces for auditing and turns the rows they record into AuditEvent records.
 * The static constructor indexes Mappings.OperationMapList into two lookup tables, and
 * GetOperationType reads them later. Trace rows read by GetEventsFromTrace go through
 * FilterEvents: they are grouped by transaction id, split at each completed statement, relabelled
 * for CLOSE MASTER KEY and CLOSE SYMMETRIC KEY, mapped to operations, pre-filtered and checked
 * against a CachedFilter. StartNewTrace works in a fixed order on one connection: create the
 * trace, configure it, then start it in a transaction that also stops and closes the other traces
 * that GetPossibleComplyTracesInfo reports.
 */
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Processor.Distributed.Parser;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor.Distributed
{
    /// <summary>
    /// Provides methods for Trace management
    /// </summary>
    public class DistributedCore
    {
        #region Command text

        // Wrapper for stored procedure sp_trace_setstatus
        // Start trace
        private const string START_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 1
SELECT @rc;
";

        // Stop trace
        private const string STOP_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 0
SELECT @rc;
";

        // Close and delete trace definition
        private const string CLOSE_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 2
SELECT @rc;
";

        #endregion

        #region Trace operation filtering functions

        #region Read operation filtering

        // Contains all operations that can be done directly based on trace id, subclass and object type
        private static Dictionary<string, OperationMap> m_directTraceOperations = new Dictionary<string, OperationMap>();
        // Contains all operations that can be done directly based on id and subclass, but an parsing with text-data is required
        private static Dictionary<string, List<OperationMap>> m_parserOperations = new Dictionary<string, List<OperationMap>>();

        /// <summary>
        /// Each OperationMap is registered once for every object type in each of its trace groups,
        /// so a group with an empty TraceObjects list adds nothing, even for maps that need
        /// parsing. Parsed maps go in a list under the short key "class_subclass". Direct maps are
        /// stored under the full key "class_subclass_objecttype". For example, class 20, subclass 3
        /// and object type 5 give the key "20_3_5".
        /// </summary>
        static DistributedCore()
        {
            foreach (OperationMap om in (Mappings.OperationMapList))
            {
                foreach (TraceEventGroup group in om.TraceGroups)
                {
                    foreach (SqlObjectType objectType in group.TraceObjects)
                    {
                        if (om.Parse)
                        {
                            var key = GetShortKey(group.TraceEventClass, group.TraceEventSubclass);
                            // The object type is not part of this key, so a parsed map is appended
                            // once per object type in its group and can appear several times in
                            // one list. GetOperationType takes only the first match, so these
                            // repeats do not change its result.
                            Helper.GetOrCreate(m_parserOperations, key).Add(om);
                        }
                        else
                        {
                            var key = GetKey(group.TraceEventClass, group.TraceEventSubclass, objectType);
                            if (m_directTraceOperations.ContainsKey(key))
                            {
                                // A duplicate is only logged. It is not rejected, and the
                                // assignment below still runs.
                                LogHelper.Warn("OperationMap contains duplicate key for operation: {0}", om.Operation);
                            }
                            // The indexer overwrites any earlier entry, so when two direct maps
                            // share a key, the one registered last wins.
                            m_directTraceOperations[key] = om;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compiles a list of operation types to be collected by the trace depending on audit configuration
        /// </summary>
        /// <returns>List of operation types to be included in the trace</returns>
        public static IEnumerable<OperationType> GetOperations(IEnumerable<Condition> conditions)
        {
            // The condition tree is flattened first so that operation filters nested under other
            // conditions also count.
            List<Condition> allConditions = GetAllConditions(conditions);

            // get all operation filters
            var operationFilters = allConditions.Where(p => p.PropertyName == _<AuditEvent>.GetName(n => n.Operation)).ToList();
            // If no condition filters on Operation, every known operation type is traced.
            if (operationFilters.Count == 0)
            {
                return Mappings.AllOperationTypes.ToList();
            }

            // Results from several filters are added together, not intersected. For example, with
            // all types {A, B, C}, the filter "Contains {A}" plus a non-Contains filter on {A}
            // gives A, then B and C, so all three types.
            List<OperationType> includedFromFilter = new List<OperationType>();
            foreach (var filter in operationFilters)
            {
                if (filter.MatchingOperation == MatchingOperation.Contains)
                {
                    // The Cast fails with InvalidCastException if a value in the filter is not an
                    // OperationType.
                    includedFromFilter.AddRange(filter.Values.Cast<OperationType>());
                }
                else
                {
                    // Any matching operation other than Contains counts as exclusion, so it adds
                    // every known type except the values listed.
                    includedFromFilter.AddRange(Mappings.AllOperationTypes.Except(filter.Values.Cast<OperationType>()));
                }
            }

            // The result is a lazy, de-duplicated sequence. It is built again each time the caller
            // enumerates it.
            return includedFromFilter.Distinct();
        }

        /// <summary>
        /// Returns from a tree of conditions a list of those available
        /// </summary>
        /// <param name="conditions"></param>
        /// <returns></returns>
        public static List<Condition> GetAllConditions(IEnumerable<Condition> conditions)
        {
            // A null tree gives an empty list, not null. Callers can therefore always run LINQ
            // over the result.
            List<Condition> result = new List<Condition>();
            if (conditions == null)
            {
                return result;
            }

            foreach (Condition condition in conditions)
            {
                // The order is depth-first pre-order: each condition comes before its
                // NextConditions, and those come before its next sibling.
                result.Add(condition);
                if (condition.NextConditions != null && condition.NextConditions.Count > 0)
                {
                    result.AddRange(GetAllConditions(condition.NextConditions));
                }
            }

            return result;
        }

        /// <summary>
        /// Collects and filters trace events.
        /// </summary>
        public static List<TraceEvent> GetEventsFromTrace(string traceFileName, string traceConnectionString)
        {
            // Each row is turned into an object by CreateTraceEvent. ToList makes the whole result
            // set be read before the method returns.
            return SqlHelper.GetData(traceConnectionString, 
                TraceGetTableQueryProperties.GenerateQuery(traceFileName), 
                r => CreateTraceEvent(r))
                .ToList();
        }

        /// <summary>
        /// Picks the trace files that should be read next. Finished files that
        /// GetPossibleComplyTracesInfo does not report come first, oldest first. Only when there
        /// are none does the method fall back to the active trace file.
        /// </summary>
        public static IEnumerable<TraceFileInfo> GetUncollectedTraceFileOrderedByAscendingCreationTime(string activeTraceFolder, string connectionString)
        {
            var result = new List<TraceFileInfo>();

            var tryconnect = SqlHelper.TryOpenConnection(connectionString);
            // If the connection cannot be opened, the method returns an empty list instead of
            // throwing. StartNewTrace throws in the same situation.
            if (!tryconnect.Item1)
            {
                return result;
            }

            using (var connection = tryconnect.Item3)
            {
                // The candidate files are sorted by their file-system creation time, so older
                // traces are returned first.
                var inactiveTraces = TraceProperties.GetPossibleFinishedTraceFiles(activeTraceFolder)
                    .Select(fileName => new { fileName, creationTime = File.GetCreationTime(fileName) })
                    .OrderBy(a => a.creationTime)
                    .Select(a => a.fileName)
                    .ToList();
                
                // These are the file names that the server reports for this connection. Any
                // finished file whose name is on this list is skipped.
                var alreadyCollectedTraces = (from p in TraceProperties.GetPossibleComplyTracesInfo(connection)
                             select p.fileName).ToList();

                if (inactiveTraces.Count == 0)
                {
                    return result;
                }
                
                foreach (var inactiveTrace in inactiveTraces)
                {
                    // The file names are compared ignoring case, under the invariant culture, so
                    // paths that differ only in letter case count as the same file.
                    if (!alreadyCollectedTraces.Contains(inactiveTrace, StringComparer.InvariantCultureIgnoreCase))
                    {
                        result.Add(new TraceFileInfo{FileName= inactiveTrace, IsFinishedTrace = true});
                    }
                }
                
                // The active trace is returned, marked as not finished, only when no finished file
                // is left to collect.
                if (result.Count == 0)
                {
                    // GetActiveTrace can return null. The whitespace check then stops an empty
                    // entry from being added.
                    var fileName = GetActiveTrace(connection);
                    if (!fileName.IsNullOrWhiteSpace())
                    {
                        result.Add(new TraceFileInfo{FileName = fileName, IsFinishedTrace = false});
                    }
                }

                return result;
           }
        }

        public static string GetActiveTrace(SqlConnection connection)
        {
            // Returns the first file name reported by GetPossibleComplyTracesInfo, or null when
            // the server reports no trace.
            var queryResults = TraceProperties.GetPossibleComplyTracesInfo(connection).Select(info => info.fileName);
            return queryResults.FirstOrDefault();
        }

        private static TraceEvent CreateTraceEvent(SqlDataReader r)
        {
            // Every column is read with GetValue and an "as" cast. A DBNull or a value of another
            // type therefore becomes null instead of throwing.
            TraceEvent te = new TraceEvent();

            te.ServerName = r.GetValue(TraceGetTableQueryProperties.SERVERNAME) as string;
            // The int column is cast to the nullable enum. A missing class stays null, and GetKey
            // later turns it into -1.
            te.EventClass = (TraceEventId?)(r.GetValue(TraceGetTableQueryProperties.EVENTCLASS) as int?);
            // A missing subclass becomes 0, not null, because both lookup keys need an int
            // subclass.
            te.EventSubClass = r.GetValue(TraceGetTableQueryProperties.EVENTSUBCLASS) as int? ?? 0;
            te.StartTime = r.GetValue(TraceGetTableQueryProperties.STARTTIME) as DateTime?;
            te.Duration = r.GetValue(TraceGetTableQueryProperties.DURATION) as int?;
            te.ApplicationName = r.GetValue(TraceGetTableQueryProperties.APPLICATIONNAME) as string;
            te.HostName = r.GetValue(TraceGetTableQueryProperties.HOSTNAME) as string;
            te.LoginName = r.GetValue(TraceGetTableQueryProperties.LOGINNAME) as string;
            te.DatabaseName = r.GetValue(TraceGetTableQueryProperties.DATABASENAME) as string;
            te.DatabaseId = r.GetValue(TraceGetTableQueryProperties.DATABASEID) as int?;
            te.ObjectId = r.GetValue(TraceGetTableQueryProperties.OBJECTID) as int?;
            // The raw object-type number is translated by Mappings.GetObjectType before it is
            // stored.
            te.ObjectType = Mappings.GetObjectType(r.GetValue(TraceGetTableQueryProperties.OBJECTTYPE) as int?);
            te.ParentName = r.GetValue(TraceGetTableQueryProperties.PARENTNAME) as string;
            te.OwnerName = r.GetValue(TraceGetTableQueryProperties.OWNERNAME) as string;
            te.ObjectName = r.GetValue(TraceGetTableQueryProperties.OBJECTNAME) as string;
            te.TransactionId = r.GetValue(TraceGetTableQueryProperties.TRANSACTIONID) as long?;
            te.TextData = r.GetValue(TraceGetTableQueryProperties.TEXTDATA) as string;
            te.Error = r.GetValue(TraceGetTableQueryProperties.ERROR) as int?;

            return te;
        }

        public static IEnumerable<AuditEvent> FilterEvents(List<TraceEvent> auditEvents, AuditingConfiguration auditingConfiguration)
		{
            // Builds a CachedFilter from the configuration's filter conditions and passes the work
            // to the overload that takes a CachedFilter.
            return FilterEvents(auditEvents, new CachedFilter(auditingConfiguration.FilterConditions));
		}

        /// <summary>
        /// Filters events depending on auditingActivity configuration and collect additional
        /// data about the event if needed
        /// </summary>
        /// <param name="events">List of collected events</param>
        /// <param name="filter">Audit filter to use when filtering events.</param>
        /// <returns>List of filtered events</returns>
		public static IEnumerable<AuditEvent> FilterEvents(List<TraceEvent> events, CachedFilter filter)
		{
            // Transactions are parsed in parallel. AsOrdered keeps the output in transaction
            // order. Each transaction can yield zero or more AuditEvents. PreFilter runs before
            // the configured filter, and it can also clear the TextData of events it keeps.
            List<AuditEvent> result = GetTraceTransactions(events)
                .AsParallel().AsOrdered()
                .Select(t => ParseTraceData(t))
                .SelectMany(t => t)
                .Where(p => PreFilter(p))
                .Where(p => filter.PassesFilter(p))
                .ToList();

            return result;
        }

        private static List<TraceTransaction> GetTraceTransactions(List<TraceEvent> events)
        {
            // Each event without a transaction id is wrapped in a TraceTransaction of its own, so
            // its mapping is never affected by other events.
            var transWithoutTransactionsIds = events.Where(e => !e.TransactionId.HasValue).Select(e => new TraceTransaction(e));
            // Events that share a transaction id are grouped. Each group is split into one piece
            // per completed statement, empty pieces are dropped, and every piece that is left is
            // passed to UpdateSpecialTransactions.
            var result =
                events.Where(e => e.TransactionId.HasValue)
                    .GroupBy(e => e.TransactionId.Value)
                    .Select(e => new TraceTransaction(e))
                    .Select(t => SplitTransaction(t))
                    .SelectMany(t => t)
                    .Where(t => t.TraceEvents.Count > 0)
                    .Foreach<TraceTransaction>(t => UpdateSpecialTransactions(t));
            // The grouped transactions come first, followed by the single-event ones.
            return result.Union(transWithoutTransactionsIds).ToList();
        }

        private static List<AuditEvent> ParseTraceData(TraceTransaction traceTransaction)
        {
            // Transaction markers and completed-statement events are not mapped to operations.
            // SplitTransaction uses them only to mark where pieces end and whether the transaction
            // succeeded.
            var deletableEvents = traceTransaction.TraceEvents.Where(p => p.EventClass != TraceEventId.SqlTransaction
                        && p.EventClass != TraceEventId.SpStmtCompleted
                        && p.EventClass != TraceEventId.SqlStmtCompleted);
            // Every ObjectAccessed event in the piece adds one entry to the access list. The same
            // list is attached to every AuditEvent produced from this transaction.
            var accessedObjects = traceTransaction.TraceEvents
                .Where(p => p.EventClass == TraceEventId.ObjectAccessed)
                .Select(p => new SqlObjectName(p.ParentName, p.ObjectName, p.ObjectType))
                .ToList();

            // This sequence is lazy, so GetOperationType runs again each time it is enumerated: in
            // Any, in justOperations and in the final Select.
            var mapedOperations = deletableEvents.Select(p => GetOperationType(p));
            // If any event maps to an operation marked IgnoreOthers, only the first such mapping
            // is kept, so the transaction yields at most one event.
            if (mapedOperations.Any(p => p.Item1.IgnoreOthers))
            {
                mapedOperations = mapedOperations.Where(p => p.Item1.IgnoreOthers).Take(1);
            }

            // This list of operations is what each mapping's exclusion list is checked against
            // below.
            var justOperations = mapedOperations.Select(p => p.Item1.Operation).ToList();

            // A mapping is dropped if any operation in the same transaction is in its
            // ExcludeOperationsCondition. For example, for operations {X, Y} where Y excludes X,
            // only X survives, unless X also excludes Y.
            var filteredEventsWithConfig = mapedOperations
                .Where(p => !justOperations.Intersect(p.Item1.ExcludeOperationsCondition).Any());

            // Every AuditEvent gets a new Guid. Success comes from the transaction, and the
            // transaction's TextData, when present, replaces the event's own.
            return filteredEventsWithConfig
                .Select(e => new AuditEvent
                {
                    Id = Guid.NewGuid(),
                    Operation = e.Item1.Operation,
                    ServerName = e.Item2.ServerName,
                    ApplicationName = e.Item2.ApplicationName,
                    ClientHostName = e.Item2.HostName,
                    LoginName = e.Item2.LoginName,
                    DatabaseName = SqlHelper.UnquoteSqlName(e.Item2.DatabaseName),
                    DatabaseId = e.Item2.DatabaseId,
                    ObjectId = e.Item2.ObjectId,
                    ObjectType = e.Item2.ObjectType,
                    ObjectName = SqlHelper.UnquoteSqlName(e.Item2.ObjectName),
                    SchemaName = SqlHelper.UnquoteSqlName(e.Item2.ParentName),
                    TransactionId = e.Item2.TransactionId,
                    TextData = string.IsNullOrEmpty(traceTransaction.TextData) ? e.Item2.TextData : traceTransaction.TextData,
                    StartTime = e.Item2.StartTime,
                    Duration = e.Item2.Duration,
                    Error = e.Item2.Error,
                    Success = traceTransaction.Success,
                    AccessListTyped = accessedObjects,
                })
                .ToList();
        }

        /// <summary>
        /// Returns the operation type corresponding to the specified trace event.
        /// Uses the specified trace event's trace event class, trace event subclass and object type
        /// to look up in the Mappings, and determine the proper operation type. 
        /// Uses SQL parsing of the trace event's TextData field in case the subclass and class
        /// alone do not determine the operation type.
        /// </summary>
        private static Tuple<OperationMap, TraceEvent> GetOperationType(TraceEvent traceEvent)
        {
            // The exact key, including the object type, is tried first. Matches here need no SQL
            // parsing.
            string traceKey = GetKey(traceEvent.EventClass, traceEvent.EventSubClass, traceEvent.ObjectType);
            var foo = Helper.TryGetValueEx(m_directTraceOperations, traceKey);
            if (foo.Item1)
            {
                return Tuple.Create(foo.Item2, traceEvent);
            }

            // If there is no exact match, the short key is used, but only when the event has
            // TextData. The text is parsed, and the first map whose Operation equals the parsed
            // operation is chosen.
            traceKey = GetShortKey(traceEvent.EventClass, traceEvent.EventSubClass);
            var bar = Helper.TryGetValueEx(m_parserOperations, traceKey);
            if (bar.Item1 && !string.IsNullOrWhiteSpace(traceEvent.TextData))
            {
                var parsedOperation = SqlParserPool.GetParsedObject(traceEvent.TextData, false).Operation;
                var operation = bar.Item2.FirstOrDefault(p => p.Operation == parsedOperation);
                if (operation != null)
                {
                    return Tuple.Create(operation, traceEvent);
                }
            }

            // all operations aren't known
            return Tuple.Create(new OperationMap { Operation = OperationType.Unknown }, traceEvent);
        }

        /// <summary>
        /// Splits transactions into smaller ones, one per completed statement.
        /// </summary>
        private static List<TraceTransaction> SplitTransaction(TraceTransaction transaction)
        {
            // The last SqlTransaction event in the group decides success: subclass 1 counts as
            // success, and any other subclass as failure. With no such event, Success keeps its
            // current value.
            var lastCoomitRollback = transaction.TraceEvents.LastOrDefault(p => p.EventClass == TraceEventId.SqlTransaction);
            if (lastCoomitRollback != null)
            {
                transaction.Success = lastCoomitRollback.EventSubClass == 1;
            }

            var result = new List<TraceTransaction>();
            // Each completed-statement event closes the current piece and starts a new one. For
            // example, [A, C1, B, C2, T], where C is a completed statement and T is the last
            // transaction event, gives [A, C1] and [B, C2, T].
            var newTransaction = new TraceTransaction { Success = transaction.Success };
            result.Add(newTransaction);
            for (int i = 0; i < transaction.TraceEvents.Count; i++)
            {
                var traceEvent = transaction.TraceEvents[i];
                newTransaction.TraceEvents.Add(traceEvent);
                if (traceEvent.EventClass == TraceEventId.SpStmtCompleted || traceEvent.EventClass == TraceEventId.SqlStmtCompleted)
                {
                    // When the event after a completed statement is the final commit or rollback,
                    // that event is added to the current piece and the loop stops. Any events
                    // after it are not copied.
                    if (transaction.TraceEvents.Count > (i + 1)
                        && transaction.TraceEvents[i + 1] == lastCoomitRollback)
                    {
                        newTransaction.TraceEvents.Add(lastCoomitRollback);
                        break;
                    }
                    else
                    {
                        newTransaction = new TraceTransaction { Success = transaction.Success };
                        // If the last event is a completed statement, this adds an empty piece.
                        // GetTraceTransactions then drops it with its Count > 0 check.
                        result.Add(newTransaction);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Changed CLOSE MASTER KEY operation to Close object (ObjectId 88, SubClass 101),
        /// so it can be treated as close object
        /// </summary>
        /// <param name="tran">Transaction to update</param>
        private static void UpdateSpecialTransactions(TraceTransaction tran)
        {
            // This runs after splitting, so only the events in this piece are searched. The names
            // are compared ignoring case under the current culture.
            if (tran.TraceEvents.Any(e => e.EventClass == TraceEventId.SqlTransaction && string.Equals(e.ObjectName, "CLOSE MASTER KEY", StringComparison.CurrentCultureIgnoreCase)))
            {
                var gets = tran.TraceEvents.FirstOrDefault(e => e.EventClass == TraceEventId.SqlStmtCompleted || e.EventClass == TraceEventId.SpStmtCompleted);
                if (gets != null)
                {
                    // The relabelled event is no longer a completed-statement event, so
                    // ParseTraceData maps it through the OpenObject keys with subclass 101 instead
                    // of skipping it.
                    gets.EventClass = TraceEventId.OpenObject;
                    gets.EventSubClass = 101;
                }
            }

            // This check is separate from the one above. If both key names appear, the same first
            // statement event is overwritten here and ends with subclass 102.
            if (tran.TraceEvents.Any(e => e.EventClass == TraceEventId.SqlTransaction && string.Equals(e.ObjectName, "CLOSE SYMMETRIC KEY", StringComparison.CurrentCultureIgnoreCase)))
            {
                var gets = tran.TraceEvents.FirstOrDefault(e => e.EventClass == TraceEventId.SqlStmtCompleted || e.EventClass == TraceEventId.SpStmtCompleted);
                if (gets != null)
                {
                    gets.EventClass = TraceEventId.OpenObject;
                    gets.EventSubClass = 102;
                }
            }
        }

        /// <summary>
        /// Drops events whose operation is Unknown. It also drops FileReadStart and FileReadEnd
        /// events raised by an application whose name begins with this product's name. Other
        /// file-read events are kept with TextData cleared, and every other event passes unchanged.
        /// </summary>
        private static bool PreFilter(AuditEvent auditEvent)
        {
            if (auditEvent.Operation == OperationType.FileReadEnd || auditEvent.Operation == OperationType.FileReadStart)
            {
                // remove component events
                if (auditEvent.ApplicationName != null && auditEvent.ApplicationName.StartsWith(ProductInfo.Instance.ProductName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
                
                auditEvent.TextData = null; // it does not have valuable information
            }
            else if (auditEvent.Operation == OperationType.Unknown)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns a key that should uniquely identify a TraceEvent
        /// based on its EventClass, EventSubClass and ObjectType
        /// </summary>
        private static string GetKey(TraceEventId? traceEventId, int eventSubClass, SqlObjectType objectType)
        {
            // A null event class becomes -1. For example, a null class, subclass 3 and object type
            // 5 give "-1_3_5". The static constructor and GetOperationType must build keys the
            // same way for lookups to match.
            return string.Format("{0}_{1}_{2}", (int?)traceEventId ?? -1, eventSubClass, (int)objectType);
        }

        /// <summary>
        /// Returns a key that should uniquely identify a TraceEvent
        /// based on its EventClass and EventSubClass
        /// </summary>
        private static string GetShortKey(TraceEventId? traceEventId, int eventSubClass)
        {
            // This key is built like GetKey but leaves out the object type. For example, class 20
            // and subclass 3 give "20_3".
            return string.Format("{0}_{1}", (int?)traceEventId ?? -1, eventSubClass);
        }

        /// <summary>
        /// Creates and starts a new trace file in target folder
        /// </summary>
        /// <param name="traceFolder">Trace target folder</param>
        /// <param name="connectionString">Connection string to use</param>
        /// <param name="auditingConfiguration">Auditing configuration</param>
        /// <returns>FileName of new started trace</returns>
        public static Tuple<string, int> StartNewTrace(string traceFolder, string connectionString, AuditingConfiguration auditingConfiguration)
        {
            // The configured operations are translated into trace event ids. No database list is
            // passed here, so the new trace gets no database-name filter.
            var operationTypes = GetOperations(auditingConfiguration.FilterConditions);
            var traceEvents = TraceProperties.GetTraceEvents(operationTypes);

            return StartNewTrace(traceFolder, connectionString, traceEvents);
        }
      
        /// <summary>
        /// Collects every value of every DatabaseName condition anywhere in the tree into one flat
        /// array. The Cast throws if a value is not a string.
        /// </summary>
        public static string[] GetDatabaseNames(IEnumerable<Condition> conditions)
        {
            List<Condition> allConditions = GetAllConditions(conditions);
            return
                allConditions.Where(p => p.PropertyName == _<AuditEvent>.GetName(e => e.DatabaseName))
                    .Select(p => p.Values.Cast<string>())
                    .SelectMany(p => p)
                    .ToArray();
        }

        /// <summary>
        /// Creates and starts a new trace file in target folder
        /// </summary>
        /// <param name="traceFolder">Trace target folder</param>
        /// <param name="connectionString">Connection string to use</param>
        /// <param name="eventIds">List of event Ids to collect</param>
        /// <param name="databasesToInclude">List of databases from which the events should be collected</param>
        /// <returns>TraceFileName of started trace and handlerId</returns>
        public static Tuple<string, int> StartNewTrace(string traceFolder, string connectionString, IEnumerable<TraceEventId> eventIds, IEnumerable<string> databasesToInclude = null)
        {
            // A connection that cannot be opened is an error here. The TraceException it raises
            // reaches the caller.
            var res = SqlHelper.TryOpenConnection(connectionString);
            if (!res.Item1)
            {
                throw new TraceException("Unable to open connection to server");
            }
            var connection = res.Item3;

            try
            {
                var sqlVersion = SqlHelper.ServerVersion(connection);
                // An unknown server version stops the method before any trace is created on the
                // server.
                if (sqlVersion == SqlVersion.Unknown)
                {
                    throw new TraceException("Failed to parse SQL Server version while configuring the trace query.");
                }

                var traceFileName = TraceProperties.GenerateUniqueFileName(traceFolder);
                // The trace is created first, so that a trace id exists to configure. Starting
                // only after configuration means that no events are collected under partial
                // settings.
                var handlerId = CreateTrace(connection, traceFileName);
                // Only events listed for the detected server version are requested. A version
                // missing from EventsPerVersion throws KeyNotFoundException.
                var currentVersionSpecificEvents = eventIds.Intersect(SqlVersionTraceProperties.EventsPerVersion[sqlVersion]).ToList();
                ConfigureTrace(connection, handlerId, currentVersionSpecificEvents, databasesToInclude);
                StartTrace(connection, handlerId);
                return Tuple.Create(traceFileName, handlerId);
            }
            finally
            {
                // The connection is disposed whether the steps succeed or throw.
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Starts an existing trace  with <paramref name="traceId"/>
        /// </summary>
        /// <param name="connection">SqlConnection to use</param>
        /// <param name="traceId">Existing trace id</param>
		public static void StartTrace(SqlConnection connection, int traceId)
        {
            // Sends one batch inside a transaction. The batch starts the new trace, selects its
            // return code, then stops and closes the other traces. ExecuteScalar returns the first
            // column of the first result set, which is the return code of the start call.
            var query = "BEGIN TRAN" + System.Environment.NewLine +
                MiscFormatting.FormatWith(START_TRACE_QUERY_FORMAT, traceId) + System.Environment.NewLine +
                GetExistingTracesStopScript(connection, traceId) + System.Environment.NewLine +
                "COMMIT TRAN";

            var command = new SqlCommand();
            try
            {
                command.Connection = connection;
                command.CommandText = query;

                // A result of 0 means the start succeeded. Any other code is reported in the
                // exception message.
                int result = (int)command.ExecuteScalar();
                if (result != 0)
                {
                    throw new TraceException(MiscFormatting.FormatWith("Trace start error: {0}", result));
                }
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }


        /// <summary>
        /// Configures Trace
        /// </summary>
        /// <param name="connection">SqlConnection to use</param>
        /// <param name="traceId">Id of trace</param>
        /// <param name="traceEventIds">List of events that trace should collect</param>
        /// <param name="databasesToInclude">List of databases from which the events should be collected</param>
        public static void ConfigureTrace(SqlConnection connection, int traceId, IEnumerable<TraceEventId> traceEventIds, IEnumerable<string> databasesToInclude = null)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandType = System.Data.CommandType.Text;
                // The whole event configuration for this trace id is sent as one text script built
                // by TraceProperties.
                cmd.CommandText = TraceProperties.GenerateConfigurationScript(traceId, traceEventIds);
                cmd.ExecuteNonQuery();
            }
            
            // A null list means no database filter is applied. An empty list is still passed on to
            // SetupDatabaseNameFilter.
            if (databasesToInclude != null)
            {
                TraceProperties.SetupDatabaseNameFilter(connection, traceId, databasesToInclude);
            }
        }

        /// <summary>
        /// Creates new trace with <paramref name="traceFileName"/>
        /// </summary>
        /// <param name="connection">SqlConnection to use</param>
        /// <param name="traceFileName">FullPath to trace file</param>
        /// <returns>Id of created trace</returns>
        public static int CreateTrace(SqlConnection connection, string traceFileName)
        {
            // The extension is removed before the create script is built. For example,
            // folder\name.trc becomes folder\name.
            string fileName = Path.Combine(
                Directory.GetParent(traceFileName).FullName,
                Path.GetFileNameWithoutExtension(traceFileName));

            using (var command = new SqlCommand())
            {
                command.Connection = connection;
                command.CommandText = TraceProperties.GenerateTraceCreateScript(fileName, false);

                // The status starts as non-zero, so a reader that returns no row counts as a
                // failure and throws.
                var result = 1; //non zero value
                var newTraceId = 0;

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Column 0 holds the status code and column 1 holds the new trace id. Only
                        // the first row is read.
                        result = reader.GetInt32(0);
                        newTraceId = reader.GetInt32(1);
                    }
                }

                if (result != 0)
                {
                    throw new TraceException(MiscFormatting.FormatWith("Create trace failed {0}", result));
                }

                return newTraceId;
            }
        }

        /// <summary>
        /// Stops and closes existing trace with <paramref name="traceId"/>
        /// </summary>
        /// <param name="connectionString">Connection string to use</param>
        /// <param name="traceId">Existing trace id</param>
        public static int CloseTrace(string connectionString, int traceId)
        {
            // Returns the status code of the stop call. The result of the close call is not
            // checked.
            int result = 0;
            using (var connection = SqlHelper.OpenConnection(connectionString))
            {
                //stop current trace
                using (SqlCommand command = connection.CreateCommand())
                {
                    // The trace is stopped, status 0, before it is closed and deleted, status 2,
                    // because SQL Server closes only stopped traces. The id is formatted with the
                    // invariant culture.
                    command.CommandText = string.Format(CultureInfo.InvariantCulture, STOP_TRACE_QUERY_FORMAT, traceId);
                    result = (int)command.ExecuteScalar();
                }

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(CultureInfo.InvariantCulture, CLOSE_TRACE_QUERY_FORMAT, traceId);
                    command.ExecuteScalar();
                }
            }
            return result;
        }

        /// <summary>
        /// Generate Sql for stopping all traces which are created by Comply, except newly created one
        /// </summary>
        /// <returns>TSQL script</returns>
        private static string GetExistingTracesStopScript(SqlConnection connection, int newTraceId)
        {
            // Every trace that GetPossibleComplyTracesInfo reports is included except the one just
            // created. That trace is left running.
            var traceIds = TraceProperties.GetPossibleComplyTracesInfo(connection).Where(t => t.id != newTraceId).ToList();
            var sb = new StringBuilder();

            // With no other traces this returns an empty string, so StartTrace's batch only starts
            // the new trace.
            if (traceIds.Count > 0)
            {
                //never fails
                sb.AppendLine("BEGIN TRY");
                foreach (var trace in traceIds)
                {
                    sb.AppendLine(MiscFormatting.FormatWith("EXEC sp_trace_setstatus {0}, 0", trace.id));
                    sb.AppendLine(MiscFormatting.FormatWith("EXEC sp_trace_setstatus {0}, 2", trace.id));
                }
                sb.AppendLine("END TRY");
                sb.AppendLine("BEGIN CATCH");
                sb.AppendLine("END CATCH");
            }
            return sb.ToString();
        }
        #endregion

        #endregion
    }
}
