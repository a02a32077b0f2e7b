using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

/// <summary>
/// A bounded buffer for producer/consumer problems.
/// Designed for the case where we have a single producer and a single consumer (that is, 2 threads)
/// Operations are calls to Enqueue or Dequeue.
/// Requirements:
///  - Assuming there are 2 threads - a producer calling Enqueue and a consumer calling Dequeue
///  - The queued objects can be enumerated
/// </summary>

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T>: IEnumerable<T>
    {
        /// <summary>
        /// Enumerator that consumes the buffer: each step dequeues an item, so walking it empties
        /// the queue and items cannot be seen twice.
        /// </summary>
        class BufferEnumerator<T>: IEnumerator<T>
        {
            private OneOnOneBoundedBuffer<T> _buff;
            private T _current;

            public BufferEnumerator(OneOnOneBoundedBuffer<T> buff)
            {
                _buff = buff;
            }
            public bool MoveNext()
            {
                // Dequeue is called before the end check, so the end marker itself is taken here;
                // once taken, MoveNext returns false and _current holds whatever that dequeue
                // returned.
                _current = _buff.Dequeue();
                return (!_buff.EndIsDequeued);
            }
            private void DebugEnterCall()
            {
            }
            /// <summary>
            /// Reset does nothing, since dequeued items cannot be put back; a second enumeration
            /// continues from where the queue stands.
            /// </summary>
            public void Reset() { }
            protected virtual void Dispose(bool disposing)
            {
            }
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            public object Current { get { return _current; } }
            public T GenericCurrent { get { return _current; } }
            T IEnumerator<T>.Current { get { return _current; } }
        }
    }

    public partial class Separate1on1BoundedBuffer<T>
    {
        public partial class Consumer : IEnumerable<T>
        {
            /// <summary>
            /// Same consuming walk as the OneOnOneBoundedBuffer enumerator, but it reads through
            /// the Consumer side of the split buffer.
            /// </summary>
            class ConsumerEnumerator: IEnumerator<T>
            {
                private Consumer _consumer;
                private T _current;

                public ConsumerEnumerator(Consumer consumer)
                {
                    _consumer = consumer;
                }
                public bool MoveNext()
                {
                    // The end check follows the dequeue, so the call that takes the end marker is
                    // the one that returns false.
                    _current = _consumer.Dequeue();
                    return (!_consumer.EndIsDequeued);
                }
                private void DebugEnterCall()
                {
                }
                public void Reset() { }
                protected virtual void Dispose(bool disposing)
                {
                }
                public void Dispose()
                {
                    Dispose(true);
                    GC.SuppressFinalize(this);
                }
                public object Current { get { return _current; } }
                public T GenericCurrent { get { return _current; } }
                T IEnumerator<T>.Current { get { return _current; } }
            }
        }
    }
}
