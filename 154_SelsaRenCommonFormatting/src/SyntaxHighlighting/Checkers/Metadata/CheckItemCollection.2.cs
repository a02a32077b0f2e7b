/*
 * Keeps check items sorted and tracks which of them must be removed or checked again after text
 * edits. Add puts an item in the live list and the update queue, UpdateLocation shifts items after
 * an insert or delete and moves those inside the changed span to the delete queue, and GetAction
 * drains the queues one item at a time. All three lists stay sorted by CheckItem.CompareTo, which
 * BinarySearch in every lookup relies on.
 */
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    /// Contains a collection of check items
    /// </summary>
    internal class CheckItemCollection : IEnumerable<CheckItem>
    {
        #region Variables

        /// <summary>
        /// Live items, ordered by base location and then unique id.
        /// </summary>
        readonly List<CheckItem> m_items = new List<CheckItem>();
        /// <summary>
        /// Removed items whose removal GetAction has not yet handed out.
        /// </summary>
        readonly List<CheckItem> m_itemsForDelete = new List<CheckItem>();
        /// <summary>
        /// Items waiting to be checked again; RemoveItem also takes an item out of here.
        /// </summary>
        readonly List<CheckItem> m_itemsForUpdate = new List<CheckItem>();
        #endregion

        #region IEnumerable Members
        public IEnumerator<CheckItem> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region Public methods
        internal void Clear()
        {
            m_items.Clear();
            m_itemsForUpdate.Clear();
            m_itemsForDelete.Clear();
        }

        /// <summary>
        /// Hands out the first pending deletion as Remove, otherwise the first pending update as
        /// Add; deletions always go first, and with both queues empty it returns None with a null
        /// item.
        /// </summary>
        internal KeyValuePair<OperationTypes, CheckItem> GetAction()
        {
            if (m_itemsForDelete.Count > 0)
            {
                KeyValuePair<OperationTypes, CheckItem> returnAction
                    = new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.Remove, m_itemsForDelete[0]);
                m_itemsForDelete.RemoveAt(0);
                return returnAction;
            }
            if (m_itemsForUpdate.Count > 0)
            {
                KeyValuePair<OperationTypes, CheckItem> returnAction
                    = new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.Add, m_itemsForUpdate[0]);
                m_itemsForUpdate.RemoveAt(0);
                return returnAction;
            }
            return new KeyValuePair<OperationTypes, CheckItem>(OperationTypes.None, null);
        }

        /// <summary>
        /// Re-queues an item only while it is still in the live list, so an item already removed is
        /// not checked again.
        /// </summary>
        internal void BringBackUpdateAction(CheckItem item)
        {
            if (m_items.BinarySearch(item) >= 0)
            {
                AddItem(m_itemsForUpdate, item);
            }
        }

        /// <summary>
        /// A new item goes in both lists so the next GetAction hands it out for its first check.
        /// </summary>
        internal void Add(CheckItem item)
        {
            AddItem(m_items, item);
            AddItem(m_itemsForUpdate, item);
        }

        /// <summary>
        /// True when any item was removed or queued for a recheck; operation types other than Add
        /// and Remove change nothing.
        /// </summary>
        internal bool UpdateLocation(TextRange range, Location beginUpdate, Location endUpdate)
        {
            switch (range.OperationType)
            {
                case OperationTypes.Add:
                    return ProcessInsertText(range, beginUpdate, endUpdate);
                case OperationTypes.Remove:
                    return ProcessDeleteText(range, beginUpdate, endUpdate);
            }
            return false;
        }
        #endregion

        #region Private helpers
        /// <summary>
        /// Inserts at the complement of the BinarySearch result to keep the list sorted; an item
        /// that compares equal to one already present is skipped, so queuing it twice has no
        /// effect.
        /// </summary>
        static void AddItem(List<CheckItem> items, CheckItem item)
        {
            int index = items.BinarySearch(item);
            if (index < 0)
            {
                index = ~index;
                items.Insert(index, item);
            }
        }

        bool ProcessDeleteText(TextRange range, Location beginUpdate, Location endUpdate)
        {
            bool needUpdate = false;
            int i = 0;
            while (i < m_items.Count)
            {
                // Items whose start or end IsInRange places between beginUpdate and endUpdate are
                // removed; the rest are shifted by the range and queued when UpdatePosition
                // reports them as affected.
                if (GoBlockChangesTracker.IsInRange(m_items[i].BaseLocation, beginUpdate, endUpdate) ||
                    GoBlockChangesTracker.IsInRange(m_items[i].EndLocation, beginUpdate, endUpdate))
                {
                    // i is not advanced because removing the item shifts the next one down to
                    // index i.
                    RemoveItem(i);
                    needUpdate = true;
                }
                else
                {
                    if (m_items[i].UpdatePosition(range))
                    {
                        AddItem(m_itemsForUpdate, m_items[i]);
                        needUpdate = true;
                    }
                    i++;
                }
            }
            return needUpdate;
        }

        void RemoveItem(int itemIndex)
        {
            AddItem(m_itemsForDelete, m_items[itemIndex]);
            int updatePos = m_itemsForUpdate.BinarySearch(m_items[itemIndex]);
            if (updatePos >= 0)
            {
                m_itemsForUpdate.RemoveAt(updatePos);
            }
            m_items.RemoveAt(itemIndex);
        }

        bool ProcessInsertText(TextRange range, Location beginUpdate, Location endUpdate)
        {

            int i = 0;
            bool needUpdate = false;
            while (i < m_items.Count)
            {
                bool updated = false;
                // Unlike deletion, every item is shifted first and only then tested against the
                // span, so the range test sees positions after the insert.
                if (m_items[i].UpdatePosition(range))
                {
                    updated = true;
                    needUpdate = true;
                }
                if (GoBlockChangesTracker.IsInRange(m_items[i].BaseLocation, beginUpdate, endUpdate) ||
                    GoBlockChangesTracker.IsInRange(m_items[i].EndLocation, beginUpdate, endUpdate))
                {
                    RemoveItem(i);
                    needUpdate = true;
                }
                else
                {
                    if (updated)
                    {
                        AddItem(m_itemsForUpdate, m_items[i]);
                    }
                    i++;
                }
            }
            return needUpdate;
        }
        #endregion
    }
}
