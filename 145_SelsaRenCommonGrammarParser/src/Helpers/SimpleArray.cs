using System;
using System.Globalization;

using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser.Helpers
{
    /// <summary>
    /// Growable array that exposes its backing array internally, so callers can read it without a
    /// copy; Length counts used slots and may be smaller than the capacity.
    /// </summary>
    public class SimpleArray<TElementType>
	{
		#region Constants and Fields

		/// <summary>
		/// Defines the default size for dynamic SimpleArray, required and will automatically increase as needed.
		/// </summary>
		private const int DEFAULT_SIZE = 4;

		/// <summary>
		/// Defines the coefficient used in reallocation.
		/// </summary>
		private const int DIVIDE_COEFF = 2;

		/// <summary>
		/// Element array.
		/// </summary>
		private TElementType[] m_tElementArray;

		#endregion

		#region Constructors and Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleArray&lt;TElementType&gt;"/> class.
		/// </summary>
		public SimpleArray()
			: this(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleArray&lt;TElementType&gt;"/> class.
		/// </summary>
		/// <param name="capacity">The capacity.</param>
		public SimpleArray(int capacity)
		{
			// A capacity of zero or less leaves the backing array null until the first Add.
			Clear(capacity);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		public TElementType this[int index]
		{
			get
			{
				if (index < 0 || index >= Length)
				{
					throw new ArgumentOutOfRangeException("index", index.ToString(CultureInfo.InvariantCulture));
				}

				return m_tElementArray[index];
			}
			set
			{
				// The setter checks against capacity rather than Length, so it can write past the
				// current end and stretch Length; any gap keeps default values.
				if (index < 0 || m_tElementArray == null || index >= m_tElementArray.Length)
				{
					throw new ArgumentOutOfRangeException("index", index.ToString(CultureInfo.InvariantCulture));
				}

				m_tElementArray[index] = value;
				// Writing at index 5 when Length is 2 makes Length 6.
				Length = Math.Max(index + 1, Length);
			}
		}

		/// <summary>
		/// Gets the current length of this instance.
		/// </summary>
		/// <value>The length.</value>
		public int Length { get; private set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds the specified element type.
		/// </summary>
		/// <param name="elementType">The element type.</param>
		public void Add(TElementType elementType)
		{
			if (m_tElementArray == null)
			{
				// The first Add on an empty array allocates four slots.
				m_tElementArray = new TElementType[DEFAULT_SIZE];
			}
			else if (Length == m_tElementArray.Length)
			{
				// Grows by half: 4 becomes 6, then 9. When that adds nothing (capacity 1 gives 1),
				// Reallocate adds four instead.
				Reallocate(Length + Length / DIVIDE_COEFF, true);
			}

			m_tElementArray[Length++] = elementType;
		}

		/// <summary>
		/// Adds the specified elements.
		/// </summary>
		/// <param name="addElementArray">The elements array.</param>
		public void Add(TElementType[] addElementArray)
		{
			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}

			Add(addElementArray, addElementArray.Length);
		}

		/// <summary>
		/// Adds the specified elements.
		/// </summary>
		/// <param name="addElementArray">The elements array.</param>
		public void Add(SimpleArray<TElementType> addElementArray)
		{
			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}

			// Only the first Length items of the other array are copied, not its spare capacity.
			Add(addElementArray.m_tElementArray, addElementArray.Length);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			Clear(0);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		/// <param name="newCapacity">The new capacity.</param>
		public void Clear(int newCapacity)
		{
			m_tElementArray = newCapacity > 0 ? new TElementType[newCapacity] : null;
			Length = 0;
		}

		/// <summary>
		/// Initializes the specified element array.
		/// </summary>
		/// <param name="elementArray">The element array.</param>
		public void Initialize(SimpleArray<TElementType> elementArray)
		{
			if (elementArray == null)
			{
				throw new ArgumentNullException("elementArray");
			}

			Initialize(elementArray.m_tElementArray, elementArray.Length);
		}

		/// <summary>
		/// Initializes the specified element array.
		/// </summary>
		/// <param name="elementArray">The element array.</param>
		public void Initialize(TElementType[] elementArray)
		{
			if (elementArray == null)
			{
				throw new ArgumentNullException("elementArray");
			}

			Initialize(elementArray, elementArray.Length);
		}

		/// <summary>
		/// Quicks the clear.
		/// </summary>
		public void QuickClear()
		{
			// Keeps the backing array and its old references; only the count is reset, so later
			// adds overwrite the old slots.
			Length = 0;
		}

		/// <summary>
		/// Removes the specified element type.
		/// </summary>
		/// <param name="elementType">The element type.</param>
		public void Remove(TElementType elementType)
		{
			// Walks backwards so removals do not shift items that are still to be checked. Every
			// equal item is removed. A null item fails on the Equals call.
			for (int i = Length - 1; i >= 0; i--)
			{
				if (m_tElementArray[i].Equals(elementType))
				{
					RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>The removed element</returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index"/> is out of bounds</exception>
		public TElementType RemoveAt(int index)
		{
			if (index < 0 || index >= Length)
			{
				throw new ArgumentOutOfRangeException("index", index.ToString(CultureInfo.InvariantCulture));
			}

			var removedElement = m_tElementArray[index];
			if (index < Length - 1)
			{
				// Moves the tail left by one; the last slot keeps its old value, which sits beyond
				// Length.
				Array.Copy(m_tElementArray, index + 1, m_tElementArray, index, Length - index - 1);
			}

			// Removing the last item frees the backing array, so the next Add allocates again.
			if (--Length == 0)
			{
				Clear(0);
			}

			return removedElement;
		}

		#endregion

		#region Internal Methods

		internal TElementType[] GetElementArray()
		{
			// Returns the backing array itself, including slots past Length; callers must stop at
			// Length.
			return m_tElementArray ?? new TElementType[0];
		}

		#endregion

		/// <summary>
		/// Adds the specified elements.
		/// </summary>
		/// <param name="addElementArray">The elements.</param>
		/// <param name="addLength">Length of the elements.</param>
		private void Add(TElementType[] addElementArray, int addLength)
		{
			// Returns before the null check, so a null source with a zero count is accepted.
			if (addLength == 0)
			{
				return;
			}

			if (addElementArray == null)
			{
				throw new ArgumentNullException("addElementArray");
			}

			var minExpected = Length + addLength;
			if (m_tElementArray == null || (minExpected > m_tElementArray.Length))
			{
				// Leaves half as much room again: Length 3 plus 5 gives 8, so capacity becomes 12.
				Reallocate(minExpected + minExpected / DIVIDE_COEFF, true);
			}

			Array.Copy(addElementArray, 0, m_tElementArray, Length, addLength);
			Length += addLength;
		}

		/// <summary>
		/// Initializes the specified element array.
		/// </summary>
		/// <param name="elementArray">The element array.</param>
		/// <param name="inLength">Length of the elements in the array.</param>
		private void Initialize(TElementType[] elementArray, int inLength)
		{
			// Old contents are dropped, not copied. A zero length frees the backing array.
			Reallocate(inLength, false);
			if (inLength > 0)
			{
				Array.Copy(elementArray, m_tElementArray, inLength);
			}

			Length = inLength;
		}

		/// <summary>
		/// Allocates the specified new capacity.
		/// </summary>
		/// <param name="newCapacity">The new capacity.</param>
		/// <param name="isCopyData">if set to <c>true</c> [is copy data].</param>
		private void Reallocate(int newCapacity, bool isCopyData)
		{
			if (newCapacity == 0)
			{
				Clear(0);
				return;
			}

			// to avoid resizing in Add. if count of element is eq capacity by default increase capacity.
			if (m_tElementArray != null && newCapacity == m_tElementArray.Length)
			{
				newCapacity += DEFAULT_SIZE;
			}

			TElementType[] newTElementArray = new TElementType[newCapacity];
			if (isCopyData && m_tElementArray != null && Length > 0)
			{
				Array.Copy(m_tElementArray, newTElementArray, Length);
			}

			m_tElementArray = newTElementArray;
		}
	}
}
