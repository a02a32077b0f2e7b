using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Sorted collection class
    /// </summary>
    internal class SortedArray<T> : IList<T> where T : class
    {
        /// <summary>
        /// Collection that contains all the objects
        /// </summary>
        private readonly ArrayList data = new ArrayList();

        /// <summary>
        /// Object for comparing objects in the Array
        /// </summary>
        private readonly IComparer comparer;

        /// <summary>
        /// Stores the object comparer
        /// </summary>
        private readonly IEqualityComparer<T> equalityComparer;

        /// <summary>
        /// Class used for comparing two objects
        /// </summary>
        private class ComparerByHash : IComparer
        {
            /// <summary>
            /// Stores the object comparer object
            /// </summary>
            private readonly IEqualityComparer<T> equalityComparer;

            /// <summary>
            /// Object class constructor
            /// </summary>
            /// <param name="equalityComparer">The object comparer object</param>
            public ComparerByHash(IEqualityComparer<T> equalityComparer)
            {
                this.equalityComparer = equalityComparer;
            }

            /// <summary>
            /// Compare function used in the IComparer interface
            /// </summary>
            /// <param name="x">First object to be compared</param>
            /// <param name="y">Second object to be compared</param>
            /// <returns></returns>
            public int Compare(object x, object y)
            {
                // Items are ordered only by the equality comparer's hash code, not by value. Items
                // with equal hashes form one contiguous run.
                int xHashCode = equalityComparer.GetHashCode(x as T);
                int yHashCode = equalityComparer.GetHashCode(y as T);
                return xHashCode.CompareTo(yHashCode);
            }
        }

        /// <summary>
        /// Object class constructor
        /// </summary>
        /// <param name="equalityComparer">Object comparer object</param>
        public SortedArray(IEqualityComparer<T> equalityComparer)
        {
            this.equalityComparer = equalityComparer;
            comparer = new ComparerByHash(equalityComparer);
        }

        /// <summary>
        /// Gets the left boundary element index which satisfies the item
        /// </summary>
        /// <param name="item">Element to search for</param>
        /// <param name="index">Element index in the Array</param>
        /// <returns></returns>
        private int GetLeftBound(T item, int index)
        {
            // BinarySearch may land anywhere inside a run of equal hashes, so this walks back to
            // the first element of that run.
            for (; index > 0; --index)
            {
                if (comparer.Compare(item, data[index - 1]) != 0)
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Gets the index of the element in the array 
        /// </summary>
        /// <param name="item">Element to search for</param>
        /// <returns></returns>
        public int IndexOf(T item)
        {
            // The search matches on hash only. A hit just means some element shares the hash.
            int index = data.BinarySearch(item, comparer);
            if (index >= 0)
            {
                var start = index;
                index = GetLeftBound(item, index);
                for (; index < data.Count; ++index)
                {
                    // Elements from the left bound up to start share the hash. Past start, the
                    // first element with a different hash ends the run.
                    if (index > start && comparer.Compare(item, data[index]) != 0)
                    {
                        break;
                    }
                    // Within the run, the equality comparer picks the actual match. The first
                    // equal element wins.
                    if (equalityComparer.Equals(item, (T)data[index]))
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Inserting at a position is not supported by a sorted array
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, T item)
        {
            // Inserting at a caller-chosen index would break the hash order that the binary search
            // relies on.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Removes the element from array
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            data.RemoveAt(index);
        }

        public T this[int index]
        {
            get { return (T)data[index]; }
            // The setter does not re-sort. A replacement must have the same hash as the element it
            // replaces, or later searches can miss items.
            set { data[index] = value; }
        }

        /// <summary>
        /// Adds the element to array
        /// </summary>
        /// <param name="item">Object to add</param>
        public void Add(T item)
        {
            // When the hash is already present, the item is inserted at the hit index inside that
            // run. The order within a run is therefore not defined.
            int index = data.BinarySearch(item, comparer);
            if (index < 0)
            {
                // This turns BinarySearch's complement into the insertion point. For example, -3
                // becomes 2.
                index = -index - 1;
            }
            data.Insert(index, item);
        }

        /// <summary>
        /// Clears objects from the array
        /// </summary>
        public void Clear()
        {
            data.Clear();
        }

        /// <summary>
        /// Specifies whether the element exists in array
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// Copys objects
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            data.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes object from array
        /// </summary>
        /// <param name="item">Object to remove</param>
        /// <returns></returns>
        public bool Remove(T item)
        {
            var index = IndexOf(item);
            if (index >= 0)
            {
                data.RemoveAt(index);
            }
            return index >= 0;
        }

        /// <summary>
        /// Gets the count of objects
        /// </summary>
        public int Count
        {
            get { return data.Count; }
        }

        /// <summary>
        /// Gets flag weather the list is readonly
        /// </summary>
        public bool IsReadOnly
        {
            // data is a plain ArrayList, so this reports false.
            get { return data.IsReadOnly; }
        }
        
        /// <summary>
        /// Gets the objects Enumerator
        /// </summary>
        /// <returns></returns>
        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            // Elements are only added as T, so the cast does not fail.
            return data.Cast<T>().GetEnumerator();
        }
        
        /// <summary>
        /// Gets the instance of the object Enumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }
        
    }
}
