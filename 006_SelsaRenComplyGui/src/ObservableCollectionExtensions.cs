using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Comply.Gui
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Adds the items in order, after emptying the collection when clear is true (as BindingListEx.AddRange).
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items, bool clear = false)
        {
            if (clear)
                collection.Clear();
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
