/*
 * Enumerates a OneOnOneBoundedBuffer by consuming it. Each MoveNext dequeues one item and stores
 * it as the current value, and enumeration ends once the buffer reports its end as dequeued.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        partial class BufferEnumerator<T1> : IEnumerator<T1>
        {
            T1 m_current;
            OneOnOneBoundedBuffer<T1> m_buffer;

            public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                m_buffer = buffer;
            }

            #region IEnumerator<T> Members

            T1 IEnumerator<T1>.Current
            {
                get { return m_current; }
            }

            #endregion

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return m_current; }
            }

            public bool MoveNext()
            {
                // The item is removed from the buffer, so two enumerators over one buffer each see
                // different items.
                m_current = m_buffer.Dequeue();
                // When this returns false, m_current still holds the value taken by this call's
                // Dequeue.
                return (m_buffer.EndIsDequeued == false);
            }

            /// <summary>
            /// Does nothing: items already dequeued stay removed, so enumeration cannot go back to
            /// the start.
            /// </summary>
            public void Reset()
            { }

            #endregion

            #region IDisposable Members

            protected virtual void Dispose(bool disposing)
            {
                if (!disposing)
                    return;
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
        }
    }
}
