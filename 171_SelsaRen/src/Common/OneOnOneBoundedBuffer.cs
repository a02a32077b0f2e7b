using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelsaRen.Common
{
	/// <summary>
	/// A bounded buffer usable for one producer and one consumer.
	/// </summary>
	/// <typeparam name="T">The type of objects contained in the queue</typeparam>
	public class OneOnOneBoundedBuffer<T> : IEnumerable<T>
	{
		/// <summary>
		/// Enumerating consumes items, so only the single consumer may enumerate.
		/// </summary>
		private class Enumerator<T1> : IEnumerator<T1>
		{
            /// <summary>
            /// The buffer being enumerated
            /// </summary>
            private OneOnOneBoundedBuffer<T1> m_buffer;
            /// <summary>
            /// The last dequeued object
            /// </summary>
            private T1 m_current;

			#region IEnumerator<T> Members

			public virtual T1 Current
			{
				[System.Diagnostics.DebuggerHidden]
				get
				{
					return m_current;
				}
			}

            object IEnumerator.Current
            {
                get
                {
                    return this.m_current;
                }
            }

            [System.Diagnostics.DebuggerHidden]
            public Enumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                this.m_buffer = buffer;
            }

            [System.Diagnostics.DebuggerHidden]
			[System.Diagnostics.DebuggerNonUserCode]
            [return: MarshalAs(UnmanagedType.U1)]
            public virtual bool MoveNext()
			{
				// Each MoveNext dequeues an item and blocks until one is available or the end is
				// reached.
				m_current = m_buffer.Dequeue();

                // This returns false once the end has been dequeued, and Current then holds
                // default.
                return m_buffer.EndIsDequeued ? false : true;
			}

            /// <summary>
            /// Items that have been dequeued cannot be replayed, so Reset does nothing.
            /// </summary>
            [System.Diagnostics.DebuggerHidden]
			[System.Diagnostics.DebuggerNonUserCode]
			public virtual void Reset() { }

			#endregion

            #region IDisposable Members

            [System.Diagnostics.DebuggerHidden]
            [System.Diagnostics.DebuggerNonUserCode]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
			}

            [System.Diagnostics.DebuggerHidden]
            [System.Diagnostics.DebuggerNonUserCode]
            public void Dispose()
			{
				this.Dispose( true );
				GC.SuppressFinalize( this );
			}

			#endregion
		}

        /// <summary>
        /// Contains the objects handed over to the consumer
        /// </summary>
        private Queue<T> m_consumerContainer = new Queue<T>();
        /// <summary>
        /// Represents a structure which is automatically visibily space separated from other CpuCacheLineSeparator instances in memory to prevent FALSE sharing
        /// </summary>
        private CpuCacheLineSeparator m_separator = new CpuCacheLineSeparator();
        /// <summary>
        /// Monitor object for synchronized access
        /// </summary>
        private Object m_monitor = new Object();
        /// <summary>
        /// Contains the produced objects waiting to be consumed
        /// </summary>
        private Queue<T> m_producerContainer = new Queue<T>();
        /// <summary>
        /// The limit of the size of the buffer.
        /// </summary>
        private int m_limit;
        /// <summary>
        /// The producer has signalled that the end has been encountered and has thus stopped producing.
        /// </summary>
        private bool m_endIsEnqueued;
        /// <summary>
        /// The consumer has signalled that the end has been encountered.
        /// </summary>
        private bool m_endIsDequeued;

		/// <summary>
		/// The producer has signalled that the end has been encountered and has thus stopped producing.
		/// </summary>
		public bool EndIsEnqueued
		{
            [return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return m_endIsEnqueued;
			}
		}

		/// <summary>
		/// The consumer has signalled that the end has been encountered.
		/// </summary>
		public bool EndIsDequeued
		{
            [return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return m_endIsDequeued;
			}
		}

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OneOnOneBoundedBuffer&lt;T&gt;"/> class.
        /// It only allows so many objects to be buffered.
        /// </summary>
        /// <param name="limit">The limit to the number of objects to be buffered.</param>
        public OneOnOneBoundedBuffer(int limit)
        {
            // The limit counts only the producer-side queue.
            m_limit = limit;
        }

        #endregion

        #region IEnumerator

        /// <summary>
        /// Returns an IEnumerator for the container object.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new Enumerator<T>( this );
        }

        /// <summary>
        /// Returns a generic enumerator for the container object. 
        /// </summary>
        public virtual IEnumerator<T> GetGenericEnumerator()
        {
            return new Enumerator<T>( this );
        }

        /// <summary>
        /// Explicit interface implementation for IEnumerable&lt;T&gt;.
        /// </summary>
        /// <returns>
        /// A generic enumerator over the container object.
        /// </returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetGenericEnumerator();
        }
        #endregion

        /// <summary>
        /// Producer.  Blocks until there is room in the buffer.
        /// </summary>
        /// <param name="obj">The object to add to the buffer.</param>
        public void Enqueue(T obj)
        {
            using (MonitorLock monitorLock = new MonitorLock( m_monitor ))
            {
                // Enqueuing after EnqueueEnd throws.
                if (m_endIsEnqueued)
                    throw new Exception( "Objects cannot be enqueued once end is enqueued." );

                m_producerContainer.Enqueue( obj );

                // Only the first item pulses, which wakes a consumer that is waiting on an empty
                // producer queue.
                if (m_producerContainer.Count == 1)
                {
                    monitorLock.Pulse();
                }
                else if (m_producerContainer.Count >= m_limit)
                {
                    // The producer waits at the limit until the consumer swaps the queues.
                    // The consumer can hold a full batch meanwhile, so a limit of 5000 can keep up
                    // to 10000 items in memory.
                    while (m_producerContainer.Count >= m_limit)
                        monitorLock.Wait();
                }
            }
        }

        /// <summary>
        /// Producer.  Called when there is no more data to be enqueued.  
        /// </summary>
        public void EnqueueEnd()
        {
            using (MonitorLock monitorLock = new MonitorLock( m_monitor ))
            {
                this.m_endIsEnqueued = true;

                // This wakes a consumer waiting in WaitAndSwapContainers, so it can observe the
                // end.
                monitorLock.Pulse();
            }
        }

        /// <summary>
        /// Consumer.  Returns the default object once the end has been dequeued. Blocks until there is an object available.  
        /// </summary>
        /// <returns>The object dequeued from the buffer or the default object for the type T</returns>
        public T Dequeue()
        {
            // After the end, this returns default without locking. For a reference T that is null.
            if (m_endIsDequeued)
                return default( T );
            
            // Only the consumer touches m_consumerContainer, so its queue drains without locking.
            // The lock is taken only when it is empty.
            if (m_consumerContainer.Count == 0)
            {
                using (MonitorLock monitorLock = new MonitorLock( m_monitor ))
                {
                    WaitAndSwapContainers( monitorLock );

                    // The end was reached with nothing left to hand over.
                    if (m_endIsDequeued)
                        return default( T );
                }
            }

            return m_consumerContainer.Dequeue();
        }

        /// <summary>
        /// Consumer.  Returns an empty collection once the end has been dequeued. Blocks until there is an object available.
        /// </summary>
        /// <param name="size">the max size of the array</param>
        /// <param name="count">The count.</param>
        /// <returns>An array of objects dequeued from the buffer</returns>
        public IEnumerable<T> Dequeue(int size, ref int count)
        {
            if (m_endIsDequeued)
                return new List<T>();

            if (m_consumerContainer.Count == 0)
            {
                IEnumerable<T> result;

                using (MonitorLock monitorLock = new MonitorLock( m_monitor ))
                {
                    WaitAndSwapContainers( monitorLock );

                    // After the swap, the consumer queue holds items or the end is marked, so the
                    // recursive call returns without waiting again.
                    result = Dequeue( size, ref count );
                }

                return result;
            }

            // The whole queue is handed out when it fits. This runs under the lock because TakeAll
            // pulses the monitor.
            if (m_consumerContainer.Count <= size)
            {
                IEnumerable<T> result;

                using (MonitorLock monitorLock = new MonitorLock( m_monitor ))
                {
                    result = TakeAll( monitorLock, ref count );
                }

                return result;
            }

            // TakeRange touches only the consumer queue, so it needs no lock.
            return TakeRange( size, ref count );
        }

        /// <summary>
        /// Waits until the producer has objects or has enqueued the end, then hands the produced
        /// objects over to the consumer or marks the end as dequeued.
        /// </summary>
        /// <param name="monitorLock">The held lock on the monitor object.</param>
        private void WaitAndSwapContainers(MonitorLock monitorLock)
        {
            // Waiting is skipped when the end has already been enqueued.
            if (!m_endIsEnqueued)
            {
                while (m_producerContainer.Count == 0)
                {
                    monitorLock.Wait();

                    // The wait stops once the end is enqueued, even if the producer queue is still
                    // empty.
                    if (m_endIsEnqueued)
                        break;
                }
            }

            // The end is marked dequeued only once the producer queue is empty, so items enqueued
            // before EnqueueEnd are still delivered.
            if (m_endIsEnqueued && m_producerContainer.Count == 0)
                m_endIsDequeued = true;
            else
            {
                // The consumer queue is empty at this point, so the producer gets an empty queue
                // back. The pulse wakes a producer blocked at the limit.
                Queue<T> temp = m_consumerContainer;
                m_consumerContainer = m_producerContainer;
                m_producerContainer = temp;
                monitorLock.Pulse();
            }
        }

        /// <summary>
        /// Takes all objects waiting for the consumer.
        /// </summary>
        /// <param name="monitorLock">The held lock on the monitor object.</param>
        /// <param name="count">The number of objects taken.</param>
        private IEnumerable<T> TakeAll(MonitorLock monitorLock, ref int count)
        {
            // The queue itself is returned and a fresh one is installed, so later dequeues do not
            // alter the result.
            Queue<T> taken = m_consumerContainer;
            count = taken.Count;
            m_consumerContainer = new Queue<T>();
            monitorLock.Pulse();
            return taken;
        }

        /// <summary>
        /// Takes at most the given number of objects waiting for the consumer.
        /// </summary>
        /// <param name="size">The max number of objects to take.</param>
        /// <param name="count">The number of objects taken.</param>
        private IEnumerable<T> TakeRange(int size, ref int count)
        {
            // A negative size makes the List constructor throw ArgumentOutOfRangeException. A size
            // of 0 returns an empty list with count 0.
            List<T> tempContainer = new List<T>( size );

            if (size > 0)
            {
                while (m_consumerContainer.Count > 0)
                {
                    // For example, with 7 items waiting and a size of 3, three are taken and four
                    // remain.
                    tempContainer.Add( m_consumerContainer.Dequeue() );
                    size--;
                    if (size <= 0)
                        break;
                }
            }

            count = tempContainer.Count;
            return tempContainer;
        }

    }
}
