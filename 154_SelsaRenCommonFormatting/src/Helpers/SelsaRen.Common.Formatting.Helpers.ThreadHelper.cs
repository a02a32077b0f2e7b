/*
 * Formats parsed statements in parallel on a fixed pool of worker threads, one per processor. The
 * statement combiner raises ProcessStatement for each statement in script order; the handler waits
 * for an idle worker, builds a task numbered by a running count, puts it in that worker's slot and
 * signals it. Workers run processTask and append their results under a lock, so results arrive out
 * of order and StatementResults sorts them by index. WaitEndPreviouslyTasks blocks a caller until
 * no worker holds an earlier statement, and Finish drains the pool and stops the threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Formatting;
using Tokens = SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal class ThreadHelper
    {
        public delegate void LoadScriptObjectsHandler(StatementTask task);
        public delegate StatementResult ProcessTask(StatementTask task);
        public delegate StatementTask CreateTask(int statementCount, Tokens.NonterminalToken statementRoot);
        
        /// <summary>
        /// Optional hook run on the dispatching thread for each task before the task becomes
        /// visible to a worker.
        /// </summary>
        public LoadScriptObjectsHandler LoadScriptObjectsTask { get; set; }

        /// <summary>
        /// Creates a NullStatementCombiner over the parser. Both public constructors start the
        /// workers through the private one before subscribing the handler.
        /// </summary>
        public ThreadHelper(FormattingLogger logger, GrammarParser.Parser parser, ProcessTask processTask, CreateTask createTask)
            : this(logger, processTask, createTask)
        {
            statementCombiner = new NullStatementCombiner(parser);
            statementCombiner.ProcessStatement += OnProcessStatementHandler;
        }

        public ThreadHelper(FormattingLogger logger, StatementCombiner statementCombiner, ProcessTask processTask, CreateTask createTask)
            : this(logger, processTask, createTask)
        {
            this.statementCombiner = statementCombiner;
            statementCombiner.ProcessStatement += OnProcessStatementHandler;
        }

        private readonly CreateTask createTask;
        private readonly FormattingLogger logger;
        private readonly List<StatementResult> statementResults = new List<StatementResult>();
        /// <summary>
        /// Holds, for each worker, the Index of the task it is processing, or -1 when it is idle;
        /// it is read and written under processedTasksLock.
        /// </summary>
        private readonly int[] processedTasks;
        private readonly object processedTasksLock;
        private readonly object statementResultsLock = new object();
        private readonly ProcessTask processTask;
        private readonly StatementCombiner statementCombiner;
        private readonly ManualResetEvent[] taskProcessedEvents;
        /// <summary>
        /// One worker per logical processor; each per-worker array has this length.
        /// </summary>
        private readonly int threadNumber = Environment.ProcessorCount;
        private bool[] formattingThreadNeedStopStatuses;
        private int statementCount;
        /// <summary>
        /// Signaled while a worker is idle and can take a new task; the dispatcher waits on any of
        /// them and the stopper waits on all.
        /// </summary>
        private ManualResetEvent[] statementProcessedEvents;
        private ManualResetEvent[] statementReadyEvents;
        private StatementTask[] statementTasks;
        private Thread[] threads;

        /// <summary>
        /// Builds and starts every worker at once; each one blocks on its unsignaled ready event
        /// until a task arrives.
        /// </summary>
        private ThreadHelper(FormattingLogger logger, ProcessTask processTask, CreateTask createTask)
        {
            this.processTask = processTask;
            this.createTask = createTask;
            this.logger = logger;
            threads = new Thread[threadNumber];
            statementReadyEvents = new ManualResetEvent[threadNumber];
            statementProcessedEvents = new ManualResetEvent[threadNumber];
            taskProcessedEvents = new ManualResetEvent[threadNumber];
            formattingThreadNeedStopStatuses = new bool[threadNumber];
            statementTasks = new StatementTask[threadNumber];
            processedTasks = new int[threadNumber];
            processedTasksLock = new object();

            for (int i = 0; i < threadNumber; ++i)
            {
                threads[i] = new Thread(new ParameterizedThreadStart(BackgroundStatementProcess));
                threads[i].Name = "Formatting thread [" + i + "]";
                threads[i].IsBackground = true;
                threads[i].SetApartmentState(ApartmentState.MTA);
                statementReadyEvents[i] = new ManualResetEvent(false);
                statementProcessedEvents[i] = new ManualResetEvent(true);
                taskProcessedEvents[i] = new ManualResetEvent(true);
                formattingThreadNeedStopStatuses[i] = false;
                processedTasks[i] = -1;
                threads[i].Start(i);
            }

            statementCount = 0;
            StatementResults.Clear();
        }

        /// <summary>
        /// Sorts the shared list in place by Index on every read and returns that list, not a copy.
        /// </summary>
        public List<StatementResult> StatementResults
        {
            get
            {
                statementResults?.Sort();

                return statementResults;
            }
        }

        /// <summary>
        /// Calls the combiner's Finish while still subscribed, so any statement raised then is
        /// still dispatched. It then stops the pool on a separate thread and waits up to 60 seconds
        /// for it.
        /// </summary>
        internal void Finish()
        {
            if (statementCombiner != null)
            {
                statementCombiner.Finish();
                statementCombiner.ProcessStatement -= OnProcessStatementHandler;
            }

            Thread threadStopper = new Thread(FormattingThreadStopper);
            threadStopper.Name = "Stopping thread";
            threadStopper.IsBackground = true;
            threadStopper.SetApartmentState(ApartmentState.MTA);
            threadStopper.Start();
            const int waiting = 60000;

            if (threadStopper.IsAlive)
            {
                if (!threadStopper.Join(waiting))
                {
                    threadStopper.Abort();
                }
            }
            else
            {
                threadStopper.Abort();
            }
        }

        /// <summary>
        /// Called once per statement in script order. Both branches advance statementCount, so a
        /// statement arriving with no root keeps its place: for root, no root, root the indices are
        /// 0, 1, 2, and errorStatement is stored directly as result 1.
        /// </summary>
        internal void OnProcessStatementHandler(Tokens.NonterminalToken statementRoot, string errorStatement)
        {
            if (statementRoot != null)
            {
                // Wait idle thread or thread when processing statement is finished
                WaitHandle[] waitAll = statementProcessedEvents;
                // Blocks until some worker is idle; WaitAny returns the lowest index among the
                // signaled handles.
                int waitingIndex = WaitHandle.WaitAny(waitAll);

                // When idle thread or thread when processing statement is finished - process statement
                StatementTask task = createTask(statementCount, statementRoot);
                LoadScriptObjects(task);

                lock (statementTasks)
                {
                    statementTasks[waitingIndex] = task;
                }

                // Reset before the ready signal so the next WaitAny cannot pick this busy worker
                // again.
                statementProcessedEvents[waitingIndex].Reset();
                statementReadyEvents[waitingIndex].Set();
            }
            else
            {
                lock (statementResultsLock)
                {
                    StatementResults.Add(
                        new StatementResult(statementCount, errorStatement));
                }
            }

            statementCount++;
        }

        /// <summary>
        /// Blocks until no worker is running a task whose Index is below taskId, and returns at
        /// once once the pool is stopped. For taskId 5, with worker 0 on task 3 and worker 1 idle,
        /// it waits for worker 0, rechecks it, then passes worker 1.
        /// </summary>
        internal void WaitEndPreviouslyTasks(int taskId)
        {
            if (threads == null)
            {
                return;
            }

            int threadIndex = 0;
            bool waited = false;

            while (threadIndex < processedTasks.Length)
            {
                if (waited)
                {
                    taskProcessedEvents[threadIndex].WaitOne();
                    waited = false;
                }

                lock (processedTasksLock)
                {
                    int value = processedTasks[threadIndex];

                    if (value >= 0 && value < taskId)
                    {
                        // Reset while holding the lock. The worker clears its entry under the same
                        // lock before it sets the event, so that Set cannot be lost. The continue
                        // rechecks the same worker after the wait.
                        taskProcessedEvents[threadIndex].Reset();
                        waited = true;
                        continue;
                    }
                }

                threadIndex++;
            }
        }

        /// <summary>
        /// Worker loop: it waits for a signal, takes and clears its slot, records the task index,
        /// processes the task, then marks itself idle, and it exits once its stop flag is set.
        /// </summary>
        private void BackgroundStatementProcess(object stateInfo)
        {
            int threadIndex = (int)stateInfo;

            try
            {
                do
                {
                    statementReadyEvents[threadIndex].WaitOne();

                    // Get new statement
                    StatementTask task = null;

                    lock (statementTasks)
                    {
                        task = statementTasks[threadIndex];
                        statementTasks[threadIndex] = null;
                    }

                    statementReadyEvents[threadIndex].Reset();

                    // An empty slot, as when the stopper wakes the worker, skips straight to the
                    // stop-flag test.
                    if (task != null)
                    {
                        lock (processedTasksLock)
                        {
                            processedTasks[threadIndex] = task.Index;
                        }

                        // Statement processing
                        if (processTask != null)
                        {
                            // With no processTask the task yields no result, but the events below
                            // are still set.
                            StatementResult result = processTask(task);

                            lock (statementResultsLock)
                            {
                                statementResults.Add(result);
                            }
                        }

                        lock (processedTasksLock)
                        {
                            processedTasks[threadIndex] = -1;
                        }

                        taskProcessedEvents[threadIndex].Set();
                        statementProcessedEvents[threadIndex].Set();
                    }
                }
                while (!formattingThreadNeedStopStatuses[threadIndex]);
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (ThreadAbortException)
            {
            }
        }

        /// <summary>
        /// Waits until every worker is idle, then for each one sets its stop flag, wakes it with an
        /// empty slot, joins it for up to 60 seconds and drops its references.
        /// </summary>
        private void FormattingThreadStopper()
        {
            try
            {
                WaitHandle[] waitAll = statementProcessedEvents;
                WaitHandle.WaitAll(waitAll);

                for (int i = 0; i < threadNumber; i++)
                {
                    formattingThreadNeedStopStatuses[i] = true;
                    statementReadyEvents[i].Set();

                    const int waiting = 60000;

                    if (threads[i].IsAlive)
                    {
                        if (!threads[i].Join(waiting))
                        {
                            threads[i].Abort();
                        }
                    }
                    else
                    {
                        threads[i].Abort();
                    }

                    threads[i] = null;
                    statementReadyEvents[i] = null;
                    statementProcessedEvents[i] = null;
                    statementTasks[i] = null;
                }

                // With threads null, WaitEndPreviouslyTasks returns immediately.
                threads = null;
                statementReadyEvents = null;
                statementProcessedEvents = null;
                formattingThreadNeedStopStatuses = null;
                statementTasks = null;
            }
            catch (ThreadInterruptedException)
            {
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void LoadScriptObjects(StatementTask task)
        {
            if (LoadScriptObjectsTask != null)
            {
                LoadScriptObjectsTask(task);
            }
        }
    }
}
