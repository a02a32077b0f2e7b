using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace SelsaRen.Common
{
    /// <summary>
    /// The queue side of the bounded buffers (their enumerators are in SQLBoundedBuffer.cs): one
    /// producer enqueues up to a limit and then marks the end; one consumer dequeues, and the
    /// dequeue that takes the end mark sets <see cref="EndIsDequeued"/>.
    /// </summary>
    public partial class OneOnOneBoundedBuffer<T>
    {
        private readonly BlockingCollection<KeyValuePair<bool, T>> m_queue;
        private volatile bool m_endIsDequeued;

        public OneOnOneBoundedBuffer(int limit)
        {
            m_queue = new BlockingCollection<KeyValuePair<bool, T>>(limit);
        }

        public bool EndIsDequeued => m_endIsDequeued;

        public void Enqueue(T obj)
        {
            m_queue.Add(new KeyValuePair<bool, T>(false, obj));
        }

        public void EnqueueEnd()
        {
            m_queue.Add(new KeyValuePair<bool, T>(true, default(T)));
        }

        /// <summary>
        /// Waits for the next item; once the end mark is taken it gives the default value.
        /// </summary>
        public T Dequeue()
        {
            if (m_endIsDequeued)
            {
                return default(T);
            }

            KeyValuePair<bool, T> item = m_queue.Take();
            if (item.Key)
            {
                m_endIsDequeued = true;
            }
            return item.Value;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new BufferEnumerator<T>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public partial class Separate1on1BoundedBuffer<T>
    {
        private readonly OneOnOneBoundedBuffer<T> m_buffer;

        public Separate1on1BoundedBuffer(int limit)
        {
            m_buffer = new OneOnOneBoundedBuffer<T>(limit);
            TheProducer = new Producer(m_buffer);
            TheConsumer = new Consumer(m_buffer);
        }

        public Producer TheProducer { get; }

        public Consumer TheConsumer { get; }

        /// <summary>
        /// The producer's side: it alone enqueues.
        /// </summary>
        public class Producer
        {
            private readonly OneOnOneBoundedBuffer<T> m_buffer;

            internal Producer(OneOnOneBoundedBuffer<T> buffer)
            {
                m_buffer = buffer;
            }

            public void Enqueue(T obj) => m_buffer.Enqueue(obj);

            public void EnqueueEnd() => m_buffer.EnqueueEnd();
        }

        /// <summary>
        /// The consumer's side: it alone dequeues.
        /// </summary>
        public partial class Consumer
        {
            private readonly OneOnOneBoundedBuffer<T> m_buffer;

            internal Consumer(OneOnOneBoundedBuffer<T> buffer)
            {
                m_buffer = buffer;
            }

            public bool EndIsDequeued => m_buffer.EndIsDequeued;

            public T Dequeue() => m_buffer.Dequeue();

            public IEnumerator<T> GetEnumerator()
            {
                return new ConsumerEnumerator(this);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
