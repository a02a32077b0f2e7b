/*
 * Walks a OneOnOneBoundedBuffer by draining it: each MoveNext removes one item through Dequeue, so
 * iterating consumes the buffer's contents and Reset cannot replay them. Iteration stops once the
 * buffer reports its end as dequeued.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common
{
	public partial class OneOnOneBoundedBuffer<T> : global::System.Collections.Generic.IEnumerable<T>
	{
		private partial class BufferEnumerator<T1> : global::System.Collections.Generic.IEnumerator<T1>
		{
			public T1 GenericCurrent
			{
				get
				{
					return m_current;
				}
			}

			T1 global::System.Collections.Generic.IEnumerator<T1>.Current
			{
				get
				{
					return GenericCurrent;
				}
			}

			public object Current
			{
				get
				{
					return m_current;
				}
			}

			public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
			{
				m_buffer = buffer;
			}

			public virtual bool MoveNext()
			{
				// Dequeue comes before the end check, so on the last call m_current already holds
				// the value that call returned.
				m_current = m_buffer.Dequeue();
				if (m_buffer.EndIsDequeued)
				{
					return false;
				}
				return true;
			}

			public virtual void Reset()
			{
			}

			protected virtual void Dispose(bool disposing)
			{
			}

			public void Dispose()
			{
				Dispose(true);
				global::System.GC.SuppressFinalize(this);
			}
		}
	}
}
