using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Execute given action by distribution over the idle time in seconds.
    /// </summary>
    /// <typeparam name="T">The type of objects in collection.</typeparam>
    public class TimerExecutor<T>:TimerAction
    {
        /// <summary>
        /// Idle distributed long time in seconds.
        /// </summary>
        private long m_idleDistributedTime;

        /// <summary>
        /// Execute queue
        /// </summary>
        private Queue<T> m_execQueue;

        /// <summary>
        /// Execute given action by distribution over the idle time in seconds.
        /// </summary>
        /// <param name="seconds">Idle time in seconds.</param>
        public TimerExecutor(long seconds) : base(seconds)
        {
        }

        /// <summary>
        /// Distributes action over the elements of the collection based on idle time in seconds.
        /// </summary>
        /// <param name="collection">Collection of elements.</param>
        /// <param name="action">Action for an element of a collection.</param>
        public void DistributeAction(IEnumerable<T> collection, Action<T> action)
        {
            // The queue is a snapshot taken at the start of a cycle. Changes to the collection
            // take effect only in the next cycle. The collection is enumerated twice here.
            if (m_execQueue == null)
            {
                m_execQueue = new Queue<T>(collection);
                // Example: idle time 60 with 4 items gives one item every 15 seconds. With 120
                // items the division gives 0, so the floor of 1 second applies.
                m_idleDistributedTime = Math.Max(m_idleTime / Math.Max(collection.Count(), 1), 1); /* By default the smallest value is 1 second. */
            }
            
            var now = DateTime.Now;
            // The first item waits one interval after construction or the last Reset.
            if ((now - m_lastTick).TotalSeconds >= m_idleDistributedTime)
            {
                // An empty collection ends the cycle here without calling the action.
                if (!m_execQueue.Any())
                {
                    m_execQueue = null;
                    return;
                }

                var item = m_execQueue.Dequeue();
                m_lastTick = now;

                // Exceptions are logged so the remaining items still run on schedule.
                try
                {
                    action(item);
                }
                catch (Exception exception)
                {
                    Logger.Exception(exception);
                }

                if (!m_execQueue.Any())
                {
                    m_execQueue = null; /* Prepare for a new execution. */
                }
            }
        }

        /// <summary>
        /// Reset the timer for a new cycle.
        /// </summary>
        /// <param name="seconds">Sets a new idle time in seconds.</param>
        public override void Reset(long seconds = -1)
        {
            base.Reset(seconds);

            // Forces the next DistributeAction call to rebuild the queue and recompute the
            // interval.
            m_execQueue = null;
            m_idleDistributedTime = 0;
        }
    }
}
