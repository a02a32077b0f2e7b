/*
 * A set that wraps a HashSet<T>, raises notifications around each change, and can optionally
 * enumerate its items in insertion order. The inner hash set holds membership. When order is
 * preserved, a dictionary beside it maps each member to a number from a running counter, and
 * enumeration sorts by that number. Add, Remove, AddRange, RemoveRange and Clear take a lock,
 * raise a "before" and an "after" reason through OnListChanged, and keep both stores in step. The
 * ISet operations update the order through SyncOrder instead. A suspend flag drops every
 * notification until ResumeCollectionChangedEvents raises a single one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;

namespace SelsaRen.Comply
{
    [Serializable()]    
    public class HashSetEx<T> : ISerializable, IDeserializationCallback, ISet<T>, INotifyCollectionChanged
    {
        #region Thread safe events

        public event EventHandler<HashSetChangedEventArgs<T>> HashSetChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        #endregion
        
        #region Private fields

        /// <summary>
        /// Holds the actual membership; Contains, Count, CopyTo and the subset tests read only this
        /// set.
        /// </summary>
        private HashSet<T> m_innerHashSet;
        /// <summary>
        /// Null unless preserveOrder was requested. Otherwise it maps each member to its insertion
        /// number, and every change path checks for null before touching it.
        /// </summary>
        private Dictionary<T, int> m_innerList;
        /// <summary>
        /// Running counter, incremented before use, so the first item gets 1 and no number is ever
        /// reused, even after Clear.
        /// </summary>
        private int m_nextOrder;
        /// <summary>
        /// While true, OnListChanged drops notifications instead of queuing them.
        /// </summary>
        private bool m_susspend = false;
        /// <summary>
        /// Only the single-item and range mutators take this lock; the ISet operations and reads do
        /// not.
        /// </summary>
        private object m_sync = new object();

        #endregion

        #region Initialization

        public HashSetEx(IEnumerable<T> other = null, IEqualityComparer<T> comparer = null, bool preserveOrder = false)
        {
            if (comparer != null)
            {
                m_innerHashSet = new HashSet<T>(comparer);
            }
            else
            {
                m_innerHashSet = new HashSet<T>();
            }
            
            if (preserveOrder)
            {
                // The dictionary uses the hash set's comparer so both stores agree on which items
                // are equal. With a case-insensitive comparer, for example, "A" and "a" are one
                // entry in each.
                m_innerList = new Dictionary<T, int>(m_innerHashSet.Comparer);
            }

            if (other != null)
            {
                // Goes through AddRange, so initial items are numbered in the order the sequence
                // yields them.
                AddRange(other);
            }
        }

        #endregion

        #region ISerializable members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {   
            // Serialization is delegated entirely to the inner hash set.
            m_innerHashSet.GetObjectData(info, context);
        }
        #endregion

        #region IDeserializationCallback members

        public void OnDeserialization(object sender)
        {
            m_innerHashSet.OnDeserialization(sender);
        } 

        #endregion

        #region ISet<T> members

        /// <summary>
        /// The ISet operations change the inner hash set and the order dictionary; they raise no events.
        /// </summary>
        public void ExceptWith(IEnumerable<T> other)
        {
            m_innerHashSet.ExceptWith(other);
            // A removal cannot add anything, so only the pruning half of SyncOrder has work to do.
            SyncOrder(Enumerable.Empty<T>());
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            m_innerHashSet.IntersectWith(other);
            SyncOrder(Enumerable.Empty<T>());
        }

        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            return m_innerHashSet.IsProperSubsetOf(other);
        }

        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            return m_innerHashSet.IsProperSupersetOf(other);
        }

        public bool IsSubsetOf(IEnumerable<T> other)
        {
            return m_innerHashSet.IsSubsetOf(other);
        }

        public bool IsSupersetOf(IEnumerable<T> other)
        {
            return m_innerHashSet.IsSupersetOf(other);
        }

        public bool Overlaps(IEnumerable<T> other)
        {
            return m_innerHashSet.Overlaps(other);
        }

        public bool SetEquals(IEnumerable<T> other)
        {
            return m_innerHashSet.SetEquals(other);
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            // Materialized once so the same items feed both the hash set and SyncOrder.
            var items = other.ToList();
            m_innerHashSet.SymmetricExceptWith(items);
            // Example: with {a, b} and other [b, c], the set becomes {a, c}. SyncOrder drops b
            // from the order and numbers c after a.
            SyncOrder(items);
        }

        public void UnionWith(IEnumerable<T> other)
        {
            var items = other.ToList();
            m_innerHashSet.UnionWith(items);
            SyncOrder(items);
        }

        private void SyncOrder(IEnumerable<T> added)
        {
            if (m_innerList == null)
            {
                return;
            }
            // Keys are copied to a list first, because removing from a dictionary while
            // enumerating its keys throws.
            foreach (var key in m_innerList.Keys.Where(k => !m_innerHashSet.Contains(k)).ToList())
            {
                m_innerList.Remove(key);
            }
            foreach (var item in added)
            {
                // Only items that ended up in the set and have no number yet are numbered.
                // Existing members keep their place, and repeats in the sequence are numbered
                // once.
                if (m_innerHashSet.Contains(item) && !m_innerList.ContainsKey(item))
                {
                    m_innerList.Add(item, ++m_nextOrder);
                }
            }
        }

        #endregion        

        #region ICollection<T> members

        public bool Contains(T item)
        {
            return m_innerHashSet.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_innerHashSet.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_innerHashSet.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion

        public void SuspendCollectionChangedEvents()
        {
            m_susspend = true;
        }

        public void ResumeCollectionChangedEvents(HashSetChangedReason reason = HashSetChangedReason.AddedRange, T item = default(T))
        {
            // The flag is cleared before raising so this notification is not itself dropped. With
            // the defaults it reports AddedRange with a single default(T) item, which
            // CollectionChanged turns into a Reset.
            m_susspend = false;
            OnListChanged(reason, item);
        }

        #region IEnumerable<T> members

        public IEnumerator<T> GetEnumerator()
        {
            if (m_innerList != null)
            {
                // Sorting by insertion number yields items oldest first; for example a:1, c:3, b:4
                // enumerates a, c, b.
                return m_innerList.OrderBy(p => p.Value).Select(p => p.Key).GetEnumerator();
            }
            else
            {
                // Without order tracking, the hash set's own order is used.
                return m_innerHashSet.GetEnumerator();
            }            
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Range operations

        public void AddRange(IEnumerable<T> other)
        {
            lock (m_sync)
            {
                // The event receives the sequence as passed, including items already in the set.
                OnListChanged(HashSetChangedReason.AddingRange, other);
                other.Foreach(i => m_innerHashSet.Add(i));
                // Items already numbered keep their number. With a:1 and b:2, adding [b, c, c]
                // gives only c a new number, 3.
                if (m_innerList != null)
                {
                    // Numbers come from a running counter, so they keep increasing after removals.
                    other.Foreach(i => { if (!m_innerList.ContainsKey(i)) m_innerList.Add(i, ++m_nextOrder); });
                }
                
                OnListChanged(HashSetChangedReason.AddedRange, other);
            }
        }

        public bool Add(T item)
        {
            lock (m_sync)
            {
                // Adding and Added are raised even when the item is already present; only the
                // return value tells whether it was inserted.
                OnListChanged(HashSetChangedReason.Adding, item);
                var result = m_innerHashSet.Add(item);
                // An item is numbered only when it was actually inserted, so the dictionary never
                // receives a duplicate key.
                if (result && m_innerList != null)
                {
                    m_innerList.Add(item, ++m_nextOrder);
                }
                
                OnListChanged(HashSetChangedReason.Added, item);
                return result;
            }            
        }
        
        /// <summary>
        /// Same steps as Add, with the result discarded to fit ICollection&lt;T&gt;.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            lock (m_sync)
            {
                OnListChanged(HashSetChangedReason.Adding, item);
                var result = m_innerHashSet.Add(item);
                if (result && m_innerList != null)
                {
                    m_innerList.Add(item, ++m_nextOrder);
                }

                OnListChanged(HashSetChangedReason.Added, item);                
            }
        }

        public void Clear()
        {
            lock (m_sync)
            {
                // The snapshot is taken before clearing so both Clearing and Cleared report the
                // removed items.
                var removedList = m_innerHashSet.ToList();
                OnListChanged(HashSetChangedReason.Clearing, removedList);
                m_innerHashSet.Clear();
                if (m_innerList != null)
                {
                    m_innerList.Clear();
                }
                OnListChanged(HashSetChangedReason.Cleared, removedList);
            }
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            lock (m_sync)
            {
                // Items missing from the set are still reported in both events.
                OnListChanged(HashSetChangedReason.RemovingRange, items);
                foreach (T item in items)
                {
                    // The order entry is removed only when the item was in the set.
                    var result = m_innerHashSet.Remove(item);
                    if (result && m_innerList != null)
                    {
                        m_innerList.Remove(item);
                    }
                }
                
                OnListChanged(HashSetChangedReason.RemovedRange, items);
            }

            
        }

        public bool Remove(T item)
        {
            lock (m_sync)
            {
                // Removing and Removed are raised whether or not the item was present.
                OnListChanged(HashSetChangedReason.Removing, item);
                var result = m_innerHashSet.Remove(item);
                if (result && m_innerList != null)
                {
                    m_innerList.Remove(item);
                }
                OnListChanged(HashSetChangedReason.Removed, item);
                return result;
            }
            
        }
        #endregion

        #region EventStuff

        protected virtual void OnListChanged(HashSetChangedReason reason, T item)
        {
            // Wraps the single item in a one-element list so both overloads share one path.
            OnListChanged(reason, new List<T> {item});
        }

        protected virtual void OnListChanged(HashSetChangedReason reason, IEnumerable<T> items)
        {
            if (m_susspend)
            {
                return;
            }

            if (HashSetChanged != null)
            {
                // Raised for every reason, including the "-ing" ones that come before the change.
                HashSetChanged(this, new HashSetChangedEventArgs<T>(reason, items));
            }
            
            if (CollectionChanged != null)
            {
                // Only completed changes reach CollectionChanged, each reported as Reset with no
                // item details, so listeners must re-read the whole set. Adding, Removing,
                // Clearing and the other pending reasons are skipped.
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

        #endregion

    }

    /// <summary>
    /// Event data for HashSetChanged. Items holds the sequence exactly as passed in, and Item is
    /// its first element, or default(T) when the sequence is empty.
    /// </summary>
    public class HashSetChangedEventArgs<T> : EventArgs
    {        
        public HashSetChangedReason Reason { get; private set; }

        public T Item { get { return Items.FirstOrDefault(); } }

        public IEnumerable<T> Items { get; private set; }

        public HashSetChangedEventArgs(HashSetChangedReason reason, T item)
        {
            Reason = reason;
            Items = new List<T> {item};
        }

        public HashSetChangedEventArgs(HashSetChangedReason reason, IEnumerable<T> items)
        {
            Reason = reason;
            Items = items;
        }
    }

}
