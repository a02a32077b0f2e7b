/*
 * Pools List<IHint> instances for reuse, each marked busy while handed out. GetList returns a free
 * list or makes a new one, and FreeList clears a returned list and marks it free. Both run under a
 * lock on the pool. A list that is never passed back stays busy and is not reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Helpers
{
    public class HintListProvider
    {
        public void FreeList(List<IHint> list)
        {
            if (list == null) { return; }

            lock (m_data)
            {
                // Lists are identified by reference; null, unknown and already free lists are
                // ignored.
                HintDataType item = m_data.FirstOrDefault(el => el.List == list);
                if (item == null) { return; }

                var index = m_data.IndexOf(item);
                if (!item.Busy) { return; }

                item.Busy = false;
                // Clear empties the list but keeps its capacity for the next caller.
                item.List.Clear();

                m_counter++;
                // Every tenth successful release reorders the pool by descending capacity.
                if (m_counter % 10 == 0)
                {
                    m_data.Sort(m_comparer);
                }
            }
        }

        private int m_counter;
        private CapacityComparer m_comparer = new CapacityComparer();

        public List<IHint> GetList(int size = -1)
        {
            lock (m_data)
            {
                var index = -1;
                // Without a size, the free entry nearest the end of the pool is taken.
                if (size == -1)
                {
                    for (var i = m_data.Count - 1; i >= 0; i--)
                    {
                        if (!m_data[i].Busy)
                        {
                            index = i;
                            break;
                        }
                    }
                }
                else
                {
                    var indexDefault = -1;
                    // Each free entry becomes the candidate in turn; the scan stops at the first
                    // free entry whose capacity is below size, otherwise the last free entry
                    // remains the candidate.
                    for (var i = 0; i < m_data.Count; i++)
                    {
                        if (!m_data[i].Busy)
                        {
                            indexDefault = i;
                            if (m_data[i].List.Capacity < size)
                            {
                                break;
                            }
                        }
                    }
                    if (indexDefault != -1)
                    {
                        index = indexDefault;
                    }
                }

                if (index == -1)
                {
                    // New lists get capacity 250 without a size, else exactly size.
                    var list = new List<IHint>(size == -1 ? 250 : size);
                    if (size == -1)
                    {
                        m_data.Add(new HintDataType(list));
                        index = m_data.Count - 1;
                    }
                    else
                    {
                        // Placed before the first entry with a smaller capacity: with capacities
                        // 500 and 300 and size 400, the new list goes in at index 1.
                        var indexNew = 0;
                        for (var i = 0; i < m_data.Count; i++)
                        {
                            indexNew = i;
                            if (m_data[i].List.Capacity < size)
                            {
                                break;
                            }
                        }
                        m_data.Insert(indexNew, new HintDataType(list));
                        index = indexNew;
                    }
                }

                m_data[index].Busy = true;
                return m_data[index].List;
            }
        }
        private List<HintDataType> m_data = new List<HintDataType>();
        private class HintDataType
        {
            public HintDataType(List<IHint> list, bool busy = false)
            {
                List = list;
                Busy = busy;
            }

            public List<IHint> List { get; }
            public bool Busy { get; set; }
        }
        private class CapacityComparer : IComparer<HintDataType>
        {
            public int Compare(HintDataType l1, HintDataType l2)
            {
                // Reversed comparison, so sorting puts the largest capacity first.
                return l2.List.Capacity.CompareTo(l1.List.Capacity);
            }
        }
    }
}
