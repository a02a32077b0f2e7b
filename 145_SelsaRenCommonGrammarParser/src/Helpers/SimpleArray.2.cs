using System;

namespace SelsaRen.Common.GrammarParser.Helpers
{
	/// <summary>
	/// The type provides functionality of an array which can shrink its size.
	/// </summary>
	/// <typeparam name="TElementType">The type of array elements.</typeparam>
	/// <remarks>Some methods of this type has no input parameters check for better performance.</remarks>
	public class SimpleArray<TElementType>
	{
		#region Fields

		/// <summary>
		/// Growth factor for Add: a full array grows by length / 2, so 8 elements grow to 12 slots.
		/// </summary>
		private const int DIVIDE_COEFF = 2;
		/// <summary>
		/// Capacity given to the first Add on an array that has no storage yet.
		/// </summary>
		private const int DEFAULT_SIZE = 4;

		/// <summary>
		/// Null while the array holds no storage; Clear(0) and removing the last element both
		/// return it to null.
		/// </summary>
		private TElementType[] m_tElementArray;
		/// <summary>
		/// Count of used slots, which can be below the storage length; slots at and past this index
		/// may still hold stale elements.
		/// </summary>
		private int m_length;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleArray&lt;TElementType&gt;"/> class.
		/// </summary>
		public SimpleArray()
			: this(0)
		{
		}// Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleArray&lt;TElementType&gt;"/> class.
		/// </summary>
		/// <param name="capacity">Specifies the initial array capacity.</param>
		public SimpleArray(int capacity)
		{
			// A capacity of zero or less leaves the storage null until the first Add.
			Clear(capacity);
		}// Constructor


		#endregion

		#region Indexers and properties

		/// <summary>
		/// Gets the count of elements in the array.
		/// </summary>
		/// <value>The count of elements in the array.</value>
		public int Length { get { return m_length; } }

		/// <summary>
		/// Gets or set the element at the specified index.
		/// </summary>
		/// <value>The element.</value>
		/// <param name="index">The index is zero based.</param>
		public TElementType this[int index]
		{
			get
			{
				// Reads are bounded by the used length, not by the storage capacity.
				if (index < 0 || index >= m_length)
				{
					throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
				return m_tElementArray[index];
			}
			set
			{
				// Writes are bounded by capacity instead, so a set past the current length but
				// inside the storage is accepted.
				if (index < 0 || m_tElementArray == null || index >= m_tElementArray.Length)
				{
					throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
				m_tElementArray[index] = value;
				// Setting a slot past the end extends the length to cover it, and any gap keeps
				// whatever the slots held, e.g. setting index 5 when the length is 2 makes the
				// length 6.
				m_length = Math.Max(index + 1, m_length);
			}
		}// Indexer

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the value of array length and elements array from the other array.
		/// </summary>
		/// <param name="elementArray">The array to copy from.</param>
		public void Initialize(SimpleArray<TElementType> elementArray)
		{
			if (elementArray == null)
			{
				throw new ArgumentNullException("elementArray");
			}
			// Copies only the used part of the source, not its spare capacity.
			Initialize(elementArray.m_tElementArray, elementArray.m_length);
		}// Initialize method

		/// <summary>
		/// Initializes the length and elements array from the array of elements.
		/// </summary>
		/// <param name="elementArray">The array of <typeparamref name="TElementType"/> elements.</param>
		public void Initialize(TElementType[] elementArray)
		{
			if (elementArray == null)
			{
				throw new ArgumentNullException("elementArray");
			}
			Initialize(elementArray, elementArray.Length);
		}// Initialize method

		/// <summary>
		/// Resets the length of the array and avoid the elements array to reduce memory size.
		/// </summary>
		public void Clear()
		{
			Clear(0);
		}// Clear method

		/// <summary>
		/// Resets the length of the array and validate that the elements array has a defined capacity to avoid multiple memory memory reallocation
		/// </summary>
		/// <param name="newCapacity">Specifies the new capacity of the elements array.</param>
		public void Clear(int newCapacity)
		{
			// Zero or a negative capacity drops the storage entirely instead of allocating an
			// empty array.
			m_tElementArray = newCapacity > 0 ? new TElementType[newCapacity] : null;
			m_length = 0;
		}// Clear method

		/// <summary>
		/// Reset the length of the array and does not reset (clear) the elements array to reduce execution time.
		/// </summary>
		public void QuickClear()
		{
			// Old references stay in the storage and are overwritten by later adds, so they are
			// not released for collection.
			m_length = 0;
		}// QuickClear method

		#region Add methods
		/// <summary>
		/// Adds the element to the array.
		/// </summary>
		/// <param name="elementType">The elements to add.</param>
		public void Add(TElementType elementType)
		{
			if (m_tElementArray == null)
			{
				m_tElementArray = new TElementType[DEFAULT_SIZE];
			}
			else if (m_length == m_tElementArray.Length)
			{
				// With a length of 1 or less the computed size equals the current length, and
				// Reallocate then adds DEFAULT_SIZE so the array still grows.
				Reallocate(m_length + (m_length / DIVIDE_COEFF), true);
			}
			// The post-increment writes at the old length and only then extends it.
			m_tElementArray[m_length++] = elementType;
		}// Add method

		/// <summary>
		/// Adds the range of elements to the array.
		/// </summary>
		/// <param name="addElementArray">The array of elements to add.</param>
		public void Add(TElementType[] addElementArray)
		{
			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}
			Add(addElementArray, addElementArray.Length);
		}// Add method

		/// <summary>
		/// Adds the range of elements to the array.
		/// </summary>
		/// <param name="addElementArray">The array of elements to add.</param>
		public void Add(SimpleArray<TElementType> addElementArray)
		{
			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}
			// The source's used length is passed, so elements beyond it are never copied.
			Add(addElementArray.m_tElementArray, addElementArray.m_length);
		}// Add method
		#endregion

