using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Provides class for declaration list
	/// </summary>
	internal class DeclarationList<T> : IEnumerable<T> where T : Declaration, new()
	{
		/// <summary>
		/// Inner list
		/// </summary>
		private readonly List<T> m_data = new List<T>();

		/// <summary>
		/// Declaration comparer
		/// </summary>
	   private class DeclarationComparer : IComparer<T>
		{
			public int Compare(T x, T y)
			{
				// The list must stay sorted by this order for every BinarySearch below to be
				// correct.
				return x.Location.CompareTo(y.Location);
			}
		}

		private readonly DeclarationComparer m_comparer = new DeclarationComparer();

		/// <summary>
		/// Clears the declaration list
		/// </summary>
		internal void Clear()
		{
			m_data.Clear();
		}

		/// <summary>
		/// Adds a item into declaration list
		/// </summary>
		/// <param name="item">Item that should be added into declaration list</param>
		internal void Add(T item)
		{
			int result = m_data.BinarySearch(item, m_comparer);

			if (result >= 0)
			{
				// On an equal location the item goes in at the found index, which keeps the list
				// sorted.
				m_data.Insert(result, item);
			}
			else
			{
				// ~result is the insertion point, e.g. -3 gives index 2.
				m_data.Insert(~result, item);
			}
		}

		/// <summary>
		/// Adds a range of itemin declaration list
		/// </summary>
		/// <param name="items">Items that should be added into declaration list</param>
		internal void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				Add(item);
			}
		}

		/// <summary>
		/// Updates the locations in range
		/// </summary>
		/// <param name="range">TextRange. It contains the informations about start and end position</param>
		internal void UpdateLocations(TextRange range)
		{
			int index = 0;
			while (index < m_data.Count)
			{
				// The index advances only when an item is kept, because RemoveAt shifts the next
				// item into the current slot.
				if (range.OperationType == OperationTypes.Remove &&
					GoBlockChangesTracker.IsInRange(m_data[index].Location, range.Start, range.End))
				{
					m_data.RemoveAt(index);
				}
				else
				{
					// Kept items have their location adjusted in place for the edit.
					m_data[index].Location.Change(range);
					++index;
				}
			}
		}

		/// <summary>
		/// Removes a range of cursor distance
		/// </summary>
		/// <param name="beginLocation">Begin cursor position</param>
		/// <param name="endLocation">End cursor position</param>
		internal List<T> RemoveFromRange(Location beginLocation, Location endLocation)
		{
			// Probe item carrying only the location, which is why T needs a parameterless
			// constructor.
			T findItem = new T();

			findItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(findItem, m_comparer);

			if (index < 0)
				index = ~index;

			List<T> names = new List<T>();
			while (index < m_data.Count)
			{
				// Stops at the first item outside the range; since the list is sorted, no later
				// item can be inside it.
				if (!GoBlockChangesTracker.IsInRange(m_data[index].Location, beginLocation, endLocation))
					break;

				names.Add(m_data[index]);
				m_data.RemoveAt(index);
			}

			return names;
		}

		/// <summary>
		/// Finds a all items in range
		/// </summary>
		/// <param name="beginLocation">Begin cursor position</param>
		/// <param name="endLocation">End cursor position</param>
		internal List<T> FindAllInRange(Location beginLocation, Location endLocation)
		{
			T findItem = new T();

			findItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(findItem, m_comparer);

			if (index < 0)
				index = ~index;

			List<T> names = new List<T>();
			for (; index < m_data.Count; ++index)
			{
				if (!GoBlockChangesTracker.IsInRange(m_data[index].Location, beginLocation, endLocation))
					break;

				names.Add(m_data[index]);
			}

			return names;
		}

		/// <summary>
		/// Find an item. Item should be just before the cursors
		/// position 
		/// </summary>
		/// <param name="beginLocation">Begin cursor position</param>
		internal T FindItemBefore(Location beginLocation)
		{
			T findItem = new T();
            
			findItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(findItem, m_comparer);

			if (index < 0)
				index = ~index;

			// An item at exactly the given location is not returned; the one before it is. Returns
			// null when nothing lies before.
			if (index > 0)
			{
				return m_data[index - 1];
			}

			return null;
		}

		/// <summary>
		/// Gets the enumerator of items
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		/// <summary>
		/// Gets the enumerator
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
