/*
 * Holds every check item in a sorted list, plus two sorted work queues: items to check and items
 * dropped. Edits go through UpdateLocation. Items whose start or end falls in the updated region
 * move to the delete queue, and items whose UpdatePosition reports a change join the update queue.
 * A consumer then calls GetAction repeatedly until it returns None, receiving deletions before
 * updates. All three lists rely on CheckItem.CompareTo for their order, so BinarySearch and
 * AddItem work only while the lists stay sorted.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    using System.Collections;
    using System.Collections.Generic;
    using Enum;

    class CheckItemCollection : IEnumerable<CheckItem>
    {
        private readonly List<CheckItem> m_items = new List<CheckItem>();
        private readonly List<CheckItem> m_itemsForDelete = new List<CheckItem>();
        private readonly List<CheckItem> m_itemsForUpdate = new List<CheckItem>();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<CheckItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        /// <summary>
        /// A new item goes straight into the update queue, so its first check is scheduled. Adding
        /// an item that is already present does nothing.
        /// </summary>
        internal void Add(CheckItem item)
        {
            AddItem(m_items, item);
            AddItem(m_itemsForUpdate, item);
        }

        /// <summary>
        /// Re-queues an item only if it is still in the main list, so an item removed by an edit is
        /// not handed out for checking again.
        /// </summary>
        internal void BringBackUpdateAction(CheckItem item)
        {
            if (m_items.BinarySearch(item) >= 0)
            {
                AddItem(m_itemsForUpdate, item);
            }
        }

        internal void Clear()
        {
            m_items.Clear();
            m_itemsForUpdate.Clear();
            m_itemsForDelete.Clear();
        }

        /// <summary>
        /// Pops the front entry, which is the lowest-located one. Pending deletions come first as
        /// Remove, then pending checks as Add. When both queues are empty the result is None with a
        /// null item.
        /// </summary>
        internal KeyValuePair<OperationTypes, CheckItem> GetAction()
        {
            if (m_itemsForDelete.Count > 0)
            {
                var res = new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.Remove, m_itemsForDelete[0]);
                m_itemsForDelete.RemoveAt(0);

                return res;
            }

            if (m_itemsForUpdate.Count > 0)
            {
                var res = new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.Add, m_itemsForUpdate[0]);
                m_itemsForUpdate.RemoveAt(0);

                return res;
            }

            return new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.None, null);
        }

        /// <summary>
        /// Only Add and Remove edits are handled, and any other type reports no change. The result
        /// is true when any item was removed or queued.
        /// </summary>
        internal bool UpdateLocation(TextRange range, Location beginUpdate, Location endUpdate)
        {
            switch (range.OperationType)
            {
                case OperationTypes.Add:
                    return ProcessInsertText(range, beginUpdate, endUpdate);
                case OperationTypes.Remove:
                    return ProcessDeleteText(range, beginUpdate, endUpdate);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Keeps a list sorted and free of duplicates. A miss returns the complement of the
        /// insertion point: with [a, c] and b absent, BinarySearch gives ~1 = -2, and ~(-2) = 1
        /// puts b between a and c. A hit leaves the list unchanged.
        /// </summary>
        private static void AddItem(List<CheckItem> items, CheckItem item)
        {
            int index = items.BinarySearch(item);

            if (index < 0)
            {
                index = ~index;
                items.Insert(index, item);
            }
        }

        /// <summary>
        /// For removals, the region test uses the item's locations before UpdatePosition shifts
        /// them.
        /// </summary>
        private bool ProcessDeleteText(TextRange range, Location beginUpdate, Location endUpdate)
        {
            bool res = false;
            int index = 0;

            while (index < m_items.Count)
            {
                if (GoBlockChangesTracker.IsInRange(m_items[index].BaseLocation, beginUpdate, endUpdate) ||
                    GoBlockChangesTracker.IsInRange(m_items[index].EndLocation, beginUpdate, endUpdate))
                {
                    // RemoveAt moves the next item into this slot, so index is not advanced here.
                    RemoveItem(index);

                    res = true;
                }
                else
                {
                    if (m_items[index].UpdatePosition(range))
                    {
                        AddItem(m_itemsForUpdate, m_items[index]);

                        res = true;
                    }

                    index++;
                }
            }

            return res;
        }

        /// <summary>
        /// For insertions, each item is shifted first, and the region test then uses the new
        /// locations.
        /// </summary>
        private bool ProcessInsertText(TextRange range, Location beginUpdate, Location endUpdate)
        {
            int index = 0;
            bool res = false;

            while (index < m_items.Count)
            {
                bool updatePositionRes = false;

                if (m_items[index].UpdatePosition(range))
                {
                    updatePositionRes = true;
                    res = true;
                }

                if (GoBlockChangesTracker.IsInRange(m_items[index].BaseLocation, beginUpdate, endUpdate) ||
                    GoBlockChangesTracker.IsInRange(m_items[index].EndLocation, beginUpdate, endUpdate))
                {
                    // An item dropped here is not queued for update, even if its position changed.
                    RemoveItem(index);

                    res = true;
                }
                else
                {
                    if (updatePositionRes)
                    {
                        AddItem(m_itemsForUpdate, m_items[index]);
                    }

                    index++;
                }
            }

            return res;
        }

        /// <summary>
        /// The item is read from m_items for both steps before RemoveAt. Taking it out of the
        /// update queue keeps GetAction from handing out a deleted item for checking.
        /// </summary>
        private void RemoveItem(int itemIndex)
        {
            AddItem(m_itemsForDelete, m_items[itemIndex]);

            int index = m_itemsForUpdate.BinarySearch(m_items[itemIndex]);

            if (index >= 0)
            {
                m_itemsForUpdate.RemoveAt(index);
            }

            m_items.RemoveAt(itemIndex);
        }
    }
}
