/*
 * Lets a consumer drain a bounded queue with foreach: the constructor sizes the backing Queue to
 * the bound, and both enumerators take items with Dequeue until EndIsDequeued becomes true.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SelsaRen.Common
{
	public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
	{
		public OneOnOneBoundedBuffer(Int32 bound)
		{
			m_bound = bound;
			// The bound only sets the queue's starting capacity here.
			m_buffer = new Queue<T>(bound);
		}


		private IEnumerator<T> InternalGetEnumerator()
		{
			while(EndIsDequeued == false)
			{
				yield return Dequeue();
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return new BufferEnumerator<T>(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return InternalGetEnumerator();
		}

		private partial class BufferEnumerator<T1> : IEnumerator<T1>
		{
			public BufferEnumerator(OneOnOneBoundedBuffer<T1> buffer)
			{
				m_buffer = buffer;
			}

			public T1 GenericCurrent
			{
				get { return m_current; }
			}

			T1 IEnumerator<T1>.Current
			{
				get { return GenericCurrent; }
			}

			public Object Current
			{
				get { return m_current; }
			}

			public virtual bool MoveNext()
			{
				m_current = m_buffer.Dequeue();
				// Reports false as soon as EndIsDequeued holds after this dequeue, so the item
				// just taken stays in Current without a loop pass.
				return 0 == (m_buffer.EndIsDequeued ? 1 : 0);
			}

			/// <summary>
			/// There is nothing to rewind, since dequeued items are gone from the buffer.
			/// </summary>
			public virtual void Reset()
			{
			}

			protected virtual void Dispose(bool disposing)
			{
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}
	}
}
