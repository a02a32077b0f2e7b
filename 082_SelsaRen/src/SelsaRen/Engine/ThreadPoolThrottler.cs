using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using SelsaRen.Common;

namespace SelsaRen.Engine
{
    /// <summary>
    /// All throttling state is static. Instances hold no fields, and the constructor is private.
    /// </summary>
    internal class ThreadPoolThrottler : IDisposable
    {
        /// <summary>
        /// Single callback utilized for all enqueued work items
        /// </summary>
        private static WaitCallback s_throttledCallback;

        /// <summary>
        /// Number of concurrently executing thread pool work items, always less than or equal to thread pool size
        /// </summary>
        private static Semaphore s_throttlingSemaphore;

        /// <summary>
        /// Dequeues and executes items about upon request from thread pool
        /// </summary>
        private static WaitCallback s_executeGlobalQueueItemsCallback;

        /// <summary>
        /// Needed for lock()
        /// </summary>
        private static object s_monitor;

        /// <summary>
        /// Interlocked is not available for volatile variables (no such overload for Interlocked.Read())
        /// </summary>
        private static volatile int s_globalQueueCount;

        /// <summary>
        /// Contains all queued work items except those dispatched to thread pool
        /// </summary>
        private static Queue<WorkItem> s_globalQueue;

        /// <summary>
        /// Flag indicating whether the current thread is executing a work item
        /// </summary>
        [ThreadStatic]
        private static bool t_threadAlreadyExecutingWorkItem;

        /// <summary>
        /// Work items waiting for execution that were queued on this particular thread
        /// </summary>
        [ThreadStatic]
        private static Queue<WorkItem> t_threadQueue;

        /// <summary>
        /// Work item will be forwarded to UnsafeQueueUserWorkItem() until it returns true
        /// </summary>
        /// <param name="item">Item to be queued to thread pool</param>
        private static void UnsafeQueueUserWorkItemWithRetry(ThreadPoolThrottler.WorkItem item)
        {
            // The first attempt happens immediately. After a failure, up to 100 more attempts
            // follow, each after a 1 ms sleep, so there are at most 101 attempts and about 100 ms
            // of sleeping before the exception. A success on the 100th retry leaves retry at 100
            // and does not throw.
            uint retry = 0;
            //enqueue the new item
            if (ThreadPool.UnsafeQueueUserWorkItem(s_throttledCallback, item) == false)
            {
                //try again 
                do
                    Thread.Sleep(1);
                while ((++retry <= 100) && (ThreadPool.UnsafeQueueUserWorkItem(s_throttledCallback, item) == false));

                //something is wrong
                if (retry > 100)
                    throw new EngineException("ThreadPool.UnsafeQueueUserWorkItem() has failed too many times (2).");
            }

        }

        /// <summary>
        /// Use this instead of ThreadPool.UnsafeQueueUserWorkItem()
        /// This can be called in different AppDomains
        /// Callback that is passed to this method will be invoked in original AppDomain
        /// </summary>
        /// <param name="callback">The System.Threading.WaitCallback representing the method to execute.</param>
        /// <param name="state">An object containing information to be used by the method.</param>
        public static void UnsafeQueueUserWorkItemWithRetry(WaitCallback callback, Object state)
        {
            // A zero timeout makes this a non-blocking probe. Without a slot, an item raised while
            // this thread runs a work item goes to this thread's own queue. Only later
            // ScheduleForExecution calls on this same thread move those items on, one per call.
            var newItem = new WorkItem(callback, state);

            //waitone(0) returns true if count is greater than 0 and returns immediately
            if (s_throttlingSemaphore.WaitOne(0))
                ScheduleForExecution(newItem);
            //WaitOne() returns false in following two cases:
            //1. some other thread is currently executing workitem and it should call ScheduleForExecution add enqueue the item
            else if (t_threadAlreadyExecutingWorkItem)
                //store to local thread queue
                t_threadQueue.Enqueue(newItem);
            else
                //store to global queue
                EnqueueToGlobalQueue(newItem);
        }

        private ThreadPoolThrottler()
        {
        }

        #region global queue handling code

        /// <summary>
        /// Executes all the items in the queue until it becomes empty
        /// </summary>
        private static void ExecuteGlobalQueueItems()
        {
            // The loop ends at the first null. An exception from an item propagates out and leaves
            // the remaining items queued.
            do
            {
                WorkItem workItem = DequeueFromGlobalQueue();
                if (workItem == null)
                    return;

                workItem.Invoke();
            } while (true);
        }

        /// <summary>
        /// Executes all the items in the queue until it becomes empty
        /// </summary>
        private static void ExecuteGlobalQueueItemsFromThreadPool(object state)
        {
            // This has the WaitCallback signature for the thread pool. The state argument is not
            // used, and it is queued with null.
            do
            {
                WorkItem workItem = DequeueFromGlobalQueue();
                if (workItem == null)
                    return;

                workItem.Invoke();
            } while (true);
        }

