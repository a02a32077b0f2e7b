/*
 * Indexes SearchItem entries in one list sorted by their key hash. A lookup binary-searches to the
 * run of entries that share the probe key's hash, then lets a comparer chosen by the caller pick
 * the real match. The comparer passed to Find, FindItem or FindAll must handle keys of the same
 * kind as those stored, and it is offered only the entries inside the matching hash run.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Search
{
    internal class SearchCollection
    {
        private readonly List<SearchItem> collection = new List<SearchItem>();
        /// <summary>
        /// Orders by descending hash, since it compares y to x; equal hashes compare as 0 whatever
        /// the keys are.
        /// </summary>
        private readonly ComparerByHash comparerByHash = new ComparerByHash();

        internal int Count
        {
            get
            {
                return collection.Count;
            }
        }

        internal void Add(SearchItem item)
        {
            // New entries with an existing hash go right after the entry the search hit. This
            // keeps the run contiguous, but not necessarily in insertion order; -index - 1 is the
            // same as ~index.
            int index = collection.BinarySearch(item, comparerByHash);
            if (index >= 0)
                collection.Insert(index + 1, item);
            else
            {
                index = -index - 1;
                collection.Insert(index, item);
            }
        }

        internal void AddRange(IEnumerable<SearchItem> range)
        {
            foreach(SearchItem item in range)
                this.Add(item);
        }

        internal void Clear()
        {
            collection.Clear();
        }

        internal void Remove(SearchItem item)
        {
            int i = this.FindFirstIndex(item);
            if (i >= 0)
            {
                // Walks the hash run from its start and removes only the first entry whose Value
                // equals item.Value by ==; other entries with the same key stay.
                while (i < collection.Count && collection[i].Key.GetHashCode() == item.GetHashCode())
                {
                    if (collection[i].Value == item.Value)
                    {
                        collection.RemoveAt(i);
                        break;
                    }
                    i++;
                }
            }
        }

        internal SearchItem FindItem(object key, IEqualityComparer<SearchItem> comparer)
        {
            if (collection.Count == 0)
                return null;

            SearchItem item = new SearchItem(key, null);
            int i = this.FindFirstIndex(item);
            if (i >= 0)
            {
                // Stored entries are passed to the comparer first and the value-less probe second,
                // and the first match wins.
                while (i < collection.Count && comparerByHash.Compare(collection[i],item) == 0)
                {
                    if (comparer.Equals(collection[i], item))
                        return collection[i];
                    i++;
                }
            }
            return null;
        }

        internal DataObject Find(object key, IEqualityComparer<SearchItem> comparer)
        {
            SearchItem item=FindItem(key,comparer);
            if (item != null)
                return item.Value;
            return null;
        }
        
        internal List<DataObject> FindAll(object key, IEqualityComparer<SearchItem> comparer)
        {
            List<DataObject> res = new List<DataObject>();
            if (collection.Count > 0)
            {
                SearchItem srcItem = new SearchItem(key, null);
                int i = FindFirstIndex(srcItem);
                if (i >= 0)
                {
                    while (i < collection.Count && comparerByHash.Compare(collection[i], srcItem) == 0)
                    {
                        if (comparer.Equals(collection[i], srcItem))
                            res.Add(collection[i].Value);
                        i++;
                    }
                }
            }
            return res;
        }


        private int FindFirstIndex(SearchItem item)
        {
            // BinarySearch may land anywhere inside a run of equal hashes, so the index steps back
            // until the hash changes. Example: with hashes 9, 7, 7, 7, 3 and a probe hashing to 7,
            // the search may hit index 2; stepping back stops at index 0, and the +1 gives 1, the
            // start of the run.
            int index = collection.BinarySearch(item, comparerByHash);
            if (index < 0)
                return -1;

            index--;
            while (index >= 0 && comparerByHash.Compare(collection[index], item) == 0)
                index--;

            index++;
            return index;
        }

        internal class ComparerByHash : IComparer<SearchItem>
        {
            #region IComparer<T> Members

            public int Compare(SearchItem x, SearchItem y)
            {
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }

            #endregion
        }

    }
}
