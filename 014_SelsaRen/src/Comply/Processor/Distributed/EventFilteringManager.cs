/*
 * Turns raw trace events into filtered audit events. FilterEvents drops unwanted events and groups
 * the rest into transactions by transaction id. It then splits those transactions by statement
 * text and by repeated schema-access objects. Each event is resolved to an operation through
 * lookup tables that the constructor builds once from Mappings.OperationMapList. Events whose
 * mapping needs SQL parsing go through ParseSqlData, which keeps a least-recently-used cache of
 * parsed objects keyed by the SQL text; the tables are only read after construction, while the
 * cache guards its linked list with a lock.
 */
using SelsaRen.Comply.Processor.Distributed.Managers;
using SelsaRen.Comply.Processor.Distributed.Parser;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class EventFilteringManager
    {
        /// <summary>
        /// Serves as the key of the parse cache and, through a separately built instance, as the
        /// equality comparer handed to the cache dictionary. Null strings, or strings of
        /// MAX_QUERY_SIZE characters or more, give an invalid key with no Key and a hash of zero,
        /// and ParserCache never stores or looks these up.
        /// </summary>
        public class CacheKey : IEqualityComparer<CacheKey>
        {
            const int MAX_QUERY_SIZE = 10000;
            readonly int m_hashCode;

            public CacheKey(string key)
            {
                IsValid = key != null && key.Length < MAX_QUERY_SIZE;
                if (IsValid)
                {
                    Key = key;
                    m_hashCode = key.GetHashCode();
                }
            }
            public bool IsValid { get; private set; }

            public string Key { get; private set; }

            /// <summary>
            /// Validity is checked on the comparer instance, not on x or y; the match itself
            /// ignores case under the invariant culture.
            /// </summary>
            public bool Equals(CacheKey x, CacheKey y)
            {
                if (!IsValid)
                {
                    return false;
                }
                return x.Key.Equals(y.Key, StringComparison.InvariantCultureIgnoreCase);
            }
            public int GetHashCode(CacheKey obj)
            {
                return obj.m_hashCode;
            }
        }

        /// <summary>
        /// Lazy's default mode lets only one thread run the private constructor, on the first read
        /// of Instance.
        /// </summary>
        static readonly Lazy<EventFilteringManager> m_instance = new Lazy<EventFilteringManager>(() => new EventFilteringManager());

        readonly ParserCache m_parserCache = new ParserCache();

        /// <summary>
        /// Holds maps whose Parse flag is off, by full key (object type plus event class and
        /// subclass); a later map with the same key replaces an earlier one.
        /// </summary>
        Dictionary<ulong, OperationMap> m_directTraceOperations;

        /// <summary>
        /// Holds maps whose Parse flag is on, first by short key (event class and subclass, without
        /// object type), then by the operation the parser must report; a later map for the same
        /// pair wins.
        /// </summary>
        Dictionary<ulong, Dictionary<OperationType, OperationMap>> m_parserOperations;

        /// <summary>
        /// Lists every map, parsed or not, under each full key in Mappings.OperationMapList order;
        /// only FindDefaultOperationMap reads it.
        /// </summary>
        Dictionary<ulong, List<OperationMap>> m_allOperations;

        private EventFilteringManager()
        {
            m_directTraceOperations = new Dictionary<ulong, OperationMap>();
            m_parserOperations = new Dictionary<ulong, Dictionary<OperationType, OperationMap>>();
            m_allOperations = new Dictionary<ulong, List<OperationMap>>();
            // Each trace object of each trace group yields one full key, so a map is registered
            // once per object type it lists; parse maps ignore the object type, so repeated short
            // keys overwrite the same entry.
            foreach (var map in Mappings.OperationMapList)
            {
                foreach (var traceGroup in map.TraceGroups)
                {
                    foreach (var obj in traceGroup.TraceObjects)
                    {
                        var shortKey = GetShortKey(traceGroup.TraceEventClass, traceGroup.TraceEventSubclass);
                        var key = GetKey(shortKey, obj);
                        m_allOperations.GetOrCreate(key).Add(map);
                        if (map.Parse)
                        {
                            var parserOperations = m_parserOperations.GetOrCreate(shortKey);

                            parserOperations[map.Operation] = map;
                        }
                        else
                        {
                            m_directTraceOperations[key] = map;
                        }
                    }
                }
            }
        }

        public static EventFilteringManager Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Events without a transaction id become one-event transactions whose success comes
        /// straight from their Success value. The others are gathered per id and reshaped by
        /// CreateTraceTransactions. ParseTraceData then turns every transaction into audit events,
        /// keeping only those with an operation other than Unknown that pass filter.
        /// </summary>
        public IEnumerable<AuditEvent> FilterEvents(List<TraceEvent> events, CachedFilter filter)
        {
            List<TraceTransaction> traceTransactions = new List<TraceTransaction>();
            Dictionary<long, List<TraceEvent>> traceTransactionsMap = new Dictionary<long, List<TraceEvent>>();
            foreach (var traceEvent in events)
            {
                if (PreFilter(traceEvent))
                {
                    if (traceEvent.TransactionId == null)
                    {
                        traceTransactions.Add(new TraceTransaction(traceEvent)
                        {
                            Success = ConvertSuccessIntToBool(traceEvent.Success)
                        });
                    }
                    else
                    {
                        if (!traceTransactionsMap.ContainsKey(traceEvent.TransactionId.Value))
                        {
                            traceTransactionsMap.Add(traceEvent.TransactionId.Value, new List<TraceEvent>());
                        }
                        traceTransactionsMap[traceEvent.TransactionId.Value].Add(traceEvent);
                    }
                }
            }
            // Transactions built from ids are appended after all id-less ones, so the output does
            // not follow the input order.
            foreach (var transactionTraceList in traceTransactionsMap.Values)
            {
                CreateTraceTransactions(traceTransactions, transactionTraceList);
            }
            {
                List<AuditEvent> innerFiltered = new List<AuditEvent>();
                foreach (var transaction in traceTransactions)
                {
                    ParseTraceData(innerFiltered, transaction, filter);
                }

                return innerFiltered;
            }
        }

        #region --Private--

        /// <summary>
        /// A group holding at most one schema-access event stays one transaction. Otherwise the
        /// events are cut into runs in which no object name, column permission and permission
        /// combination repeats: a repeat closes the current run and starts a new one with the
        /// repeating event. For example, keys A, B, A, C give transactions [A, B] and [A, C].
        /// Missing permissions are written as -1 in the key.
        /// </summary>
        public void AddOrSplitAuditSchemaAccessTransaction(List<TraceTransaction> output, IEnumerable<TraceEvent> events, bool? transactionSuccess)
        {
            int schemaAccessCount = 0;
            bool split = false;

            foreach (var traceEvent in events)
            {
                if (traceEvent.EventClass == TraceEventId.AuditSchemaObjectAccessEvent)
                {
                    schemaAccessCount++;
                }
                // The scan stops at the second schema-access event, because only "more than one"
                // matters.
                if (schemaAccessCount > 1)
                {
                    split = true;
                    break;
                }
            }

            if (!split)
            {
                output.Add(new TraceTransaction(events) { Success = transactionSuccess });
                return;
            }

            {
                Dictionary<string, TraceEvent> distinctEvents = new Dictionary<string, TraceEvent>();
                foreach (var traceEvent in events)
                {
                    string distinctKey = string.Format("{0}_{1}_{2}", traceEvent.ObjectName, traceEvent.ColumnPermissions ?? -1, traceEvent.Permissions ?? -1L);
                    if (distinctEvents.ContainsKey(distinctKey))
                    {
                        if (distinctEvents.Values.Count > 0)
                        {
                            output.Add(new TraceTransaction(distinctEvents.Values) { Success = transactionSuccess });
                        }
                        distinctEvents.Clear();
                    }
                    distinctEvents[distinctKey] = traceEvent;
                }

                if (distinctEvents.Values.Count > 0)
                {
                    output.Add(new TraceTransaction(distinctEvents.Values) { Success = transactionSuccess });
                }
            }
        }

        /// <summary>
        /// 1 gives true and 0 gives false; null and any other value give null.
        /// </summary>
        private bool? ConvertSuccessIntToBool(int? success)
        {
            if (success == 1)
            {
                return true;
            }
            else if (success == 0)
            {
                return false;
            }
            return null;
        }

        /// <summary>
        /// Database, object and schema names come from the parse result, the rest from the raw
        /// event. Each call draws a new Guid, and every event of one transaction gets the same
        /// accessedObjects list instance.
        /// </summary>
        private AuditEvent CreateAuditEvent(TraceParseResult traceParseResult, bool? success, List<SqlObjectName> accessedObjects)
        {
            return new AuditEvent()
            {
                Id = Guid.NewGuid(),
                Operation = GetOperationType(traceParseResult),
                ServerName = traceParseResult.TraceEvent.ServerName,
                ApplicationName = traceParseResult.TraceEvent.ApplicationName,
                ClientHostName = traceParseResult.TraceEvent.HostName,
                LoginName = traceParseResult.TraceEvent.LoginName,
                DatabaseName = traceParseResult.DatabaseName,
                DatabaseId = traceParseResult.TraceEvent.DatabaseId,
                ObjectId = traceParseResult.TraceEvent.ObjectId,
                ObjectType = traceParseResult.TraceEvent.ObjectType,
                ObjectName = traceParseResult.ObjectName,
                SchemaName = traceParseResult.SchemaName,
                TransactionId = traceParseResult.TraceEvent.TransactionId,
                StartTime = traceParseResult.TraceEvent.StartTime,
                Duration = traceParseResult.TraceEvent.Duration,
                Error = traceParseResult.TraceEvent.Error,
                Success = success,
                AccessListTyped = accessedObjects,
                TextData = traceParseResult.TraceEvent.TextData,
            };
        }

        /// <summary>
        /// SQLTransaction events are not kept; they only set the shared success flag (subclass 1
        /// means true, and the last one seen wins) and may mark a close-key statement. The
        /// remaining events are cut into runs of consecutive events with equal TextData. Each run
        /// goes through AddOrSplitAuditSchemaAccessTransaction with the same success flag.
        /// </summary>
        public void CreateTraceTransactions(List<TraceTransaction> output, List<TraceEvent> eventList)
        {
            bool? transactionSuccess = null;
            List<TraceEvent> newEventList = new List<TraceEvent>();
            int keyEvent = 0;
            bool fix = false;

            foreach (TraceEvent traceEvent in eventList)
            {
                if (traceEvent.EventClass == TraceEventId.SQLTransaction)
                {
                    transactionSuccess = traceEvent.EventSubClass == 1;
                    // Only the first CLOSE MASTER KEY or CLOSE SYMMETRIC KEY marker counts; it
                    // picks the subclass, 101 or 102, that is later written onto a statement
                    // event.
                    if (keyEvent == 0)
                    {
                        if (string.Equals(traceEvent.ObjectName, "CLOSE MASTER KEY", StringComparison.InvariantCultureIgnoreCase))
                        {
                            keyEvent = 101;
                        }
                        else if (string.Equals(traceEvent.ObjectName, "CLOSE SYMMETRIC KEY", StringComparison.CurrentCultureIgnoreCase))
                        {
                            keyEvent = 102;
                        }
                    }
                }
                else
                {
                    if (traceEvent.EventClass == TraceEventId.AuditServerPrincipalImpersonationEvent || traceEvent.EventClass == TraceEventId.AuditDatabasePrincipalImpersonationEvent)
                    {
                        // A successful impersonation sets the flag to true, but a later
                        // SQLTransaction event still overwrites it.
                        if (traceEvent.Success == 1)
                        {
                            transactionSuccess = true;
                        }
                    }

                    // The first statement-completed event after the marker is rewritten in place
                    // on the caller's object, to UserConfigurable6 with that subclass, which
                    // changes its lookup key; earlier events and later statements keep their
                    // class.
                    if (!fix && keyEvent != 0)
                    {
                        if (traceEvent.EventClass == TraceEventId.SPStmtCompleted || traceEvent.EventClass == TraceEventId.SQLStmtCompleted)
                        {
                            traceEvent.EventClass = TraceEventId.UserConfigurable6;
                            traceEvent.EventSubClass = keyEvent;
                            fix = true;
                        }
                    }

                    newEventList.Add(traceEvent);
                }
            }

            List<List<TraceEvent>> splitLists = new List<List<TraceEvent>>();
            {
                List<TraceEvent> latestAdded = new List<TraceEvent>();
                string lastDistictText = null;

                // A new run starts whenever TextData differs from the previous event's, so texts
                // X, X, Y, X give runs [X, X], [Y], [X].
                foreach (TraceEvent traceEvent in newEventList)
                {
                    if (lastDistictText != traceEvent.TextData)
                    {
                        latestAdded = new List<TraceEvent>();
                        splitLists.Add(latestAdded);
                    }
                    latestAdded.Add(traceEvent);

                    lastDistictText = traceEvent.TextData;
                }

                foreach (var splitList in splitLists)
                {
                    AddOrSplitAuditSchemaAccessTransaction(output, splitList, transactionSuccess);
                }
            }
        }

        /// <summary>
        /// File.WriteAllText replaces the whole file, so only the latest text remains in it.
        /// </summary>
        private void DumpEventToLog(string text)
        {
            File.WriteAllText(DistributedMangerActor.DumpLogFileName, text);
        }

        /// <summary>
        /// Returns the first map under the full key with DefaultIfParseFails set, in
        /// Mappings.OperationMapList order; if there is none, it returns a new empty OperationMap,
        /// never null.
        /// </summary>
        private OperationMap FindDefaultOperationMap(ulong key)
        {
            List<OperationMap> operationMaps = null;
            OperationMap traceParseResult = new OperationMap();
            if (m_allOperations.TryGetValue(key, out operationMaps))
            {
                traceParseResult = operationMaps.FirstOrDefault(p => p.DefaultIfParseFails) ?? new OperationMap();
            }

            return traceParseResult;
        }

        /// <summary>
        /// Packs the object type into the top 8 bits and the short key into the low 56 bits.
        /// Example: object type 3 and short key 0x2_0000_000A give 0x0300_0002_0000_000A. Subclass
        /// bits above bit 23 are masked away, and only the low 8 bits of the object type survive
        /// the shift.
        /// </summary>
        private ulong GetKey(ulong shortKey, SqlObjectType objectType)
        {
            return (ulong)((uint)(int)(objectType)) << 56 | shortKey & 0xFFFFFFFFFFFFFF;
        }

        /// <summary>
        /// Only ParseSearch maps defer to the parser: the parsed operation replaces ParseSearch
        /// unless it is Insert, in which case ParseSearch is kept. When no parsed object was
        /// stored, the text is parsed without names, and that result is never written to the cache.
        /// </summary>
        private OperationType GetOperationType(TraceParseResult traceParseResult)
        {
            OperationType operationByTrace = traceParseResult.Map.Operation;
            TraceEvent traceEvent = traceParseResult.TraceEvent;

            if (operationByTrace == OperationType.ParseSearch)
            {
                SqlParsedObject parsedObject = traceParseResult.ParsedObject;
                if (traceParseResult.ParsedObject == null)
                {
                    parsedObject = ParseSqlData(traceEvent.TextData, false);
                }

                if (parsedObject.Operation != OperationType.Insert)
                {
                    return parsedObject.Operation;
                }
            }

            return operationByTrace;
        }

        /// <summary>
        /// Puts the event subclass in the high 32 bits and the event class in the low 32 bits; a
        /// missing class becomes 0xFFFFFFFF. Example: class value 10 with subclass 2 gives
        /// 0x2_0000_000A.
        /// </summary>
        private ulong GetShortKey(TraceEventId? traceEventId, int eventSubClass)
        {
            ulong eventSubClassLong = (ulong)eventSubClass;
            uint traceCodeUint = (uint)(traceEventId == null ? -1 : (int)traceEventId.Value);

            return (eventSubClassLong << 32 | traceCodeUint);
        }

        /// <summary>
        /// Caches parsed SQL Objects.
        /// </summary>
        /// <param name="sql">sql string to parse.</param>
        /// <param name="possibleOperationsByTrace">trace determined operations.</param>
        /// <returns>parsed data.</returns>
        private SqlParsedObject ParseSqlData(string sql, bool parseNames = true, IEnumerable<OperationType> possibleOperationsByTrace = null, TraceEvent traceEvent = null)
        {
            // An invalid key (null text, or 10000 characters or more) always misses the cache and
            // is never stored.
            CacheKey cacheKey = new CacheKey(sql);
            SqlParsedObject output = m_parserCache.GetParsedObject(cacheKey);
            // A cached DropAndCreateObject result is discarded for a schema object management
            // event with subclass 1. This forces a fresh parse that receives this event's
            // candidate operations, and the new result then overwrites the cache entry.
            if (parseNames && traceEvent != null && output != null)
            {
                if (traceEvent.EventClass == TraceEventId.AuditSchemaObjectManagementEvent && traceEvent.EventSubClass == 1 && output.Operation == OperationType.DropAndCreateObject)
                {
                    output = null;
                }
            }

            if (output != null)
            {
                return output;
            }

            output = SqlParserPool.GetParsedObject(sql, parseNames, possibleOperationsByTrace);

            // Only name-parsed results are cached, so a call with parseNames false can return a
            // cached name-parsed object but never stores its own.
            if (parseNames)
            {
                m_parserCache.SetParsedObject(cacheKey, output);
            }

            return output;
        }

        /// <summary>
        /// Every event of the transaction is mapped first, so each map can be checked against the
        /// operations of all its siblings. A result is dropped when any of those operations appears
        /// in its map's ExcludeOperationsCondition. The first kept result whose map has
        /// IgnoreOthers replaces everything kept so far and ends the scan. Each survivor becomes an
        /// audit event, kept only if its operation is not Unknown and filter accepts it.
        /// </summary>
        public void ParseTraceData(List<AuditEvent> filteredAuditEvents, TraceTransaction traceTransaction, CachedFilter filter)
        {
            List<SqlObjectName> accessedObjects = new List<SqlObjectName>();

            List<TraceParseResult> traceParseResults = new List<TraceParseResult>();
            List<OperationType> operationTypes = new List<OperationType>();
            foreach (var traceEvent in traceTransaction.TraceEvents)
            {
                if (traceEvent.EventClass == TraceEventId.AuditSchemaObjectAccessEvent)
                {
                    // Trace event '114' is a special case which contains multiple objects
                    var sqlObjectName = new SqlObjectName(traceEvent.ParentName, traceEvent.ObjectName, traceEvent.ObjectType);
                    accessedObjects.Add(sqlObjectName);
                }
                var traceParseResult = ParseTraceEvent(traceEvent);
                traceParseResults.Add(traceParseResult);

                // Operations of every event, including ones excluded below, feed the exclusion
                // check.
                operationTypes.Add(traceParseResult.Map.Operation);
            }
            {
                List<TraceParseResult> finalTraceEvents = new List<TraceParseResult>();
                foreach (var traceParseResult in traceParseResults)
                {
                    if (!operationTypes.Intersect(traceParseResult.Map.ExcludeOperationsCondition).Any())
                    {
                        if (traceParseResult.Map.IgnoreOthers)
                        {
                            finalTraceEvents.Clear();
                            finalTraceEvents.Add(traceParseResult);
                            break;
                        }

                        finalTraceEvents.Add(traceParseResult);
                    }
                }

                foreach (var traceParseResult in finalTraceEvents)
                {
                    AuditEvent auditEvent = CreateAuditEvent(traceParseResult, traceTransaction.Success, accessedObjects);

                    // Operation here comes from GetOperationType, so a ParseSearch map can still
                    // yield a parsed operation.
                    if (auditEvent.Operation != OperationType.Unknown && filter.PassesFilter(auditEvent))
                    {
                        filteredAuditEvents.Add(auditEvent);
                    }
                }
            }
        }

        /// <summary>
        /// A direct map found by full key wins without parsing. With no parse maps for the short
        /// key, or with blank TextData, an empty OperationMap is used. Otherwise the text is parsed
        /// with the short key's operations as candidates, the map for the parsed operation is
        /// taken, and FindDefaultOperationMap supplies the fallback.
        /// </summary>
        private TraceParseResult ParseTraceEvent(TraceEvent traceEvent)
        {
            ulong shortKey = GetShortKey(traceEvent.EventClass, traceEvent.EventSubClass);
            ulong key = GetKey(shortKey, traceEvent.ObjectType);
            OperationMap mapFilterRule = null;

            if (m_directTraceOperations.TryGetValue(key, out mapFilterRule))
            {
                return new TraceParseResult(mapFilterRule, traceEvent);
            }

            Dictionary<OperationType, OperationMap> allParserOperations = null;
            if (!m_parserOperations.TryGetValue(shortKey, out allParserOperations) || string.IsNullOrWhiteSpace(traceEvent.TextData))
            {
                return new TraceParseResult(new OperationMap(), traceEvent);
            }

            // The dump is written before parsing, so the text is on disk even if parsing throws.
            if (ComplyFileSystem.IsFullLogSwitchOn)
            {
                DumpEventToLog(traceEvent.TextData);
            }

            SqlParsedObject parsedObject = ParseSqlData(traceEvent.TextData, true, allParserOperations.Keys, traceEvent);
            OperationMap operationMap = null;
            allParserOperations.TryGetValue(parsedObject.Operation, out operationMap);

            if (operationMap != null)
            {
                return new TraceParseResult(operationMap, traceEvent, parsedObject);
            }
            OperationMap parsedOperationMap = FindDefaultOperationMap(key);

            return new TraceParseResult(parsedOperationMap, traceEvent, parsedObject);
        }

        /// <summary>
        /// Drops events on the SelsaRenCrd database and logins or logouts from applications whose
        /// names start with SelsaRenAudit.
        /// </summary>
        private bool PreFilter(TraceEvent traceEvent)
        {
            if (traceEvent.DatabaseName != null && traceEvent.DatabaseName.Equals("SelsaRenCrd", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // Clearing TextData changes the caller's event, so a login or logout event without a
            // direct map takes the blank-text path in ParseTraceEvent and gets an empty
            // OperationMap.
            if (traceEvent.EventClass == TraceEventId.AuditLogin || traceEvent.EventClass == TraceEventId.AuditLogout)
            {
                if (traceEvent.ApplicationName != null && traceEvent.ApplicationName.StartsWith("SelsaRenAudit", StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }

                // we do not need this text data anymore and will consume memory not needed.
                traceEvent.TextData = null;
            }

            return true;
        }

        /// <summary>
        /// A ConcurrentDictionary gives lookups, while a doubly linked list orders entries from
        /// m_first, the least recently used, to m_last, the most recently used. List changes run
        /// under m_lock, which is static, so all instances share one lock.
        /// </summary>
        private class ParserCache
        {
            const int CACHE_SIZE = 10000;

            static readonly object m_lock = new object();

            readonly ConcurrentDictionary<CacheKey, CacheObject> m_cache = new ConcurrentDictionary<CacheKey, CacheObject>(new CacheKey(string.Empty));

            CacheObject m_first;

            CacheObject m_last;

            public SqlParsedObject GetParsedObject(CacheKey key)
            {
                if (!key.IsValid)
                {
                    return null;
                }

                CacheObject cacheObject;
                if (m_cache.TryGetValue(key, out cacheObject))
                {
                    UpdateAccess(cacheObject);
                    return cacheObject.Object;
                }

                return null;
            }

            public void SetParsedObject(CacheKey key, SqlParsedObject parsedObject)
            {
                if (!key.IsValid)
                {
                    return;
                }

                CacheObject cacheObject;
                // An existing key gets its object replaced and moves to the tail as the most
                // recently used entry.
                if (m_cache.TryGetValue(key, out cacheObject))
                {
                    lock (m_lock)
                    {
                        cacheObject.Object = parsedObject;
                        UpdateAccess(cacheObject);
                    }
                    return;
                }

                // Eviction runs before insertion and only when the count already exceeds
                // CACHE_SIZE, so the cache settles at CACHE_SIZE + 1 entries: at 10001 entries one
                // is evicted, and the new one brings the count back to 10001.
                if (m_cache.Count > CACHE_SIZE)
                {
                    PopFirst();
                }

                PushLast(new CacheObject(key, parsedObject));
            }

            private void PopFirst()
            {
                lock (m_lock)
                {
                    m_cache.TryRemove(m_first.Key);
                    m_first = m_first.Next;
                    m_first.Previous = null;
                }
            }

            /// <summary>
            /// Adds the entry to the dictionary and appends it at the tail; the very first entry
            /// becomes both head and tail.
            /// </summary>
            private void PushLast(CacheObject obj)
            {
                lock (m_lock)
                {
                    m_cache[obj.Key] = obj;
                    if (m_last == null)
                    {
                        m_first = m_last = obj;
                        return;
                    }

                    m_last.Next = obj;
                    obj.Previous = m_last;
                    m_last = obj;
                }
            }

            /// <summary>
            /// Unlinks obj and re-appends it at the tail. A single-entry list is caught by the tail
            /// check first. The head case just advances m_first; any other position has both
            /// neighbours, so both links are patched.
            /// </summary>
            private void UpdateAccess(CacheObject obj)
            {
                lock (m_lock)
                {
                    // Returns early when the object is already last.
                    if (m_last == obj)
                    {
                        return;
                    }

                    if (m_first == obj)
                    {
                        m_first = m_first.Next;
                        m_first.Previous = null;
                    }
                    else
                    {
                        obj.Previous.Next = obj.Next;
                        obj.Next.Previous = obj.Previous;
                    }

                    m_last.Next = obj;
                    obj.Previous = m_last;
                    m_last = obj;
                    obj.Next = null;
                }
            }

            /// <summary>
            /// Each list node keeps its CacheKey, so evicting the head can also remove the matching
            /// dictionary entry.
            /// </summary>
            private class CacheObject
            {
                public CacheObject(CacheKey key, SqlParsedObject obj)
                {
                    Key = key;
                    Object = obj;
                }

                public CacheKey Key { get; set; }

                public long LastAccessed { get; set; }

                public CacheObject Next { get; set; }

                public SqlParsedObject Object { get; set; }

                public CacheObject Previous { get; set; }
            }
        }
        #endregion
    }
}
