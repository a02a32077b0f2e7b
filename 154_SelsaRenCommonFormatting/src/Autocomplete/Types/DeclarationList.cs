/*
 * Keeps declarations sorted by location with binary search. Range lookups find the first item at
 * or after a start location and then walk forward until an item falls outside the range. Items are
 * shifted or dropped as text edits arrive. The new() constraint exists so that a probe item can be
 * built for each search.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	internal class DeclarationList<T> : IEnumerable<T> where T : Declaration, new()
	{
		#region Fields
		private readonly List<T> m_data = new List<T>();
		private readonly DeclarationComparer m_comparer = new DeclarationComparer();
		#endregion Fields

		#region IEnumerable implementation
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}
		#endregion

		#region Internals

		#region Methods

		internal void Add(T item)
		{
			// A matching location inserts at the found index, before that match; otherwise the
			// complement gives the insertion point. For example, adding location 4 to 1, 3, 5: the
			// search returns ~2, so the item goes in at index 2.
			int index = m_data.BinarySearch(item, m_comparer);

			if (index >= 0)
			{
				m_data.Insert(index, item);
			}
			else
			{
				m_data.Insert(~index, item);
			}
		}

		internal void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				this.Add(item);
			}
		}

		internal void Clear()
		{
			m_data.Clear();
		}

		internal List<T> FindAllInRange(Location beginLocation, Location endLocation)
		{
			// The probe only carries a copy of the begin location, so the comparer sees nothing
			// but its position.
			T searchedItem = new T();
			searchedItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(searchedItem, m_comparer);

			if (index < 0)
			{
				index = ~index;
			}

			List<T> items = new List<T>();

			while (index < m_data.Count)
			{
				if (!GoBlockChangesTracker.IsInRange(m_data[index].Location, beginLocation, endLocation))
				{
					break;
				}

				items.Add(m_data[index]);

				index++;
			}

			return items;
		}

		internal T FindItemBefore(Location beginLocation)
		{
			T searchedItem = new T();
			searchedItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(searchedItem, m_comparer);

			if (index < 0)
			{
				index = ~index;
			}

			// When an exact match is found, the item returned is the one before that match. An
			// empty list, or a start before every item, gives null.
			if (index > 0)
			{
				return m_data[index - 1];
			}

			return null;
		}

		internal List<T> RemoveFromRange(Location beginLocation, Location endLocation)
		{
			T searchedItem = new T();
			searchedItem.Location = new Location(beginLocation);

			int index = m_data.BinarySearch(searchedItem, m_comparer);

			if (index < 0)
			{
				index = ~index;
			}

			List<T> items = new List<T>();

			while (index < m_data.Count)
			{
				if (!GoBlockChangesTracker.IsInRange(m_data[index].Location, beginLocation, endLocation))
				{
					break;
				}

				items.Add(m_data[index]);

				// The index is not advanced because RemoveAt shifts the next item into the current
				// slot.
				m_data.RemoveAt(index);
			}

			return items;
		}

		internal void UpdateLocations(TextRange range)
		{
			int index = 0;

			while (index < m_data.Count)
			{
				// A removal drops every declaration inside the removed text; any other item has
				// its location adjusted by the edit. The index moves on only when an item is kept.
				if (range.OperationType == OperationTypes.Remove &&
					GoBlockChangesTracker.IsInRange(m_data[index].Location, range.Start, range.End))
				{
					m_data.RemoveAt(index);
				}
				else
				{
					m_data[index].Location.Change(range);
					index++;
				}
			}
		}

		#endregion Methods

		#endregion Internals

		#region Helper Classes

		private class DeclarationComparer : IComparer<T>
		{
			#region IComparer<Declaration> Members

			/// <summary>
			/// Ordering comes entirely from Location.CompareTo; names play no part.
			/// </summary>
			public int Compare(T x, T y)
			{
				return x.Location.CompareTo(y.Location);
			}

			#endregion IComparer<Declaration> Members
		}

		#endregion Helper Classes
	}
}
