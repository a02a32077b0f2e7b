using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.GrammarParser
{
    /// <summary>
    /// Int-to-int map kept in a sorted array and read by binary search. A missing key reads as
    /// INVALIDKEY (Int32.MinValue), so a stored Int32.MinValue cannot be told apart from a missing
    /// key.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class ObjectMap
    {
        /// <summary>
        /// Capacity starts at 32 and grows by 32 slots at a time. Each growth copies the whole
        /// array, so filling n entries costs about n/32 full copies.
        /// </summary>
        private const int GROWTH = 32;
        internal const Int32 INVALIDKEY = Int32.MinValue;
        private const int MINSIZE = 32;
        private readonly SortedMapProvider m_mapProvider; // Main object store

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public ObjectMap()
        {
            m_mapProvider = new SortedMapProvider(ObjectMap.MINSIZE);
        }

        public Int32 Count
        {
            get
            {
                return m_mapProvider.Count;
            }
        }

        public Int32 this[Int32 key]
        {
            get
            {
                return m_mapProvider[key];
            }
            set
            {
                // Adds the key or overwrites its value. Keys can never be removed.
                m_mapProvider.Add(key, value);
            }
        }

        /// <summary>
        /// Gets the key at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public Int32 GetKey(Int32 index)
        {
            // index is a position in sorted key order, not a key. Positions from Count up to the
            // capacity return a blank entry with key 0; positions past the capacity throw.
            return m_mapProvider.GetEntry(index).Key;
        }

        /// <summary>
        ///     Represents an entry in the object map.
        /// </summary>
        private struct Entry : IEquatable<Entry>
        {
            public Int32 Key { get; set; }
            public Int32 Value { get; set; }

            public static bool operator ==(Entry value1, Entry value2)
            {
                return value1.Equals(value2);
            }

            public static bool operator !=(Entry value1, Entry value2)
            {
                return !value1.Equals(value2);
            }

            /// <summary>
            /// Returns the hash code for this instance.
            /// </summary>
            /// <returns>
            /// A 32-bit signed integer that is the hash code for this instance.
            /// </returns>
            public override int GetHashCode()
            {
                // Equal entries hash alike; swapped key and value pairs collide.
                return this.Key ^ this.Value;
            }

            /// <summary>
            /// Determines whether the specified <see cref="System.Object" /> is equal to the current <see cref="System.Object" />.
            /// </summary>
            /// <param name="obj">The <see cref="System.Object"/> to compare with the current
            /// <see cref="System.Object"/>.</param>
            /// <returns>
            ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to the current
            /// <see cref="System.Object"/>; otherwise, <c>false</c>.
            /// </returns>
            public override bool Equals(object obj)
            {
                if (!(obj is Entry))
                    return false;

                return Equals((Entry) obj);
            }

            /// <summary>
            ///     Indicates whether the current object is equal to another object of the same type.
            /// </summary>
            /// <param name="other">An object to compare with this object.</param>
            /// <returns>
            ///     true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
            /// </returns>
            public bool Equals(Entry other)
            {
                if (this.Key != other.Key)
                {
                    return false;
                }
                if (this.Value != other.Value)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        ///     Sorted object map with binary search retrieval.
        /// </summary>
        private class SortedMapProvider
        {
            /// <summary>
            /// Entries 0 to Count-1 are kept in strictly ascending key order with no duplicates.
            /// Slots beyond Count are unused.
            /// </summary>
            private ObjectMap.Entry[] m_entries;

            /// <summary>
            /// Last add key, because adding works only for sorted keys
            /// </summary>
            private int m_lastKey;

            /// <summary>
            /// Initializes this instance.
            /// </summary>
            /// <param name="capacity">The capacity.</param>
            internal SortedMapProvider(int capacity)
            {
                m_entries = new ObjectMap.Entry[capacity];
            }

            /// <summary>
            /// Gets the number of objects in the map.
            /// </summary>
            /// <value>The number of objects in the map.</value>
            public Int32 Count { get; private set; }

            /// <summary>
            /// Gets the <see cref="System.Int32"/> at the specified key.
            /// </summary>
            internal Int32 this[Int32 key]
            {
                get
                {
                    // The names are reversed: imax is the low end of the search range and imin the
                    // high end.
                    int imax = 0;
                    int imin = Count - 1;
                    // When the map is non-empty, m_lastKey is always its largest key, so any
                    // larger key is known to be absent and skips the search.
                    if (imin >= 0)
                    {
                        // Key can be larger then last add key
                        if (key <= m_lastKey)
                        {
                            // continue searching while [imin,imax] is not empty
                            while (imax != imin)
                            {
                                // calculate the midpoint for roughly equal partition
                                Int32 imid = (imin + imax) >> (1);
                                // The loop narrows to the first entry whose key is >= the sought
                                // key. For keys 2, 5, 9 and a search for 5, the range [0,2] gives
                                // mid 1, 5 <= 5 sets the high end to 1; the range [0,1] gives mid
                                // 0, 5 > 2 sets the low end to 1; the search stops at 1 and finds
                                // 5.
                                if (key <= m_entries[imid].Key)
                                {
                                    // key is in the lower subset
                                    // therefore change the upper index
                                    // to compute a lower midpoint
                                    imin = imid;
                                }
                                else
                                {
                                    // key is in upper subset
                                    // therefore change the lower index
                                    // to compute an upper midpoint
                                    imax = imid + 1;
                                }
                            }

                            // Check key
                            if (key == m_entries[imax].Key)
                            {
                                return m_entries[imax].Value;
                            }
                        }
                    }

                    // The key was not found
                    return ObjectMap.INVALIDKEY;
                }
            }

            /// <summary>
            /// Adds the specified key.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="value">The value.</param>
            internal void Add(Int32 key, Int32 value)
            {
                bool found;
                int keyIndex = FindInsertIndex(key, out found);
                if (found)
                {
                    m_entries[keyIndex].Value = value;
                }
                else
                {
                    // A full array grows by GROWTH slots before the insert.
                    if (Count >= m_entries.Length)
                    {
                        ObjectMap.Entry[] tempMap = new ObjectMap.Entry[m_entries.Length + GROWTH];
                        Array.Copy(m_entries, 0, tempMap, 0, m_entries.Length);
                        m_entries = tempMap;
                    }

                    if (keyIndex < Count)
                    {
                        // Shifts the tail up one slot to open a gap at keyIndex, which keeps the
                        // keys sorted.
                        Array.Copy(m_entries, keyIndex, m_entries, keyIndex + 1, Count - keyIndex);
                    }
                    else // keyIndex is larger then Count, then 'key' is new highest key
                    {
                        // Only an append can raise the largest key, so m_lastKey changes only
                        // here. A first key below zero is also recorded here.
                        m_lastKey = key;
                    }

                    m_entries[keyIndex].Key = key;
                    m_entries[keyIndex].Value = value;
                    Count++;
                }
            }

            internal Entry GetEntry(Int32 index)
            {
                return m_entries[index];
            }

            /// <summary>
            /// Returns the position of the first key &gt;= key, or Count when key is above every
            /// stored key. found reports an exact match. An empty map returns 0.
            /// </summary>
            private Int32 FindInsertIndex(Int32 key, out Boolean found)
            {
                int imax = 0;

                if (Count > 0)
                {
                    if (key <= m_lastKey)
                    {
                        // binary search: 
                        int imin = Count - 1;
                        // continue searching while [imin,imax] is not empty
                        while (imax != imin)
                        {
                            // calculate the midpoint for roughly equal partition
                            Int32 imid = (imin + imax) >> (1);
                            if (key <= m_entries[imid].Key)
                            {
                                // key is in the lower subset
                                // therefore change the upper index
                                // to compute a lower midpoint
                                imin = imid;
                            }
                            else
                            {
                                // key is in upper subset
                                // therefore change the lower index
                                // to compute an upper midpoint
                                imax = imid + 1;
                            }
                        }

                        found = (key == m_entries[imax].Key);
                        return imax;
                    }

                    //key is larger than last key, is guaranteed new
                    //keyIndex will be incremented later by caller
                    found = false;
                    return Count;
                }

                // first key is NOT found in empty array!
                found = false;
                return Count;
            }
        }
    }
}
