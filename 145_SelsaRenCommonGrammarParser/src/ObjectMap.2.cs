namespace SelsaRen.Common.GrammarParser
{
    #region Using Directives

    using System;

    #endregion

    #region Class ObjectMap
    /// <summary>
    /// Represents ObjectMap.
    /// </summary>
    public class ObjectMap
    {
        #region Constants and Fields

        /// <summary>
        /// The INVALIDKEY.
        /// </summary>
        internal const int INVALIDKEY = int.MinValue;

        /// <summary>
        /// The GROWTH
        /// </summary>
        private const int GROWTH = 32;

        /// <summary>
        /// The MINSIZE
        /// </summary>
        private const int MINSIZE = 32;

        /// <summary>
        /// The m_map provider
        /// </summary>
        private readonly SortedMapProvider m_mapProvider;

        #endregion
        #region Ctors

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectMap()
        {
            // Starts with room for 32 entries and grows by 32 at a time.
            m_mapProvider = new SortedMapProvider(GROWTH);
        } 
        #endregion
        #region Properties
        /// <summary>
        /// Gets Count.
        /// </summary>
        public int Count
        {
            get
            {
                return m_mapProvider.Count;
            }
        }

        /// <summary>
        /// Gets or sets item value.
        /// </summary>
        public int this[int key]
        {
            get
            {
                // An absent key returns INVALIDKEY (int.MinValue), so a stored int.MinValue cannot
                // be told apart from a missing key.
                return m_mapProvider[key];
            }

            set
            {
                // Adds the key or overwrites its value. Count grows only for new keys.
                m_mapProvider.Add(key, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Key.</returns>
        public int GetKey(int index)
        {
            // index is a position in key order, not a key. It must be below Count; otherwise this
            // reads an unused zero entry or throws past capacity.
            return m_mapProvider.GetEntry(index).Key;
        }

        #endregion Methods

        #region Nested type: Entry

        /// <summary>
        /// Represents entry.
        /// </summary>
        private struct Entry : IEquatable<Entry>
        {
            private int m_key;
            private int m_value;

            #region Properties

            /// <summary>
            /// Gets or sets Key.
            /// </summary>
            public int Key
            {
                get
                {
                    return m_key;
                }

                set
                {
                    m_key = value;
                }
            }

            /// <summary>
            /// Gets or sets Value.
            /// </summary>
            public int Value
            {
                get
                {
                    return m_value;
                }

                set
                {
                    m_value = value;
                }
            }
            #endregion

            /// <summary>
            /// Determines whether the specified <see cref="Entry" /> has the same members as the current 
            /// <see cref="Entry" />.
            /// </summary>
            /// <param name="value1">The <see cref="Entry" /> to compare to the current <see cref="Entry" />.</param>
            /// <param name="value2"></param>
            /// <returns>
            /// 	<see langword="true" /> if the specified <see cref="object" /> is equal to the current
            /// <see cref="Entry" />; otherwise, <see langword="false" />.
            /// </returns>
            public static bool operator ==(Entry value1, Entry value2)
            {
                return value1.Equals(value2);
            }

            /// <summary>
            /// Determines whether the specified <see cref="Entry" /> has the same members as the current 
            /// <see cref="Entry" />.
            /// </summary>
            /// <param name="value1">The <see cref="Entry" /> to compare to the current <see cref="Entry" />.</param>
            /// <param name="value2"></param>
            /// <returns>
            /// 	<see langword="false" /> if the specified <see cref="Entry" /> is equal to the current
            /// <see cref="Entry" />; otherwise, <see langword="true" />.
            /// </returns>
            public static bool operator !=(Entry value1, Entry value2)
            {
                return !value1.Equals(value2);
            }

            /// <summary>
            /// Serves as a hash function for a particular type, suitable for use in hashing
            /// algorithms and data structures like a hash table.
            /// </summary>
            /// <returns>
            /// A hash code for the current <see cref="T:System.Object"/>.
            /// </returns>
            public override int GetHashCode()
            {
                // XOR hash, so equal entries always hash equal.
                return m_key ^ m_value;
            }

            /// <summary>
            /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
            /// <see cref="T:System.Object"/>.
            /// </summary>
            /// <param name="obj">The <see cref="T:System.Object"/> to compare
            /// with the current <see cref="T:System.Object"/>.</param>
            /// <returns>
            /// <c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current
            /// <see cref="T:System.Object"/>; otherwise, false.
            /// </returns>
            public override bool Equals(object obj)
            {
                if (!(obj is Entry))
                {
                    return false;
                }

                return Equals((Entry)obj);
            }

            /// <summary>
            /// Determines whether the specified <see cref="Entry" /> has the same members as the current 
            /// <see cref="Entry" />.
            /// </summary>
            /// <param name="other">The <see cref="Entry" /> to compare to the current <see cref="Entry" />.</param>
            /// <returns>
            /// 	<see langword="true" /> if the specified <see cref="Entry" /> is equal to the current
            /// <see cref="Entry" />; otherwise, <see langword="false" />.
            /// </returns>
            public bool Equals(Entry other)
            {
                if (m_key != other.m_key)
                {
                    return false;
                }

                return m_value == other.m_value;
            }
        }
        #endregion

        #region Nested type: SortedMapProvider

        /// <summary>
        /// Represents SortedMapProvider.
        /// </summary>
        private class SortedMapProvider
        {
            #region Constants and Fields

            // Structure for holder two values
            private Entry[] m_entries;

            /// <summary>
            /// Count.
            /// </summary>
            private int m_count;

            // Last key
            private int m_lastKey;

            #endregion

            #region Ctors

            /// <summary>
            /// Initializes a new instance of the <see cref="SortedMapProvider"/> class.
            /// </summary>
            internal SortedMapProvider(int capacity)
            {
                // Entries 0 to Count - 1 are sorted ascending by key with no duplicates. Slots
                // after Count are unused.
                m_entries = new Entry[capacity];
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets Count.
            /// </summary>
            public int Count
            {
                get
                {
                    return m_count;
                }
            }

            /// <summary>
            /// Gets item value.
            /// </summary>
            internal int this[int key]
            {
                get
                {
                    int start = 0;

                    // counter is none - no item (counter is > 0) and key is greater than last added key
                    int top = Count - 1;
                    // m_lastKey holds the largest key, so an empty map or a key above it skips the
                    // search.
                    if (top >= 0 && key <= m_lastKey)
                    {
                        // binary search through each row. On this way the search is rapid
                        do
                        {
                            // Finds the lowest position whose key is at least the key sought. For
                            // example, with keys 2, 5, 9 and key 6, middle 1 holds 5 and start
                            // becomes 2. Since 9 is not 6, INVALIDKEY is returned.
                            int middle = (top + start) / 2;
                            if (key <= m_entries[middle].Key)
                            {
                                top = middle;
                            }
                            else
                            {
                                start = middle + 1;
                            }
                        }
                        while (start < top);

                        if (key == m_entries[start].Key)
                        {
                            return m_entries[start].Value;
                        }
                    }

                    return INVALIDKEY;
                }
            }

            #endregion

            /// <summary>
            /// Gets the entry.
            /// </summary>
            /// <param name="index">The index.</param>
            /// <returns>Entry.</returns>
            internal Entry GetEntry(int index)
            {
                return m_entries[index];
            }

            #region Methods

            /// <summary>
            /// Adds a new item, or sets the value of an existing one, keeping the entries sorted by key.
            /// </summary>
            /// <param name="key">Item ID.</param>
            /// <param name="value">Item value.</param>
            internal void Add(int key, int value)
            {
                bool found;

                // find place where the value has to be put 
                int insertIndex = this.FindInsertIndex(key, out found);

                // if the value is found in inner list of items - set this value again
                if (found)
                {
                    // For an existing key the value is replaced, and order and count stay
                    // unchanged.
                    m_entries[insertIndex].Value = value;
                    return;
                }

                // the holder of values is full - grow it
                if (Count >= m_entries.Length)
                {
                    // Grows by 32 slots and keeps the existing entries.
                    Entry[] tempEntries = new Entry[m_entries.Length + GROWTH];
                    Array.Copy(m_entries, 0, tempEntries, 0, m_entries.Length);
                    m_entries = tempEntries;
                }

                // reorganize nodes and put the value to the right position
                if (insertIndex < Count)
                {
                    // Shifts the tail right by one to open a slot; Array.Copy handles the
                    // overlapping ranges.
                    Array.Copy(m_entries, insertIndex, m_entries, insertIndex + 1, Count - insertIndex);
                }
                else
                {
                    // Inserting at the end happens only for a key greater than all others, so it
                    // becomes the new largest key.
                    m_lastKey = key;
                }

                m_entries[insertIndex].Key = key;
                m_entries[insertIndex].Value = value;

                // increase the counter!
                m_count = Count + 1;
            }

            #endregion

            /// <summary>
            /// Finds the index in the map where the key can be inserted.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="found">The found.</param>
            /// <returns>The insert index.</returns>
            private int FindInsertIndex(int key, out bool found)
            {
                // Returns the position where the key is or should go, and found tells which.
                int start = 0;

                // counter is none - no item (counter is > 0) and key is greater than last added key
                if (Count > 0 && key <= m_lastKey)
                {
                    int top = Count - 1;

                    // binary search through each row. On this way the search is rapid
                    do
                    {
                        int middle = (top + start) / 2;
                        if (key <= m_entries[middle].Key)
                        {
                            top = middle;
                        }
                        else
                        {
                            start = middle + 1;
                        }
                    }
                    while (start < top);

                    // start is below Count here, and the key stored there is at least the sought
                    // key, because key <= m_lastKey.
                    found = key == m_entries[start].Key;
                    return start;
                }

                // Empty map, or a key above the largest: append at the end. For example, with keys
                // 2, 5, 9, key 12 returns 3.
                found = false;
                return Count;
            }
        }
        #endregion
    } 
    #endregion
}
