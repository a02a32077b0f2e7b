/*
 * Fixed-capacity least-recently-used cache where every public call takes one lock. A linked list
 * holds entries from newest at the front to oldest at the back. A sorted dictionary maps each key
 * to its list node, so lookups need no scan. Add evicts the back entry when the list is full.
 * Query hits and repeated Adds move the node to the front. A capacity of zero turns Add and Remove
 * into no-ops, so Query then always misses.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Misc
{
    public class ObjectCache<KeyType, ObjectType>
    {
        /// <summary>
        /// The key is stored beside the value so that eviction from the list tail can also remove
        /// the matching index entry.
        /// </summary>
        private struct CacheEntry
        {
            public KeyType key;
            public ObjectType value;
        }

        readonly uint m_cacheSize;

        readonly object m_monitor = new object();

        long m_addCounter;
        long m_addDuplicateCounter;
        long m_popCounter;
        long m_removeCounter;
        long m_hitCounter;
        long m_missCounter;

        readonly LinkedList<CacheEntry> m_entries = new LinkedList<CacheEntry>();

        readonly SortedDictionary<KeyType, LinkedListNode<CacheEntry>> m_keyIndex = new SortedDictionary<KeyType, LinkedListNode<CacheEntry>>();

        public ObjectCache(uint cacheSize)
        {
            this.m_cacheSize = cacheSize;
        }

        public void Add(KeyType key, ObjectType value)
        {
            lock (m_monitor)
            {
                if (m_cacheSize == 0)
                {
                    return;
                }

                // Example with size 2: Add A, then Add B gives [B, A]; Query A gives [A, B]; Add C
                // evicts B, giving [C, A].
                if (m_entries.Count >= m_cacheSize)
                {
                    RemoveOldestEntry();
                }

                AddEntry(key, value);
            }
        }

        public void Remove(KeyType key)
        {
            lock (m_monitor)
            {
                if (m_cacheSize == 0)
                {
                    return;
                }

                LinkedListNode<CacheEntry> node;
                if (!m_keyIndex.TryGetValue(key, out node))
                {
                    return;
                }
                m_removeCounter++;
                m_entries.Remove(node);
                m_keyIndex.Remove(key);
            }
        }

        public bool Query(KeyType key, out ObjectType value)
        {
            LinkedListNode<CacheEntry> node;

            lock (m_monitor)
            {
                if (!m_keyIndex.TryGetValue(key, out node))
                {
                    m_missCounter++;
                    value = default(ObjectType);
                    return false;
                }
                SetAsNewestEntry(node);
            }

            value = node.Value.value;
            m_hitCounter++;
            return true;
        }

        private void AddEntry(KeyType key, ObjectType value)
        {
            LinkedListNode<CacheEntry> node;
            // A repeated key keeps its stored value and is only moved to the front.
            if (m_keyIndex.TryGetValue(key, out node))
            {
                m_addDuplicateCounter++;
                SetAsNewestEntry(node);
                return;
            }
     
            CacheEntry entry = new CacheEntry();
            entry.key = key;
            entry.value = value;
            node = m_entries.AddFirst(entry);
            m_keyIndex.Add(key, node);
            m_addCounter++;
        }

        private void SetAsNewestEntry(LinkedListNode<CacheEntry> node)
        {
            m_entries.Remove(node);
            // AddFirst with a value creates a new node, so the index has to be pointed at it or
            // later lookups would reach a detached node.
            node = m_entries.AddFirst(node.Value);
            m_keyIndex[node.Value.key] = node;
        }

        private void RemoveOldestEntry()
        {
            // The key is read from the tail node before that node is removed.
            m_keyIndex.Remove(m_entries.Last.Value.key);
            m_entries.RemoveLast();
            m_popCounter++;
        }
    }
}
