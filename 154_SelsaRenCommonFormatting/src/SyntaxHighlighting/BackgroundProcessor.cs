/*
 * Runs queued tasks one at a time on a dedicated worker thread, with subclasses supplying
 * ProcessWork, AfterWakeupAction and BeforeSleepAction. Initialize starts the thread, and AddTask
 * and AddTaskAtFirst enqueue a task and signal the worker. The worker wakes, calls
 * AfterWakeupAction, drains the queue, then calls BeforeSleepAction and sleeps. Three manual-reset
 * events track pending work, pause and a running task. The queue also serves as the lock that
 * keeps queue changes, pause checks and the sleep decision consistent with one another.
 */
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Defines a basic background processor
    /// </summary>
    /// <typeparam name="T">Parameter type of the background processor</typeparam>
    /// <remarks>
    /// The implementation of the background processor requires an implementation of the abstract methods:
    /// ProcessWork, BeforeSleepAction and AfterWakeupAction
    /// </remarks>
    public abstract class BackgroundProcessor<T> : System.IDisposable
        where T : class
    {
        #region Constructor

        protected BackgroundProcessor()
        {
        }

        #endregion


        #region Properties
        
        /// <summary>
        /// The answer is read under the queue lock, but it may be stale as soon as it returns,
        /// because the worker keeps dequeuing.
        /// </summary>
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
        internal ExtendedQueue<T> Tasks => m_tasks;

        #endregion


        #region Abstract methods

        protected abstract void AfterWakeupAction();
        protected abstract void BeforeSleepAction();
        protected abstract void ProcessWork(T task);

        #endregion

        #region Disposable pattern

        /// <summary>
        /// Stop(0) gives the worker about one 20 ms tick before it is aborted. The processing event
        /// is then set so that a caller blocked in Pause is released before the events are closed.
        /// </summary>
        public void Dispose()
        {
            Stop(0);
            m_processWorkEvent.Set();

            m_existTasksEvent?.Close();
            m_pausedWorkEvent?.Close();
            m_processWorkEvent?.Close();

            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Public methods

        public void AddTask(T newTask)
        {
            lock (Tasks)
            {
                Tasks.Enqueue(newTask);
                m_existTasksEvent.Set();
            }
        }

        public void AddTaskAtFirst(T newTask)
        {
            lock (Tasks)
            {
                Tasks.EnqueueAtFirst(newTask);
                m_existTasksEvent.Set();
            }
        }

        /// <summary>
        /// Clears the queue the background processor handles
        /// </summary>
        public void Clear()
        {
            lock (Tasks)
            {
                Tasks.Clear();
            }
        }

        /// <summary>
        /// Clears the stop flag, the pending signal and any queued tasks, so tasks added before
        /// this call are dropped. It then starts a new named worker thread.
        /// </summary>
        public void Initialize(string name)
        {
            m_needStop = false;
            m_existTasksEvent.Reset();

            lock (Tasks)
            {
                Tasks.Clear();
            }            
            
            m_thread = new Thread(BackgroundProcess);
            m_thread.Name = name;
            m_thread.Start();
        }

        /// <summary>
        /// The pause event is cleared under the queue lock, and the worker rechecks it under that
        /// same lock, so no further task is dequeued. Waiting on the processing event then blocks
        /// until any task already taken has finished.
        /// </summary>
        public void Pause()
        {
            lock (Tasks)
            {
                m_pausedWorkEvent.Reset();
            }
            m_processWorkEvent.WaitOne();
        }

        public void Remove(System.Predicate<T> predicate)
        {
            lock (Tasks)
            {
                Tasks.Remove(predicate);
            }
        }

        public void Resume()
        {
            m_pausedWorkEvent.Set();
        }

        public void Stop(int maxWaitInterval)
        {
            m_needStop = true;

            //for resume action, if paused
            Resume();
            //for to be exit, if in waiting state
            m_existTasksEvent.Set();

            if (m_thread != null)
            {
                int waitInterval = 0;
                // The thread is polled every 20 ms. With maxWaitInterval 100 it gets about five
                // polls; with 0 it is aborted after the first poll if still alive.
                while (m_thread.IsAlive)
                {
                    Thread.Sleep(20);
                    waitInterval += 20;
                    if (waitInterval >= maxWaitInterval)
                    {
                        m_thread.Abort();
                        break;
                    }
                }
            }
            m_thread = null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called from thread to background work function 
        /// </summary>
        private void BackgroundProcess()
        {
            while (!m_needStop)
            {
                m_existTasksEvent.WaitOne();
                if (m_needStop) break;

                AfterWakeupAction();

                while (true)
                {
                    m_pausedWorkEvent.WaitOne();

                    T task;
                    lock (Tasks)
                    {
                        // This is rechecked under the lock because Pause may have cleared the
                        // event after the unlocked wait returned. The continue goes back to that
                        // wait instead of dequeuing.
                        if (!m_pausedWorkEvent.WaitOne(0))
                        {
                            continue;
                        }
                        if (Tasks.IsEmpty)
                        {
                            BeforeSleepAction();
                            if (m_needStop)
                            {
                                break;
                            }
                            // The reset happens inside the lock. AddTask sets the signal under the
                            // same lock, so a task added after this point sets it again and wakes
                            // the worker.
                            m_existTasksEvent.Reset();
                            break;
                        }
                        task = Tasks.Dequeue();
                        // The event is cleared before the lock is released, so a Pause that takes
                        // the lock next waits until this task's ProcessWork ends.
                        m_processWorkEvent.Reset();
                    }
                    ProcessWork(task);
                    m_processWorkEvent.Set();
                }
            }
        }
        #endregion

        #region Members

        bool m_needStop;

        readonly ManualResetEvent m_existTasksEvent = new ManualResetEvent(false);
        /// <summary>
        /// Starts signaled, meaning not paused. The processing event also starts signaled, meaning
        /// no task is running.
        /// </summary>
        readonly ManualResetEvent m_pausedWorkEvent = new ManualResetEvent(true);
        readonly ManualResetEvent m_processWorkEvent = new ManualResetEvent(true);
        readonly ExtendedQueue<T> m_tasks = new ExtendedQueue<T>();
        Thread m_thread;

        #endregion

    }
}
