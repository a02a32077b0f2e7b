/*
 * Keeps items of a reference type sorted by their own GetHashCode in descending order, and finds
 * an item by binary-searching to the run of equal hashes and testing each item there with a
 * comparer supplied by the caller. It works like SearchCollection, but on the items themselves
 * rather than on keyed wrappers. Enumerating or copying it yields the items in hash order, not
 * insertion order.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class SortedCollection<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> collection = new List<T>();
        private readonly ComparerByHash comparerByHash = new ComparerByHash();

        internal int Count
        {
            get
            {
                return collection.Count;
            }
        }

        internal void Add(T item)
        {
            // Items with an existing hash are inserted just after the entry the search hit, which
            // keeps each run contiguous.
            int index = collection.BinarySearch(item, comparerByHash);
            if (index >= 0)
                collection.Insert(index + 1, item);
            else
            {
                index = -index - 1;
                collection.Insert(index, item);
            }
        }

        internal void AddRange(IEnumerable<T> range)
        {
            foreach (T item in range)
                this.Add(item);
        }

        internal void Clear()
        {
            collection.Clear();
        }

        internal void Remove(T item)
        {
            int i = this.FindFirstIndex(item);
            if (i >= 0)
            {
                while (i < collection.Count && collection[i].GetHashCode() == item.GetHashCode())
                {
                    // T is constrained to class, so == here is reference equality: only this exact
                    // instance is removed, even if other items with an equal hash would match
                    // under a comparer.
                    if (collection[i] == item)
                    {
                        collection.RemoveAt(i);
                        break;
                    }
                    i++;
                }
            }
        }

        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            if (collection.Count == 0)
                return null;

            // The probe can be any T whose hash equals that of the wanted item; the comparer then
            // decides among the items in that run.
            int i = this.FindFirstIndex(item);
            if (i >= 0)
            {
                while (i < collection.Count && comparerByHash.Compare(collection[i], item) == 0)
                {
                    if (comparer.Equals(collection[i], item))
                        return collection[i];
                    i++;
                }
            }
            return null;
        }

        private int FindFirstIndex(T item)
        {
            int index = collection.BinarySearch(item, comparerByHash);
            // Returns -1 when no item has the hash; otherwise it steps back from wherever
            // BinarySearch landed to the first item of the run.
            if (index < 0)
                return -1;

            index--;
            while (index >= 0 && comparerByHash.Compare(collection[index], item) == 0)
                index--;

            index++;
            return index;
        }

        internal class ComparerByHash : IComparer<T>
        {
            #region IComparer<T> Members

            public int Compare(T x, T y)
            {
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }

            #endregion
        }



        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return collection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void CopyTo(T[] array)
        {
            // The array must be large enough to hold Count items, as List.CopyTo requires.
            collection.CopyTo(array);
        }
        #endregion
    }
}
