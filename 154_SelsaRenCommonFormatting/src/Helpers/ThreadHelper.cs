/*
 * Formats SQL statements in parallel on one worker thread per processor while keeping their script
 * order. The statement combiner raises ProcessStatement for each statement.
 * OnProcessStatementHandler gives it the next sequential index, waits for an idle worker, puts the
 * task in that worker's slot and wakes it. The worker runs processTask and adds the result to a
 * shared list, and StatementResults sorts that list by index. Statements that fail to parse go
 * straight into the list as error text. Finish detaches from the combiner, waits until every
 * worker is idle and then stops the threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Permissions;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Helpers 
{
	using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

	/// <summary>
	/// Pairs a parsed statement root with its position in the script; Index is the ordering key
	/// used throughout.
	/// </summary>
	internal class StatementTask
	{
		private readonly int index;
		private readonly NonterminalToken root;
		public StatementTask(int index, NonterminalToken root)
		{
			this.index = index;
			this.root = root;
		}

		internal int Index
		{
			get { return index; }
		}

		internal NonterminalToken Root
		{
			get { return root; }
		}
	}

	/// <summary>
	/// CompareTo looks only at Index, so sorting restores script order no matter which thread
	/// finished first; Text is either processTask output or raw error text.
	/// </summary>
	internal class StatementResult : IComparable<StatementResult>
	{
		private readonly int index;
		private readonly string text;
			
		public StatementResult(int index, string text)
		{
			this.index = index;
			this.text = text;
		}

		internal int Index
		{
			get { return index; }
		}

		internal string Text
		{
			get { return text; }
		}

		public int CompareTo(StatementResult other)
		{
			if (index < other.index)
				return -1;
			else if (index > other.index)
				return 1;
			else
				return 0;
		}

		/// <summary>
		/// Shows at most ten characters of text, e.g. index 3 with "SELECT * FROM t" gives "Index
		/// 3, Text 'SELECT * F ...'".
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture,
				"Index {0}, Text '{1} ...'", index, text != null && text.Length > 10 ? text.Substring(0, 10) : text);
		}
	}

	internal class ThreadHelper
	{
		/// <summary>
		/// One worker per logical processor; every per-worker array below is indexed by this slot
		/// number.
		/// </summary>
		private readonly int threadNumber = Environment.ProcessorCount;
		private Thread[] threads;
		/// <summary>
		/// Ready events start unset so workers block until dispatched; processed events start set,
		/// meaning every slot is idle and can be picked by WaitAny.
		/// </summary>
		private ManualResetEvent[] statementReadyEvents;
		private ManualResetEvent[] statementProcessedEvents;
		/// <summary>
		/// Waited on by WaitEndPreviouslyTasks; a waiter resets it and the worker sets it again
		/// when its task ends.
		/// </summary>
		private readonly ManualResetEvent[] taskProcessedEvents;
		private bool[] formattingThreadNeedStopStatuses;
		private readonly List<StatementResult> statementResults = new List<StatementResult>();
		private readonly object statementResultsLock = new object();
		private readonly StatementCombiner statementCombiner;
		/// <summary>
		/// Next index to hand out; it advances for parsed and unparsed statements alike, so indices
		/// match script order from 0.
		/// </summary>
		private int statementCount = 0;
		private StatementTask[] statementTasks;
		/// <summary>
		/// Index of the task each worker is running, or -1 when idle; read and written only under
		/// processedTasksLock.
		/// </summary>
		private readonly int[] processedTasks;
		private readonly object processedTasksLock;

		private readonly ProcessTask processTask;
		private readonly CreateTask createTask;
		public delegate StatementTask CreateTask(int statementCount, NonterminalToken statementRoot);
		public delegate StatementResult ProcessTask(StatementTask task);
		public delegate void LoadScriptObjectsHandler(StatementTask task);

		#region Private methods
	    private readonly FormattingLogger logger = null;

		/// <summary>
		/// Takes statements from a NullStatementCombiner built over the given parser.
		/// </summary>
		public ThreadHelper(FormattingLogger logger, Parser parser, ProcessTask processTask, CreateTask createTask) :
			this(logger, processTask, createTask)
		{
			this.statementCombiner = new NullStatementCombiner(parser);
			statementCombiner.ProcessStatement += new StatementCombiner.ProcessStatementHandler(OnProcessStatementHandler);
		}
		
		public ThreadHelper(FormattingLogger logger, StatementCombiner statementCombiner, ProcessTask processTask, CreateTask createTask) :
			this(logger, processTask, createTask)
		{
			this.statementCombiner = statementCombiner;
			statementCombiner.ProcessStatement += new StatementCombiner.ProcessStatementHandler(OnProcessStatementHandler);
		}
		
		/// <summary>
		/// Threads start at once but block on their ready events; they are background threads so
		/// they do not keep the process alive.
		/// </summary>
		private ThreadHelper(FormattingLogger logger, ProcessTask processTask, CreateTask createTask) 
		{
			this.logger = logger;
			this.processTask = processTask;
			this.createTask = createTask;
			threads = new Thread[threadNumber];
			statementReadyEvents = new ManualResetEvent[threadNumber];
			statementProcessedEvents = new ManualResetEvent[threadNumber];
			taskProcessedEvents = new ManualResetEvent[threadNumber];
			formattingThreadNeedStopStatuses = new bool[threadNumber];
			statementTasks = new StatementTask[threadNumber];
			processedTasks = new int[threadNumber];
			processedTasksLock = new object();

			for (int i = 0; i < threadNumber; i++)
			{
				threads[i] = new Thread(BackgroundStatementProcess);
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
		/// Gets list of statement results
		/// </summary>
		public List<StatementResult> StatementResults
		{
			get
			{
				// Sorting happens on every read and in place, so callers share and see the same
				// reordered list.
				if (statementResults != null)
				{
					statementResults.Sort();
				}
				return statementResults;
			}
		}

		void BackgroundStatementProcess(object stateInfo)
		{
			try
			{
				int threadNumber = (int)stateInfo;
				do
				{
					// The slot is taken and cleared under lock so a task runs once, and the event
					// is reset so the next WaitOne blocks until another dispatch; a wake-up with
					// an empty slot just rechecks the stop flag.
					statementReadyEvents[threadNumber].WaitOne();
					StatementTask task;
					lock (statementTasks)
					{
						task = statementTasks[threadNumber];
						statementTasks[threadNumber] = null;
					}
					statementReadyEvents[threadNumber].Reset();

					if (task != null)
					{
						lock (processedTasksLock)
						{
							// Publishes the running index so WaitEndPreviouslyTasks can see this
							// worker is busy with an earlier statement.
							processedTasks[threadNumber] = task.Index;
						}

						if (processTask != null)
						{
							StatementResult result = processTask(task);
							lock (statementResultsLock)
							{
								statementResults.Add(result);
                            }
						}

						lock (processedTasksLock)
						{
							// The busy marker is cleared before the events are set, so a woken
							// waiter rechecking this slot sees -1 or a newer task.
							processedTasks[threadNumber] = -1;
						}

						taskProcessedEvents[threadNumber].Set();
						// Marks the slot idle again, letting the dispatcher's WaitAny or the
						// stopper's WaitAll proceed.
						statementProcessedEvents[threadNumber].Set();
					}
				} while (!formattingThreadNeedStopStatuses[threadNumber]);
			}
			catch (ThreadInterruptedException)
			{
				//swallow these error, is used for normal termination of thread.
			}
			catch (ThreadAbortException)
			{
				//swallow these error, is used for normal termination of thread.
			}
		}

		/// <summary>
		/// Blocks until some worker is idle, so at most threadNumber statements run at once; a null
		/// root means the statement did not parse, and errorStatement is stored as its result at
		/// the same index.
		/// </summary>
		internal void OnProcessStatementHandler(NonterminalToken statementRoot, string errorStatement)
		{
			if (statementRoot != null)
			{
				WaitHandle[] handles = this.statementProcessedEvents;
				int freeThreadId = WaitHandle.WaitAny(handles);
				StatementTask task = createTask(statementCount, statementRoot);
				// The optional LoadScriptObjectsTask hook runs on the dispatching thread before
				// the task is handed to a worker.
				LoadScriptObjects(task);
				lock (statementTasks)
					statementTasks[freeThreadId] = task;
				// Reset before waking the worker so WaitAny cannot choose this busy slot again
				// until it finishes.
				statementProcessedEvents[freeThreadId].Reset();
				statementReadyEvents[freeThreadId].Set();
			}
			else
			{
				lock (statementResultsLock)
					StatementResults.Add(new StatementResult(statementCount, errorStatement));
			}
			statementCount++;
		}

		public LoadScriptObjectsHandler LoadScriptObjectsTask
		{
			get;
			set;
		}

		private void LoadScriptObjects(StatementTask task)
		{
			if (LoadScriptObjectsTask != null)
			{
				LoadScriptObjectsTask(task);
			}
		}

		/// <summary>
		/// WaitAll returns only when every dispatched statement is done. Each worker is then
		/// flagged and woken so its loop exits, and joined for up to 60 seconds before being
		/// aborted. Once the arrays are released, WaitEndPreviouslyTasks returns at once.
		/// </summary>
		private void FormattingThreadStopper()
		{
			try
			{
				WaitHandle[] handles = this.statementProcessedEvents;
				WaitHandle.WaitAll(handles);
			
				for (int i = 0; i < threadNumber; i++)
				{
					formattingThreadNeedStopStatuses[i] = true;
					statementReadyEvents[i].Set();
					if (threads[i].IsAlive)
					{
						if (!threads[i].Join(60000))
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
				threads = null;
				statementReadyEvents = null;
				statementProcessedEvents = null;
				formattingThreadNeedStopStatuses = null;
				statementTasks = null;
			}
			catch (ThreadInterruptedException)
			{
				//swallow these error, is used for normal termination of thread.
			}
			catch (ThreadAbortException)
			{
				//swallow these error, is used for normal termination of thread.
			}
		}
		#endregion

		#region Internal methods
		#region Protected methods
		internal void Finish()
		{
			// The combiner finishes before the handler is detached, so statements it raises while
			// finishing are still dispatched.
			if (statementCombiner != null)
			{
				statementCombiner.Finish();
				statementCombiner.ProcessStatement -= new StatementCombiner.ProcessStatementHandler(OnProcessStatementHandler);
			}
			// Stopping runs on a separate thread that the caller joins for at most 60 seconds, so
			// Finish returns even if a worker hangs.
			ThreadStart formattingThreadStopperStart = new ThreadStart(FormattingThreadStopper);
			Thread formattingThreadStopper = new Thread(formattingThreadStopperStart);
			formattingThreadStopper.Name = "Stopping thread";
			formattingThreadStopper.IsBackground = true;
            formattingThreadStopper.SetApartmentState(ApartmentState.MTA);
			formattingThreadStopper.Start();
			
            if (formattingThreadStopper.IsAlive)
			{
				if (!formattingThreadStopper.Join(60000))
				{
					formattingThreadStopper.Abort();
				}
			}
			else
			{
				formattingThreadStopper.Abort();
			}
		}

		/// <summary>
		/// Aams to prevent race conditions when concurrent tasks modify the same object.
		/// </summary>
		/// <param name="taskId">The id of the current task.</param>
		internal void WaitEndPreviouslyTasks(int taskId)
		{
			if (threads == null)
				return;

			int i = 0;
			bool waitThread = false;
			// Waits for every worker running a task with a lower index than taskId. Equal or
			// higher indices are ignored, so a task never waits on itself. The slot is rechecked
			// without advancing, because the worker may have picked up another earlier task. For
			// example, with taskId 5 and worker 0 on task 3, the waiter resets and waits. If
			// worker 0 then shows -1, the loop moves on to worker 1.
			while (i < processedTasks.Length)
			{
				if (waitThread)
				{
					taskProcessedEvents[i].WaitOne();
					waitThread = false;
				}
				lock (processedTasksLock)
				{
					int processedTaskId = processedTasks[i];
					if (processedTaskId >= 0 && processedTaskId < taskId)
					{
						taskProcessedEvents[i].Reset();
						waitThread = true;
						continue;
					}
				}
				i++;
			}
		}
		#endregion
		#endregion

	}
}
