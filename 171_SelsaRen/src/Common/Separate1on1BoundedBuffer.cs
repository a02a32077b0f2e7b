namespace SelsaRen.Common
{
	using System;
	using System.Collections.Generic;
	using System.Threading;

	/// <summary>
	/// Bounded buffer implementation for concurrent use
	/// </summary>
	/// <remarks>
	/// <ul>
	/// 	<li>bounded</li>
	/// 	<li>for 1 producer - 1 consumer scenario</li>
	/// </ul>
	/// </remarks>
	public class Separate1on1BoundedBuffer<T> :IDisposable
	{
		#region consumer/producer/lock

		private readonly object _lock;

		private readonly int _size;

		private Producer _waiting_producer;

		private Consumer _waiting_consumer;
		#endregion consumer/producer/lock

		public Separate1on1BoundedBuffer(int size)
		{
			_lock = new object();
			_size = size;
		}

		#region main entries
		/// <summary>
		/// Each call creates a new Producer with its own queue; the type serves one producer and
		/// one consumer.
		/// </summary>
		public Producer GetSingleProducer()
		{
			return new Producer(this, _size);
		}

		public Consumer GetSingleConsumer()
		{
			return new Consumer(this);
		}
		#endregion main entries

		#region warm up methods
		/// <summary>
		/// Runs when the consumer's queue is empty; it either serves a parked producer or parks
		/// this consumer until the producer side acts.
		/// </summary>
		private void WarmUpConsumer(Consumer consumer)
		{
			Producer prod = null;
			if (_waiting_producer != null)
			{
				lock (_lock)
				{
					consumer._queue = Interlocked.Exchange(ref _waiting_producer._queue, consumer._queue); // update local queue reference to point to main queue
					_waiting_producer = null;             // reset warm-up state
					Monitor.PulseAll(_lock);              // wake up all threads
				}
			}
			else
				lock (_lock)
				{
					// Read again under the lock, because the producer may have parked or been
					// served since the unlocked check.
					prod = _waiting_producer;              // copy locked reference
					if (prod != null)
					{
						consumer._queue = Interlocked.Exchange(ref prod._queue, consumer._queue); // update local queue reference to point to main queue
						_waiting_producer = null;          // reset warm-up state
						Monitor.PulseAll(_lock);           // wake up all threads
					}
					else
					{
						_waiting_consumer = consumer;       // consumer waiting to be used
						// Loops because PulseAll wakes on every handover; the real condition is
						// that the producer side has cleared this consumer from _waiting_consumer.
						do
						{
							Monitor.Wait(_lock);            // wait until _waiting_consumer != consumer
						} while (ReferenceEquals(_waiting_consumer, consumer));
					}
				}
		}

		/// <summary>
		/// Runs when the producer's queue is full; it mirrors WarmUpConsumer with the roles
		/// swapped.
		/// </summary>
		private void WarmUpProducer(Producer producer)
		{
			Consumer cons = null;
			if (_waiting_consumer != null)
			{
				lock (_lock)
				{
					producer._queue = Interlocked.Exchange(ref _waiting_consumer._queue, producer._queue); // update local queue reference to point to main queue
					_waiting_consumer = null;          // reset warm-up state
					Monitor.PulseAll(_lock);           // wake up all threads
				}
			}
			else
				lock (_lock)
				{
					// Read again under the lock, because the consumer may have parked or been
					// served since the unlocked check.
					cons = _waiting_consumer;          // copy locked reference
					if (cons != null)
					{
						producer._queue = Interlocked.Exchange(ref cons._queue, producer._queue); // update local queue reference to point to main queue
						_waiting_consumer = null;      // reset warm-up state
						Monitor.PulseAll(_lock);       // wake up all threads
					}
					else
					{
						_waiting_producer = producer;   // producer waiting to be used
						// Loops until the consumer side clears this producer from
						// _waiting_producer; other pulses do not end the wait.
						do
						{
							Monitor.Wait(_lock);        // wait until _waiting_producer != producer
						} while (ReferenceEquals(_waiting_producer, producer));
					}
				}
		}

		/// <summary>
		/// Runs on every enqueue below the limit, so a parked consumer is served before the batch
		/// fills.
		/// </summary>
		private void WarmDownProducer(Producer producer)
		{
			if (_waiting_consumer != null)
			{
				lock (_lock)
				{
					producer._queue = Interlocked.Exchange(ref _waiting_consumer._queue, producer._queue); // update local queue reference to point to main queue
					_waiting_consumer = null;          // reset warm-up state
					Monitor.PulseAll(_lock);           // wake up all threads
				}
			}
		}

		private void WarmDownConsumer(Consumer consumer)
		{
			Interlocked.Exchange(ref _waiting_producer._queue, consumer._queue); // update local queue reference to point to main queue
			_waiting_producer = null;
		}

		private void HandOverToConsumer(Producer producer)
		{
			Interlocked.Exchange(ref _waiting_consumer._queue, producer._queue); // update local queue reference to point to main queue
			_waiting_consumer = null;
		}
		#endregion warm up methods
		#region consumer/producer methods
		public class Producer
		{
			internal Separate1on1BoundedBuffer<T> _bounded_buffer;

			internal Queue<T> _queue;

			internal int _max_size;

			internal readonly CpuCacheLineSeparator _separator;

			public void Enqueue(T data)
			{
				_queue.Enqueue(data);
				// A full batch blocks the producer. Otherwise any parked consumer is served at
				// once.
				if (_queue.Count == _max_size) // full?
					_bounded_buffer.WarmUpProducer(this);
				else
					_bounded_buffer.WarmDownProducer(this);
			}

			internal Producer(Separate1on1BoundedBuffer<T> parent, int size)
			{
				_bounded_buffer = parent;
				_queue = new Queue<T>();
				_max_size = size;
				// Allocated beside the queue so data used by the two sides is less likely to share
				// a cache line.
				_separator = new CpuCacheLineSeparator();
			}
		}

		public class Consumer
		{
			internal Separate1on1BoundedBuffer<T> _bounded_buffer;

			internal Queue<T> _queue;

			internal readonly CpuCacheLineSeparator _separator;

			#region Consumer
			public T Dequeue()
			{
				// An empty queue blocks here until the producer side hands over.
				if (_queue.Count == 0) // is empty?
					_bounded_buffer.WarmUpConsumer(this);
				return _queue.Dequeue();
			}

			internal Consumer(Separate1on1BoundedBuffer<T> parent)
			{
				_bounded_buffer = parent;
				_queue = new Queue<T>();
				_separator = new CpuCacheLineSeparator();
			}
			#endregion Consumer
		}
		#endregion consumer/producer methods
				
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
