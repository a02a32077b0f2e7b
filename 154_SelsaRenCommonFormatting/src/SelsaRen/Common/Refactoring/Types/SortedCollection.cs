using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Collection which always uses hash code to sort elements
    /// </summary>
    /// <typeparam name="T">Type of objects in the collection</typeparam>
    public class SortedCollection<T> : IEnumerable<T> where T : class
    {
        /// <summary>
        /// The list is kept in descending hash-code order only through Sort, AddWithSort and
        /// AddRangeWithSort, and the searches depend on that order.
        /// </summary>
        private readonly List<T> m_collection = new List<T>();

        private readonly ComparerByHash m_comparerByHash = new ComparerByHash();

        /// <summary>
        /// Returns object at given index
        /// </summary>
        /// <param name="index">Index at which object is</param>
        /// <returns>Object found</returns>
        internal T this[int index]
        {
            get { return m_collection[index]; }
        }

        /// <summary>
        /// Returns number of objects in collection
        /// </summary>
        internal int Count
        {
            get { return m_collection.Count; }
        }

        /// <summary>
        /// Adds object to the collection without sorting it again
        /// </summary>
        /// <param name="item">Object to add to collection</param>
        internal void Add(T item)
        {
            // Appends at the end. Call Sort before any search, since the binary searches assume
            // hash order.
            m_collection.Add(item);
        }

        /// <summary>
        /// Adds objects to the collection without sorting it again
        /// </summary>
        /// <param name="item">Objects to add to collection</param>
        internal void AddRange(IEnumerable<T> item)
        {
            m_collection.AddRange(item);
        }

        /// <summary>
        /// Removes object at given index from the collection without sorting it again
        /// </summary>
        /// <param name="index">Index at which object is</param>
        internal void RemoveAt(int index)
        {
            m_collection.RemoveAt(index);
        }

        /// <summary>
        /// Sorts collection using hash values
        /// </summary>
        internal void Sort()
        {
            // List.Sort is not stable, so items with equal hash codes may change their relative
            // order.
            m_collection.Sort(m_comparerByHash);
        }

        /// <summary>
        /// Inserts single item in sorted collection (By using hash value)
        /// </summary>
        /// <param name="item">Item to add</param>
        internal void AddWithSort(T item)
        {
            // A hit lands somewhere in the run of equal hashes, and the item goes right after it.
            // A miss gives the complement of the insertion point, e.g. -3 becomes index 2. Either
            // way hash order is kept.
            int itemIndex = m_collection.BinarySearch(item, m_comparerByHash);

            if (itemIndex < 0)
            {
                itemIndex = ~itemIndex;
                m_collection.Insert(itemIndex, item);
            }
            else
            {
                m_collection.Insert(itemIndex + 1, item);
            }
        }

        /// <summary>
        /// Inserts multiple items in sorted collection (By using hash value)
        /// </summary>
        /// <param name="range">Items to add</param>
        internal void AddRangeWithSort(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                AddWithSort(item);
            }
        }

        /// <summary>
        /// Removes all objects from the collection by hash
        /// </summary>
        internal void Clear()
        {
            m_collection.Clear();
        }

        /// <summary>
        /// Removes item from collection
        /// </summary>
        /// <param name="item">Item to remove</param>
        internal void Remove(T item)
        {
            // Matches by reference, since == on a class-constrained T compares references. Only
            // the first match is removed, and nothing happens when the item is absent.
            int itemIndex = FindFirstIndex(item);

            if (itemIndex >= 0)
            {
                // Scans forward only through the run of items with the same hash code.
                while (itemIndex < m_collection.Count && m_collection[itemIndex].GetHashCode() == item.GetHashCode())
                {
                    if (m_collection[itemIndex] == item)
                    {
                        m_collection.RemoveAt(itemIndex);
                        return;
                    }
                    itemIndex++;
                }
            }
        }

        /// <summary>
        /// Removes item from collection using custom equality comparer
        /// </summary>
        /// <param name="item">Item to remove</param>
        /// <param name="comparer">Custom comparer</param>
        internal void Remove(T item, IEqualityComparer<T> comparer)
        {
            int itemIndex = FindFirstIndex(item);

            if (itemIndex >= 0)
            {
                while (itemIndex < m_collection.Count && m_collection[itemIndex].GetHashCode() == item.GetHashCode())
                {
                    // The comparer is asked only about items with the same hash code as item, so
                    // items it would match under another hash are not found.
                    if (comparer.Equals(m_collection[itemIndex], item))
                    {
                        m_collection.RemoveAt(itemIndex);
                        return;
                    }
                    itemIndex++;
                }
            }
        }

        /// <summary>
        /// Finds item in collection using custom equality comparer
        /// </summary>
        /// <param name="item">Item to find</param>
        /// <param name="comparer">Custom comparer</param>
        /// <returns>Item that matches or null if it is not found</returns>
        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            // An empty collection returns null before any search.
            if (m_collection.Count == 0)
            {
                return null;
            }

            int itemIndex = FindFirstIndex(item);

            if (itemIndex >= 0)
            {
                // Returns the first match in the equal-hash run, or null.
                while (itemIndex < m_collection.Count && m_comparerByHash.Compare(m_collection[itemIndex], item) == 0)
                {
                    if (comparer.Equals(m_collection[itemIndex], item))
                    {
                        return m_collection[itemIndex];
                    }
                    itemIndex++;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds all items in collection using custom equality comparer
        /// </summary>
        /// <param name="item">Item to find</param>
        /// <param name="comparer">Custom comparer</param>
        /// <returns>List of items found</returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            List<T> result = new List<T>();

            int itemIndex = FindFirstIndex(item);

            if (itemIndex >= 0)
            {
                // Collects every comparer match within the equal-hash run, in list order, and
                // returns an empty list when there are none.
                while (itemIndex < m_collection.Count && m_comparerByHash.Compare(m_collection[itemIndex], item) == 0)
                {
                    if (comparer.Equals(m_collection[itemIndex], item))
                    {
                        result.Add(m_collection[itemIndex]);
                    }
                    itemIndex++;
                }
            }

            return result;
        }

        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            // With compareByHash false, the whole list is scanned, so matches with any hash are
            // found and sorting is not needed.
            if (compareByHash)
                return this.FindAll(item, comparer);

            List<T> result = new List<T>();

            for (int itemIndex = 0; itemIndex < m_collection.Count; itemIndex++)
            {
                if (comparer.Equals(m_collection[itemIndex], item))
                {
                    result.Add(m_collection[itemIndex]);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds first index that has the same hash as the finding item
        /// </summary>
        /// <param name="item">Item that is being find</param>
        /// <returns>Items first index or -1</returns>
        private int FindFirstIndex(T item)
        {
            // BinarySearch may hit any item in a run of equal hashes, so the loop walks back to
            // the first. With hashes [9, 5, 5, 5, 2] and a hit at index 3, the result is 1.
            int itemIndex = m_collection.BinarySearch(item, m_comparerByHash);

            if (itemIndex < 0)
            {
                return -1;
            }

            itemIndex -= 1;

            while (itemIndex >= 0 && m_comparerByHash.Compare(m_collection[itemIndex], item) == 0)
            {
                itemIndex--;
            }

            // Steps back onto the first index whose hash matches.
            itemIndex += 1;

            return itemIndex;
        }

        /// <summary>
        /// Returns enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates in the current list order, which is hash order only after sorting or
            // sorted inserts.
            return m_collection.GetEnumerator();
        }

        /// <summary>
        /// Returns enumerator
        /// </summary>
        /// <returns>Enumerator</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Compares two objects by action hash value
        /// </summary>
        internal class ComparerByHash : IComparer<T>
        {
            /// <summary>
            /// Compares two refactor actions by action hash
            /// </summary>
            /// <param name="x">RefactorActionItem to compare</param>
            /// <param name="y">RefactorActionItem to compare</param>
            /// <returns>Comparison value</returns>
            public int Compare(T x, T y)
            {
                // y is compared to x, so larger hash codes come first; 2, 9, 5 sort to 9, 5, 2.
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }
        }
    }
}
