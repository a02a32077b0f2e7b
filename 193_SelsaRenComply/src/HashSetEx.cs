/*
 * A set wrapper that adds change notifications and, optionally, insertion-ordered enumeration
 * around an inner HashSet<T>. Membership lives in the inner set. When order is preserved, a
 * dictionary maps each member to a rising sequence number, and every mutating method updates both
 * so their keys stay the same. Add, Remove, Clear, AddRange and RemoveRange run under one lock and
 * report through OnListChanged before and after the change. OnListChanged passes every reason to
 * HashSetChanged and sends CollectionChanged a Reset for completed changes only. While suspended,
 * all notifications are dropped until the resume call raises a single one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace SelsaRen.Comply
{
    [Serializable]
    public class HashSetEx<T> : ISerializable, IDeserializationCallback, ISet<T>, IEnumerable<T>, System.Collections.IEnumerable, INotifyCollectionChanged
    {
        // Boolean field that holds the suspend/resume state.
        bool m_susspend = false;

        /// <summary>
        /// Raised with an "-ing" reason before a locked change and a "-ed" reason after it; the
        /// NonSerialized attribute keeps subscribers out of the serialized field data.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<HashSetChangedEventArgs<T>> HashSetChanged;

        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Answers every membership query, Count and CopyTo, whether or not order is preserved.
        /// </summary>
        HashSet<T> m_innerHashSet;

        /// <summary>
        /// Maps each member to its insertion number; null unless preserveOrder was passed, and in
        /// that case its keys must match the inner set exactly.
        /// </summary>
        Dictionary<T, int> m_innerList;
        /// <summary>
        /// Only grows and is never reset, even by Clear, so numbers are not reused: add a (1), b
        /// (2), remove a, add a (3) and enumeration yields b then a.
        /// </summary>
        int m_nextOrder;
        
        /// <summary>
        /// Shared lock for the single-item and range mutators and Clear; the ISet operations and
        /// the readers do not take it.
        /// </summary>
        object m_sync = new object();

        /// <summary>
        /// The XML serializer reads a set through a constructor without parameters.
        /// </summary>
        public HashSetEx() : this(null)
        {
        }

        /// <summary>
        /// The order dictionary is built with the inner set's comparer so both agree on which items
        /// are equal. Initial items go through AddRange, so they are numbered in the order given;
        /// no event handlers can be attached at this point.
        /// </summary>
        public HashSetEx(IEnumerable<T> other = null, IEqualityComparer<T> comparer = null, bool preserveOrder = false)
        {
            if (comparer != null)
                m_innerHashSet = new HashSet<T>(comparer);
            else
                m_innerHashSet = new HashSet<T>();

            if (preserveOrder)
                m_innerList = new Dictionary<T, int>(m_innerHashSet.Comparer);

            if (other != null)
            {
                AddRange(other);
            }
        }


        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.m_innerHashSet.GetObjectData(info, context);
        }

        public void OnDeserialization(object sender)
        {
            this.m_innerHashSet.OnDeserialization(sender);
        }


        /// <summary>
        /// The ISet operations below change the inner set and the order dictionary. They take no
        /// lock and raise no events.
        /// </summary>
        public void ExceptWith(IEnumerable<T> other)
        {
            this.m_innerHashSet.ExceptWith(other);
            // ExceptWith can only remove items, so SyncOrder is given nothing to add and just
            // drops keys that left the set.
            SyncOrder(Enumerable.Empty<T>());
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            this.m_innerHashSet.IntersectWith(other);
            // Intersection also only removes, so the same prune-only sync applies.
            SyncOrder(Enumerable.Empty<T>());
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return this.m_innerHashSet.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return this.m_innerHashSet.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            return this.m_innerHashSet.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return this.m_innerHashSet.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return this.m_innerHashSet.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return this.m_innerHashSet.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            // Materialised once so a lazy sequence is not enumerated twice, by the set and then by
            // SyncOrder, with possibly different results.
            var items = other.ToList();
            this.m_innerHashSet.SymmetricExceptWith(items);
            // Items that were already present were removed and get dropped; new ones get numbers
            // in the order of other. Example: {a, b} with [b, c] gives {a, c}; b is dropped and c
            // takes the next number.
            SyncOrder(items);
        }

        public void UnionWith(IEnumerable<T> other)
        {
            var items = other.ToList();
            this.m_innerHashSet.UnionWith(items);
            SyncOrder(items);
        }

        /// <summary>
        /// Rebuilds the order dictionary after a bulk ISet change by pruning keys the set no longer
        /// holds, then numbering candidates that are now members but have no number yet.
        /// </summary>
        void SyncOrder(IEnumerable<T> added)
        {
            if (m_innerList == null)
                return;

            // The ToList snapshot is needed because removing keys while enumerating Keys would
            // throw.
            foreach (var key in m_innerList.Keys.Where(k => !this.m_innerHashSet.Contains(k)).ToList())
                m_innerList.Remove(key);

            foreach (var item in added)
            {
                // The ContainsKey check gives a duplicate in the candidates a single number, and
                // existing members keep their old position.
                if (this.m_innerHashSet.Contains(item) && !m_innerList.ContainsKey(item))
                    m_innerList.Add(item, ++m_nextOrder);
            }
        }

         
        public bool Contains(T item)
        {
            return this.m_innerHashSet.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.m_innerHashSet.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.m_innerHashSet.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Takes effect in the private OnListChanged, so "-ing" and "-ed" notifications are both
        /// dropped, as are those of the ISet-free locked methods.
        /// </summary>
        public void SuspendCollectionChangedEvents()
        {
            this.m_susspend = true;
        }

        /// <summary>
        /// Clears the flag before raising, otherwise the event would itself be dropped. With the
        /// defaults the handlers get AddedRange with one default item and CollectionChanged gets a
        /// Reset; an "-ing" reason reaches HashSetChanged only.
        /// </summary>
        public void ResumeCollectionChangedEvents(HashSetChangedReason reason = HashSetChangedReason.AddedRange, T item = default(T))
        {
            this.m_susspend = false;
            OnListChanged(reason, item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // OrderBy reads the whole dictionary when enumeration starts and sorts by insertion
            // number, so later changes do not affect a running enumeration.
            if (m_innerList != null)
                return m_innerList.OrderBy(p => p.Value).Select(p => p.Key).GetEnumerator();

            // Without order tracking, the inner HashSet enumerator is returned, which throws if
            // the set changes during enumeration.
            return this.m_innerHashSet.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// The Foreach helper copies other on each call, so other is read up to three times; the
        /// AddedRange event carries every given item, including ones that were already members.
        /// </summary>
        public void AddRange(IEnumerable<T> other)
        {
            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.AddingRange, default(T));

                other.Foreach(i => m_innerHashSet.Add(i));

                // Numbers follow the order of other; items already numbered and repeats within
                // other keep their first number.
                if (m_innerList != null)
                    other.Foreach(i =>
                    {
                        if (!m_innerList.ContainsKey(i))
                            m_innerList.Add(i, ++m_nextOrder);
                    });

                OnListChanged(new HashSetChangedEventArgs<T>(HashSetChangedReason.AddedRange, other.ToList()));
            }
        }
                
        /// <summary>
        /// Adding and Added are raised even when the item is already present, in which case false
        /// is returned and nothing changes.
        /// </summary>
        public bool Add(T item)
        {
            bool result;

            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.Adding, item);

                result = this.m_innerHashSet.Add(item);
                // Numbering only on a true result keeps a repeated add from moving the item to the
                // end.
                if (result && m_innerList != null)
                    m_innerList.Add(item, ++m_nextOrder);

                OnListChanged(HashSetChangedReason.Added, item);
            }

            return result;
        }

        /// <summary>
        /// Same steps as the public Add for callers using ICollection&lt;T&gt;, with the result
        /// discarded.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.Adding, item);

                var result = this.m_innerHashSet.Add(item);
                if (result && m_innerList != null)
                    m_innerList.Add(item, ++m_nextOrder);

                OnListChanged(HashSetChangedReason.Added, item);
            }
        }

        /// <summary>
        /// Both containers are emptied under the lock; the sequence counter keeps running, so new
        /// items still sort after any earlier numbers.
        /// </summary>
        public void Clear()
        {
            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.Clearing, default(T));

                this.m_innerHashSet.Clear();
                if (m_innerList != null)
                    m_innerList.Clear();

                OnListChanged(HashSetChangedReason.Cleared, default(T));
            }
        }

        /// <summary>
        /// Items not in the set are skipped; RemovedRange reports no items, only a default value.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.RemovingRange, default(T));

                foreach (var item in items)
                {
                    var result = this.m_innerHashSet.Remove(item);
                    if (result && m_innerList != null)
                        m_innerList.Remove(item);
                }

                OnListChanged(HashSetChangedReason.RemovedRange, default(T));
            }
        }

        public bool Remove(T item)
        {
            bool result;

            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.Removing, item);
                // The order entry is removed only when the set actually held the item, keeping the
                // two containers in step.
                result = this.m_innerHashSet.Remove(item);

                if (result && m_innerList != null)
                    m_innerList.Remove(item);

                OnListChanged(HashSetChangedReason.Removed, item);
            }

            return result;
        }


        /// <summary>
        /// The virtual single-item entry point; an override sees every notification except
        /// AddedRange, which AddRange sends straight to the private overload.
        /// </summary>
        protected virtual void OnListChanged(HashSetChangedReason reason, T item)
        {
            OnListChanged(new HashSetChangedEventArgs<T>(reason, item));
        }

        private void OnListChanged(HashSetChangedEventArgs<T> e)
        {
            HashSetChangedReason reason = e.Reason;
            // While suspended nothing is raised at all; the events are lost rather than queued.
            if (m_susspend)
                return;

            if (HashSetChanged != null)
                HashSetChanged(this, e);

            if (CollectionChanged != null)
            {
                // Only completed changes reach CollectionChanged, and always as Reset, since no
                // items or indexes are reported; the "-ing" reasons fall through.
                switch (reason)
                {
                    case HashSetChangedReason.Added:
                    case HashSetChangedReason.AddedRange:
                    case HashSetChangedReason.Cleared:
                    case HashSetChangedReason.Removed:
                    case HashSetChangedReason.RemovedRange:
                        CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        break;
                }
            }
        }
    }

    public class HashSetChangedEventArgs<T> : EventArgs
    {
        public HashSetChangedReason Reason { get; private set; }
        public T Item { get; private set; }

        /// <summary>
        /// The items a range change added; the one item otherwise.
        /// </summary>
        public IEnumerable<T> Items { get; private set; }

        /// <summary>
        /// Items is a one-element list even when item is the default value, as for Clear and range
        /// events.
        /// </summary>
        public HashSetChangedEventArgs(HashSetChangedReason reason, T item)
        {
            this.Reason = reason;
            this.Item = item;
            this.Items = new List<T> { item };
        }

        /// <summary>
        /// Items keeps the given sequence as is; Item is its first element, or the default when it
        /// is empty.
        /// </summary>
        public HashSetChangedEventArgs(HashSetChangedReason reason, IEnumerable<T> items)
        {
            this.Reason = reason;
            this.Item = items.FirstOrDefault();
            this.Items = items;
        }
    }
}
