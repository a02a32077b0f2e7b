/*
 * Turns raw trace events into filtered AuditEvents. Events are pre-filtered, then grouped into
 * transactions by TransactionId, and grouped records are split further by SQL text and repeated
 * schema-access events. Each event is then mapped to an OperationMap: first a direct lookup by
 * event class, subclass and object type, then an operation parsed from its SQL text, then a
 * default map. Maps whose exclusion conditions match another operation in the same transaction are
 * dropped. The single instance builds its lookup tables once, and parsed SQL is kept in a bounded
 * cache ordered by recent use.
 */
#region Using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Processor.Distributed.Managers;
using SelsaRen.Audit.Processor.Distributed.Parser;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Packages;

#endregion

namespace SelsaRen.Audit.Processor.Distributed
{
    public class EventFilteringManager
    {

        #region Cache



        /// <summary>
        /// Serves both as the dictionary key and, through one instance, as the comparer. Equality
        /// ignores case, and the hash comes from the key string captured at construction.
        /// </summary>
        public class CacheKey : IEqualityComparer<CacheKey>
        {
            #region Static

            const int MAX_QUERY_SIZE = 10000;

            #endregion

            #region Private

            int m_hashCode;
            
            #endregion
            #region public

            public CacheKey(string key)
            {
                // Null text and text of 10000 characters or more give an invalid key. Such keys
                // have no Key or hash set, and the parser cache never stores or returns anything
                // for them.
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
            /// Validity is checked on the comparer instance itself, not on x or y. The cache builds
            /// that instance from an empty string, which is valid because its length 0 is below the
            /// limit.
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

            #endregion
        }

        /// <summary>
        /// An access-ordered cache of parsed SQL. A dictionary gives lookup, and a doubly linked
        /// list runs from m_first, the least recently used entry, to m_last, the most recently used
        /// one.
        /// </summary>
        private class ParserCache
        {
            #region Static

            /// <summary>
            /// Eviction starts only once the count exceeds this value, so the cache can hold up to
            /// 10001 entries before the oldest is removed.
            /// </summary>
            const int CACHE_SIZE = 10000;

            /// <summary>
            /// Static, so one lock guards the list links of every ParserCache instance.
            /// </summary>
            static object m_lock = new object();

            #endregion

            #region Private

            /// <summary>
            /// The comparer instance decides key equality for every entry in this dictionary.
            /// </summary>
            private ConcurrentDictionary<CacheKey, CacheObject> m_cache = new ConcurrentDictionary<CacheKey, CacheObject>(new CacheKey(string.Empty));

            private CacheObject m_first;

            private CacheObject m_last;

            #endregion

            #region Nested type CacheObject

            class CacheObject
            {
                #region Properties

                public CacheKey Key { get; set; }

                public long LastAccessed { get; set; }

                public CacheObject Next { get; set; }

                public SqlParsedObject Object { get; set; }

                public CacheObject Previous { get; set; }

                #endregion

                #region Construction

                public CacheObject(CacheKey key, SqlParsedObject obj)
                {
                    Key = key;
                    Object = obj;
                }



                #endregion
            }

            #endregion

            #region Public

            /// <summary>
            /// A hit moves the entry to the tail of the list, so frequently read SQL stays clear of
            /// eviction. Invalid keys and misses both return null.
            /// </summary>
            public SqlParsedObject GetParsedObject(CacheKey key)
            {
                if (!key.IsValid)
                {
                    return null;
                }
                CacheObject cache;
                if (m_cache.TryGetValue(key, out cache))
                {
                    UpdateAccess(cache);
                    return cache.Object;
                }
                return null;
            }

            /// <summary>
            /// An existing key has its parsed object replaced and is marked as recently used. A new
            /// key may first evict the head, and is then appended at the tail.
            /// </summary>
            public void SetParsedObject(CacheKey key, SqlParsedObject parsedObject)
            {
                if (!key.IsValid)
                {
                    return;
                }
                CacheObject cache;
                if (m_cache.TryGetValue(key, out cache))
                {
                    lock (m_lock)
                    {
                        cache.Object = parsedObject;
                        UpdateAccess(cache);
                    }
                    return;
                }
                // The count is read outside the lock, so the size check and the push do not happen
                // as one step.
                if (m_cache.Count > CACHE_SIZE)
                {
                    PopFirst();
                }
                PushLast(new CacheObject(key, parsedObject));
            }

            #endregion

            #region Private

