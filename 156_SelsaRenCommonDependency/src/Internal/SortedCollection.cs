using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Type must implement GetHashCode method.
    /// Collection sorting by item hash code. When you need item, you can take collection and call FindAll method.
    /// </summary>
    internal class SortedCollection<T> where T : class
    {
        /// <summary>
        /// Once sorted, items are in descending hash order. Add and AddRange append without
        /// ordering, so Sort must run before any lookup or Remove that uses binary search.
        /// </summary>
        private readonly List<T> collection = new List<T>();
        private readonly ComparerByHash comparerByHash = new ComparerByHash();

        /// <summary>
        /// Hash based comparer
        /// </summary>
        internal class ComparerByHash : IComparer<T>
        {
            public int Compare(T x, T y)
            {
                // The arguments are swapped, which gives descending order by hash.
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }
        }

        /// <summary>
        /// Total item count.
        /// </summary>
        internal int Count
        {
            get { return this.collection.Count; }
        }

        /// <summary>
        /// Add item. Do not sort collection.
        /// </summary>
        internal void Add(T item)
        {
            this.collection.Add(item);
        }

        internal void AddRange(IEnumerable<T> item)
        {
            this.collection.AddRange(item);
        }

        internal void AddRangeWithSort(IEnumerable<T> range)
        {
            foreach (T item in range)
            {
                this.AddWithSort(item);
            }
        }

        /// <summary>
        /// Add item to collection with keeping it sorted.
        /// </summary>
        internal void AddWithSort(T item)
        {
            // On a hit the item goes after the matched one. On a miss the complement of
            // BinarySearch gives the insertion point, so -3 becomes 2.
            int index = collection.BinarySearch(item, comparerByHash);
            if (index < 0)
            {
                index = -(index + 1);
            }
            else
            {
                ++index;
            }
            collection.Insert(index, item);
        }

        /// <summary>
        /// Make the collection empty.
        /// </summary>
        internal void Clear()
        {
            collection.Clear();
        }

        /// <summary>
        /// To find item by hash code. After that may search by predicate. 
        /// </summary>
        /// <returns>Search result.</returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            List<T> result = new List<T>();

            // Only the run of equal hashes is scanned, so the comparer's Equals must agree with
            // GetHashCode or matches are missed.
            int firstIndex = FindFirstIndex(item);
            if (firstIndex >= 0)
            {
                for (; firstIndex < collection.Count; ++firstIndex)
                {
                    if (comparerByHash.Compare(collection[firstIndex], item) != 0)
                        break;
                    if (comparer.Equals(collection[firstIndex], item))
                    {
                        result.Add(collection[firstIndex]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// To find item by hash code. After that may search by predicate.
        /// </summary>
        /// <returns>Search result.</returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            // Without hash comparison every item is tested in turn. This works for comparers whose
            // Equals ignores the hash and for unsorted contents.
            if (compareByHash)
            {
                return FindAll(item, comparer);
            }

            //Compare by its content
            List<T> result = new List<T>();

            for (int i = 0; i < collection.Count; ++i)
            {
                if (comparer.Equals(collection[i], item))
                {
                    result.Add(collection[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// To find item by hash code.
        /// </summary>
        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            if (collection.Count == 0) return null;

            int firstIndex = FindFirstIndex(item);

            if (firstIndex >= 0)
            {
                for (; firstIndex < collection.Count; ++firstIndex)
                {
                    if (comparerByHash.Compare(collection[firstIndex], item) != 0)
                        break;

                    if (comparer.Equals(collection[firstIndex], item))
                    {
                        return collection[firstIndex];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Remove item from dependency collection.
        /// </summary>
        internal void Remove(T item)
        {
            int firstIndex = FindFirstIndex(item);
            if(firstIndex >= 0)
            {
                for (; firstIndex < collection.Count; ++firstIndex )
                {
                    if (collection[firstIndex].GetHashCode() != item.GetHashCode())
                        break;
                    // Only the same instance is removed, and only its first occurrence. Equal but
                    // distinct items stay.
                    if (ReferenceEquals(collection[firstIndex],item))
                    {
                        collection.RemoveAt(firstIndex);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sort collection by type's item hash code.
        /// </summary>
        internal void Sort()
        {
            collection.Sort(comparerByHash);
        }

        /// <summary>
        /// Find index of first item that has same hash code.
        /// </summary>
        /// <param name="item"> item for find</param>
        /// <returns>index if item exist, -1 if doesn't.</returns>
        private int FindFirstIndex(T item)
        {
            // Walks left from whatever match BinarySearch found to the first item of the
            // equal-hash run. A run at indexes 4 to 7 with a hit at 6 returns 4.
            int index = collection.BinarySearch(item, comparerByHash);
            //Not present in dependencies
            if (index < 0)
                return - 1;
            //To find first index of item with same hash.
            for (--index; index >= 0; --index)
            {
                if (comparerByHash.Compare(collection[index], item) != 0)
                    break;
            }
            ++index;
            return index;
        }
    }
}
