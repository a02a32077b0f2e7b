/*
 * Adds bulk-add and swap operations to BindingList. They work through Add, Remove and Insert, so
 * each step raises its own list-changed notification.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SelsaRen.Defrag.UI.Extensions
{
    static class ListExtensions
    {
        public static void AddRange<T>(this BindingList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                list.Add(item);
            }
        }

        public static void Swap<T>(this BindingList<T> list, int index1, int index2)
        {
            if (index1 == index2)
            {
                return;
            }

            T item1 = list[index1];
            T item2 = list[index2];

            list.Remove(item1);
            list.Remove(item2);

            // Inserting at the lower index first keeps the higher index valid: swapping 1 and 3 in
            // [a,b,c,d] removes b and d to give [a,c], inserts d at 1 to give [a,d,c], then b at 3
            // to give [a,d,c,b].
            if (index1 < index2)
            {
                list.Insert(index1, item2);
                list.Insert(index2, item1);
            }
            else
            {
                list.Insert(index2, item1);
                list.Insert(index1, item2);
            }
        }
    }
}