            /// <summary>
            /// Removes the least recently used entry from both the dictionary and the list head.
            /// </summary>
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
            /// The dictionary entry and the tail link are set under the same lock. An empty list
            /// makes the object both head and tail.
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
            /// Unlinks the node from its current position and appends it at the tail.
            /// </summary>
            private void UpdateAccess(CacheObject obj)
            {
                lock (m_lock)
                {
                    // The tail is already the most recently used entry, so no relinking is
                    // needed.
                    if (m_last == obj)
                    {
                        return;
                    }
                    // The node is the head but not the tail, so the list has at least two nodes
                    // and Next is not null here.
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
                    // The node is moved to the end of the list. Its Previous link now points at
                    // the old tail.
                    obj.Previous = m_last;
                    m_last.Next = obj;
                    m_last = obj;
                    obj.Next = null;
                }
            }

            #endregion
        }

        #endregion

        #region Static

        /// <summary>
        /// Lazy creation builds the lookup tables once, on first use of Instance.
        /// </summary>
        private static readonly Lazy<EventFilteringManager> m_instance =
            new Lazy<EventFilteringManager>(() => new EventFilteringManager());

        public static EventFilteringManager Instance
        {
            get { return m_instance.Value; }
        }

        #endregion

        #region Private

        #region Operations

        /// <summary>
        /// Full key (object type, class and subclass) to every mapping registered for it, in
        /// registration order. It is used to find a fallback when parsing gives no match.
        /// </summary>
        Dictionary<ulong, List<OperationMap>> m_allOperations;
        /// <summary>
        /// Full key to a mapping that needs no SQL parsing. A later mapping with the same key
        /// replaces an earlier one.
        /// </summary>
        Dictionary<ulong, OperationMap> m_directTraceOperations;
        /// <summary>
        /// Short key (class and subclass only) to the parse-based mappings, indexed by operation
        /// type, so a parsed operation picks its map.
        /// </summary>
        Dictionary<ulong, Dictionary<OperationType, OperationMap>> m_parserOperations;

        #endregion

        private ParserCache m_parserCache = new ParserCache();

