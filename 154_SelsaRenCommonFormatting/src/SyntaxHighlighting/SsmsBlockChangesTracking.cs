using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	/// <summary>
	/// The base abstract class for descendant class that is responsible 
	/// of executing synchronization in a thread
	/// </summary>
	/// <typeparam name="T">The generic type for employing template technique</typeparam>
	public abstract class BackgroundProcessor<T> : IDisposable where T : class
	{
		/// <summary>
		/// Every access locks on the queue itself, because AddTask and the worker thread use it
		/// from different threads.
		/// </summary>
		private readonly ExtendedQueue<T> m_tasks = new ExtendedQueue<T>();
		/// <summary>
		/// Signaled when the queue may hold work or a stop is requested.
		/// </summary>
		private readonly ManualResetEvent m_existTasksEvent = new ManualResetEvent(false);
		/// <summary>
		/// Reset while paused; the worker waits on it before each dequeue.
		/// </summary>
		private readonly ManualResetEvent m_pausedWorkEvent = new ManualResetEvent(true);
		/// <summary>
		/// Reset while ProcessWork runs, so Pause can wait for the current task.
		/// </summary>
		private readonly ManualResetEvent m_processWorkEvent = new ManualResetEvent(true);
		private bool m_needStop;
		private Thread m_thread;

		internal ExtendedQueue<T> Tasks
		{
			get { return m_tasks; }
		}

		public bool IsEmpty
		{
			get
			{
				lock (Tasks)
				{
					return Tasks.IsEmpty;
				}
			}
		}

		protected abstract void BeforeSleepAction();

		protected abstract void AfterWakeupAction();

		protected abstract void ProcessWork(T task);


		/// <summary>
		/// Stops the thread that executes the synchronization process 
		/// </summary>
		/// <param name="maxWaitInterval">The wait interval to end the work with synchronization</param>
		public void Stop(int maxWaitInterval)
		{
			// Queued tasks still run before the thread exits. The thread is polled every 20 ms and
			// aborted once the total reaches maxWaitInterval, so 100 gives five polls and 0 gives
			// one.
			m_needStop = true;
			// A paused worker waits on m_pausedWorkEvent and would never reach the stop check.
			Resume();
			m_existTasksEvent.Set();
			if (m_thread != null)
			{
				int cumulativeWaitInterval = 0;
				while (m_thread.IsAlive)
				{
					Thread.Sleep(20);
					cumulativeWaitInterval += 20;
					if (cumulativeWaitInterval >= maxWaitInterval)
					{
						m_thread.Abort();
						break;
					}
				}
			}
			m_thread = null;
		}

		/// <summary>
		/// Pauses the thread that executes the synchronization process 
		/// </summary>
		public void Pause()
		{
			// Blocks the caller until the running task, if any, ends; the worker then waits before
			// its next dequeue. Called from ProcessWork, it would wait on its own thread.
			lock (Tasks)
			{
				m_pausedWorkEvent.Reset();
			}
			m_processWorkEvent.WaitOne();
		}

		/// <summary>
		/// Resumes the thread that executes the synchronization process 
		/// </summary>
		public void Resume()
		{
			m_pausedWorkEvent.Set();
		}

		/// <summary>
		/// Add task into thread to execute
		/// </summary>
		/// <param name="newTask">New task for thread</param>
		public void AddTask(T newTask)
		{
			lock (Tasks)
			{
				Tasks.Enqueue(newTask);
				// Set under the lock, so the worker's empty check and Reset cannot lose this
				// signal.
				m_existTasksEvent.Set();
			}
		}

		/// <summary>
		/// Add task into thread at first
		/// </summary>
		/// <param name="newTask">New task for thread</param>
		public void AddTaskAtFirst(T newTask)
		{
			lock (Tasks)
			{
				Tasks.EnqueueAtFirst(newTask);
				m_existTasksEvent.Set();
			}
		}

		/// <summary>
		/// Removes tasks according to predicate
		/// </summary>
		/// <param name="predicate">The all tasks matched with the predicate delegate will be aproved to be deleted method
		/// passing task object and predicate match with it or not</param>
		public void Remove(Predicate<T> predicate)
		{
			lock (Tasks)
			{
				Tasks.Remove(predicate);
			}
		}

		/// <summary>
		/// Clears all tasks 
		/// </summary>
		public void Clear()
		{
			lock (Tasks)
			{
				Tasks.Clear();
			}
		}


		#region IDisposable Members

		public void Dispose()
		{
			// Stop(0) gives the worker about 20 ms before Abort.
			Stop(0);
			// An aborted task never sets this event, so a Pause caller would stay blocked.
			m_processWorkEvent.Set();
			if (m_existTasksEvent != null)
				m_existTasksEvent.Close();
			if (m_pausedWorkEvent != null)
				m_pausedWorkEvent.Close();

			if (m_processWorkEvent != null)
				m_processWorkEvent.Close();
			GC.SuppressFinalize(this);

		}

		#endregion

		/// <summary>
		/// Initializes the thread
		/// </summary>
		/// <param name="name">The name of the thread</param>
		public void Initialize(string name)
		{
			// Tasks queued before this call are dropped.
			m_needStop = false;
			m_existTasksEvent.Reset();
			lock (Tasks)
			{
				Tasks.Clear();
			}

			m_thread = new Thread(BackgroundProcess)
			{
				Name = name
			};

			m_thread.Start();
		}

		/// <summary>
		/// Waits for tasks and processes them one by one until stopped
		/// </summary>
		private void BackgroundProcess()
		{
			// AfterWakeupAction runs once per wake. BeforeSleepAction runs once the queue drains,
			// inside the Tasks lock.
			while (true)
			{
				m_existTasksEvent.WaitOne();
				if (m_needStop) break;
				AfterWakeupAction();
				while (true)
				{
					m_pausedWorkEvent.WaitOne();
					T currentTask;
					lock (Tasks)
					{
						if (!m_pausedWorkEvent.WaitOne(0, false))
							continue;
						if (Tasks.IsEmpty)
						{
							BeforeSleepAction();
							// Left signaled while stopping, so the outer wait falls through to the
							// stop check.
							if (!m_needStop)
								m_existTasksEvent.Reset();
							break;
						}
						currentTask = Tasks.Dequeue();
						m_processWorkEvent.Reset();
					}
					ProcessWork(currentTask);
					m_processWorkEvent.Set();
				}
			}
		}
	}

	public class BackgroundProcessorOnDelegate<T>:BackgroundProcessor<T> where T : class
	{
		/// <summary>
		/// Each handler is optional; a null handler makes that step do nothing.
		/// </summary>
		protected override void BeforeSleepAction()
		{
			if (m_beforeSleepAction != null)
				m_beforeSleepAction();
		}

		protected override void AfterWakeupAction()
		{
			if (m_afterWakeupAction != null)
				m_afterWakeupAction();
		}

		protected override void ProcessWork(T task)
		{
			if (m_processWork != null)
				m_processWork(task);
		}

		public delegate void AfterWakeupActionDelegate();
		public delegate void ProcessWorkDelegate(T task);


		private AfterWakeupActionDelegate m_afterWakeupAction;
		public AfterWakeupActionDelegate AfterWakeupActionHandler
		{
			get { return m_afterWakeupAction; }
			set { m_afterWakeupAction = value; }
		}

		private AfterWakeupActionDelegate m_beforeSleepAction;
		public AfterWakeupActionDelegate BeforeSleepActionHandler
		{
			get { return m_beforeSleepAction; }
			set { m_beforeSleepAction = value; }
		}

		private ProcessWorkDelegate m_processWork;
		public ProcessWorkDelegate ProcessWorkHandler
		{
			get { return m_processWork; }
			set { m_processWork = value; }
		}
	}

	/// <summary>
	/// The abstract class that is responsible for implementing interaction
	/// with Free Change Tracking Process and synchronize 
	/// by changing data in a thread on client side
	/// </summary>
	public abstract class ChangesTrackerHandler
	{
		#region Fields

		private readonly object m_trackerLock = new object();
		private readonly object m_initializationLock = new object();

		#endregion

		#region Properties

		internal object TrackerLock
		{
			get { return m_trackerLock; }
		}

		private GoBlockChangesTrackerSingle changesTracker;
		internal GoBlockChangesTrackerSingle ChangesTracker
		{
			get { return changesTracker; }
			set { changesTracker = value; }
		}

		#endregion

		protected abstract void ProcessToken(Token token);

		#region ChangesTrackerHandler implementation

		/// <summary>
		/// Initializes the Free Change Tracking Process to keep track for all needed changes 
		/// in a SQL document
		/// </summary>
		/// <param name="changesTracker">The Change Tracking Process instance</param>
		/// <param name="eventsHandler">The method to handle initialization events</param>
		internal void Initialize(GoBlockChangesTrackerSingle changesTracker, GoBlockChangesTrackerSingle.InitializeFreeChangesTrackerEventsHandler eventsHandler)
		{
			// m_initializationLock serializes whole initializations. m_trackerLock only guards the
			// ChangesTracker field, which Free also reads.
			lock (m_initializationLock)
			{
				// The token processor is registered before the tracker is published and started.
				changesTracker.AddTokenProcessor(ProcessToken, eventsHandler);

				lock (m_trackerLock)
				{
					ChangesTracker = changesTracker;

					ChangesTracker.StartWork();
				}
			}
		}

		/// <summary>
		/// Frees the Change Tracking Process and deallocate all needed resources 
		/// for change tracking process
		/// </summary>
		/// <param name="eventsHandler">The method to handle free events</param>
		internal void Free(GoBlockChangesTrackerSingle.InitializeFreeChangesTrackerEventsHandler eventsHandler)
		{
			GoBlockChangesTrackerSingle tracker;

			// Taken and cleared under the lock, so only one Free call handles a given tracker; a
			// second call finds null and returns.
			lock (m_trackerLock)
			{
				tracker = ChangesTracker;
				ChangesTracker = null;
			}

			if (tracker != null)
			{
				if (eventsHandler != null)
					eventsHandler(tracker);

				tracker.RemoveTokenProcessor(ProcessToken);
			}
		}

		#endregion
	}
}
