/*
 * Pools reusable hint lists: GetList marks a free entry busy, or creates one, and returns its
 * list, and FreeList clears that list and marks it free again. Both methods lock m_data, so
 * searches, inserts and flag changes happen one caller at a time. Every tenth release re-sorts the
 * pool from largest to smallest capacity, which the size-based search and insert in GetList scan
 * through.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Helpers
{
    public class HintListProvider
    {
        private class HintDataType
        {
            public HintDataType(List<IHint> list, bool busy)
            {
                List = list;
                Busy = busy;
            }
            public List<IHint> List { get; set; }
            public bool Busy { get; set; }
        }

        private class CapacityComparer : IComparer<HintDataType>
        {
            public int Compare(HintDataType l1, HintDataType l2)
            {
                // The arguments are swapped so that sorting puts larger capacities first; for
                // example, capacities 100, 500 and 250 become 500, 250 and 100.
                return l2.List.Capacity.CompareTo(l1.List.Capacity);
            }
        }

        CapacityComparer m_comparer = new CapacityComparer();
        private List<HintDataType> m_data = new List<HintDataType>();
        private int m_counter;

        public List<IHint> GetList(int size = -1)
        {
            lock (m_data)
            {
                int pos = -1;
                if (size == -1)
                {
                    for (int i = m_data.Count - 1; i >= 0; i--)
                    {
                        if (!m_data[i].Busy)
                        {
                            pos = i;
                            break;
                        }
                    }
                }
                else
                {
                    // This ends at the first free entry whose capacity is below size, or at the
                    // last free entry when all are large enough, so any free entry is reused
                    // before a new list is made.
                    int correctPos = -1;
                    for (int i = 0; i < m_data.Count; i++)
                    {
                        if (!m_data[i].Busy)
                        {
                            correctPos = i;

                            if (m_data[i].List.Capacity >= size)
                                continue;

                            break;
                        }
                    }

                    if (correctPos != -1)
                    {
                        pos = correctPos;
                    }
                }

                if (pos == -1)
                {
                    List<IHint> list = new List<IHint>(size == -1 ? 250 : size);
                    if (size == -1)
                    {
                        m_data.Add(new HintDataType(list, false));
                        pos = m_data.Count - 1;
                    }
                    else
                    {
                        // The new list goes before the first entry smaller than size; for example,
                        // capacities 500 and 300 with size 400 give position 1 and the order 500,
                        // 400, 300, and an empty pool gives position 0.
                        int insertPos = 0;
                        for (int i = 0; i < m_data.Count; i++)
                        {
                            insertPos = i;
                            if (m_data[i].List.Capacity < size)
                                break;
                        }

                        m_data.Insert(insertPos, new HintDataType(list, false));
                        pos = insertPos;
                    }
                }

                m_data[pos].Busy = true;

                return m_data[pos].List;
            }
        }

        public void FreeList(List<IHint> list)
        {
            if (list == null)
                return;

            lock (m_data)
            {
                // The list is matched by reference, so only lists handed out by this pool are
                // released, and unknown or already free lists are ignored.
                HintDataType type = m_data.FirstOrDefault(el => el.List == list);
                if (type == null)
                    return;

                if (!type.Busy)
                    return;

                type.Busy = false;
                // Clear empties the list but keeps its capacity.
                type.List.Clear();

                m_counter++;

                if (m_counter % 10 == 0)
                    m_data.Sort(m_comparer);
            }
        }
    }
}
