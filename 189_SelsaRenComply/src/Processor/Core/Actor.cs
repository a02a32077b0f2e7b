using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Core
{
    /// <summary>
    /// Basic Actor thread functionality.
    /// 
    /// The MessagePump thread executes until m_runningFlag goes false. If the m_messageQueue is empty
    /// the thread will be waiting/blocked in the call to m_messagePumpMonitor.WaitOne(). 
    /// 
    /// 
    /// Actor provides thread support for working with queues (m_messageQueue).
    /// If we get the cancelation signal, we discard the remaining messages (we will be deleting them in a short period of time anyway).
    /// 
    /// Only a single thread is executed per Actor instance. This prevents synchornised action calling by us, but that's ok.
    /// This class provides invocation functionality which returns a task encapusalting async work. 
    /// 
    /// The underlying thread is started in Start method. The Stop method tries to stop the thread, but with a timeout.
    /// </summary>
    public class Actor
    {
        /// <summary>
        /// Makes Start and Stop synchronized.
        /// </summary>
        private readonly object sync = new object();

        /// <summary>
        /// Monitor object to sync access to queue manager thread, so it does not stress CPU.
        /// </summary>
        private readonly ManualResetEvent m_messagePumpMonitor = new ManualResetEvent(true);

        /// <summary>
        /// Monitor object to syn signal to stop the period.
        /// </summary>
        private readonly ManualResetEvent m_stopActorMonitor = new ManualResetEvent(true);

        /// <summary>
        /// Flag which controls, if the thread should end.
        /// </summary>
        private volatile bool m_runningFlag;

        /// <summary>
        /// Queue where will be saving all invoke actions.
        /// </summary>
        private readonly ConcurrentQueue<Task> m_messageQueue = new ConcurrentQueue<Task>();

        /// <summary>
        /// Set in Start and never cleared, so IsInvokeRequired keeps comparing against the last
        /// pump thread even after Stop.
        /// </summary>
        private Thread m_messagePumpThread;

        /// <summary>
        /// Signals when the actor should call his own method.
        /// </summary>
        private Timer m_actorTime;
        /// <summary>
        /// Delay before each PeriodicalCallback. The timer is one-shot (period 0) and TimerCallback
        /// re-arms it before every callback.
        /// </summary>
        protected virtual int CallbackTimeoutInMilliseconds
        {
            get
            {
                return 60000; // 1min
            }
        }
        /// <summary>
        /// When false, the timer is created disarmed and never fires, so PeriodicalCallback is
        /// never called.
        /// </summary>
        protected virtual bool SupportsPeriodicalCallback
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Start's Actor thread.
        /// </summary>
        public void Start()
        {
            try
            {
                // The running check and the thread creation sit under one lock, so two concurrent
                // Start calls cannot create two pump threads.
                lock (sync)
                {
                    if (m_runningFlag)
                    {
                        return; // actor is already running
                    }

                    // Starting runs before m_runningFlag is set. If it throws, the catch calls
                    // Stop, which sees the flag false and does nothing.
                    Starting();
                    m_runningFlag = true;
                    m_messagePumpThread = new Thread(MessagePump);
                    m_messagePumpThread.Name = GetType().ToString() + " - message pump";
                    // Background thread, so a pump that is still running does not keep the process
                    // alive.
                    m_messagePumpThread.IsBackground = true;
                    m_messagePumpThread.Start();

                    // Created disarmed (Timeout.Infinite). It is armed only below, when periodic
                    // callbacks are supported.
                    m_actorTime = new Timer(TimerCallback, null, Timeout.Infinite, 0);
                    if (SupportsPeriodicalCallback)
                    {
                        m_actorTime.Change(CallbackTimeoutInMilliseconds, 0);
                    }
                    Started();
                }
            }
            catch (Exception e)
            {
                LogHelper.Log(e, "Failed to start DstributedManagerActor");
                // Rolls back a half-finished start, then rethrows to the caller.
                Stop();
                throw;
            }
        }

        /// <summary>
        /// Stops Actor thread.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                if (m_runningFlag)
                {
                    Stopping();

                    // Reset before the flag is cleared, so the Set at the end of MessagePump is
                    // the signal that ends the wait below.
                    m_stopActorMonitor.Reset();
                    m_runningFlag = false;
                    // Wakes the pump if it is blocked on an empty queue, so it sees the cleared
                    // flag without waiting out its 60 s timeout.
                    m_messagePumpMonitor.Set();

                    // Waits at most 60 s. If a long task is still running, Stop returns anyway and
                    // the pump thread may still be alive.
                    m_stopActorMonitor.WaitOne(60000);
                    
                    // Stop holds sync, and TimerCallback also takes sync, so a callback cannot run
                    // while the timer is disposed.
                    m_actorTime.Dispose();
                    Stopped();
                }
            }
        }

        /// <summary>
        /// Is Actor running.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return m_runningFlag;
            }
        }

        /// <summary>
        /// Is message processing queue pending.
        /// </summary>
        public bool HasMethodsEnqued
        {
            get
            {
                return m_messageQueue.Count > 0;
            }
        }

        /// <summary>
        /// True if calling thread is not the same as our queue manager.
        /// </summary>
        public bool IsInvokeRequired
        {
            get
            {
                // WPF convention, if managed thread is equal to null: manager/actor thread is stopped.
                return m_messagePumpThread != null && m_messagePumpThread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// Invoke and forcefully enquques the action, even if the thread is idle. Use it wisely.
        /// It should be used when we <b>need</b> asynchronous <b>non returnable</b> results (reliable queue).
        /// </summary>
        /// <param name="a">Action.</param>
        public Task ForceInvoke(Action a)
        {
            return Invoke(a, true);
        }

        /// <summary>
        /// Invoke and forcefully enquques the function, even if the thread is idle. Use it wisely.
        /// It should be used when we need asynchronous <b>returnable</b> results on <b>demand</b>.
        /// </summary>
        /// <typeparam name="T"> generic type</typeparam>
        /// <param name="f">Fucntion</param>
        /// <returns>Task.</returns>
        public Task<T> ForceInvoke<T>(Func<T> f)
        {
            return Invoke(f, true);
        }

        /// <summary>
        /// Wraps the action as a Func&lt;bool&gt; so both overloads share one queueing path. The
        /// bool result is meaningless.
        /// </summary>
        public Task Invoke(Action a, bool force = false)
        {
            return Invoke(
                () =>
                {
                    a();
                    return true;
                }, force);
        }

        /// <summary>
        /// Invoke method equivalent.
        /// 
        /// Put the given functional representation on the queue, for the actor to exectue
        /// at it's own time.
        /// If the queue is idle, the method is executed immediatly.
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="f">Function</param>
        /// <param name="force">Force enquque the fucntion even if the queue is idle.</param>
        /// <returns></returns>
        public Task<T> Invoke<T>(Func<T> f, bool force = false)
        {
            var task = new Task<T>(f);
            // On the pump thread, or before Start (the thread is null), work runs inline unless
            // force is set. If a caller on the pump thread awaited a queued task, the pump would
            // deadlock.
            if (IsInvokeRequired || force)
            {
                m_messageQueue.Enqueue(task);
                m_messagePumpMonitor.Set();
            }
            else
            {
                // Runs inline on the caller's thread. Exceptions are captured in the task rather
                // than thrown here.
                task.RunSynchronously();
            }
            return task;
        }

        protected virtual void PeriodicalCallback()
        {
        }

        protected virtual void Started()
        {
        }

        protected virtual void Stopped()
        {
        }

        protected virtual void Starting()
        {
        }

        protected virtual void Stopping()
        {
        }
        protected virtual void Ready()
        {
        }
        private void TimerCallback(object state)
        {
            // Under sync, so a callback cannot overlap Start or Stop. PeriodicalCallback therefore
            // runs on a timer thread, not on the pump.
            lock (sync)
            {

                if (m_runningFlag)
                {
                    // Re-armed before the callback runs, so a slow callback does not delay the
                    // next tick. Ticks cannot overlap because of the lock.
                    m_actorTime.Change(CallbackTimeoutInMilliseconds, 0);
                    PeriodicalCallback();
                }
            }
        }
        
        private void MessagePump()
        {
            while (m_runningFlag)
            {
                Task task = null;
                if (m_messageQueue.TryDequeue(out task))
                {
                    task.RunSynchronously();
                    // Faulted tasks are only logged. The fault stays observable to whoever holds
                    // the returned task.
                    if (task.Exception != null)
                    {
                        LogHelper.Log(task.Exception, "Exception has occurred during processing of method {0} in Actor {1}.", task.ToString(), GetType().Name);
                    }
                }
                else
                {
                    // No messages in the queue, so block the thread.
                    var milisecTimeout = 60000;
                    // The 60 s timeout is a fallback wake-up. Normally Invoke or Stop sets the
                    // event.
                    m_messagePumpMonitor.WaitOne(milisecTimeout);
                    // Reset after the wait. An Enqueue+Set landing between the WaitOne and the
                    // Reset loses its signal, but the next loop pass still dequeues that message.
                    m_messagePumpMonitor.Reset();
                }
            }
            // Messages left after Stop are dropped unrun, so their tasks never complete.
            m_messageQueue.Clear();
            m_stopActorMonitor.Set();
        }
    }
}
