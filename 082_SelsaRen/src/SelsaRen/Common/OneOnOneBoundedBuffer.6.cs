/*
 * Lets a foreach loop read the buffer by calling Dequeue once per step and keeping the result as
 * Current. The loop ends when the buffer's EndIsDequeued reports true, and Reset does nothing, so
 * a pass cannot restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        #region BufferEnumerator<T> class
        private partial class BufferEnumerator<T1> : IEnumerator<T1>
        {
            #region IEnumerator<T> Members
            T1 m_current;
            public T1 Current
            {
                get { return m_current; }
            }
            #endregion

            #region IEnumerator Members
            object IEnumerator.Current
            {
                get { return m_current; }
            }

            /// <summary>
            /// The enumerator keeps no position of its own, so all its progress lives in this
            /// buffer.
            /// </summary>
            OneOnOneBoundedBuffer<T1> m_buffer;

            public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                m_buffer = buffer;
            }

            public bool MoveNext()
            {
                // Even the last call stores its dequeued value here, but MoveNext then returns
                // false, so foreach never reads it.
                m_current = m_buffer.Dequeue();
                return !m_buffer.EndIsDequeued;
            }

            /// <summary>
            /// A later MoveNext keeps dequeuing from wherever the buffer stands.
            /// </summary>
            public void Reset()
            {
                //we don't implement it as reset doesn't make any sense in this use
            }

            #endregion

            #region IDisposable Members

            protected virtual void Dispose(bool disposing)
            {
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
        }
        #endregion
    }
}