		#region Remove methods
		/// <summary>
		/// Removes certain elements from the array. The array
		/// is scanned from its end to its begining when the elements are
		/// being searched for removal.
		/// </summary>
		/// <param name="elementType">The element to remove.</param>
		/// <remarks>This method is slower than RemoveAt method.</remarks>
		public void Remove(TElementType elementType)
		{
			// Scanning backwards keeps indexes not yet visited valid while RemoveAt shifts the
			// tail left.
			for (int i = m_length - 1; i >= 0; i--)
			{
				// Calls Equals on the stored element, so a null element of a reference type makes
				// this throw.
				if (m_tElementArray[i].Equals(elementType))
				{
					RemoveAt(i);
				}
			}
		}// Remove method

		/// <summary>
		/// Removes the element at the specified index.
		/// If the index is greather or equal to length of the array, then the element is not removed from the array.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		/// <returns>The removed element.</returns>
		public TElementType RemoveAt(int index)
		{
			// Indexes at or past the used length are rejected even when storage exists there.
			if (index < 0 || index >= m_length)
			{
				throw new ArgumentOutOfRangeException("index", index.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			TElementType res = m_tElementArray[index];
			// Move the space beyond index to the beginning of it
			if (index < m_length - 1)
			{
				// Shifts the tail one slot left; the last used slot keeps a duplicate reference
				// until it is overwritten.
				Array.Copy(m_tElementArray, index + 1, m_tElementArray, index, m_length - index - 1);
			}
			// Indicate the token was removed
			if (--m_length == 0)
			{
				// Removing the last element drops the storage, so the next Add starts again from
				// DEFAULT_SIZE.
				Clear(0);
			}
			return res;
		}// RemoveAt method
		#endregion

		/// <summary>
		/// Gets the array of elements.
		/// </summary>
		/// <remarks>
		///		If length of the array is 0 then return an empty array.
		/// </remarks>
		internal TElementType[] GetElementArray()
		{
			// Returns the live storage, which can be longer than Length, so callers must limit
			// reads to Length.
			return m_tElementArray != null ? m_tElementArray : new TElementType[0];
		}// GetElementArray method

		private void Add(TElementType[] addElementArray, int addLength)
		{
			// Verify the parameter
			if (addLength == 0)
			{
				// A zero count returns before the null check, so a null source with zero length is
				// accepted.
				return;
			}
			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}
			// Verify the capacity
			int newLength = m_length + addLength;
			if (m_tElementArray == null || newLength > m_tElementArray.Length)
			{
				// Leaves half as much again spare room, e.g. 6 used plus 4 added gives a capacity
				// of 15.
				Reallocate(newLength + (newLength / DIVIDE_COEFF), true);
			}
			// Fill the elements
			Array.Copy(addElementArray, 0, m_tElementArray, m_length, addLength);
			m_length += addLength;
		}// Add method

		/// <summary>
		/// Always allocates fresh storage, so this array never shares storage with the source.
		/// </summary>
		private void Initialize(TElementType[] elementArray, int inLength)
		{
			// The old contents are discarded without copying, since the source replaces them.
			Reallocate(inLength, false);
			if (inLength > 0)
			{
				Array.Copy(elementArray, m_tElementArray, inLength);
			}
			m_length = inLength;
		}// Initialize method

		private void Reallocate(int newCapacity, bool isCopyData)
		{
			// Verify the parameters
			if (newCapacity == 0)
			{
				// A zero capacity means no storage at all, not an empty array.
				Clear(0);
				return;
			}
			if (m_tElementArray != null && newCapacity == m_tElementArray.Length)
			{
				// Asking for the current capacity would not add room, so DEFAULT_SIZE more slots
				// are added.
				newCapacity += DEFAULT_SIZE;
			}

			// Create the new array
			TElementType[] tempElementArray = new TElementType[newCapacity];
			// Fill the new array
			if (isCopyData && m_tElementArray != null && m_length > 0)
			{
				// Only the used part is carried over; slots past the length are left at their
				// default values.
				Array.Copy(m_tElementArray, tempElementArray, m_length);
			}
			m_tElementArray = tempElementArray;
		}// Reallocate method

		#endregion
	}// SimpleArray
}// SelsaRen.Common.GrammarParser.Helpers
