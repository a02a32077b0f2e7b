using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Sorted collection class
    /// </summary>
    /// <typeparam name="T">Type of the collection element</typeparam>
    internal class SortedCollection<T> where T : class
    {
        /// <summary>
        /// Class is used for comparing two objects
        /// </summary>
        internal class ComparerByHash : IComparer<T>
        {
            /// <summary>
            /// Compare function
            /// </summary>
            /// <param name="x">First object for comparing</param>
            /// <param name="y">Second object for comparing</param>
            /// <returns></returns>
            public int Compare(T x, T y)
            {
                // The arguments are reversed, so the collection is in descending hash order. For
                // example, hashes 5, 9, 2 sort as 9, 5, 2.
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }
        }
        #region variables
        /// <summary>
        /// Collection of all objects
        /// </summary>
        private readonly List<T> collection = new List<T>();

        /// <summary>
        /// Object used for comparing two objects
        /// </summary>
        private readonly ComparerByHash comparerByHash = new ComparerByHash();
        #endregion variables

        #region properties
        /// <summary>
        /// Gets the count of collection items
        /// </summary>
        internal int Count
        {
            get
            {
                return collection.Count;
            }
        }

        #endregion properties
        #region methods
        /// <summary>
        /// Adds the object to the collection
        /// </summary>
        /// <param name="item">Element to add</param>
        internal void Add(T item)
        {
            // Add and AddRange append without ordering. Sort must run before AddWithSort, Remove
            // or the Find methods, because they rely on binary search.
            collection.Add(item);
        }

        /// <summary>
        /// Adds the range of objects to the collection
        /// </summary>
        /// <param name="range">Collection of elements that will be added</param>
        internal void AddRange(IEnumerable<T> range)
        {
            collection.AddRange(range);
        }

        /// <summary>
        /// Sorts the collection
        /// </summary>
        internal void Sort()
        {
            collection.Sort(comparerByHash);
        }

        /// <summary>
        /// Adds the object in the collection
        /// </summary>
        /// <param name="item">Element to add</param>
        internal void AddWithSort(T item)
        {
            int index = collection.BinarySearch(item, comparerByHash);
            if (index >= 0)
            {
                // When the hash is already present, the item goes right after the hit, which keeps
                // it inside the run of equal hashes.
                collection.Insert(index + 1, item);
            }
            else
            {
                // The bitwise complement of a negative result is the insertion point that keeps
                // the order.
                index = ~index;
                collection.Insert(index, item);
            }
        }

        /// <summary>
        /// Adds the collection of elements to currect collection
        /// </summary>
        /// <param name="range">Collection to add</param>
        internal void AddRangeWithSort(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                AddWithSort(item);
            }
        }

        /// <summary>
        /// Clears the items from the collection
        /// </summary>
        internal void Clear()
        {
            collection.Clear();
        }

        /// <summary>
        /// Removes the element from the collection
        /// </summary>
        /// <param name="item">Element to remove</param>
        internal void Remove(T item)
        {
            var index = FindFirstIndex(item);
            if (index >= 0)
            {
                // The loop stays within the run of equal hashes. It removes only the first element
                // that is the same instance, since == on a class-constrained T compares
                // references.
                for (; index < collection.Count &&
                       collection[index].GetHashCode() == item.GetHashCode();
                     ++index)
                {
                    if (collection[index] == item)
                    {
                        collection.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the element in the collection
        /// </summary>
        /// <param name="item">Collection element to find</param>
        /// <param name="comparer">Comparer object</param>
        /// <returns></returns>
        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            // An empty collection returns null without searching.
            if (collection.Count == 0)
            {
                return default(T);
            }
            
            var index = FindFirstIndex(item);
            if (index >= 0)
            {
                for (; index < collection.Count &&
                       comparerByHash.Compare(collection[index], item) == 0;
                     ++index)
                {
                    // The caller's comparer decides the match inside the run. The first equal
                    // element is returned.
                    if (comparer.Equals(collection[index], item))
                    {
                        return collection[index];
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// Finds all elements in the collection
        /// </summary>
        /// <param name="item">Collection element to find</param>
        /// <param name="comparer">Comparer object</param>
        /// <returns></returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            var result = new List<T>();
            var index = FindFirstIndex(item);
            if (index >= 0)
            {
                for (; index < collection.Count &&
                       comparerByHash.Compare(collection[index], item) == 0;
                     ++index)
                {
                    // Every element in the run that the comparer accepts is returned, in list
                    // order.
                    if (comparer.Equals(collection[index], item))
                    {
                        result.Add(collection[index]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Finds all collection elements
        /// </summary>
        /// <param name="item">Collection element to find</param>
        /// <param name="comparer">Comparer object</param>
        /// <param name="compareByHash">Specifies weather to compare by hash or always true</param>
        /// <returns></returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            // Without hash comparison, every element is scanned, so the comparer can match items
            // whose hashes differ.
            if (compareByHash)
            {
                return FindAll(item, comparer);
            }

            var result = new List<T>();
            for (var index = 0; index < collection.Count; ++index)
            {
                if (comparer.Equals(collection[index], item))
                {
                    result.Add(collection[index]);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the first index collection element that satisfies the element
        /// </summary>
        /// <param name="item">Collection element to find</param>
        /// <returns></returns>
        private int FindFirstIndex(T item)
        {
            // BinarySearch can land anywhere in a run of equal hashes. A miss returns -1.
            var index = collection.BinarySearch(item, comparerByHash);
            if (index < 0)
            {
                return -1;
            }
            // Walks left to the first element of the run. For example, with a run at indexes 3..6
            // and a hit at 5, this returns 3.
            --index;
            for (; index >= 0 &&
                   comparerByHash.Compare(collection[index], item) == 0; --index)
            {
            }
            index++;
            return index;
        }
        #endregion methods
    }
}
