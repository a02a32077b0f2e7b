/*
 * Extends BindingList with events raised before an item is removed or the list is cleared, and
 * after each single add. AddRange sets a shared flag that makes OnListChanged drop every
 * notification. The whole bulk add then ends with one Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SelsaRen.Comply.Shared.DotNet
{
    [Serializable]
    public class BindingListEx<T> : BindingList<T>
    {
        #region Events

        public event EventHandler<ObjectActionEventArgs<T>> AddingItem;
        public event EventHandler<EventArgs> ClearingItems;
        public event EventHandler<ObjectActionEventArgs<T>> RemovingItem;

        #endregion

        #region Fields

        /// <summary>
        /// True only while AddRange runs. While it is set, OnListChanged also drops the ItemAdded
        /// notifications that would raise AddingItem.
        /// </summary>
        bool m_addRangeInProcess;

        #endregion

        #region Constructors

        public BindingListEx()
        {

        }

        public BindingListEx(IEnumerable<T> items) : this()
        {
            items.Foreach(p => Add(p));
        }

        #endregion

        #region Methods

        public void AddRange(IEnumerable<T> items, bool clear = false)
        {
            m_addRangeInProcess = true;

            if (clear)
                Clear();

            foreach (T item in items)
            {
                Add(item);
            }

            m_addRangeInProcess = false;

            // Raised after the flag is cleared, otherwise it would be dropped too. Adding 3 items
            // yields this one Reset instead of 3 ItemAdded notifications.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        protected override void ClearItems()
        {
            // Still raised inside AddRange when clear is set, because only OnListChanged checks
            // the flag.
            OnClearingItems();
            base.ClearItems();
        }

        protected virtual void OnAddingItem(T obj)
        {
            if (AddingItem != null)
                AddingItem(this, new ObjectActionEventArgs<T>(obj));
        }

        protected virtual void OnClearingItems()
        {
            if (ClearingItems != null)
                ClearingItems(this, EventArgs.Empty);
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (m_addRangeInProcess)
                return;

            if (e.ListChangedType == ListChangedType.ItemAdded)
                OnAddingItem(this[e.NewIndex]);

            base.OnListChanged(e);
        }

        protected virtual void OnRemovingItem(T obj)
        {
            if (RemovingItem != null)
                RemovingItem(this, new ObjectActionEventArgs<T>(obj));
        }

        protected override void RemoveItem(int index)
        {
            // Raised before removal, while the item is still at index.
            OnRemovingItem(this[index]);
            base.RemoveItem(index);
        }

        #endregion
    }
}
