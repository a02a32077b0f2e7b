/*
 * Consumes a OneOnOneBoundedBuffer as an enumeration: each MoveNext removes the next item with
 * Dequeue and exposes it through Current, so enumerating empties the buffer and cannot be
 * replayed. Iteration stops when the buffer's EndIsDequeued flag is set. Reset does nothing, and
 * disposing releases nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        #region IEnumerable<T>

        private partial class BufferEnumerator<T1> : IEnumerator<T1>
        {
            #region IEnumerator<T>

            public T1 Current
            {
                get { return m_current; }
            }

            #endregion

            #region IEnumerator

            object IEnumerator.Current
            {
                get { return m_current; }
            }

            #endregion

            #region Constructors

            public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
            {
                m_buffer = buffer;
            }

            #endregion

            #region Public methods

            public bool MoveNext()
            {
                m_current = m_buffer.Dequeue();
                // The flag is read after the dequeue, so the call that sets it returns false and
                // the value it stored in Current ends the enumeration.
                return m_buffer.EndIsDequeued ? false : true;
            }

            // This method isn’t implemented.
            public void Reset() { }

            #endregion

            #region IDisposable

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            #endregion
            #region Disposing implementation

            /// <summary>
            /// Empty virtual hook for subclasses holding resources.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
            }

            #endregion

        }

        #endregion
    }
}
