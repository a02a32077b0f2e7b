/*
 * Nested enumerator that drains a OneOnOneBoundedBuffer: each MoveNext dequeues an item into
 * current_, and enumeration stops once the buffer's EndIsDequeued flag is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        private partial class BufferEnumerator<T1> : IEnumerator<T1>
        {
            OneOnOneBoundedBuffer<T1> buffer_;

            T1 current_;
            public object Current { get { return current_; } }

            public T1 GenericCurrent {get {return current_; } }
            public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                buffer_ = buffer;
            }

            public bool MoveNext()
            {
                current_ = buffer_.Dequeue();
                // current_ is assigned before the check, so the final call still overwrites
                // current_ even when it returns false.
                return !buffer_.EndIsDequeued;
            }

            /// <summary>
            /// Reset leaves current_ and the buffer unchanged.
            /// </summary>
            public void Reset()
            {
            }

            // Disposable stuff.
            protected virtual void Dispose(bool disposing)
            {
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            T1 IEnumerator<T1>.Current {
                get { return GenericCurrent; }
            }
        }
    }
}
