/*
 * Runs queued actions on the .NET thread pool with at most maxThreads running at once. Each
 * finished worker either starts the next pending action or, once the queue is empty and no workers
 * remain, runs the finish action on its own thread. Start launches only as many workers as there
 * are pending actions, so tasks should be queued before Start. Stop clears the queue and the
 * finish action, but actions already running continue.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace SelsaRen.Common.Util
{
    public class ThreadPoolEx
    {
        private const int DEFAULT_MAX_THREADS = 16;


        /// <summary>
        /// Counts actions handed to the thread pool that have not yet finished.
        /// </summary>
        private int m_workingActions;
        
        private int m_maxThreads = DEFAULT_MAX_THREADS;

        private object m_lockObject = new object();

        private Queue<Action> m_pendingActions = new Queue<Action>();

        private Action m_finishAction = null;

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
                m_pendingActions.Enqueue(action);
            }
        }

        /// <summary>
        /// Checks is there any task left in queue or in worker task
        /// </summary>
        public bool IsFinished()
        {
            lock (m_lockObject)
            {
                return m_pendingActions.Count == 0 && m_workingActions == 0;
            }
        }

        /// <summary>
        /// Starts processing tasks in thread
        /// </summary>
        public void Start()
        {
            m_workingActions = 0;

            // Example: 3 pending actions with a limit of 16 start 3 workers; 40 pending start 16.
            int threadsToStart = Math.Min(m_pendingActions.Count, m_maxThreads);

            for (int startCounter = 0; startCounter < threadsToStart; startCounter++)
            {
                DoWork();
            }
        }

        /// <summary>
        /// Stops processing tasks in thread
        /// </summary>
        public void Stop()
        {
            lock (m_lockObject)
            {
                m_workingActions = 0;
                m_pendingActions.Clear();
                m_finishAction = null;
            }
        }

        private void DoWork()
        {
            Action action = null;

            lock (m_lockObject)
            {
                if (m_workingActions > m_maxThreads)
                {
                    return;
                }

                if (m_pendingActions.Count == 0)
                {
                    return;
                }

                // The dequeue and the increment happen under one lock, so IsFinished never sees an
                // action that is neither queued nor counted as working.
                action = m_pendingActions.Dequeue();
                m_workingActions++;
            }

            ThreadPool.QueueUserWorkItem((arg) =>
            {
                try
                {
                    action();
                }
                finally
                {
                    //background task is finished even in case of exceptions
                    WorkerThreadFinished();
                }
            });
        }

        private void WorkerThreadFinished()
        {
            Action action = null;
                        
            bool threadFinished = false;
            
            lock (m_lockObject)
            {
                //worker thread worker is finished for one action
                if (m_workingActions > 0)
                {
                    // After Stop resets the count to 0, actions that finish later are kept from
                    // driving it negative.
                    m_workingActions--;
                }

                //there is pending action that needs to be started
                if (m_pendingActions.Count > 0)
                {
                    // The finishing worker starts the next action itself, which keeps concurrency
                    // steady without a dispatcher thread.
                    threadFinished = true;
                }
                else
                {
                    //if it was last action and all workers finished task then fire finish method
                    if (m_workingActions == 0 && m_finishAction != null)
                    {
                        // The finish action is copied under the lock and called outside it, so
                        // other workers are not blocked while it runs; it stays set and can fire
                        // again if more tasks are added later.
                        action = m_finishAction;
                    }
                }
            }

            if (threadFinished)
            {
                DoWork();
                return;
            }

            if (action != null)
                action();

        }
    }
}
