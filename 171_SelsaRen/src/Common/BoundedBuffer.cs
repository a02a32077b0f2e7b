/*
 * Blocks producer and consumer threads on one shared monitor so they can pass items through a
 * queue of limited size. Enqueue waits while the queue is at its limit, and Dequeue waits while it
 * is empty. Each side tracks how many of its threads are waiting, so the other side pulses only
 * when someone is actually blocked.
 */
namespace SelsaRen.Common
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	public class BoundedBuffer<T> : IDisposable
	{
		#region consumer/producer/lock

		/// <summary>
		/// Needed for code synchronization purposes
		/// </summary>
		private readonly Queue<T> _queue;

		/// <summary>
		/// Only changed under the lock on _queue, and read by Enqueue to skip PulseAll when no
		/// consumer waits.
		/// </summary>
		private int _waiting_consumer_count;

		private int _waiting_producer_count;

		private int _queue_size;
		#endregion consumer/producer/lock
		
		public BoundedBuffer(int size)
		{
			_queue = new Queue<T>();
			_waiting_consumer_count = 0;
			_waiting_producer_count = 0;
			_queue_size = size;
		}
		#region producer methods
		public void Enqueue(T data)
		{
			lock (_queue)
			{
				// The limit is size - 1: with size 4, producers block once 3 items are queued.
				if (_queue.Count == _queue_size - 1)
				{
					// A recheck is needed because PulseAll wakes both producers and consumers
					// waiting on the same monitor.
					while (_queue.Count == _queue_size - 1)
					{
						_waiting_producer_count += 1;
						Monitor.Wait(_queue);
						_waiting_producer_count -= 1;
					}
				}

				_queue.Enqueue(data);
				if (_waiting_consumer_count > 0)
				{
					Monitor.PulseAll(_queue);
				}
			}
		}
		#endregion producer methods

		#region consumer methods
		public T Dequeue()
		{
			lock (_queue)
			{
				if (_queue.Count == 0)
				{
					while (_queue.Count == 0)
					{
						_waiting_consumer_count += 1;
						Monitor.Wait(_queue);
						_waiting_consumer_count -= 1;
					}
				}

				T result = _queue.Dequeue();
				if (_waiting_producer_count > 0)
				{
					Monitor.PulseAll(_queue);
				}

				return result;
			}
		}
		#endregion consumer methods

		#region IDisposable

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion IDisposable
	}
}
