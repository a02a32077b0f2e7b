using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelsaRen.Common
{
	public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>, IEnumerable
	{
		/// <summary>
		/// Read and drained by the consumer thread without the lock. It is replaced only under the
		/// lock, by the swap with the producer queue, by handing the whole queue out, or by Abort.
		/// </summary>
		private Queue<T> m_consumerQueue;
		private volatile bool m_endIsDequeued;
		private bool m_producerWaiting;
		private object m_monitor;
		/// <summary>
		/// Filled by the producer under the lock. Its count is what bufferSize limits.
		/// </summary>
		private Queue<T> m_producerQueue;
		private int m_bufferSize;
		private volatile bool m_endIsEnqueued;
		private bool m_consumerWaiting;

		public bool EndIsEnqueued
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_endIsEnqueued;
			}
		}

		public bool EndIsDequeued
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_endIsDequeued;
			}
		}

		public OneOnOneBoundedBuffer(int bufferSize)
		{
			m_consumerQueue = new Queue<T>();
			m_endIsDequeued = false;
			m_producerWaiting = false;
			m_monitor = new object();
			m_producerQueue = new Queue<T>();
			m_bufferSize = bufferSize;
			m_endIsEnqueued = false;
			m_consumerWaiting = false;
		}

		/// <summary>Cancels the buffer and causes the enumerators to stop.  Once the buffer is aborted the enumerators terminate immediately, queued objects may not be dequeued, doing so is dependent on the enumerator implementation.</summary>
		public void Abort()
		{
			Lock @lock = new Lock(m_monitor);
			try
			{
				// Abort empties both queues and marks end as enqueued, so a woken consumer stops.
				m_endIsEnqueued = true;
				m_producerQueue.Clear();
				m_consumerQueue = new Queue<T>();
				if (m_producerWaiting)
				{
					@lock.Pulse();
				}
				if (m_consumerWaiting)
				{
					@lock.Pulse();
				}
			}
			finally
			{
				((IDisposable)@lock).Dispose();
			}
		}

		/// <summary>Gets an enumerator for the objects in the buffer.</summary>
		/// <returns>The enumerator.</returns>
		/// <remarks>The enumerator will not block, if no items are available MoveNext will return false.  An enumerator can only be obtained once.  There is no Reset method on the enumerator.  If an enumerator is obtained after at least one object has been dequeued the enumerator can only enumerate the remaining objects in the consumer queue and can not be used to dequeue objects off the end of the queue.</remarks>
		public virtual IEnumerator GetEnumerator()
		{
			return new BufferEnumerator<T>(this);
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return GetGenericEnumerator();
		}

		/// <summary>Gets an enumerator for the objects in the buffer.</summary>
		/// <returns>The enumerator.</returns>
		/// <remarks>The enumerator will not block, if no items are available MoveNext will return false.  An enumerator can only be obtained once.  There is no Reset method on the enumerator.  If an enumerator is obtained after at least one object has been dequeued the enumerator can only enumerate the remaining objects in the consumer queue and can not be used to dequeue objects off the end of the queue.</remarks>
		public virtual IEnumerator<T> GetGenericEnumerator()
		{
			return new BufferEnumerator<T>(this);
		}

		/// <summary>Enqueues an object to the buffer.</summary>
		/// <param name="obj">The object to enqueue.</param>
		/// <remarks>This method blocks if the producer queue is full.  When this method exits the object has been placed in the producer queue if the consumer queue was empty a waiting consumer will be signaled.</remarks>
		public void Enqueue(T obj)
		{
			Lock @lock = new Lock(m_monitor);
			try
			{
				if (m_endIsEnqueued)
				{
					throw new Exception("Objects cannot be enqueued once end is enqueued.");
				}
				InternalEnqueue(@lock, obj);
			}
			finally
			{
				((IDisposable)@lock).Dispose();
			}
		}

		/// <summary>Enqueues an object to the buffer.</summary>
		/// <param name="obj">The object to enqueue.</param>
		/// <remarks>This method will return false immediately if the producer queue is full.  If the object is enqueued because there was space in in the queue the consumer queue will be signaled if it is empty and waiting.</remarks>
		/// <returns>True if the object was enqueued successfully, false otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool TryEnqueue(T obj)
		{
			Lock @lock = new Lock(m_monitor, Lock.LockState.TryLocked);
			try
			{
				// Any state but Locked refuses the item without enqueuing it.
				if (@lock.State != Lock.LockState.Locked)
				{
					return false;
				}
				// Refusing at bufferSize - 1 keeps InternalEnqueue from reaching bufferSize and
				// blocking. With bufferSize 4, a count of 3 is refused, and a count of 2 grows to
				// 3 without waiting.
				if (m_producerQueue.Count >= m_bufferSize - 1)
				{
					return false;
				}
				InternalEnqueue(@lock, obj);
			}
			finally
			{
				((IDisposable)@lock).Dispose();
			}
			return true;
		}

		/// <summary>Enqueues a special object that indicates to the dequeuing thread there are no more objects to dequeue.</summary>
		/// <remarks>After this method exits the end of file flag will be set.  If the consumer is waiting for objects it will be signaled.  After end is enqueued it will no longer be possible to enqueue any other objects.  The only way to empty the buffer is to dequeue everything until end is dequeued.</remarks>
		public void EnqueueEnd()
		{
			Lock @lock = new Lock(m_monitor);
			try
			{
				// Enqueue refuses items from here on. A waiting consumer wakes to drain what is
				// left.
				m_endIsEnqueued = true;
				if (m_consumerWaiting)
				{
					@lock.Pulse();
				}
			}
			finally
			{
				((IDisposable)@lock).Dispose();
			}
		}

		/// <summary>Dequeues an object off the buffer.</summary>
		/// <returns>The next object in the buffer.  If end is dequeued null is returned.</returns>
		/// <remarks>This method blocks until an object is available.  Once end is dequeued all calls to this method will return null immediately.  Note: You can not dequeue an object of type null, this method can not differentiate between a null because end was enqueued and a null because null was actually enqueued, it will not dequeue anything more.</remarks>
		public T Dequeue()
		{
			// The end-dequeued flag is never cleared, so it is checked before any lock is taken.
			if (m_endIsDequeued)
			{
				return default(T);
			}
			Queue<T> consumerQueue = m_consumerQueue;
			// The lock is taken only when the consumer queue must be refilled from the producer
			// queue.
			if (consumerQueue.Count == 0)
			{
				Lock @lock = new Lock(m_monitor);
				try
				{
					WaitUntilEndOrEnqueue(@lock);
					if (m_endIsDequeued)
					{
						return default(T);
					}
					consumerQueue = m_consumerQueue;
				}
				finally
				{
					((IDisposable)@lock).Dispose();
				}
			}
			// For a value type T, the default(T) returned at end cannot be told from a real item.
			// Check EndIsDequeued instead.
			return consumerQueue.Dequeue();
		}

		/// <summary>Dequeues objects off the buffer.</summary>
		/// <param name="count">The number of items to dequeue.</param>
		/// <param name="dequeuedCount">Returns the number of items dequeued.  The number returned may be less than the number requested.  The number returned may also be 0 but this case the enumerator will also be empty.</param>
		/// <returns>An enumerator of the objects dequeued from the buffer.</returns>
		/// <remarks>This method blocks until at least one object is dequeued.  When this method exits there is either a list of objects or dequeuedCount is 0.  If dequeuedCount is 0 indicates the end of the buffer has been reached.</remarks>
		public IEnumerable<T> Dequeue(int count, ref int dequeuedCount)
		{
			Lock @lock;
			Lock lock2;
			if (m_endIsDequeued)
			{
				dequeuedCount = 0;
				return new List<T>();
			}
			if (m_consumerQueue.Count == 0)
			{
				lock2 = new Lock(m_monitor);
				try
				{
					WaitUntilEndOrEnqueue(lock2);
					// After the wait, either end is dequeued or the consumer queue holds items, so
					// this recursion goes one level deeper at most.
					return Dequeue(count, ref dequeuedCount);
				}
				finally
				{
					((IDisposable)lock2).Dispose();
				}
			}
			if (m_consumerQueue.Count <= count)
			{
				@lock = new Lock(m_monitor);
				try
				{
					return DequeueEntireConsumerQueue(@lock, ref dequeuedCount);
				}
				finally
				{
					((IDisposable)@lock).Dispose();
				}
			}
			return DequeueCountItems(count, ref dequeuedCount);
		}

		/// <summary>
		/// Precondition: the consumer queue is empty. This waits until the producer queue has items
		/// or end is enqueued. It then swaps the queues, so the consumer takes every produced item
		/// at once and the producer gets the empty queue back.
		/// </summary>
		private void WaitUntilEndOrEnqueue(Lock @lock)
		{
			Queue<T> queue;
			if (!this.m_endIsEnqueued)
			{
				while (this.m_producerQueue.Count == 0)
				{
					m_consumerWaiting = true;
					@lock.Wait();
					m_consumerWaiting = false;
					if (m_endIsEnqueued)
					{
						break;
					}
				}
			}
			// Items enqueued before the end are still handed over. End counts as dequeued only
			// once the producer queue is empty, and then no swap happens.
			if (m_endIsEnqueued && m_producerQueue.Count == 0)
			{
				m_endIsDequeued = true;
				return;
			}
			queue = m_consumerQueue;
			m_consumerQueue = m_producerQueue;
			m_producerQueue = queue;
			// The producer queue is now empty, so a producer blocked on a full queue can continue.
			if (m_producerWaiting)
			{
				@lock.Pulse();
			}
		}

		/// <summary>
		/// The caller receives the consumer queue object itself. A fresh queue replaces it, so
		/// later swaps never touch the returned one.
		/// </summary>
		private IEnumerable<T> DequeueEntireConsumerQueue(Lock @lock, ref int dequeuedCount)
		{
			Queue<T> consumerQueue = m_consumerQueue;
			Queue<T> result = consumerQueue;
			dequeuedCount = consumerQueue.Count;
			m_consumerQueue = new Queue<T>();
			if (m_producerWaiting)
			{
				@lock.Pulse();
			}
			return result;
		}

		private IEnumerable<T> DequeueCountItems(int count, ref int dequeuedCount)
		{
			// This is reached only when the consumer queue holds more than count items. A negative
			// count makes the List constructor throw ArgumentOutOfRangeException. A count of zero
			// yields an empty result with dequeuedCount 0.
			List<T> result = new List<T>(count);
			Queue<T> consumerQueue = m_consumerQueue;
			if (count > 0)
			{
				while (consumerQueue.Count > 0)
				{
					result.Add(consumerQueue.Dequeue());
					count--;
					if (count <= 0)
					{
						break;
					}
				}
			}
			dequeuedCount = result.Count;
			return result;
		}

		private void InternalEnqueue(Lock @lock, T obj)
		{
			m_producerQueue.Enqueue(obj);
			// The consumer waits only while the producer queue is empty, so only the first item
			// needs a wake-up. Any later item that brings the count to bufferSize or more makes the
			// producer wait until the consumer swaps the queues.
			if (m_producerQueue.Count == 1)
			{
				if (m_consumerWaiting)
				{
					@lock.Pulse();
				}
			}
			else if (m_producerQueue.Count >= m_bufferSize)
			{
				m_producerWaiting = true;
				while (m_producerQueue.Count >= m_bufferSize)
				{
					@lock.Wait();
				}
				m_producerWaiting = false;
			}
		}

		private void WakeConsumerIfWaiting(Lock @lock)
		{
			if (m_consumerWaiting)
			{
				@lock.Pulse();
			}
		}

		private void WakeProduceIfWaiting(Lock @lock)
		{
			if (m_producerWaiting)
			{
				@lock.Pulse();
			}
		}

		private void WaitForConsumer(Lock @lock)
		{
			m_producerWaiting = true;
			@lock.Wait();
			m_producerWaiting = false;
		}

		private void WaitForProducer(Lock @lock)
		{
			m_consumerWaiting = true;
			@lock.Wait();
			m_consumerWaiting = false;
		}
	}
}
