using System.Collections;
using System.Collections.Generic;
using System.Threading;

using SelsaRen.Common.Exceptions;

namespace SelsaRen.Common
{
    /// <summary>
    /// A fixed-size buffer that supports exactly one reader and one writer,
    /// implementing a bounded buffer for multi-threaded producer-consumer scenarios.
    /// </summary>
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<
           T>
    {

        /// <summary>
        /// Creates a new buffer with the specified bufferSizein items.
        /// </summary>
        public OneOnOneBoundedBuffer(int bufferSize)
        {
            this.InitializeBufferState(bufferSize);
        }

        /// <summary>
        /// Signals that no more data will be sent into the buffer,
        /// and once the reader has drained the buffer, it should
        /// stop reading and call Dispose.
        /// </summary>
        public void SignalEndIsQueued()
        {
            // The end marker is default(T), sent through the same Enqueue call as data, so it is
            // queued after the items this writer already sent.
            this.Enqueue(default(T));
        }

        protected virtual void InitializeBufferState(int bufferSize)
        {
            this.m_alsoLock = new object();
            this.m_readDoneEvent = new System.Threading.ManualResetEvent(false);
            this.m_readCanProceedEvent = new System.Threading.ManualResetEvent(true);
            // One slot more than bufferSize is allocated and Size subtracts it again, so
            // bufferSize 4 gives an array of 5 and a Size of 4.
            this.m_data = new T[bufferSize + 1];
            this.m_writePos = 0;
            this.m_readPos = 0;
        }



        public bool EndIsDequeued
        {
            get { return this.m_readEndIsDequeued; }
        }

        /// <summary>
        /// Provides a consuming enumerator for items in this buffer.
        /// </summary>
        public System.Collections.Generic.IEnumerator<
               T> GetEnumerator()
        {
            return new BufferEnumerator<
                   T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary>
        /// Enumerator for the bounded buffer
        /// </summary>
        private partial class BufferEnumerator<T1> : IEnumerator<
               T1>
        {
            #region Implementation of IEnumerator<T>
            public virtual T1 GenericCurrent
            {
                get { return this.m_current; }
            }

            T1 IEnumerator<T1>.Current
            {
                get { return this.GenericCurrent; }
            }
            #endregion

            #region Implementation of IEnumerator

            public virtual object Current
            {
                get { return this.m_current; }
            }
            #endregion

            /// <summary>
            /// Every enumerator reads from the same buffer, so an item taken by one enumerator is
            /// never seen by another.
            /// </summary>
            public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                this.m_buffer = buffer;
            }

            private void pdi()
            {
            }

            public virtual bool MoveNext()
            {
                // Every call removes one item from the buffer, so enumerating consumes the data.
                // Once EndIsDequeued reports true, MoveNext returns false, even though Current has
                // just been overwritten.
                this.m_current = this.m_buffer.Dequeue();
                return
                    (!this.m_buffer.EndIsDequeued);
            }

            /// <summary>
            /// Dequeued items cannot be read again, so Reset leaves the position unchanged.
            /// </summary>
            public virtual void Reset()
            {
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!disposing)
                {
                    System.GC.SuppressFinalize(this);
                }
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
        }

        #region Public stuff

        /// <summary>
        /// Size of the bounded buffer, maximum number of items that may
        /// be enqueued at any given moment.
        /// </summary>
        public int Size
        {
            get { return this.m_data.Length - 1; }
        }

        /// <summary>
        /// Number of items currently enqueued.
        /// </summary>

        public int Count
        {
            get
            {
                // Both positions start at 0, so a writePos of 7 and a readPos of 3 give a Count of
                // 4.
                return this.m_writePos - this.m_readPos;
            }
        }

        #endregion
    }
}
