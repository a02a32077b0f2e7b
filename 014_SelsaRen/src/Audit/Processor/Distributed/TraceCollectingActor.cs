/*
 * Periodically collects trace files produced for the instance, reads new events from them, filters
 * them and hands non-empty results to the package sending actor. The start hook and each 5 s
 * callback (skipped while work is queued) run CollectFinishedTraceFiles through Invoke. It lists
 * uncollected files and either reads still-open traces incrementally, keeping how many rows were
 * already read, or processes up to 20 finished traces in parallel. Finished files are deleted
 * after collection or moved to quarantine on failure. A buffer of recently dispatched names keeps
 * a finished file from being dispatched twice.
 */
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Packages;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class TraceCollectingActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Upper bound on finished traces taken per pass; each gets its own task.
        /// </summary>
        private const int MAX_PARALLEL_PROCESSES = 20;

        /// <summary>
        /// Names of finished traces already dispatched, checked before picking traces in
        /// ProcessFinishedTraces.
        /// </summary>
        private readonly TraceFileInfoBuffer m_buffer = new TraceFileInfoBuffer();
        /// <summary>
        /// Keeps the first TraceFileInfo seen per open file name, so its LastRowCount carries over
        /// from pass to pass.
        /// </summary>
        private readonly Dictionary<string, TraceFileInfo> m_unfinishedTraces = new Dictionary<string, TraceFileInfo>();

        public TraceCollectingActor(DistributedMangerActor manager)
            : base(manager)
        { 
        }

        protected override int CallbackTimeoutInMilliseconds
        {
            get
            {
                return 5000;
            }
        }

        protected override bool SupportsPeriodicalCallback
        {
            get { return true; }
        }

        private Task CollectFinishedTraceFiles()
        {
            return Invoke(() =>
                          {
                                var availableTraces = TraceCollectingManger.GetUncollectedTraceFiles(ManagerActor.Data.ActiveTraceFolder, ManagerActor.AuditingConnectionString);
                                // Open traces are read only when no listed trace is finished; an
                                // empty list also takes this branch and does nothing.
                                if (availableTraces.All(t => !t.IsFinishedTrace))
                                {
                                    ProcessUnfinishedTrace(availableTraces);

                                    return;
                                }

                                ProcessFinishedTraces(availableTraces);
                          }, false);
        }

        protected override void PeriodicalCallback()
        {
            // Skips the pass while other work is queued, so passes do not pile up behind a slow
            // collection.
            if (HasMethodsEnqued)
                return;

            CollectFinishedTraceFiles();
        }

        protected override void Started()
        {
            // do it asap
            CollectFinishedTraceFiles();
        }

        private void FinishCollecting(TraceFileInfo traceFileInfo, IEnumerable<AuditEvent> filteredEvents)
        {
            // RemoveTrace runs whether or not any event passed filtering, so a finished file is
            // removed even when it yields no package.
            var filteredList = filteredEvents.ToList();
            if (filteredList.Count() > 0)
            {
                var package = new Package()
                              {
                                  ServerName = ManagerActor.Data.Instance.Name.FullName,
                                  Events = filteredList.ToList(),
                              };

                ManagerActor.PackageSendingActor.ProcessPackage(package);
            }

            RemoveTrace(traceFileInfo);
        }

        /// <summary>
        /// Joins the messages of the exception chain, outermost first and without separators; blank
        /// messages are skipped, so "A" with inner "B" gives "AB".
        /// </summary>
        private string ConstructExceptionMessage(Exception ex)
        {
            string messageText = "";
            if (!string.IsNullOrWhiteSpace(ex.Message))
                messageText = ex.Message;

            if (ex.InnerException != null)
                messageText += ConstructExceptionMessage(ex.InnerException);

            return messageText;
        }

        private void HandleTraceCollectingException(TraceFileInfo traceFileInfo, Exception ex)
        {
            var shortName = Path.GetFileName(traceFileInfo.FileName);
            ManagerActor.WriteErrorEvent($"Failed to collect the trace file: {shortName}. Trace will be moved to quarantine folder. Error Message: {ConstructExceptionMessage(ex)}");

            // A finished file is moved to quarantine; an open trace instead gets the row count
            // from before the failed read, so the same rows are read again next pass.
            if (traceFileInfo.IsFinishedTrace)
            {
                var quarantinedTracePath = Path.Combine(ManagerActor.Data.QuarantineFolder, shortName);
                if (!FileSystemTester.TryMoveFile(traceFileInfo.FileName, quarantinedTracePath))
                    ManagerActor.WriteErrorEvent($"Failed to move the trace to quarantine folder: {shortName}");
            }
            else
            {
                traceFileInfo.LastRowCount = traceFileInfo.OldLastRowCount;
            }
        }

        private void ProcessFinishedTraces(List<TraceFileInfo> availableTraces)
        {
            // Oldest first, skipping names already in the buffer, at most 20 per pass.
            var tracesToProcess =
                    availableTraces
                    .OrderBy(p => p.CreateTime)
                    .Where(p => p.IsFinishedTrace && !m_buffer.ContainsTrace(p.FileName))
                    .Take(MAX_PARALLEL_PROCESSES)
                    .ToList();

            // update row count which was processed before trace was finished
            foreach (var traceFileInfo in tracesToProcess)
            {
                // Carries over rows read while the trace was still open, so they are not sent
                // again once it finishes.
                UpdateRecentlyFinishedTrace(traceFileInfo);
            }

            // Recorded before processing starts, so later passes skip these files.
            m_buffer.Add(tracesToProcess.Select(p => p.FileName).ToList());

            // The pass blocks until every trace task has finished.
            Task.WaitAll(tracesToProcess.Select(traceFileInfo => Task.Run(() => ProcessTrace(traceFileInfo))).ToArray());

            // if there are more traces (i.e. more than MAX_PARALLEL_PROCESSES per timer callback)
            // call it again. Else wait for new lines in sysfiles to refresh
            if (availableTraces.Count > MAX_PARALLEL_PROCESSES)
            {
                ForceInvoke(() => CollectFinishedTraceFiles());
            }
        }

        /// <summary>
        /// Reads the whole trace and keeps only rows past LastRowCount: with 100 already read and
        /// 130 now present, 30 events are filtered, LastRowCount becomes 130 and OldLastRowCount
        /// keeps 100 for rollback.
        /// </summary>
        private void ProcessTrace(TraceFileInfo traceFileInfo)
        {
            try
            {
                traceFileInfo.OldLastRowCount = traceFileInfo.LastRowCount;
                var events = TraceCollectingManger.GetEventsFromTrace(traceFileInfo.FileName, ManagerActor.AuditingConnectionString, ManagerActor.Data.Instance.Name.AccessName);
                var newEvents = events.Skip(traceFileInfo.LastRowCount).ToList();
                traceFileInfo.LastRowCount = events.Count;

                if (newEvents.Count > 0)
                {
                    var filteredEvents = ManagerActor.EventFilteringActor.ProcessEvents(newEvents);
                    FinishCollecting(traceFileInfo, filteredEvents);
                }
                else
                    FinishCollecting(traceFileInfo, new List<AuditEvent>());
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                HandleTraceCollectingException(traceFileInfo, e);
            }
        }

        private void ProcessUnfinishedTrace(IEnumerable<TraceFileInfo> traces)
        {
            // Open traces are read one after another on the calling thread, unlike finished ones.
            foreach (var t in traces)
            {
                TraceFileInfo unfinishedTrace;
                if (!m_unfinishedTraces.TryGetValue(t.FileName, out unfinishedTrace))
                {
                    // Later passes reuse the stored object, so the row counts on newly listed
                    // objects for the same name are ignored.
                    m_unfinishedTraces[t.FileName] = t;
                    unfinishedTrace = t;
                }

                ProcessTrace(unfinishedTrace);
            }
        }

        private void RemoveTrace(TraceFileInfo traceFileInfo)
        {
            // Only finished files are deleted; open traces are left for later passes.
            if (traceFileInfo.IsFinishedTrace)
            {
                var isException = FileSystemTester.DeleteOrRenameFile(traceFileInfo.FileName);
                // A non-null result is an error description; the file stays, and its events may be
                // collected again.
                if (isException != null)
                {
                    ManagerActor.WriteErrorEvent(
                        $"Trace {traceFileInfo.FileName} is processed but can't be deleted. Possible data duplication. Error description: {isException}", false);
                }
            }
        }

        /// <summary>
        /// Moves the row count from the open-trace tracking to the finished trace and drops the
        /// tracking entry.
        /// </summary>
        private void UpdateRecentlyFinishedTrace(TraceFileInfo traceFileInfo)
        {
            TraceFileInfo unfinishedTrace;
            if (m_unfinishedTraces.TryGetValue(traceFileInfo.FileName, out unfinishedTrace))
            {
                traceFileInfo.LastRowCount = unfinishedTrace.LastRowCount;
                m_unfinishedTraces.Remove(traceFileInfo.FileName);
            }
        }
    }
}
