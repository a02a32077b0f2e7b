/*
 * Keeps items in an ArrayList ordered by the hash code that the supplied IEqualityComparer<T>
 * gives them, so lookups can binary-search by hash and then confirm by content with the same
 * comparer. Add inserts at the position BinarySearch reports, and IndexOf, Contains and Remove
 * locate an item through its run of equal hashes. Positional insertion is refused, so it cannot
 * break the order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// De facto, SortedSet. Actually the supplied comparer may compare objects by their content. Hash code is used to sorted index.
    /// </summary>
    internal class SortedArray<T> : IList<T> where T : class
    {
        private readonly ArrayList data = new ArrayList();

        #region ComparerByContent

        private class ComparerByHash : IComparer
        {
            private readonly IEqualityComparer<T> equalityComparer;

            public ComparerByHash(IEqualityComparer<T> equalityComparer)
            {
                this.equalityComparer = equalityComparer;
            }

            public int Compare(object x, object y)
            {
                int x1 = equalityComparer.GetHashCode(x as T);
                int y1 = equalityComparer.GetHashCode(y as T);
                return x1.CompareTo(y1);
            }
        }
        
        #endregion

        private readonly IComparer comparer;
        private readonly IEqualityComparer<T> equalityComparer;

        public SortedArray(IEqualityComparer<T> equalityComparer)
        {
            this.equalityComparer = equalityComparer;
            this.comparer = new ComparerByHash(equalityComparer);
        }

        #region IList<T> Members

        public void Add(T item)
        {
            // When no equal hash exists, BinarySearch returns the complement of the insertion
            // point: with hashes [3, 7, 9] and a new hash 8 it returns -3, and -(-3) - 1 = 2 gives
            // [3, 7, 8, 9]. An equal hash inserts at the found slot with no content check, so Add
            // does not reject an item the comparer deems equal.
            int index = data.BinarySearch(item, comparer);
            if (index < 0)
            {
                index = -index - 1;
            }
            data.Insert(index, item);
        }

        public void Clear()
        {
            data.Clear();
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            data.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return data.Count; }
        }

        public bool IsReadOnly
        {
            get { return data.IsReadOnly; }
        }

        public bool Remove(T item)
        {
            var index = IndexOf(item);
            if(index >= 0)
                data.RemoveAt(index);
            return index >= 0;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable<T>) this).GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return data.Cast<T>().GetEnumerator();
        }

        public int IndexOf(T item)
        {
            var index = data.BinarySearch(item, comparer);
            if (index >= 0)
            {
                int firstIndex = index;
                // BinarySearch may hit the middle of a run of equal hashes, so the scan starts
                // from the run's left end and stops at the first later entry with a different
                // hash.
                index = GetLeftBound(item, index);
                for (; index < data.Count; ++index)
                {
                    if (index > firstIndex && comparer.Compare(item, data[index]) != 0)
                        break;
                    if (equalityComparer.Equals(item, (T)data[index]))
                        return index;
                }
            }

            return -1;
        }

        #endregion

        #region IList<T> Members


        /// <summary>
        /// Inserting at a caller-chosen index could break the hash order that every search depends
        /// on, so it is not supported.
        /// </summary>
        public void Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        public T this[int index]
        {
            get
            {
                return (T)data[index];
            }
            set
            {
                // The setter replaces the entry without re-sorting, so the new value must belong
                // at the same hash position for searches to keep working.
                data[index] = value;
            }
        }

        public void RemoveAt(int index)
        {
            data.RemoveAt(index);
        }

        #endregion

        private int GetLeftBound(T item, int index)
        {
            for (; index > 0; --index)
            {
                if (comparer.Compare(item, data[index - 1]) != 0)
                    break;
            }
            return index;
        }
    }
}
