using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        /// <summary>
        /// Walks the buffer by taking items out of it, so each item is seen by one walk only.
        /// </summary>
        private class BufferEnumerator<T> : IEnumerator<T>
        {
            OneOnOneBoundedBuffer<T> buffer_;

            T current_;
            public object Current { get { return current_; } }

            public T GenericCurrent {get {return current_; } }
            public BufferEnumerator(OneOnOneBoundedBuffer<T> buffer)
            {
                buffer_ = buffer;
            }

            public bool MoveNext()
            {
                // Waits until an item is queued. When the taken item is the end marker, false is
                // returned, so the marker never reaches a foreach body.
                current_ = buffer_.Dequeue();
                return !buffer_.EndIsDequeued;
            }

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

            T IEnumerator<T>.Current {
                get { return GenericCurrent; }
            }
        }
    }
}
