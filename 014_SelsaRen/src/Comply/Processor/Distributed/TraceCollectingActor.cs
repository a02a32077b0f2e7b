/*
 * Reads audit events from trace files in the active trace folder and hands the filtered events to
 * PackageSendingActor as packages. When every trace found is still being written, each one is read
 * again on every pass, only rows past LastRowCount are taken, and per-file state is kept in
 * _unfinishedTraces between passes. Otherwise only finished traces are handled, oldest first and
 * up to 20 in parallel, and _buffer keeps recently taken names so a pass does not take them twice.
 * Finished trace files are deleted or renamed after processing, or quarantined on error.
 */
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class TraceCollectingActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Number of finished traces taken per pass, each run on its own task.
        /// </summary>
        const int MAX_PARALLEL_PROCESSES = 20;

        protected override bool SupportsPeriodicalCallback => true;
        /// <summary>
        /// 2 * 1000 = 2000 ms.
        /// </summary>
        protected override int CallbackTimeoutInMilliseconds => 2 * 1000;

        /// <summary>
        /// File names handed out in recent passes; see TraceFileInfoBuffer.
        /// </summary>
        TraceFileInfoBuffer _buffer = new TraceFileInfoBuffer();
        /// <summary>
        /// Unfinished traces by file name, carrying LastRowCount from one pass to the next.
        /// </summary>
        Dictionary<string, TraceFileInfo> _unfinishedTraces = new Dictionary<string, TraceFileInfo>();

        public TraceCollectingActor(DistributedMangerActor manager)
            : base(manager)
        {
        }

        protected override void Started()
        {
            CollectFinishedTraceFiles();
        }

        protected override void PeriodicalCallback()
        {
            LogHelper.Debug("TraceCollectingActor.PeriodicalCallback executing. HasMethodsEnqued: {0} ", HasMethodsEnqued);
            // Skips the scan while earlier work is still queued on the actor.
            if (!HasMethodsEnqued)
                CollectFinishedTraceFiles();
        }

        public bool HasScheduledTaces => false;

        public Task CollectFinishedTraceFiles()
        {
            return Invoke(() =>
            {
                var availableTraces = TraceCollectingManger.GetUncollectedTraceFiles(ManagerActor.Data.ActiveTraceFolder, ManagerActor.AuditingConnectionString).ToList();

                // All is also true for an empty list, which then takes this branch and processes
                // nothing.
                var allUnfinished = availableTraces.All(t => !t.IsFinishedTrace);

                if (allUnfinished)
                {
                    ProcessUnfinishedTrace(availableTraces);
                    return;
                }

                // When at least one trace is finished, unfinished ones wait until no finished
                // trace remains.
                var finishedTraces = availableTraces.Where(p => p.IsFinishedTrace).ToList();
                ProcessFinishedTraces(finishedTraces);
            });
        }

        void ProcessFinishedTraces(List<TraceFileInfo> availableTraces)
        {
            var traces = availableTraces
                .OrderBy(p => p.CreateTime)
                .Where(p => p.IsFinishedTrace && !_buffer.ContainsTrace(p.FileName))
                .Take(MAX_PARALLEL_PROCESSES)
                .Foreach(p => UpdateRecentlyFinishedTrace(p))
                .ToList();

            _buffer.Add(traces.Select(p => p.FileName).ToList());

            // Blocks until every trace in this batch has been processed.
            var tasks = traces.Select(traceFileInfo => Task.Run(() => ProcessTrace(traceFileInfo))).ToArray();
            Task.WaitAll(tasks);

            // More than 20 finished traces means some may be left over, so another pass is queued
            // at once.
            if (availableTraces.Count > MAX_PARALLEL_PROCESSES)
            {
                ForceInvoke(() => CollectFinishedTraceFiles());
            }
        }

        /// <summary>
        /// Carries over the row count reached while the trace was unfinished, so rows already sent
        /// are skipped, then drops the unfinished entry.
        /// </summary>
        void UpdateRecentlyFinishedTrace(TraceFileInfo traceFileInfo)
        {
            var unfinished = _unfinishedTraces.TryGetValueEx(traceFileInfo.FileName);

            if (unfinished.Item1)
            {
                traceFileInfo.LastRowCount = unfinished.Item2.LastRowCount;
                _unfinishedTraces.Remove(traceFileInfo.FileName);
            }
        }

        void ProcessUnfinishedTrace(IEnumerable<TraceFileInfo> traces)
        {
            foreach (var trace in traces)
            {
                // The stored entry is used instead of the fresh one because it holds the row count
                // from the last pass.
                var unfinished = _unfinishedTraces.TryGetValueEx(trace.FileName);

                if (unfinished.Item1)
                {
                    ProcessTrace(unfinished.Item2);
                }
                else
                {
                    _unfinishedTraces[trace.FileName] = trace;
                    ProcessTrace(trace);
                }
            }
        }

        void ProcessTrace(TraceFileInfo traceFileInfo)
        {
            try
            {
                // Saved so HandleTraceCollectingException can roll back the count for an
                // unfinished trace.
                traceFileInfo.OldLastRowCount = traceFileInfo.LastRowCount;
                var allEvents = TraceCollectingManger.GetEventsFromTrace(
                    traceFileInfo.FileName,
                    ManagerActor.AuditingConnectionString,
                    ManagerActor.Data.Instance.Name.AccessName);

                // Example: LastRowCount 120 and 150 events in the file give 30 new events and a
                // new LastRowCount of 150.
                var events = allEvents.Skip(traceFileInfo.LastRowCount).ToList();

                traceFileInfo.LastRowCount = allEvents.Count;

                if (events.Count > 0)
                {
                    var eventsForReporting = ManagerActor.EventFilteringActor.ProcessEvents(events);

                    FinishCollecting(traceFileInfo, eventsForReporting);
                }
                else
                {
                    // Called with an empty list so that a finished trace is still removed.
                    FinishCollecting(traceFileInfo, new List<AuditEvent>());
                }

            }
            catch (Exception exc)
            {
                HandleTraceCollectingException(traceFileInfo, exc);
            }
        }

        private void FinishCollecting(TraceFileInfo traceFileInfo, IEnumerable<AuditEvent> filteredEvents)
        {
            var finalListOfevents = filteredEvents.ToList();
            if (finalListOfevents.Count() > 0)
            {
                Package package = new Package();
                package.ServerName = ManagerActor.Data.Instance.Name.FullName;
                package.Events = finalListOfevents.ToList();

                // The returned task is not awaited; PackageSendingActor decides whether the
                // package is sent now or written to disk.
                ManagerActor.PackageSendingActor.ProcessPackage(package);
            }

            RemoveTrace(traceFileInfo);
        }

        void RemoveTrace(TraceFileInfo traceFileInfo)
        {
            // Unfinished traces stay on disk for later passes.
            if (traceFileInfo.IsFinishedTrace)
            {
                var lastError = FileSystemTester.DeleteOrRenameFile(traceFileInfo.FileName);

                if (lastError != null)
                {
                    string errorMessage = $"Trace {traceFileInfo.FileName} is processed but can't be deleted. Possible data duplication. Error description: {lastError}";

                    ManagerActor.WriteErrorEvent(errorMessage, false);
                }
            }
        }

        void HandleTraceCollectingException(TraceFileInfo traceFileInfo, Exception exc)
        {
            var fileName = Path.GetFileName(traceFileInfo.FileName);

            string errorMessage = $"Failed to collect the trace file: {fileName}. Trace will be moved to quarantine folder. Error Message: {exc.Message}";
            ManagerActor.WriteErrorEvent(errorMessage, true);

            // A finished trace is quarantined so it is not read again; an unfinished one gets its
            // old row count back, so the failed rows are read again on the next pass.
            if (traceFileInfo.IsFinishedTrace)
            {
                var newFileName = Path.Combine(ManagerActor.Data.QuarantineFolder, fileName);
                if (!FileSystemTester.TryMoveFile(traceFileInfo.FileName, newFileName))
                {
                    ManagerActor.WriteErrorEvent($"Failed to move the trace to quarantine folder: {fileName}", true);
                }

            }
            else
            {
                traceFileInfo.LastRowCount = traceFileInfo.OldLastRowCount;
            }
        }
    }
}
