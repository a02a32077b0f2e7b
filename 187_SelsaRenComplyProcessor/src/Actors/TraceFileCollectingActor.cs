/*
 * Polls a trace directory for finished SQL Server trace files, reads each file's rows into audit
 * events, filters them and hands them on for packing, then deletes or quarantines the file. A
 * one-shot timer posts CollectFinishedTraceFilesMessage to this actor. Its handler enqueues one
 * CollectTraceFileMessage per uncollected file, oldest first and capped at 20 outstanding, then
 * re-arms the timer for 3 seconds later. Each file name stays in m_outstandingCollectionRequests
 * from enqueue until FinishCollecting, which keeps a file from being scheduled twice. The filter
 * is rebuilt on start and on configuration change, and m_lastEvent carries the last emitted event
 * from one file to the next so a row repeated at a file boundary is dropped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// This class represents <see cref="TraceFileCollectingActor"/> class of <see cref="ComplyProcessor"/>.
    /// </summary>
    internal sealed class TraceFileCollectingActor : SqlServerConnectingActor, IVisitor<CollectFinishedTraceFilesMessage>, IVisitor<CollectTraceFileMessage>, IVisitor<CheckDataAlertsMessage>
    {
        /// <summary>
        /// Delay in milliseconds between the end of one poll and the start of the next; it is used
        /// as a one-shot due time, not as a timer period.
        /// </summary>
        private const int COLLECT_FINISHED_FILES_MESSAGE_PERIOD = 3000;
        /// <summary>
        /// Upper bound on files scheduled but not yet finished; it is checked before every enqueue,
        /// so this actor's scheduling never pushes the count past 20.
        /// </summary>
        private const int MAX_PENDING_COLLECTION_REQUESTS = 20;

        /// <summary>
        /// Used as a case-insensitive set of file names: only the keys matter and every value is
        /// null. A name is added when its collection message is enqueued and removed in
        /// FinishCollecting, whatever the outcome.
        /// </summary>
        private readonly Dictionary<string, Object> m_outstandingCollectionRequests = new Dictionary<string, Object>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Last event passed on from the previous file, compared with the first event of the next
        /// file in ExcludeFirstEvent; it survives from file to file and is not reset on stop.
        /// </summary>
        private AuditEvent m_lastEvent;
        /// <summary>
        /// Created on start and set back to null by StopTimer; a non-null value is how start
        /// detects an actor that is already running.
        /// </summary>
        private Timer m_collectFinishedTraceFilesTimer;

        /// <summary>
        /// Replaced rather than changed, so a collection already in progress keeps the filter
        /// instance it was handed.
        /// </summary>
        private TraceDataFilter m_filter;

        internal TraceFileCollectingActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.TraceFileCollectingActor, ActorCategory.DistributedComply, config)
        {
        }

        protected override void StartActorMessageReceived(StartActorMessage message)
        {
            // The filter is built before the running check, so a rejected second start still
            // replaces it with one built from the current configuration.
            m_filter = new TraceDataFilter(this, CurrentConfiguration);

            if (m_collectFinishedTraceFilesTimer != null)
            {
                throw new ComplyProcessorException(Resources.ACTOR_ALREADY_RUNNING, Type);
            }

            // This constructor gives no due time, so the timer does not fire until Change is
            // called.
            m_collectFinishedTraceFilesTimer = new Timer(CollectFinishedTraceFilesTimerCallback);

            // Start the timer
            m_collectFinishedTraceFilesTimer.Change(0, 0);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it only posts a message; the actual work happens on the
        /// actor thread in Visit.
        /// </summary>
        private void CollectFinishedTraceFilesTimerCallback(object state)
        {
            SendMessage(Type, MessageType.CollectFinishedTraceFiles);
        }

        /// <summary>
        /// Only the filter is rebuilt here; the connection string and the trace directory are read
        /// from CurrentConfiguration each time they are used.
        /// </summary>
        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
            m_filter = new TraceDataFilter(this, message.NewConfiguration);
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
            // Clearing the set means that after a later start, files that were still in flight are
            // listed as uncollected again.
            StopTimer();
            m_outstandingCollectionRequests.Clear();
        }

        /// <summary>
        /// The timer is stopped only when disposing is true, that is from Dispose and not from a
        /// finalizer.
        /// </summary>
        protected sealed override void DisposeAdditional(bool disposing)
        {
            if (disposing)
            {
                StopTimer();
            }
        }

        public void Visit(CollectFinishedTraceFilesMessage visited)
        {
            VerifyIsActorThread();

            try
            {
                CollectFinishedTraceFiles();
            }
            finally
            {
                // Re-arming in finally keeps polling alive after an exception. Because the call
                // uses a due time with period 0, the next tick is scheduled only after this pass
                // ends, so passes never overlap: a pass that takes 5 s is followed by the next one
                // about 8 s after it began.
                m_collectFinishedTraceFilesTimer.Change(COLLECT_FINISHED_FILES_MESSAGE_PERIOD, 0);
            }
        }

        public void Visit(CollectTraceFileMessage visited)
        {
            VerifyIsActorThread();

            // Logged before the work so every collection has a start event even if
            // CollectTraceFile fails; the matching finished event is written in CollectTraceFile's
            // finally block.
            WriteEvent(AuditEventType.TraceFileCollectionStarted, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "FileName", visited.TraceFileName);

            CollectTraceFile(visited.TraceFileName);
        }

        /// <summary>
        /// Both connections this actor opens, one to read trace rows and one to list active traces,
        /// use this string.
        /// </summary>
        protected override sealed string ConfiguredConnectionString
        {
            get { return CurrentConfiguration.TraceAuditingConnectionString; }
        }

        protected override sealed string DefaultDatabaseName
        {
            get { return "tempdb"; }
        }

        /// <summary>
        /// Schedules finished files for collection, oldest first, until 20 are outstanding. When
        /// nothing is outstanding and no file is waiting, it first requests a trace renewal and
        /// then lists the files again.
        /// </summary>
        private void CollectFinishedTraceFiles()
        {
            if (!ShouldScheduleMoreCollectionRequests())
                return;

            var uncollectedFileNames = GetUncollectedTraceFileOrderedByAscendingCreationTime();

            // Both being empty means nothing is finished and nothing is in flight; this is the
            // only case that requests a renewal, and the renewal's reply is ignored.
            if (m_outstandingCollectionRequests.Count == 0 && uncollectedFileNames.Count() == 0)
            {
                SendMessage(new RenewTraceMessage(true, replyMessage =>
                {
                }));

                // Listed again after the renewal request: a file that is finished by now is
                // scheduled in this pass, and otherwise the next poll finds it.
                uncollectedFileNames = GetUncollectedTraceFileOrderedByAscendingCreationTime();
            }

            Object outstandingRequest;

            foreach (var fileName in uncollectedFileNames)
            {
                // Rechecked for each file because every enqueue grows the outstanding set; with 18
                // outstanding and 5 files waiting, only the 2 oldest are scheduled.
                if (!ShouldScheduleMoreCollectionRequests())
                    break;

                // Schedule a message for collecting a given trace file,
                // as long as we don't have an outstanding collection process
                // for that file.

                if (!m_outstandingCollectionRequests.TryGetValue(fileName, out outstandingRequest))
                {
                    // The name is marked outstanding immediately, so a poll that runs before this
                    // queued message is handled skips the file.
                    EnqueueMessage(new CollectTraceFileMessage(fileName), MessagePriority.Normal);
                    m_outstandingCollectionRequests[fileName] = null;
                }
            }
        }

        /// <summary>
        /// Determines if a new collection request should be scheduled,
        /// taking into account the number of outstanding collection
        /// requests.
        /// </summary>
        /// <returns>True if a collection request should be scheduled,
        /// false otherwise.</returns>
        /// <remarks>This is used when collecting finished trace files.
        /// It's important to limit the number of outstanding collection
        /// requests, because files should be processed as soon as possible,
        /// before any activities that may cause the file to be
        /// overwritten. An example of such an activity is renewing
        /// the trace.</remarks>
        private bool ShouldScheduleMoreCollectionRequests()
        {
            return m_outstandingCollectionRequests.Count < MAX_PENDING_COLLECTION_REQUESTS;
        }

        /// <summary>
        /// Reads all rows of one file and filters them. It then either sends them for packing, with
        /// FinishCollecting run from the reply, or finishes at once when no counted event remains.
        /// Any exception, including one from the query, quarantines the file.
        /// </summary>
        private void CollectTraceFile(string fileName)
        {
            try
            {
                using (var connection = OpenConnection())
                {
                    bool hasActualTraceEvents;
                    // GetFilteredEvents materializes the rows with ToList, so reading is complete
                    // before the connection is disposed.
                    var events = GetFilteredEvents(fileName, m_filter, GetEventsFromTrace(fileName, connection), out hasActualTraceEvents);

                    if (hasActualTraceEvents)
                    {
                        // What happens to the file depends on the packing reply: a Normal state
                        // deletes it, and any other state quarantines it.
                        SendMessage(new PackTraceFileDataMessage(events, fileName, false, replyMessage => FinishCollecting(replyMessage.FinishState, fileName)));
                    }
                    else
                    {
                        // With no counted events the file is deleted without packing, and any
                        // events that passed the filter are discarded.
                        FinishCollecting(ProcessingFinishState.Normal, fileName);
                    }
                }
            }
            catch (Exception exception)
            {
                WriteErrorEvent(Resources.TRACE_COLLECTION_ERROR, fileName, exception);
                FinishCollecting(ProcessingFinishState.Exception, fileName);
            }
            finally
            {
                // Written on every path, including the exception path.
                WriteEvent(AuditEventType.TraceFileCollectionFinished, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, "FileName", fileName);
            }
        }

        /// <summary>
        /// Materializes the rows, marks failed statements, filters the events in parallel and then
        /// restores trace order. The out flag is true only if some passing event has an EventClass
        /// other than 88.
        /// </summary>
        private IEnumerable<AuditEvent> GetFilteredEvents(string traceFileName, TraceDataFilter filter, IEnumerable<AuditEvent> events, out bool hasActualTraceEventsOut)
        {
            var eventList = events.ToList();

            // Runs over the full, unfiltered list in its original order, because it pairs each
            // event with the one just before it; filtering first could separate such pairs.
            MarkUnsuccessfulStatements(eventList);

            var indexedEvents = new ConcurrentBag<IndexedAuditEvent>();

            var parallelOptions = new ParallelOptions();

            bool hasActualTraceEvents = false;

            // The index is the position in eventList, which is what lets the results be put back
            // into trace order after the unordered parallel pass.
            Parallel.ForEach(eventList, parallelOptions, (auditEvent, state, index) =>
            {
                if (filter.PassesEventFilters(auditEvent))
                {
                    indexedEvents.Add(new IndexedAuditEvent()
                    {
                        index = index,
                        auditEvent = auditEvent
                    });

                    // We can't just look at index != 0, because the user's
                    // filter might end up skipping the first event.
                    if (auditEvent.EventClass != 88)
                    {
                        // Events with EventClass 88 are kept in the output but do not on their own
                        // make the file worth packing; a file whose passing events all have class
                        // 88 is finished without packing.
                        hasActualTraceEvents = true;
                    }
                }
            });

            hasActualTraceEventsOut = hasActualTraceEvents;

            // Example: rows A (class 88), B and C, with B filtered out. The bag may hold C then A,
            // sorting by index gives A, C, and hasActualTraceEvents is true because of C.
            IEnumerable<AuditEvent> filteredEvents = indexedEvents.OrderBy(item => item.index).Select(item => item.auditEvent);

            return ExcludeFirstEvent(filteredEvents);
        }

        /// <summary>
        /// Marks an exception or user error event as failed when the event immediately before it is
        /// a SqlTransaction with the same StartTime. Example: a SqlTransaction at 10:00:00.500
        /// followed by a UserErrorMessage at 10:00:00.500 sets Success to false. An event between
        /// the two, or a different time, leaves Success as it was read.
        /// </summary>
        private void MarkUnsuccessfulStatements(IEnumerable<AuditEvent> events)
        {
            var prevCommitted = false;

            DateTimeOffset? prevTime = default(DateTimeOffset?);

            foreach (var auditEvent in events)
            {
                // EventClass.Value throws if a row has no event class, which ends this file's
                // collection on the exception path.
                TraceEventId eventClass = ComplyTraceProperties.ConvertValueToEnum(auditEvent.EventClass.Value);

                if (eventClass == TraceEventId.ExceptionClass || eventClass == TraceEventId.UserErrorMessage)
                {
                    if (prevCommitted)
                        if (auditEvent.StartTime == prevTime)
                            auditEvent.Success = false;
                }

                // Updated for every event, not only for errors, so only the directly preceding
                // event counts.
                prevCommitted = eventClass == TraceEventId.SqlTransaction;
                prevTime = auditEvent.StartTime;
            }
        }

        /// <summary>
        /// Drops this file's first event when it equals the last event passed on from the earlier
        /// file on Offset, StartTime, EndTime and TextData, then remembers this file's last event.
        /// </summary>
        private IEnumerable<AuditEvent> ExcludeFirstEvent(IEnumerable<AuditEvent> events)
        {
            var result = events;

            if (m_lastEvent != null)
            {
                // events is a lazy ordered query, so FirstOrDefault here and LastOrDefault below
                // each enumerate it again.
                var firstEvent = events.FirstOrDefault();

                if (firstEvent != null &&
                    firstEvent.Offset == m_lastEvent.Offset &&
                    firstEvent.StartTime == m_lastEvent.StartTime &&
                    firstEvent.EndTime == m_lastEvent.EndTime &&
                    firstEvent.TextData == m_lastEvent.TextData)
                    result = result.Skip(1);
            }

            // If every event of this file was filtered out or skipped, m_lastEvent keeps the
            // earlier file's event, so the comparison carries over to the next file.
            m_lastEvent = result.LastOrDefault() ?? m_lastEvent;

            return result;
        }

        /// <summary>
        /// The query text is built from the file name, and each result row becomes one AuditEvent
        /// through CreateAuditEvent.
        /// </summary>
        private IEnumerable<AuditEvent> GetEventsFromTrace(string fileName, SqlConnection connection)
        {
            var query = TraceGetTableQueryProperties.GenerateQuery(fileName);

            return SqlHelper.GetData(connection, query, (SqlDataReader r) =>
            {
                return CreateAuditEvent(r);
            });
        }

        private AuditEvent CreateAuditEvent(SqlDataReader r)
        {
            // GetValue returns DBNull for NULL columns, and the as casts turn that into null, so
            // absent values become null properties; a missing server name falls back to the parent
            // instance's full name.
            var ae = new AuditEvent(AuditEventType.TraceEvent)
            {
                ServerName = r.GetValue(TraceGetTableQueryProperties.SERVER_NAME) as string ?? Parent.FullInstanceName.FullName,
                EventClass = r.GetValue(TraceGetTableQueryProperties.EVENT_CLASS) as int?,
                EventSubClass = r.GetValue(TraceGetTableQueryProperties.EVENT_SUB_CLASS) as int?,
                StartTime = r.GetValue(TraceGetTableQueryProperties.START_TIME) as DateTime?,
                EndTime = r.GetValue(TraceGetTableQueryProperties.END_TIME) as DateTime?,
                Duration = r.GetValue(TraceGetTableQueryProperties.DURATION) as int?,
                ApplicationName = r.GetValue(TraceGetTableQueryProperties.APPLICATION_NAME) as string,
                ClientHostName = r.GetValue(TraceGetTableQueryProperties.CLIENT_HOST_NAME) as string,
                LoginName = r.GetValue(TraceGetTableQueryProperties.LOGIN_NAME) as string,
                LoginSid = r.GetValue(TraceGetTableQueryProperties.LOGIN_SID) as byte[],
                DatabaseName = r.GetValue(TraceGetTableQueryProperties.DATABASE_NAME) as string,
                DatabaseId = r.GetValue(TraceGetTableQueryProperties.DATABASE_ID) as int?,
                IsSystem = Misc.GetNullableBooleanFromNullableInt(r, TraceGetTableQueryProperties.IS_SYSTEM),
                ObjectType = r.GetValue(TraceGetTableQueryProperties.OBJECT_TYPE) as int?,
                ObjectId = r.GetValue(TraceGetTableQueryProperties.OBJECT_ID) as int?,
                SchemaName = r.GetValue(TraceGetTableQueryProperties.OBJECT_SCHEMA_NAME) as string,
                ObjectName = r.GetValue(TraceGetTableQueryProperties.OBJECT_NAME) as string,
                TransactionId = r.GetValue(TraceGetTableQueryProperties.TRANSACTION_ID) as long?,
                TextData = r.GetValue(TraceGetTableQueryProperties.TEXT_DATA) as string,
                SessionLoginName = r.GetValue(TraceGetTableQueryProperties.SESSION_LOGIN_NAME) as string,
                Error = r.GetValue(TraceGetTableQueryProperties.ERROR) as int?,
                LinkedServerName = r.GetValue(TraceGetTableQueryProperties.LINKED_SERVER_NAME) as string,
                TargetLoginName = r.GetValue(TraceGetTableQueryProperties.TARGET_LOGIN_NAME) as string,
                TargetLoginSid = r.GetValue(TraceGetTableQueryProperties.TARGET_LOGIN_SID) as byte[],
                TargetUserName = r.GetValue(TraceGetTableQueryProperties.TARGET_USER_NAME) as string,
                Success = Misc.GetNullableBooleanFromNullableInt(r, TraceGetTableQueryProperties.SUCCESS),
                Offset = r.GetValue(TraceGetTableQueryProperties.OFFSET) as int?
            };

            return ae;
        }

        /// <summary>
        /// Gets file names of all the trace files available to be collected
        /// from (since there may be multiple trace files), excluding the
        /// current trace file which is being used for auditing, and excluding
        /// any file names which are in an error state.
        /// </summary>
        /// <returns>Trace file names ordered by creation time in ascending
        /// order (creation time is indicated by the actual creation time,
        /// when the information is accessible, and in the absence of such
        /// data the trace file creator's own estimate of when the trace file
        /// was created is used).</returns>
        private IEnumerable<string> GetUncollectedTraceFileOrderedByAscendingCreationTime()
        {
            using (var connection = OpenConnection())
            {
                // Files the server still has open as current traces are excluded, so a trace that
                // is still being written is not collected.
                var activeTraceFileNames = TraceGetInfoQuery.GetCurrentTraces(connection).Select(t => t.fileName).ToList();
                // Only *.trc files directly in the configured directory are listed; subfolders are
                // not searched.
                var traceFileNames =
                    Directory.GetFiles(CurrentConfiguration.ActiveTraceFilePath, "*.trc")
                    .Where(f => !activeTraceFileNames.Contains(f, StringComparer.OrdinalIgnoreCase));

                // A copy of the outstanding names, so files that are already scheduled are not
                // returned again.
                var excludedNames = new List<string>(
                        m_outstandingCollectionRequests.Keys
                    );

                // Except also drops duplicate names, and ToList makes the result final before
                // returning, so the caller can count and enumerate it more than once.
                return traceFileNames
                    .Except(excludedNames, StringComparer.OrdinalIgnoreCase)
                    .Select(fileName => new
                    {
                        fileName,
                        creationTime = File.GetCreationTime(fileName)
                    })
                    .OrderBy(a => a.creationTime)
                    .Select(a => a.fileName)
                    .ToList();
            }
        }

        private void StopTimer()
        {
            JoinDisposeTimer(m_collectFinishedTraceFilesTimer);
            // Nulled after disposal so StartActorMessageReceived can create a fresh timer later.
            m_collectFinishedTraceFilesTimer = null;
        }

        /// <summary>
        /// Ends a file's collection: it always removes the file from the outstanding set, then
        /// quarantines the file on any non-Normal state or deletes it on Normal.
        /// </summary>
        private void FinishCollecting(ProcessingFinishState result, string traceFileName)
        {
            m_outstandingCollectionRequests.Remove(traceFileName);

            if (result != ProcessingFinishState.Normal)
                QuarantineFile(traceFileName);
            else
            {
                try
                {
                    File.Delete(traceFileName);
                }
                catch (Exception ex)
                {
                    // A file that fails to delete is no longer outstanding, so a later poll can
                    // list it and collect it again.
                    WriteErrorEvent(Resources.TRACE_FILE_DELETE_ERROR, traceFileName, ex);
                }
            }
        }

        public void Visit(CheckDataAlertsMessage visited)
        {
            // Forwarded unchanged; this actor does no alert checking of its own.
            SendMessage(visited);
        }

        /// <summary>
        /// Pairs an event with its position in the source list so that parallel filtering can
        /// restore the original order.
        /// </summary>
        private class IndexedAuditEvent
        {
            internal long index;
            internal AuditEvent auditEvent;
        }
    }
}
