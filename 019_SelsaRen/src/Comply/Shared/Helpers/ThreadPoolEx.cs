/*
 * Runs queued actions on the .NET thread pool, capping how many run at once. It calls an optional
 * finish action once the queue is empty and nothing is running. Start launches up to min(queued,
 * cap) workers. Each finished worker pulls the next queued action itself, so the queue drains
 * without further calls from the caller. The queue, the running count and the finish action are
 * read and changed under m_lockObject, except in Start.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

namespace SelsaRen.Comply.Shared.Helpers
{
	// detektuje zavrsetak i poziva automatski akciju zadatu preko AddFinishTasks
	public class ThreadPoolEx
	{
		const int DEFAULT_MAX_THREADS = 16;

		int m_maxThreads;	// moze se podesiti preko konstruktora
		object m_lockObject = new object();
		Queue<Action> m_pendingActions = new Queue<Action>();
		int m_workingActions;
		/// <summary>
		/// AddFinishTasks replaces this value rather than adding to it.
		/// </summary>
		Action m_finishAction = null;

		public ThreadPoolEx(int maxThreads = DEFAULT_MAX_THREADS)
		{
			m_maxThreads = maxThreads;
		}

		public void AddFinishTasks(Action action)
		{
			lock (m_lockObject)
			{
				m_finishAction = action;
			}
		}

		public void AddPendingTask(Action action)
		{
			lock (m_lockObject)
			{
				// Queuing starts no work: the action runs only when Start is called or a running
				// worker finishes.
				m_pendingActions.Enqueue(action);
			}
		}


		public bool IsFinished()
		{
			lock (m_lockObject)
			{
				return m_pendingActions.Count == 0 && m_workingActions == 0;
			}
		}

		public void Start()
		{
			m_workingActions = 0;
			var taskCount = Math.Min(m_pendingActions.Count, m_maxThreads);

			for (int i = 0; i < taskCount; i++)
			{
				DoWork();
			}
		}

		public void Stop()
		{
			lock (m_lockObject)
			{
				m_workingActions = 0;
				m_pendingActions.Clear();
				m_finishAction = null;
			}
		}

		void DoWork()
		{
			Action action = null;
			lock (m_lockObject)
			{
				if (m_workingActions > m_maxThreads)
					return;

				if (m_pendingActions.Count == 0)
					return;

				action = m_pendingActions.Dequeue();
				++m_workingActions;
			}

			ThreadPool.QueueUserWorkItem(param =>
			{
				try
				{
					action();
				}
				finally
				{
					// Runs even when the action throws, so the running count still drops.
					WorkerThreadFinished();
				}
			});
		}

		void WorkerThreadFinished()
		{
			bool doMoreTasks = false;
			Action finishAction = null;

			lock (m_lockObject)
			{
				if (m_workingActions > 0)
					m_workingActions--;

				// DoWork() ce implementirati ostalo
				if (m_pendingActions.Count > 0)
				{
					doMoreTasks = true;
				}
				else if (m_workingActions == 0 && m_finishAction != null)
				{
					// Invoked after the lock is released, so the finish action never runs while
					// this pool's lock is held.
					finishAction = m_finishAction;
				}
			}

			if (doMoreTasks)
			{
				DoWork();
				return;
			}

			if (finishAction != null)
			{
				finishAction();
			}
		}
	}
}
