using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Implements IEnumerable behavior for a target object which possesses Count and Item properties
	/// </summary>
	internal class IndirectIEnumerable : IEnumerable
	{
		private readonly object obj;
		private readonly Type type;
		public object Obj
		{
			get { return obj; }
		}
		/// <summary>
		/// Initializes this instance
		/// </summary>
		/// <param name="obj">The object to provide the IEnumerable behavior for</param>
		/// <param name="type">Object's type</param>
		public IndirectIEnumerable(object obj, Type type)
		{
			this.obj = obj;
			this.type = type;
		}

		#region Implementation of IEnumerable

		/// <summary>
		/// Returns an enumerator that iterates through the object
		/// </summary>
		/// <returns>An enumerator that iterates through the object</returns>
		public IEnumerator GetEnumerator()
		{
			return new IndirectIEnumerator(obj, type);
		}

		#endregion

		/// <summary>
		/// Returns an IEnumerable
		/// </summary>
		/// <param name="obj">SSIS object</param>
		/// <param name="type">Object's type</param>
		/// <returns>IEnumerable</returns>
		public static IEnumerable GetIEnumerable(object obj, Type type)
		{
			// A null object yields null, not an empty sequence, so callers must check before
			// enumerating.
			if (obj == null)
			{
				return null;
			}
			// Objects that already implement IEnumerable are returned as they are, without
			// wrapping.
			IEnumerable result = obj as IEnumerable;
			if (result != null)
			{
				return result;
			}
			return new IndirectIEnumerable(obj, type);
		}

	}

	/// <summary>
	/// Implements IEnumerator behavior for a target object which possesses Count and Item properties
	/// </summary>
	internal class IndirectIEnumerator : IEnumerator
	{
		private readonly object obj;
		private readonly Type type;
		/// <summary>
		/// Starts before the first item; MoveNext must be called once before Current is valid.
		/// </summary>
		private int current = -1;
		/// <summary>
		/// Gets the number of items
		/// </summary>
		private int Count
		{
			// Count is read through reflection on every access, so a collection that changes size
			// during enumeration is seen at its current size.
			get { return (int)SsisLibraryManager.GetPropertyValue(type, obj, "Count"); }
		}
		/// <summary>
		/// Gets the item with the specified index
		/// </summary>
		/// <param name="index">Index of the requested item</param>
		/// <returns>The item with the specified index</returns>
		private object this[int index]
		{
			get { return SsisLibraryManager.GetPropertyValue(type, obj, "Item", index); }
		}

		/// <summary>
		/// Initializes this instance
		/// </summary>
		/// <param name="obj">The object to provide the IEnumerator behavior for</param>
		/// <param name="type">Object's type</param>
		public IndirectIEnumerator(object obj, Type type)
		{
			this.obj = obj;
			this.type = type;
		}

		#region Implementation of IEnumerator

		/// <summary>
		/// Moves to the next item
		/// </summary>
		/// <returns>Whether there is a next item</returns>
		public bool MoveNext()
		{
			int count = Count;
			// The index stops at count, so extra MoveNext calls past the end keep returning false
			// and never overflow.
			if (current < count)
			{
				current++;
			}
			return (current < count);
		}

		/// <summary>
		/// Resets the enumerator
		/// </summary>
		public void Reset()
		{
			current = -1;
		}

		/// <summary>
		/// Gets the item the enumerator is pointing at
		/// </summary>
		public object Current
		{
			get
			{
				// Outside 0..Count-1, for example before the first MoveNext or after the end,
				// Current throws as IEnumerator requires.
				if (current < 0 || current >= Count)
				{
					throw new InvalidOperationException();
				}
				return this[current];
			}
		}

		#endregion

	}

}
