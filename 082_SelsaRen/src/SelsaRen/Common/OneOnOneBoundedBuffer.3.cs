/*
 * Enumerates the buffer by consuming it: each MoveNext dequeues the next item into the current
 * value and stops once the buffer reports its end was dequeued, so a foreach drains the buffer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace SelsaRen.Common
{
  public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
  {
      private partial class BufferEnumerator<T1> : IEnumerator<T1>
      {
          public T1 Current
          {
              get
              {
                  return m_current;
              }
          }
          object IEnumerator.Current
          {
              get
              {
                  return m_current;
              }
          }

          /// <summary>
          /// Keeps only the buffer reference; nothing is dequeued before the first MoveNext.
          /// </summary>
          public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
          {
              m_buffer = buffer;
          }

          public void Dispose()
          {
              Dispose(true);
              GC.SuppressFinalize(this);
          }
          public virtual bool MoveNext()
          {
              m_current = m_buffer.Dequeue();
              // The value dequeued when EndIsDequeued becomes true stays in Current even though
              // false is returned.
              return m_buffer.EndIsDequeued ? false : true;
          }
          /// <summary>
          /// Does not rewind, since dequeued items are no longer in the buffer.
          /// </summary>
          public virtual void Reset()
          {
          }
          protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
          {
          }
      }
  }
}
