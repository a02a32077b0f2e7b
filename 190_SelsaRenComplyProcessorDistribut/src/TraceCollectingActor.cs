/*
 * Collects audit events from trace files in the active trace folder and forwards them as packages.
 * Started and a two-second periodic callback list uncollected traces and merge them into a
 * schedule keyed by file name, ignoring case. CollectTraceFile then takes one free entry, reads
 * the rows added since its last pass and hands them to the event filtering actor. Filtered events
 * go through FinishCollecting to the package sending actor, and RemoveTrace then deletes finished
 * traces or drops them from the schedule. Each step runs through Invoke, and the quarantine set
 * keeps failed traces from being picked again.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class TraceCollectingActor : WorkerActor<DistributedMangerActor>
    {
        #region Fields

        /// <summary>
        /// The count is checked before each add, so the schedule can reach 21 entries: at 20 the
        /// check passes and one more is added, and at 21 the loop stops.
        /// </summary>
        private const int MAX_NUMBER_OF_SCHEDULED_TRACES = 20;

        private ConcurrentDictionary<string, TraceFileInfo> m_scheduledTraces;
        /// <summary>
        /// File names skipped when the next trace is picked; the code here only ever adds to this
        /// set.
        /// </summary>
        private HashSet<string> m_quarantineTraces;
        #endregion Fields

        #region Constructor

        public TraceCollectingActor(DistributedMangerActor manager) : base(manager)
        {
        }

        #endregion Constructor

        #region Override methods

        protected override void Started()
        {
            m_scheduledTraces = new ConcurrentDictionary<string, TraceFileInfo>(StringComparer.CurrentCultureIgnoreCase);
            m_quarantineTraces = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
            CollectFinishedTraceFiles();
        }

        protected override void PeriodicalCallback()
        {
            // The refresh is skipped while invocations are still queued, so listings do not pile
            // up behind slow collection.
            if (!HasMethodsEnqued)
            {
                CollectFinishedTraceFiles();
            }
        }

        #endregion Override methods

        #region Properties

        public bool HasScheduledTaces
        {
            get
            {
                // Counts every entry, including quarantined traces and unfinished traces that are
                // waiting to finish.
                return (m_scheduledTraces.Count > 0);
            }
        }

        protected override bool SupportsPeriodicalCallback
        {
            get
            {
                return true;
            }
        }

        protected override int CallbackTimeoutInMilliseconds
        {
            get
            {
                return 2000;
            }
        }

        #endregion Properties

        #region Invokers

        public Task CollectFinishedTraceFiles()
        {
            return Invoke(() =>
            {
                IEnumerable<TraceFileInfo> uncollectedTraces = DistributedCore.GetUncollectedTraceFileOrderedByAscendingCreationTime(ManagerActor.Data.ActiveTraceFolder,
                    this.ManagerActor.AuditingConnectionString);


                foreach (var item in uncollectedTraces)
                {
                    if (m_scheduledTraces.Count > MAX_NUMBER_OF_SCHEDULED_TRACES)
                    {
                        break;
                    }

                    TraceFileInfo existingTraceFile = null;
                    // An entry that is already scheduled is replaced only while it is unfinished.
                    // The replacement keeps the read position, takes the finished flag from the
                    // new listing and does not copy the Processing flag of the old entry.
                    if (m_scheduledTraces.TryGetValue(item.FileName, out existingTraceFile))
                    {
                        //if the trace is finished first time (previous passes are complete)
                        //replace the previous scheduled entry
                        if (!existingTraceFile.IsFinishedTrace)
                        {
                            m_scheduledTraces.TryRemove(item.FileName);

                            m_scheduledTraces[item.FileName] = new TraceFileInfo()
                            {
                                FileName = item.FileName,
                                LastRowCount = existingTraceFile.LastRowCount,
                                IsFinishedTrace = item.IsFinishedTrace
                            };
                        }
                    }
                    else
                    {
                        //just add to the schedule trace
                        m_scheduledTraces[item.FileName] = item;
                    }
                }

                ForceInvoke<Task>(() => CollectTraceFile());
            });
        }

        public Task CollectTraceFile()
        {
            return Invoke(() =>
            {
                // When several entries are free, the pick follows the dictionary's enumeration
                // order, not the creation-time order of the listing.
                var traceFileInfo = m_scheduledTraces.Where(p => !p.Value.Processing && !m_quarantineTraces.Contains(p.Value.FileName)).FirstOrDefault().Value;
                //no entries or nothing to collect
                if (traceFileInfo == null)
                {
                    return;
                }
                //mark the processing so the second call to take the next node will not pick the same trace file
                traceFileInfo.Processing = true;


                try
                {
                    List<TraceEvent> allEvents = DistributedCore.GetEventsFromTrace(traceFileInfo.FileName, this.ManagerActor.AuditingConnectionString);

                    // Example: a LastRowCount of 100 with 130 rows now in the file gives 30 new
                    // events, an OldLastRowCount of 100 and a LastRowCount of 130. A failed
                    // filtering restores OldLastRowCount.
                    List<TraceEvent> newEvents = allEvents.Skip(traceFileInfo.LastRowCount).ToList();

                    traceFileInfo.OldLastRowCount = traceFileInfo.LastRowCount;
                    traceFileInfo.LastRowCount = allEvents.Count;

                    if (newEvents.Count > 0)
                    {
                        // Filtering runs asynchronously, and its task is passed to
                        // RecieveFilteredEvents whether it faulted or not.
                        ManagerActor.EventFilteringActor.ProcessEvents(newEvents).ContinueWith((t) => RecieveFilteredEvents(traceFileInfo, t));
                    }
                    else
                    {
                        // With no new rows the empty list still reaches RemoveTrace, so a finished
                        // trace is deleted all the same.
                        this.FinishCollecting(traceFileInfo, new List<AuditEvent>());
                    }

                    //read the trace file (read all events)
                    //subtrack already read (from LastRowCount)
                    //Store last row count
                    //Send it over
                    ForceInvoke<Task>(() => CollectTraceFile());
                }
                catch (Exception exc)
                {
                    // The entry stays in the schedule with Processing still set; only the
                    // quarantine set keeps it from being picked again.
                    this.ManagerActor.WriteErrorEvent("Failed to collect the trace file: {0}. Message: {1}".FormatWith(traceFileInfo.FileName, exc.Message), true);
                    this.MoveToQuarantine(traceFileInfo.FileName);
                }
            });
        }

        private void MoveToQuarantine(string fileName)
        {
            m_quarantineTraces.Add(fileName);
        }

        private Task RemoveTrace(TraceFileInfo traceFileInfo, bool leaveTheTrace)
        {
            return Invoke(() =>
            {
                // Unfinished traces are left untouched with Processing still set, so they are not
                // read again until a later listing replaces their entry in
                // CollectFinishedTraceFiles.
                if (traceFileInfo.IsFinishedTrace)
                {
                    // leaveTheTrace is true when sending the package reported failure; the file
                    // stays on disk while its entry leaves the schedule.
                    if (leaveTheTrace)
                    {
                        LogHelper.Log("Trace file is processed but something went wrong. Leaving the trace file.");
                        m_scheduledTraces.TryRemove(traceFileInfo.FileName);
                    }
                    else
                    {
                        string deletingTraceMessage = FileSystemTester.DeleteOrRenameFile(traceFileInfo.FileName);
                        // A non-null result is the failure message; the entry then stays scheduled
                        // and is also quarantined.
                        if (deletingTraceMessage != null)
                        {
                            LogHelper.Log("Trace is processed but unable to delete it. Trace: {0}", deletingTraceMessage);
                            // trace stays there, and is never collected.
                            this.m_quarantineTraces.Add(traceFileInfo.FileName);
                        }
                        else
                            m_scheduledTraces.TryRemove(traceFileInfo.FileName);
                    }
                }
            });
        }

        private Task RecieveFilteredEvents(TraceFileInfo traceFileInfo, Task<IEnumerable<AuditEvent>> t)
        {
            return Invoke(() =>
            {
                try
                {
                    // Reading Result of a faulted filtering task throws, which leads to the
                    // rollback in the catch block.
                    FinishCollecting(traceFileInfo, t.Result);
                }
                catch (Exception exc)
                {
                    LogHelper.Log("Failed to filter the trace file: {0}. Message: {1}. Rolling back. Trace file will be processed again.", traceFileInfo.FileName, exc.Message);
                    // The entry stays scheduled with its restored count and is released, so a
                    // later pickup reads only the rows not yet sent.
                    traceFileInfo.LastRowCount = traceFileInfo.OldLastRowCount;
                    traceFileInfo.Processing = false;
                }
            });
        }

        private Task FinishCollecting(TraceFileInfo traceFileInfo, IEnumerable<AuditEvent> filteredEvents)
        {
            return Invoke(() =>
            {
                // The events are materialized once, so the count check and the package use the
                // same list.
                List<AuditEvent> events = filteredEvents.ToList();
                if (events.Count > 0)
                {
                    Package package = new Package();
                    package.ServerName = ManagerActor.Data.Instance.Name.FullName;
                    package.Events = events.ToList();
                    // If ProcessPackage yields false, RemoveTrace keeps the file; if it yields
                    // true, the finished trace can be deleted.
                    this.ManagerActor.PackageSendingActor.ProcessPackage(package).ContinueWith(t => RemoveTrace(traceFileInfo, !t.Result));
                }
                else
                {
                    RemoveTrace(traceFileInfo, false);
                }
            });
        }

        #endregion Invokers
    }
}