        /// <summary>
        /// Every trace group and object type of every mapping is registered under its full key.
        /// Parse mappings are indexed only by class and subclass, because the object type comes
        /// from the parsed SQL instead.
        /// </summary>
        private EventFilteringManager()
        {
            m_directTraceOperations = new Dictionary<ulong, OperationMap>();
            m_parserOperations = new Dictionary<ulong, Dictionary<OperationType, OperationMap>>();
            m_allOperations = new Dictionary<ulong, List<OperationMap>>();

            foreach (var mapping in Mappings.OperationMapList)
            {
                foreach (var traceGroup in mapping.TraceGroups)
                {
                    foreach (var objectType in traceGroup.TraceObjects)
                    {
                        var shortKey = GetShortKey(traceGroup.TraceEventClass, traceGroup.TraceEventSubclass);

                        var key = GetKey(shortKey, objectType);

                        m_allOperations.GetOrCreate(key).Add(mapping);

                        if (mapping.Parse)
                        {
                            // For the same short key and operation, a later mapping overwrites an
                            // earlier one.
                            m_parserOperations.GetOrCreate(shortKey)[mapping.Operation] = mapping;
                        }
                        else
                        {
                            m_directTraceOperations[key] = mapping;
                        }
                    }
                }
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Events are split only when two or more schema-object-access events appear. A split group
        /// ends just before an event whose object name, column permissions and permissions key is
        /// already in it. For example, with keys A, B, A, the output is [A, B] and then [A]. Every
        /// produced transaction gets the same success value.
        /// </summary>
        public void AddOrSplitAuditSchemaAccessTransaction(List<TraceTransaction> output, IEnumerable<TraceEvent> events, bool? transactionSuccess)
        {
            var counter = 0;
            var needSplit = false;
            foreach (var e in events)
            {
                if (e.EventClass == TraceEventId.Audit_Schema_Object_Access_Event)
                {
                    counter++;
                }
                // The loop stops as soon as a second access event is counted, because that is
                // enough to know a split is needed.
                if (counter > 1)
                {
                    needSplit = true;
                    break;
                }
            }

            if (!needSplit)
            {
                output.Add(new TraceTransaction(events) { Success = transactionSuccess });
                return;
            }

            var distinctTraceEvents = new Dictionary<string, TraceEvent>();

            foreach (var traceEvent in events)
            {
                // Null permissions are written as -1, so null and -1 produce the same key.
                var key = string.Format("{0}_{1}_{2}", traceEvent.ObjectName, traceEvent.ColumnPermissions ?? -1,
                    traceEvent.Permissions ?? -1);
                // A repeated key closes the current group and starts a new one with this event.
                if (distinctTraceEvents.ContainsKey(key))
                {
                    if (distinctTraceEvents.Values.Count > 0)
                    {
                        output.Add(new TraceTransaction(distinctTraceEvents.Values) { Success = transactionSuccess });
                    }
                    distinctTraceEvents.Clear();
                }
                distinctTraceEvents[key] = traceEvent;
            }
            if (distinctTraceEvents.Values.Count > 0)
            {
                output.Add(new TraceTransaction(distinctTraceEvents.Values) { Success = transactionSuccess });
            }
        }


        /// <summary>
        /// Security audit events are consumed here. They set the success value and may set an
        /// encryption marker, but they are never added to a transaction. The remaining events are
        /// grouped into runs of identical TextData, and each run is passed on for a possible
        /// schema-access split.
        /// </summary>
        public void CreateTraceTransactions(List<TraceTransaction> output, List<TraceEvent> eventList)
        {
            bool? transactionSuccess = default(bool?);
            var transactionEvents = new List<TraceEvent>();
            var containsOpenCloseEvents = 0;
            var encryptionFound = false;

            foreach (var traceEvent in eventList)
            {
                if (traceEvent.EventClass == TraceEventId.Security_Audit_Event)
                {
                    // The last success-bearing event seen wins, and that value is applied to every
                    // sub-transaction, including those made of earlier events.
                    transactionSuccess = traceEvent.EventSubClass == 1;
                    // Only the first matching close-key event sets the marker. The master-key name
                    // is compared with the invariant culture, and the symmetric-key name with the
                    // current culture.
                    if (containsOpenCloseEvents == 0)
                    {
                        if (string.Equals(traceEvent.ObjectName, "CLOSE MASTER KEY",
                            StringComparison.InvariantCultureIgnoreCase))
                        {
                            containsOpenCloseEvents = 101;
                        }
                        else if (string.Equals(traceEvent.ObjectName, "CLOSE SYMMETRIC KEY",
                            StringComparison.CurrentCultureIgnoreCase))
                        {
                            containsOpenCloseEvents = 102;
                        }
                    }
                }
                else
                {
                    if ((traceEvent.EventClass == TraceEventId.Audit_Server_Principal_Impersonation_Event ||
                         traceEvent.EventClass == TraceEventId.Audit_Database_Principal_Impersonation_Event) &&
                        traceEvent.Success == 1)
                    {
                        transactionSuccess = true;
                    }

                    // Only one statement-starting event per call is rewritten: its event class is
                    // replaced, and the marker value is stored in its subclass. This changes the
                    // key used to look up its mapping.
                    if (!encryptionFound && containsOpenCloseEvents != 0)
                    {
                        if (traceEvent.EventClass == TraceEventId.SP_Statement_Starting ||
                            traceEvent.EventClass == TraceEventId.Statement_Starting)
                        {
                            traceEvent.EventClass = TraceEventId.Unparsed_SQL_Batch_Completed;
                            traceEvent.EventSubClass = containsOpenCloseEvents;
                            encryptionFound = true;
                        }
                    }

                    transactionEvents.Add(traceEvent);
                }
            }

            // Events are grouped only when they are next to each other. Texts "a", "a", "b", "a"
            // give [a, a], [b], [a]. A null TextData counts as equal to another null.
            var subTransactions = new List<List<TraceEvent>>();
            var tempEvents = new List<TraceEvent>();
            string lastTextData = null;

            foreach (var traceEvent in transactionEvents)
            {
                if (lastTextData != traceEvent.TextData)
                {
                    tempEvents = new List<TraceEvent>();
                    subTransactions.Add(tempEvents);
                }
                tempEvents.Add(traceEvent);
                lastTextData = traceEvent.TextData;
            }

            foreach (var subTransaction in subTransactions)
            {
                AddOrSplitAuditSchemaAccessTransaction(output, subTransaction, transactionSuccess);
            }
        }


        /// <summary>
        /// Events without a TransactionId become one-event transactions, and their success comes
        /// from the integer flag. The other events are collected per transaction id and regrouped
        /// by CreateTraceTransactions. Transactions of single events are therefore parsed before
        /// the grouped ones.
        /// </summary>
        public IEnumerable<AuditEvent> FilterEvents(List<TraceEvent> events, CachedFilter filter)
        {
            var transactions = new List<TraceTransaction>();

            var transactionStatements = new Dictionary<long, List<TraceEvent>>();

            foreach (var traceEvent in events)
            {
                if (PreFilter(traceEvent))
                {

                    //Event isn't part of a transaction
                    if (!traceEvent.TransactionId.HasValue)
                    {
                        transactions.Add(new TraceTransaction(traceEvent) { Success = ConvertSuccessIntToBool(traceEvent.Success) });
                    }
                    else
                    {
                        //Start of transaction
                        if (!transactionStatements.ContainsKey(traceEvent.TransactionId.Value))
                        {
                            transactionStatements.Add(traceEvent.TransactionId.Value, new List<TraceEvent>());
                        }
                        transactionStatements[traceEvent.TransactionId.Value].Add(traceEvent);
                    }
                }
            }

            // Each id's list keeps the order the events arrived in, which the later grouping by
            // text relies on.
            foreach (var statements in transactionStatements.Values)
                CreateTraceTransactions(transactions, statements);

            var filteredEvents = new List<AuditEvent>();
            foreach (var traceTransaction in transactions)
            {
                ParseTraceData(filteredEvents, traceTransaction, filter);
            }

            return filteredEvents;
        }

        /// <summary>
        /// All events are parsed before any are chosen, because each map's exclusion check needs
        /// the operations of the whole transaction. Every resulting audit event receives the same
        /// set of objects read in the transaction.
        /// </summary>
        public void ParseTraceData(List<AuditEvent> filteredAuditEvents, TraceTransaction traceTransaction, CachedFilter filter)
        {
            var listOfreadObjects = new HashSet<SqlObjectName>();
            var parsedEventList = new List<TraceParseResult>();
            var listOfOperations = new List<OperationType>();

            foreach (var traceEvent in traceTransaction.TraceEvents)
            {
                //Create List of SELECT objects
                if (traceEvent.EventClass == TraceEventId.Audit_Schema_Object_Access_Event)
                {
                    var name = new SqlObjectName(traceEvent.ParentName, traceEvent.ObjectName, traceEvent.ObjectType);

                    listOfreadObjects.Add(name);
                }

                // Returns TraceParseResult inside because we need all operations from all events
                var traceParseResult = ParseTraceEvent(traceEvent);
                parsedEventList.Add(traceParseResult);
                listOfOperations.Add(traceParseResult.Map.Operation);
            }

            var events = new List<TraceParseResult>();

            foreach (var traceParseResult in parsedEventList)
            {
                // A result is dropped when any operation in the transaction, including its own, is
                // listed in its exclusion conditions.
                if (!listOfOperations.Intersect(traceParseResult.Map.ExcludeOperationsCondition).Any())
                {
                    // The first surviving IgnoreOthers result clears what was gathered so far and
                    // stops the loop, so it becomes the transaction's only event.
                    if (traceParseResult.Map.IgnoreOthers)
                    {
                        events.Clear();
                        events.Add(traceParseResult);
                        //IgnoreOthers found, discard all other messages  
                        break;
                    }

                    events.Add(traceParseResult);
                }
            }

            foreach (var parsedEvents in events)
            {
                // ToList is called for each event, so no two audit events share one access list
                // instance.
                var auditEvent = CreateAuditEvent(parsedEvents,
                    traceTransaction.Success, 
                    listOfreadObjects.ToList());

                // Unknown operations are dropped before the configured filter is applied.
                if (auditEvent.Operation != OperationType.Unknown && filter.PassesFilter(auditEvent))
                {
                    filteredAuditEvents.Add(auditEvent);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 1 maps to true and 0 maps to false. Any other value, and null, map to null.
        /// </summary>
        private bool? ConvertSuccessIntToBool(int? success)
        {
            if (success == 1)
            {
                return true;
            }
            if (success == 0)
            {
                return false;
            }
            return null;
        }

        private AuditEvent CreateAuditEvent(TraceParseResult traceParseResult, bool? success, List<SqlObjectName> accessedObjects)
        {
            var auditEvent = new AuditEvent()
            {
                Id = Guid.NewGuid(),
                Operation = traceParseResult.Operation,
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
                TextData = traceParseResult.TraceEvent.TextData
            };

            return auditEvent;
        }

        /// <summary>
        /// Without an entry, or without a DefaultIfParseFails map, an empty OperationMap is
        /// returned.
        /// </summary>
        private OperationMap FindDefaultOperationMap(ulong key)
        {
            List<OperationMap> allMaps = null;
            var defaultMap = new OperationMap();
            if (m_allOperations.TryGetValue(key, out allMaps))
            {
                defaultMap = allMaps.FirstOrDefault(p => p.DefaultIfParseFails) ?? new OperationMap();
            }
            return defaultMap;
        }

        /// <summary>
        /// The object type fills the top 8 bits, and the top 4 bits of the short key are cleared
        /// first. Object type 3 with short key 0x0000000200000005 gives 0x0300000200000005.
        /// </summary>
        private ulong GetKey(ulong shortKey, SqlObjectType objectType)
        {
            return ((ulong) objectType << 56) | (shortKey & 0x0fffffffffffffff);
        }

        /// <summary>
        /// The subclass goes into the high 32 bits and the class into the low 32 bits. Class 5 with
        /// subclass 2 gives 0x0000000200000005. A null class becomes 0xFFFFFFFF.
        /// </summary>
        private ulong GetShortKey(TraceEventId? traceEventId, int eventSubClass)
        {
            var classNumber =  (uint)(traceEventId == null ? -1 : (int)traceEventId);
            var subclassId = (ulong)eventSubClass;
            return (subclassId  << 32) | classNumber;
        }

        /// <summary>
        /// A cache miss and an invalid key both lead to a full parse. The result of each full parse
        /// is stored in the cache. CheckSelectInto runs on every call, hit or miss, with the
        /// operations possible for this trace class.
        /// </summary>
        private SqlParsedObject ParseSqlData(string sql, IEnumerable<OperationType> possibleOperationsByTrace = null)
        {
            var cachkey = new CacheKey(sql);
            var obj = m_parserCache.GetParsedObject(cachkey);
            if (obj == null)
            {
                obj = SqlParserPool.GetParsedObject(sql);
                m_parserCache.SetParsedObject(cachkey, obj);
            }
            return SqlParserPool.CheckSelectInto(obj, possibleOperationsByTrace);
        }

        /// <summary>
        /// The direct mapping is tried first. After that comes the parser mapping for the class,
        /// then the default map for the full key. Without parser mappings, or when the text is
        /// blank, an empty OperationMap is used.
        /// </summary>
        private TraceParseResult ParseTraceEvent(TraceEvent traceEvent)
        {
            var classKey = GetShortKey(traceEvent.EventClass, traceEvent.EventSubClass);

            var objectKey = GetKey(classKey, traceEvent.ObjectType);
            OperationMap operationMap = null;
            if (m_directTraceOperations.TryGetValue(objectKey, out operationMap))
            {
                return new TraceParseResult(operationMap, traceEvent);
            }

            Dictionary<OperationType, OperationMap> dic;
            // Blank text cannot be parsed. This includes the text that PreFilter clears for
            // stored-procedure events.
            if (!m_parserOperations.TryGetValue(classKey, out dic) || string.IsNullOrWhiteSpace(traceEvent.TextData))
            {
                return new TraceParseResult(new OperationMap(), traceEvent);
            }

            var parsedObject = ParseSqlData(traceEvent.TextData, dic.Keys);

            OperationMap resultMap = null;
            // The parsed operation selects a map only if the trace class registered a map for that
            // operation.
            dic.TryGetValue(parsedObject.Operation, out resultMap);
            if (resultMap != null)
            {
                return new TraceParseResult(resultMap, traceEvent, parsedObject);
            }

            return new TraceParseResult(FindDefaultOperationMap(objectKey), traceEvent, parsedObject);
        }

        /// <summary>
        /// Returns false to drop an event. Kept stored-procedure statement events have their
        /// TextData cleared here, which changes how they are grouped and mapped later.
        /// </summary>
        private bool PreFilter(TraceEvent traceEvent)
        {
            // Events from the database with this fixed name are dropped, compared without regard
            // to case.
            if (traceEvent.DatabaseName != null && traceEvent.DatabaseName.Equals("SelsaRenCrd", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            if (traceEvent.EventClass == TraceEventId.SP_Statement_Completed ||
                                      traceEvent.EventClass == TraceEventId.SP_Starting)
            {
                // Stored-procedure events from applications whose name starts with this prefix are
                // dropped. The comparison uses the current culture.
                if (traceEvent.ApplicationName != null &&
                    traceEvent.ApplicationName.StartsWith("SelsaRen Audit", StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
                // Clearing the text means these events are only mapped through a direct mapping,
                // and they group together with other events that have null text.
                traceEvent.TextData = null;
            }
            return true;
        }

        #endregion
    }
}
