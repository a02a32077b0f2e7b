using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils
{
    /// <summary>
    /// The items that were added to or removed from an <see cref="ImpObservableCollection{T}"/>.
    /// </summary>
    public class CollectionItemsChangedEventArgs : EventArgs
    {
        public CollectionItemsChangedEventArgs(ICollection items)
        {
            Items = items;
        }

        public ICollection Items { get; private set; }
    }

    /// <summary>
    /// Observable collection that also tells which items were added or removed, and removes many
    /// items at once.
    /// </summary>
    public class ImpObservableCollection<T> : ObservableCollection<T>
    {
        public ImpObservableCollection()
        {
        }

        public ImpObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public event EventHandler<CollectionItemsChangedEventArgs> ItemsAdded;

        public event EventHandler<CollectionItemsChangedEventArgs> ItemsRemoved;

        public T[] ToArray()
        {
            return Enumerable.ToArray(this);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items.ToArray())
            {
                Add(item);
            }
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            foreach (T item in items.ToArray())
            {
                Remove(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            ItemsAdded?.Invoke(this, new CollectionItemsChangedEventArgs(new[] { item }));
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            ItemsRemoved?.Invoke(this, new CollectionItemsChangedEventArgs(new[] { old }));
            ItemsAdded?.Invoke(this, new CollectionItemsChangedEventArgs(new[] { item }));
        }

        protected override void RemoveItem(int index)
        {
            T old = this[index];
            base.RemoveItem(index);
            ItemsRemoved?.Invoke(this, new CollectionItemsChangedEventArgs(new[] { old }));
        }

        protected override void ClearItems()
        {
            T[] old = this.ToArray();
            base.ClearItems();
            ItemsRemoved?.Invoke(this, new CollectionItemsChangedEventArgs(old));
        }
    }
}
