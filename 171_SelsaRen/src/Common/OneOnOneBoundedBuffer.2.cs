using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common
{
    /// <summary>
    /// Represents a source buffer in the producer/consumer pattern, when there is a one-to-one relationship 
    /// between the producer thread and the consumer thread. The buffer is bounded.
    /// </summary>
    /// <typeparam name="T">The type of objects to be queued in the buffer.</typeparam>
    public class OneOnOneBoundedBuffer<T> : IEnumerable<T>, IDisposable
    {
        private CpuCacheLineSeparator separator;

        /// <summary>
        /// Only the consumer thread touches cacheLine, so Dequeue reads it without the lock; queue
        /// is shared and guarded by syncRoot.
        /// </summary>
        private Queue<T> cacheLine;
        private object syncRoot;
        private Queue<T> queue;
        private int maxCount;
        private bool endIsEnqueued;
        private bool endIsDequeued;
        
        /// <summary>
        /// Indicates if the end of the buffer has been enqueued.
        /// </summary>
        public bool EndIsEnqueued
        {
	        // Marshalled as a one-byte boolean for interop callers.
	        [return: MarshalAs(UnmanagedType.U1)]
	        get { return this.endIsEnqueued; }
        }

        /// <summary>
        /// Indicates if the end of the buffer has been dequeued.
        /// </summary>
        public bool EndIsDequeued
        {
	        [return: MarshalAs(UnmanagedType.U1)]
	        get { return this.endIsDequeued; }
        }

        /// <summary>
        /// Creates a buffer having the specified maximum count.
        /// </summary>
        /// <param name="maxCount">The maximum count of the buffer, which limits the producer enqueuing objects.</param>
        public OneOnOneBoundedBuffer(int maxCount)
        {   
	        this.cacheLine = new Queue<T>();

            this.separator = new CpuCacheLineSeparator();
	        
	        this.syncRoot = new Object();

	        this.queue = new Queue<T>();

	        this.maxCount = maxCount;
        }
        
        public virtual IEnumerator GetEnumerator()
        {
	        return new OneOnOneBoundedBuffer<T>.Enumerator<T>(this);
        }

        virtual public IEnumerator<T> GetGenericEnumerator()
        {
	        return new OneOnOneBoundedBuffer<T>.Enumerator<T>(this);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
	        return GetGenericEnumerator();
        }
        
        /// <summary>
        /// Adds an object to the end of the buffer. 
        /// </summary>
        /// <param name="item">The object to be enqueued.</param>
        public void Enqueue(T item)
        {
            lock (this.syncRoot) {
                        
	            if (this.endIsEnqueued) 
	            {
		            // Writing the end signals, so we throw
		            throw new Exception("Objects cannot be enqueued once end is enqueued.");
	            }

	            this.queue.Enqueue(item);

	            // If there are no more objects enqueued since the last time the consumer thread dequeued, 
	            // the consumer thread is either waiting, or will be waiting, so signal the event.
	            if (this.queue.Count == 1)
	            {
	                // The first item after a swap wakes a consumer blocked in Dequeue on an empty
	                // queue.
	                Monitor.Pulse(this.syncRoot); 
	            }
	            // If the maximum count of objects has been reached, the producer thread will wait.
	            else if (this.queue.Count >= this.maxCount)
	            {
	                // Only the swap in Dequeue pulses the producer awake; the item is already
	                // queued when Wait returns.
	                Monitor.Wait(this.syncRoot);
	            }
            }
        }

        /// <summary>
        /// Enqueues the end of the buffer. This method can only be called once for a given instance of
        /// OneOnOneBoundedBuffer, and Enqueue cannot be called after calling it.
        /// The producer thread should call this method when it has finished enqueuing objects, such that the
        /// consumer thread can detect when there are no more objects to dequeue.
        /// </summary>
        public void EnqueueEnd()
        {
            lock (this.syncRoot) {
				    
	            this.endIsEnqueued = true;

	            // Wakes a consumer blocked on an empty queue so it can observe the end.
	            Monitor.Pulse(this.syncRoot);
            }
        }

        /// <summary>
        /// Removes the object at the beginning of the buffer and returns it. 
        /// It can only be invoked if no previous call to Dequeue has returned null,
        /// which will be the case after enqueuing the end of the buffer with EnqueueEnd.
        /// </summary>
        public T Dequeue()
        {
            // Check if the cache-line is empty.
            if (this.cacheLine.Count == 0)
	        {
                lock (this.syncRoot) {
						
		            // Once the end is enqueued, no more items can arrive, so the consumer never
		            // waits.
		            if (!this.endIsEnqueued) 
		            {
			            while (this.queue.Count == 0)
			            {
                            Monitor.Wait(this.syncRoot);
                                
				            // The end arrived while waiting; items still queued are handed over
				            // below.
				            if (this.endIsEnqueued)
				            {
					            break;
				            }
			            }
		            }

		            // At this point, we either have something in the queue or the end as been enqueued.
		            if (!this.endIsEnqueued || this.queue.Count != 0)
		            {
			            Queue<T> tmp;

			            // Having more cache lines and swapping them whenever they are empty would make this method 
			            // represent even less of the execution time.
			            tmp = this.cacheLine;
			            // Swapping takes the whole batch at once. For example, 3 queued items cost
			            // one lock here, then 3 lock-free dequeues. The producer gets the emptied
			            // cacheLine as its new queue.
			            this.cacheLine = this.queue;
			            this.queue = tmp;

                        // Wakes a producer blocked at maxCount.
                        Monitor.Pulse(this.syncRoot);
		            }
		            else
		            {
			            // End is enqueued and the queue is empty.
			            this.endIsDequeued = true;
			            // default(T) may also be a legitimate item, so callers must test
			            // EndIsDequeued.
			            return default(T);
		            }
	            }
	        }

	        return this.cacheLine.Dequeue();
        }

        /// <param name="disposing">Indicates if dispose was called or called as part of the finalizer.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {   
        }

        /// <summary>
        /// Called by users to ensure dispose is called.
        /// </summary>
        public void Dispose()
        {
	        this.Dispose(true);
	        // In this case there is no finalize code, so we call SuppressFinalize explicitly,
	        // to avoid the call to the finalizer.
	        System.GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Each GetEnumerator call returns a new enumerator that consumes from the same buffer, so
        /// all enumerators share one sequence.
        /// </summary>
        private class Enumerator<T1> : IEnumerator<T1>
        {
	        public virtual T1 Current
	        {
		        get { return current; }
	        }
    	    
            object IEnumerator.Current
            {
	            get { return current; }
            }
	    
	        private OneOnOneBoundedBuffer<T1> buffer;
	        private T1 current;
	        public Enumerator(OneOnOneBoundedBuffer<T1> buffer)
	        {	    	    
		        this.buffer = buffer;
	        }
    	    
	        [return: MarshalAs(UnmanagedType.U1)]
	        public virtual bool MoveNext()
	        {	
		        current = this.buffer.Dequeue();
                // Ends the sequence by the flag, not by the returned value, so null or default
                // items are still yielded.
                return this.buffer.EndIsDequeued == false;
	        }

	        /// <summary>
	        /// Items already dequeued are gone, so the sequence cannot be restarted.
	        /// </summary>
	        public virtual void Reset()
	        {
	        }

            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {	
            }

            public void Dispose()
            {
	            this.Dispose(true);	    
	            GC.SuppressFinalize(this);
            }
        }
    }
}