        /// <summary>
        /// Removes an item from global queue and returns it.
        /// </summary>
        /// <returns>
        /// The removed object, or null if the queue is empty
        /// </returns>
        private static WorkItem DequeueFromGlobalQueue()
        {
            SelsaRen.Common.Lock monitorLock = null;
            // This unlocked read of the volatile copy may be stale, so the count is checked again
            // under the lock. Callers treat null as an empty queue.
            if (s_globalQueueCount == 0)
                return null;

            using (monitorLock = new SelsaRen.Common.Lock(s_monitor))
            {
                if (s_globalQueue.Count == 0)
                    return null;

                WorkItem workItem = s_globalQueue.Dequeue();
                // The mirror is updated inside the lock so it always equals the queue count after
                // each change.
                s_globalQueueCount = s_globalQueue.Count;
                return workItem;
            }
        }

        /// <summary>
        /// Adds an item to the end of the queue.
        /// </summary>
        /// <param name="newItem"></param>
        private static void EnqueueToThreadQueue(WorkItem newItem)
        {
            t_threadQueue.Enqueue(newItem);
        }

        /// <summary>
        /// Add to global queue
        /// </summary>
        /// <param name="newItem"></param>
        private static void EnqueueToGlobalQueue(WorkItem newItem)
        {
            bool firstItemAdded;
            SelsaRen.Common.Lock monitorLock = null;
            using (monitorLock = new SelsaRen.Common.Lock(s_monitor))
            {
                s_globalQueue.Enqueue(newItem);
                s_globalQueueCount = s_globalQueue.Count;
                // Only the change from empty to one item queues a drain callback. Later additions
                // are picked up by that drainer, which runs until the queue is empty.
                firstItemAdded = (s_globalQueueCount == 1);
            }

            // The pool call is made after the lock is released, so waiting and sleeping never hold
            // s_monitor. Unlike work-item queuing, this retry has no limit.
            if ((firstItemAdded) && (ThreadPool.UnsafeQueueUserWorkItem(s_executeGlobalQueueItemsCallback, null) == false))
            {
                //thread pool didn't accept the request - retry until it does
                do
                {
                    Thread.Sleep(0);
                } while (ThreadPool.UnsafeQueueUserWorkItem(s_executeGlobalQueueItemsCallback, null) == false);
            }
        }
        #endregion

        #region Thread handling code

        /// <summary>
        /// Dispatches work to the thread pool once a throttling slot has been acquired
        /// </summary>
        /// <param name="newItem"></param>
        private static void ScheduleForExecution(WorkItem newItem)
        {
            //check if there is any work for currently executing thread - either thread is not free, or thread is recursing
            if (t_threadAlreadyExecutingWorkItem)
            {
                //check if there are any pending items we should execute(on this thread) before the new one
                if (t_threadQueue.Count == 0)
                {
                    //queue user work item and bail as we don't have to do anything extra
                    UnsafeQueueUserWorkItemWithRetry(newItem);
                }
                else
                {
                    //queue the previously queued item for execution
                    UnsafeQueueUserWorkItemWithRetry(t_threadQueue.Dequeue());
                    // The older thread-local item takes the slot and the new one goes to the back,
                    // keeping this thread's items in queuing order.
                    t_threadQueue.Enqueue(newItem);
                }

            }
            else //new item
            {
                // While the global queue holds items, a newly acquired slot goes to the oldest
                // waiting item and the new item joins the back. This keeps first-in, first-out
                // order.
                if (s_globalQueueCount == 0)
                {
                    UnsafeQueueUserWorkItemWithRetry(newItem);
                }
                else
                {
                    //queue user work item
                    WorkItem workItem = DequeueFromGlobalQueue();
                    // Null here means another thread emptied the queue between the unlocked count
                    // check and taking the lock.
                    if (workItem == null)
                    {
                        //Safeguard: it seems the global queue got empty since we checked it! 
                        //in that case we will send new item to be executed (letting current item to wait for a while)
                        UnsafeQueueUserWorkItemWithRetry(newItem);
                    }
                    else
                    {
                        //1st send work item to thread pool
                        UnsafeQueueUserWorkItemWithRetry(workItem);
                        //2nd store current item to global queue
                        EnqueueToGlobalQueue(newItem);
                    }
                }
            }
        }
        #endregion

        [HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
		}

        #region IDisposable members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable members

		/// <summary>
		/// Pairs a callback with its state so the pair can travel as the state of the single shared
		/// s_throttledCallback.
		/// </summary>
		private class WorkItem
		{
			public WorkItem(WaitCallback callback, object state)
			{
                m_callback = callback;
                m_state = state;
			}

			public void Invoke()
			{
                m_callback(m_state);
			}

			private WaitCallback m_callback;

            private object m_state;
		}
	}
}
